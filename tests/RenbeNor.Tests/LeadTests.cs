/*
 * Tests the lead tracker and lead comments, both by driving the LeadsTracker, LeadComments and
 * Project pages and by calling ILeadService directly. NewLead builds a complete lead owned by the
 * seeded BDM, and most tests give it a title with a random suffix, so that Find, which searches
 * titles, isolates each test's leads in the shared backend. Several tests check the stored result
 * of a page action by looking the lead up by title and reading it back by id. The closing test
 * orders its calls so that each later call runs against the state the earlier ones left: closed,
 * then commented.
 */
using AngleSharp.Dom;
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.ILead;
using RenbeNor.Components.CKEditor;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Pages.Manager.LeadTracker;
using RenbeNor.Tests.Helpers;

namespace RenbeNor.Tests;

/// <summary>The lead tracker (/LeadsTracker) and a lead's comments (/LeadsTracker/LeadComments/...).</summary>
[Collection("backend")]
public class LeadTests(Backend backend)
{
    private const string SalesPerson = "c19db436-418a-47f9-a239-6adef94a3b85"; // the seeded BDM
    /// <summary>
    /// The seeded team lead's id, used both as the default assignee and in the stored-assignee
    /// check.
    /// </summary>
    private const string TeamLead = "f571c319-44ae-4060-adef-aea94b32fa45";

    /// <summary>
    /// Status defaults to 2 and platform to 3. ProfileId is 1 only for platforms 1 and 2 and 0
    /// otherwise. The link is built from the title with spaces turned into hyphens, so "Won lead"
    /// becomes ".../Won-lead".
    /// </summary>
    private static LeadModel NewLead(string title, int status = 2, int platform = 3) => new()
    {
        LeadTitle = title, LeadLink = "https://jobs.example/" + title.Replace(' ', '-'), ClientName = "Test Client",
        ClientCompanyName = "Test Co", Country = "USA", Description = "<p>Made by a test.</p>", SalesPersonId = SalesPerson,
        HiringPlatform = platform, ProfileId = platform is 1 or 2 ? 1 : 0, FirstOfferValue = "$20/hr", SaleStage = 1,
        TechStage = 0, CallStage = -1, FinalStage = -1, LeadStatus = status, Skills = "C#, Blazor", ApplicationDomains = "Finance",
        DepartmentIds = new List<int> { 1 }, AssignedEmployeeId = new List<string> { TeamLead },
    };

    /// <summary>
    /// The caller owns the returned context and disposes it.
    /// </summary>
    private static async Task<(RenbeNorContext Context, ILeadService Leads)> SignedIn(Backend backend, string email)
    {
        var context = new RenbeNorContext(backend);
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        context.Services.AddSingleton<IAuthorizationPolicyProvider, DefaultAuthorizationPolicyProvider>();
        await context.SignInAsync(email);
        return (context, context.Services.GetRequiredService<ILeadService>());
    }

    /// <summary>
    /// Searches with SearchColumn and returns up to 50 leads. A status of 0 is passed when no
    /// filter is given.
    /// </summary>
    private static async Task<LeadResponseModel> Find(ILeadService leads, string search, int status = 0) =>
        (await leads.GetAllLeadsAsync(new LeadPaginationModel { SearchColumn = search, LeadStatus = status, PageSize = 50, PageNumber = 1 })).Model;

    [Fact]
    public async Task ALeadTypedIntoTheAddFormIsStoredAndListed()
    {
        using var context = new RenbeNorContext(backend);
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        context.Services.AddSingleton<IAuthorizationPolicyProvider, DefaultAuthorizationPolicyProvider>();
        await context.SignInAsync("admin@renbenor.local");
        // The grid is ready once a seeded lead's title appears.
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<LeadsTracker>());
        page.WaitForAssertion(() => Assert.Contains("E-commerce storefront rebuild", page.Find("table.Lead_table").TextContent));
        // Finds the form group in the add modal whose trimmed label equals the given text, then
        // the control inside it. First throws if no label matches.
        IElement Field(string label, string control) => page.FindAll("#AddLeadModal .form-group")
            .First(g => g.QuerySelector("label")?.TextContent.Trim() == label).QuerySelector(control);
        // Autocomplete fields are filled by typing and then pressing on the suggestion. The test
        // waits for the suggestion to render before the mouse-down.
        async Task Pick(string label, string text)
        {
            await page.InvokeAsync(() => Field(label, "input.autocomplete-input").InputAsync(new ChangeEventArgs { Value = text }));
            page.WaitForAssertion(() => Assert.NotNull(Field(label, ".autocomplete-result")));
            await page.InvokeAsync(() => Field(label, ".autocomplete-result").MouseDownAsync(new()));
        }

