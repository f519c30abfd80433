/*
 * Covers team membership, team assignment on the settings page, profile and tool editing, and
 * trainee feedback, through pages and services against the shared backend. Tests render pages with
 * a context from Context() and act on them inside InvokeAsync. They then read the outcome back
 * through the services, polling with Eventually where a page's save finishes after the click.
 * ManagerOf reads an employee's TeamAdminId, which several tests use to see who someone reports
 * to.
 */
using AutoMapper;
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.ISetting;
using RenbeNor.Application.Interfaces.IServices.ITrainee;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Trainee;
using RenbeNor.Domain.ViewModels.Account;
using RenbeNor.Domain.ViewModels.Profile;
using RenbeNor.Pages.Common.MyProfile;
using RenbeNor.Pages.Common.Settings;
using RenbeNor.Pages.Common.TeamMember;
using RenbeNor.Pages.TeamLead.Trainee;
using RenbeNor.Tests.Helpers;
using static RenbeNor.Domain.ViewModels.SettingVM;
using EmployeePage = RenbeNor.Pages.Common.Employee.Employee;

namespace RenbeNor.Tests;

/// <summary>
/// Team members, settings, my profile and trainee feedback. The backend is
/// shared by the collection, so each test puts back what it moved.
/// </summary>
[Collection("backend")]
public class TeamAndProfileTests(Backend backend)
{
    private const string TeamLead = "f571c319-44ae-4060-adef-aea94b32fa45";
    private const string ProjectManager = "b8787e53-48ff-4dc3-b8fe-def2ceeea259";
    private const string Hod = "21152ed6-97d8-4f0c-8819-31b631575eda";
    private const string Bdm = "c19db436-418a-47f9-a239-6adef94a3b85";
    private const string Sneha = "6a9e8afc-1f85-47c4-8c94-3052d0e5c8fc";
    private const string Trainee = "2ebb97e9-7379-422e-a4a5-1fb70b85356c";

    /// <summary>A context whose pages check the app's own policies (bUnit puts a placeholder in their place).</summary>
    private RenbeNorContext Context()
    {
        // Only IAuthorizationService is registered here; unlike the other test classes, no policy
        // provider is added.
        var context = new RenbeNorContext(backend);
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        return context;
    }

    private static T Service<T>(RenbeNorContext context) where T : notnull => context.Services.GetRequiredService<T>();

    /// <summary>
    /// Checks the condition up to 100 times, 100 ms apart, about ten seconds in all, then asserts
    /// it once more so a timeout fails the test.
    /// </summary>
    private static async Task Eventually(Func<Task<bool>> condition)
    {
        for (int i = 0; i < 100 && !await condition(); i++) await Task.Delay(100);
        Assert.True(await condition());
    }

    /// <summary>
    /// ContinueWith reads t.Result, so a failed profile lookup surfaces as an exception when the
    /// returned task is awaited.
    /// </summary>
    private static Task<string> ManagerOf(RenbeNorContext context, string id) =>
        Service<IUserProfileService>(context).GetEmployeeProfileById(id, 1).ContinueWith(t => t.Result.Model.TeamAdminId);

    [Fact]
    public async Task RemovingAMemberMakesANewRequestThatAcceptingTakesBackIntoTheTeam()
    {
        using var context = Context();
        await context.SignInAsync("admin@renbenor.local");
        var page = context.Render<EmployeePage>();
        // Waits up to ten seconds for the seeded member's row before clicking in it.
        page.WaitForState(() => page.FindAll("tr").Any(r => r.TextContent.Contains("Sneha Reddy")), TimeSpan.FromSeconds(10));

        // The warning button removes the member from the team: their row moves to the member
        // request table and their manager becomes null.
        await page.InvokeAsync(() => page.FindAll("tr").First(r => r.TextContent.Contains("Sneha Reddy")).QuerySelector("a.btn-warning-transparent")!.Click());
        page.WaitForAssertion(() => Assert.Contains("Sneha Reddy", page.Find(".table_member_request").TextContent), TimeSpan.FromSeconds(10));
        Assert.Null(await ManagerOf(context, Sneha));

        // Accepting the request returns the member to a team, shown by a manager being set again.
        await page.InvokeAsync(() => page.FindAll(".table_member_request tr").First(r => r.TextContent.Contains("Sneha Reddy")).QuerySelector("button")!.Click());
        page.WaitForAssertion(() => Assert.DoesNotContain("Sneha Reddy", page.Find(".table_member_request").TextContent), TimeSpan.FromSeconds(10));
        Assert.NotNull(await ManagerOf(context, Sneha));

        // Only a non-null manager is checked above, so the seeded team lead is set back explicitly
        // for the other tests.
        await Service<IUserProfileService>(context).UpdateEmployeeManager(new ActiveStatus { employeeId = Sneha, teamAdminId = TeamLead });
    }

