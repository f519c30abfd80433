// The backend's stand-in for RenbeNor: the TeamLeadDashboard area (the team lead's home and scrum),
// computed from the users, the status entries and the attendance (see EmployeeStatusStore.cs).
//
// Calls made by TeamLeadDashBoardService and TraineeFeedbackService (all need the JWT; an empty
// TeamLeadId means the caller; FromDate/ToDate as the client's short dates; hours in hours):
//   GET TeamLeadDashboard/GetTeamsProductivity?Month&Year&TeamLeadId
//       -> { teamLeadId, teamLeadName, productivityHours, expectedProductivityHours (text), productivityPercentage }
//   GET TeamLeadDashboard/GetTeamPerformanceDetail?FromDate&ToDate&TeamLeadId -> one row per team member
//   GET TeamLeadDashboard/GetTeamLeadTotalProjectsDetail?FromDate&ToDate&TeamLeadId&departmentId
//       -> the lead's projects with the hours logged on them in the period
//   GET TeamLeadDashboard/GetEmployeePerformanceDetails?Month&Year -> the caller's days of the month
//   GET TeamLeadDashboard/GetProjectModuleBillingDetailsByProjectID?ProjectId&FromDate&ToDate[&ModuleStatus&PaymentStatus]
//   GET TeamLeadDashboard/GetEmployeeProjectBillingDetailsByModule?EmployeeId&FromDate&ToDate
//   GET TeamLeadDashboard/GetDeveloperProgressReport?ProjectId&TeamLeadId&FromDate&ToDate -> per developer
//   GET TeamLeadDashboard/GetTeamAttendance?Month&Year&TeamLeadId -> per member, the days of the month
//   GET TeamLeadDashboard/GetTraineeList -> the caller's trainees and the months before this one
//       since they joined (at most the last 3) that still need their monthly feedback
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

public sealed record TeamsProductivityDto(string TeamLeadId, string TeamLeadName, string ProductivityHours, string ExpectedProductivityHours, double ProductivityPercentage);

public sealed record TeamMemberPerformanceDto(string EmployeeId, string Name, double FixedHours, double UpworkHours, double NonBillableHours, double ProductivityPercentage, string TotalBilling);

public sealed record LeadProjectDto(int ProjectId, string ProjectName, string ClientName, double FixedHours, double UpworkHours, double NonBillableHours, string TotalBilling);

public sealed record PerformanceDayDto(int Day, double TotalWorkingHours, double BillingHours, double MonthlyPotentialHours, string AttendanceStatus);

public sealed record ModuleHoursDto(string ModuleId, string ModuleName, double UpworkHours, double FixedHours, double NonBillableHours, double TotalHours, double BillingHours);

public sealed record ProjectModuleBillingDto(
    string ModuleId, string ModuleName, double UpworkHours, double FixedHours, double NonBillableHours, double TotalHours, double BillingHours,
    DateTime ApprovalDate, string ModuleStatus, string PaymentStatus, double ApprovedHours);

public sealed record ProjectModulesDto(int ProjectId, string ProjectName, List<ModuleHoursDto> ModuleDetails);

public sealed record DeveloperModulesDto(string EmployeeId, string EmployeeName, List<ModuleHoursDto> ModuleDetails);

public sealed record AttendanceCellDto(int Day, double TotalHours, string AttendanceStatus);

public sealed record TeamAttendanceDto(string EmployeeId, string EmployeeNumber, string EmployeeName, List<AttendanceCellDto> EmployeeAttendance);

public sealed record TraineeDto(string EmployeeID, string EmployeeName, List<string> Months);