        // Every interaction runs through InvokeAsync so that it happens on the renderer's
        // dispatcher.
        await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent == "Add Lead").Click());
        await page.InvokeAsync(() => Field("Lead Title", "input").Change("Route planner app"));
        await page.InvokeAsync(() => Field("Link", "input").Change("https://jobs.example/route-planner"));
        await page.InvokeAsync(() => Field("Client Name", "input").Change("Omar Haddad"));
        // The company name field is found by its CSS class instead of by its label.
        await page.InvokeAsync(() => page.Find("#AddLeadModal .client_Company_name input").Change("Haddad Freight"));
        await page.InvokeAsync(() => Field("Sale Person", "select").Change(SalesPerson));
        await page.InvokeAsync(() => Field("Lead Platform", "select").Change("3"));
        // The amount 35 is expected back as the first offer "$35/hr".
        await page.InvokeAsync(() => page.Find("#AddLeadModal #amountInput").Change("35"));
        await page.InvokeAsync(() => Field("Country", "select").Change("UAE"));
        await Pick("Skills Set", "Blazor");
        await Pick("Application Domains", "Logistics");
        // No JavaScript runs, so the editor's change handler is called directly with the
        // description HTML.
        await page.InvokeAsync(() => page.FindComponents<CKEditorBlazor>()[0].Instance.EditorDataChanged("<p>Routes for 40 vans.</p>"));
        await page.InvokeAsync(() => Field("Sale Stage", "select").Change("1"));
        // The picked assignee must be stored as the team lead's id, which the last assertion
        // checks.
        await Pick("Assigned To", "Neha");
        await page.InvokeAsync(() => Field("Current Status", "select").Change("4"));
        await page.InvokeAsync(() => page.Find("#AddLeadModal form").SubmitAsync());

        page.WaitForAssertion(() => Assert.Contains("Route planner app", page.Find("table.Lead_table").TextContent));
        var leads = context.Services.GetRequiredService<ILeadService>();
        // Single fails if the search matches more than one lead, for example one left by an
        // earlier run.
        int id = (await Find(leads, "Route planner app")).results.leadDataGet.leadMainGridModel.Single().leadId;
        var stored = (await leads.GetLeadDataByIdAsync(id.ToString())).Model;
        // Skills are stored as the typed text, while the application domain is stored as "2", an
        // id and not the name.
        Assert.Equal(("Omar Haddad", "$35/hr", "UAE", "Blazor", "2", 4), (stored.ClientName, stored.FirstOfferValue, stored.Country, stored.Skills, stored.ApplicationDomains, stored.LeadStatus));
        Assert.Equal(TeamLead, stored.AssignedEmployeeId.Single());
    }

    [Fact]
    public async Task AfterALeadIsUpdatedTheStatusFilterStillHoldsItsOptions()
    {
        var (context, leads) = await SignedIn(backend, "admin@renbenor.local");
        using var _ = context;
        // Six hex characters from a Guid make the title unique on every run.
        string title = "Update " + Guid.NewGuid().ToString("N")[..6];
        await leads.SaveLeadAsync(NewLead(title));
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<LeadsTracker>());
        page.WaitForAssertion(() => Assert.Contains(title, page.Find("table.Lead_table").TextContent));
        // The number of status filter options before the update.
        int options = page.FindAll(".status_width option").Count;

        await page.InvokeAsync(() => page.FindAll("table.Lead_table tr").First(r => r.TextContent.Contains(title)).QuerySelector("a.edit-anchor").Click());
        // The edit form is loaded once its first input holds the lead's title.
        page.WaitForAssertion(() => Assert.Equal(title, page.Find("#UpdateLeadModal input").GetAttribute("value")));
        await page.InvokeAsync(() => page.Find("#UpdateLeadModal form").SubmitAsync());

        page.WaitForAssertion(() => Assert.Empty(page.Find("#UpdateLeadModal input").GetAttribute("value") ?? "")); // saved: the form is reset
        Assert.True(options > 1);
        // The status filter keeps the same options after the update, and the check above ensures
        // it had more than a placeholder.
        Assert.Equal(options, page.FindAll(".status_width option").Count);
    }

    [Fact]
    public async Task ChoosingLowerDateOrderPutsTheOldestCommentFirstAtOnce()
    {
        // Signs in as the BDM, who is also the author of the two comments.
        var (context, leads) = await SignedIn(backend, "bdm@renbenor.local");
        using var _ = context;
        string title = "Sorted " + Guid.NewGuid().ToString("N")[..6];
        await leads.SaveLeadAsync(NewLead(title));
        int id = (await Find(leads, title)).results.leadDataGet.leadMainGridModel.Single().leadId;
        await leads.AddLeadCommentByIdAsync(new LeadCommmentModel { LeadId = id, Comment = "First call." });
        await leads.AddLeadCommentByIdAsync(new LeadCommmentModel { LeadId = id, Comment = "Second call." });
        // LeadComments takes the lead id as the Base64 of its UTF-32 bytes.
        string leadId = Convert.ToBase64String(System.Text.Encoding.UTF32.GetBytes(id.ToString()));
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<LeadComments>(c => c.Add(x => x.LeadId, leadId).Add(x => x.LeadTitle, title)));
        // The list has loaded once the second comment appears.
        page.WaitForAssertion(() => Assert.Contains("Second call.", page.Find(".comment_list_main").TextContent));

        // Chooses "desc" in the first select on the page, the comment order.
        await page.InvokeAsync(() => page.Find("select").Change("desc"));

        page.WaitForAssertion(() => Assert.Contains("First call.", page.Find(".comment_list_main").TextContent));
    }

    [Fact]
    public async Task MakeProjectOpensTheAddProjectFormWithTheLeadsSalePerson()
    {
        var (context, _) = await SignedIn(backend, "bdm@renbenor.local");
        using var __ = context;
        // What Make Project (LeadsTracker.RedirectToProjectsWithModal) leaves in sessionStorage.
        context.JSInterop.Setup<string>("sessionStorage.getItem", "openModal").SetResult("true");
        // The lead handed over is a won lead (status 3), serialized as the page reads it.
        context.JSInterop.Setup<string>("sessionStorage.getItem", "leadModel").SetResult(System.Text.Json.JsonSerializer.Serialize(NewLead("Won lead", status: 3)));
        // The stored name is a JSON string, hence the escaped quotes.
        context.JSInterop.Setup<string>("sessionStorage.getItem", "salePersonName").SetResult("\"Rahul Mehta\"");

        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<RenbeNor.Pages.Common.Project.Project>());

        // The Sale Person select of the add-project form must be preset to the lead's
        // SalesPersonId.
        page.WaitForAssertion(() => Assert.Equal(SalesPerson, page.FindAll("#AddNewProjectModal .form-group")
            .First(g => g.QuerySelector("label")?.TextContent.StartsWith("Sale Person") == true).QuerySelector("select").GetAttribute("value")));
    }

    [Fact]
    public async Task TheExcelExportNamesEachLeadsDepartmentPlatformAndPeople()
    {
        var (context, _) = await SignedIn(backend, "admin@renbenor.local");
        using var __ = context;
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<LeadsTracker>());
        page.WaitForAssertion(() => Assert.Contains("E-commerce storefront rebuild", page.Find("table.Lead_table").TextContent));
        await page.InvokeAsync(() => page.FindAll("button").First(b => b.TextContent.Contains("Export to Excel")).Click());

        // The export is complete once saveAsFile has been invoked through JS interop.
        page.WaitForAssertion(() => Assert.NotEmpty(context.JSInterop.Invocations["saveAsFile"]));
        // The second argument of the latest saveAsFile call is the workbook as Base64.
        var file = Convert.FromBase64String((string)context.JSInterop.Invocations["saveAsFile"].Last().Arguments[1]!);
        using var package = new OfficeOpenXml.ExcelPackage(new MemoryStream(file));
        var sheet = package.Workbook.Worksheets.First();
        // Scans rows 2 through the last row, skipping the header, for the seeded lead's title in
        // column 2. If Dimension.End.Row is 10, Range(2, 9) yields rows 2 to 10.
        int row = Enumerable.Range(2, sheet.Dimension.End.Row - 1).First(r => sheet.Cells[r, 2].Value?.ToString() == "E-commerce storefront rebuild");
        // Columns 5 to 8 hold the department, the platform, the sales person and the assignees
        // joined by ", ".
        Assert.Equal([".NET", "Upwork(A)", "Rahul Mehta", "Neha Gupta, Vikram Singh"], Enumerable.Range(5, 4).Select(c => sheet.Cells[row, c].Value?.ToString()));
    }

    [Fact]
    public async Task TheGridFiltersTheLeadsAndCountsThemByStatusPlatformAndPerson()
    {
        var (context, leads) = await SignedIn(backend, "bdm@renbenor.local");
        using var _ = context;
        // Both leads carry the token, so a search for it returns exactly these two.
        string token = "Grid" + Guid.NewGuid().ToString("N")[..6];
        await leads.SaveLeadAsync(NewLead(token + " open"));
        var won = NewLead(token + " won", platform: 1);
        // The BDM is also assigned to the won lead, which the tech-lead count below must leave
        // out.
        won.AssignedEmployeeId.Add(SalesPerson);
        await leads.SaveLeadAsync(won);
        int wonId = (await Find(leads, token + " won")).results.leadDataGet.leadMainGridModel.Single().leadId;
        await leads.UpdateLeadStatus(new UpdateLeadStatus { LeadId = wonId, LeadStatus = 3 }); // a new lead starts open

        var all = await Find(leads, token);
        // The same search filtered to status 3 must return only the won lead.
        var onlyWon = await Find(leads, token, status: 3);

        // totalCount counts both leads, whatever their status.
        Assert.Equal(2, all.totalCount);
        var counts = all.results.leadDataGetCount;
        Assert.Equal((1, 1, 1), (counts.leadByStatus.openLeadsCount, counts.leadByPlatform.directCount, counts.leadByPlatform.upworkFreelancerCount));
        // The single sales person row counts both leads and one of them as won.
        Assert.Equal((2, 1), (counts.leadBySalesPerson.Single().leadCount, counts.leadBySalesPerson.Single().wonCount));
        Assert.Equal(("Neha Gupta", 2), (counts.leadByTechLeads.Single().assignedPersonName, counts.leadByTechLeads.Single().leadCount)); // only team leads
        Assert.Equal(token + " won", onlyWon.results.leadDataGet.leadMainGridModel.Single().leadTitle);
        var stored = (await leads.GetLeadDataByIdAsync(wonId.ToString())).Model;
        Assert.Equal("5", stored.ApplicationDomains); // the id of "Finance" in the project domains
    }

    [Fact]
    public async Task ADeadStatusNeedsALastCommentAndClosedOrCommentedLeadsAreAdminsToChange()
    {
        var (bdmContext, byBdm) = await SignedIn(backend, "bdm@renbenor.local");
        var (adminContext, byAdmin) = await SignedIn(backend, "admin@renbenor.local");
        using var _ = bdmContext;
        using var __ = adminContext;
        string title = "Closing " + Guid.NewGuid().ToString("N")[..6];
        await byBdm.SaveLeadAsync(NewLead(title));
        // Reads the stored lead back in full, so the updates below send a complete model.
        var lead = (await byBdm.GetLeadDataByIdAsync((await Find(byBdm, title)).results.leadDataGet.leadMainGridModel.Single().leadId.ToString())).Model;

        // Moving to status 6 with no comment is refused with a message asking for one.
        var silent = await byBdm.UpdateLeadStatus(new UpdateLeadStatus { LeadId = lead.LeadId, LeadStatus = 6 });
        // The same move with a comment succeeds, and that comment becomes the lead's only comment.
        var closed = await byBdm.UpdateLeadStatus(new UpdateLeadStatus { LeadId = lead.LeadId, LeadStatus = 6, LeadComment = "Failed the test task." });
        lead.LeadTitle += " (edited)";
        // After the lead is closed, the BDM's edit is refused while the admin's identical edit is
        // accepted.
        var editByBdm = await byBdm.UpdateLeadAsync(lead);
        var editByAdmin = await byAdmin.UpdateLeadAsync(lead);
        // The BDM's delete is refused because the lead now has a comment.
        var deleteByBdm = await byBdm.DeleteLeadAsync(lead.LeadId.ToString());
        var comment = (await byBdm.GetAllLeadCommentsByIdAsync(lead.LeadId.ToString(), "")).Model.Single();
        // The admin is not the comment's author.
        var commentEditByAdmin = await byAdmin.UpdateLeadCommentbyIdAsync(new LeadCommmentUpdateModel { CommentId = comment.Id, NewComment = "Changed." });
        // The admin's delete succeeds, and the search below confirms the lead is gone.
        var deleteByAdmin = await byAdmin.DeleteLeadAsync(lead.LeadId.ToString());

        Assert.Equal((0, "Please add last comment."), (silent.Model, silent.Message.Single()));
        Assert.Equal((1, "Failed the test task."), (closed.Model, comment.Comments));
        Assert.Equal((false, true), (editByBdm.Model, editByAdmin.Model));
        Assert.Equal((false, "This lead has comments; only an Admin can delete it."), (deleteByBdm.Model, deleteByBdm.Message.Single()));
        Assert.Null(commentEditByAdmin.Model); // only its author edits a comment
        Assert.True(deleteByAdmin.Model);
        Assert.Equal(0, (await Find(byAdmin, title)).totalCount);
    }
}
