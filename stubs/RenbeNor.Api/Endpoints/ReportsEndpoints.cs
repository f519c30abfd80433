// The backend's stand-in for RenbeNor: the Reports area (ReportsService and
// EmployeeReportForManagerService), every figure computed from the shared records (ReportsStore.cs).
//
// Scope: DepartmentId 0 or missing means the caller's department; TeamAdminId narrows it to the
// users that manager leads (and the projects assigned to that lead). "Staff" are the department's
// active users other than the admin. Hours: billing = Upwork + fixed; offline = non-billable.
// A report over no rows answers an empty list (the pages show "No records found").
//   GET Reports/GetReportsDetailsByTL?EmployeeId&ProjectId&ClientId&FromDate&ToDate  (the caller's team)
//   GET Reports/GetMonthlyHoursReportByTL?...&PageNumber&PageSize   hours per month of the team's entries
//   GET Reports/GetMonthlyHoursListForFullReport?EmployeeId&FromDate&ToDate&PageNumber&PageSize
//   GET Reports/GetEmployeesAttendanceReport?Month&Year&PageNumber&PageSize&SearchValue&TeamAdminId&departmentId
//       -> every day of the month (status null on days without one)
//   GET Reports/GetEmployeesMonthlyLeaveReportByHR?month&year&PageNumber&PageSize&SearchValue&departmentId
//   GET Reports/GetProjectsReport?PageNumber&PageSize&StartDate&HoursFrom&HoursTo&DepartmentId&TeamAdminId
//       &SearchValue&SortColumn&SortOrder&BilingType&HiringStatus
//   GET Reports/GetDevelopersReport?PageNumber&PageSize&DepartmentId&TeamAdminId&SearchValue&From&To&SortColumn&SortOrder
//   GET Reports/GetEmployeesReport?PageNumber&PageSize&DepartmentId&TeamAdminId&SearchValue&SortColumn&SortOrder
//   GET Reports/GetTeamReport?DepartmentId&SearchValue&TeamAdminId&From&To
//   GET Reports/GetDeveloperProjectBillingReport?EmployeeId&From&To
//   GET Reports/GetClientReport?FromDate&ToDate&DepartmentId&TeamAdminId
//   GET Reports/GetPaymentPendingReport?teamAdminId&departmentId&searchText   modules not yet paid
//   GET Reports/GetWorkInHandReport?teamAdminId&departmentId&searchText      modules not yet done
//   GET Reports/Get{Employee,Project,Client}ListForFullReport?departmentId&teamAdminId
//   GET Reports/GetFullReportByManager?TeamAdminId&DepartmentId&EmployeeId&ProjectId&ClientId&FromDate&ToDate
//   GET Reports/GetProfileReport?FromDate&ToDate&PageNumber&PageSize&SearchColumn&SortColumn&SortOrder
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

public static class ReportsEndpoints
{
    /// <summary>Report (a team lead's timesheet row).</summary>
    public sealed record ReportRowDto(
        string ApplicationUsersId, string EmployeeName, string ProjectName, int ProjectId, int ClientId, string ClientName,
        string ModuleName, string ProfileName, string Memo, double FixedHours, double UpworkHours, double NonBillableHours,
        DateTime Date, string ModuleId, int ProfileId);

    public sealed record MonthlyHoursDto(string MonthYear, double? TotalUpworkHours, double? TotalFixedHours, double? TotalNonBillableHours, double? TotalProductiveHours, double? MonthlyPotentialHours);

    public sealed record MonthlyHoursForAdminDto(string Month, double? UpworkHours, double? FixedHours, double? OfflineHours, double? ProductiveHours, double? MonthlyPotentialHours);

    public sealed record AttendanceDayDto(int Day, double DayHours, string AttendanceStatus);

    public sealed record AttendanceRowDto(string EmployeeId, string EmployeeName, string EmployeeNumber, List<AttendanceDayDto> AttendanceReports);

    public sealed record AttendanceReportDto(int TotalCount, List<AttendanceRowDto> Results);

    public sealed record LeaveRowDto(string Id, string EmployeeName, string ProfilePicture, int Present, int Absent, int Leaves, int HalfDay, int ShortLeave, int Weekends);