    [Fact]
    public async Task AManagersEditOfANewMemberIsKeptAndTheBinDeletesThem()
    {
        using var context = Context();
        // Registers a new account; its id comes back as the model.
        var id = (await Service<IAccountService>(context).RegisterAsync(new RegisterVM { FirstName = "Nisha", LastName = "Verma", Email = "nisha.verma@staffmail.example", PhoneNumber = "9123456782", Password = "Secret@12", DepartmentId = 1, Designation = "Software Engineer" })).Model;
        await context.SignInAsync("admin@renbenor.local");
        // The new account is activated before its profile is edited.
        await Service<IEmployeeService>(context).UpdateEmployeeStatus(new ActiveStatus { employeeId = id, isActive = 1 });

        // The profile's edit panel sends the loaded profile with the changes made in it.
        var profiles = Service<IUserProfileService>(context);
        var profile = (await profiles.GetEmployeeProfileById(id, 1)).Model;
        profile.CanEditStatus = true;
        // The loaded profile is mapped to the manager's update model with AutoMapper, so every
        // field goes back unchanged except CanEditStatus.
        await profiles.UpdateUserByManagerProfileAsync(Service<IMapper>(context).Map<UpdateEmployeeByManager>(profile));
        Assert.True((await profiles.GetEmployeeProfileById(id, 1)).Model.CanEditStatus);

        var page = context.Render<EmployeePage>();
        page.WaitForState(() => page.FindAll("tr").Any(r => r.TextContent.Contains("Nisha Verma")), TimeSpan.FromSeconds(10));
        // The danger button deletes the member; the delete completes after the click, so the
        // profile is polled until it reads null.
        await page.InvokeAsync(() => page.FindAll("tr").First(r => r.TextContent.Contains("Nisha Verma")).QuerySelector("a.btn-danger-transparent")!.Click());
        await Eventually(async () => (await profiles.GetEmployeeProfileById(id, 1)).Model == null);
    }

    [Fact]
    public async Task ATeamLeadsMembersSortByNameBothWays()
    {
        using var context = Context();
        await context.SignInAsync("teamlead@renbenor.local");
        var page = context.Render<TeamMemberTL>();
        // Reads the first body row, which shows which end of the sort is on top.
        string First() => page.Find("tbody tr").TextContent;
        page.WaitForAssertion(() => Assert.Contains("Arjun", First()), TimeSpan.FromSeconds(10));

        // The first click on the User Name header reverses the order, and the second puts it back.
        await page.InvokeAsync(() => page.FindAll("th").First(h => h.TextContent.Contains("User Name")).Click());
        page.WaitForAssertion(() => Assert.Contains("Sneha", First()), TimeSpan.FromSeconds(10));
        await page.InvokeAsync(() => page.FindAll("th").First(h => h.TextContent.Contains("User Name")).Click());
        page.WaitForAssertion(() => Assert.Contains("Arjun", First()), TimeSpan.FromSeconds(10));
    }

