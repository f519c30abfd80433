/*
 * Tests the HR, team lead and admin reports and the performance reports, asserting on figures the
 * backend computes from its seeded time entries. Page tests render a report and wait, with the
 * shared 15-second Wait, for seeded names to appear. Service tests call IReportsService and
 * IPerformanceService directly and recompute figures locally. Hours come in hours.minutes form, so
 * the tests convert them to minutes before summing or dividing, and WorkdaysAgo finds the seeded
 * working days whose attendance marks are checked.
 */
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IPerformance;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Application.Interfaces.IServices.IReports.Manger;
using RenbeNor.Domain.Common;
using RenbeNor.Tests.Helpers;
using HrReports = RenbeNor.Pages.HR.Report.Reports;
using TeamLeadReports = RenbeNor.Pages.TeamLead.Report.Reports;
using PerformancePage = RenbeNor.Pages.Manager.Performance.PerformanceReport;

namespace RenbeNor.Tests;

/// <summary>Reports (HR, admin, team lead) and performance reports, figured by the stand-in from its seeded time entries.</summary>
[Collection("backend")]
public class ReportsTests(Backend backend)
{
    private const string TeamLead = "f571c319-44ae-4060-adef-aea94b32fa45";
    private const string Karan = "57fa1071-bafc-486d-9214-7e9b669b682d";
    private const string Sneha = "6a9e8afc-1f85-47c4-8c94-3052d0e5c8fc";
    private const string Rohit = "2ebb97e9-7379-422e-a4a5-1fb70b85356c";
    /// <summary>
    /// Reports load over HTTP and can take longer than bUnit's default wait.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

    /// <summary>The seed's "workdaysAgo": the n-th working day before the last one up to today.</summary>
    private static DateTime WorkdaysAgo(int n)
    {
        // Starts from the last working day up to today, for example Friday when today is Sunday.
        var day = DateTime.Today;
        while (Weekend(day)) day = day.AddDays(-1);
        // Steps back n working days, skipping weekends. If today is Sunday and n is 2, Friday
        // becomes Wednesday.
        for (int i = 0; i < n; i++)
        {
            do day = day.AddDays(-1); while (Weekend(day));
        }
        return day;
        static bool Weekend(DateTime d) => d.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday;
    }

    [Fact]
    public async Task HrSearchesTheMonthlyReportAndExportsTheEmployeesReport()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("hr@renbenor.local");
        var page = context.Render<HrReports>();
        page.WaitForAssertion(() => Assert.Contains("Sneha Reddy", page.Find("#MonthlyReport tbody").TextContent), Wait);

        // The search matches the lowercase text, leaving exactly one row.
        page.Find("#MonthlyReport input[placeholder='Search Here']").Input("karan");
        page.WaitForAssertion(() =>
        {
            var rows = page.FindAll("#MonthlyReport tbody tr");
            Assert.Single(rows);
            Assert.Contains("Karan Joshi", rows[0].TextContent);
        }, Wait);

