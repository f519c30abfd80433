/*
 * Carries one daily status entry, made up of a project, profile and module with a memo and three
 * kinds of hours, plus a paged list of such entries. Data-annotation attributes on the entry drive
 * form validation.
 */
using RenbeNor.Domain.Common;
using RenbeNor.Domain.EntityModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace RenbeNor.Domain.Models.EmployeeStatus
{
    public class EmployeeStatusModel
    {
        // Constructor
        public EmployeeStatusModel()
        {
            // Pre-fills Date with the machine's current local day in year-month-day form, so a new
            // entry defaults to today unless the caller overwrites it.
            Date = DateTime.Now.ToString("yyyy-MM-dd");
        }
        // Properties
        public int Id { get; set; }
        public string? ApplicationUsersId { get; set; }
        public string attendanceStatus { get; set; }
        /// <summary>
        /// ProjectId and ProfileId are nullable so that Required fails when nothing was chosen. A
        /// plain int would default to 0 and always pass.
        /// </summary>
        [Required(ErrorMessage = "Please select a Project.")]
        public int? ProjectId { get; set; }
        [Required(ErrorMessage = "Please select a Profile.")]
        public int? ProfileId { get; set; }
        public string? Date { get; set; }
        [Required(ErrorMessage = "Please select a Module.")]
        public string ModuleId { get; set; }
        public string ModuleName { get; set; }
        public string ProfileName { get; set; }
        [Required(ErrorMessage = "Please add memo")]
        public string Memo { get; set; }
        [Required(ErrorMessage = "Upwork Hours is required.")]
        [HoursRange(ErrorMessage = "Upwork Hours must be between 0 and 24.")]
        public double? UpworkHours { get; set; }
        [Required(ErrorMessage = "Fixed Hours is required.")]
        [HoursRange(ErrorMessage = "Fixed Hours must be between 0 and 24.")]
        public double? FixedHours { get; set; }
        [Required(ErrorMessage = "Offline Hours is required.")]
        [HoursRange(ErrorMessage = "Non-Billable Hours must be between 0 and 24.")]
        public double? OfflineHours { get; set; }
        public double BillingHours { get; set; }
        public bool IsSVNUpdated { get; set; }
        public bool UpdatedClient { get; set; }
        public bool MarkAsLeave { get; set; }
        /// <summary>
        /// NotMapped keeps IsDelete out of the database mapping.
        /// </summary>
        [NotMapped]
        public bool IsDelete { get; set; }
    }

    public class EmployeeStatusResponse
    {
        public int totalCount { get; set; }
        public List<EmployeeStatusModel> results { get; set; }
    }

    
}
