using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.IManagerDashboard;
using RenbeNor.Application.Interfaces.IServices.ISuperAdmin;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Tests.Helpers;

namespace RenbeNor.Tests;

/// <summary>The rules of the status entries and the dashboard figures, through the app's services.</summary>
[Collection("backend")]
public class StatusRulesTests(Backend backend)
{
    private static EmployeeStatusModel Entry(DateTime day, double upwork, string memo) => new()
    {
        ProjectId = 2, ModuleId = "M-202", ProfileId = 2, Date = day.ToString("yyyy-MM-dd"),
        Memo = memo, UpworkHours = upwork, FixedHours = 0, OfflineHours = 0,
    };

    [Fact]
    public async Task OldDatesAndDaysOverTwentyFourHoursAreRefusedWhileTheRestIsStored()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("karan.joshi@renbenor.local");
        var statuses = context.Services.GetRequiredService<IEmployeeStatusService>();

        var added = await statuses.AddMultipleEmployeeStatusAsync(new() { Entry(DateTime.Today, 20, "long day"), Entry(DateTime.Today.AddDays(-30), 2, "too old") });
        Assert.Equal("long day", Assert.Single(added.SuccessStatuses).Memo);
        Assert.Contains("older than 7 days", Assert.Single(added.FailureMessages));

        var overfull = await statuses.UpdateEmployeeStatus(Entry(DateTime.Today, 5, "one more"));
        Assert.Equal(0, overfull.Model);
        Assert.Contains("must not exceed 24 hours", overfull.Message.First());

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
        var month = new PaginationModel { Month = DateTime.Today.Month, Year = DateTime.Today.Year };

        var teams = (await dashboard.GetTeamsSummaryByManager(null, "1")).Model;
        Assert.Equal(4, Assert.Single(teams, t => t.teamLeadName == "Neha Gupta").teamMembers.Count);
        var departments = (await context.Services.GetRequiredService<ISuperAdminService>().GetDepartmentWiseOverallDetails()).Model;
        Assert.Equal(6, departments.Count);
        double before = (await dashboard.GetTeamsProductivitySummaryByManager(month, null, "1")).Model.Single().productivityHours;

        await context.SignInAsync("sneha.reddy@renbenor.local");
        var added = await context.Services.GetRequiredService<IEmployeeStatusService>().AddMultipleEmployeeStatusAsync(new() { Entry(DateTime.Today, 2.30, "dashboard hours") });
        Assert.Single(added.SuccessStatuses);

        await context.SignInAsync("admin@renbenor.local");
        double after = (await dashboard.GetTeamsProductivitySummaryByManager(month, null, "1")).Model.Single().productivityHours;
        Assert.Equal(before + 2.5, after, 2);
    }
}
