/*
 * Exercises the client pages and IClientService against the shared backend, signed in with seed
 * accounts. One test adds, finds, edits and deletes a client through the Clients page's modals.
 * Another checks server-side paging, sorting, search and the team-lead list. The last checks the
 * messages of a refused client.
 */
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Pages.Common.Client;
using RenbeNor.Tests.Helpers;

namespace RenbeNor.Tests;

/// <summary>Clients (/Client/Clients).</summary>
[Collection("backend")]
public class ClientTests(Backend backend)
{
    /// <summary>
    /// Seed user ids, passed only as a TeamAdminId filter and as a team lead id.
    /// </summary>
    private const string Hod = "21152ed6-97d8-4f0c-8819-31b631575eda";
    private const string TeamLead = "f571c319-44ae-4060-adef-aea94b32fa45";
    /// <summary>
    /// Grid updates wait on HTTP round trips, so these waits allow up to 15 seconds.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

    [Fact]
    public async Task AClientTypedIntoTheFormIsListedFoundEditedAndDeleted()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        var page = context.Render<Clients>();
        // A seed client showing in the grid means the first page has loaded before the form is
        // used.
        page.WaitForAssertion(() => Assert.Contains("Northwind Traders", page.Find("#GridContent").TextContent), Wait);

        // The async event helpers wait for each handler, so no change is still on its way at submit.
        Task Type(string selector, string value, int index = 0) => page.FindAll(selector)[index].ChangeAsync(new() { Value = value });
        await Type("#AddClientModal #ProjectName", "Wombat & Sons");
        await Type("#AddClientModal #phoneInput", "+61400111222");
        await Type("#AddClientModal select", "1");
        // Two inputs share the id CompanyName: index 0 takes the country and index 1 the company
        // name.
        await Type("#AddClientModal input#CompanyName", "Australia");
        await Type("#AddClientModal input#CompanyName", "Wombat Works Pty", 1);
        await page.Find("#AddClientModal form").SubmitAsync();
        page.WaitForAssertion(() => Assert.Contains("Wombat & Sons", page.Find("#GridContent").TextContent), Wait);

        await page.Find("input[placeholder='Search Here']").InputAsync(new() { Value = "& sons" }); // the '&' stays in the search value
        // Exactly one row must match. The selector counts rows whether or not the table renders a
        // tbody.
        page.WaitForAssertion(() => Assert.Single(page.FindAll("#GridContent tbody tr, #GridContent table > tr")), Wait);
        await page.Find("#GridContent a:has(i.ri-edit-line)").ClickAsync(new());
        // The edit modal fills asynchronously, so the old name is awaited before it is
        // overwritten.
        page.WaitForAssertion(() => Assert.Equal("Wombat & Sons", page.Find("#EditClientModal #projectName").GetAttribute("value")), Wait);
        await Type("#EditClientModal #projectName", "Wombat & Sons Global");
        await page.Find("#EditClientModal form").SubmitAsync();
        page.WaitForAssertion(() => Assert.Contains("Wombat & Sons Global", page.Find("#GridContent").TextContent), Wait);

        await page.Find("#GridContent a:has(i.ri-delete-bin-line)").ClickAsync(new());
        await page.Find(".delete-yes").ClickAsync(new());
        page.WaitForAssertion(() => Assert.DoesNotContain("Wombat", page.Find("#GridContent").TextContent), Wait);
        // The service is asked directly, with a lowercase search, to confirm the server no longer
        // holds the client.
        var left = await context.Services.GetRequiredService<IClientService>().GetAllClients(new PaginationModel { PageNumber = 1, PageSize = 50, SearchValue = "wombat" });
        Assert.Empty(left.Model.Results);
    }

    [Fact]
    public async Task TheListPagesSortsAndFiltersOnTheServerAndTheTeamLeadSeesTheClientsOfItsProjects()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("admin@renbenor.local");
        var clients = context.Services.GetRequiredService<IClientService>();

        // Five clients match department 1 and this TeamAdminId. Sorted by name descending, two per
        // page, page 2 holds the third and fourth names.
        var underHod = (await clients.GetAllClients(new PaginationModel { DepartmentId = 1, TeamAdminId = Hod, PageNumber = 2, PageSize = 2, SortColumn = "Name", SortOrder = "desc" })).Model;
        var found = (await clients.GetAllClients(new PaginationModel { PageNumber = 1, PageSize = 10, SearchValue = "sydney" })).Model;
        var forLead = (await clients.GetClientListByTeamLeadIdAsync(TeamLead)).Model.Select(c => c.Name).ToList();

        Assert.Equal(5, underHod.TotalCount);
        Assert.Equal(new[] { "Fabrikam Logistics", "Contoso Health" }, underHod.Results.Select(c => c.Name));
        Assert.Equal("Adventure Works", Assert.Single(found.Results).Name);
        Assert.Subset(forLead.ToHashSet(), new HashSet<string> { "Contoso Health", "Northwind Traders", "Tailspin Travel" }); // clients of the lead's report rows too
        Assert.DoesNotContain("Adventure Works", forLead);
    }

    [Fact]
    public async Task AClientIsRefusedWithMessagesNamingTheFieldsAtFault()
    {
        using var context = new RenbeNorContext(backend);
        await context.SignInAsync("bdm@renbenor.local");

        var refused = await context.Services.GetRequiredService<IClientService>().AddClientAsync(new ClientModel
        {
            Name = "northwind traders", DepartmentId = "1", PhoneNumber = "12-34", Country = "USA", ClientCompanyName = "Copy Inc.",
        });

        // A Model of 0 means nothing was added, and each message names the field it concerns.
        Assert.Equal(0, refused.Model);
        // The name differs from the seed's client only in case, so the duplicate check must ignore
        // case.
        Assert.Contains(refused.Message, m => m.Contains("Name") && m.Contains("already exists"));
        Assert.Contains(refused.Message, m => m.Contains("PhoneNumber"));
    }
}
