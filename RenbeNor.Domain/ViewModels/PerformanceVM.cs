/*
 * View model that collects an employee's or team's performance data: a profile, billing summaries,
 * attendance, worked-project hours, team productivity and a selected date. The constructor gives
 * all seven properties fresh instances, so a new PerformanceVM has empty lists and default objects
 * rather than nulls, until a setter assigns null.
 */
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Performance;

namespace RenbeNor.Domain.ViewModels
{
    public class PerformanceVM
    {
        public PerformanceVM()
        {
            employeeProfile = new EmployeeProfileDto();
            employeeOrTeamProjectBillingDetailSummaryList = new List<ProjectBillingDetailSummary>();
            employeeOrTeamMonthlyBillingSummaryList = new List<EmployeeMonthlyBillingSummary>();
            employeeOrTeamAttendanceSummaryList = new AttendanceSummary();
            selectedDate = new SelectDate();
            employeeOrTeamWorkedProjectSummary = new List<HoursSummary>();
            teamProductivitySummaryList = new List<GetTeamProductivitySummary>();
        }
        public EmployeeProfileDto employeeProfile { get; set; }
        public List<ProjectBillingDetailSummary> employeeOrTeamProjectBillingDetailSummaryList { get; set; }
        public List<EmployeeMonthlyBillingSummary> employeeOrTeamMonthlyBillingSummaryList { get; set; }
        /// <summary>
        /// Despite the List suffix, this property holds a single AttendanceSummary object.
        /// </summary>
        public AttendanceSummary employeeOrTeamAttendanceSummaryList { get; set; }
        public List<HoursSummary> employeeOrTeamWorkedProjectSummary { get; set; }
        public List<GetTeamProductivitySummary> teamProductivitySummaryList { get; set; }
        public SelectDate selectedDate { get; set; }

        /// <summary>
        /// Holds the chosen date in two forms. SelectedDate starts as null and DateTime starts as
        /// DateTime.MinValue, and nothing here keeps the two in sync.
        /// </summary>
        public class SelectDate
        {
            public string? SelectedDate { get; set; }
            public DateTime DateTime { get; set; }
        }

    }
}
