/*
 * Holds the data shapes for reports: employee profile rows, timesheet lines, monthly hour totals,
 * attendance grids, leave counts, project, client, module and profile billing summaries, and
 * team-lead breakdowns. Several lists come with a wrapper that pairs a count with a results list.
 * That count is set on its own and is not derived from the list. Where JsonProperty attributes
 * appear, they fix the camelCase keys that Newtonsoft writes. Types without them use the property
 * names as written. None of these types computes anything, so every figure is exactly what the
 * producer filled in.
 */
using Newtonsoft.Json;

using System;

using System.Collections.Generic;



namespace RenbeNor.Domain.Models.Reports

{

    public class EmployeeReport

    {

        /// <summary>
        /// Newtonsoft writes these exact keys. On reading, it falls back to a case-insensitive
        /// match, so keys such as UserName still bind.
        /// </summary>
        [JsonProperty("id")]

        public string Id { get; set; }



        [JsonProperty("profileImage")]

        public string ProfileImage { get; set; }



        [JsonProperty("userName")]

        public string UserName { get; set; }



        [JsonProperty("employeeNumber")]

        public string EmployeeNumber { get; set; }



        [JsonProperty("designation")]

        public string Designation { get; set; }



        /// <summary>
        /// This is nullable, so a missing experience value stays null instead of reading as zero.
        /// </summary>
        [JsonProperty("totalExperience")]

        public int? TotalExperience { get; set; }



        [JsonProperty("skills")]

        public string Skills { get; set; }



        [JsonProperty("skypeMail")]

        public string SkypeMail { get; set; }



        [JsonProperty("projectNames")]

        public string ProjectNames { get; set; }

    }

    /// <summary>
    /// TotalCount and Results are set independently, so TotalCount can differ from the number of
    /// rows carried.
    /// </summary>
    public class EmployeeReportResponse

    {

        public int TotalCount { get; set; }

        public List<EmployeeReport> Results { get; set; }

    }






    /// <summary>
    /// Represents one timesheet line: an employee's hours on a project, module and profile for one
    /// Date, split into three buckets.
    /// </summary>
    public class Report

    {

        public string ApplicationUsersId { get; set; }

        public string EmployeeName { get; set; }

        public string ProjectName { get; set; }

        public int ProjectId { get; set; }

        public int ClientId { get; set; }

        public string ClientName { get; set; }

        public string ModuleName { get; set; }

        public string ProfileName { get; set; }

        public string Memo { get; set; }

        /// <summary>
        /// Fixed, Upwork and non-billable hours are separate doubles. Any total is left to the
        /// consumer to add up.
        /// </summary>
        public double FixedHours { get; set; }

        public double UpworkHours { get; set; }

        public double NonBillableHours { get; set; }

        public DateTime Date { get; set; }

        public string ModuleId { get; set; }

        public int ProfileId { get; set; }

    }

    /// <summary>
    /// Each instance is keyed by a MonthYear string. The nullable doubles let a month with no data
    /// carry null rather than zero.
    /// </summary>
    public class MonthlyHoursReport

    {

        public string MonthYear { get; set; }

        public double? TotalUpworkHours { get; set; }

        public double? TotalFixedHours { get; set; }

        public double? TotalNonBillableHours { get; set; }



        public double? TotalProductiveHours { get; set; }

        public double? MonthlyPotentialHours { get; set; }

    }



    //added for getting monthly hours data for admin...

    public class MonthlyHoursReportForAdmin

    {

        /// <summary>
        /// These are the same totals as MonthlyHoursReport, but with OfflineHours in place of
        /// non-billable hours and a Month label in place of MonthYear.
        /// </summary>
        public string Month { get; set; }

        public double? UpworkHours { get; set; }

        public double? FixedHours { get; set; }

        public double? OfflineHours { get; set; }



        public double? ProductiveHours { get; set; }

        public double? MonthlyPotentialHours { get; set; }

    }

    /// <summary>
    /// Represents one day in an attendance grid: the day number, the hours recorded and a status
    /// text.
    /// </summary>
    public class AttendenceReport

    {

        [JsonProperty("day")]

        public int Day { get; set; }



        [JsonProperty("dayHours")]

        public double DayHours { get; set; }



        [JsonProperty("attendanceStatus")]

        public string AttendanceStatus { get; set; }

    }



    /// <summary>
    /// Each Result holds one employee's list of AttendenceReport days, so the grid is employees by
    /// days. totalCount is read from JSON separately.
    /// </summary>
    public class AttendenceReportModel

    {

        [JsonProperty("totalCount")]

        public int TotalCount { get; set; }



        [JsonProperty("results")]

        public List<Result> Results { get; set; }

    }

    /// <summary>
    /// Holds one employee's monthly counts of days in each attendance category, as plain integers.
    /// </summary>
    public class ResultResponseMonthlyLeaveReport
    {
        public string Id { get; set; }   
        public string EmployeeName { get; set; }
        public string? profilePicture { get; set; }
        public int Present { get; set; }
        public int Absent { get; set; }
        public int Leaves { get; set; }
        public int HalfDay { get; set; }
        public int shortLeave { get; set; }
        public int weekends { get; set; }
    }
    public class MonthlyLeaveReport
    {
        public int totalCount { get; set; }
        /// <summary>
        /// The new() initialiser gives an empty list when results is absent, so the list can be
        /// enumerated without a null check.
        /// </summary>
        public List<ResultResponseMonthlyLeaveReport> results { get; set; }= new();
    }

