/*
 * Exercises the billing-profile page and its service against the shared backend fixture. Each test
 * builds a signed-in context through SignedIn and disposes it when done. The first test fills and
 * submits the page form, then confirms the result both in the rendered table and through
 * IUpworkProfileService. The second test calls the service directly to check that a name must be
 * unique within a department and that a status change is saved.
 */
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IUpworkProfile;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.UpworkProfile;
using RenbeNor.Tests.Helpers;
using UpworkProfilePage = RenbeNor.Pages.Common.Upwork.UpworkProfile;

namespace RenbeNor.Tests;

/// <summary>Billing (Upwork) profiles (/Upwork/UpworkProfile).</summary>
[Collection("backend")]
public class UpworkProfileTests(Backend backend)
{
    /// <summary>
    /// Upper bound for WaitForAssertion polling, because the page fills its list and table
    /// asynchronously after rendering.
    /// </summary>
    private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);

    private static async Task<RenbeNorContext> SignedIn(Backend backend)
    {
        var context = new RenbeNorContext(backend);
        // Both authorization services are registered before sign-in and rendering, so the page can
        // resolve them from the container.
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        context.Services.AddSingleton<IAuthorizationPolicyProvider, DefaultAuthorizationPolicyProvider>();
        await context.SignInAsync("admin@renbenor.local");
        return context;
    }

    [Fact]
    public async Task TheFormCreatesAProfileThatTheListShows()
    {
        using var context = await SignedIn(backend);
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<UpworkProfilePage>());
        // Waits for the seeded "Renbenor Agency" row, so the list has loaded before the form is
        // changed.
        page.WaitForAssertion(() => Assert.Contains("Renbenor Agency", page.Markup), Wait);

        await page.FindAll("input#projectName")[0].ChangeAsync(new() { Value = "Omega Billing" });
        // Selects are taken by position: the read-back filters on department 1 and expects
        // profileType 2, matching these two values in order.
        await page.FindAll(".Billing_profileBox select")[0].ChangeAsync(new() { Value = "1" });
        await page.FindAll(".Billing_profileBox select")[1].ChangeAsync(new() { Value = "2" });
        await page.Find(".Billing_profileBox form").SubmitAsync();

        page.WaitForAssertion(() => Assert.Contains("Omega Billing", page.Find("tbody").TextContent), Wait);
        var stored = (await context.Services.GetRequiredService<IUpworkProfileService>().GetUpworkProfile(
            new PaginationModel { DepartmentId = 1, PageNumber = 1, PageSize = 10, SearchValue = "Omega" })).Model.Results;
        // Assert.Single also proves the submit stored exactly one profile matching "Omega".
        var profile = Assert.Single(stored);
        // A profile created through the form is expected to be active.
        Assert.Equal((2, true), (profile.profileType, profile.isActive));
    }

    [Fact]
    public async Task AProfileNameIsUniqueInItsDepartmentAndItsStatusIsKept()
    {
        using var context = await SignedIn(backend);
        var profiles = context.Services.GetRequiredService<IUpworkProfileService>();

        // The lowercase name is expected to clash with the seeded "Renbenor Agency" in department
        // 1, while the same name in department 3 is accepted.
        var same = await profiles.AddUpworkProfile(new UpWorkProfile { name = "renbenor agency", departmentId = "1", profileType = 1 });
        var otherDepartment = await profiles.AddUpworkProfile(new UpWorkProfile { name = "Renbenor Agency", departmentId = "3", profileType = 1 });
        await profiles.UpdateUpworkProfileStatus(new UpworkProfileStatus { profileId = otherDepartment.Model, departmentId = 3, isActive = false });

        // A rejected add is expected to return 0 as its id, with an "already exists" message.
        Assert.Equal(0, same.Model);
        Assert.Contains(same.Message, m => m.Contains("already exists"));
        Assert.False((await profiles.GetUpworkProfileById(otherDepartment.Model)).Model.isActive);
    }
}
