/*
 * Drives the holidays page and the holiday service as signed-in users against the shared backend.
 * Each test signs in through SignedIn, which puts the app's authorization services in place. It
 * seeds or reads holidays through IHolidayService, then acts on the rendered page or calls the
 * service directly, and checks both the markup and what the service stored. The two tests use
 * different days of the current year, so their holidays do not land on each other's dates.
 */
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IHoliday;
using RenbeNor.Domain.Models.Holiday;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Pages.Common.Holidays;
using RenbeNor.Tests.Helpers;

namespace RenbeNor.Tests;

/// <summary>Company holidays (/Holiday).</summary>
[Collection("backend")]
public class HolidayTests(Backend backend)
{
    /// <summary>
    /// Read once per test run; every date below is built from it, so the holidays fall in the year
    /// that GetAllHolidayAsync(Year) lists.
    /// </summary>
    private static readonly int Year = DateTime.Now.Year;

    /// <summary>
    /// Registers the default authorization service and policy provider before signing in, so the
    /// page's authorization checks run against the app's policies.
    /// </summary>
    private static async Task<RenbeNorContext> SignedIn(Backend backend, string email)
    {
        var context = new RenbeNorContext(backend);
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        context.Services.AddSingleton<IAuthorizationPolicyProvider, DefaultAuthorizationPolicyProvider>();
        await context.SignInAsync(email);
        return context;
    }

    [Fact]
    public async Task HrAddsAHolidayThroughTheCardForm()
    {
        using var context = await SignedIn(backend, "hr@renbenor.local");
        var holidays = context.Services.GetRequiredService<IHolidayService>();
        // Seeded through the service first, so waiting for its title in the markup shows the page
        // has loaded its list before the form is used.
        await holidays.AddHolidayAsync(new HolidayUpSertModel { Title = "Town Fair", Date = new DateTime(Year, 6, 19) });
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<Holiday>());
        page.WaitForAssertion(() => Assert.Contains("Town Fair", page.Markup));

        await page.Find(".addNew_holiday").ClickAsync(new());
        await page.Find("#holidayForm input.form-control").ChangeAsync(new() { Value = "Company Picnic" });
        await page.Find("#holidayForm input[type=date]").ChangeAsync(new() { Value = $"{Year}-06-20" });
        // Picks the third swatch: zero-based index 2 is the one stored as lightbg_03, as the
        // assertion below expects.
        await page.FindAll(".color_pallete")[2].ClickAsync(new());
        await page.Find("#holidayForm").SubmitAsync();

        page.WaitForAssertion(() => Assert.Contains("Company Picnic", page.Find(".holiday_cards_content").TextContent), TimeSpan.FromSeconds(15));
        var stored = (await holidays.GetAllHolidayAsync(Year)).Model.Single(h => h.Title == "Company Picnic");
        Assert.Equal((new DateTime(Year, 6, 20), "lightbg_03"), (stored.Date, stored.Colour));

        // A second holiday on that day is refused, and the refusal is what the page says.
        var toasts = context.Services.GetRequiredService<ToastService>();
        await page.Find(".addNew_holiday").ClickAsync(new());
        await page.Find("#holidayForm input.form-control").ChangeAsync(new() { Value = "Second Picnic" });
        await page.Find("#holidayForm input[type=date]").ChangeAsync(new() { Value = $"{Year}-06-20" });
        // No swatch is picked this time; the refusal comes from the date alone, which already
        // holds Company Picnic.
        await page.Find("#holidayForm").SubmitAsync();
        page.WaitForAssertion(() => Assert.Contains(toasts.GetToasts(), t => t.Message.Contains("Company Picnic is already on")), TimeSpan.FromSeconds(15));
    }

    [Fact]
    public async Task OnlyHrChangesHolidaysAndADayHoldsOne()
    {
        using var admin = await SignedIn(backend, "admin@renbenor.local");
        // Added as the admin account, which the assertion below expects to be refused with model 0
        // and a message rather than an exception.
        var byAdmin = await admin.Services.GetRequiredService<IHolidayService>().AddHolidayAsync(new HolidayUpSertModel { Title = "Admin Day", Date = new DateTime(Year, 9, 9) });
        using var hr = await SignedIn(backend, "hr@renbenor.local");
        var holidays = hr.Services.GetRequiredService<IHolidayService>();
        var first = await holidays.AddHolidayAsync(new HolidayUpSertModel { Title = "Team Day", Date = new DateTime(Year, 9, 10), Colour = "lightbg_02" });
        var second = await holidays.AddHolidayAsync(new HolidayUpSertModel { Title = "Another", Date = new DateTime(Year, 9, 10) });

        Assert.Equal((0, "Unauthorized"), (byAdmin.Model, byAdmin.Message.Single()));
        Assert.True(first.Model > 0);
        Assert.Equal(0, second.Model);
        Assert.Contains("Team Day is already on", second.Message.Single());
    }
}
