/*
 * Defines the project record used by project forms and JSON, along with two small types it nests
 * for assigned profiles and employees. DataAnnotations Required attributes mark the fields that a
 * form validator rejects. Newtonsoft maps departmentIds to a different JSON key. The hour totals
 * are kept as text rather than numbers.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel.DataAnnotations;


using Newtonsoft.Json;



namespace RenbeNor.Domain.Models.Projects

{
    public class ProjectModel

    {

        public int Id { get; set; }

        /// <summary>
        /// For string properties, Required fails on null, empty or whitespace-only values, because
        /// AllowEmptyStrings is left false.
        /// </summary>
        [Required(ErrorMessage = "Poject name is required")]

        public string Name { get; set; }

        [Required(ErrorMessage = "Description is required")]

        public string Description { get; set; }

        public DateTime CreatedTime { get; set; }

        [Required(ErrorMessage = "Sales Person is required")]

        public string SalesPerson { get; set; }

        public string Skills { get; set; }

        public string CreatedBy { get; set; }

        [Required(ErrorMessage = "ClientName is required")]

        public string ClientName { get; set; }

        public string Notes { get; set; }

        public int Status { get; set; }

        public string AssignedTo { get; set; }

        /// <summary>
        /// The three hour fields are strings, so any sum or comparison has to parse them first.
        /// </summary>
        public string ProjectUpworkHours { get; set; }

        public string ProjectFixedHours { get; set; }

        public string ProjectOfflineHours { get; set; }

        public string? ProjectGetID { get; set; }

        public string? ProjectListStartDate { get; set; }

        public string? ProjectListEndDate { get; set; }


        public string ProductionUrl { get; set; }

        public string  StageUrl { get; set; }

        public int ProjectStatus { get; set; }



        [Required(ErrorMessage = "IsBilling is required")]

        public int IsBilling { get; set; }



        [Required(ErrorMessage = "HiringStatus is required")]

        public int HiringStatus { get; set; }

        public int  ClientId { get; set; }

        public string InvoiceProjectID { get; set; }

        public int IsActive { get; set; }

        public string createdByUser { get; set; }

        [Required(ErrorMessage ="Domain Name is required")]

        public string  applicationDomains { get; set; }

        public string ContractUrl { get; set; }

        public double last15DaysBilling { get; set; }

        /// <summary>
        /// For a list, Required only checks for null, so an empty employeeList still passes
        /// validation.
        /// </summary>
        [Required(ErrorMessage = "Employee is required")]



        public List<EmployeeList> employeeList { get; set; }

        public string profiles { get; set; }

        /// <summary>
        /// Newtonsoft reads and writes this list under the key projectDepartmentIds. The
        /// initialiser leaves it as an empty list when that key is absent from the JSON.
        /// </summary>
        [JsonProperty("projectDepartmentIds")]
        public List<int> departmentIds { get; set; } = new List<int>();

        public List<ProjectProfileDetail> projectProfileDetails { get; set; }
    }

    public class ProjectProfileDetail
    {
        public int id { get; set; }
        public string name { get; set; }
    }

    public class EmployeeList

    {

        public string employeeId { get; set; }

        public string employeeName { get; set; }

    }

}
