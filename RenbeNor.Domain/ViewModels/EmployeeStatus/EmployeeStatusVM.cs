/*
 * Holds the state of the employee status pages: statuses being added, edited or listed, filter and
 * request parameters, project, module and profile choices, report rows and biometric logs. Most
 * properties are created empty in the constructor, but the two response wrappers start null. The
 * request and response shapes follow it, including MyStatusModel, one status line with numeric
 * hours and matching display strings. A static holder shares one validation message across the
 * process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;

namespace RenbeNor.Domain.ViewModels.EmployeeStatus
{
    public class EmployeeStatusVM
    {
        /// <summary>
        /// Creates every property except EmployeeStatusForResponse and MyStatusResponse. Property
        /// initializers run before the constructor body, so the list from EmployeeStatuses'
        /// initializer is replaced by the one assigned here.
        /// </summary>
        public EmployeeStatusVM()
        {
            StatusByDate = new StatusByDate();
            FilterStatusByDate = new FilterStatusByDate();
            RequestStatusForDays = new RequestStatusForDays();
            Projects = new List<ProjectAssignedDetail>();
            ProjectModules = new List<SelectListWithString>();
            UpworkProfiles = new List<SelectList>();
            EmployeeStatus = new EmployeeStatusModel();
            AddEmployeeStatus = new EmployeeStatusModel();
            UpdateEmployeeStatus = new EmployeeStatusModel();
            EmployeeStatuses = new List<EmployeeStatusModel>();
            EmployStatusReport = new List<EmployStatusReport>();
            MultipleEmployeeStatuses = new List<EmployeeStatusModel>();
            ShowMultipleStatus = new List<MyStatusModel>();
            StatusNotUpdated = new List<MyStatusModel>();
            bioMatricAttendanceLogsResponses = new List<GetBioMatricAttendanceLogsResponse>();
            FailureStatuses = new List<EmployeeStatusModel>();
            DisplayHours = new DisplayHours();
        }

        public List<EmployeeStatusModel> EmployeeStatuses { get; set; } = new List<EmployeeStatusModel>();
        public List<ProjectAssignedDetail> Projects { get; set; }
        public StatusByDate StatusByDate { get; set; }
        public List<SelectListWithString> ProjectModules { get; set; }
        public List<SelectList> UpworkProfiles { get; set; }
        public EmployeeStatusModel EmployeeStatus { get; set; }
        public EmployeeStatusModel AddEmployeeStatus { get; set; }
        public FilterStatusByDate FilterStatusByDate { get; set; }
        public EmployeeStatusModel UpdateEmployeeStatus { get; set; }
        public RequestStatusForDays RequestStatusForDays {  get; set; }
        public List<EmployStatusReport> EmployStatusReport { get; set; }
        public List<EmployeeStatusModel> MultipleEmployeeStatuses { get; set; }
        public List<EmployeeStatusModel> FailureStatuses { get; set; }
        public List<MyStatusModel> ShowMultipleStatus { get; set; }
        public List<MyStatusModel> StatusNotUpdated { get; set; }
        public EmployeeStatusResponse EmployeeStatusForResponse { get; set; }
        public MyStatusResponse MyStatusResponse { get; set; }
        public DisplayHours DisplayHours { get; set; }
        public List<GetBioMatricAttendanceLogsResponse> bioMatricAttendanceLogsResponses { get; set; }
    }

    public class StatusByDate
    {
        public StatusByDate()
        {

        }

        /// <summary>
        /// The constructor sets nothing, so AddStatusDate starts at DateTime.MinValue and
        /// AddStatusUserId starts null.
        /// </summary>
        public DateTime AddStatusDate { get; set; }
        public string AddStatusUserId { get; set; }
    }

    /// <summary>
    /// Date range and paging for a status request. The dates are plain strings in whatever format
    /// the caller writes, and PageNumber and PageSize default to 0.
    /// </summary>
    public class RequestStatusForDays
    {
        public RequestStatusForDays()
        {

        }

        public string FromDate { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string UserProfileID { get; set; }
        public string ToDate { get; set; }
    }

    public class FilterStatusByDate
    {
        public FilterStatusByDate() { }
        /// <summary>
        /// Both defaults are computed from the local date when the object is built, giving a range
        /// from midnight seven days before today to midnight today.
        /// </summary>
        public DateTime FromDateMyStatus { get; set; } = System.DateTime.Today.AddDays(-7);
        public DateTime ToDateMyStatus { get; set; } = DateTime.Today;
    }

    public class EmployStatusReport
    {
        public EmployStatusReport()
        {
            
        }

        public string Status { get; set; }
        /// <summary>
        /// Hours is a decimal here, while the other hour fields in this file are doubles.
        /// </summary>
        public decimal Hours { get; set; }
        public int Day { get; set; }
    }


    /// <summary>
    /// Names a user profile id and a ToDate, both as strings with no validation.
    /// </summary>
    public class DeleteRequest { 
    public string UserProfileId { get; set; }
        public string ToDate { get; set; }
        
    }

    /// <summary>
    /// One status line as shown to a user: ids, names, a memo, and the three hour kinds plus
    /// billing hours as doubles. The display strings for three of those hours are separate
    /// properties and are filled independently of the doubles.
    /// </summary>
    public class MyStatusModel
    {
        public MyStatusModel() { }
        public int Id {  get; set; }
        public string attendanceStatus {  get; set; }
        public int StatusId {  get; set; }
        public string ApplicationUsersId { get; set; }
        public int? ProjectId { get; set; }
        public int? ProfileId { get; set; }
        public string ProjectName { get; set; }
        public string ClientName { get; set; }
        public string ModuleId { get; set; }
        public string ModuleName { get; set; }
        public string ProfileName { get; set; }
        public string Memo { get; set; }
        public double UpworkHours { get; set; }
        public double FixedHours { get; set; }
        public double OfflineHours { get; set; }
        public double BillingHours { get; set; }
        public string Date { get; set; }
        public bool IsSVNUpdated { get; set; }
        public bool UpdatedClient { get; set; }
        /// <summary>
        /// Nullable, so null is a state distinct from false.
        /// </summary>
        public bool? IsDeleted { get; set; }
        public bool MarkAsLeave { get; set; }
        public string displayUpworkHours {  get; set; }
        public string displayFixedHours {  get; set; }
        public string displayOfflineHours {  get; set; }
    }

    // Custom SelectList Model for Module ID & Name
    public class SelectListWithString 
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Pairs totalCount with a results list; the list has no initializer and starts null.
    /// </summary>
    public class MyStatusResponse
    {
        public MyStatusResponse(){ }

        public int totalCount {  get; set; }
        public List<MyStatusModel> results {  get; set; }

    }

    /// <summary>
    /// Hours entered as text. Required rejects null, empty and whitespace, so each field must hold
    /// some text, but nothing here checks that the text is numeric.
    /// </summary>
    public class DisplayHours
    { 
        [Required]
        public string offlineHours { get; set; }
        [Required]
        public string upworkHours {  get; set; }
        [Required]
        public string fixedHours { get; set; }

    }

    /// <summary>
    /// validmessage is static, so one value is shared by every caller in the process, and each
    /// write replaces it for all readers on any thread.
    /// </summary>
    public static class HelpersMessage
    {
        public static string validmessage { get; set; }
    }
}