public static class TeamLeadDashboardEndpoints
{
    public static RouteGroupBuilder MapTeamLeadDashboardEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("TeamLeadDashboard").WithTags("TeamLeadDashboard").RequireAuthorization();
        g.MapGet("GetTeamsProductivity", GetTeamsProductivity);
        g.MapGet("GetTeamPerformanceDetail", GetTeamPerformanceDetail);
        g.MapGet("GetTeamLeadTotalProjectsDetail", GetTeamLeadTotalProjectsDetail);
        g.MapGet("GetEmployeePerformanceDetails", GetEmployeePerformanceDetails);
        g.MapGet("GetProjectModuleBillingDetailsByProjectID", GetProjectModuleBilling);
        g.MapGet("GetEmployeeProjectBillingDetailsByModule", GetEmployeeProjectBilling);
        g.MapGet("GetDeveloperProgressReport", GetDeveloperProgressReport);
        g.MapGet("GetTeamAttendance", GetTeamAttendance);
        g.MapGet("GetTraineeList", GetTraineeList);
        return g;
    }

    private static IResult GetTeamsProductivity(int? month, int? year, string teamLeadId, HttpContext http, Store store)
    {
        (DateTime from, DateTime to) = Work.MonthOf(month, year);
        lock (store.Gate)
        {
            User lead = Lead(store, http, teamLeadId);
            (double billed, double potential) = Work.Productivity(store, Work.TeamOf(store, lead.Id), from, to);
            return Answer.Ok(new TeamsProductivityDto(lead.Id, lead.UserName, billed.ToString("0.##"), potential.ToString("0.##"), Work.Percentage(billed, potential)), "Productivity fetched successfully.");
        }
    }

    private static IResult GetTeamPerformanceDetail(string fromDate, string toDate, string teamLeadId, HttpContext http, Store store)
    {
        (DateTime from, DateTime to) = Period(fromDate, toDate);
        lock (store.Gate)
        {
            List<TeamMemberPerformanceDto> rows = Work.TeamOf(store, Lead(store, http, teamLeadId).Id).Select(u =>
            {
                List<EmployeeStatusEntry> entries = Work.EntriesOf(store, u.Id, from, to).ToList();
                (double billed, double potential) = Work.Productivity(store, new[] { u }, from, to);
                (double upwork, double fixedHours, double offline) = Sums(entries);
                return new TeamMemberPerformanceDto(u.Id, u.UserName, fixedHours, upwork, offline, Work.Percentage(billed, potential), billed.ToString("0.00"));
            }).ToList();
            return Answer.Ok(rows, "Team performance fetched successfully.");
        }
    }

    private static IResult GetTeamLeadTotalProjectsDetail(string fromDate, string toDate, string teamLeadId, HttpContext http, Store store)
    {
        (DateTime from, DateTime to) = Period(fromDate, toDate);
        lock (store.Gate)
        {
            User lead = Lead(store, http, teamLeadId);
            List<LeadProjectDto> rows = store.Data.Projects.Where(p => p.IsActive == 1 && p.EmployeeList.Contains(lead.Id)).OrderBy(p => p.Name).Select(p =>
            {
                (double upwork, double fixedHours, double offline) = Sums(store.Data.EmployeeStatuses.Where(s => s.ProjectId == p.Id && s.Date >= from && s.Date <= to));
                return new LeadProjectDto(p.Id, p.Name, ProjectEndpoints.ClientName(store, p.ClientId), fixedHours, upwork, offline, (upwork + fixedHours).ToString("0.00"));
            }).ToList();
            return Answer.Ok(rows, "Projects fetched successfully.");
        }
    }

    private static IResult GetEmployeePerformanceDetails(int? month, int? year, HttpContext http, Store store)
    {
        (DateTime from, DateTime to) = Work.MonthOf(month, year);
        lock (store.Gate)
        {
            List<PerformanceDayDto> days = EmployeeStatusEndpoints.AttendanceDays(store, store.CurrentUser(http.User), from, to)
                .Select(d => new PerformanceDayDto(d.Day, Work.FromHm(d.DayHours), d.BillingHours, d.MonthlyPotentialHours, d.AttendanceStatus))
                .ToList();
            return Answer.Ok(days, "Performance fetched successfully.");
        }
    }

    private static IResult GetProjectModuleBilling(int projectId, string fromDate, string toDate, string moduleStatus, string paymentStatus, Store store)
    {
        (DateTime from, DateTime to) = Period(fromDate, toDate);
        lock (store.Gate)
        {
            List<ProjectModuleBillingDto> rows = store.Data.ProjectModules
                .Where(m => m.ProjectId == projectId
                    && (string.IsNullOrEmpty(moduleStatus) || m.ModuleStatus == moduleStatus)
                    && (string.IsNullOrEmpty(paymentStatus) || m.PaymentStatus == paymentStatus))
                .OrderBy(m => m.Name)
                .Select(m =>
                {
                    ModuleHoursDto h = ModuleHours(m, store.Data.EmployeeStatuses.Where(s => s.ModuleId == m.Id && s.Date >= from && s.Date <= to));
                    return new ProjectModuleBillingDto(m.Id, m.Name, h.UpworkHours, h.FixedHours, h.NonBillableHours, h.TotalHours, h.BillingHours,
                        default, m.ModuleStatus, m.PaymentStatus, m.EstimatedHours);
                }).ToList();
            return Answer.Ok(rows, "Modules fetched successfully.");
        }
    }

    private static IResult GetEmployeeProjectBilling(string employeeId, string fromDate, string toDate, HttpContext http, Store store)
    {
        (DateTime from, DateTime to) = Period(fromDate, toDate);
        lock (store.Gate)
        {
            User employee = store.FindUser(employeeId) ?? store.CurrentUser(http.User);
            List<ProjectModulesDto> rows = Work.EntriesOf(store, employee.Id, from, to).Where(s => !s.MarkAsLeave)
                .GroupBy(s => s.ProjectId)
                .Select(g => new ProjectModulesDto(g.Key, store.Data.Projects.FirstOrDefault(p => p.Id == g.Key)?.Name, ByModule(store, g)))
                .OrderBy(p => p.ProjectName).ToList();
            return Answer.Ok(rows, "Billing fetched successfully.");
        }
    }

    private static IResult GetDeveloperProgressReport(int? projectId, string teamLeadId, string fromDate, string toDate, HttpContext http, Store store)
    {
        (DateTime from, DateTime to) = Period(fromDate, toDate);
        lock (store.Gate)
        {
            List<DeveloperModulesDto> rows = Work.TeamOf(store, Lead(store, http, teamLeadId).Id)
                .Select(u => new DeveloperModulesDto(u.Id, u.UserName, ByModule(store, Work.EntriesOf(store, u.Id, from, to).Where(s => !s.MarkAsLeave && (projectId is not > 0 || s.ProjectId == projectId)))))
                .Where(d => d.ModuleDetails.Count > 0)
                .ToList();
            return Answer.Ok(rows, "Progress fetched successfully.");
        }
    }

    private static IResult GetTeamAttendance(int? month, int? year, string teamLeadId, HttpContext http, Store store)
    {
        (DateTime from, DateTime to) = Work.MonthOf(month, year);
        lock (store.Gate)
        {
            List<TeamAttendanceDto> rows = Work.TeamOf(store, Lead(store, http, teamLeadId).Id)
                .Select(u => new TeamAttendanceDto(u.Id, u.EmployeeNumber, u.UserName,
                    EmployeeStatusEndpoints.AttendanceDays(store, u, from, to).Select(d => new AttendanceCellDto(d.Day, d.DayHours, d.AttendanceStatus)).ToList()))
                .ToList();
            return Answer.Ok(rows, "Attendance fetched successfully.");
        }
    }

    private static IResult GetTraineeList(HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            List<TraineeDto> rows = Work.TeamOf(store, store.CurrentUser(http.User).Id)
                .Where(u => u.Designation == "Trainee" && u.JoiningDate != null)
                .Select(u => new TraineeDto(u.Id, u.UserName, Enumerable.Range(1, 3)
                    .Select(i => thisMonth.AddMonths(-i))
                    .Where(m => m >= new DateTime(u.JoiningDate.Value.Year, u.JoiningDate.Value.Month, 1))
                    .Select(m => m.ToString("MMMM yyyy")).ToList()))
                .Where(t => t.Months.Count > 0)
                .ToList();
            return Answer.Ok(rows, "Trainees fetched successfully.");
        }
    }

    // ----- helpers (call with Store.Gate held) -----

    private static User Lead(Store store, HttpContext http, string teamLeadId) =>
        store.FindUser(teamLeadId) ?? store.CurrentUser(http.User);

    /// <summary>FromDate/ToDate of the query; the current month when missing.</summary>
    private static (DateTime From, DateTime To) Period(string fromDate, string toDate)
    {
        (DateTime first, DateTime last) = Work.MonthOf(null, null);
        return (Work.ParseDate(fromDate) ?? first, Work.ParseDate(toDate) ?? last);
    }

    private static (double Upwork, double Fixed, double Offline) Sums(IEnumerable<EmployeeStatusEntry> entries)
    {
        List<EmployeeStatusEntry> list = entries.ToList();
        return (Math.Round(list.Sum(s => Work.FromHm(s.UpworkHours)), 2), Math.Round(list.Sum(s => Work.FromHm(s.FixedHours)), 2), Math.Round(list.Sum(s => Work.FromHm(s.OfflineHours)), 2));
    }

    private static ModuleHoursDto ModuleHours(StoredModule module, IEnumerable<EmployeeStatusEntry> entries)
    {
        (double upwork, double fixedHours, double offline) = Sums(entries);
        return new ModuleHoursDto(module?.Id, module?.Name, upwork, fixedHours, offline, Math.Round(upwork + fixedHours + offline, 2), Math.Round(upwork + fixedHours, 2));
    }

    private static List<ModuleHoursDto> ByModule(Store store, IEnumerable<EmployeeStatusEntry> entries) =>
        entries.GroupBy(s => s.ModuleId)
            .Select(g => ModuleHours(store.Data.ProjectModules.FirstOrDefault(m => m.Id == g.Key), g))
            .OrderBy(m => m.ModuleName).ToList();
}
