// The backend's stand-in for RenbeNor: the PerformanceReport area (PerformanceService), computed
// from the time entries and attendance of ReportsStore.cs.
//
// "Employee" calls cover one user; "Team" calls take the team lead's id as EmployeeId and cover
// the users that lead manages. From/To come as yyyy-MM-dd or in the client's default DateTime text.
//   GET PerformanceReport/Get{Employee,Team}AttendanceSummary?EmployeeId&From&To
//       -> { presentPercentage, leavePercentage, absentPercentage } of the working days up to today
//   GET PerformanceReport/Get{Employee,Team}MonthlyBillingSummary?employeeId
//       -> [ { year, month, totalBillingHours } ] for every month with time logged
//   GET PerformanceReport/Get{Employee,Team}WorkedProjectWithBillingDetailSummary?EmployeeId&From&To
//       -> [ { projectID, projectName, totalUpworkHours, totalFixedHours, totalBillingHours, nonBillableHours } ], most billed first
//   GET PerformanceReport/Get{Employee,Team}WorkedProjectSummary?EmployeeId&From&To
//       -> [ { totalProjects, upworkHours, fixedBillingHours, nonBillableHours, productivityPercentage } ]
//   GET PerformanceReport/GetTeamProductivitySummary?EmployeeId&From&To -> one row per member
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

public static class PerformanceReportEndpoints
{
    public sealed record AttendanceSummaryDto(double PresentPercentage, double LeavePercentage, double AbsentPercentage);

    public sealed record MonthlyBillingDto(int Year, int Month, double TotalBillingHours);

    public sealed record ProjectBillingSummaryDto(int ProjectID, string ProjectName, double TotalUpworkHours, double TotalFixedHours, double TotalBillingHours, double NonBillableHours);

    public sealed record HoursSummaryDto(int TotalProjects, double UpworkHours, double FixedBillingHours, double NonBillableHours, double ProductivityPercentage);

    public sealed record TeamProductivityDto(string EmployeeId, string DeveloperName, double UpWorkHours, double FixedBillingHours, double NonBillableHours, string BillingHours);

    public static RouteGroupBuilder MapPerformanceReportEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("PerformanceReport").WithTags("PerformanceReport").RequireAuthorization();
        foreach (bool team in new[] { false, true })
        {
            string who = team ? "Team" : "Employee";
            g.MapGet($"Get{who}AttendanceSummary", (HttpContext http, Store store) => Run(http, store, team, AttendanceSummary));
            g.MapGet($"Get{who}MonthlyBillingSummary", (HttpContext http, Store store) => Run(http, store, team, MonthlyBilling));
            g.MapGet($"Get{who}WorkedProjectWithBillingDetailSummary", (HttpContext http, Store store) => Run(http, store, team, ProjectBilling));
            g.MapGet($"Get{who}WorkedProjectSummary", (HttpContext http, Store store) => Run(http, store, team, HoursSummary));
        }

        g.MapGet("GetTeamProductivitySummary", (HttpContext http, Store store) => Run(http, store, true, TeamProductivity));
        return g;
    }

    /// <summary>Finds the employee (or team lead) and the users the call covers, then answers with the figure.</summary>
    private static IResult Run(HttpContext http, Store store, bool team, Func<Store, List<User>, ReportQuery, object> figure)
    {
        var q = new ReportQuery(http.Request.Query);
        lock (store.Gate)
        {
            User user = store.FindUser(q.Text("EmployeeId"));
            if (user == null)
            {
                return Answer.GetFail("Employee not found.");
            }

            List<User> users = team ? store.ReportTeamOf(user.Id) : new List<User> { user };
            return Answer.Ok(figure(store, users, q), "Performance report fetched successfully.");
        }
    }

    private static List<EmployeeStatusEntry> EntriesOf(Store store, List<User> users, ReportQuery q) =>
        store.ReportEntries(users.Select(u => u.Id), q.Date("From"), q.Date("To")).ToList();

    /// <summary>Shares of the working days up to today: present (P), leave (leave and half-day codes), absent (A).</summary>
    public static object AttendanceSummary(Store store, List<User> users, ReportQuery q)
    {
        DateTime from = q.Date("From") ?? new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        DateTime to = new[] { q.Date("To") ?? DateTime.Today, DateTime.Today }.Min();
        List<string> codes = new();
        for (DateTime day = from; day <= to; day = day.AddDays(1))
        {
            codes.AddRange(users.Select(u => store.ReportDayOf(u, day).Status).Where(c => c is not (null or "H" or "WO")));
        }

        double Share(Func<string, bool> test) => codes.Count == 0 ? 0 : ReportFigures.Round(codes.Count(test) * 100.0 / codes.Count);
        return new AttendanceSummaryDto(
            Share(c => c is "P" or "WOP"),
            Share(c => c is "L" or "SL" or "HL" || c.StartsWith("HA")),
            Share(c => c is "A" or "AB" or "Ab"));
    }

    public static object MonthlyBilling(Store store, List<User> users, ReportQuery q) =>
        store.ReportEntries(users.Select(u => u.Id), null, null)
            .GroupBy(e => (e.Date.Year, e.Date.Month))
            .OrderBy(m => m.Key)
            .Select(m => new MonthlyBillingDto(m.Key.Year, m.Key.Month, ReportFigures.Hours(m.Select(e => ReportFigures.BillingHours(e)))))
            .ToList();

    public static object ProjectBilling(Store store, List<User> users, ReportQuery q) =>
        EntriesOf(store, users, q)
            .GroupBy(e => e.ProjectId)
            .Select(p => new ProjectBillingSummaryDto(
                p.Key, store.ReportProjectOf(p.Key)?.Name,
                ReportFigures.Hours(p.Select(e => e.UpworkHours)),
                ReportFigures.Hours(p.Select(e => e.FixedHours)),
                ReportFigures.Hours(p.Select(e => ReportFigures.BillingHours(e))),
                ReportFigures.Hours(p.Select(e => e.OfflineHours))))
            .OrderByDescending(p => p.TotalBillingHours)
            .ThenBy(p => p.ProjectName)
            .ToList();

    /// <summary>Productivity = billing hours as a share of all hours logged.</summary>
    public static object HoursSummary(Store store, List<User> users, ReportQuery q)
    {
        List<EmployeeStatusEntry> entries = EntriesOf(store, users, q);
        int billing = entries.Sum(e => ReportFigures.Minutes(ReportFigures.BillingHours(e))), all = billing + entries.Sum(e => ReportFigures.Minutes(e.OfflineHours));
        return new List<HoursSummaryDto>
        {
            new(entries.Select(e => e.ProjectId).Distinct().Count(),
                ReportFigures.Hours(entries.Select(e => e.UpworkHours)),
                ReportFigures.Hours(entries.Select(e => e.FixedHours)),
                ReportFigures.Hours(entries.Select(e => e.OfflineHours)),
                all == 0 ? 0 : ReportFigures.Round(billing * 100.0 / all)),
        };
    }

    public static object TeamProductivity(Store store, List<User> users, ReportQuery q) =>
        users
            .Select(u =>
            {
                List<EmployeeStatusEntry> entries = EntriesOf(store, new List<User> { u }, q);
                return new TeamProductivityDto(
                    u.Id, u.UserName,
                    ReportFigures.Hours(entries.Select(e => e.UpworkHours)),
                    ReportFigures.Hours(entries.Select(e => e.FixedHours)),
                    ReportFigures.Hours(entries.Select(e => e.OfflineHours)),
                    ReportFigures.Hours(entries.Select(e => ReportFigures.BillingHours(e))).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
            })
            .ToList();
}
