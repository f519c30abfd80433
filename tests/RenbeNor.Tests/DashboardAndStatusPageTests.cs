/*
 * Tests the home dashboard and the My Status page with bUnit. Each test builds its own
 * RenbeNorContext against the shared backend, signs in a seeded account, renders a component and
 * then waits for markup that the page fills in only after its HTTP loads finish. The status tests
 * drive the Modalbody form through Fill and Change, then read the stored entries back through
 * IEmployeeStatusService, so both the rendered page and the backend state are checked. Both tests
 * that add status entries for today delete them again, one through the page and one in a finally
 * block, because the "backend" collection shares one backend across its tests.
 */
using System.Globalization;
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Components.AddStatus;
using RenbeNor.Domain.ViewModels.Account;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Pages.Dashboard;
using RenbeNor.Pages.EmployeeStatus;
using RenbeNor.Tests.Helpers;

namespace RenbeNor.Tests;

/// <summary>"/" shows the signed-in role's dashboard; My Status adds and deletes the day's entry.</summary>
[Collection("backend")]
public class DashboardAndStatusPageTests(Backend backend)
{
    /// <summary>
    /// Each seeded role's email is paired with text that only that role's dashboard renders.
    /// </summary>
    [Theory]
    [InlineData("admin@renbenor.local", "Total Productive Percent")]
    [InlineData("hr@renbenor.local", "1. Karan Joshi")]
    [InlineData("teamlead@renbenor.local", "Given Trainees feedback")]
    [InlineData("employee@renbenor.local", "Select Month")]
    public async Task TheHomePageShowsTheDashboardOfTheSignedInRole(string email, string shown)
    {
        // A new context per case keeps one sign-in from leaking into the next case.
        using var context = new RenbeNorContext(backend);
        // DefaultAuthorizationService is added on top of what Program.AddServices registers, for
        // the authorization-aware rendering under CascadingAuthenticationState.
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        await context.SignInAsync(email);
        // Home is rendered inside CascadingAuthenticationState so it receives the authentication
        // state of the account signed in above.
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<Home>());

