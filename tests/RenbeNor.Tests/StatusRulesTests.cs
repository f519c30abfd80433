/*
 * Checks the rules on employee status entries and the figures built from them, through the status,
 * dashboard, project, report and billing services. SignInAsync switches the user within one
 * context, so a test can log hours as a developer and read them back as admin or team lead. The
 * first and last tests delete today's entries at their end.
 */
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.IManagerDashboard;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Application.Interfaces.IServices.ISuperAdmin;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Tests.Helpers;

namespace RenbeNor.Tests;

/// <summary>The rules of the status entries and the dashboard figures, through the app's services.</summary>
[Collection("backend")]
public class StatusRulesTests(Backend backend)
{
    private const string TeamLead = "f571c319-44ae-4060-adef-aea94b32fa45"; // Karan's lead: the Projects page assigns team leads, their teams log on it

    /// <summary>
    /// Builds one day's entry on seeded project 2 and module m-202 with only Upwork hours set; the
    /// date is sent as a yyyy-MM-dd string.
    /// </summary>
    private static EmployeeStatusModel Entry(DateTime day, double upwork, string memo) => new()
    {
        ProjectId = 2, ModuleId = "m-202", ProfileId = 2, Date = day.ToString("yyyy-MM-dd"),
        Memo = memo, UpworkHours = upwork, FixedHours = 0, OfflineHours = 0,
    };

    [Fact]
    public async Task OldDatesAndDaysOverTwentyFourHoursAreRefusedWhileTheRestIsStored()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("karan.joshi@renbenor.local");
        var statuses = context.Services.GetRequiredService<IEmployeeStatusService>();

        // Sent together: today's 20-hour entry is stored while the one 30 days back breaks the
        // 7-day limit, and each outcome is reported on its own.
        var added = await statuses.AddMultipleEmployeeStatusAsync(new() { Entry(DateTime.Today, 20, "long day"), Entry(DateTime.Today.AddDays(-30), 2, "too old") });
        Assert.Equal("long day", Assert.Single(added.SuccessStatuses).Memo);
        Assert.Contains("older than 7 days", Assert.Single(added.FailureMessages));

        // Today already holds 20 hours, so 5 more would make 25 and pass the 24-hour limit; the
        // refusal returns model 0.
        var overfull = await statuses.UpdateEmployeeStatus(Entry(DateTime.Today, 5, "one more"));
        Assert.Equal(0, overfull.Model);
        Assert.Contains("must not exceed 24 hours", overfull.Message.First());