        page.WaitForAssertion(() => Assert.Contains("Arjun Patel", page.Find("#EmployeesReport tbody").TextContent), Wait);
        page.Find("#EmployeesReport button.btn-primary").Click();
        // The first saveAsFile argument is the file name of the export.
        page.WaitForAssertion(() => Assert.Contains(context.JSInterop.Invocations, i => i.Identifier == "saveAsFile" && (string)i.Arguments[0] == "EmployeesReport.xlsx"), Wait);
    }

    [Fact]
    public async Task TeamLeadReportsKeepToTheTeamAndTheFiltersAndAddHoursAsHoursAndMinutes()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("teamlead@renbenor.local");
        var reports = context.Services.GetRequiredService<IReportsService>();
        // January 1 of the previous year, wide enough to cover all seeded entries.
        var from = new DateTime(DateTime.Today.Year, 1, 1).AddYears(-1);

        // Every row must belong to client 3, and none may be the team lead's own.
        var rows = (await reports.GetReportsDetailsByTLAsync(new ReportsPaginationModel { ClientId = 3, FromDate = from, ToDate = DateTime.Today })).Model;
        Assert.NotEmpty(rows);
        Assert.All(rows, r => Assert.Equal("Fabrikam Logistics", r.ClientName));
        Assert.DoesNotContain(rows, r => r.ApplicationUsersId == TeamLead);

        var months = (await reports.GetMonthlyHoursReportByTLAsync(new ReportsPaginationModel { EmployeeId = Sneha, FromDate = from, ToDate = DateTime.Today })).Model;
        var entries = (await reports.GetReportsDetailsByTLAsync(new ReportsPaginationModel { EmployeeId = Sneha, FromDate = from, ToDate = DateTime.Today })).Model;
        // Converts hours.minutes to minutes: 1.45 becomes 60 + 45 = 105.
        int Minutes(double hm) => (int)hm * 60 + (int)Math.Round((hm - (int)hm) * 100);
        // The monthly totals must carry minutes into hours. For example, 0.45 and 0.30 must total
        // 1.15, which is 75 minutes, and not 0.75.
        Assert.Equal(entries.Sum(e => Minutes(e.NonBillableHours)), months.Sum(m => Minutes(m.TotalNonBillableHours!.Value)));
        // Productive hours in each month are the sum of Upwork and fixed hours.
        Assert.All(months, m => Assert.Equal(m.TotalUpworkHours + m.TotalFixedHours, m.TotalProductiveHours));
    }

    [Fact]
    public async Task TheTeamLeadsReportOffersTheLeadsProjectsAndFiltersByOne()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("teamlead@renbenor.local");
        var page = context.Render<TeamLeadReports>();
        // Other tests of the collection may assign the lead to more projects: the seeded ones must be offered.
        page.WaitForAssertion(() => Assert.Subset(page.FindAll("select")[1].QuerySelectorAll("option").Select(o => o.TextContent).ToHashSet(),
            new HashSet<string> { "Select Project", "Clinic Appointment Portal", "Fleet Tracker", "Internal Training Hub", "Trip Planner Revamp", "Warehouse Scanner App" }), Wait);

        // Moves the start date a year back so entries for the chosen project are in range.
        page.Find("#fromDeveloperReport").Input(DateTime.Today.AddYears(-1).ToString("yyyy-MM-dd"));
        // Chooses project 2 in the second select, the project filter.
        page.FindAll("select")[1].Change("2");
        page.WaitForAssertion(() =>
        {
            // Only rows with more than one cell hold entries.
            var rows = page.FindAll("tbody tr").Where(r => r.Children.Length > 1).ToList();
            Assert.NotEmpty(rows);
            // The second cell of each entry row is the project name.
            Assert.All(rows, r => Assert.Equal("Fleet Tracker", r.Children[1].TextContent));
        }, Wait);
    }

    [Fact]
    public async Task HrsAttendanceGridShowsWeekendsAsOffAndAsManyAbsencesAsTheMonthlyTable()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("hr@renbenor.local");
        var page = context.Render<HrReports>();
        page.WaitForAssertion(() => Assert.Contains("Sneha Reddy", page.Find("#MonthlyReport tbody").TextContent), Wait);
        page.WaitForAssertion(() => Assert.Contains("BM", page.Find("#AttandanceReport tbody").TextContent), Wait);

        // The seeded staff (users registered by other tests have no punches yet today).
        var absent = page.FindAll("#MonthlyReport tbody tr").ToDictionary(r => r.QuerySelector("a")!.ChildNodes.Last(n => n.TextContent.Trim() != "").TextContent.Trim(), r => r.QuerySelector("td.text-danger")!.TextContent.Trim());
        string[] staff = ["Arjun Patel", "Karan Joshi", "Neha Gupta", "Rohit Das", "Sneha Reddy"];
        foreach (var row in page.FindAll("#AttandanceReport tbody tr").Where(r => staff.Any(r.TextContent.Contains)))
        {
            // Skips the name cell. A day's value is the status element's text if present,
            // otherwise the cell's own text.
            var days = row.Children.Skip(1).Select(c => c.QuerySelector(".main_attendance_status")?.TextContent.Trim() ?? c.TextContent.Trim()).ToList();
            // The grid's "AB" and "Ab" marks must add up to the monthly table's absence count.
            Assert.Equal(absent[row.QuerySelector(".userName")!.TextContent.Trim()], days.Count(d => d is "AB" or "Ab").ToString());
            // Index i is day i + 1, so i < Today.Day covers day 1 through today. Every weekend day
            // in that range must read "H".
            Assert.All(days.Where((_, i) => new DateTime(DateTime.Today.Year, DateTime.Today.Month, i + 1).DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday && i < DateTime.Today.Day), d => Assert.Equal("H", d));
        }
    }

    [Fact]
    public async Task AttendanceShowsTheMarkOrTheLoggedHoursAndTheFullReportNeedsAnEmployee()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("hr@renbenor.local");
        var reports = context.Services.GetRequiredService<IReportsService>();

        // Fetches the month's attendance and returns the mark and hours of one employee on one
        // day.
        async Task<(string Status, double Hours)> Day(string user, DateTime day)
        {
            var report = (await reports.GetEmployeesAttendenceReport(new HrReportsPaginationModel { Month = day.Month, Year = day.Year })).Model;
            var days = report.Results.Single(r => r.EmployeeId == user).AttendanceReports;
            Assert.Equal(Enumerable.Range(1, DateTime.DaysInMonth(day.Year, day.Month)), days.Select(a => a.Day)); // the export writes the days by position
            // The days run 1 through the end of the month in order, so day d sits at index d - 1.
            var entry = days[day.Day - 1];
            return (entry.AttendanceStatus, entry.DayHours);
        }

        // The seeded marks on given working days before today.
        Assert.Equal(("SL", 0), await Day(Rohit, WorkdaysAgo(6)));
        Assert.Equal(("HA", 4), await Day(Sneha, WorkdaysAgo(2)));
        Assert.Equal("P", (await Day(Karan, WorkdaysAgo(3))).Status);

        var monthly = await reports.GetMonthlyHoursReport(new ReportsPaginationModel { FromDate = DateTime.Today.AddMonths(-1), ToDate = DateTime.Today });
        // The full monthly report is requested without an employee, and its Model must be null.
        Assert.Null(monthly.Model);
    }

    [Fact]
    public async Task TheAdminsDeveloperExportListHoldsEachDeveloperWithTheirId()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        // Active employees of department 1 over the last two months, on a single page of up to 50.
        var developers = await context.Services.GetRequiredService<IEmployeeReportForManagerService>().GetActiveEmployeeReport(new()
        {
            PageNumber = 1, PageSize = 50, DepartmentId = 1,
            FromDate = DateTime.Today.AddMonths(-2).ToString("yyyy-MM-dd"), ToDate = DateTime.Today.ToString("yyyy-MM-dd"),
        });
        Assert.Contains(developers.Model, d => d.EmployeeId == Karan && d.FullName == "Karan Joshi");
    }

    [Fact]
    public async Task TeamLeadsPerformanceReportShowsTheTeamsNumbers()
    {
        using var context = new RenbeNorContext(backend);
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        await context.SignInAsync("teamlead@renbenor.local");
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<PerformancePage>());

        page.WaitForAssertion(() => Assert.Contains("Team Productivity", page.Markup), Wait);
        page.WaitForAssertion(() =>
        {
            // The team is read from the first column of the second table.
            var team = page.FindAll("table")[1].QuerySelectorAll("tbody tr").Select(r => r.Children[0].TextContent).ToList();
            // The exact list, in this order, so an extra or missing member fails the test.
            Assert.Equal(["Arjun Patel", "Karan Joshi", "Rohit Das", "Sneha Reddy"], team);
        }, Wait);
        Assert.Contains("Top ", page.Markup);
    }

    [Fact]
    public async Task TheAdminOpeningAProjectManagersPerformanceReportSeesThatManager()
    {
        using var context = new RenbeNorContext(backend);
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        await context.SignInAsync("admin@renbenor.local");
        // The manager's id is passed as the EmployeeId parameter of the performance page.
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<PerformancePage>(r => r.Add(x => x.EmployeeId, "b8787e53-48ff-4dc3-b8fe-def2ceeea259")));

        page.WaitForAssertion(() => Assert.Contains("Vikram Singh", page.Markup), Wait);
        // Only the requested manager's report is shown.
        Assert.DoesNotContain("Anita Sharma", page.Markup);
    }

    [Fact]
    public async Task ProductivityIsTheBilledShareOfAllHoursAndAnUnknownEmployeeIsRefused()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        var performance = context.Services.GetRequiredService<IPerformanceService>();
        var from = DateTime.Today.AddMonths(-2);

        var summary = (await performance.GetEmployeeWorkedProjectSummaryAsync(Rohit, from, DateTime.Today)).Model.Single();
        // Like Minutes above, but it keeps a double: 2.30 becomes 120 + 30 = 150.
        double Minutes(double hm) => (int)hm * 60 + Math.Round((hm - (int)hm) * 100);
        double billed = Minutes(summary.UpworkHours) + Minutes(summary.FixedBillingHours);
        // Productivity is billed minutes as a share of all minutes, rounded to 2 places. For
        // example, 630 billed and 150 non-billable minutes give 63000 / 780 = 80.77.
        Assert.Equal(Math.Round(billed * 100 / (billed + Minutes(summary.NonBillableHours)), 2), summary.ProductivityPercentage);

        var attendance = (await performance.GetTeamAttendanceSummaryAsync(TeamLead, from, DateTime.Today)).Model;
        // The three percentages must total 100 once rounded.
        Assert.Equal(100, Math.Round(attendance.PresentPercentage + attendance.LeavePercentage + attendance.AbsentPercentage));
        Assert.True(attendance.LeavePercentage > 0);

        // An id that matches no employee is refused with this single message.
        var unknown = await performance.GetTeamProductivitySummaryAsync("nobody", from, DateTime.Today);
        Assert.Equal(["Employee not found."], unknown.Message);
    }
}
