/*
 * Tests invoice creation, reading, pricing and locking, both through the Invoice page and through
 * IInvoiceService directly. SignedIn builds a context with authorization services and PlainCrypto,
 * so an invoice body that the page encrypts can be decoded here as Base64 JSON and its fields
 * asserted. Invoices lists a client's invoices over a window ending one minute in the future, so
 * invoices created during a test are always in range. The lock test runs its calls in a fixed
 * order: refused BDM actions, then approval, then the actions approval must block.
 */
using System.Text;
using System.Text.Json;
using Blazor.SubtleCrypto;
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.Invoice;
using RenbeNor.Domain.Models.Invoice;
using RenbeNor.Tests.Helpers;
using InvoicePage = RenbeNor.Pages.Common.Invoice.Invoice;

namespace RenbeNor.Tests;

/// <summary>Invoices (/Invoice/Invoices).</summary>
[Collection("backend")]
public class InvoiceTests(Backend backend)
{
    /// <summary>Base64 in place of the browser's AES-GCM, since bUnit runs no JavaScript.</summary>
    private sealed class PlainCrypto : ICryptoService
    {
        /// <summary>
        /// Encrypting only Base64-encodes the UTF-8 text, so a stored invoiceHtml can be decoded
        /// with Convert.FromBase64String.
        /// </summary>
        public Task<CryptoResult> EncryptAsync(string text) => Task.FromResult(new CryptoResult { Value = Convert.ToBase64String(Encoding.UTF8.GetBytes(text)) });
        /// <summary>
        /// The inverse of EncryptAsync; it throws on input that is not Base64.
        /// </summary>
        public Task<string> DecryptAsync(string encrypted) => Task.FromResult(Encoding.UTF8.GetString(Convert.FromBase64String(encrypted)));
    }

    /// <summary>
    /// The caller owns the returned context and must dispose it.
    /// </summary>
    private static async Task<RenbeNorContext> SignedIn(Backend backend, string email)
    {
        var context = new RenbeNorContext(backend);
        context.Services.AddSingleton<IAuthorizationService, DefaultAuthorizationService>();
        context.Services.AddSingleton<IAuthorizationPolicyProvider, DefaultAuthorizationPolicyProvider>();
        // Scoped registration replaces the browser crypto service for the pages rendered from this
        // context.
        context.Services.AddScoped<ICryptoService, PlainCrypto>();
        await context.SignInAsync(email);
        return context;
    }

    /// <summary>
    /// Covers the last 60 days up to one minute past now, so an invoice saved moments earlier is
    /// still included.
    /// </summary>
    private static async Task<List<GetInvoiceModel>> Invoices(IInvoiceService invoices, int clientId) =>
        (await invoices.GetInvoice("0", null, clientId, DateTime.Today.AddDays(-60), DateTime.Now.AddMinutes(1), 0)).Model;