        // Deleting up to today clears what this test stored, which the empty read-back for today
        // confirms.
        var deleted = await statuses.DeleteEmployeeStatusByDate(new DeleteRequest { ToDate = DateTime.Today.ToString("yyyy-MM-dd") });
        Assert.True(deleted.Model);
        var left = await statuses.GetEmployeeStatus(new RequestStatusForDays { FromDate = DateTime.Today.ToString("yyyy-MM-dd"), ToDate = DateTime.Today.ToString("yyyy-MM-dd") });
        Assert.Empty(left.Model.results);
    }

    [Fact]
    public async Task TheDashboardFiguresFollowTheStatusesOfTheTeam()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        var dashboard = context.Services.GetRequiredService<IManagerDashboardService>();
        // The current month, which the entry added below falls in.
        var month = new PaginationModel { Month = DateTime.Today.Month, Year = DateTime.Today.Year };

        var teams = (await dashboard.GetTeamsSummaryByManager(null, "1")).Model;
        Assert.Equal(4, Assert.Single(teams, t => t.teamLeadName == "Neha Gupta").teamMembers.Count);
        var departments = (await context.Services.GetRequiredService<ISuperAdminService>().GetDepartmentWiseOverallDetails()).Model;
        Assert.Equal(6, departments.Count);
        // The total is read before and after, so the test checks the change rather than a fixed
        // figure.
        double before = (await dashboard.GetTeamsProductivitySummaryByManager(month, null, "1")).Model.Single().productivityHours;

        await context.SignInAsync("sneha.reddy@renbenor.local");
        // 2.30 means 2 hours 30 minutes, which the dashboard counts as 2.5 hours, hence before +
        // 2.5 below.
        var added = await context.Services.GetRequiredService<IEmployeeStatusService>().AddMultipleEmployeeStatusAsync(new() { Entry(DateTime.Today, 2.30, "dashboard hours") });
        Assert.Single(added.SuccessStatuses);

        await context.SignInAsync("admin@renbenor.local");
        double after = (await dashboard.GetTeamsProductivitySummaryByManager(month, null, "1")).Model.Single().productivityHours;
        // Compared to two decimal places, which absorbs floating-point error in the sum.
        Assert.Equal(before + 2.5, after, 2);
    }

    [Fact]
    public async Task AStatusOnAProjectMadeOnTheProjectsPageCountsInItsBillingAndTheTeamLeadsReportUntilDeleted()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        var details = context.Services.GetRequiredService<IProjectDetailService>();
        // Billing status 2 with the team lead in the employee list; the lead's team can then log
        // on the new project, as the project-list check below shows.
        int id = (await context.Services.GetRequiredService<IProjectService>().AddNewProject(new UpdateProjectVM
        {
            Name = "Ledger " + Guid.NewGuid().ToString("N")[..6], Description = "<p>Books.</p>", ClientId = 1, SalesPerson = "c19db436-418a-47f9-a239-6adef94a3b85",
            ProjectStatus = 2, IsBilling = 2, HiringStatus = 3, applicationDomains = "Finance", Skills = "C#", EmployeeList = [TeamLead], departmentIds = [1],
        })).Model;
        // The new module's id comes back as the model and is used for the entry below.
        string module = (await details.AddProjectModule(new AddProjectModule { ProjectId = id, Name = "Ledger API", EstimatedHours = 40, ModuleStatus = "In Progress", PaymentStatus = "Pending" })).Model;

        await context.SignInAsync("karan.joshi@renbenor.local");
        var statuses = context.Services.GetRequiredService<IEmployeeStatusService>();
        // The developer's project list must offer the new project before an entry on it is added.
        Assert.Contains((await statuses.GetProjectList()).Model, p => p.Id == id);
        var entry = new EmployeeStatusModel { ProjectId = id, ModuleId = module, ProfileId = 1, Date = DateTime.Today.ToString("yyyy-MM-dd"), Memo = "ledger", UpworkHours = 1.30, FixedHours = 0, OfflineHours = 0 };
        Assert.Single((await statuses.AddMultipleEmployeeStatusAsync([entry])).SuccessStatuses);

        await context.SignInAsync("teamlead@renbenor.local");
        // Read as the team lead for today and this project only, so only the entry just added can
        // match.
        var today = new ReportsPaginationModel { ProjectId = id, FromDate = DateTime.Today, ToDate = DateTime.Today };
        // The report holds the value as a double and the billing as a decimal, so the same 1.30 is
        // checked in each type.
        Assert.Equal(1.30, Assert.Single((await context.Services.GetRequiredService<IReportsService>().GetReportsDetailsByTLAsync(today)).Model).UpworkHours);
        var billing = Assert.Single((await details.GetProjectBillingDetailsByProjectId(new PaginationModel { ProjectId = id, EndDate = DateTime.Now })).Model);
        Assert.Equal(("Karan Joshi", 1.30m), (billing.DeveloperName, billing.UpworkHours));

        await context.SignInAsync("karan.joshi@renbenor.local");
        await statuses.DeleteEmployeeStatusByDate(new DeleteRequest { ToDate = DateTime.Today.ToString("yyyy-MM-dd") });
        // After the delete, a null model also counts as empty billing.
        Assert.Empty((await details.GetProjectBillingDetailsByProjectId(new PaginationModel { ProjectId = id, EndDate = DateTime.Now })).Model ?? []);
    }
}
