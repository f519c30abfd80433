/*
 * Provides a month-and-year picker. A read-only input shows the chosen month, and a popup offers
 * year arrows and twelve month cells. Two fields carry the state: selectedDate holds the confirmed
 * choice, and currentYear is the year being browsed, so the arrows never change the selection
 * until a month is clicked. Choosing a month sets day 1 of that month in the browsed year, closes
 * the popup and raises OnDateChanged. When focus leaves the wrapper, a delayed check through the
 * inline isElementFocusedInside script closes the popup unless focus is still inside it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace RenbeNor.Components.DatePicker
{
    public class MonthYearPicker : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "month-year-picker");
            // focusout bubbles, so leaving the input, the icon or any popup button all reach
            // HandleFocusOut.
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(2, "onfocusout", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, HandleFocusOut));
            __builder.OpenElement(3, "input");
            __builder.AddAttribute(4,"class", "form-control mb-3");
            // Read-only, so the value can only change through the popup.
            __builder.AddAttribute(5, "readonly");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(6, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(TogglePopup)));
            // MMM uses the current culture's abbreviated month name, not the labels in Months.
            __builder.AddAttribute(7,"value", (object?)selectedDate.ToString("MMM yyyy"));
            __builder.CloseElement();
            __builder.AddMarkupContent(8, "\r\n    ");
            __builder.OpenElement(9, "button");
            __builder.AddAttribute(10, "type", "button");
            __builder.AddAttribute(11, "class", "calendar-icon");
            __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(12, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(TogglePopup)));
            __builder.AddMarkupContent(13, "<i class=\"fas fa-calendar\"></i>");
            __builder.CloseElement();
            // The popup exists in the DOM only while showPopup is true, so popupRef points at a
            // live element only then.
            if (showPopup)
            {
                __builder.OpenElement(14, "div");
                __builder.AddAttribute(15, "class", "calendar-popup");
                // Captured so HandleFocusOut can give the popup element to the script.
                __builder.AddElementReferenceCapture(16, (Microsoft.AspNetCore.Components.ElementReference __value) => {
                    popupRef = __value;
                }
                );
                __builder.OpenElement(17, "div");
                __builder.AddAttribute(18, "class", "calendar-header");
                __builder.OpenElement(19, "button");
                __builder.AddAttribute(20, "type", "button");
                __builder.AddAttribute(21, "class", "btn");
                __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(PreviousYear)));
                __builder.AddContent(23, "<");
                __builder.CloseElement();
                __builder.AddMarkupContent(24, "\r\n                ");
                __builder.OpenElement(25, "span");
                // Shows the browsed year, which PreviousYear and NextYear change without touching
                // selectedDate.
                __builder.AddContent(26, currentYear);
                __builder.CloseElement();
                __builder.AddMarkupContent(27, "\r\n                ");
                __builder.OpenElement(28, "button");
                __builder.AddAttribute(29, "type", "button");
                __builder.AddAttribute(30, "class", "btn");
                __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(31, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new Action(NextYear)));
                __builder.AddContent(32, ">");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(33, "\r\n            ");
                __builder.OpenElement(34, "div");
                __builder.AddAttribute(35, "class", "calendar-body");
                // The month variable is declared inside the loop, so each cell's click lambda
                // captures its own label.
                string[] Months = this.Months;
                for (int index = 0; index < Months.Length; ++index)
                {
                    string month = Months[index];
                    __builder.OpenElement(36, "div");
                    // A cell is highlighted only when both its month and the browsed year match
                    // selectedDate, so browsing to another year removes the highlight.
                    __builder.AddAttribute(37, "class", $"month-cell {(IsSelectedMonth(month) ? "selected" : "")}");
                    __builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(38, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => SelectMonth(month)));
                    __builder.AddContent(39, month);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.AddMarkupContent(40, "\r\n");
            __builder.AddMarkupContent(41, "<script>\r\n    window.isElementFocusedInside = (popup) => {\r\n    if (!popup) return false;\r\n    return popup.contains(document.activeElement);\r\n    };\r\n</script>\r\n\r\n\r\n\r\n");
            __builder.AddMarkupContent(42, "<style>\r\n\t.month-year-picker {\r\n\t\tposition: relative;\r\n\t\tdisplay: inline-block;\r\n\t\twidth: 200px;\r\n\t}\r\n\r\n\t.calendar-icon {\r\n\t\tposition: absolute;\r\n\t\tright: 8px;\r\n\t\ttop: 7px;\r\n\t\tbackground: none;\r\n\t\tborder: none;\r\n\t\tcursor: pointer;\r\n\t}\r\n\r\n\t.calendar-popup {\r\n\t\tposition: absolute;\r\n\t\ttop: 30px;\r\n\t\tleft: -10;\r\n\t\tbackground-color: #fff;\r\n\t\tborder: 1px solid #ccc;\r\n\t\tborder-radius: 8px;\r\n\t\tbox-shadow: 0 4px 8px rgba(0, 0, 0, 0.1);\r\n\t\tz-index: 1000;\r\n\t\twidth: 220px;\r\n\t\tpadding: 10px;\r\n\t}\r\n\r\n\t.calendar-header {\r\n\t\tdisplay: flex;\r\n\t\tjustify-content: space-between;\r\n\t\talign-items: center;\r\n\t\tmargin-bottom: 10px;\r\n\t}\r\n\r\n\t.calendar-body {\r\n\t\tdisplay: grid;\r\n\t\tgrid-template-columns: repeat(3, 1fr);\r\n\t\tgap: 10px;\r\n\t}\r\n\r\n\t.month-cell {\r\n\t\ttext-align: center;\r\n\t\tpadding: 10px;\r\n\t\tborder-radius: 4px;\r\n\t\tcursor: pointer;\r\n\t\tbackground-color: #f9f9f9;\r\n\t\ttransition: background-color 0.2s;\r\n\t}\r\n\r\n\t\t.month-cell:hover {\r\n\t\t\tbackground-color: #e0e0e0;\r\n\t\t}\r\n\r\n\t\t.month-cell.selected {\r\n\t\t\tbackground-color: #6200ee;\r\n\t\t\tcolor: #fff;\r\n\t\t}\r\n\r\n</style>");
        }

        /// <summary>
        /// Receives day 1 of the chosen month at midnight.
        /// </summary>
        [Parameter]
        public EventCallback<DateTime> OnDateChanged { get; set; }
        /// <summary>
        /// The default DateTime.MinValue means "no value", and the picker then starts at the
        /// current date.
        /// </summary>
        [Parameter]
        public DateTime CurrentMonth { get; set; }
        /// <summary>
        /// Used only for the focus check in HandleFocusOut.
        /// </summary>
        [Inject]
        public IJSRuntime JS { get; set; }
        private bool showPopup = false;
        private DateTime selectedDate = DateTime.Now;
        private int currentYear = DateTime.Now.Year;
        /// <summary>
        /// A label's position gives the month number, so the labels must stay unique and in
        /// calendar order. For example, "Sept" at index 8 maps to month 9.
        /// </summary>
        private readonly string[] Months = new[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sept", "Oct", "Nov", "Dec" };

        // This method is called when the component is initialized
        protected override Task OnInitializedAsync()
        {
            // Initialize the selected date with the current month and year
            selectedDate = CurrentMonth == DateTime.MinValue ? DateTime.Now : CurrentMonth;
            // The popup opens on the selected year. This runs once, so only the CurrentMonth value
            // present at initialization seeds the selection.
            currentYear = selectedDate.Year;

            return base.OnInitializedAsync();
        }

        // Toggle the popup visibility
        private void TogglePopup() => showPopup = !showPopup;

        // Decrease the current year
        private void PreviousYear() => currentYear--;

        // Increase the current year
        private void NextYear() => currentYear++;

        /// <summary>
        /// With year Y being browsed, clicking "Feb" gives IndexOf 1 + 1 = 2, so selectedDate
        /// becomes day 1 of month 2 in year Y. Because this is an EventCallback handler, the
        /// component re-renders after it completes, and that hides the popup.
        /// </summary>
        private async Task SelectMonth(string month)
        {
            // Get the numeric month (1-12) by its index in the Months array
            int monthNumber = Array.IndexOf(Months, month) + 1;

            // Set selectedDate using overloaded constructor
            selectedDate = new DateTime(currentYear, monthNumber, 1);

            // Update the CurrentMonth property
            CurrentMonth = selectedDate;

            // Close the popup
            showPopup = false;

            // Trigger the event callback to notify the parent component
            await OnDateChanged.InvokeAsync(selectedDate);
        }

        // Check if the current month is the selected one
        private bool IsSelectedMonth(string month) =>
            selectedDate.Month == Array.IndexOf(Months, month) + 1 && selectedDate.Year == currentYear;

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
            }
        }

        /// <summary>
        /// Calls arriving from JavaScript are not Blazor event handlers, so StateHasChanged is
        /// needed for the hidden popup to be rendered away.
        /// </summary>
        [JSInvokable]
        public void ClosePopup()
        {
            showPopup = false;
            StateHasChanged();
        }


        private ElementReference popupRef;

        /// <summary>
        /// The 200 ms wait lets the browser move focus to its new target before
        /// document.activeElement is read. Clicking a year arrow inside the popup therefore keeps
        /// it open, while focus moving outside closes it. The re-render follows automatically when
        /// this handler's task finishes.
        /// </summary>
        private async Task HandleFocusOut(FocusEventArgs e)
        {
            // Delay to allow the focus event to propagate
            await Task.Delay(200);

            // Check if the focus is still inside the popup
            bool isFocusedInside = await JS.InvokeAsync<bool>(
                "isElementFocusedInside", popupRef);

            if (!isFocusedInside)
            {
                showPopup = false; // Close the popup
            }
        }

        public ValueTask DisposeAsync()
        {
            return ValueTask.CompletedTask;
        }
    }
}
