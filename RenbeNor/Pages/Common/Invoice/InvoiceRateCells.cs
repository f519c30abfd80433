using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using RenbeNor.Domain.Models.Invoice;

namespace RenbeNor.Pages.Common.Invoice
{
    /// <summary>
    /// The hourly-rate cells of the line items that the hand-built render tree (Invoice.Render.razor.cs) asks
    /// for, and the field behind FilterInvoiceStatus.
    /// </summary>
    public partial class Invoice
    {
        /// <summary>Backing field of FilterInvoiceStatus: null for "All", else approved or not.</summary>
        private bool? ccg;

        // Create form: Admin/PM/HOD edit the rate; BDM keep a hidden, disabled copy of the cell.
        private RenderFragment<AuthenticationState> HourlyRateCell(ProjectsDetail row, int index) =>
            RateCell(row, index, CreateInvoicefieldErrors, hidden: false, disabled: false);

        private RenderFragment<AuthenticationState> HiddenHourlyRateCell(ProjectsDetail row, int index) =>
            RateCell(row, index, CreateInvoicefieldErrors, hidden: true, disabled: true);

        // View form: the same cells, locked while the invoice is approved.
        private RenderFragment<AuthenticationState> ViewInvoiceHourlyRateCell(ProjectsDetail row, int index) =>
            RateCell(row, index, ViewInvoicefieldErrors, hidden: false, disabled: invoiceById.status);

        private RenderFragment<AuthenticationState> ViewInvoiceHiddenHourlyRateCell(ProjectsDetail row, int index) =>
            RateCell(row, index, ViewInvoicefieldErrors, hidden: true, disabled: true);

        /// <summary>
        /// One rate cell keyed by row index ("HourlyRate_{index}"); typing recomputes the row's
        /// amount through CalculateHourlyRateAmountToUsd.
        /// </summary>
        private RenderFragment<AuthenticationState> RateCell(ProjectsDetail row, int index, Dictionary<string, string> errors, bool hidden, bool disabled) => context => b =>
        {
            string key = $"HourlyRate_{index}";
            b.OpenElement(0, "td");
            b.OpenElement(1, "div");
            b.AddAttribute(2, "class", "hour_width");
            b.OpenElement(3, "input");
            b.AddAttribute(4, "disabled", disabled);
            b.AddAttribute(5, "type", hidden ? "hidden" : "text");
            b.AddAttribute(6, "class", "form-control " + (errors.ContainsKey(key) ? "is-invalid" : ""));
            b.AddAttribute(7, "id", "HourlyRate_" + index);
            b.AddAttribute(8, "placeholder", "Hourly rate");
            b.AddAttribute(9, "autocomplete", "off");
            b.AddAttribute(10, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateHourlyRateAmountToUsd(row, e.Value, index)));
            b.AddAttribute(11, "value", BindConverter.FormatValue(row.hourlyRate));
            b.AddAttribute(12, "onchange", EventCallback.Factory.CreateBinder(this, value => row.hourlyRate = value, row.hourlyRate));
            b.SetUpdatesAttributeName("value");
            b.CloseElement();
            if (errors.TryGetValue(key, out var error))
            {
                b.OpenElement(13, "div");
                b.AddAttribute(14, "class", "invalid-feedback");
                b.AddContent(15, error);
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        };
    }
}
