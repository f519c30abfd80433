/*
 * Exercises the projects list, the project details page and the project and project-detail
 * services against the shared backend. Most tests create a fresh project with a random name suffix
 * through SignedInWithProject. They render a page inside CascadingAuthenticationState, drive its
 * forms and selects, then read the outcome back through the services. The rest call the services
 * alone. Each test disposes its own context, and PickAsync stands in for typing into an
 * autocomplete box and choosing its first result.
 */
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Pages.Common.Project;
using RenbeNor.Tests.Helpers;
using ProjectsPage = RenbeNor.Pages.Common.Project.Project;

namespace RenbeNor.Tests;

/// <summary>Projects (/Project/Projects) and project details (/Project/ProjectDetails/{id}).</summary>
[Collection("backend")]
public class ProjectTests(Backend backend)
{
    private const string SalesPerson = "c19db436-418a-47f9-a239-6adef94a3b85"; // the seeded BDM
    /// <summary>
    /// Sole member of the employee list of each project built by NewProject.
    /// </summary>
    private const string TeamLead = "f571c319-44ae-4060-adef-aea94b32fa45";
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

    /// <summary>
    /// Builds a project that passes the service's checks as it stands; hiring status 3 needs no
    /// contract URL, while the refusal test passes 1 without one.
    /// </summary>
    private static UpdateProjectVM NewProject(string name, int hiringStatus = 3, string contractUrl = null) => new()
    {
        Name = name,
        Description = "<p>Made by a test.</p>",
        ClientId = 1,
        SalesPerson = SalesPerson,
        ProjectStatus = 2,
        IsBilling = 1,
        HiringStatus = hiringStatus,
        ContractUrl = contractUrl,
        applicationDomains = "Finance",
        Skills = "C#, Blazor, Azure",
        EmployeeList = new List<string> { TeamLead },
        departmentIds = new List<int> { 1 },
    };

    /// <summary>
    /// Signs in as admin with the default authorization service and policy provider, creates a
    /// project through the service and returns its id with the context, which the caller must
    /// dispose.
    /// </summary>
    private static async Task<(RenbeNorContext Context, int Id)> SignedInWithProject(Backend backend, string name)
    {
        var context = new RenbeNorContext(backend);
        // bUnit's placeholder authorization comes first; the pages' AuthorizeViews need the app's own.
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        context.Services.AddSingleton<IAuthorizationPolicyProvider, DefaultAuthorizationPolicyProvider>();
        await context.SignInAsync("admin@renbenor.local");
        var added = await context.Services.GetRequiredService<IProjectService>().AddNewProject(NewProject(name));
        // On failure the service's messages become the assertion text, so a refused seed shows
        // why.
        Assert.True(added.Model > 0, string.Join(" ", added.Message));
        return (context, added.Model);
    }

    [Fact]
    public async Task TheListShowsTheProjectsAndARowsStatusSelectSavesTheNewStatus()
    {
        // The six-character suffix keeps repeated runs from tripping the already-exists name check
        // on the shared backend.
        var (context, id) = await SignedInWithProject(backend, "Status Board " + Guid.NewGuid().ToString("N")[..6]);
        using var _ = context;
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<ProjectsPage>());
        // A seeded project name is awaited so the list has loaded before its rows are searched.
        await page.WaitForAssertionAsync(() => Assert.Contains("Clinic Appointment Portal", page.Markup), Wait);

        var row = page.FindAll("tbody tr").First(r => r.TextContent.Contains("Status Board"));
        // Changing the select is the only action taken; no save button is clicked.
        await row.QuerySelector("select")!.ChangeAsync(new ChangeEventArgs { Value = "1" });