        // Dashboard figures arrive over HTTP after the first render, so the assertion is retried
        // for up to 15 seconds.
        page.WaitForAssertion(() => Assert.Contains(shown, page.Markup), TimeSpan.FromSeconds(15));
        // Checks that no other dashboard renders alongside the expected one. The admin page must
        // not show "Attendance For", and every other role's page must not show "Total Productive
        // Percent".
        Assert.DoesNotContain(shown == "Total Productive Percent" ? "Attendance For" : "Total Productive Percent", page.Markup);
    }

    [Fact]
    public async Task TheAdminsHomeShowsItsFiguresOnceANewUserHasNoTeamLead()
    {
        using var context = new RenbeNorContext(backend);
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        // A Guid in the email keeps the registration unique on every run against the shared
        // backend. The new user is given no team lead.
        var registered = await context.Services.GetRequiredService<IAccountService>().RegisterAsync(new RegisterVM
        {
            FirstName = "Tara", LastName = "Sen", Email = $"tara.{Guid.NewGuid():N}@staffmail.example", PhoneNumber = "9123456781", Password = "Secret@12",
            Designation = "Software Engineer", DepartmentId = 1, EmployeeNumber = "EMP900011", Address = "9 Lake Road, Pune",
        });
        // A null or empty Model means the registration was refused. The service's messages become
        // the failure text.
        Assert.False(string.IsNullOrEmpty(registered.Model), string.Join(" ", registered.Message));
        await context.SignInAsync("admin@renbenor.local");
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<Home>());

        page.WaitForAssertion(() => Assert.Contains("Total Productive Percent", page.Markup), TimeSpan.FromSeconds(15));
    }

    // The form re-renders as its loads finish; a change aimed at a replaced element is sent again.
    /// <summary>Fills the status modal for Fleet Tracker's m-202 with profile 2, the hours (as app.js reports them on blur) and the memo.</summary>
    private static async Task Fill(IRenderedComponent<Modalbody> modal, string hours, string memo)
    {
        // Project options load asynchronously, so the test waits until option 2 exists before
        // choosing it.
        modal.WaitForAssertion(() => Assert.NotEmpty(modal.FindAll("#selectProject option[value='2']")), TimeSpan.FromSeconds(10));
        await modal.Find("#selectProject").ChangeAsync(new() { Value = "2" });
        // Module options appear only after a project is chosen.
        modal.WaitForAssertion(() => Assert.NotEmpty(modal.FindAll("option[value='m-202']")));
        // The second and third selects are found again on every attempt, because a re-render can
        // replace the element that was found first.
        await Change(() => modal.FindAll("select")[1], "m-202");
        await Change(() => modal.FindAll("select")[2], "2");
        // The hours field is set by calling the component's handler on the renderer's dispatcher
        // instead of through an input element.
        await modal.InvokeAsync(() => modal.Instance.OnTimeChangeUpdate("upworkHoursupdate", hours));
        await modal.Find("textarea").ChangeAsync(new() { Value = memo });
    }

    /// <summary>
    /// Retries a change up to 10 times, 100 ms apart, calling find afresh each time.
    /// UnknownEventHandlerIdException is caught only while attempt is below 10, so the tenth
    /// failure propagates. For example, a change aimed at an element from an older render fails
    /// once, and 100 ms later the re-found element accepts it.
    /// </summary>
    private static async Task Change(Func<AngleSharp.Dom.IElement> find, string value)
    {
        for (int attempt = 1; ; attempt++)
        {
            try { await find().ChangeAsync(new() { Value = value }); return; }
            catch (Bunit.Rendering.UnknownEventHandlerIdException) when (attempt < 10) { await Task.Delay(100); }
        }
    }

    /// <summary>
    /// Runs under de-DE, which writes decimals with a comma. The original culture is restored in
    /// finally so later tests on the same thread keep their own culture.
    /// </summary>
    [Fact]
    public async Task MyStatusShowsHoursAndMinutesInABrowserThatWritesADecimalComma()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
        try
        {
            using var context = new RenbeNorContext(backend);
            await context.SignInAsync("employee@renbenor.local");
            var page = context.Render<MyStatus>();
            // The table text must hold "Memo" followed directly by two digits, a colon and two
            // digits. A comma-formatted value such as "1,45" would fail the match.
            page.WaitForAssertion(() => Assert.Matches(@"Memo\d\d:\d\d", page.Find("tbody").TextContent), TimeSpan.FromSeconds(10));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public async Task MyStatusAddsTheEntryTypedInTheFormAndDeletesTheDay()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("employee@renbenor.local");
        var page = context.Render<MyStatus>();
        page.WaitForAssertion(() => Assert.Contains("Clinic Appointment Portal", page.Markup), TimeSpan.FromSeconds(10));

        // The primary wave button opens the add-status modal.
        await page.Find("button.btn-primary.btn-wave").ClickAsync(new());
        var modal = page.WaitForComponent<Modalbody>();
        await Fill(modal, "01:45", "Reporting endpoint typed in the form");
        await modal.Find("form").SubmitAsync(); // the hidden submit button that triggerClick presses

        var statuses = context.Services.GetRequiredService<IEmployeeStatusService>();
        // The query spans today only, from and to the same yyyy-MM-dd date.
        var today = new RequestStatusForDays { FromDate = DateTime.Today.ToString("yyyy-MM-dd"), ToDate = DateTime.Today.ToString("yyyy-MM-dd") };
        // Assert.Single requires that the signed-in employee had no other entry for today before
        // this test.
        var stored = Assert.Single((await statuses.GetEmployeeStatus(today)).Model.results);
        // The typed "01:45" is stored as 1.45, in hours.minutes form, not as the decimal 1.75.
        Assert.Equal(("Reporting endpoint typed in the form", 1.45, "m-202"), (stored.Memo, stored.UpworkHours, stored.ModuleId));
        page.WaitForAssertion(() => Assert.Contains("Delivery dashboard", page.Find("tbody").TextContent));

        // The delete icon in the row's date cell removes the whole day, and button.delete-yes
        // confirms it.
        await page.Find("td.maindate a:has(i.ri-delete-bin-line)").ClickAsync(new());
        await page.Find("button.delete-yes").ClickAsync(new());
        page.WaitForAssertion(() => Assert.DoesNotContain("Delivery dashboard", page.Find("tbody").TextContent));
        // The service confirms that nothing is left for today, not just that the row disappeared.
        Assert.Empty((await statuses.GetEmployeeStatus(today)).Model.results);
    }

    [Fact]
    public async Task EntriesHandedBackFromAPartlyRefusedBatchKeepTheirHoursAndMinutes()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("employee@renbenor.local");
        var statuses = context.Services.GetRequiredService<IEmployeeStatusService>();
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        // Seeds 20 UpworkHours for today directly through the service, so the form's batch pushes
        // the day's total over the limit.
        await statuses.AddMultipleEmployeeStatusAsync(new() { new() { ProjectId = 2, ModuleId = "m-202", ProfileId = 2, Date = today, Memo = "long day", UpworkHours = 20, FixedHours = 0, OfflineHours = 0 } });
        try
        {
            var page = context.Render<MyStatus>();
            page.WaitForAssertion(() => Assert.Contains("Fleet Tracker", page.Find("tbody").TextContent), TimeSpan.FromSeconds(10));
            await page.Find("button.btn-primary.btn-wave").ClickAsync(new());
            var modal = page.WaitForComponent<Modalbody>();
            await Fill(modal, "01:30", "first of two");
            await modal.FindAll("a").First(a => a.TextContent.Contains("Add More Task")).ClickAsync(new());
            await Fill(modal, "04:00", "second of two"); // with the stored 20:00, over a day: refused
            await modal.Find("form").SubmitAsync();

            // The refused entry is handed back into the modal's status box instead of being lost.
            modal.WaitForAssertion(() => Assert.Contains("second of two", modal.Find(".status-box").TextContent), TimeSpan.FromSeconds(10));
            var first = modal.FindAll(".status-card").Single(c => c.TextContent.Contains("first of two"));
            // The first entry's card must still read 01:30 in hours and minutes after being handed
            // back.
            Assert.Contains("Upwork : 01:30 hrs", first.TextContent);
        }
        finally
        {
            // Runs even if an assertion fails, so the seeded 20 hours do not stay behind for other
            // tests of the collection.
            await statuses.DeleteEmployeeStatusByDate(new DeleteRequest { ToDate = today });
        }
    }
}
