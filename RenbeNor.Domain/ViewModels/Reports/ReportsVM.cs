/*
 * View models for the reports pages: ReportsVM holds report rows, monthly-hours lists and
 * team-lead select lists, all of them created in its constructor. DeveloperReport and
 * DeveloperReportResponse are mapped to camelCase JSON fields through Newtonsoft attributes, and
 * the response wraps one page of developer rows with a count.
 */
using Newtonsoft.Json;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Reports;

namespace RenbeNor.Domain.ViewModels.Reports
{
    public class ReportsVM
    {
        public ReportsVM()
        {
            ReportsDetailsList = new List<Report>();
            MonthlyHoursReportList = new List<MonthlyHoursReport>();
            MonthlyHoursReportListForAdmin = new List<MonthlyHoursReportForAdmin>();
            EmployeeListByTeamLead = new List<SelectModel>();
            ProjectListByTeamLead = new List<SelectModel>();
            ClientListByTeamLead = new List<SelectModel>();
        }

        public List<Report> ReportsDetailsList { get; set; }
        public List<MonthlyHoursReport> MonthlyHoursReportList { get; set; }
        public List<MonthlyHoursReportForAdmin> MonthlyHoursReportListForAdmin { get; set; }
        public List<SelectModel> EmployeeListByTeamLead { get; set; }
        public List<SelectModel> ProjectListByTeamLead { get; set; }
        public List<SelectModel> ClientListByTeamLead { get; set; }
    }   

    public class DeveloperReport
    {
        /// <summary>
        /// Each JsonProperty fixes the JSON name Newtonsoft reads and writes, whatever the C#
        /// casing, such as "employeeId" for EmployeeId.
        /// </summary>
        [JsonProperty("employeeId")]
        public string EmployeeId { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }
        
        [JsonProperty("totalUpworkHours")]
        public double TotalUpworkHours { get; set; }

        [JsonProperty("totalFixedHours")]
        public double TotalFixedHours { get; set; }

        [JsonProperty("totalOfflineHours")]
        public double TotalOfflineHours { get; set; }

        [JsonProperty("totalBillingHours")]
        public double TotalBillingHours { get; set; }        

        [JsonProperty("projectNames")]
        public string ProjectNames { get; set; }

        /// <summary>
        /// ProjectNames and projectIds arrive as single strings, not lists, and this type does not
        /// split them.
        /// </summary>
        [JsonProperty("projectIds")]
        public string projectIds { get; set; }
        /// <summary>
        /// This member has no JsonProperty, so Newtonsoft uses its own name, "totalExperience". The
        /// value stays null when the JSON leaves it out.
        /// </summary>
        public int? totalExperience { get; set; }
    }

    public class DeveloperReportResponse
    {
        /// <summary>
        /// TotalCount comes from its own JSON field, so it can differ from Results.Count. Results
        /// is null if "results" is absent.
        /// </summary>
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }

        [JsonProperty("results")]
        public List<DeveloperReport> Results { get; set; }
    }
}