    [Fact]
    public async Task AssigningATeamOnTheSettingsPageMakesTheTickedPeopleReportToTheLead()
    {
        using var context = Context();
        await context.SignInAsync("admin@renbenor.local");
        // Opens the team assignment for the project manager.
        var page = context.Render<AssignTeam>(p => p.Add(x => x.TeamLeadId, ProjectManager));
        page.WaitForState(() => page.FindAll(".settings_checkBox").Any(c => c.TextContent.Contains("Rahul Mehta")), TimeSpan.FromSeconds(10));

        // Ticks the box of the person the assertion below finds by the Bdm id.
        await page.InvokeAsync(() => page.FindAll(".settings_checkBox").First(c => c.TextContent.Contains("Rahul Mehta")).QuerySelector("input")!.Change(true));
        await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent.Contains("Add Team Members")).Click());

        var settings = Service<ISettingService>(context);
        await Eventually(async () => (await settings.GetAssignedUsersById(ProjectManager)).Model.Any(u => u.Id == Bdm));
        // The lead, already assigned to the project manager, must still be assigned after the
        // save.
        Assert.Contains((await settings.GetAssignedUsersById(ProjectManager)).Model, u => u.Id == TeamLead);

        // Puts the BDM back under the head of department for the other tests.
        await Service<IUserProfileService>(context).UpdateEmployeeManager(new ActiveStatus { employeeId = Bdm, teamAdminId = Hod });
    }

    [Fact]
    public async Task AToolAddedOnMyProfileIsStoredAndListed()
    {
        using var context = Context();
        await context.SignInAsync("sneha.reddy@renbenor.local");
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<UserProfile>());
        // More than one option means the technology list has loaded past its first entry.
        page.WaitForState(() => page.FindAll("#AddToolModal select option").Count > 1, TimeSpan.FromSeconds(10));

        // The option value 3 is what gets stored as the tool's Technology.
        await page.InvokeAsync(() => page.Find("#AddToolModal select").Change("3"));
        await page.InvokeAsync(() => page.Find("#AddToolModal textarea").Change("Leave calendar widget"));
        await page.InvokeAsync(() => page.Find("#AddToolModal form").SubmitAsync());

        page.WaitForAssertion(() => Assert.Contains("Leave calendar widget", page.Markup), TimeSpan.FromSeconds(10));
        var profiles = Service<IUserProfileService>(context);
        Assert.Contains((await profiles.GetTools()).Model, t => t.Description == "Leave calendar widget" && t.Technology == "3");

        // Moving oneself to a designation of another role is for managers only.
        var refused = await profiles.UpdateUserProfileAsync(new ProfileVM { Id = Sneha, FirstName = "Sneha", LastName = "Reddy", Email = "sneha.reddy@renbenor.local", PhoneNumber = "9876500009", joiningDate = "01/10/2022", DepartmentId = "1", Designation = "Team Lead" });
        // Sent as the member, the Team Lead designation is refused, with a null Id on the returned
        // profile.
        Assert.Null(refused.Model.Id);
        Assert.Equal(["Only a manager can move you to a designation of another role."], refused.Message);
    }

    [Fact]
    public async Task ATeamLeadsFeedbackOnTheTraineePageIsStoredAndShown()
    {
        using var context = Context();
        await context.SignInAsync("teamlead@renbenor.local");
        var page = context.Render<TraineeFeedBack>(p => p.Add(x => x.Id, Trainee));
        // Three performance inputs mean the form has rendered.
        page.WaitForState(() => page.FindAll("#CreateNewFormModal label.performance-label input").Count == 3, TimeSpan.FromSeconds(10));

        var form = "#CreateNewFormModal ";
        // The month input takes a yyyy-MM value; it is stored as the first day of that month,
        // which the lookup below matches.
        await page.InvokeAsync(() => page.Find(form + "#assessmentMonth").Change("2024-11"));
        await page.InvokeAsync(() => page.FindAll(form + ".form-group").First(g => g.TextContent.Contains("Immediate Mentor")).QuerySelector("input")!.Change("Neha Gupta"));
        // The second of the three performance inputs is stored as Performance 2.
        await page.InvokeAsync(() => page.FindAll(form + "label.performance-label input")[1].Change(true));
        await page.InvokeAsync(() => page.FindAll(form + ".form-group").First(g => g.TextContent.Contains("Skill Set")).QuerySelector("input")!.Change("C#, SQL"));
        await page.InvokeAsync(() => page.Find(form + "textarea").Change("Needs more practice with joins."));
        await page.InvokeAsync(() => page.Find(form + "form").SubmitAsync());

        // The month label shows only once the feedback is saved and listed.
        page.WaitForAssertion(() => Assert.Contains("Nov 2024", page.Markup), TimeSpan.FromSeconds(10));
        var feedback = Service<ITraineeFeedbackService>(context);
        var stored = (await feedback.GetMonthlyTraineeFeedbackAsync(Trainee, 1)).Model.Single(f => f.AssessmentMonth == new DateTime(2024, 11, 1));
        Assert.Equal(2, stored.Performance);
        Assert.Equal("C#, SQL", stored.SkillSet);

        // One feedback per trainee and month; the performance level must be one of the list.
        TraineeFeedback Form(int month, int performance) => new() { ApplicationUserId = Trainee, AssessmentMonth = new DateTime(2024, month, 20), MentorName = "N", SkillSet = "S", Comments = "C", Performance = performance };
        // Form sets day 20 of the month; the check goes by month, so day 20 of the month already
        // saved is still refused.
        var again = await feedback.AddMonthlyFeedbackAsync(Form(11, 1));
        Assert.Contains(again.Message, m => m.Contains("already has feedback"));
        // Level 4 is outside the three offered, so it gets the single level message.
        var unknownLevel = await feedback.AddMonthlyFeedbackAsync(Form(10, 4));
        Assert.Equal(["Please select a performance level"], unknownLevel.Message);
        // The ?? yields null only when both models are null, so this checks both refusals at once.
        Assert.Null(again.Model ?? unknownLevel.Model);
        // Deleting the stored feedback lets the same month be saved again on a later run.
        await feedback.DeleteFeedbackFormAsync(stored.FeedBackId);
    }

    [Fact]
    public async Task TeamRulesScopeTheListsAndRefuseChangesOutsideOnesTeam()
    {
        using var context = Context();
        await context.SignInAsync("teamlead@renbenor.local");
        var employees = Service<IEmployeeService>(context);

        // A team lead sees only their own team, active people only unless asked otherwise.
        var team = await employees.GetEmployeeByTLAsync(new PaginationModel { DepartmentId = 1 });
        // Only DepartmentId is set, so the other paging fields keep their defaults, and the count
        // covers active members only.
        Assert.Equal(4, team.Model.totalCount);
        Assert.DoesNotContain(team.Model.results, e => e.Id == Bdm);

        // A team lead changes nobody outside their team; nobody becomes their own report's report.
        var outside = await employees.UpdateEmployeeStatus(new ActiveStatus { employeeId = Bdm, isActive = 0 });
        // The BDM is outside the lead's team, so the status change comes back with a null model.
        Assert.Null(outside.Model);
        await context.SignInAsync("admin@renbenor.local");
        // The lead is among the project manager's assigned users, so making the project manager
        // report to the lead would close a loop and is refused.
        var cycle = await Service<IUserProfileService>(context).UpdateEmployeeManager(new ActiveStatus { employeeId = ProjectManager, teamAdminId = TeamLead });
        Assert.Null(cycle.Model);
        Assert.Contains(cycle.Message, m => m.Contains("reports to"));

        // A team assignment makes the team exactly the people sent: those left out leave it.
        var settings = Service<ISettingService>(context);
        var members = (await settings.GetAssignedUsersById(TeamLead)).Model.Select(u => u.Id).ToList();
        // Sends the current members minus the member and plus the lead; one entry fails, and the
        // member left out is dropped from the team with no manager.
        var result = await settings.AddTeamMemberToTeam(new AddTeamMemberToTeam { TeamLeaderId = TeamLead, EmployeeId = members.Where(m => m != Sneha).Append(TeamLead).ToList() });
        Assert.Single(result.Model.Failure);
        Assert.DoesNotContain((await settings.GetAssignedUsersById(TeamLead)).Model, u => u.Id == Sneha);
        Assert.Null(await ManagerOf(context, Sneha));
        // Resending the original list puts the member back under the lead.
        await settings.AddTeamMemberToTeam(new AddTeamMemberToTeam { TeamLeaderId = TeamLead, EmployeeId = members });
        Assert.Equal(TeamLead, await ManagerOf(context, Sneha));
    }
}
