/*
 * Dashboard data shapes. SuperAdminVM groups a department's work in hand, pending payment and
 * headcount with per-employee details. The other classes hold department productivity, a team
 * lead's daily performance, project and module hour breakdowns, and team productivity. Only
 * EmployeeDetail.joiningDate has logic: reading a missing date yields DateTime.MinValue. No totals
 * are computed here.
 */
using System;
using System.Collections.Generic;

namespace RenbeNor.Domain.Models.Dashboard
{
    public class EmployeeDetail
    {
        public string id { get; set; }
        /// <summary>
        /// The backing field keeps the null that the getter hides.
        /// </summary>
        private DateTime? _joiningDate;
        public DateTime? joiningDate
        {
            // The getter turns null into DateTime.MinValue, so a read never returns null even
            // though the type is nullable, and HasValue is always true on the read value.
            get { return _joiningDate ?? DateTime.MinValue; }
            set { _joiningDate = value; }
        }
        public int? experienceOnJoining { get; set; }
        public string designation { get; set; }
    }

    public class SuperAdminVM
    {
        public int departmentId { get; set; }
        public string departmentName { get; set; }
        public double workInHand { get; set; }
        public double pendingPayment { get; set; }
        public int totalEmployeeCount { get; set; }
        public List<EmployeeDetail> employeeDetails { get; set; }
    }
    public class AllDepartmentProductivityResponse
    {
        public int departmentId { get; set; }
        public string departmentName { get; set; }
        public int requiredProductivity { get; set; }
        /// <summary>
        /// Starts at 0, so a department that is never assigned a value reads 0 rather than a
        /// missing value.
        /// </summary>
        public double currentProductivity { get; set; } = 0;
    }

    public class TeamLeadPerformanceDetails
    {
        public int day { get; set; }
        public double totalWorkingHours { get; set; }
        public double billingHours { get; set; }
        public double monthlyPotentialHours { get; set; }
        public string? attendanceStatus { get; set; }
    }
    /// <summary>
    /// Carries the same fields as TeamLeadProjectDetails, but the hour fields here are whole-number
    /// ints while that class uses double.
    /// </summary>
    public class TeamLeadProjectDetail
    {
        /// <summary>
        /// JsonProperty applies only to Newtonsoft.Json; it maps the camelCase JSON keys to the
        /// Pascal-case properties.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("projectId")]
        public int ProjectId { get; set; }

        [Newtonsoft.Json.JsonProperty("projectName")]
        public string? ProjectName { get; set; }

        [Newtonsoft.Json.JsonProperty("clientName")]
        public string ClientName { get; set; }

        [Newtonsoft.Json.JsonProperty("fixedHours")]
        public int FixedHours { get; set; }

        [Newtonsoft.Json.JsonProperty("upworkHours")]
        public int UpworkHours { get; set; }

        [Newtonsoft.Json.JsonProperty("nonBillableHours")]
        public int NonBillableHours { get; set; }

        [Newtonsoft.Json.JsonProperty("totalBilling")]
        public string? TotalBilling { get; set; }
    }
    /// <summary>
    /// Its camelCase property names already match those JSON keys, so no attributes are needed for
    /// the same key names.
    /// </summary>
    public class TeamLeadProjectDetails
    {
        public int projectId { get; set; }

        public string? projectName { get; set; }

        public string clientName { get; set; }

        public double fixedHours { get; set; }

        public double upworkHours { get; set; }

        public double nonBillableHours { get; set; }

        public string? totalBilling { get; set; }
    }
    /// <summary>
    /// Every numeric field is nullable, so a member without figures can carry null instead of 0.
    /// </summary>
    public class TeamLeadTeamDetails
    {
        public string? employeeId { get; set; }
        public string? name { get; set; }
        public double? fixedHours { get; set; }
        public double? upworkHours { get; set; }
        public double? nonBillableHours { get; set; }
        public double? productivityPercentage { get; set; }
        public string? totalBilling { get; set; }
    }

    public class ModuleDetailResponse
    {
        public string? employeeId { get; set; }
        public string? employeeName { get; set; }
        /// <summary>
        /// Null unless assigned.
        /// </summary>
        public List<ModuleDetail> moduleDetails { get; set; }
    }
    public class ModuleDetail
    {
        public string? moduleId { get; set; }
        public string? moduleName { get; set; }
        public double upworkHours { get; set; }
        public double fixedHours { get; set; }
        public double nonBillableHours { get; set; }
        public double totalHours { get; set; }
        public double billingHours { get; set; }
    }
   
    /// <summary>
    /// The hour fields are strings here, unlike the doubles in GetTeamsProductivityResponse; only
    /// productivityPercentage is numeric, starting at 0.
    /// </summary>
    public class TeamsProductivity
    {
        public string? teamLeadId { get; set; }

        public string teamLeadName { get; set; }

        public string? productivityHours { get; set; }

        public string? expectedProductivityHours { get; set; }

        public double productivityPercentage { get; set; } = 0;
    }


}