    public sealed record LeaveReportDto(int TotalCount, List<LeaveRowDto> Results);

    public sealed record ProjectReportDto(int ProjectId, string ProjectName, int ClientId, string ClientName, int HiringStatus, int BillingStatus, string ContractUrl, string ApplicationDomainNames, string SkillNames, double TotalBillingHours);

    public sealed record DeveloperReportDto(string EmployeeId, string FullName, double TotalUpworkHours, double TotalFixedHours, double TotalOfflineHours, double TotalBillingHours, string ProjectNames, string ProjectIds, int? TotalExperience);

    public sealed record EmployeeReportDto(string Id, string ProfileImage, string UserName, string EmployeeNumber, string Designation, int? TotalExperience, string Skills, string SkypeMail, string ProjectNames);

    public sealed record PagedDto<T>(int TotalCount, List<T> Results);

    public sealed record TeamMemberHoursDto(string Id, string Name, double UpworkHours, double FixedHours, double BillingHours, double OfflineHours);

    public sealed record TeamReportDto(string TeamLeaderName, List<TeamMemberHoursDto> EmployeeDetails);

    public sealed record ModuleHoursDto(string ModuleName, string ModuleStatus, double UpworkHours, double FixedHours, double OfflineHours, double BillingHours);

    public sealed record ProjectBillingDto(string ProjectName, string ClientName, List<ModuleHoursDto> ModuleList);

    public sealed record ClientHoursDto(int ClientId, string ClientName, double BillingHours);

    public sealed record PendingModuleDto(string ModuleId, string ModuleName, int BillingType, int HiringStatus, DateTime DeadlineDate, int ApprovedHours, double BillingHours, double LeftHours, string ModuleStatus, string PaymentStatus);

    public sealed record PendingProjectDto(int ProjectId, string ProjectName, int ClientId, string ClientName, List<PendingModuleDto> ModulesList);

    public sealed record WorkModuleDto(int ProjectId, string ProjectName, string ModuleId, string ModuleName, DateTime DeadlineDate, int ApprovedHours, double BilledHours, double LeftHours, string ModuleStatus);

    public sealed record WorkProjectDto(int ProjectId, string ProjectName, List<WorkModuleDto> Modules);

    public sealed record SelectDto(string Id, string Name);

    public sealed record FullReportEntryDto(string EmployeeId, string Employee, int ProjectId, string ProjectName, string ModuleId, string Module, int ClientId, string Client, int ProfileId, string Profile, string Memo, double UpworkHours, double FixedHours, double NonBillableHours);

    public sealed record FullReportDayDto(DateTime Date, List<FullReportEntryDto> ReportViewModel);

    public sealed record ProfileReportRowDto(string ProfileName, string ProfileType, string ProjectName, int ProjectId, string TotalBillableHours);

    public sealed record ProfileReportDto(int TotalCount, int TotalFilteredCount, List<ProfileReportRowDto> Results);

    private static readonly string[] DoneStatuses = { "Done", "Complete", "Completed", "Closed" };

