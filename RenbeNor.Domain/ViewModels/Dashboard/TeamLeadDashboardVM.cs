/*
 * Gathers the data for a team lead dashboard into one object: the selected date, productivity,
 * team and project lists, attendance in several groupings, per-day performance, billing, modules,
 * trainees and biometric logs. The constructor creates every collection and nested object. The
 * small classes that follow shape the attendance pieces: per-employee groups broken down by day,
 * plus a per-employee list read from camelCase JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Trainee;
using RenbeNor.Domain.ViewModels.Attendance;

namespace RenbeNor.Domain.ViewModels.Dashboard
{
    using Trainee = RenbeNor.Domain.Models.Trainee.Trainee;
    public class TeamLeadDashboardVM
    {
        /// <summary>
        /// Assigns all 16 properties, so each one starts as an empty list or a fresh object.
        /// employeeDetails still has null UserProjects and EmployeeBadges, because its own type
        /// leaves those unset.
        /// </summary>
        public TeamLeadDashboardVM()
        {
            selectedDate = new SelectDate();
            viewProjectModuleDetailList = new List<ProjectModuleDetail>();
            teamDetailsList = new List<TeamLeadTeamDetails>();
            teamLeadProjectDetailsList = new List<TeamLeadProjectDetails>();
            teamLeadOpenAssignedProjectsList = new List<OpenAssignedProjects>();
            groupedAttendanceDatas = new List<GroupedAttendanceData>();
            teamsProductivity = new TeamsProductivity();
            MyShowcaseProjects = new List<ListItemModel>();
            employeeAttendances = new List<EmployeeAttendanceVM>();
            teamLeadPerformanceDetails = new List<TeamLeadPerformanceDetailsVM>();
            employeeProjectBillingDetails = new List<EmployeeProjectBillingDetailResponse>();
            listOfEmployeeDetails = new List<TeamEmployeeGroupAttendance>();
            traineeList = new List<Trainee>();
            moduleDetailResponses = new List<ModuleDetailResponse>();
            bioMatricAttendanceLogsResponses = new List<GetBioMatricAttendanceLogsResponse>();
            employeeDetails = new EmployeeDetailsVM();
        }
        public SelectDate selectedDate { get; set; }
        public TeamsProductivity teamsProductivity { get; set; }
        public List<TeamEmployeeGroupAttendance> listOfEmployeeDetails { get; set; }    
        public List<ListItemModel> MyShowcaseProjects { get; set; }
        public List<ProjectModuleDetail> viewProjectModuleDetailList { get; set; }
        public List<TeamLeadTeamDetails> teamDetailsList {  get; set; }
        public List<TeamLeadProjectDetails> teamLeadProjectDetailsList {  get; set; }
        public List<OpenAssignedProjects> teamLeadOpenAssignedProjectsList { get; set; }
        public List<GroupedAttendanceData> groupedAttendanceDatas { get; set; }
        public List<EmployeeAttendanceVM> employeeAttendances { get; set; }
        public List<TeamLeadPerformanceDetailsVM> teamLeadPerformanceDetails { get; set; }
        public List<EmployeeProjectBillingDetailResponse> employeeProjectBillingDetails { get; set; }
        public List<ModuleDetailResponse> moduleDetailResponses { get; set; }
        public List<Trainee> traineeList { get; set; }
        public List<GetBioMatricAttendanceLogsResponse> bioMatricAttendanceLogsResponses {  get; set; }
        public EmployeeDetailsVM employeeDetails { get; set; }
    }

    /// <summary>
    /// Per-day performance row with the same kinds of fields as EmployeeAttendanceIndividualVM but
    /// no JsonProperty names, so its serialized keys follow the property names as written.
    /// </summary>
    public class TeamLeadPerformanceDetailsVM
    {
        public int day { get; set; }
        public double totalWorkingHours { get; set; }
        public double billingHours { get; set; }
        public double monthlyPotentialHours { get; set; }
        public string attendanceStatus { get; set; }
    }

    /// <summary>
    /// Pairs a date with a status string.
    /// </summary>
    public class Attendance
    {
        public DateTime Date { get; set; }
        public string AttendanceStatus { get; set; }

    }

    public class SelectDate
    {
        /// <summary>
        /// DateTime.Now is read when the object is built, in local time and including the time of
        /// day, so a default SelectDate holds its creation moment rather than midnight.
        /// SelectedDate stays null until it is set.
        /// </summary>
        public DateTime DateTime {  get; set; } = DateTime.Now;
        public string SelectedDate { get; set; }

    }

    /// <summary>
    /// Lays out one employee's attendance by day. Days starts empty.
    /// </summary>
    public class GroupedAttendanceData
    {
        public string EmployeeName { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeeNumber { get; set; }
        public List<DayAttendanceData> Days { get; set; } = new List<DayAttendanceData>();
    }

    public class DayAttendanceData
    {
        public DateTime Date { get; set; }
        /// <summary>
        /// Every new DayAttendanceData already holds a fresh EmployeeAttendanceByTeamLead, so
        /// reading AttendanceData on a new day gives an empty object rather than null.
        /// </summary>
        public EmployeeAttendanceByTeamLead AttendanceData { get; set; } = new EmployeeAttendanceByTeamLead();
    }

    /// <summary>
    /// Per-employee attendance as read from JSON. EmployeeAttendance has no initializer, so it is
    /// null when the JSON lacks that key.
    /// </summary>
    public class TeamEmployeeGroupAttendance
    {
        [JsonProperty("employeeId")]
        public string EmployeeId { get; set; }

        [JsonProperty("employeeNumber")]
        public string EmployeeNumber { get; set; }

        [JsonProperty("employeeName")]
        public string EmployeeName { get; set; }

        [JsonProperty("employeeAttendance")]
        public List<TeamLeadEmployeeAttendance> EmployeeAttendance { get; set; }
    }

}