    [Fact]
    public async Task TheCreateFormSavesTheClientsBilledRowsAndTheViewReadsThemBack()
    {
        using var context = await SignedIn(backend, "admin@renbenor.local");
        var invoices = context.Services.GetRequiredService<IInvoiceService>();
        // The client's invoice count before the test, so the later check does not depend on
        // invoices left by other tests.
        int before = (await Invoices(invoices, 2)).Count;
        var page = context.Render<CascadingAuthenticationState>(p => p.AddChildContent<InvoicePage>());
        page.WaitForAssertion(() => Assert.Contains("Fabrikam Logistics", page.Find("#Invoices tbody").TextContent));

        page.FindAll("#CreateInvoiceModal select")[0].Change("2"); // Contoso Health: the clinic portal's billed months
        page.FindAll("#CreateInvoiceModal button").First(b => b.TextContent == "Create").Click();
        page.WaitForAssertion(() => Assert.Contains(page.FindAll("#CreateInvoiceModal .invoice_billingAddress"), p => p.TextContent == "Contoso Health")); // rows, then the client

        // The amount inputs are found again on every pass, because input events re-render the
        // rows. Every row is set to 400.
        for (int i = 0; i < page.FindAll("#CreateInvoiceModal tbody input.amount_width").Count; i++)
        {
            await page.FindAll("#CreateInvoiceModal tbody input.amount_width")[i].InputAsync(new ChangeEventArgs { Value = "400" });
        }

        // Sets GST to 10 percent, checked later as GSTValue 10.
        await page.Find("#CreateInvoiceModal #gstRate").InputAsync(new ChangeEventArgs { Value = "10" });
        page.FindAll("#CreateInvoiceModal button").First(b => b.TextContent == "Save").Click();

        // Exactly one more row for this client than before means the save succeeded once.
        page.WaitForAssertion(() => Assert.Equal(before + 1, page.FindAll("#Invoices tbody tr").Count(r => r.TextContent.Contains("Contoso Health"))));
        // The highest id is taken as the invoice just created.
        var created = (await Invoices(invoices, 2)).OrderByDescending(i => i.id).First();
        // invoiceHtml holds the page's JSON encrypted by PlainCrypto, so a Base64 decode followed
        // by a JSON parse recovers it.
        var body = JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((await invoices.GetInvoiceById(created.id, 0)).Model.invoiceHtml))).RootElement;
        Assert.Equal(10, body.GetProperty("GSTValue").GetDecimal());
        Assert.All(body.GetProperty("ProjectsDetails").EnumerateArray(), r => Assert.Equal(400, r.GetProperty("AmountInUsd").GetDouble()));

        // Opens the view of the row whose first cell reads "1".
        page.FindAll("#Invoices tbody tr").First(r => r.QuerySelector("td")!.TextContent == "1").QuerySelector("a")!.Click();
        int rows = body.GetProperty("ProjectsDetails").GetArrayLength();
        page.WaitForAssertion(() => Assert.Equal(rows, page.FindAll("#InvoiceViewModal input.project_control").Count(i => i.GetAttribute("value") == "Clinic Appointment Portal")));
        // For example, 3 rows give 3 × 400 = 1200 plus 10% GST, so 1320 must appear in the grand
        // total.
        Assert.Contains((rows * 440).ToString(), page.Find("#GrandtotalCol").TextContent); // 400 a row and 10% GST
        var projectIds = body.GetProperty("ProjectsDetails").EnumerateArray().Select(r => r.GetProperty("projectId").GetInt32()).Distinct();
        // The header lists each distinct project id once, space-separated after a "#".
        Assert.Equal("#" + string.Join(" ", projectIds), page.Find("#InvoiceViewModal .Project_id .projectId_content").TextContent);
    }

    [Fact]
    public async Task ProjectRowsSumTheBilledHoursOfEachModuleLeavingOfflineHoursOut()
    {
        using var context = await SignedIn(backend, "admin@renbenor.local");
        // Project details for client 2 over the last 60 days, the window the seeded statuses fall
        // in.
        var details = (await context.Services.GetRequiredService<IInvoiceService>().GetInvoiceProjectsDetails(2, DateTime.Today.AddDays(-60), DateTime.Now, 0)).Model;

        // Every seeded status on the clinic portal (the last 27 working days): Upwork hours with some 5.30s, offline ones left out.
        var hours = details.projectsDetails.GroupBy(r => r.module).ToDictionary(g => g.Key, g => g.Sum(r => r.hourBilled));
        // Compared as a whole dictionary, so an extra module or any offline hours counted into a
        // module would fail the test.
        Assert.Equal(new Dictionary<string, double> { ["Booking calendar"] = 154.5, ["Admin reports"] = 45 }, hours);
        Assert.Equal("RN-0001", details.invoiceIds);
    }

    [Fact]
    public async Task AnApprovedInvoiceIsLockedAndABdmNeitherApprovesNorMarksItPaid()
    {
        using var admin = await SignedIn(backend, "admin@renbenor.local");
        using var bdm = await SignedIn(backend, "bdm@renbenor.local");
        var byAdmin = admin.Services.GetRequiredService<IInvoiceService>();
        var byBdm = bdm.Services.GetRequiredService<IInvoiceService>();
        // Creates an invoice for client 4.
        await byAdmin.CreateInvoice(new CreateInvoiceModel { clientId = 4, invoiceHtml = "e30=", dueDate = DateTime.Today.AddDays(15) });
        // The highest id for client 4 is taken as the invoice just created.
        int id = (await Invoices(byAdmin, 4)).Max(i => i.id);

        // The BDM's attempts come first, while the invoice is still unlocked, so their refusal
        // comes from the role and not from a lock.
        var paidByBdm = await byBdm.UpdateInvoicePaymentStatus(new UpdateInvoicePaymentStatus { id = id, paymentStatus = "3" });
        var approvedByBdm = await byBdm.LockInvoice(new LockInvoiceModel { id = id, status = true });
        // After the admin approves, the delete and the mark-paid that follow must both be refused.
        var approved = await byAdmin.LockInvoice(new LockInvoiceModel { id = id, status = true });
        var deleted = await byAdmin.DeleteInvoiceById(id, 0);
        var paid = await byAdmin.UpdateInvoicePaymentStatus(new UpdateInvoicePaymentStatus { id = id, paymentStatus = "3" });

        Assert.Equal((false, false, true, false, false), (paidByBdm.Model, approvedByBdm.Model, approved.Model, deleted.Model, paid.Model));
        Assert.Equal("An approved invoice can't be deleted.", deleted.Message.Single());
        var stored = (await Invoices(byAdmin, 4)).Single(i => i.id == id);
        // Payment status stays "1" and the invoice stays locked, so neither refused call changed
        // anything.
        Assert.Equal(("1", true), (stored.paymentStatus, stored.status));
    }
}
