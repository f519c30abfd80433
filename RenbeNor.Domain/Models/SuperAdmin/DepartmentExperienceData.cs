/*
 * Groups labelled experience ranges and their counts under a department id. The list starts empty,
 * not null.
 */
using System.Collections.Generic;






namespace RenbeNor.Domain.Models.SuperAdmin

{
    public class DepartmentExperienceData

    {

        public int DepartmentId { get; set; }

        public List<ExperienceRange> ExperienceRanges { get; set; } = new List<ExperienceRange>();

    }



    public class ExperienceRange

    {

        public string Range { get; set; }

        public int Count { get; set; }

    }

}
