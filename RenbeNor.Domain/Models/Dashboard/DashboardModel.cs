/*
 * Carries dashboard data: per-employee attendance rows with hours held as strings, per-project
 * billing hours split by module as doubles, and four aggregate figures for a manager view. The
 * billing types fix their JSON keys through Newtonsoft attributes, while the attendance types rely
 * on their camelCase property names as written.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using RenbeNor.Domain.EntityModels;

namespace RenbeNor.Domain.Models.Dashboard
{
    /// <summary>
    /// Has the same fields as CommonAttendanceVM plus employeeId. Its hours are strings, so any
    /// arithmetic on them needs parsing first.
    /// </summary>
    public class EmployeeAttendanceByTeamLead
    {
        public string employeeName { get; set; }
        public string employeeNumber { get; set; }
        public string employeeId { get; set; }
        public string attendanceStatus { get; set; }
        public DateTime? date { get; set; }
        public string fixedHours { get; set; }
        public string upworkHours { get; set; }
        public string offlineHours { get; set; }
        public string totalHours { get; set; }
        public List<ViewModels.Dashboard.Attendance> AttendanceData { get; set; }
    }

    public class CommonAttendanceVM
    {
        public string employeeName { get; set; }
        public string employeeNumber { get; set; }
        public string attendanceStatus { get; set; }
        public DateTime? date { get; set; }
        public string fixedHours { get; set; }
        public string upworkHours { get; set; }
        public string offlineHours { get; set; }
        public string totalHours { get; set; }
        public List<ViewModels.Dashboard.Attendance> AttendanceData { get; set; }
    }

    /// <summary>
    /// Holds one module's hours within a project. Nothing here derives TotalHours or BillingHours
    /// from the other hour fields, so they hold whatever the source sent.
    /// </summary>
    public class EmployeeProjectBillingDetail
    {
        [JsonProperty("moduleId")]
        public string ModuleId { get; set; }

        [JsonProperty("moduleName")]
        public string ModuleName { get; set; }

        [JsonProperty("upworkHours")]
        public double UpworkHours { get; set; }

        [JsonProperty("fixedHours")]
        public double FixedHours { get; set; }

        [JsonProperty("nonBillableHours")]
        public double NonBillableHours { get; set; }

        [JsonProperty("totalHours")]
        public double TotalHours { get; set; }

        [JsonProperty("billingHours")]
        public double BillingHours { get; set; }
    }

    /// <summary>
    /// Groups module rows under one project. ModuleDetails has no initializer, so it stays null
    /// when the JSON omits moduleDetails.
    /// </summary>
    public class EmployeeProjectBillingDetailResponse
    {
        [JsonProperty("projectId")]
        public int ProjectId { get; set; }

        [JsonProperty("projectName")]
        public string ProjectName { get; set; }

        [JsonProperty("moduleDetails")]
        public List<EmployeeProjectBillingDetail> ModuleDetails { get; set; }
    }

    /// <summary>
    /// Holds four dashboard totals. It has no JSON attributes, so the property names serialize
    /// exactly as written.
    /// </summary>
    public class ManagerDashboardModel
    {
        public int TotalEmployees { get; set; }
        public double WorkInHand { get; set; }
        public double PendingPayment { get; set; }
        public double ProductivityPercentage { get; set; }
    }
}
