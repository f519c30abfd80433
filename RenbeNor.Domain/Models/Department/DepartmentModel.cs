/*
 * Holds a department's id and name, plus a selected flag that NotMapped keeps out of the database
 * mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace RenbeNor.Domain.Models.Department
{
    public class DepartmentModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        [NotMapped]
        public bool selected { get; set; }
    }
}