    public class Result

    {

        [JsonProperty("employeeId")]

        public string EmployeeId { get; set; }



        [JsonProperty("employeeName")]

        public string EmployeeName { get; set; }

        [JsonProperty("employeeNumber")]

        public string EmployeeNumber { get; set; }



        [JsonProperty("attendanceReports")]

        public List<AttendenceReport> AttendanceReports { get; set; }

    }



    /// <summary>
    /// Domain names and skill names arrive joined into single strings, not lists.
    /// </summary>
    public class ProjectReport

    {

        public int ProjectId { get; set; }

        public string ProjectName { get; set; }

        public int ClientId { get; set; }

        public string ClientName { get; set; }

        public int HiringStatus { get; set; }

        public int BillingStatus { get; set; }

        public string ContractUrl { get; set; }

        public string ApplicationDomainNames { get; set; }

        public string SkillNames { get; set; }

        public double TotalBillingHours { get; set; }

    }

    public class ProjectReportResponseModel

    {

        public int TotalCount { get; set; }

        public List<ProjectReport> Results { get; set; }

    }



    public class ClientReportResponse
    {
        public int clientId { get; set; }

        public string clientName { get; set; }

        public double billingHours { get; set; }
    }

    /// <summary>
    /// approvedHours is an int while billingHours and leftHours are doubles, so fractional billed
    /// time is kept.
    /// </summary>
    public class ModulesList
    {
        public string? moduleId { get; set; }

        public string? moduleName { get; set; }

        public int billingType { get; set; }

        public int hiringStatus { get; set; }

        public DateTime deadlineDate { get; set; }

        public int approvedHours { get; set; }

        public double billingHours { get; set; }

        public double leftHours { get; set; }

        public string? moduleStatus { get; set; }

        public string? paymentStatus { get; set; }
    }

    public class ModulesListResponse
    {

        public int projectId { get; set; }
        public string projectName { get; set; }
        public int clientId { get; set; }

        public string clientName { get; set; }

        public List<ModulesList> modulesList { get; set; }
    }
    /// <summary>
    /// Carries the same module budget figures as ModulesList, grouped by project through
    /// GetWorkInHandReportResponse.
    /// </summary>
    public class GetWorkInHandReport
    {
        public int projectId { get; set; }
        public string projectName { get; set; }
        public string moduleId { get; set; }
        public string moduleName { get; set; }
        public DateTime deadlineDate { get; set; }
        public int approvedHours { get; set; }
        public double billedHours { get; set; }
        public double leftHours { get; set; }
        public string moduleStatus { get; set; }
    }
    public class GetWorkInHandReportResponse
    {
        public int projectId { get; set; }
        public string projectName { get; set; }

        public List<GetWorkInHandReport> modules { get; set; }
    }

    /// <summary>
    /// Groups a set of ReportViewModel rows under a single date.
    /// </summary>
    public class ReportResponse
    {
        public DateTime date { get; set; }
        public List<ReportViewModel> reportViewModel { get; set; }
    }



    /// <summary>
    /// Carries two separate counts beside results. Neither is computed from the list length.
    /// </summary>
    public class ProfileReportResponse
    {
        public int totalCount { get; set; }
        public int totalFilteredCount { get; set; }
        public List<ProfileReport> results { get; set; }
    }

    public class ProfileReport
    {
        public string profileName { get; set; }
        public string profileType { get; set; }
        public string projectName { get; set; }
        public int projectId { get; set; }
        /// <summary>
        /// The billable total is a string, so numeric sorting or summing needs parsing.
        /// </summary>
        public string totalBillableHours { get; set; }
    }
    public class ReportViewModel
    {
        public string? employeeId { get; set; }
        public string? employee { get; set; }
        public int projectId { get; set; }
        public string? projectName { get; set; }
        public string? moduleId { get; set; }
        public string? module { get; set; }
        public int clientId { get; set; }
        public string? client { get; set; }
        public int profileId { get; set; }
        public string? profile { get; set; }
        public string? memo { get; set; }
        public double upworkHours { get; set; }
        public double fixedHours { get; set; }
        public double nonBillableHours { get; set; }
    }


    /// <summary>
    /// Groups one team leader's name with their employees. The list initialiser avoids null when
    /// employeeDetails is absent from the JSON.
    /// </summary>
    public class TLTeamReportByDepartment
    {
        [JsonProperty("teamLeaderName")]
        public string TeamLeaderName { get; set; }
        [JsonProperty("employeeDetails")]
        public List<EmployeeDetail> EmployeeDetails { get; set; } = new List<EmployeeDetail>();

    }

    public class  EmployeeDetail
    {
        /// <summary>
        /// The JSON key here is capitalised Id, while the C# property is lower-case id.
        /// </summary>
        [JsonProperty("Id")]
        public string id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// These hours are float rather than the double used elsewhere in these reports, so they
        /// carry less precision.
        /// </summary>
        [JsonProperty("upworkHours")]
        public float UpworkHours { get; set; }
        [JsonProperty("fixedHours")]
        public float FixedHours { get; set; }

        [JsonProperty("billingHours")]
        public float BillingHours { get; set; }
        [JsonProperty("offlineHours")]
        public float OfflineHours { get; set; }
    }
}
