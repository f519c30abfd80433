/*
 * Drives the account pages with bUnit against the running backend: sign-in, registration, and the
 * forgot-password and reset flow. Each test builds its own RenbeNorContext, so storage and
 * services start empty. The backend is shared by the "backend" collection, so the account
 * registered here and the reset password stay for later tests. Results are checked in stored
 * items, the authentication state, the profile or the backend's console log.
 */
using System.Security.Claims;
using System.Text.RegularExpressions;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Pages.Account;
using RenbeNor.Tests.Helpers;

namespace RenbeNor.Tests;

[Collection("backend")]
public class AccountTests(Backend backend)
{
    private static async Task SubmitLogin(RenbeNorContext context, IRenderedComponent<LoginPage> page, string email, string password)
    {
        Type(page, "input#email", email);
        Type(page, "input#password", password);
        await page.Find("form").SubmitAsync();
    }

    // A field marked invalid is a plain input that listens to oninput; a valid one is an InputText.
    private static void Type(IRenderedComponent<LoginPage> page, string selector, string value)
    {
        var input = page.Find(selector);
        // The event raised must be one the element handles, because bUnit throws when no handler
        // exists. After a refused submit, a field changes from one kind of input to the other.
        if (input.ClassName.Contains("invalid")) input.Input(value); else input.Change(value);
    }

    [Fact]
    public async Task SigningInStoresATokenWhoseRoleTheAuthStateCarries()
    {
        using var context = new RenbeNorContext(backend);
        var page = context.Render<LoginPage>();
        await SubmitLogin(context, page, "teamlead@renbenor.local", "Pass@123");

        // A successful sign-in leaves the token under the "token" key of the in-memory storage.
        // The provider's role claim is then read back from it.
        Assert.True(context.Storage.Items.ContainsKey("token"));
        var state = await context.Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync();
        Assert.True(state.User.IsInRole("Team Lead"));
        Assert.EndsWith("/", context.Services.GetRequiredService<Microsoft.AspNetCore.Components.NavigationManager>().Uri);
    }

    [Fact]
    public async Task AWrongPasswordOrAnUnknownEmailLeavesTheUserAnonymousAndMarksTheField()
    {
        using var context = new RenbeNorContext(backend);
        var page = context.Render<LoginPage>();

        await SubmitLogin(context, page, "admin@renbenor.local", "Wrong@123");
        // The mark appears only after the async reply re-renders the page, so the assertion is
        // retried until it holds or the 15-second timeout passes.
        page.WaitForAssertion(() => Assert.Contains("invalid", page.Find("input#password").ClassName));

        // The same page is reused, so the password field is now the invalid plain input, and Type
        // raises oninput on it.
        await SubmitLogin(context, page, "nobody@renbenor.local", "Wrong@123");
        page.WaitForAssertion(() => Assert.Contains("invalid", page.Find("input#email").ClassName));

        Assert.False(context.Storage.Items.ContainsKey("token"));
        var state = await context.Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync();
        Assert.False(state.User.Identity!.IsAuthenticated);
    }

    // The page re-renders while its lists load; a field found just before a render is found again.
    private static void Change(Func<AngleSharp.Dom.IElement> find, string value)
    {
        // The loop returns on success. On the eleventh stale-handler failure the when filter turns
        // false and the exception escapes. Calling find each time gets the element from the latest
        // render.
        for (var attempt = 0; ; attempt++)
        {
            try { find().Change(value); return; }
            catch (Bunit.Rendering.UnknownEventHandlerIdException) when (attempt < 10) { Thread.Sleep(50); }
        }
    }

    [Fact]
    public async Task ANewAccountRefusedThenCorrectedOnTheFormCanSignInWithItsExperience()
    {
        using var context = new RenbeNorContext(backend);
        var page = context.Render<Register>();
        // Filling starts only once an option with the text .NET has rendered, so the page's lists
        // have loaded.
        page.WaitForState(() => page.FindAll("option").Any(o => o.TextContent == ".NET"));
        Change(() => page.FindAll("input#name")[0], "Meera");
        Change(() => page.FindAll("input#name")[1], "Iyer");
        Change(() => page.Find("#Email"), "meera.iyer@staffmail.example");
        Change(() => page.Find("#phoneNumber"), "9123456780");
        Change(() => page.Find("#password"), "Secret@12");
        Change(() => page.Find("#confirmPassword"), "Secret@12");
        // Choosing department 1 reloads the designation list. The choice is retried, without a
        // pause, until Software Engineer is offered.
        for (var attempt = 0; ; attempt++)
        {
            try
            {
                page.FindAll("select")[0].Change("1");
                page.WaitForState(() => page.FindAll("#designation option").Any(o => o.TextContent == "Software Engineer"));
                break;
            }
            catch (Bunit.Rendering.UnknownEventHandlerIdException) when (attempt < 10) { }
        }
        Change(() => page.Find("#designation"), "Software Engineer");
        Change(() => page.Find("#totalExperienceYears"), "2");
        Change(() => page.Find("#totalExperienceMonths"), "5");
        Change(() => page.Find("#address"), "4 Park Street, Kolkata");
        // Refused for a taken employee number first; the corrected form must go through.
        Change(() => page.Find("#employeeNumber"), "EMP100001");
        await page.Find("form").SubmitAsync();
        Change(() => page.Find("#employeeNumber"), "EMP900002");
        await page.Find("form").SubmitAsync();

        // SignInAsync asserts on failure, so a registration that never went through fails here.
        await context.SignInAsync("meera.iyer@staffmail.example", "Secret@12");
        var state = await context.Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync();
        Assert.Equal("meera.iyer@staffmail.example", state.User.FindFirst(ClaimTypes.Email)?.Value);
        var profile = await context.Services.GetRequiredService<IUserProfileService>().GetUserProfileAsync();
        // The form's 2 years and 5 months arrive as 2 * 12 + 5 = 29 months.
        Assert.Equal(29, profile.Model.UserProfile.ExperienceOnJoining);
    }

    [Fact]
    public async Task TheMailedResetLinkSetsANewPasswordOnce()
    {
        using var context = new RenbeNorContext(backend);
        var forgot = context.Render<ForgotPasswordPage>();
        forgot.Find("#email").Change("rohit.das@renbenor.local");
        await forgot.Find("form").SubmitAsync();
        Match link = null;
        // The backend writes each reset link to its console as the address, a colon and the link.
        // The regex captures the non-space text after them, and the wait repeats until that line
        // shows up in Backend.Log.
        forgot.WaitForState(() => (link = Regex.Match(backend.Log, @"rohit\.das@renbenor\.local: (\S+)")).Success);

        // Navigating first makes the link's URL current for the reset page rendered next.
        context.Services.GetRequiredService<NavigationManager>().NavigateTo(link.Groups[1].Value);
        var reset = context.Render<ResetPasswordPage>();
        reset.WaitForElement("#password").Change("Newer@456");
        reset.Find("#confirmPassword").Change("Newer@456");
        await reset.Find("form").SubmitAsync();
        await context.SignInAsync("rohit.das@renbenor.local", "Newer@456");

        // Rendering again keeps the same URL and so the token already used, which must now be
        // refused.
        var again = context.Render<ResetPasswordPage>();
        again.WaitForAssertion(() => Assert.Contains("Invalid", again.Find("#token-error").TextContent));
    }
}
