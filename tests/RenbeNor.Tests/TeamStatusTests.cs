/*
 * Exercises the team lead's status, scrum and to-do pages and services against a shared backend.
 * Each test builds a RenbeNorContext and signs in as a seeded account. It then either renders a
 * Blazor component with bUnit and drives it through InvokeAsync, or resolves a service from the
 * context's container and checks the returned Message or Model. Results are confirmed by a second
 * route, such as ToastService toasts or a profile read through IUserProfileService. One test
 * changes team membership and restores it in a finally block, so the other tests still see the
 * original team.
 */
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.ISetting;
using RenbeNor.Application.Interfaces.IServices.ITeamLead;
using RenbeNor.Application.Interfaces.IServices.IToDos;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Domain.Models.ToDos;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Pages.Common.ToDos;
using RenbeNor.Pages.TeamLead.Scrum;
using RenbeNor.Pages.TeamLead.Status;
using RenbeNor.Tests.Helpers;
using static RenbeNor.Domain.ViewModels.SettingVM;
using static RenbeNor.Domain.ViewModels.TeamStatus.TeamStatusVM;

namespace RenbeNor.Tests;

/// <summary>
/// Tests in one xUnit collection do not run in parallel, so data written by one test here is
/// visible to the next through the same Backend.
/// </summary>
[Collection("backend")]
public class TeamStatusTests(Backend backend)
{
    /// <summary>
    /// These user ids appear in checkbox names as checkbox_{id} and are passed as arguments to the
    /// services.
    /// </summary>
    private const string Karan = "57fa1071-bafc-486d-9214-7e9b669b682d";
    private const string TeamLead = "f571c319-44ae-4060-adef-aea94b32fa45";
    private const string Rohit = "2ebb97e9-7379-422e-a4a5-1fb70b85356c";
    private const string Sneha = "6a9e8afc-1f85-47c4-8c94-3052d0e5c8fc";

    [Fact]
    public async Task TeamLeadMarksAMemberAbsentThenWarnsOnlyTheOneTickedNext()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("teamlead@renbenor.local");
        var page = context.Render<TeamStatus>();
        // The paging text appears only once rows have loaded, and the checkboxes cannot be found
        // before then.
        page.WaitForState(() => page.Markup.Contains("Showing 1 to"), TimeSpan.FromSeconds(10));

