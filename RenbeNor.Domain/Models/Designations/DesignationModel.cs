/*
 * Holds a designation's id and name, and a wrapper that returns a collection of them as a Results
 * list.
 */
using System.Collections.Generic;

namespace RenbeNor.Domain.Models.Designations
{
    public class DesignationModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class DesignationResponseModel
    {
        public List<DesignationModel> Results { get; set; }
    }
}