        var projects = context.Services.GetRequiredService<IProjectService>();
        await page.WaitForAssertionAsync(() => Assert.DoesNotContain("Status Board", page.Markup), Wait); // the list shows open projects
        // Read back by id, since the project no longer appears in the list.
        Assert.Equal(1, (await projects.GetProjectById(id)).Model.ProjectStatus);
    }

    [Fact]
    public async Task ADocumentUploadedOnTheListDownloadsWithItsBytes()
    {
        var (context, _) = await SignedInWithProject(backend, "Doc Shelf " + Guid.NewGuid().ToString("N")[..6]);
        using var __ = context;
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<ProjectsPage>());
        await page.WaitForAssertionAsync(() => Assert.Contains("Doc Shelf", page.Markup), Wait);
        // Opens the row's download modal, which holds the upload control and the document list.
        await page.FindAll("tbody tr").First(r => r.TextContent.Contains("Doc Shelf")).QuerySelector("a[data-bs-target='#DownloadModal']")!.ClickAsync();

        // A fresh file name per run lets the assertion below find this upload and not an earlier
        // one.
        var name = $"scope-{Guid.NewGuid():N}.txt";
        // The modal's file input is chosen by its id attribute among all InputFile components on
        // the page.
        page.FindComponents<InputFile>().First(f => Equals(f.Instance.AdditionalAttributes?["id"], "file-upload1")).UploadFiles(InputFileContent.CreateFromText("Scope v1", name));
        await page.FindAll("#DownloadModal button").First(b => b.TextContent.Contains("Upload")).ClickAsync();
        await page.WaitForAssertionAsync(() => Assert.Contains(name, page.Find("#DownloadModal").TextContent), Wait);
        // Download runs only after the uploaded name is shown, so it acts on the stored document;
        // bUnit records the JS interop call, and its second argument must be the base64 of the
        // uploaded text.
        await page.FindAll("#DownloadModal button").First(b => b.TextContent.Contains("Download")).ClickAsync();

        // The page fetches the document from FilesBaseUrl and hands its bytes to the browser.
        await page.WaitForAssertionAsync(() => Assert.Contains(context.JSInterop.Invocations, i => i.Identifier == "DownloadFile" && (string)i.Arguments[1] == Convert.ToBase64String("Scope v1"u8.ToArray())), Wait);
    }

    /// <summary>Types into an Autocomplete box and picks the first thing its search found.</summary>
    private static async Task PickAsync(Func<AngleSharp.Dom.IElement> box, string text)
    {
        // The box is found again through the delegate after each event, because the input event
        // re-renders the component and an element found earlier would be stale.
        await box().QuerySelector("input")!.InputAsync(new ChangeEventArgs { Value = text });
        // A result is chosen on mousedown, the same event the autocomplete test in
        // SharedComponentTests uses to pick a result.
        await box().QuerySelector(".autocomplete-result")!.MouseDownAsync(new());
    }

    [Fact]
    public async Task ADomainChipPickedInTheAddFormSatisfiesItsRequiredDomains()
    {
        var (context, _) = await SignedInWithProject(backend, "Chip Board " + Guid.NewGuid().ToString("N")[..6]);
        using var __ = context;
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<ProjectsPage>());
        await page.WaitForAssertionAsync(() => Assert.Contains("Chip Board", page.Markup), Wait);

        // The second autocomplete box in the add form is taken as the domain box, and Fin is typed
        // to find the Finance domain.
        await PickAsync(() => page.FindAll("#AddNewProjectModal .autocomplete")[1], "Fin");
        // Every other field is left empty, so validation keeps the form open with its messages.
        await page.Find("#AddNewProjectModal form").SubmitAsync();

        // The form is refused for its empty fields, but not for the domain the chip names.
        Assert.Contains("Project Name", page.Find("#AddNewProjectModal").TextContent);
        // Domain Name is required stays absent only if the picked chip counts as a value for the
        // required domains.
        Assert.DoesNotContain("Domain Name is required", page.Find("#AddNewProjectModal").TextContent);
    }

    [Fact]
    public async Task ADuplicateFromTheListOrTheDetailsKeepsTheDomains()
    {
        var suffix = Guid.NewGuid().ToString("N")[..6];
        var (context, id) = await SignedInWithProject(backend, "Twin Source " + suffix);
        using var __ = context;
        var projects = context.Services.GetRequiredService<IProjectService>();
        // Duplicates the project open in the update modal; the copy form sits in
        // #AddNewProjectModal on the list and in #AddProjectModal on the details page, so its
        // selector is passed in.
        async Task SaveCopyAsync(IRenderedComponent<CascadingAuthenticationState> page, string modal, string name)
        {
            await page.FindAll("#UpdateProjectModal button").First(b => b.TextContent.Contains("Create Duplicate Project")).ClickAsync();
            await page.Find(modal + " input.form-control").ChangeAsync(new ChangeEventArgs { Value = name });
            // Picks three skills in the copy form's first autocomplete box, one search at a time.
            foreach (var tech in new[] { "C", "Java", "SQL" })
            {
                await PickAsync(() => page.FindAll(modal + " .autocomplete")[0], tech);
            }
            await page.Find(modal + " form").SubmitAsync();
            // Waits for the success toast, so the copy is stored before the next step or query.
            await page.WaitForAssertionAsync(() => Assert.Contains(context.Services.GetRequiredService<ToastService>().GetToasts(), t => t.Message == "Project added successfully."), Wait);
        }

        var list = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<ProjectsPage>());
        await list.WaitForAssertionAsync(() => Assert.Contains("Twin Source", list.Markup), Wait);
        await list.FindAll("tbody tr").First(r => r.TextContent.Contains("Twin Source")).QuerySelector("[data-bs-target='#UpdateProjectModal']")!.ClickAsync();
        // Finance showing in the modal means the project's domains were loaded into it before the
        // copy is made.
        await list.WaitForAssertionAsync(() => Assert.Contains("Finance", list.Find("#UpdateProjectModal").TextContent), Wait);
        await SaveCopyAsync(list, "#AddNewProjectModal", "Twin List " + suffix);

        // The details page takes the project id as a string parameter.
        var details = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<ProjectDetail>(d => d.Add(x => x.ProjectID, id.ToString())));
        await details.WaitForAssertionAsync(() => Assert.Contains("Twin Source", details.Find("#projectTitle").TextContent), Wait);
        await details.Find("#editProjectButton").ClickAsync();
        await details.WaitForAssertionAsync(() => Assert.Contains("Finance", details.Find("#UpdateProjectModal").TextContent), Wait);
        await SaveCopyAsync(details, "#AddProjectModal", "Twin Details " + suffix);

        // Non-billable projects are included, and the search narrows to names containing Twin, ten
        // to a page.
        var copies = (await projects.GetAllProjects(new PaginationModel { DepartmentId = 0, PageNumber = 1, PageSize = 10, SearchValue = "Twin", IsFilteredProject = true })).Model.Results;
        // Keeps this run's copies by their suffix and drops the source by id; both copies must
        // carry the source's Finance domain.
        Assert.Equal(["Finance", "Finance"], copies.Where(p => p.Name.EndsWith(suffix) && p.Id != id).Select(p => p.applicationDomains));
        // A danger toast anywhere in the run would mean one of the saves reported an error even
        // though the copies exist.
        Assert.DoesNotContain(context.Services.GetRequiredService<ToastService>().GetToasts(), t => t.Type == ToastType.Danger);
    }

    [Fact]
    public async Task AModuleStatusChosenInItsRowWithoutAClickIsSavedOnThatModule()
    {
        var (context, id) = await SignedInWithProject(backend, "Status Rows " + Guid.NewGuid().ToString("N")[..6]);
        using var __ = context;
        var details = context.Services.GetRequiredService<IProjectDetailService>();
        foreach (var name in new[] { "Alpha", "Beta" })
        {
            // Two modules are added so that changing one row can be checked against the other
            // staying as it was.
            await details.AddProjectModule(new AddProjectModule { Name = name, ProjectId = id, EstimatedHours = 10, ModuleStatus = "Not Started", PaymentStatus = "Pending" });
        }
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<ProjectDetail>(d => d.Add(x => x.ProjectID, id.ToString())));
        // Two status selects mean both module rows have rendered.
        await page.WaitForAssertionAsync(() => Assert.Equal(2, page.FindAll("select.module-status").Count), Wait);

        var row = page.FindAll("#modulesTable tbody tr").First(r => r.TextContent.Contains("Beta"));
        // Only the select changes; no edit or save button is clicked, yet the change must reach
        // the Beta module.
        await row.QuerySelector("select.module-status")!.ChangeAsync(new ChangeEventArgs { Value = "Completed" });

        var query = new PaginationModel { ProjectId = id, PageNumber = 1, PageSize = 50 };
        // The success toast marks the save as done before the modules are read back.
        await page.WaitForAssertionAsync(() => Assert.Contains(context.Services.GetRequiredService<ToastService>().GetToasts(), t => t.Type == ToastType.Success), Wait);
        var modules = (await details.GetProjectModuleDetailsByProjectId(query)).Model.results;
        Assert.Equal(("Not Started", "Completed"), (modules.Single(m => m.Name == "Alpha").ModuleStatus, modules.Single(m => m.Name == "Beta").ModuleStatus));
    }

    [Fact]
    public async Task TheDetailsPageAddsAModuleTypedIntoItsForm()
    {
        var (context, id) = await SignedInWithProject(backend, "Module Desk " + Guid.NewGuid().ToString("N")[..6]);
        using var _ = context;
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<ProjectDetail>(d => d.Add(x => x.ProjectID, id.ToString())));
        await page.WaitForAssertionAsync(() => Assert.Contains("Module Desk", page.Find("#projectTitle").TextContent), Wait);

        // Fields are set through change events in form order; the approval and deadline inputs
        // take yyyy-MM-dd strings.
        await page.Find("#AddModuleModal input.form-control").ChangeAsync(new ChangeEventArgs { Value = "Invoice export" });
        await page.Find("#AddModuleModal input[type=number]").ChangeAsync(new ChangeEventArgs { Value = "24" });
        await page.Find("#AddModuleModal #approvalDate").ChangeAsync(new ChangeEventArgs { Value = "2026-01-05" });
        await page.Find("#AddModuleModal #deadline").ChangeAsync(new ChangeEventArgs { Value = "2026-02-20" });
        // The first select is the module status and the second the payment status, matching the
        // order of the asserted tuple.
        await page.FindAll("#AddModuleModal select")[0].ChangeAsync(new ChangeEventArgs { Value = "In Progress" });
        await page.FindAll("#AddModuleModal select")[1].ChangeAsync(new ChangeEventArgs { Value = "Pending" });
        await page.Find("#AddModuleModal form").SubmitAsync();

        await page.WaitForAssertionAsync(() => Assert.Contains("Invoice export", page.Find("#modulesTable").TextContent), Wait);
        var modules = await context.Services.GetRequiredService<IProjectDetailService>()
            .GetProjectModuleDetailsByProjectId(new PaginationModel { ProjectId = id, PageNumber = 1, PageSize = 50 });
        // The project is new, so the added module is its only one.
        var module = Assert.Single(modules.Model.results);
        Assert.Equal((24, "In Progress", "Pending"), (module.EstimatedHours, module.ModuleStatus, module.PaymentStatus));
    }

    [Fact]
    public async Task AProjectIsRefusedForANameInUseOrAnUpworkHiringWithoutContract()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        var projects = context.Services.GetRequiredService<IProjectService>();

        // The name is lower case while the seeded project is named Fleet Tracker, so its refusal
        // shows the name check ignores case.
        var sameName = await projects.AddNewProject(NewProject("fleet tracker"));
        // Hiring status 1 with no contract URL; the unique name leaves the contract rule as the
        // only one that can refuse it.
        var noContract = await projects.AddNewProject(NewProject("Upwork Job " + Guid.NewGuid().ToString("N")[..6], hiringStatus: 1));

        // A refused project comes back with model 0 and its reasons in the message list.
        Assert.Equal(0, sameName.Model);
        Assert.Contains(sameName.Message, m => m.Contains("already exists"));
        Assert.Equal(0, noContract.Model);
        Assert.Contains("Contract URL is required.", noContract.Message);
    }

    [Fact]
    public async Task TheListLeavesOutNonBillableProjectsUnlessAskedAndPagesWhatMatches()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        var projects = context.Services.GetRequiredService<IProjectService>();
        // Sorted by name ascending with every status filter at 0; includeNonBilling sets
        // IsFilteredProject, which brings non-billable projects into the results.
        PaginationModel Query(bool includeNonBilling, string search = null, int size = 50) => new()
        {
            DepartmentId = 0, PageNumber = 1, PageSize = size, SearchValue = search, SortColumn = "name", SortOrder = "asc",
            ProjectStatus = 0, HiringStatus = 0, BilingStatus = 0, IsFilteredProject = includeNonBilling,
        };

        var billable = (await projects.GetAllProjects(Query(false))).Model;
        var all = (await projects.GetAllProjects(Query(true))).Model;
        // Page size 2 checks paging: the total must still count every match, and the two rows must
        // be the first two of the full sorted list.
        var firstPage = (await projects.GetAllProjects(Query(true, size: 2))).Model;
        // Searching in capitals shows the search ignores case.
        var found = (await projects.GetAllProjects(Query(true, search: "FLEET"))).Model;

        Assert.DoesNotContain(billable.Results, p => p.Name == "Internal Training Hub");
        Assert.Contains(all.Results, p => p.Name == "Internal Training Hub");
        Assert.Equal((all.TotalCount, 2), (firstPage.TotalCount, firstPage.Results.Count));
        Assert.Equal(all.Results.Take(2).Select(p => p.Id), firstPage.Results.Select(p => p.Id));
        Assert.Equal("Fleet Tracker", Assert.Single(found.Results).Name);
    }

    [Fact]
    public async Task BillingAddsHoursAndMinutesAndAModuleWithWorkLoggedCannotBeDeleted()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        var details = context.Services.GetRequiredService<IProjectDetailService>();

        // Billing for seeded project 1 up to now; EndDate is the only bound set.
        var billing = (await details.GetProjectBillingDetailsByProjectId(new PaginationModel { ProjectId = 1, EndDate = DateTime.Now })).Model;
        // Module m-101 has seeded work logged, so its deletion must be refused with a null model.
        var deleted = await details.DeleteModuleAsync("m-101");

        // Arjun's sixteen seeded statuses on the booking calendar: Upwork hours and the offline 0.30s and 0.15s.
        var row = billing.Single(b => b.DeveloperName == "Arjun Patel" && b.ProjectModuleName == "Booking calendar");
        // The sums are checked in hours.minutes form, so minutes carry at 60: 0.30 plus 0.45 reads
        // 1.15. The total equals the Upwork figure, so non-billable time is not added to it.
        Assert.Equal((80.30m, 2.15m, 80.30m), (row.UpworkHours, row.NonBillableHours, row.TotalBilledHours));
        Assert.Null(deleted.Model);
        Assert.Contains(deleted.Message, m => m.Contains("cannot be deleted"));
    }
}
