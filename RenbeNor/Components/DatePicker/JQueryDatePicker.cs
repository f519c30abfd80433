/*
 * Renders a text input and attaches a jQuery UI datepicker to it through inline script functions,
 * keyed by ElementId. After the first render, loaddatepicker binds the calendar. When a day is
 * picked, the script dispatches a synthetic input event, so calendar picks and typing both reach
 * UpdateSelectedDateFrom. That method parses the text and either passes the DateTime to
 * eventCallback or shows a warning toast. Dispose calls removeDatepicker with the same id, so
 * ElementId must be set and unique on the page for the jQuery selector to find the right element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Components.DatePicker
{
    public class JQueryDatePicker : ComponentBase, IDisposable
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<style>\r\n    .ui-state-default:hover {\r\n        border: none; /* Remove border change */\r\n        animation: none; /* Stop any blinking effect */\r\n    }\r\n\r\n    .ui-datepicker-calendar td:hover {\r\n        border: none; /* Remove border change */\r\n        animation: none; /* Stop any blinking effect */\r\n    }\r\n</style>\r\n");
            __builder.OpenElement(1, "input");
            // Today's date is recomputed in yyyy-MM-dd form on every render.
            __builder.AddAttribute(2, "max", (object?)DateTime.Now.ToString("yyyy-MM-dd"));
            // Fires on every keystroke and on the event the calendar dispatches. Each time, the
            // current text is passed to the parser.
            __builder.AddAttribute<Microsoft.AspNetCore.Components.ChangeEventArgs>(3, "oninput", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new Action<Microsoft.AspNetCore.Components.ChangeEventArgs>(e => UpdateSelectedDateFrom(e))));
            __builder.AddAttribute(4, "autocomplete", "off");
            __builder.AddAttribute(5,"type", "text");
            __builder.AddAttribute(6,"class", "form-control");
            __builder.AddAttribute(7,"id", (object?)ElementId);
            __builder.AddAttribute(8,"value", (object?)Microsoft.AspNetCore.Components.BindConverter.FormatValue(dateProvider));
            // The change binder writes the typed text back into dateProvider.
            // SetUpdatesAttributeName tells the renderer that this event keeps the value attribute
            // current.
            __builder.AddAttribute<Microsoft.AspNetCore.Components.ChangeEventArgs>(9, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder<string>(this, __value => dateProvider = __value, dateProvider));
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\r\n");
            // The calendar writes mm/dd/yy text, which the .NET side then parses as month/day/year
            // under the invariant culture before trying the current culture.
            __builder.AddMarkupContent(11, "<script>\r\n    function loaddatepicker(id) {\r\n        $(\"#\" + id).datepicker({\r\n            dateFormat: \"mm/dd/yy\",\r\n            changeMonth: true,\r\n            changeYear: true,\r\n            onSelect: function (dateText) {\r\n                var inputEvent = new Event('input', {\r\n                    bubbles: true\r\n                });\r\n                document.getElementById(id).dispatchEvent(inputEvent);\r\n            }\r\n        });\r\n\r\n        document.getElementById(id).addEventListener('input', inputEventListener);\r\n    }\r\n\r\n    function inputEventListener(event) {\r\n        // Event listener logic\r\n    }\r\n\r\n    function removeDatepicker(id) {\r\n        $(\"#\" + id).datepicker(\"destroy\");\r\n        document.getElementById(id).removeEventListener('input', inputEventListener);\r\n    }\r\n</script>");
        }

        [Inject]
        private ToastService ToastService { get; set; }
        [Parameter]
        public string dateProvider { get; set; }
        [Parameter]
        public EventCallback<DateTime> eventCallback { get; set; }
        [Parameter]
        public string ElementId { get; set; }

        protected override Task OnInitializedAsync()
        {
            return base.OnInitializedAsync();
        }
        //Inject JSRuntime
        [Inject] private IJSRuntime jsRuntime { get; set; } = null;

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // The input must exist in the DOM before jQuery can attach, and attaching only
                // once avoids stacking datepickers and listeners.
                InitializeDatePicker();
            }
        }


        private async void InitializeDatePicker()
        {

            await jsRuntime.InvokeVoidAsync(
                "loaddatepicker", ElementId);
        }

        public void Dispose()
        {
            // Detaches the calendar and the input listener from the element with this ElementId.
            RemoveDatePicker();
        }

        private async void RemoveDatePicker()
        {

            await jsRuntime.InvokeVoidAsync("removeDatepicker", ElementId);
        }

        /// <summary>
        /// Input whose value is not a string is ignored. For example, "3/5/2024" and "03/05/2024"
        /// both match M/d/yyyy and give the fifth of March. Text that fails both parses, including
        /// text that is still half typed, raises the warning toast.
        /// </summary>
        private void UpdateSelectedDateFrom(ChangeEventArgs e)
        {
            var dateString = e.Value as string;

            if (dateString != null)
            {
                if (DateTime.TryParseExact(dateString, "M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime result)
                    || DateTime.TryParse(dateString, out result))
                {
                    // The parent receives the parsed value. Date-only text yields midnight as the
                    // time.
                    eventCallback.InvokeAsync(result);
                }
                else
                {
                    ToastService.ShowToast("Invalid date format", ToastType.Warning);
                }
            }
        }

    }
}