    public static RouteGroupBuilder MapReportsEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("Reports").WithTags("Reports").RequireAuthorization();
        g.MapGet("GetReportsDetailsByTL", GetReportsDetailsByTL);
        g.MapGet("GetMonthlyHoursReportByTL", GetMonthlyHoursReportByTL);
        g.MapGet("GetMonthlyHoursListForFullReport", GetMonthlyHoursListForFullReport);
        g.MapGet("GetEmployeesAttendanceReport", GetEmployeesAttendanceReport);
        g.MapGet("GetEmployeesMonthlyLeaveReportByHR", GetEmployeesMonthlyLeaveReportByHR);
        g.MapGet("GetProjectsReport", GetProjectsReport);
        g.MapGet("GetDevelopersReport", GetDevelopersReport);
        g.MapGet("GetEmployeesReport", GetEmployeesReport);
        g.MapGet("GetTeamReport", GetTeamReport);
        g.MapGet("GetDeveloperProjectBillingReport", GetDeveloperProjectBillingReport);
        g.MapGet("GetClientReport", GetClientReport);
        g.MapGet("GetPaymentPendingReport", GetPaymentPendingReport);
        g.MapGet("GetWorkInHandReport", GetWorkInHandReport);
        g.MapGet("GetEmployeeListForFullReport", GetEmployeeListForFullReport);
        g.MapGet("GetProjectListForFullReport", GetProjectListForFullReport);
        g.MapGet("GetClientListForFullReport", GetClientListForFullReport);
        g.MapGet("GetFullReportByManager", GetFullReportByManager);
        g.MapGet("GetProfileReport", GetProfileReport);
        return g;
    }

    // ----- timesheets -----

    private static IResult GetReportsDetailsByTL(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<ReportRowDto> rows = Timesheet(store, store.ReportTeamOf(me.Id), q, "FromDate", "ToDate")
                .Select(e => ToRow(store, e))
                .OrderByDescending(r => r.Date)
                .ThenBy(r => r.EmployeeName)
                .ToList();
            return Answer.Ok(rows, rows.Count == 0 ? "No records found." : "Reports fetched successfully.");
        }
    }

    private static IResult GetMonthlyHoursReportByTL(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<MonthlyHoursDto> rows = ReportFigures.PageOf(
                Monthly(Timesheet(store, store.ReportTeamOf(me.Id), q, "FromDate", "ToDate"))
                    .Select(m => new MonthlyHoursDto(m.Label, m.Upwork, m.Fixed, m.Offline, m.Upwork + m.Fixed, m.Potential)),
                q.Page());
            return Answer.Ok(rows, "Monthly hours fetched successfully.");
        }
    }

    private static IResult GetMonthlyHoursListForFullReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User employee = store.FindUser(q.Text("EmployeeId"));
            if (employee == null)
            {
                return Answer.GetFail("Select an employee.");
            }

            List<MonthlyHoursForAdminDto> rows = ReportFigures.PageOf(
                Monthly(store.ReportEntries(new[] { employee.Id }, q.Date("FromDate"), q.Date("ToDate")))
                    .Select(m => new MonthlyHoursForAdminDto(m.Label, m.Upwork, m.Fixed, m.Offline, m.Upwork + m.Fixed, m.Potential)),
                q.Page());
            return Answer.Ok(rows, "Monthly hours fetched successfully.");
        }
    }

    private static IResult GetFullReportByManager(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<User> staff = store.ReportStaff(ReportFigures.DepartmentOf(q, me), q.Text("TeamAdminId"));
            List<FullReportDayDto> days = Timesheet(store, staff, q, "FromDate", "ToDate")
                .GroupBy(e => e.Date)
                .OrderByDescending(d => d.Key)
                .Select(d => new FullReportDayDto(d.Key, d.Select(e => ToRow(store, e))
                    .OrderBy(r => r.EmployeeName)
                    .Select(r => new FullReportEntryDto(r.ApplicationUsersId, r.EmployeeName, r.ProjectId, r.ProjectName, r.ModuleId, r.ModuleName, r.ClientId, r.ClientName, r.ProfileId, r.ProfileName, r.Memo, r.UpworkHours, r.FixedHours, r.NonBillableHours))
                    .ToList()))
                .ToList();
            return Answer.Ok(days, days.Count == 0 ? "No records found." : "Full report fetched successfully.");
        }
    }

    /// <summary>The users' entries narrowed by EmployeeId, ProjectId, ClientId (0 = any) and the dates.</summary>
    public static IEnumerable<EmployeeStatusEntry> Timesheet(Store store, List<User> users, ReportQuery q, string fromKey, string toKey)
    {
        string employeeId = q.Text("EmployeeId");
        int projectId = q.Int("ProjectId") ?? 0;
        int clientId = q.Int("ClientId") ?? 0;
        IEnumerable<string> ids = users.Select(u => u.Id)
            .Where(id => employeeId == null || string.Equals(id, employeeId, StringComparison.OrdinalIgnoreCase));
        return store.ReportEntries(ids, q.Date(fromKey), q.Date(toKey))
            .Where(e => projectId <= 0 || e.ProjectId == projectId)
            .Where(e => clientId <= 0 || store.ReportProjectOf(e.ProjectId)?.ClientId == clientId)
            .ToList();
    }

    private static ReportRowDto ToRow(Store store, EmployeeStatusEntry e)
    {
        StoredProject project = store.ReportProjectOf(e.ProjectId);
        Client client = project == null ? null : store.ReportClientOf(project.ClientId);
        return new ReportRowDto(
            e.UserId, store.FindUser(e.UserId)?.UserName, project?.Name, e.ProjectId, client?.Id ?? 0, client?.Name,
            store.ReportModuleOf(e.ModuleId)?.Name, store.ReportProfileOf(e.ProfileId)?.Name ?? "No Profile", e.Memo, e.FixedHours, e.UpworkHours, e.OfflineHours,
            e.Date, e.ModuleId, e.ProfileId ?? 0);
    }

    /// <summary>Hours per month, oldest first; the potential is 8 hours a working day of the month.</summary>
    public static List<(string Label, double Upwork, double Fixed, double Offline, double Potential)> Monthly(IEnumerable<EmployeeStatusEntry> entries) =>
        entries
            .GroupBy(e => new DateTime(e.Date.Year, e.Date.Month, 1))
            .OrderBy(m => m.Key)
            .Select(m => (
                m.Key.ToString("MMM yyyy", System.Globalization.CultureInfo.InvariantCulture),
                ReportFigures.Hours(m.Select(e => e.UpworkHours)),
                ReportFigures.Hours(m.Select(e => e.FixedHours)),
                ReportFigures.Hours(m.Select(e => e.OfflineHours)),
                (double)ReportDays.InMonth(m.Key.Year, m.Key.Month) * 8))
            .ToList();

    // ----- attendance -----

    private static IResult GetEmployeesAttendanceReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            (int year, int month) = MonthOf(q);
            string search = q.Text("SearchValue");
            List<User> staff = store.ReportLoggers(ReportFigures.DepartmentOf(q, me, "departmentId"), q.Text("TeamAdminId"))
                .Where(u => ReportFigures.Matches(search, u.UserName, u.EmployeeNumber))
                .ToList();
            List<AttendanceRowDto> rows = ReportFigures.PageOf(staff, q.Page())
                .Select(u => new AttendanceRowDto(u.Id, u.UserName, u.EmployeeNumber, Enumerable.Range(1, DateTime.DaysInMonth(year, month))
                    .Select(day => (day, store.ReportDayOf(u, new DateTime(year, month, day)))) // every day: the export writes cells by position
                    .Select(d => new AttendanceDayDto(d.day, d.Item2.Hours, d.Item2.Status))
                    .ToList()))
                .ToList();
            return Answer.Ok(new AttendanceReportDto(staff.Count, rows), "Attendance report fetched successfully.");
        }
    }

    private static IResult GetEmployeesMonthlyLeaveReportByHR(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            (int year, int month) = MonthOf(q);
            string search = q.Text("SearchValue");
            List<User> staff = store.ReportLoggers(ReportFigures.DepartmentOf(q, me, "departmentId"))
                .Where(u => ReportFigures.Matches(search, u.UserName, u.EmployeeNumber))
                .ToList();
            List<LeaveRowDto> rows = ReportFigures.PageOf(staff, q.Page())
                .Select(u =>
                {
                    List<DateTime> days = DaysOf(year, month).ToList();
                    List<string> codes = days.Select(d => store.ReportDayOf(u, d).Status).ToList();
                    return new LeaveRowDto(
                        u.Id, u.UserName, u.ProfileImage,
                        codes.Count(c => c is "P" or "WOP"),
                        codes.Count(c => c is "A" or "AB" or "Ab"),
                        codes.Count(c => c is "L" or "SL"),
                        codes.Count(c => c != null && c.StartsWith("HA")),
                        codes.Count(c => c is "HL"),
                        days.Count(ReportDays.IsWeekend));
                })
                .ToList();
            return Answer.Ok(new LeaveReportDto(staff.Count, rows), "Monthly report fetched successfully.");
        }
    }

    private static (int Year, int Month) MonthOf(ReportQuery q)
    {
        int month = q.Int("Month") is >= 1 and <= 12 and int m ? m : DateTime.Today.Month;
        int year = q.Int("Year") is >= 1 and <= 9999 and int y ? y : DateTime.Today.Year;
        return (year, month);
    }

    /// <summary>The days of a month up to today.</summary>
    private static IEnumerable<DateTime> DaysOf(int year, int month) =>
        Enumerable.Range(1, DateTime.DaysInMonth(year, month))
            .Select(d => new DateTime(year, month, d))
            .Where(d => d <= DateTime.Today);

    // ----- projects, developers, employees, teams, clients -----

    /// <summary>The department's projects; with a manager, those assigned to that lead or to the leads under that manager.</summary>
    private static List<StoredProject> ProjectsOf(Store store, int departmentId, string teamAdminId) =>
        store.Data.Projects
            .Where(p => p.IsActive == 1 && p.DepartmentIds.Contains(departmentId))
            .Where(p => teamAdminId == null || p.EmployeeList.Any(id =>
                string.Equals(id, teamAdminId, StringComparison.OrdinalIgnoreCase)
                || string.Equals(store.FindUser(id)?.TeamAdminId, teamAdminId, StringComparison.OrdinalIgnoreCase)))
            .ToList();

    private static IResult GetProjectsReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            DateTime? startDate = q.Date("StartDate"), from = q.Date("HoursFrom"), to = q.Date("HoursTo");
            int hiring = q.Int("HiringStatus") ?? 0, billing = q.Int("BilingType") ?? 0;
            string search = q.Text("SearchValue");
            List<ProjectReportDto> rows = ProjectsOf(store, ReportFigures.DepartmentOf(q, me), q.Text("TeamAdminId"))
                .Where(p => startDate == null || p.CreatedTime.Date >= startDate)
                .Where(p => hiring <= 0 || p.HiringStatus == hiring)
                .Where(p => billing <= 0 || p.IsBilling == billing)
                .Select(p => new ProjectReportDto(
                    p.Id, p.Name, p.ClientId, store.ReportClientOf(p.ClientId)?.Name, p.HiringStatus, p.IsBilling, p.ContractUrl, p.ApplicationDomains, p.Skills,
                    ReportFigures.Hours(ProjectMath.LogsOf(store, p.Id, from, to).Select(e => ReportFigures.BillingHours(e)))))
                .Where(r => ReportFigures.Matches(search, r.ProjectName, r.ClientName, r.SkillNames, r.ApplicationDomainNames))
                .OrderBy(r => r.ProjectName)
                .ToList();
            IEnumerable<ProjectReportDto> sorted = ReportFigures.SortBy(rows, q.Text("SortColumn"), q.Text("SortOrder"), new Dictionary<string, Func<ProjectReportDto, object>>(StringComparer.OrdinalIgnoreCase)
            {
                ["projectName"] = r => r.ProjectName,
                ["clientName"] = r => r.ClientName,
                ["totalBillingHours"] = r => r.TotalBillingHours,
            });
            return Answer.Ok(new PagedDto<ProjectReportDto>(rows.Count, ReportFigures.PageOf(sorted, q.Page())), "Projects report fetched successfully.");
        }
    }

    private static IResult GetDevelopersReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            DateTime? from = q.Date("From"), to = q.Date("To");
            string search = q.Text("SearchValue");
            List<DeveloperReportDto> rows = store.ReportLoggers(ReportFigures.DepartmentOf(q, me), q.Text("TeamAdminId"))
                .Select(u =>
                {
                    List<EmployeeStatusEntry> entries = store.ReportEntries(new[] { u.Id }, from, to).ToList();
                    return new DeveloperReportDto(
                        u.Id, u.UserName,
                        ReportFigures.Hours(entries.Select(e => e.UpworkHours)),
                        ReportFigures.Hours(entries.Select(e => e.FixedHours)),
                        ReportFigures.Hours(entries.Select(e => e.OfflineHours)),
                        ReportFigures.Hours(entries.Select(e => ReportFigures.BillingHours(e))),
                        store.ReportProjectNames(entries),
                        string.Join(",", entries.Select(e => e.ProjectId).Distinct().OrderBy(id => id)),
                        ReportFigures.ExperienceMonths(u));
                })
                .Where(r => ReportFigures.Matches(search, r.FullName, r.ProjectNames))
                .ToList();
            IEnumerable<DeveloperReportDto> sorted = ReportFigures.SortBy(rows, q.Text("SortColumn"), q.Text("SortOrder"), new Dictionary<string, Func<DeveloperReportDto, object>>(StringComparer.OrdinalIgnoreCase)
            {
                ["fullName"] = r => r.FullName,
                ["totalExperience"] = r => r.TotalExperience,
                ["totalFixedHours"] = r => r.TotalFixedHours,
                ["totalUpworkHours"] = r => r.TotalUpworkHours,
                ["totalBillingHours"] = r => r.TotalBillingHours,
                ["totalOfflineHours"] = r => r.TotalOfflineHours,
                ["projectNames"] = r => r.ProjectNames,
            });
            return Answer.Ok(new PagedDto<DeveloperReportDto>(rows.Count, ReportFigures.PageOf(sorted, q.Page())), "Developers report fetched successfully.");
        }
    }

    private static IResult GetEmployeesReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            string search = q.Text("SearchValue");
            List<EmployeeReportDto> rows = store.ReportStaff(ReportFigures.DepartmentOf(q, me), q.Text("TeamAdminId"))
                .Select(u => new EmployeeReportDto(
                    u.Id, u.ProfileImage, u.UserName, u.EmployeeNumber, u.Designation, ReportFigures.ExperienceMonths(u), u.Skills, u.SkypeMail,
                    store.ReportProjectNames(store.ReportEntries(new[] { u.Id }, null, null))))
                .Where(r => ReportFigures.Matches(search, r.UserName, r.EmployeeNumber, r.Designation, r.Skills, r.ProjectNames))
                .ToList();
            IEnumerable<EmployeeReportDto> sorted = ReportFigures.SortBy(rows, q.Text("SortColumn"), q.Text("SortOrder"), new Dictionary<string, Func<EmployeeReportDto, object>>(StringComparer.OrdinalIgnoreCase)
            {
                ["userName"] = r => r.UserName,
                ["employeeNumber"] = r => r.EmployeeNumber,
                ["totalExperience"] = r => r.TotalExperience,
                ["designation"] = r => r.Designation,
            });
            return Answer.Ok(new PagedDto<EmployeeReportDto>(rows.Count, ReportFigures.PageOf(sorted, q.Page())), "Employees report fetched successfully.");
        }
    }

    private static IResult GetTeamReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            int departmentId = ReportFigures.DepartmentOf(q, me);
            string teamAdminId = q.Text("TeamAdminId"), search = q.Text("SearchValue");
            DateTime? from = q.Date("From"), to = q.Date("To");
            IEnumerable<User> leaders = teamAdminId != null
                ? new[] { store.FindUser(teamAdminId) }.Where(u => u != null)
                : store.ReportStaff(departmentId).Where(u => u.Role == Roles.TeamLead);
            List<TeamReportDto> teams = leaders
                .Select(lead => new TeamReportDto(lead.UserName, store.ReportTeamOf(lead.Id)
                    .Where(u => ReportFigures.Matches(search, u.UserName, lead.UserName))
                    .Select(u =>
                    {
                        List<EmployeeStatusEntry> entries = store.ReportEntries(new[] { u.Id }, from, to).ToList();
                        return new TeamMemberHoursDto(
                            u.Id, u.UserName,
                            ReportFigures.Hours(entries.Select(e => e.UpworkHours)),
                            ReportFigures.Hours(entries.Select(e => e.FixedHours)),
                            ReportFigures.Hours(entries.Select(e => ReportFigures.BillingHours(e))),
                            ReportFigures.Hours(entries.Select(e => e.OfflineHours)));
                    })
                    .ToList()))
                .Where(t => t.EmployeeDetails.Count > 0)
                .ToList();
            return Answer.Ok(teams, "Team report fetched successfully.");
        }
    }

    private static IResult GetDeveloperProjectBillingReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User employee = store.FindUser(q.Text("EmployeeId"));
            if (employee == null)
            {
                return Answer.GetFail("Employee not found.");
            }

            List<ProjectBillingDto> rows = store.ReportEntries(new[] { employee.Id }, q.Date("From"), q.Date("To"))
                .GroupBy(e => e.ProjectId)
                .Select(p =>
                {
                    StoredProject project = store.ReportProjectOf(p.Key);
                    return new ProjectBillingDto(project?.Name, store.ReportClientOf(project?.ClientId ?? 0)?.Name, p
                        .GroupBy(e => e.ModuleId)
                        .Select(m => new ModuleHoursDto(
                            store.ReportModuleOf(m.Key)?.Name, store.ReportModuleOf(m.Key)?.ModuleStatus,
                            ReportFigures.Hours(m.Select(e => e.UpworkHours)),
                            ReportFigures.Hours(m.Select(e => e.FixedHours)),
                            ReportFigures.Hours(m.Select(e => e.OfflineHours)),
                            ReportFigures.Hours(m.Select(e => ReportFigures.BillingHours(e)))))
                        .OrderBy(m => m.ModuleName)
                        .ToList());
                })
                .OrderBy(p => p.ProjectName)
                .ToList();
            return Answer.Ok(rows, "Billing report fetched successfully.");
        }
    }

    private static IResult GetClientReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            DateTime? from = q.Date("FromDate"), to = q.Date("ToDate");
            var projects = ProjectsOf(store, ReportFigures.DepartmentOf(q, me), q.Text("TeamAdminId")).ToDictionary(p => p.Id);
            List<ClientHoursDto> rows = store.Data.EmployeeStatuses
                .Where(e => !e.MarkAsLeave && projects.ContainsKey(e.ProjectId) && ReportFigures.InRange(e.Date, from, to))
                .GroupBy(e => projects[e.ProjectId].ClientId)
                .Select(c => new ClientHoursDto(c.Key, store.ReportClientOf(c.Key)?.Name, ReportFigures.Hours(c.Select(e => ReportFigures.BillingHours(e)))))
                .Where(c => c.BillingHours > 0)
                .OrderByDescending(c => c.BillingHours)
                .ToList();
            return Answer.Ok(rows, rows.Count == 0 ? "No billing hours in this period." : "Client report fetched successfully.");
        }
    }

    // ----- modules -----

    private static IResult GetPaymentPendingReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            List<PendingProjectDto> rows = ModulesOf(store, http, q, m => !string.Equals(m.PaymentStatus, "Paid", StringComparison.OrdinalIgnoreCase))
                .Select(p => new PendingProjectDto(p.Project.Id, p.Project.Name, p.Project.ClientId, store.ReportClientOf(p.Project.ClientId)?.Name, p.Modules
                    .Select(m => new PendingModuleDto(m.Module.Id, m.Module.Name, p.Project.IsBilling, p.Project.HiringStatus, m.Module.Deadline, m.Module.EstimatedHours, m.Billed, ReportFigures.Hm(m.Module.EstimatedHours * 60 - ReportFigures.Minutes(m.Billed)), m.Module.ModuleStatus, m.Module.PaymentStatus))
                    .ToList()))
                .ToList();
            return Answer.Ok(rows, "Payment pending report fetched successfully.");
        }
    }

    private static IResult GetWorkInHandReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            List<WorkProjectDto> rows = ModulesOf(store, http, q, m => !DoneStatuses.Contains(m.ModuleStatus, StringComparer.OrdinalIgnoreCase))
                .Select(p => new WorkProjectDto(p.Project.Id, p.Project.Name, p.Modules
                    .Select(m => new WorkModuleDto(p.Project.Id, p.Project.Name, m.Module.Id, m.Module.Name, m.Module.Deadline, m.Module.EstimatedHours, m.Billed, ReportFigures.Hm(m.Module.EstimatedHours * 60 - ReportFigures.Minutes(m.Billed)), m.Module.ModuleStatus))
                    .ToList()))
                .ToList();
            return Answer.Ok(rows, "Work in hand report fetched successfully.");
        }
    }

    /// <summary>The scoped projects with their modules that pass the test and the search (project, client or module name).</summary>
    private static List<(StoredProject Project, List<(StoredModule Module, double Billed)> Modules)> ModulesOf(Store store, HttpContext http, ReportQuery q, Func<StoredModule, bool> keep)
    {
        User me = store.CurrentUser(http.User);
        string search = q.Text("searchText");
        return ProjectsOf(store, ReportFigures.DepartmentOf(q, me, "departmentId"), q.Text("teamAdminId"))
            .OrderBy(p => p.Name)
            .Select(p => (p, store.Data.ProjectModules
                .Where(m => m.ProjectId == p.Id && keep(m))
                .Where(m => ReportFigures.Matches(search, p.Name, store.ReportClientOf(p.ClientId)?.Name, m.Name))
                .OrderBy(m => m.Deadline)
                .Select(m => (m, ReportFigures.Hours(store.Data.EmployeeStatuses.Where(e => string.Equals(e.ModuleId, m.Id, StringComparison.OrdinalIgnoreCase)).Select(e => ReportFigures.BillingHours(e)))))
                .ToList()))
            .Where(p => p.Item2.Count > 0)
            .ToList();
    }

    // ----- the full report's lists -----

    private static IResult GetEmployeeListForFullReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<SelectDto> list = store.ReportStaff(ReportFigures.DepartmentOf(q, me, "departmentId"), q.Text("teamAdminId"))
                .Select(u => new SelectDto(u.Id, u.UserName))
                .ToList();
            return Answer.Ok(list, "Employees fetched successfully.");
        }
    }

    private static IResult GetProjectListForFullReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<SelectDto> list = ProjectsOf(store, ReportFigures.DepartmentOf(q, me, "departmentId"), q.Text("teamAdminId"))
                .OrderBy(p => p.Name)
                .Select(p => new SelectDto(p.Id.ToString(), p.Name))
                .ToList();
            return Answer.Ok(list, "Projects fetched successfully.");
        }
    }

    private static IResult GetClientListForFullReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<SelectDto> list = ProjectsOf(store, ReportFigures.DepartmentOf(q, me, "departmentId"), q.Text("teamAdminId"))
                .Select(p => p.ClientId)
                .Distinct()
                .Select(id => store.ReportClientOf(id))
                .Where(c => c != null)
                .OrderBy(c => c.Name)
                .Select(c => new SelectDto(c.Id.ToString(), c.Name))
                .ToList();
            return Answer.Ok(list, "Clients fetched successfully.");
        }
    }

    // ----- billing profiles -----

    private static IResult GetProfileReport(HttpContext http, Store store)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            string search = q.Text("SearchColumn");
            List<(ProfileReportRowDto Row, double Hours)> all = store.ReportEntries(store.ReportStaff(me.DepartmentId).Select(u => u.Id), q.Date("FromDate"), q.Date("ToDate"))
                .Where(e => ReportFigures.BillingHours(e) > 0)
                .GroupBy(e => (e.ProfileId, e.ProjectId))
                .Select(g =>
                {
                    UpworkProfile profile = store.ReportProfileOf(g.Key.ProfileId);
                    double hours = ReportFigures.Hours(g.Select(e => ReportFigures.BillingHours(e)));
                    return (new ProfileReportRowDto(profile?.Name ?? "No Profile", store.ProfileTypeOf(profile) ?? string.Empty, store.ReportProjectOf(g.Key.ProjectId)?.Name, g.Key.ProjectId, hours.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)), hours);
                })
                .OrderBy(r => r.Item1.ProfileName)
                .ThenBy(r => r.Item1.ProjectName)
                .ToList();
            var filtered = all.Where(r => ReportFigures.Matches(search, r.Row.ProfileName, r.Row.ProfileType, r.Row.ProjectName)).ToList();
            var sorted = ReportFigures.SortBy(filtered, q.Text("SortColumn"), q.Text("SortOrder"), new Dictionary<string, Func<(ProfileReportRowDto Row, double Hours), object>>(StringComparer.OrdinalIgnoreCase)
            {
                ["profileName"] = r => r.Row.ProfileName,
                ["profileType"] = r => r.Row.ProfileType,
                ["projectName"] = r => r.Row.ProjectName,
                ["totalBillableHours"] = r => r.Hours,
            });
            List<ProfileReportRowDto> page = ReportFigures.PageOf(sorted, q.Page()).Select(r => r.Row).ToList();
            return Answer.Ok(new ProfileReportDto(all.Count, filtered.Count, page), "Profile report fetched successfully.");
        }
    }
}
