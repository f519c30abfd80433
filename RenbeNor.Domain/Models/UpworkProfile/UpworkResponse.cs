/*
 * Holds Upwork profile data: the profile form with its validation rules, a paging and sorting
 * request, a response envelope whose Model is an untyped object, an active-status toggle and a
 * paged list. RequestUpworkProfile passes page number, page size, search text, sort column and
 * sort order as plain values, without any checks of its own.
 */
using System;

using System.Collections.Generic;




using System.ComponentModel.DataAnnotations;



namespace RenbeNor.Domain.Models.UpworkProfile

{
   public class UpworkResult

    {

        public int id { get; set; }



        [Required(ErrorMessage = "Profile name is required")]

        public string name { get; set; }



        public string description { get; set; }



        [Required(ErrorMessage = "Department is required")]

        public int departmentId { get; set; }



        public string departmentName { get; set; }



        /// <summary>
        /// The Range starting at 1 rejects the default value 0, so a profile type other than 0 must
        /// be chosen.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Profile type is required")]

        public int profileType { get; set; }

    }



   public class RequestUpworkProfile

    {

        public int DepartmentId { get; set; }

        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public string SearchValue { get; set; }

        public string SortColumn { get; set; }

        public string SortOrder { get; set; }

    }

   public class UpworkResponseModel

    {

        public int StatusCode { get; set; }

        public string Message { get; set; }

        public object Model { get; set; }

        public int TotalCount { get; set; }

    }

   public class UpworkProfileStatus 
    {
        public int profileId { get; set; }

        public int departmentId { get; set; }
        
        public bool isActive { get; set; }
    }

   public class PaginatedUpworkProfile
    {
        public int TotalCount { get; set; }

        /// <summary>
        /// Results holds UpWorkProfile items, which is a different type from the UpworkResult form
        /// above.
        /// </summary>
        public List<UpWorkProfile> Results { get; set; }
    }

   
}