        var toasts = context.Services.GetRequiredService<ToastService>();
        // The input and click run inside InvokeAsync so their event handlers execute on the
        // renderer's dispatcher.
        await page.InvokeAsync(() => page.Find($"input[name=checkbox_{Karan}]").Input(true));
        await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent == "A").Click());
        page.WaitForAssertion(() => Assert.Contains(toasts.GetToasts(), t => t.Message == "Attendance updated for 1 employee(s)."), TimeSpan.FromSeconds(10)); // Karan logged nothing today: his row was already red
        // The wait retries until the row container found through Closest carries absent_row after
        // the grid refreshes.
        page.WaitForAssertion(() => Assert.Contains("absent_row", page.Find($"input[name=checkbox_{Karan}]").Closest(".user_statusbox")!.ClassName), TimeSpan.FromSeconds(10));

        // The expected toast names a single employee, so this step relies on the earlier
        // attendance update no longer leaving Karan selected.
        await page.InvokeAsync(() => page.Find($"input[name=checkbox_{Rohit}]").Input(true));
        await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent.Contains("Send Warning Mail")).Click());
        page.WaitForAssertion(() => Assert.Contains(toasts.GetToasts(), t => t.Message == "Warning mail sent to Rohit Das."), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task TheScrumOfALeadWithoutMembersSaysNoRecordsInsteadOfLoadingOnAndOn()
    {
        using var admin = new RenbeNorContext(backend);
        await admin.SignInAsync("admin@renbenor.local");
        var settings = admin.Services.GetRequiredService<ISettingService>();
        // The lead's current member ids are kept so the finally block can put the team back.
        var team = (await settings.GetAssignedUsersById(TeamLead)).Model.Select(u => u.Id).ToList();
        // An empty EmployeeId list leaves the lead with no members, which is the case the page
        // must report.
        await settings.AddTeamMemberToTeam(new AddTeamMemberToTeam { TeamLeaderId = TeamLead, EmployeeId = new() });
        try
        {
            using var context = new RenbeNorContext(backend);
            await context.SignInAsync("teamlead@renbenor.local");
            var page = context.Render<TeamLeadscrum>();
            // If the loading state never ends, the 15-second wait times out and the test fails.
            page.WaitForAssertion(() => Assert.Contains("No records found", page.Find("table.attendance_layout").TextContent), TimeSpan.FromSeconds(15));
        }
        finally
        {
            // Restoring here keeps the shared team intact for other tests even when the assertion
            // above throws.
            await settings.AddTeamMemberToTeam(new AddTeamMemberToTeam { TeamLeaderId = TeamLead, EmployeeId = team });
        }
    }

    [Fact]
    public async Task TheScrumGivesAMemberTheRewardOrWarningChosenInItsForm()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("teamlead@renbenor.local");
        var page = context.Render<TeamLeadscrum>();
        // Other cards are still loading, so the test waits until the member's row exists before
        // clicking its reward link.
        page.WaitForState(() => page.FindAll(".developers_table tbody tr").Any(r => r.TextContent.Contains("Karan Joshi")), TimeSpan.FromSeconds(15));

        // The page keeps loading its other cards meanwhile, so each element is found and used in one go.
        await page.InvokeAsync(() => page.FindAll(".developers_table tbody tr").First(r => r.TextContent.Contains("Karan Joshi")).QuerySelector("a.action_successLink")!.Click());
        // Seeing the member's name in the modal heading confirms that the reward form is bound to
        // him before its fields are set.
        page.WaitForState(() => page.Find("#RewardAwards h4").TextContent.Contains("Karan"), TimeSpan.FromSeconds(10));
        // Badge value 2 chosen here is the BadgeId the profile check below looks for, along with
        // the same description.
        await page.InvokeAsync(() => page.Find("#RewardAwards input[type=radio][value='2']").Change("2"));
        await page.InvokeAsync(() => page.Find("#RewardAwards textarea").Change("Closed the stock sync conflicts."));
        await page.InvokeAsync(() => page.Find("#RewardAwards form").SubmitAsync());

        // The stored badges are read through the profile service, so the check does not depend on
        // what the page shows.
        var profile = await context.Services.GetRequiredService<IUserProfileService>().GetEmployeeProfileById(Karan, 1);
        Assert.Contains(profile.Model.userBadges, b => b.BadgeId == 2 && b.BadgeDescription == "Closed the stock sync conflicts.");

        // The warning form offers the warnings only, and the one chosen is stored.
        await page.InvokeAsync(() => page.FindAll(".developers_table tbody tr").First(r => r.TextContent.Contains("Karan Joshi")).QuerySelector("a.action_deleteLink")!.Click());
        page.WaitForState(() => page.FindAll("#WarningAwards .awards_list").Count > 0, TimeSpan.FromSeconds(10));
        // Every option in the warning list must mention Warning or PIP, so no reward badge is
        // offered there.
        Assert.All(page.FindAll("#WarningAwards .awards_list"), a => Assert.Matches("Warning|PIP", a.TextContent));
        // The option is picked by its label text, and its input is then changed.
        await page.InvokeAsync(() => page.FindAll("#WarningAwards .awards_list").First(a => a.TextContent.Contains("Discipline Warning")).QuerySelector("input")!.Change("9"));
        await page.InvokeAsync(() => page.Find("#WarningAwards textarea").Change("Missed three stand-ups."));
        await page.InvokeAsync(() => page.Find("#WarningAwards form").SubmitAsync());
        profile = await context.Services.GetRequiredService<IUserProfileService>().GetEmployeeProfileById(Karan, 1);
        // This warning is matched by BadgeName instead of BadgeId, so the check does not depend on
        // the badge's stored id.
        Assert.Contains(profile.Model.userBadges, b => b.BadgeName == "Discipline Warning" && b.BadgeDescription == "Missed three stand-ups.");
    }

    [Fact]
    public async Task AToDoTypedForAMemberIsKeptAndAnEmptyOneRemovesIt()
    {
        using var context = new RenbeNorContext(backend);
        // The page asks for a policy; bUnit's placeholder would stand in for the app's authorization.
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        await context.SignInAsync("teamlead@renbenor.local");
        var page = context.Render<TeamsToDos>();
        var box = page.WaitForElement("textarea[placeholder='Add ToDo for Sneha Reddy']", TimeSpan.FromSeconds(10));
        box.Change("Pair with Karan on the report endpoints.");
        // Change alone stores nothing the test checks; firing blur afterwards is what the next
        // assertion depends on to find the text saved.
        await box.TriggerEventAsync("onblur", new FocusEventArgs());

        var toDos = context.Services.GetRequiredService<IToDosService>();
        Assert.Equal("Pair with Karan on the report endpoints.", (await toDos.GetDos()).Model.Single(t => t.employeeId == Sneha).toDoList.Name);
        await toDos.AddTodos(new ToDosAdd { assignedToId = Sneha, toDo = " " });
        Assert.Null((await toDos.GetDos()).Model.Single(t => t.employeeId == Sneha).toDoList);

        // This id is outside the signed-in lead's team, so the call is expected to return the
        // refusal message and no Model.
        var refused = await toDos.AddTodos(new ToDosAdd { assignedToId = "f32392da-ec8c-4ad3-acd3-8c74c5b4d40d", toDo = "Not my team" });
        Assert.Equal(["You can write to-dos only for your team."], refused.Message);
    }

    [Fact]
    public async Task AttendanceIsRefusedForAnUnknownCodeOrSomeoneOutsideTheTeam()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("teamlead@renbenor.local");
        var teamStatus = context.Services.GetRequiredService<ITeamStatusService>();

        // Status 7 is outside the accepted codes, so the call returns this message rather than
        // recording attendance.
        var unknown = await teamStatus.UpdateAttendanceStatus(new PresenceStatus { EmpId = [Sneha], FilterByDate = DateTime.Today, AttendanceStatus = 7 });
        Assert.Equal(["Unknown attendance status 7."], unknown.Message);
        // An employee outside the lead's team is refused even when the status code is valid.
        var outside = await teamStatus.UpdateAttendanceStatus(new PresenceStatus { EmpId = ["b8787e53-48ff-4dc3-b8fe-def2ceeea259"], FilterByDate = DateTime.Today, AttendanceStatus = 1 });
        Assert.Equal(["You can mark attendance only for your team."], outside.Message);
        // With an empty recipient list, no mail is sent and Model reports false.
        var none = await teamStatus.SendWarningMailAsync(new SendWarningMailToEmployees { EmployeeId = [] });
        Assert.False(none.Model);
    }
}
