/*
 * Builds the whole lead-tracker page by hand through a RenderTreeBuilder: a filter bar, four
 * summary count panels, a sortable and paged lead table, several Bootstrap modals, and the add and
 * update lead forms. Every value shown comes from leadVM or from component fields such as
 * StartDate, currentPage or IsDisabled. Every user action goes through an EventCallback created
 * with this component as receiver, so the component re-renders after each handler finishes. Small
 * local helpers emit shapes that repeat, so each call site passes only its data and a base
 * sequence number. While IsLoading is true a loader replaces the page body, but the add and update
 * modals after that branch are emitted on every render.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RenbeNor.Layout.Manager;
using RenbeNor.Services.Employees.Interface;
using RenbeNor.Services.Leads.Interface;
using RenbeNor.Services.Shared.Interface;
using RenbeNor.Services.Technologies.Interface;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Enums.Countries;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Employees;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.UpworkProfile;
using RenbeNor.Services.Department.Interface;
using RenbeNor.Services.Projects.Interface;
using RenbeNor.Services.UpworkProfile.Interface;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using RenbeNor.Components.CKEditor;
using RenbeNor.Components.Autocomplete;

namespace RenbeNor.Pages.Manager.LeadTracker
{
    [Authorize(Policy = "IsAdminBDMTLHODPM")]
    [Route("/LeadsTracker")]
    [Layout(typeof(_managerLayout))]
    public partial class LeadsTracker : ComponentBase
    {
        /// <summary>
        /// Runs on every render. The integer passed to each builder call is a sequence number that
        /// the Blazor differ uses to match frames between renders. Each source position therefore
        /// keeps one fixed number, loops reuse the same number on every iteration, and the two
        /// sides of an if/else use separate ranges. A switch between branches is then treated as
        /// removal plus insertion rather than an in-place patch. Some gaps in the numbering are
        /// taken up by the offsets that the local helpers add to their base sequence.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returns a fragment for one summary list item: a label paragraph and a count
            // paragraph inside an li. The prefix is joined to both paragraph classes, so
            // "platform-" gives platform-lead-region and platform-Track-count, while an empty
            // prefix gives lead-region and Track-count. A RenderFragment runs in its own region,
            // so its sequence numbers start again at 0 without clashing with the caller's. The
            // count parameter is typed object, so any numeric count can be passed and rendered as
            // text.
            RenderFragment CountItem(string itemClass, string prefix, string label, object count) => fragment =>
            {
                fragment.OpenElement(0, "li");
                fragment.AddAttribute(1, "class", itemClass);
                fragment.OpenElement(2, "p");
                fragment.AddAttribute(3, "class", prefix + "lead-region");
                fragment.AddContent(4, label);
                fragment.CloseElement();
                fragment.OpenElement(5, "p");
                fragment.AddAttribute(6, "class", prefix + "Track-count");
                fragment.AddContent(7, count);
                fragment.CloseElement();
                fragment.CloseElement();
            };

            // Returns a clickable column header. A click calls SortByColumn with the char
            // argument. The separate string key is only compared with currentSortColumn to choose
            // the arrow icon, so the arrow tracks the active sort only while currentSortColumn
            // holds the same key that was passed here for this column.
            RenderFragment SortHeader(char column, string title, string sortKey) => fragment =>
            {
                fragment.OpenElement(0, "th");
                // Each SortHeader call captures its own column argument, so this header's handler
                // sorts by this header's column. Because the receiver is this component, it
                // re-renders after SortByColumn returns and the arrow icons are recomputed.
                fragment.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn(column)));
                fragment.AddAttribute(2, "scope", "col");
                fragment.AddContent(3, title + " ");
                fragment.OpenElement(4, "i");
                // Only the header whose key equals currentSortColumn shows a direction: fa-sort-up
                // when isAscending is true and fa-sort-down when it is false. Every other header
                // shows fa-sort-up. For example, with currentSortColumn "leadTitle" and
                // isAscending false, Lead Title shows fa-sort-down and Lead Date shows fa-sort-up.
                fragment.AddAttribute(5, "class", "fa " + (currentSortColumn == sortKey ? (isAscending ? "fa-sort-up" : "fa-sort-down") : "fa-sort-up"));
                fragment.AddAttribute(6, "aria-hidden", "true");
                fragment.CloseElement();
                fragment.CloseElement();
            };

            // Renders one stage column as an image inside a span. A stage of 1 shows tick.svg, 0
            // shows close.svg, and null or any other number shows blank.svg. For example, a row
            // with saleStage 1 and techStage null gets a tick under Sale and a blank image under
            // Tech.
            RenderFragment StageCell(string cellClass, string iconClass, int? stage) => fragment =>
            {
                fragment.OpenElement(0, "td");
                fragment.AddAttribute(1, "class", cellClass);
                fragment.OpenElement(2, "span");
                fragment.AddAttribute(3, "class", iconClass);
                if (stage == 1)
                {
                    // The three branches use sequence numbers 4, 5 and 6. When a row's stage value
                    // changes between renders, the differ therefore meets a frame with a different
                    // number and replaces the image instead of comparing it with the previous
                    // branch's markup.
                    fragment.AddMarkupContent(4, "<img src=\"../assets/images/media/tick.svg\">");
                }
                else if (stage == 0)
                {
                    fragment.AddMarkupContent(5, "<img src=\"../assets/images/media/close.svg\">");
                }
                else
                {
                    fragment.AddMarkupContent(6, "<img src=\"../assets/images/media/blank.svg\">");
                }
                fragment.CloseElement();
                fragment.CloseElement();
            };

            // Emits a ValidationMessage<T> for the field that the expression names and uses
            // sequence and sequence + 1, so the caller must leave the next number free. It shows
            // whatever messages the enclosing EditForm's EditContext holds for that field. For
            // that reason every call in this method sits inside an EditForm's ChildContent.
            void AddValidationMessage<T>(RenderTreeBuilder target, int sequence, Expression<Func<T>> field)
            {
                target.OpenComponent<ValidationMessage<T>>(sequence);
                target.AddComponentParameter(sequence + 1, "For", field);
                target.CloseComponent();
            }

            // Emits an InputSelect<T> wired as a two-way binding. Value supplies the current
            // choice, ValueChanged passes the parsed choice to setValue, and ValueExpression names
            // the field so the EditForm can track and validate it. It uses offsets sequence
            // through sequence + 6 of the target builder. The options arrive as a child fragment
            // with its own region, so the option sequence numbers that callers choose just above
            // that range cannot collide with it.
            void AddInputSelect<T>(RenderTreeBuilder target, int sequence, T value, Action<T> setValue, Expression<Func<T>> field, RenderFragment options, string? name = null)
            {
                target.OpenComponent<InputSelect<T>>(sequence);
                // A null name skips the parameter entirely, so offset 1 stays unused and the
                // select gets no name attribute. The two offer period selects are the only calls
                // that pass a name.
                if (name != null)
                {
                    target.AddComponentParameter(sequence + 1, "name", name);
                }
                target.AddComponentParameter(sequence + 2, "class", "form-control");
                target.AddComponentParameter(sequence + 3, "Value", value);
                // Because this component is the callback's receiver, the component re-renders once
                // a new value is stored. Parts of the form that depend on a value, such as the
                // Profile field that follows the chosen platform, update immediately.
                target.AddComponentParameter(sequence + 4, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
                target.AddComponentParameter(sequence + 5, "ValueExpression", field);
                target.AddComponentParameter(sequence + 6, "ChildContent", options);
                target.CloseComponent();
            }

            // Emits an Autocomplete<T, T> for multi-value selection, using offsets sequence
            // through sequence + 14. search receives the typed text, and values, setValues and
            // field form the same binding triple as AddInputSelect but over a list. text turns an
            // item into the label shown both in the result rows and for the selected entries.
            // Callers reserve a range of about twenty numbers before their next frame, for example
            // 1032 followed by 1053.
            void AddAutocomplete<T>(RenderTreeBuilder target, int sequence, Func<string, Task<IEnumerable<T>>> search, bool enabled, bool hasError, Func<string, Task<T>>? addItem, IList<T> values, Action<IList<T>> setValues, Expression<Func<IList<T>>> field, Func<T, string> text, RenderFragment<string> notFound)
            {
                target.OpenComponent<Autocomplete<T, T>>(sequence);
                target.AddComponentParameter(sequence + 1, "SearchMethod", search);
                target.AddComponentParameter(sequence + 2, "EnableDropDown", enabled);
                // ShowDropDownOnFocus is set to true, and MinimumLength is set to 1, so a search
                // starts after the first character typed. The help template wording states that
                // same one-character minimum.
                target.AddComponentParameter(sequence + 3, "ShowDropDownOnFocus", (bool?)true);
                target.AddComponentParameter(sequence + 4, "MinimumLength", 1);
                // hasError only switches the CSS class to invalid. The caller renders the matching
                // error paragraph separately, and both read the same flag, so the outline and the
                // message appear and disappear together.
                target.AddComponentParameter(sequence + 5, "class", hasError ? "invalid" : "");
                // When addItem is null the parameter is not passed, and the component uses its own
                // default. The Assigned To fields pass null, while the skill and domain fields
                // pass methods that create a new entry when a search returns nothing.
                if (addItem != null)
                {
                    target.AddComponentParameter(sequence + 6, "AddItemOnEmptyResultMethod", addItem);
                }
                // The placeholder is fixed inside the helper, so every autocomplete built here
                // shows the same first-name prompt, including the skill and domain fields.
                target.AddComponentParameter(sequence + 7, "placeholder", "Search by first name...");
                target.AddComponentParameter(sequence + 8, "Values", values);
                target.AddComponentParameter(sequence + 9, "ValuesChanged", EventCallback.Factory.Create<IList<T>>(this, setValues));
                target.AddComponentParameter(sequence + 10, "ValuesExpression", field);
                // ResultTemplate and SelectedTemplate both render the text projection of an entry.
                // An item therefore looks the same in the dropdown results and after it has been
                // chosen.
                target.AddComponentParameter(sequence + 11, "ResultTemplate", (RenderFragment<T>)(entry => fragment => fragment.AddContent(0, text(entry))));
                target.AddComponentParameter(sequence + 12, "HelpTemplate", (RenderFragment)(fragment => fragment.AddContent(0, "Please enter a minimum of 1 characters to perform a search.")));
                target.AddComponentParameter(sequence + 13, "NotFoundTemplate", notFound);
                target.AddComponentParameter(sequence + 14, "SelectedTemplate", (RenderFragment<T>)(entry => fragment => fragment.AddContent(0, text(entry))));
                target.CloseComponent();
            }

            // Not-found template for fields whose searches may add an entry. The fixed wording
            // goes in as raw markup, but the typed text goes through AddContent, which
            // HTML-encodes it. A search such as <b>x</b> is therefore shown literally rather than
            // parsed as markup. The skill and domain fields of both forms share this template.
            RenderFragment<string> addNewItem = text => fragment =>
            {
                fragment.AddMarkupContent(0, "Add \"");
                fragment.AddContent(1, text);
                fragment.AddMarkupContent(2, "\" as a new user <br>\r\nThe newly added skill will be selected after being added.");
            };

            // Not-found template for the member searches. It ignores the typed text and always
            // renders the same paragraph.
            RenderFragment<string> noMemberFound = text => fragment => fragment.AddMarkupContent(0, "<p>No member found</p>");

            // IsLoading swaps the filter bar, count panels, table and the smaller modals for one
            // full-page loader. The add and update lead modals after this if/else are still
            // emitted.
            if (IsLoading)
            {
                builder.AddMarkupContent(0, "<div id=\"global-load\"><img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\"></div>");
            }
            else
            {
                // A click on this outermost container calls HideStatusDropdown, so any click that
                // bubbles up to it reaches that handler. The status cells and the comment modal's
                // controls stop propagation of their own clicks so that they do not trigger it.
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "main-container container-fluid lead_tracker_layout");
                builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HideStatusDropdown));
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "row");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "col-xl-12");
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "card custom-card lead_tracker_filter");
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "card-body justify-content-between align-items-center d-flex flex-wrap");
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "filter-left d-flex gap-x-2 project_leftBox");

                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "selectbox");
                builder.AddMarkupContent(16, "<p class=\"fw-semibold\">Lead Date</p>");
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "input-group date-selectbox");
                builder.OpenElement(19, "input");
                // max is today's date written as a four-digit year, two-digit month and two-digit
                // day, which is the format a date input requires. The picker therefore offers no
                // future dates. DateTime.Now is read from the machine running this component.
                builder.AddAttribute(20, "max", DateTime.Now.ToString("yyyy-MM-dd"));
                // The input has two handlers. oninput calls StartDateChanged on every edit. The
                // onchange binder below parses the committed text with the same invariant
                // yyyy-MM-dd pattern and assigns StartDate, which becomes null when the field is
                // cleared.
                builder.AddAttribute(21, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, StartDateChanged));
                // This string value is rendered as an inline browser script, so a click anywhere
                // in the field opens the native calendar through showPicker, not only a click on
                // the calendar icon.
                builder.AddAttribute(22, "onclick", "this.showPicker()");
                builder.AddAttribute(23, "type", "date");
                builder.AddAttribute(24, "class", "form-control");
                // The value is formatted with the invariant culture and the same pattern the
                // binder parses. The round trip therefore stays stable, and the date input accepts
                // the text regardless of the user's culture.
                builder.AddAttribute(25, "value", BindConverter.FormatValue(StartDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                builder.AddAttribute(26, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime? value) => StartDate = value, StartDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                // Names value as the attribute that the preceding binder updates. When diffing,
                // the renderer then treats the browser-side value as current and does not
                // overwrite the user's edit.
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "selectbox");
                builder.AddMarkupContent(30, "<p class=\"fw-semibold\">To</p>");
                builder.OpenElement(31, "div");
                builder.AddAttribute(32, "class", "input-group date-selectbox");
                builder.OpenElement(33, "input");
                builder.AddAttribute(34, "max", DateTime.Now.ToString("yyyy-MM-dd"));
                // Mirrors the start-date input for EndDate, with EndDateChanged on input and the
                // same max so the upper bound is also today.
                builder.AddAttribute(35, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, EndDateChanged));
                builder.AddAttribute(36, "onclick", "this.showPicker()");
                builder.AddAttribute(37, "type", "date");
                builder.AddAttribute(38, "class", "form-control");
                builder.AddAttribute(39, "value", BindConverter.FormatValue(EndDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                builder.AddAttribute(40, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime? value) => EndDate = value, EndDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "selectbox status_width");
                builder.AddMarkupContent(44, "<p class=\"fw-semibold\">Status</p>");
                builder.OpenElement(45, "select");
                builder.AddAttribute(46, "class", "form-control");
                // The select's value is LeadStatusId. Blazor applies a select's value after its
                // options exist, so the matching option is shown as selected even though the
                // options are emitted below this line.
                builder.AddAttribute(47, "value", LeadStatusId);
                builder.AddAttribute(48, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeLeadStatus));
                // Status options are sorted by Value on every render. Unlike the sales person,
                // assignee, platform and department filters, this select has no placeholder or All
                // option.
                foreach (var status in leadVM.LeadStatusFilterList.OrderBy(x => x.Value))
                {
                    builder.OpenElement(49, "option");
                    builder.AddAttribute(50, "value", status.Value);
                    builder.AddContent(51, status.Text);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "class", "selectbox");
                builder.AddMarkupContent(55, "<p class=\"fw-semibold\">Sale Person</p>");
                builder.OpenElement(56, "select");
                builder.AddAttribute(57, "class", "form-control");
                builder.AddAttribute(58, "value", SalePersonId);
                builder.AddAttribute(59, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeSalePerson));
                builder.OpenElement(60, "option");
                // The placeholder option has a value attribute with no text. Choosing it sends an
                // empty string to OnChangeSalePerson instead of the label text that an option
                // without a value attribute would submit.
                builder.AddAttribute(61, "value");
                builder.AddContent(62, "Select a Sale Person");
                builder.CloseElement();
                // The same LeadSalesPersonList feeds this filter, the fallback rows of the sales
                // person panel and the sale person selects of both forms.
                foreach (var salesPerson in leadVM.LeadSalesPersonList)
                {
                    builder.OpenElement(63, "option");
                    builder.AddAttribute(64, "value", salesPerson.SalePersonId);
                    builder.AddContent(65, salesPerson.SalePersonName);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();

                // The Assigned To filter appears only for users who pass the IsAdminBDMPMHOD
                // policy. For other users the AuthorizeView renders nothing, and the
                // AuthenticationState passed in as context is not read.
                builder.OpenComponent<AuthorizeView>(67);
                builder.AddComponentParameter(68, "Policy", "IsAdminBDMPMHOD");
                builder.AddComponentParameter(69, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
                {
                    content.OpenElement(70, "div");
                    content.AddAttribute(71, "class", "selectbox");
                    content.AddMarkupContent(72, "<p class=\"fw-semibold\">Assigned To</p>");
                    content.OpenElement(73, "select");
                    content.AddAttribute(74, "class", "form-control");
                    content.AddAttribute(75, "value", TeamLeadId);
                    content.AddAttribute(76, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAssignee));
                    content.OpenElement(77, "option");
                    content.AddAttribute(78, "value");
                    content.AddContent(79, "Select an Assignee");
                    content.CloseElement();
                    // Assignee options come from AssignPersonDropdown. The empty-valued
                    // placeholder above works the same way as the one in the sales person filter.
                    foreach (var assignee in AssignPersonDropdown)
                    {
                        content.OpenElement(80, "option");
                        content.AddAttribute(81, "value", assignee.Value);
                        content.AddContent(82, assignee.Text);
                        content.CloseElement();
                    }
                    content.CloseElement();
                    content.CloseElement();
                }));
                builder.CloseComponent();

                builder.OpenElement(84, "div");
                builder.AddAttribute(85, "class", "selectbox");
                builder.AddMarkupContent(86, "<p class=\"fw-semibold\">Lead Platform</p>");
                builder.OpenElement(87, "select");
                builder.AddAttribute(88, "class", "form-control");
                builder.AddAttribute(89, "value", HiringPlatformId);
                builder.AddAttribute(90, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeHiringPlatform));
                builder.OpenElement(91, "option");
                // The All option submits "0" rather than an empty value, so OnChangeHiringPlatform
                // always receives a numeric string.
                builder.AddAttribute(92, "value", "0");
                builder.AddContent(93, "All");
                builder.CloseElement();
                foreach (var platform in leadVM.HiringStatusList)
                {
                    builder.OpenElement(94, "option");
                    builder.AddAttribute(95, "value", platform.Value);
                    builder.AddContent(96, platform.Text);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();

                // The department filter uses the same IsAdminBDMPMHOD policy as the assignee
                // filter, so both filters appear and disappear together.
                builder.OpenComponent<AuthorizeView>(98);
                builder.AddComponentParameter(99, "Policy", "IsAdminBDMPMHOD");
                builder.AddComponentParameter(100, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
                {
                    content.OpenElement(101, "div");
                    content.AddAttribute(102, "class", "selectbox");
                    content.AddMarkupContent(103, "<p class=\"fw-semibold\">Department</p>");
                    content.OpenElement(104, "select");
                    content.AddAttribute(105, "class", "form-control");
                    content.AddAttribute(106, "value", DepartmentId);
                    content.AddAttribute(107, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeDepartment));
                    content.OpenElement(108, "option");
                    content.AddAttribute(109, "value", "0");
                    content.AddContent(110, "All Departments");
                    content.CloseElement();
                    // The null and empty checks let this filter render with only All Departments
                    // while departments is null or has no entries. All Departments submits "0",
                    // like the platform filter.
                    if (departments != null && departments.Count > 0)
                    {
                        foreach (var department in departments)
                        {
                            content.OpenElement(111, "option");
                            content.AddAttribute(112, "value", department.Id);
                            content.AddContent(113, department.Name);
                            content.CloseElement();
                        }
                    }
                    content.CloseElement();
                    content.CloseElement();
                }));
                builder.CloseComponent();

                builder.OpenElement(115, "div");
                builder.AddAttribute(116, "class", "selectbox clear_link");
                builder.AddMarkupContent(117, "<p class=\"fw-semibold hidden\">Department</p>");
                builder.OpenElement(118, "a");
                builder.AddAttribute(119, "href", "javascript:void();");
                builder.AddAttribute(120, "class", "btn-link text-normal");
                // The href is a no-op script URL, so following the link does not navigate, and the
                // click is handled by ClearFilters.
                builder.AddAttribute(121, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearFilters));
                builder.AddContent(122, "Clear Filters");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(124, "div");
                builder.AddAttribute(125, "class", "filter-right d-flex gap-x-2 project_leftBox");
                builder.OpenElement(126, "div");
                builder.AddAttribute(127, "class", "btn-list");
                builder.OpenElement(128, "button");
                builder.AddAttribute(129, "type", "button");
                builder.AddAttribute(130, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportDataAsync));
                // A bool attribute value is rendered as presence when true and omitted when false.
                // The export button is therefore enabled exactly while IsLeadListEmpty is false.
                builder.AddAttribute(131, "disabled", IsLeadListEmpty);
                builder.AddAttribute(132, "class", "btn btn-primary btn-wave");
                builder.AddMarkupContent(133, "<i class=\"ri-file-excel-2-line me-1 align-middle\"></i>Export to Excel");
                builder.CloseElement();
                // This newline text frame sits between the two buttons and gives them the same
                // inline spacing that whitespace would give in markup.
                builder.AddMarkupContent(134, "\r\n");
                // Add Lead is shown only under IsAdminBDMPMHOD. One click runs AddLeadModal, and
                // the data-bs attributes let Bootstrap open #AddLeadModal from the same click.
                builder.OpenComponent<AuthorizeView>(135);
                builder.AddComponentParameter(136, "Policy", "IsAdminBDMPMHOD");
                builder.AddComponentParameter(137, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
                {
                    content.OpenElement(138, "button");
                    content.AddAttribute(139, "type", "button");
                    content.AddAttribute(140, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddLeadModal));
                    content.AddAttribute(141, "class", "btn btn-primary btn-wave");
                    content.AddAttribute(142, "data-bs-toggle", "modal");
                    content.AddAttribute(143, "data-bs-target", "#AddLeadModal");
                    content.AddAttribute(144, "aria-controls", "AddLeadModal");
                    content.AddMarkupContent(145, "<i class=\"ri-add-circle-line me-1 align-middle fs-16\"></i>Add Lead");
                    content.CloseElement();
                }));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(147, "div");
                builder.AddAttribute(148, "class", "row");
                builder.OpenElement(149, "div");
                builder.OpenElement(150, "div");
                builder.AddAttribute(151, "class", "counts_layout");

                builder.OpenElement(152, "div");
                // Four panels follow: lead counts by status, by platform, by sales person and by
                // tech lead. The first two always show a fixed set of rows. The last two list
                // people and fall back to zero rows when no counts are present.
                builder.AddAttribute(153, "class", "lead-count-summary counts_content");
                builder.AddMarkupContent(154, "<div class=\"count_header\">Lead By Status </div>");
                builder.OpenElement(155, "ul");
                // Each CountItem call takes a single sequence slot in this builder. The step of
                // seven between calls leaves the intervening numbers unused, because the fragment
                // numbers its own frames inside its region. Open uses the lead-open and count-open
                // classes, and every dead reason uses lead-dead and count-dead.
                builder.AddContent(156, CountItem("lead-open count-open", "", "Open: ", leadVM.LeadByStatus.openLeadsCount));
                builder.AddContent(163, CountItem("lead-dead count-dead", "", "Client not responded: ", leadVM.LeadByStatus.clientNotRespondCount));
                builder.AddContent(170, CountItem("lead-dead count-dead", "", "Test/Interview failed: ", leadVM.LeadByStatus.interviewFailedCount));
                builder.AddContent(177, CountItem("lead-dead count-dead", "", "Rate/Estimation not accepted: ", leadVM.LeadByStatus.rateOrEstimationCount));
                builder.AddContent(184, CountItem("lead-dead count-dead", "", "Failed to response on time: ", leadVM.LeadByStatus.failedToResponseOnTimeCount));
                builder.AddContent(191, CountItem("lead-dead count-dead", "", "Out of team domain: ", leadVM.LeadByStatus.outOffTeamDomainCount));
                builder.AddContent(198, CountItem("lead-dead count-dead", "", "Requirement not clear: ", leadVM.LeadByStatus.requirementNotClearCount));
                builder.AddContent(205, CountItem("lead-dead count-dead", "", "Other: ", leadVM.LeadByStatus.deadOther));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(212, "div");
                builder.AddAttribute(213, "class", "platform-count-summary counts_content");
                builder.AddMarkupContent(214, "<div class=\"count_header\">Lead By Platform </div>");
                builder.OpenElement(215, "ul");
                // The platform panel passes the platform- prefix, so its paragraphs get classes
                // separate from the status panel's, such as platform-lead-region. Only its first
                // item uses lead-open.
                builder.AddContent(216, CountItem("lead-open", "platform-", "Upwork Agency: ", leadVM.LeadByPlatform.upworkAgencyCount));
                builder.AddContent(223, CountItem("lead-dead", "platform-", "Upwork Freelancer: ", leadVM.LeadByPlatform.upworkFreelancerCount));
                builder.AddContent(230, CountItem("lead-dead", "platform-", "Direct: ", leadVM.LeadByPlatform.directCount));
                builder.AddContent(237, CountItem("lead-dead", "platform-", "LinkedIn: ", leadVM.LeadByPlatform.linkedInCount));
                builder.AddContent(244, CountItem("lead-dead", "platform-", "Company Website: ", leadVM.LeadByPlatform.companyWebsiteCount));
                builder.AddContent(251, CountItem("lead-dead", "platform-", "Other Platform: ", leadVM.LeadByPlatform.otherPlatformCount));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(258, "div");
                builder.AddAttribute(259, "class", "salesPersonLead-count-summary counts_content");
                builder.AddMarkupContent(260, "<div class=\"count_header\">Lead By Sales Person</div>");
                builder.OpenElement(261, "ul");
                // When there are no per-person counts, every sales person from LeadSalesPersonList
                // is still listed with zero leads and zero won, so the panel keeps its rows. For
                // example, two sales persons and an empty LeadBySalesPersons produce two lines of
                // the form "Name: 0 | 0".
                if (leadVM.LeadBySalesPersons.Count > 0)
                {
                    foreach (var salesPerson in leadVM.LeadBySalesPersons)
                    {
                        builder.OpenElement(262, "li");
                        builder.AddAttribute(263, "class", "lead-open");
                        builder.OpenElement(264, "p");
                        builder.AddAttribute(265, "class", "salesPersonLead-lead-region");
                        builder.AddContent(266, salesPerson.salesPersonName);
                        builder.AddContent(267, ": ");
                        builder.CloseElement();
                        builder.OpenElement(269, "p");
                        builder.AddAttribute(270, "class", "salesPersonLead-Track-count");
                        // Each line shows the total lead count, a separator, and then the won
                        // count in its own won_count span, so the two numbers can be styled
                        // separately.
                        builder.AddContent(271, salesPerson.leadCount);
                        builder.AddContent(272, " ");
                        builder.AddMarkupContent(273, "<span> | </span>");
                        builder.OpenElement(274, "span");
                        builder.AddAttribute(275, "class", "won_count");
                        builder.AddContent(276, salesPerson.wonCount);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                else
                {
                    foreach (var salesPerson in leadVM.LeadSalesPersonList)
                    {
                        builder.OpenElement(277, "li");
                        builder.AddAttribute(278, "class", "lead-open");
                        builder.OpenElement(279, "p");
                        builder.AddAttribute(280, "class", "salesPersonLead-lead-region");
                        builder.AddContent(281, salesPerson.SalePersonName);
                        builder.AddContent(282, ": ");
                        builder.CloseElement();
                        // The fallback row is written as one static markup string with literal
                        // zeros, so it matches the shape of a counted row without building the
                        // spans frame by frame.
                        builder.AddMarkupContent(284, "<p class=\"salesPersonLead-Track-count\">0 <span> | </span><span class=\"won_count\">0</span></p>");
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(286, "div");
                builder.AddAttribute(287, "class", "AssignedPersonLead-count-summary counts_content twoList flex_one");
                builder.AddMarkupContent(288, "<div class=\"count_header\">Lead by Tech leads</div>");
                builder.OpenElement(289, "ul");
                // The null check covers a count result that has no tech-lead list. In that case,
                // or when the list is empty, every team leader in TeamLeadersByDepId is listed
                // with zeros, the same way the sales person panel falls back.
                if (leadVM.LeadDataGetCount.leadByTechLeads != null && leadVM.LeadDataGetCount.leadByTechLeads.Count > 0)
                {
                    foreach (var techLead in leadVM.LeadDataGetCount.leadByTechLeads)
                    {
                        builder.OpenElement(290, "li");
                        builder.AddAttribute(291, "class", "lead-open");
                        builder.OpenElement(292, "p");
                        builder.AddAttribute(293, "class", "AssignedPersonLead-lead-region");
                        builder.AddContent(294, techLead.assignedPersonName);
                        builder.AddContent(295, ": ");
                        builder.CloseElement();
                        builder.OpenElement(297, "p");
                        builder.AddAttribute(298, "class", "AssignedPersonLead-Track-count");
                        builder.AddContent(299, techLead.leadCount);
                        // Here the separator span has the pipe class and spaces around it, which
                        // differs from the sales person panel's plain span. The two panels can
                        // therefore style their separators independently.
                        builder.AddMarkupContent(301, " <span class=\"pipe\"> | </span> ");
                        builder.OpenElement(302, "span");
                        builder.AddAttribute(303, "class", "won_count");
                        builder.AddContent(304, techLead.wonCount);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                else
                {
                    foreach (var teamLeader in leadVM.TeamLeadersByDepId)
                    {
                        builder.OpenElement(305, "li");
                        builder.AddAttribute(306, "class", "lead-open");
                        builder.OpenElement(307, "p");
                        builder.AddAttribute(308, "class", "AssignedPersonLead-lead-region");
                        builder.AddContent(309, teamLeader.Text);
                        builder.AddContent(310, ": ");
                        builder.CloseElement();
                        builder.AddMarkupContent(312, "<p class=\"AssignedPersonLead-Track-count\">0 <span class=\"pipe\"> | </span> <span class=\"won_count\">0</span></p>");
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(314, "div");
                builder.AddAttribute(315, "class", "row");
                builder.OpenElement(316, "div");
                builder.AddAttribute(317, "class", "col-xl-12");
                builder.OpenElement(318, "div");
                builder.AddAttribute(319, "class", "card custom-card");
                builder.OpenElement(320, "div");
                builder.AddAttribute(321, "class", "card-header justify-content-between");
                builder.OpenElement(322, "div");
                builder.AddAttribute(323, "class", "filter-left d-flex gap-x-2 project_leftBox");
                builder.OpenElement(324, "div");
                builder.AddAttribute(325, "class", "selectbox");
                builder.AddMarkupContent(326, "<p class=\"fw-semibold\">Show</p>");
                builder.OpenElement(327, "select");
                builder.AddAttribute(328, "name", "showEntries");
                builder.AddAttribute(329, "class", "form-control w70");
                // The select has no bound value. The markup marks 50 as selected once, and
                // ChangeShowEntries receives the chosen option's value as text. Because these
                // option frames never change between renders, the differ leaves the element alone
                // and the browser keeps the user's choice.
                builder.AddAttribute(330, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangeShowEntries));
                builder.AddMarkupContent(331, "<option value=\"10\">10</option>");
                builder.AddMarkupContent(335, "<option value=\"25\">25</option>");
                builder.AddMarkupContent(339, "<option selected value=\"50\">50</option>");
                builder.AddMarkupContent(344, "<option value=\"100\">100</option>");
                builder.CloseElement();
                builder.AddMarkupContent(347, " entries");
                builder.CloseElement();
                builder.CloseElement();
                // The notice appears only when the page size is 50 and no start date is set.
                // Choosing another page size or a start date removes it on the next render.
                if (pageSize == 50 && !StartDate.HasValue)
                {
                    builder.AddMarkupContent(348, "<div class=\"filter_center showing_leads_message\"><div class>Showing top 50 leads having activities.</div></div>");
                }
                builder.OpenElement(349, "div");
                builder.AddAttribute(350, "class", "filter-right d-flex gap-x-2 project_leftBox");
                builder.OpenElement(351, "div");
                builder.AddAttribute(352, "class", "search_box");
                builder.AddMarkupContent(353, "<i class=\"ri-search-line\"></i>");
                // The search box is an InputText with an extra oninput attribute that is passed
                // through to its input element, so OnSearch runs on every keystroke. The
                // ValueChanged binding updates searchText separately through InputText's own
                // change handling.
                builder.OpenComponent<InputText>(354);
                builder.AddComponentParameter(355, "class", "form-control");
                builder.AddComponentParameter(356, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearch));
                builder.AddComponentParameter(357, "placeholder", "Search Here");
                builder.AddComponentParameter(358, "Value", searchText);
                builder.AddComponentParameter(359, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => searchText = value));
                builder.AddComponentParameter(360, "ValueExpression", (Expression<Func<string>>)(() => searchText));
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(362, "div");
                builder.AddAttribute(363, "class", "card-body");
                builder.OpenElement(364, "div");
                builder.AddAttribute(365, "class", "table-responsive theme_table theme_table_sm");
                builder.OpenElement(366, "table");
                builder.AddAttribute(367, "class", "Lead_table table table-hover border table-bordered  mb-0");
                builder.OpenElement(368, "thead");
                builder.OpenElement(369, "tr");
                builder.AddAttribute(370, "class", "total_row");
                // The total row starts with a Total header and eight empty headers. The sale,
                // tech, interview and final stage totals follow, then the won count in a badge,
                // and finally two empty headers.
                builder.AddMarkupContent(371, "<th>Total</th><th></th><th></th><th></th><th></th><th></th><th></th><th></th>");
                builder.OpenElement(372, "th");
                builder.AddContent(373, leadVM.TotalLeadCount.salesStageCount);
                builder.CloseElement();
                builder.OpenElement(375, "th");
                builder.OpenElement(376, "span");
                builder.AddAttribute(377, "class", "btn-sm-badge btn-warning-light");
                // The tech stage total and the won count are wrapped in badge spans with warning
                // and success colour classes. The other totals are plain text.
                builder.AddContent(378, leadVM.TotalLeadCount.techStageCount);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(380, "th");
                builder.AddContent(381, leadVM.TotalLeadCount.interviewStageCount);
                builder.CloseElement();
                builder.OpenElement(383, "th");
                builder.AddContent(384, leadVM.TotalLeadCount.finalStageCount);
                builder.CloseElement();
                builder.OpenElement(386, "th");
                builder.OpenElement(387, "span");
                builder.AddAttribute(388, "class", "btn-sm-badge btn-success-light");
                builder.AddContent(389, leadVM.TotalLeadCount.wonStatusCount);
                builder.AddContent(390, "  Won");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(391, "<th></th><th></th>");
                builder.CloseElement();

                builder.OpenElement(393, "tr");
                // Each SortHeader call takes one sequence slot. First Offer, Status, Skills and
                // Actions are emitted as plain headers and cannot be sorted.
                builder.AddContent(394, SortHeader('g', "Lead Date", "createdDate"));
                builder.AddContent(402, SortHeader('k', "Lead Title", "leadTitle"));
                builder.AddContent(410, SortHeader('j', "Client Name", "clientName"));
                builder.AddContent(418, SortHeader('h', "Platform", "leadPlatform"));
                builder.AddContent(426, SortHeader('i', "Profile Name", "profileName"));
                builder.AddContent(434, SortHeader('b', "Sale Person", "salesPersonName"));
                builder.AddContent(442, SortHeader('c', "Assigned To", "assignedToNames"));
                builder.AddMarkupContent(450, "<th scope=\"col\">First Offer</th>");
                builder.AddContent(451, SortHeader('e', "Sale", "saleStage"));
                builder.AddContent(459, SortHeader('f', "Tech", "techStage"));
                builder.AddContent(467, SortHeader('l', "Call", "callStage"));
                builder.AddContent(475, SortHeader('m', "Final", "finalStage"));
                builder.AddMarkupContent(483, "<th scope=\"col\">Status</th>");
                builder.AddMarkupContent(484, "<th scope=\"col\">Skills</th>");
                builder.AddMarkupContent(485, "<th scope=\"col\" class=\"remove_icon actions_width\">Actions</th>");
                builder.CloseElement();
                builder.CloseElement();

                // isLoading is a different member from IsLoading above. It replaces only the table
                // body with a spinner, so the filters and counts stay visible while rows reload.
                // colspan 15 spans all fifteen header columns.
                if (isLoading)
                {
                    builder.AddMarkupContent(486, "<tbody><tr><td colspan=\"15\"><div class=\"d-flex justify-content-center\"><div class=\"spinner-border\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div></div></td></tr></tbody>");
                }
                else if (leadVM.LeadDataGet != null && leadVM.LeadDataGet.leadMainGridModel.Any())
                {
                    foreach (var item in leadVM.LeadDataGet.leadMainGridModel)
                    {
                        // The route id is the decimal text of the lead id, encoded as UTF-32 bytes
                        // and then as Base64. For leadId 7, the text "7" becomes the bytes 37 00
                        // 00 00 (hex), and those bytes become "NwAAAA==". Getting the number back
                        // requires Base64 decoding followed by UTF-32 decoding.
                        string encodedLeadId = Convert.ToBase64String(Encoding.UTF32.GetBytes(item.leadId.ToString()));
                        // Each lead gets its own tbody, and the same sequence numbers repeat on
                        // every iteration. Without keys, the differ matches rows by their position
                        // in the list.
                        builder.OpenElement(487, "tbody");
                        builder.OpenElement(488, "tr");
                        builder.OpenElement(489, "td");
                        builder.AddAttribute(490, "class", "col-createdDate");
                        // ToShortDateString uses the current culture, so the date's format follows
                        // the culture of the thread that renders the page.
                        builder.AddContent(491, item.createdDate.ToShortDateString());
                        builder.CloseElement();
                        builder.OpenElement(493, "td");
                        builder.AddAttribute(494, "class", "col-leadTitle");
                        builder.OpenElement(495, "a");
                        // The title is escaped for the path, so a title containing '/' or '?'
                        // stays within its own route segment.
                        builder.AddAttribute(496, "href", "/LeadsTracker/LeadComments/" + encodedLeadId + "/" + Uri.EscapeDataString(item.leadTitle ?? ""));
                        builder.AddAttribute(497, "class", "btn-link text-normal");
                        // The link text is the id, a dash and then the title, for example
                        // "42-Website redesign". A null title leaves nothing after the dash.
                        builder.AddContent(498, item.leadId);
                        builder.AddContent(499, "-");
                        builder.AddContent(500, item.leadTitle);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.OpenElement(502, "td");
                        builder.AddAttribute(503, "class", "col_clientName");
                        builder.AddContent(504, item.clientName);
                        builder.CloseElement();
                        builder.OpenElement(506, "td");
                        builder.AddAttribute(507, "class", "col_LeadPlatform");
                        builder.AddContent(508, GetleadPlatform(item.leadPlatform));
                        builder.CloseElement();
                        builder.OpenElement(510, "td");
                        builder.AddAttribute(511, "class", "col_ProfileName");
                        builder.AddContent(512, item.profileName);
                        builder.CloseElement();
                        builder.OpenElement(514, "td");
                        builder.AddAttribute(515, "class", "col_salePerson");
                        builder.AddContent(516, item.salesPersonName);
                        builder.CloseElement();
                        builder.OpenElement(518, "td");
                        builder.AddAttribute(519, "class", "col_assignedTo");
                        builder.AddContent(520, item.assignedToNames);
                        builder.CloseElement();
                        builder.OpenElement(522, "td");
                        builder.AddAttribute(523, "class", "col_firstOfferValue");
                        builder.OpenElement(524, "span");
                        // The first offer value is also placed in the title attribute, which the
                        // tooltip attributes use, so hovering the cell shows the whole value.
                        builder.AddAttribute(525, "title", item.firstOfferValue);
                        builder.AddAttribute(526, "data-bs-toggle", "tooltip");
                        builder.AddAttribute(527, "class", "First-offer-value");
                        builder.AddAttribute(528, "data-bs-placement", "top");
                        builder.AddAttribute(529, "style", "cursor: pointer;");
                        builder.AddContent(530, item.firstOfferValue);
                        builder.CloseElement();
                        builder.CloseElement();
                        // The Sale and Tech cells use the "icon tick" class and the interview and
                        // final cells use "icon". The interview column reads item.callStage.
                        builder.AddContent(532, StageCell("col_saleStage", "icon tick", item.saleStage));
                        builder.AddContent(540, StageCell("col_techStage", "icon tick", item.techStage));
                        builder.AddContent(548, StageCell("col_interviewStage", "icon", item.callStage));
                        builder.AddContent(556, StageCell("col_finalStage", "icon", item.finalStage));

                        // Users who pass IsAdminBDMPMHOD get an editable status cell. Users who
                        // pass IsTeamLead get a read-only badge built from the same
                        // GetLeadStatusColor and GetLeadStatus calls. Each policy is checked by
                        // its own AuthorizeView.
                        builder.OpenComponent<AuthorizeView>(564);
                        builder.AddComponentParameter(565, "Policy", "IsAdminBDMPMHOD");
                        builder.AddComponentParameter(566, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
                        {
                            content.OpenElement(567, "td");
                            content.AddAttribute(568, "class", "col_leadStatus");
                            content.OpenElement(569, "div");
                            content.AddAttribute(570, "class", "status_container");
                            content.AddAttribute(571, "style", "min-width: 70px;");
                            // Stopping click propagation here keeps a click in the status cell
                            // from also reaching the container's HideStatusDropdown handler.
                            // Without it, the same click that calls ShowStatusDropdown would run
                            // that handler as well.
                            content.AddEventStopPropagationAttribute(572, "onclick", true);
                            content.OpenElement(573, "span");
                            content.AddAttribute(574, "class", "btn-sm-badge " + GetLeadStatusColor(item));
                            // The badge and the select toggle through inline display styles driven
                            // by item.IsStatusDropdownOpen. When it is false the badge shows, and
                            // when it is true the select shows. Both elements stay in the DOM at
                            // all times.
                            content.AddAttribute(575, "style", "display: " + (!item.IsStatusDropdownOpen ? "block" : "none") + ";");
                            content.AddAttribute(576, "data-toggle", "tooltip");
                            content.AddAttribute(577, "data-placement", "bottom");
                            content.AddAttribute(578, "title", GetLeadStatus(item));
                            // A foreach loop gives each iteration a fresh item variable, so every
                            // row's lambda captures its own lead. The badge's handler therefore
                            // opens the editor for this row only.
                            content.AddAttribute(579, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowStatusDropdown(item)));
                            content.AddContent(580, GetLeadStatus(item));
                            content.AddMarkupContent(582, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"14\" height=\"14\" viewBox=\"0 0 24 24\"><path d=\"M12,15.5a1.993,1.993,0,0,1-1.414-.585L5.293,9.621,6.707,8.207,12,13.5l5.293-5.293,1.414,1.414-5.293,5.293A1.993,1.993,0,0,1,12,15.5Z\"></path></svg>");
                            content.CloseElement();
                            content.OpenElement(584, "select");
                            content.AddAttribute(585, "class", "status-dropdown form-control");
                            content.AddAttribute(586, "value", item.leadStatus);
                            // A change in the select goes to OpenCommentModal with the raw event
                            // and the row. The new status arrives as the event's value and is not
                            // written to item.leadStatus by any binding here.
                            content.AddAttribute(587, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs args) => OpenCommentModal(args, item)));
                            content.AddAttribute(588, "style", "display: " + (item.IsStatusDropdownOpen ? "block" : "none") + ";");
                            // Options come from leadVM.LeadStatusList in list order, while the
                            // filter bar sorts its own status list by Value. The select's value is
                            // the row's current leadStatus.
                            foreach (var status in leadVM.LeadStatusList)
                            {
                                content.OpenElement(589, "option");
                                content.AddAttribute(590, "value", status.Value);
                                content.AddContent(591, status.Text);
                                content.CloseElement();
                            }
                            content.CloseElement();
                            content.CloseElement();
                            content.CloseElement();
                        }));
                        builder.CloseComponent();

                        builder.OpenComponent<AuthorizeView>(593);
                        builder.AddComponentParameter(594, "Policy", "IsTeamLead");
                        builder.AddComponentParameter(595, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
                        {
                            content.OpenElement(596, "td");
                            content.AddAttribute(597, "class", "col_leadStatus");
                            content.OpenElement(598, "div");
                            content.AddAttribute(599, "class", "status_container");
                            content.AddAttribute(600, "style", "min-width: 70px;");
                            // The read-only cell keeps the same container markup and propagation
                            // stop as the editable one, but its badge has no click handler, so
                            // team leads cannot open the status editor.
                            content.AddEventStopPropagationAttribute(601, "onclick", true);
                            content.OpenElement(602, "span");
                            content.AddAttribute(603, "class", "btn-sm-badge " + GetLeadStatusColor(item));
                            content.AddAttribute(604, "style", "display: " + (!item.IsStatusDropdownOpen ? "block" : "none") + ";");
                            content.AddAttribute(605, "data-toggle", "tooltip");
                            content.AddAttribute(606, "data-placement", "bottom");
                            content.AddAttribute(607, "title", GetLeadStatus(item));
                            content.AddContent(608, GetLeadStatus(item));
                            content.CloseElement();
                            content.CloseElement();
                            content.CloseElement();
                        }));
                        builder.CloseComponent();

                        builder.OpenElement(610, "td");
                        builder.AddAttribute(611, "class", "col_finalComment");
                        builder.OpenElement(612, "a");
                        builder.AddAttribute(613, "href", "#");
                        builder.AddAttribute(614, "data-bs-target", "#SkillsetModal");
                        // The Skill Set link calls ShowSkillSets with the row. On the same click,
                        // Bootstrap opens #SkillsetModal through the data-bs attributes.
                        builder.AddAttribute(615, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowSkillSets(item)));
                        builder.AddAttribute(616, "data-bs-toggle", "modal");
                        builder.AddAttribute(617, "aria-controls", "SkillsetModal");
                        builder.AddContent(618, "Skill Set");
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.OpenElement(620, "td");
                        builder.AddAttribute(621, "class", "col_action");
                        builder.OpenElement(622, "div");
                        builder.AddAttribute(623, "class", "leadTableBtn");
                        builder.AddMarkupContent(624, "<a href=\"javascript:void();\" target=\"_blank\"><svg xmlns=\"http://www.w3.org/2000/svg\" id=\"Layer_1\" data-name=\"Layer 1\" viewBox=\"0 0 24 24\" width=\"15\" height=\"15\" style=\"fill: #845adf;\"><path d=\"M19,13.5v5c0,3.033-2.467,5.5-5.5,5.5H5.5c-3.033,0-5.5-2.467-5.5-5.5V10.5c0-3.033,2.467-5.5,5.5-5.5h5c.829,0,1.5,.671,1.5,1.5s-.671,1.5-1.5,1.5H5.5c-1.378,0-2.5,1.122-2.5,2.5v8c0,1.378,1.122,2.5,2.5,2.5H13.5c1.378,0,2.5-1.122,2.5-2.5v-5c0-.829,.671-1.5,1.5-1.5s1.5,.671,1.5,1.5ZM20.5,0h-5c-.829,0-1.5,.671-1.5,1.5s.671,1.5,1.5,1.5h3.379L8.439,13.439c-.586,.585-.586,1.536,0,2.121,.293,.293,.677,.439,1.061,.439s.768-.146,1.061-.439L21,5.121v3.379c0,.829,.671,1.5,1.5,1.5s1.5-.671,1.5-1.5V3.5c0-1.93-1.57-3.5-3.5-3.5Z\"></path></svg></a>\r\n");
                        // The edit link appears only under IsAdminBDMPMHOD. Its click calls
                        // OpenEditModal with the row, and on the same click Bootstrap opens
                        // #UpdateLeadModal.
                        builder.OpenComponent<AuthorizeView>(625);
                        builder.AddComponentParameter(626, "Policy", "IsAdminBDMPMHOD");
                        builder.AddComponentParameter(627, "ChildContent", (RenderFragment<AuthenticationState>)(context => content =>
                        {
                            content.OpenElement(628, "a");
                            content.AddAttribute(629, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenEditModal(item)));
                            content.AddAttribute(630, "class", "edit-anchor");
                            content.AddAttribute(631, "data-bs-target", "#UpdateLeadModal");
                            content.AddAttribute(632, "data-bs-toggle", "modal");
                            content.AddAttribute(633, "aria-controls", "UpdateLeadModal");
                            content.AddMarkupContent(634, "<i class=\"ri-edit-line\"></i>");
                            content.CloseElement();
                            content.AddMarkupContent(635, "\r\n");
                            // The AuthorizeViews are nested, so the admin delete link requires
                            // both the outer IsAdminBDMPMHOD policy and IsAdmin.
                            content.OpenComponent<AuthorizeView>(636);
                            content.AddComponentParameter(637, "Policy", "IsAdmin");
                            content.AddComponentParameter(638, "ChildContent", (RenderFragment<AuthenticationState>)(adminContext => adminContent =>
                            {
                                adminContent.OpenElement(639, "a");
                                adminContent.AddAttribute(640, "class", "delete-anchor");
                                // Admins get a delete link on every row, but the confirmation
                                // differs. A row with canDeleteLead true opens DeleteModal, and
                                // any other row opens DeleteAdminModal, whose text warns that the
                                // lead contains comments.
                                adminContent.AddAttribute(641, "data-bs-target", "#" + (item.canDeleteLead ? "DeleteModal" : "DeleteAdminModal"));
                                adminContent.AddAttribute(642, "data-bs-toggle", "modal");
                                adminContent.AddAttribute(643, "aria-controls", "DeleteModal");
                                // DeleteLead runs with the row's id when the link is clicked. The
                                // Yes button of either confirmation modal later calls
                                // DeleteSelectedLead, which takes no argument of its own.
                                adminContent.AddAttribute(644, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteLead(item.leadId)));
                                adminContent.AddMarkupContent(645, "<i class=\"ri-delete-bin-line\"></i>");
                                adminContent.CloseElement();
                            }));
                            content.CloseComponent();
                            content.AddMarkupContent(646, "\r\n");
                            // This view is also nested inside IsAdminBDMPMHOD, so both policies
                            // must pass. For these users a delete link appears only when
                            // canDeleteLead is true, and it always targets DeleteModal.
                            content.OpenComponent<AuthorizeView>(647);
                            content.AddComponentParameter(648, "Policy", "IsBDMTLHODPMHREmployee");
                            content.AddComponentParameter(649, "ChildContent", (RenderFragment<AuthenticationState>)(staffContext => staffContent =>
                            {
                                if (item.canDeleteLead)
                                {
                                    staffContent.OpenElement(650, "a");
                                    staffContent.AddAttribute(651, "class", "delete-anchor");
                                    staffContent.AddAttribute(652, "data-bs-target", "#DeleteModal");
                                    staffContent.AddAttribute(653, "data-bs-toggle", "modal");
                                    staffContent.AddAttribute(654, "aria-controls", "DeleteModal");
                                    staffContent.AddAttribute(655, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteLead(item.leadId)));
                                    staffContent.AddMarkupContent(656, "<i class=\"ri-delete-bin-line\"></i>");
                                    staffContent.CloseElement();
                                }
                            }));
                            content.CloseComponent();
                        }));
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                else
                {
                    // colspan 15 spans the full width of the fifteen-column header, as the loading
                    // spinner row does.
                    builder.AddMarkupContent(657, "<tr><td colspan=\"15\"><div class=\"no-data-found\">\r\n                                                No records found<i class=\"bi bi-exclamation-triangle ms-2 fw-semibold\"></i></div></td></tr>");
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The footer with page controls appears only when the grid has rows. Otherwise a
                // static footer reads Showing 0 to 0 of 0 Entries.
                if (leadVM.LeadDataGet.leadMainGridModel != null && leadVM.LeadDataGet.leadMainGridModel.Any())
                {
                    builder.OpenElement(658, "div");
                    builder.AddAttribute(659, "class", "card-footer");
                    builder.OpenElement(660, "div");
                    builder.AddAttribute(661, "class", "pagination_layout");
                    builder.OpenElement(662, "div");
                    builder.AddContent(663, "Showing ");
                    // GetStartIndex and GetEndIndex supply the range shown on the current page,
                    // and totalRecords supplies the full count.
                    builder.AddContent(664, GetStartIndex());
                    builder.AddContent(665, " to ");
                    builder.AddContent(666, GetEndIndex());
                    builder.AddContent(667, " of ");
                    builder.AddContent(668, totalRecords);
                    builder.AddMarkupContent(669, " Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
                    builder.CloseElement();
                    builder.AddMarkupContent(670, "<div class=\"d-flex flex-wrap justify-content-between dataTable_filterBox\"></div>");
                    builder.OpenElement(671, "div");
                    builder.AddAttribute(672, "class", "pagination_pages");
                    builder.OpenElement(673, "nav");
                    builder.OpenElement(674, "ul");
                    builder.AddAttribute(675, "class", "pagination mb-0");
                    builder.OpenElement(676, "li");
                    // Prev is disabled both in appearance, through the li's disabled class, and in
                    // behaviour, through the button's disabled attribute, whenever IsFirstPage
                    // returns true.
                    builder.AddAttribute(677, "class", "page-item " + (IsFirstPage() ? "disabled" : ""));
                    builder.OpenElement(678, "button");
                    builder.AddAttribute(679, "class", "page-link");
                    builder.AddAttribute(680, "disabled", IsFirstPage());
                    builder.AddAttribute(681, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
                    builder.AddContent(682, "Prev");
                    builder.CloseElement();
                    builder.CloseElement();
                    // With five pages or fewer, every page gets a plain button. With more, the
                    // first five pages keep buttons and a drop-up lists every page. For example,
                    // totalPages 12 and currentPage 8 give buttons 1 to 5 with none marked active,
                    // plus a toggle labelled 8 whose menu lists 1 to 12 with 8 marked active.
                    if (totalPages <= 5)
                    {
                        for (int page = 1; page <= totalPages; page++)
                        {
                            // Copying page into pageNumber is required. A for loop shares one
                            // variable across all iterations, so a lambda that captured page would
                            // read its value after the loop ends, and every button would call
                            // GotoPage(totalPages + 1).
                            int pageNumber = page;
                            builder.OpenElement(683, "li");
                            builder.AddAttribute(684, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
                            builder.OpenElement(685, "button");
                            builder.AddAttribute(686, "class", "page-link");
                            builder.AddAttribute(687, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                            builder.AddContent(688, pageNumber);
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                    }
                    else
                    {
                        // In this branch totalPages is above five, so the Min always gives five.
                        // The two branches use separate sequence ranges, so a page count that
                        // crosses the threshold rebuilds the list instead of patching it.
                        for (int page = 1; page <= Math.Min(totalPages, 5); page++)
                        {
                            int pageNumber = page;
                            builder.OpenElement(689, "li");
                            builder.AddAttribute(690, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
                            builder.OpenElement(691, "button");
                            builder.AddAttribute(692, "class", "page-link");
                            builder.AddAttribute(693, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                            builder.AddContent(694, pageNumber);
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        builder.OpenElement(695, "li");
                        builder.AddAttribute(696, "class", "btn-group dropup");
                        builder.OpenElement(697, "button");
                        builder.AddAttribute(698, "type", "button");
                        builder.AddAttribute(699, "class", "page-link dropdown-toggle");
                        builder.AddAttribute(700, "data-bs-toggle", "dropdown");
                        builder.AddAttribute(701, "aria-expanded", "false");
                        // The drop-up toggle shows the current page number. That page can be
                        // beyond five and so have no plain button of its own.
                        builder.AddContent(702, currentPage);
                        builder.CloseElement();
                        builder.OpenElement(704, "ul");
                        builder.AddAttribute(705, "class", "dropdown-menu scrollable-dropdown");
                        builder.AddAttribute(706, "style", "max-height: 150px; overflow-y: auto;");
                        for (int page = 1; page <= totalPages; page++)
                        {
                            int pageNumber = page;
                            builder.OpenElement(707, "li");
                            builder.OpenElement(708, "button");
                            builder.AddAttribute(709, "class", "dropdown-item " + (currentPage == pageNumber ? "active" : ""));
                            builder.AddAttribute(710, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                            builder.AddContent(711, pageNumber);
                            // The current page also gets visually hidden "(current)" text, so
                            // screen readers can announce which menu entry is active.
                            if (currentPage == pageNumber)
                            {
                                builder.AddMarkupContent(712, "<span class=\"visually-hidden\">(current)</span>");
                            }
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.OpenElement(713, "li");
                    // Next mirrors Prev and uses IsLastPage for both the li class and the button's
                    // disabled attribute.
                    builder.AddAttribute(714, "class", "page-item " + (IsLastPage() ? "disabled" : ""));
                    builder.OpenElement(715, "button");
                    builder.AddAttribute(716, "class", "page-link");
                    builder.AddAttribute(717, "disabled", IsLastPage());
                    builder.AddAttribute(718, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextPage));
                    builder.AddContent(719, "Next");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(720, "<div class=\"card-footer\"><div class=\"d-flex align-items-center\"><div>\r\n                                    Showing 0 to 0 of 0 Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i></div></div></div>");
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // The skill set modal shows SkillSets in a disabled textarea. Its text changes
                // when a row's Skill Set link runs ShowSkillSets, and both close buttons rely on
                // Bootstrap's data-bs-dismiss with no Blazor handler.
                builder.OpenElement(722, "div");
                builder.AddAttribute(723, "class", "modal fade");
                builder.AddAttribute(724, "id", "SkillsetModal");
                builder.OpenElement(725, "div");
                builder.AddAttribute(726, "class", "modal-dialog modal-dialog-centered text-center");
                builder.AddAttribute(727, "role", "document");
                builder.OpenElement(728, "div");
                builder.AddAttribute(729, "class", "modal-content tx-size-sm");
                builder.AddMarkupContent(730, "<div class=\"modal-header\"><h5 class=\"mb-0\">Technology Set</h5>\r\n<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button></div>");
                builder.OpenElement(731, "div");
                builder.AddAttribute(732, "class", "modal-body text-center p-4 pb-5");
                builder.OpenElement(733, "div");
                builder.AddAttribute(734, "class");
                builder.OpenElement(735, "div");
                builder.AddAttribute(736, "class", "form-group mb-0");
                builder.OpenElement(737, "textarea");
                builder.AddAttribute(738, "disabled");
                builder.AddAttribute(739, "class", "form-control h100");
                builder.AddAttribute(740, "value", BindConverter.FormatValue(SkillSets));
                builder.AddAttribute(741, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => SkillSets = value, SkillSets));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(743, "<div class=\"modal-footer text-right\"><button aria-label=\"Close\" data-bs-dismiss=\"modal\" class=\"btn btn-danger\">Close</button></div>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // This comment modal is nested inside the page container, and its heading text is
                // fixed. The textarea and both buttons stop click propagation, so clicks inside
                // the modal never reach the container's HideStatusDropdown handler.
                builder.OpenElement(745, "div");
                builder.AddAttribute(746, "class", "modal fade");
                builder.AddAttribute(747, "id", "addcommentModal");
                builder.OpenElement(748, "div");
                builder.AddAttribute(749, "class", "modal-dialog modal-dialog-centered text-center");
                builder.AddAttribute(750, "role", "document");
                builder.OpenElement(751, "div");
                builder.AddAttribute(752, "class", "modal-content tx-size-sm");
                builder.AddMarkupContent(753, "<div class=\"modal-header\"><h5 class=\"mb-0\">Lead Status: Dead: Test/Interview failed.</h5>\r\n<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button></div>");
                builder.OpenElement(754, "div");
                builder.AddAttribute(755, "class", "modal-body text-center p-4 pb-5");
                builder.OpenElement(756, "div");
                builder.AddAttribute(757, "class");
                builder.OpenElement(758, "div");
                builder.AddAttribute(759, "class", "form-group mb-0");
                builder.AddMarkupContent(760, "<p style=\"margin-right: 280px;\">Please add last comment:</p>");
                builder.OpenElement(761, "textarea");
                builder.AddEventStopPropagationAttribute(762, "onclick", true);
                builder.AddAttribute(763, "class", "form-control h100");
                builder.AddAttribute(764, "placeholder", "Enter your comment here...");
                builder.AddAttribute(765, "value", BindConverter.FormatValue(Comment));
                // Comment is bound on change, so the typed text is stored when the textarea loses
                // focus. A click on Save follows that blur, so SaveComment sees the latest text.
                builder.AddAttribute(766, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => Comment = value, Comment));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(768, "div");
                builder.AddAttribute(769, "class", "modal-footer text-right");
                builder.OpenElement(770, "button");
                builder.AddAttribute(771, "type", "button");
                builder.AddEventStopPropagationAttribute(772, "onclick", true);
                // The Save button carries both a propagation stop and a SaveComment handler on the
                // same event name. The handler still runs, and only the bubbling to the container
                // is blocked.
                builder.AddAttribute(773, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveComment));
                builder.AddAttribute(774, "class", "btn btn-info");
                builder.AddContent(775, "Save");
                builder.CloseElement();
                builder.AddMarkupContent(776, "\r\n");
                builder.OpenElement(777, "button");
                builder.AddAttribute(778, "aria-label", "Close");
                builder.AddEventStopPropagationAttribute(779, "onclick", true);
                builder.AddAttribute(780, "data-bs-dismiss", "modal");
                builder.AddAttribute(781, "class", "btn btn-danger");
                builder.AddContent(782, "Close");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(784, "div");
                builder.AddAttribute(785, "class", "modal fade");
                builder.AddAttribute(786, "id", "DeleteModal");
                builder.OpenElement(787, "div");
                builder.AddAttribute(788, "class", "modal-dialog modal-dialog-centered text-center");
                builder.AddAttribute(789, "role", "document");
                builder.OpenElement(790, "div");
                builder.AddAttribute(791, "class", "modal-content tx-size-sm");
                builder.OpenElement(792, "div");
                builder.AddAttribute(793, "class", "modal-body text-center p-4 pb-5");
                builder.AddMarkupContent(794, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button>\r\n<i class=\"icon icon-close fs-70 text-danger lh-1 my-5 d-inline-block\"></i>\r\n");
                builder.AddMarkupContent(795, "<h4 class=\"text-danger\">Are you sure you want to delete?</h4>\r\n");
                builder.AddMarkupContent(796, "<p class=\"mg-b-20 mg-x-20\">Do you Really want to delete this lead?</p>\r\n");
                builder.OpenElement(797, "button");
                // Yes calls DeleteSelectedLead and, through data-bs-dismiss, closes the modal on
                // the same click.
                builder.AddAttribute(798, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedLead));
                builder.AddAttribute(799, "aria-label", "Close");
                builder.AddAttribute(800, "class", "btn btn-danger pd-x-25");
                builder.AddAttribute(801, "data-bs-dismiss", "modal");
                builder.AddContent(802, "Yes");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                // A second confirmation modal with the same Yes handler, whose wording warns that
                // the lead contains comments. Only the admin delete link for rows with
                // canDeleteLead false targets it.
                builder.OpenElement(804, "div");
                builder.AddAttribute(805, "class", "modal fade");
                builder.AddAttribute(806, "id", "DeleteAdminModal");
                builder.OpenElement(807, "div");
                builder.AddAttribute(808, "class", "modal-dialog modal-dialog-centered text-center");
                builder.AddAttribute(809, "role", "document");
                builder.OpenElement(810, "div");
                builder.AddAttribute(811, "class", "modal-content tx-size-sm");
                builder.OpenElement(812, "div");
                builder.AddAttribute(813, "class", "modal-body text-center p-4 pb-5");
                builder.AddMarkupContent(814, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button>\r\n<i class=\"icon icon-close fs-70 text-danger lh-1 my-5 d-inline-block\"></i>\r\n");
                builder.AddMarkupContent(815, "<h4 class=\"text-danger\">Are you sure you want to delete?</h4>\r\n");
                builder.AddMarkupContent(816, "<p class=\"mg-b-20 mg-x-20\">Are you sure you want to delete this lead? It contains comments.</p>\r\n");
                builder.OpenElement(817, "button");
                builder.AddAttribute(818, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteSelectedLead));
                builder.AddAttribute(819, "aria-label", "Close");
                builder.AddAttribute(820, "class", "btn btn-danger pd-x-25");
                builder.AddAttribute(821, "data-bs-dismiss", "modal");
                builder.AddContent(822, "Yes");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // The add lead modal sits outside the IsLoading branch, so it is present in the DOM on
            // every render. A static backdrop keeps clicks outside the dialog from closing it, so
            // it closes only through its own controls or through code.
            builder.OpenElement(823, "div");
            builder.AddAttribute(824, "class", "modal fade add_lead_modal");
            builder.AddAttribute(825, "id", "AddLeadModal");
            builder.AddAttribute(826, "data-bs-backdrop", "static");
            // After each render, the captured element is stored in addLeadCanvasRef. This gives
            // the component a handle to this modal element.
            builder.AddElementReferenceCapture(827, value => addLeadCanvasRef = value);
            builder.OpenElement(828, "div");
            builder.AddAttribute(829, "class", "modal-dialog modal-dialog-centered text-center");
            builder.AddAttribute(830, "role", "document");
            builder.OpenElement(831, "div");
            builder.AddAttribute(832, "class", "modal-content tx-size-sm");
            builder.OpenElement(833, "div");
            builder.AddAttribute(834, "class", "modal-header");
            builder.AddMarkupContent(835, "<h5 class=\"mb-0\">Add New Lead</h5>\r\n");
            builder.OpenElement(836, "button");
            builder.AddAttribute(837, "aria-label", "Close");
            // The header close button runs ResetModal as well as dismissing the modal, the same as
            // the footer Close button, so both ways of closing go through the same reset.
            builder.AddAttribute(838, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetModal));
            builder.AddAttribute(839, "class", "btn-close position-absolute");
            builder.AddAttribute(840, "data-bs-dismiss", "modal");
            builder.AddMarkupContent(841, "<span aria-hidden=\"true\">&times;</span>");
            builder.CloseElement();
            builder.CloseElement();
            // The EditForm validates leadVM.LeadModel when it is submitted. A valid submit calls
            // AddNewLead and an invalid one calls HandleInvalidAddLead, which the update form
            // shares.
            builder.OpenComponent<EditForm>(843);
            builder.AddComponentParameter(844, "Model", leadVM.LeadModel);
            builder.AddComponentParameter(845, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInvalidAddLead));
            builder.AddComponentParameter(846, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddNewLead));
            builder.AddComponentParameter(847, "class", "status-repeat-box row m-0");
            // The ChildContent fragment receives the form's EditContext. Every control inside
            // binds to leadVM.LeadModel, except the domain and member autocompletes and the offer
            // period select, which bind to component fields.
            builder.AddComponentParameter(848, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                // DataAnnotationsValidator attaches attribute-based validation to the EditContext.
                // Without it, the ValidationMessage components would have no messages to show, and
                // OnValidSubmit would fire whatever the annotations say.
                form.OpenComponent<DataAnnotationsValidator>(849);
                form.CloseComponent();
                form.OpenElement(851, "div");
                form.AddAttribute(852, "class", "modal-body text-center p-4 pb-5");
                form.OpenElement(853, "div");
                form.AddAttribute(854, "class", "status-repeat-box row m-0");
                form.AddMarkupContent(855, "<h5>General Information</h5>");
                form.OpenElement(856, "div");
                form.AddAttribute(857, "class", "form_flexBox_box");

                form.OpenElement(858, "div");
                form.AddAttribute(859, "class", "input-box");
                form.OpenElement(860, "div");
                form.AddAttribute(861, "class", "form-group");
                form.AddMarkupContent(862, "<label>Lead Title</label>");
                form.OpenComponent<InputText>(863);
                form.AddComponentParameter(864, "class", "form-control");
                form.AddComponentParameter(865, "placeholder", "");
                form.AddComponentParameter(866, "Value", leadVM.LeadModel.LeadTitle);
                form.AddComponentParameter(867, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.LeadModel.LeadTitle = value));
                form.AddComponentParameter(868, "ValueExpression", (Expression<Func<string>>)(() => leadVM.LeadModel.LeadTitle));
                form.CloseComponent();
                // Each field's ValidationMessage follows its control in the same form-group and
                // takes the next two sequence numbers, here 870 and 871.
                AddValidationMessage(form, 870, () => leadVM.LeadModel.LeadTitle);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(873, "div");
                form.AddAttribute(874, "class", "input-box");
                form.OpenElement(875, "div");
                form.AddAttribute(876, "class", "form-group");
                form.AddMarkupContent(877, "<label>Link</label>");
                form.OpenComponent<InputText>(878);
                form.AddComponentParameter(879, "class", "form-control");
                form.AddComponentParameter(880, "placeholder", "");
                form.AddComponentParameter(881, "Value", leadVM.LeadModel.LeadLink);
                form.AddComponentParameter(882, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.LeadModel.LeadLink = value));
                form.AddComponentParameter(883, "ValueExpression", (Expression<Func<string>>)(() => leadVM.LeadModel.LeadLink));
                form.CloseComponent();
                AddValidationMessage(form, 885, () => leadVM.LeadModel.LeadLink);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(888, "div");
                form.AddAttribute(889, "class", "input-box client_name");
                form.OpenElement(890, "div");
                form.AddAttribute(891, "class", "form-group");
                form.AddMarkupContent(892, "<label>Client Name</label>");
                form.OpenComponent<InputText>(893);
                form.AddComponentParameter(894, "class", "form-control");
                form.AddComponentParameter(895, "placeholder", "");
                form.AddComponentParameter(896, "Value", leadVM.LeadModel.ClientName);
                form.AddComponentParameter(897, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.LeadModel.ClientName = value));
                form.AddComponentParameter(898, "ValueExpression", (Expression<Func<string>>)(() => leadVM.LeadModel.ClientName));
                form.CloseComponent();
                AddValidationMessage(form, 900, () => leadVM.LeadModel.ClientName);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(903, "div");
                form.AddAttribute(904, "class", "input-box client_Company_name");
                form.OpenElement(905, "div");
                form.AddAttribute(906, "class", "form-group");
                form.AddMarkupContent(907, "<label>\r\nClient Company Name <i class=\"ri-information-2-fill tooltip\"></i></label>");
                form.OpenComponent<InputText>(908);
                form.AddComponentParameter(909, "class", "form-control");
                form.AddComponentParameter(910, "placeholder", "");
                form.AddComponentParameter(911, "Value", leadVM.LeadModel.ClientCompanyName);
                form.AddComponentParameter(912, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.LeadModel.ClientCompanyName = value));
                form.AddComponentParameter(913, "ValueExpression", (Expression<Func<string>>)(() => leadVM.LeadModel.ClientCompanyName));
                form.CloseComponent();
                AddValidationMessage(form, 915, () => leadVM.LeadModel.ClientCompanyName);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(918, "div");
                form.AddAttribute(919, "class", "input-box Sale_person");
                form.OpenElement(920, "div");
                form.AddAttribute(921, "class", "form-group");
                form.AddMarkupContent(922, "<label>Sale Person</label>");
                // The sale person select is emitted only when the list has entries. With an empty
                // list the label stays, but no control and no validation message are rendered.
                if (leadVM.LeadSalesPersonList.Any())
                {
                    AddInputSelect(form, 923, leadVM.LeadModel.SalesPersonId, value => leadVM.LeadModel.SalesPersonId = value, () => leadVM.LeadModel.SalesPersonId, options =>
                    {
                        // The placeholder option has an empty value, so choosing it gives
                        // InputSelect an empty string to parse into SalesPersonId.
                        options.AddMarkupContent(929, "<option value>Select the Sales Person</option>");
                        foreach (var salesPerson in leadVM.LeadSalesPersonList)
                        {
                            options.OpenElement(930, "option");
                            options.AddAttribute(931, "value", salesPerson.SalePersonId);
                            options.AddContent(932, salesPerson.SalePersonName);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 934, () => leadVM.LeadModel.SalesPersonId);
                }
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(937, "div");
                form.AddAttribute(938, "class", "input-box lead_platform");
                form.OpenElement(939, "div");
                form.AddAttribute(940, "class", "form-group");
                form.AddMarkupContent(941, "<label>Lead Platform</label>");
                AddInputSelect(form, 942, leadVM.LeadModel.HiringPlatform, value => leadVM.LeadModel.HiringPlatform = value, () => leadVM.LeadModel.HiringPlatform, options =>
                {
                    // The platform placeholder submits "0", so until a platform is picked the
                    // bound HiringPlatform holds the value parsed from "0".
                    options.AddMarkupContent(948, "<option value=\"0\">Choose Hiring Platform</option>");
                    foreach (var platform in leadVM.HiringStatusList)
                    {
                        options.OpenElement(949, "option");
                        options.AddAttribute(950, "value", platform.Value);
                        options.AddContent(951, platform.Text);
                        options.CloseElement();
                    }
                });
                AddValidationMessage(form, 953, () => leadVM.LeadModel.HiringPlatform);
                form.CloseElement();
                form.CloseElement();

                // The Profile field exists only while HiringPlatform is 1 or 2. Because
                // ValueChanged re-renders the component, choosing a platform adds or removes this
                // block at once. A ProfileId picked earlier stays on the model after the block
                // disappears.
                if (leadVM.LeadModel.HiringPlatform == 1 || leadVM.LeadModel.HiringPlatform == 2)
                {
                    form.OpenElement(955, "div");
                    form.AddAttribute(956, "class", "input-box profile_width");
                    form.OpenElement(957, "div");
                    form.AddAttribute(958, "class", "form-group");
                    form.AddMarkupContent(959, "<label>Profile</label>");
                    AddInputSelect(form, 960, leadVM.LeadModel.ProfileId, value => leadVM.LeadModel.ProfileId = value, () => leadVM.LeadModel.ProfileId, options =>
                    {
                        options.AddMarkupContent(966, "<option value=\"0\">Choose Profile</option>");
                        foreach (var profile in leadVM.ProfileList)
                        {
                            options.OpenElement(967, "option");
                            options.AddAttribute(968, "value", profile.id);
                            options.AddContent(969, profile.name);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 971, () => leadVM.LeadModel.ProfileId);
                    form.CloseElement();
                    form.CloseElement();
                }

                form.OpenElement(973, "div");
                form.AddAttribute(974, "class", "input-box first_offer");
                form.OpenElement(975, "div");
                form.AddAttribute(976, "class", "form-group");
                form.AddMarkupContent(977, "<label>First Offer Value</label>");
                form.OpenElement(978, "div");
                form.AddAttribute(979, "class");
                form.OpenElement(980, "div");
                form.AddAttribute(981, "class", "offer_select");
                form.AddMarkupContent(982, "<p>$</p>");
                form.OpenElement(983, "div");
                form.AddAttribute(984, "class", "offer_value");
                // The amount is a native number input bound through CreateBinder. Because the
                // binder's parameter is a string, FirstOfferValue receives the input's text as
                // typed.
                form.OpenElement(985, "input");
                form.AddAttribute(986, "type", "number");
                form.AddAttribute(987, "class", "form-control");
                form.AddAttribute(988, "id", "amountInput");
                form.AddAttribute(989, "min", "0");
                form.AddAttribute(990, "placeholder", "First Offer Value");
                form.AddAttribute(991, "value", BindConverter.FormatValue(leadVM.LeadModel.FirstOfferValue, CultureInfo.InvariantCulture));
                form.AddAttribute(992, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => leadVM.LeadModel.FirstOfferValue = value, leadVM.LeadModel.FirstOfferValue, CultureInfo.InvariantCulture));
                form.SetUpdatesAttributeName("value");
                form.CloseElement();
                // The offer period is bound to the component field OfferPeriodTag, not to
                // LeadModel. The update form binds the same field, so a choice made in one modal
                // shows in the other. Options display TagId, submit Value, and are sorted by
                // Value.
                AddInputSelect(form, 994, OfferPeriodTag, value => OfferPeriodTag = value, () => OfferPeriodTag, options =>
                {
                    foreach (var period in leadVM.OfferPeriodTags.OrderBy(x => x.Value))
                    {
                        options.OpenElement(1001, "option");
                        options.AddAttribute(1002, "value", period.Value);
                        options.AddContent(1003, period.TagId);
                        options.CloseElement();
                    }
                }, "offerPeriod");
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                // The FirstOfferValue message is emitted after the amount and period row closes,
                // so it appears below both controls.
                AddValidationMessage(form, 1005, () => leadVM.LeadModel.FirstOfferValue);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1008, "div");
                form.AddAttribute(1009, "class", "input-box Country_width");
                form.OpenElement(1010, "div");
                form.AddAttribute(1011, "class", "form-group");
                form.AddMarkupContent(1012, "<label>Country</label>");
                AddInputSelect(form, 1013, leadVM.LeadModel.Country, value => leadVM.LeadModel.Country = value, () => leadVM.LeadModel.Country, options =>
                {
                    options.AddMarkupContent(1019, "<option value=\"0\">Choose Country</option>");
                    // Every member of the Country enum becomes an option whose value and label are
                    // both the member rendered as text. A "0" placeholder comes before them.
                    foreach (var country in Enum.GetValues(typeof(Country)))
                    {
                        options.OpenElement(1020, "option");
                        options.AddAttribute(1021, "value", country);
                        options.AddContent(1022, country);
                        options.CloseElement();
                    }
                });
                AddValidationMessage(form, 1024, () => leadVM.LeadModel.Country);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1027, "div");
                form.AddAttribute(1028, "class", "input-box skills_row");
                form.OpenElement(1029, "div");
                form.AddAttribute(1030, "class", "form-group");
                form.AddMarkupContent(1031, "<label>Skills Set</label>");
                // Skills are searched with GetSelectedTech, and SkillAddedMethod creates a skill
                // when a search finds none. The chosen list is stored in LeadModel.SelectedSkills.
                // IsErrorClass drives both the invalid outline and the message below, and the
                // update form reads the same flag.
                AddAutocomplete<SelectList>(form, 1032, GetSelectedTech, true, IsErrorClass, SkillAddedMethod, leadVM.LeadModel.SelectedSkills, value => leadVM.LeadModel.SelectedSkills = value, () => leadVM.LeadModel.SelectedSkills, skill => skill.Name, addNewItem);
                if (IsErrorClass)
                {
                    // This message shows only while IsErrorClass is true. It comes from that flag,
                    // not from the form's data annotations.
                    form.AddMarkupContent(1053, "<p class=\"text-danger validation-message\">Atleast 3 Skill set is required</p>");
                }
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1055, "div");
                form.AddAttribute(1056, "class", "input-box skills_row");
                form.OpenElement(1057, "div");
                form.AddAttribute(1058, "class", "form-group");
                form.AddMarkupContent(1059, "<label>Application Domains</label>");
                // Domains are searched with GetSelectedDomain, and DomainAddedMethod adds a domain
                // when none matches. The choices are kept in the component field _selectedDomain
                // and labelled by domainType. IsErrorClassDomain controls the outline and the
                // message together.
                AddAutocomplete<ProjectApplicationDomain>(form, 1060, GetSelectedDomain, true, IsErrorClassDomain, DomainAddedMethod, _selectedDomain, value => _selectedDomain = value, () => _selectedDomain, domain => domain.domainType, addNewItem);
                if (IsErrorClassDomain)
                {
                    form.AddMarkupContent(1081, "<p class=\"text-danger validation-message\">Domain Name is required</p>");
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1083, "div");
                form.AddAttribute(1084, "class");
                form.OpenElement(1085, "div");
                form.AddAttribute(1086, "class", "form-group mb-0");
                form.AddMarkupContent(1087, "<label>Description</label>");
                // The CKEditorBlazor component is bound like an input through Value, ValueChanged
                // and ValueExpression. Its Id, addNewLeadModule, differs from the update form's
                // updateleadModule, so the two editors, which are rendered at the same time, stay
                // distinct.
                form.OpenComponent<CKEditorBlazor>(1088);
                form.AddComponentParameter(1089, "Id", "addNewLeadModule");
                form.AddComponentParameter(1090, "Value", leadVM.LeadModel.Description);
                form.AddComponentParameter(1091, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.LeadModel.Description = value));
                form.AddComponentParameter(1092, "ValueExpression", (Expression<Func<string>>)(() => leadVM.LeadModel.Description));
                form.CloseComponent();
                AddValidationMessage(form, 1094, () => leadVM.LeadModel.Description);
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1097, "div");
                form.AddAttribute(1098, "class", "status-repeat-box sale_stage_box row");
                form.AddMarkupContent(1099, "<h5>Sale Lead Stage</h5>");
                form.OpenElement(1100, "div");
                form.AddAttribute(1101, "class", "form_flexBox_box sale_stage_flex");

                form.OpenElement(1102, "div");
                form.AddAttribute(1103, "class", "input-box");
                form.OpenElement(1104, "div");
                form.AddAttribute(1105, "class", "form-group mb-1");
                form.AddMarkupContent(1106, "<label>Sale Stage</label>");
                form.OpenElement(1107, "div");
                form.AddAttribute(1108, "class", "control_arrow_box");
                // In this form the Sale, Tech and Interview stages are plain selects whose changes
                // go to OnSaleStageChanged, OnTechStageChanged and OnCallStageChanged instead of a
                // binding, so each handler decides what is stored. Only Final Stage is an
                // InputSelect. The SaleStage ValidationMessage still reports annotation errors for
                // that property.
                if (leadVM.LeadStageList.Count > 0 && leadVM.LeadStageList.Any())
                {
                    form.OpenElement(1109, "select");
                    form.AddAttribute(1110, "class", "form-control");
                    form.AddAttribute(1111, "value", leadVM.LeadModel.SaleStage);
                    form.AddAttribute(1112, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSaleStageChanged));
                    foreach (var stage in leadVM.LeadStageList.OrderBy(x => x.Value))
                    {
                        form.OpenElement(1113, "option");
                        form.AddAttribute(1114, "value", stage.Value);
                        form.AddContent(1115, stage.Text);
                        form.CloseElement();
                    }
                    form.CloseElement();
                }
                form.CloseElement();
                AddValidationMessage(form, 1117, () => leadVM.LeadModel.SaleStage);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1120, "div");
                form.AddAttribute(1121, "class", "input-box");
                form.OpenElement(1122, "div");
                form.AddAttribute(1123, "class", "form-group mb-1");
                form.AddMarkupContent(1124, "<label>Tech Stage</label>");
                form.OpenElement(1125, "div");
                form.AddAttribute(1126, "class", "control_arrow_box");
                if (leadVM.LeadStageList.Any())
                {
                    form.OpenElement(1127, "select");
                    form.AddAttribute(1128, "class", "form-control");
                    form.AddAttribute(1129, "value", leadVM.LeadModel.TechStage);
                    form.AddAttribute(1130, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnTechStageChanged));
                    foreach (var stage in leadVM.LeadStageList.OrderBy(x => x.Value))
                    {
                        form.OpenElement(1131, "option");
                        form.AddAttribute(1132, "value", stage.Value);
                        form.AddContent(1133, stage.Text);
                        form.CloseElement();
                    }
                    form.CloseElement();
                }
                form.CloseElement();
                // The Complete previous stage message under Tech Stage follows IsFailedSaleStage,
                // and the one under Interview Stage follows IsFailedTechStage, so each message
                // refers to the stage before it.
                if (IsFailedSaleStage)
                {
                    form.AddMarkupContent(1134, "<p class=\"text-danger validation-message\">Complete previous stage.</p>");
                }
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1136, "div");
                form.AddAttribute(1137, "class", "input-box");
                form.OpenElement(1138, "div");
                form.AddAttribute(1139, "class", "form-group mb-1");
                form.AddMarkupContent(1140, "<label>Interview Stage</label>");
                form.OpenElement(1141, "div");
                form.AddAttribute(1142, "class", "control_arrow_box");
                if (leadVM.LeadStageList.Any())
                {
                    form.OpenElement(1143, "select");
                    form.AddAttribute(1144, "class", "form-control");
                    form.AddAttribute(1145, "value", leadVM.LeadModel.CallStage);
                    form.AddAttribute(1146, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnCallStageChanged));
                    foreach (var stage in leadVM.LeadStageList.OrderBy(x => x.Value))
                    {
                        form.OpenElement(1147, "option");
                        form.AddAttribute(1148, "value", stage.Value);
                        form.AddContent(1149, stage.Text);
                        form.CloseElement();
                    }
                    form.CloseElement();
                }
                form.CloseElement();
                if (IsFailedTechStage)
                {
                    form.AddMarkupContent(1150, "<p class=\"text-danger validation-message\">Complete previous stage.</p>");
                }
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1152, "div");
                form.AddAttribute(1153, "class", "input-box");
                form.OpenElement(1154, "div");
                form.AddAttribute(1155, "class", "form-group mb-1");
                form.AddMarkupContent(1156, "<label>Final Stage</label>");
                if (leadVM.LeadStageList.Any())
                {
                    // Final Stage uses AddInputSelect, so its choice is written straight to
                    // LeadModel.FinalStage and goes through the EditContext like the other bound
                    // fields.
                    AddInputSelect(form, 1157, leadVM.LeadModel.FinalStage, value => leadVM.LeadModel.FinalStage = value, () => leadVM.LeadModel.FinalStage, options =>
                    {
                        foreach (var stage in leadVM.LeadStageList.OrderBy(x => x.Value))
                        {
                            options.OpenElement(1163, "option");
                            options.AddAttribute(1164, "value", stage.Value);
                            options.AddContent(1165, stage.Text);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 1167, () => leadVM.LeadModel.FinalStage);
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1170, "div");
                form.OpenElement(1171, "div");
                form.AddAttribute(1172, "class", "form_flexBox_box sale_stage_flex");
                form.OpenElement(1173, "div");
                form.AddAttribute(1174, "class", "input-box");
                form.OpenElement(1175, "div");
                form.AddAttribute(1176, "class", "form-group mb-1");
                form.AddMarkupContent(1177, "<label>Department</label>");
                form.OpenElement(1178, "div");
                form.AddAttribute(1179, "class", "col-md-12 form-group");
                form.OpenElement(1180, "div");
                form.AddAttribute(1181, "class", "dropdown w-100");
                form.OpenElement(1182, "div");
                form.AddAttribute(1183, "class", "form-control d-flex flex-wrap align-items-center position-relative");
                form.AddAttribute(1184, "data-bs-toggle", "dropdown");
                form.AddAttribute(1185, "aria-expanded", "false");
                form.AddAttribute(1186, "style", "cursor: pointer; gap: 10px; min-height: 50px; padding: 10px; max-width: 100%; overflow: auto;");
                // Selected departments appear as badges, each with a remove button that calls
                // RemoveDepartment with that department's id. With none selected, a muted prompt
                // shows instead. The whole box is the Bootstrap dropdown toggle, so clicking it
                // opens the checkbox menu.
                if (leadVM.LeadModel.DepartmentIds.Any())
                {
                    // GetSelectedDepartments supplies the badges in this form. The update form
                    // instead filters departments inline by its own DepartmentIds.
                    foreach (var department in GetSelectedDepartments())
                    {
                        form.OpenElement(1187, "span");
                        form.AddAttribute(1188, "class", "badge bg-primary text-white d-flex align-items-center me-1");
                        form.AddAttribute(1189, "style", "padding: 5px 10px; position: relative; display: flex; align-items: center;");
                        form.AddContent(1190, department.Name);
                        form.OpenElement(1192, "button");
                        form.AddAttribute(1193, "type", "button");
                        form.AddAttribute(1194, "class", "btn-close btn-close-white ms-2 remove-button");
                        form.AddAttribute(1195, "style", "background: transparent; border: none; cursor: pointer;");
                        form.AddAttribute(1196, "aria-label", "Remove");
                        form.AddAttribute(1197, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveDepartment(department.Id)));
                        form.AddMarkupContent(1198, "<span aria-hidden=\"true\">&times;</span>");
                        form.CloseElement();
                        form.CloseElement();
                    }
                }
                else
                {
                    form.AddMarkupContent(1199, "<span class=\"text-muted\">Select Departments</span>");
                }
                form.CloseElement();
                form.OpenElement(1201, "div");
                form.AddAttribute(1202, "class", "dropdown-menu p-3 w-100");
                form.AddAttribute(1203, "style", "min-width: 250px;");
                form.OpenElement(1204, "div");
                form.AddAttribute(1205, "class", "form-check mb-2");
                form.OpenElement(1206, "input");
                form.AddAttribute(1207, "class", "form-check-input");
                form.AddAttribute(1208, "type", "checkbox");
                form.AddAttribute(1209, "id", "selectAll");
                // Select All calls ToggleSelectAll and is checked whenever AllSelected returns
                // true. The update form wires the same ToggleSelectAll, AllSelected,
                // OnCheckboxChange and RemoveDepartment members, none of which receives a model
                // argument.
                form.AddAttribute(1210, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ToggleSelectAll));
                form.AddAttribute(1211, "checked", AllSelected());
                form.CloseElement();
                form.AddMarkupContent(1213, "<label class=\"form-check-label\" for=\"selectAll\">Select All</label>");
                form.CloseElement();
                form.OpenElement(1215, "div");
                form.AddAttribute(1216, "style", "max-height: 250px; overflow-y: auto;");
                foreach (var department in departments)
                {
                    form.OpenElement(1217, "div");
                    form.AddAttribute(1218, "class", "form-check mb-1");
                    form.OpenElement(1219, "input");
                    form.AddAttribute(1220, "class", "form-check-input");
                    form.AddAttribute(1221, "type", "checkbox");
                    form.AddAttribute(1222, "id", "dept_" + department.Id.ToString());
                    form.AddAttribute(1223, "value", department.Id);
                    // Each checkbox's checked state is read from LeadModel.DepartmentIds on every
                    // render. A change made by OnCheckboxChange, RemoveDepartment or
                    // ToggleSelectAll therefore shows after the re-render that its EventCallback
                    // triggers.
                    form.AddAttribute(1224, "checked", leadVM.LeadModel.DepartmentIds.Contains(department.Id));
                    // The foreach variable is fresh on each iteration, so every checkbox's lambda
                    // passes its own department id together with the change event.
                    form.AddAttribute(1225, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => OnCheckboxChange(e, department.Id)));
                    form.CloseElement();
                    form.OpenElement(1227, "label");
                    form.AddAttribute(1228, "class", "form-check-label");
                    form.AddAttribute(1229, "for", "dept_" + department.Id.ToString());
                    form.AddContent(1230, department.Name);
                    form.CloseElement();
                    form.CloseElement();
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                AddValidationMessage(form, 1232, () => leadVM.LeadModel.DepartmentIds);
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1235, "div");
                form.AddAttribute(1236, "class", "input-box");
                form.OpenElement(1237, "div");
                form.AddAttribute(1238, "class", "form-group mb-1");
                form.AddMarkupContent(1239, "<label>Assigned To</label>");
                // Members are searched with AddSelectedMember, and the picks are stored in the
                // component field _selectedAddMember. addItem is null, so a name that is not found
                // cannot be created here. IsErrorClassMember controls the outline and the message
                // below.
                AddAutocomplete<ListItemModel>(form, 1240, AddSelectedMember, true, IsErrorClassMember, null, _selectedAddMember, value => _selectedAddMember = value, () => _selectedAddMember, member => member.Text, noMemberFound);
                if (IsErrorClassMember)
                {
                    form.AddMarkupContent(1258, "<p class=\"text-danger validation-message\">Assign Atleast 1 Member</p>");
                }
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1260, "div");
                form.AddAttribute(1261, "class", "input-box");
                form.OpenElement(1262, "div");
                form.AddAttribute(1263, "class", "form-group mb-1");
                form.AddMarkupContent(1264, "<label>Current Status</label>");
                // Statuses come from LeadStatusListForAddLead, sorted by Value. The placeholder's
                // empty value gives InputSelect an empty string for LeadStatus.
                AddInputSelect(form, 1265, leadVM.LeadModel.LeadStatus, value => leadVM.LeadModel.LeadStatus = value, () => leadVM.LeadModel.LeadStatus, options =>
                {
                    options.AddMarkupContent(1271, "<option value>Select</option>");
                    foreach (var status in leadVM.LeadStatusListForAddLead.OrderBy(x => x.Value))
                    {
                        options.OpenElement(1272, "option");
                        options.AddAttribute(1273, "value", status.Value);
                        options.AddContent(1274, status.Text);
                        options.CloseElement();
                    }
                });
                AddValidationMessage(form, 1276, () => leadVM.LeadModel.LeadStatus);
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1279, "div");
                form.AddAttribute(1280, "class", "modal-footer text-right");
                // The footer Close button has type button, so it never submits. It runs ResetModal
                // and dismisses the modal. Add Lead is the submit button, so validation and then
                // AddNewLead or HandleInvalidAddLead follow from it.
                form.OpenElement(1281, "button");
                form.AddAttribute(1282, "type", "button");
                form.AddAttribute(1283, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetModal));
                form.AddAttribute(1284, "data-bs-dismiss", "modal");
                form.AddAttribute(1285, "aria-label", "Close");
                form.AddAttribute(1286, "class", "btn btn-danger");
                form.AddContent(1287, "Close");
                form.CloseElement();
                form.AddMarkupContent(1288, "\r\n");
                form.AddMarkupContent(1289, "<button type=\"submit\" class=\"btn btn-primary\">Add Lead</button>");
                form.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The update modal mirrors the add modal but binds to leadVM.UpdateLeadModel and
            // submits to UpdateNewLead. Its element is captured into updateLeadCanvasRef, and
            // IsDisabled turns it into a read-only view with a notice in the heading.
            builder.OpenElement(1291, "div");
            builder.AddAttribute(1292, "class", "modal fade add_lead_modal");
            builder.AddAttribute(1293, "id", "UpdateLeadModal");
            builder.AddAttribute(1294, "data-bs-backdrop", "static");
            builder.AddElementReferenceCapture(1295, value => updateLeadCanvasRef = value);
            builder.OpenElement(1296, "div");
            builder.AddAttribute(1297, "class", "modal-dialog modal-dialog-centered text-center");
            builder.AddAttribute(1298, "role", "document");
            builder.OpenElement(1299, "div");
            builder.AddAttribute(1300, "class", "modal-content tx-size-sm");
            builder.OpenElement(1301, "div");
            builder.AddAttribute(1302, "class", "modal-header");
            builder.OpenElement(1303, "h5");
            builder.AddAttribute(1304, "class", "mb-0");
            builder.AddMarkupContent(1305, "\r\nUpdate Lead\r\n");
            if (IsDisabled)
            {
                builder.AddMarkupContent(1306, "<span class=\"text-danger\">(You can't edit closed lead)</span>");
            }
            builder.CloseElement();
            // Unlike the add modal's header button, this close button has no Blazor handler, so
            // closing it only dismisses the modal.
            builder.AddMarkupContent(1308, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button>");
            builder.CloseElement();
            // A disabled fieldset disables the native form controls inside it, so with IsDisabled
            // true the text inputs and selects cannot be edited. The autocompletes and the editor
            // also receive IsDisabled through their own parameters.
            builder.OpenElement(1310, "fieldset");
            builder.AddAttribute(1311, "disabled", IsDisabled);
            builder.OpenComponent<EditForm>(1312);
            // The update form has its own model, so its validation state is separate from the add
            // form's. Both forms still report invalid submits through the same
            // HandleInvalidAddLead.
            builder.AddComponentParameter(1313, "Model", leadVM.UpdateLeadModel);
            builder.AddComponentParameter(1314, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInvalidAddLead));
            builder.AddComponentParameter(1315, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateNewLead));
            builder.AddComponentParameter(1316, "class", "status-repeat-box row m-0");
            builder.AddComponentParameter(1317, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<DataAnnotationsValidator>(1318);
                form.CloseComponent();
                form.OpenElement(1320, "div");
                form.AddAttribute(1321, "class", "modal-body text-center p-4 pb-5");
                form.OpenElement(1322, "div");
                form.AddAttribute(1323, "class", "status-repeat-box row m-0");
                form.AddMarkupContent(1324, "<h5>General Information</h5>");
                form.OpenElement(1325, "div");
                form.AddAttribute(1326, "class", "form_flexBox_box");

                form.OpenElement(1327, "div");
                form.AddAttribute(1328, "class", "input-box");
                form.OpenElement(1329, "div");
                form.AddAttribute(1330, "class", "form-group");
                form.AddMarkupContent(1331, "<label>Lead Title</label>");
                form.OpenComponent<InputText>(1332);
                form.AddComponentParameter(1333, "class", "form-control");
                form.AddComponentParameter(1334, "placeholder", "");
                form.AddComponentParameter(1335, "Value", leadVM.UpdateLeadModel.LeadTitle);
                form.AddComponentParameter(1336, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.UpdateLeadModel.LeadTitle = value));
                form.AddComponentParameter(1337, "ValueExpression", (Expression<Func<string>>)(() => leadVM.UpdateLeadModel.LeadTitle));
                form.CloseComponent();
                AddValidationMessage(form, 1339, () => leadVM.UpdateLeadModel.LeadTitle);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1342, "div");
                form.AddAttribute(1343, "class", "input-box");
                form.OpenElement(1344, "div");
                form.AddAttribute(1345, "class", "form-group");
                form.AddMarkupContent(1346, "<label>Link</label>");
                form.OpenComponent<InputText>(1347);
                form.AddComponentParameter(1348, "class", "form-control");
                form.AddComponentParameter(1349, "placeholder", "");
                form.AddComponentParameter(1350, "Value", leadVM.UpdateLeadModel.LeadLink);
                form.AddComponentParameter(1351, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.UpdateLeadModel.LeadLink = value));
                form.AddComponentParameter(1352, "ValueExpression", (Expression<Func<string>>)(() => leadVM.UpdateLeadModel.LeadLink));
                form.CloseComponent();
                AddValidationMessage(form, 1354, () => leadVM.UpdateLeadModel.LeadLink);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1357, "div");
                form.AddAttribute(1358, "class", "input-box client_name");
                form.OpenElement(1359, "div");
                form.AddAttribute(1360, "class", "form-group");
                form.AddMarkupContent(1361, "<label>Client Name</label>");
                form.OpenComponent<InputText>(1362);
                form.AddComponentParameter(1363, "class", "form-control");
                form.AddComponentParameter(1364, "placeholder", "");
                form.AddComponentParameter(1365, "Value", leadVM.UpdateLeadModel.ClientName);
                form.AddComponentParameter(1366, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.UpdateLeadModel.ClientName = value));
                form.AddComponentParameter(1367, "ValueExpression", (Expression<Func<string>>)(() => leadVM.UpdateLeadModel.ClientName));
                form.CloseComponent();
                AddValidationMessage(form, 1369, () => leadVM.UpdateLeadModel.ClientName);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1372, "div");
                form.AddAttribute(1373, "class", "input-box client_Company_name");
                form.OpenElement(1374, "div");
                form.AddAttribute(1375, "class", "form-group");
                form.AddMarkupContent(1376, "<label>\r\nClient Company Name <i class=\"ri-information-2-fill tooltip\"></i></label>");
                form.OpenComponent<InputText>(1377);
                form.AddComponentParameter(1378, "class", "form-control");
                form.AddComponentParameter(1379, "placeholder", "");
                form.AddComponentParameter(1380, "Value", leadVM.UpdateLeadModel.ClientCompanyName);
                form.AddComponentParameter(1381, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.UpdateLeadModel.ClientCompanyName = value));
                form.AddComponentParameter(1382, "ValueExpression", (Expression<Func<string>>)(() => leadVM.UpdateLeadModel.ClientCompanyName));
                form.CloseComponent();
                AddValidationMessage(form, 1384, () => leadVM.UpdateLeadModel.ClientCompanyName);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1387, "div");
                form.AddAttribute(1388, "class", "input-box Sale_person");
                form.OpenElement(1389, "div");
                form.AddAttribute(1390, "class", "form-group");
                form.AddMarkupContent(1391, "<label>Sale Person</label>");
                if (leadVM.LeadSalesPersonList.Any())
                {
                    // Unlike the add form's sale person select, this one has no placeholder
                    // option, so every option is a real sales person.
                    AddInputSelect(form, 1392, leadVM.UpdateLeadModel.SalesPersonId, value => leadVM.UpdateLeadModel.SalesPersonId = value, () => leadVM.UpdateLeadModel.SalesPersonId, options =>
                    {
                        foreach (var salesPerson in leadVM.LeadSalesPersonList)
                        {
                            options.OpenElement(1398, "option");
                            options.AddAttribute(1399, "value", salesPerson.SalePersonId);
                            options.AddContent(1400, salesPerson.SalePersonName);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 1402, () => leadVM.UpdateLeadModel.SalesPersonId);
                }
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1405, "div");
                form.AddAttribute(1406, "class", "input-box lead_platform");
                form.OpenElement(1407, "div");
                form.AddAttribute(1408, "class", "form-group");
                form.AddMarkupContent(1409, "<label>Lead Platform</label>");
                AddInputSelect(form, 1410, leadVM.UpdateLeadModel.HiringPlatform, value => leadVM.UpdateLeadModel.HiringPlatform = value, () => leadVM.UpdateLeadModel.HiringPlatform, options =>
                {
                    options.AddMarkupContent(1416, "<option value=\"0\">Choose Hiring Platform</option>");
                    foreach (var platform in leadVM.HiringStatusList)
                    {
                        options.OpenElement(1417, "option");
                        options.AddAttribute(1418, "value", platform.Value);
                        options.AddContent(1419, platform.Text);
                        options.CloseElement();
                    }
                });
                AddValidationMessage(form, 1421, () => leadVM.UpdateLeadModel.HiringPlatform);
                form.CloseElement();
                form.CloseElement();

                // The Profile rule is the same as in the add form: the field exists only for
                // platform values 1 and 2, and ProfileId keeps its value when the field is hidden.
                if (leadVM.UpdateLeadModel.HiringPlatform == 1 || leadVM.UpdateLeadModel.HiringPlatform == 2)
                {
                    form.OpenElement(1423, "div");
                    form.AddAttribute(1424, "class", "input-box profile_width");
                    form.OpenElement(1425, "div");
                    form.AddAttribute(1426, "class", "form-group");
                    form.AddMarkupContent(1427, "<label>Profile</label>");
                    AddInputSelect(form, 1428, leadVM.UpdateLeadModel.ProfileId, value => leadVM.UpdateLeadModel.ProfileId = value, () => leadVM.UpdateLeadModel.ProfileId, options =>
                    {
                        options.AddMarkupContent(1434, "<option value=\"0\">Choose Profile</option>");
                        foreach (var profile in leadVM.ProfileList)
                        {
                            options.OpenElement(1435, "option");
                            options.AddAttribute(1436, "value", profile.id);
                            options.AddContent(1437, profile.name);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 1439, () => leadVM.UpdateLeadModel.ProfileId);
                    form.CloseElement();
                    form.CloseElement();
                }

                form.OpenElement(1441, "div");
                form.AddAttribute(1442, "class", "input-box first_offer");
                form.OpenElement(1443, "div");
                form.AddAttribute(1444, "class", "form-group");
                form.AddMarkupContent(1445, "<label>First Offer Value</label>");
                form.OpenElement(1446, "div");
                form.AddAttribute(1447, "class");
                form.OpenElement(1448, "div");
                form.AddAttribute(1449, "class", "offer_select");
                form.AddMarkupContent(1450, "<p>$</p>");
                form.OpenElement(1451, "div");
                form.AddAttribute(1452, "class", "offer_value");
                form.OpenElement(1453, "input");
                form.AddAttribute(1454, "class", "form-control");
                form.AddAttribute(1455, "id", "amountInput");
                form.AddAttribute(1456, "min", "0");
                form.AddAttribute(1457, "placeholder", "First Offer Value");
                // This amount input has no type attribute, unlike the add form's number input, and
                // its binder passes no culture. The text is still stored as a string in
                // UpdateLeadModel.FirstOfferValue.
                form.AddAttribute(1458, "value", BindConverter.FormatValue(leadVM.UpdateLeadModel.FirstOfferValue));
                form.AddAttribute(1459, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => leadVM.UpdateLeadModel.FirstOfferValue = value, leadVM.UpdateLeadModel.FirstOfferValue));
                form.SetUpdatesAttributeName("value");
                form.CloseElement();
                // This is the same OfferPeriodTag field that the add form binds, so the period
                // shown here is whatever was last chosen in either modal.
                AddInputSelect(form, 1461, OfferPeriodTag, value => OfferPeriodTag = value, () => OfferPeriodTag, options =>
                {
                    foreach (var period in leadVM.OfferPeriodTags.OrderBy(x => x.Value))
                    {
                        options.OpenElement(1468, "option");
                        options.AddAttribute(1469, "value", period.Value);
                        options.AddContent(1470, period.TagId);
                        options.CloseElement();
                    }
                }, "offerPeriod");
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                AddValidationMessage(form, 1472, () => leadVM.UpdateLeadModel.FirstOfferValue);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1475, "div");
                form.AddAttribute(1476, "class", "input-box Country_width");
                form.OpenElement(1477, "div");
                form.AddAttribute(1478, "class", "form-group");
                form.AddMarkupContent(1479, "<label>Country</label>");
                AddInputSelect(form, 1480, leadVM.UpdateLeadModel.Country, value => leadVM.UpdateLeadModel.Country = value, () => leadVM.UpdateLeadModel.Country, options =>
                {
                    options.AddMarkupContent(1486, "<option value=\"0\">Choose Country</option>");
                    foreach (var country in Enum.GetValues(typeof(Country)))
                    {
                        options.OpenElement(1487, "option");
                        options.AddAttribute(1488, "value", country);
                        options.AddContent(1489, country);
                        options.CloseElement();
                    }
                });
                AddValidationMessage(form, 1491, () => leadVM.UpdateLeadModel.Country);
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1494, "div");
                form.AddAttribute(1495, "class", "input-box skills_row");
                form.OpenElement(1496, "div");
                form.AddAttribute(1497, "class", "form-group");
                form.AddMarkupContent(1498, "<label>Skills Set</label>");
                // EnableDropDown is set to !IsDisabled, so the search dropdown is switched off for
                // a closed lead. Searches go to GetSelectedTechUpd, while SkillAddedMethod and
                // IsErrorClass are shared with the add form.
                AddAutocomplete<SelectList>(form, 1499, GetSelectedTechUpd, !IsDisabled, IsErrorClass, SkillAddedMethod, leadVM.UpdateLeadModel.SelectedSkills, value => leadVM.UpdateLeadModel.SelectedSkills = value, () => leadVM.UpdateLeadModel.SelectedSkills, skill => skill.Name, addNewItem);
                if (IsErrorClass)
                {
                    form.AddMarkupContent(1520, "<p class=\"text-danger validation-message\">Atleast 3 Skill set is required</p>");
                }
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1522, "div");
                form.AddAttribute(1523, "class", "input-box skills_row");
                form.OpenElement(1524, "div");
                form.AddAttribute(1525, "class", "form-group");
                form.AddMarkupContent(1526, "<label>Application Domains</label>");
                // Domains use GetSelectedDomainUpd and DomainUpdAddedMethod and store picks in
                // _selectedUpdateDomain, apart from the add form's _selectedDomain. The error flag
                // IsErrorClassDomain is shared.
                AddAutocomplete<ProjectApplicationDomain>(form, 1527, GetSelectedDomainUpd, !IsDisabled, IsErrorClassDomain, DomainUpdAddedMethod, _selectedUpdateDomain, value => _selectedUpdateDomain = value, () => _selectedUpdateDomain, domain => domain.domainType, addNewItem);
                if (IsErrorClassDomain)
                {
                    form.AddMarkupContent(1548, "<p class=\"text-danger validation-message\">Domain Name is required</p>");
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1550, "div");
                form.AddAttribute(1551, "class");
                form.OpenElement(1552, "div");
                form.AddAttribute(1553, "class", "form-group mb-0");
                form.AddMarkupContent(1554, "<label>Description</label>");
                form.OpenComponent<CKEditorBlazor>(1555);
                // IsDisabled is passed to the editor as a parameter of its own, in addition to the
                // enclosing fieldset.
                form.AddComponentParameter(1556, "IsDisabled", IsDisabled);
                form.AddComponentParameter(1557, "Id", "updateleadModule");
                form.AddComponentParameter(1558, "Value", leadVM.UpdateLeadModel.Description);
                form.AddComponentParameter(1559, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => leadVM.UpdateLeadModel.Description = value));
                form.AddComponentParameter(1560, "ValueExpression", (Expression<Func<string>>)(() => leadVM.UpdateLeadModel.Description));
                form.CloseComponent();
                AddValidationMessage(form, 1562, () => leadVM.UpdateLeadModel.Description);
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1565, "div");
                form.AddAttribute(1566, "class", "status-repeat-box sale_stage_box row");
                form.AddMarkupContent(1567, "<h5>Sale Lead Stage</h5>");
                form.OpenElement(1568, "div");
                form.AddAttribute(1569, "class", "form_flexBox_box sale_stage_flex");

                form.OpenElement(1570, "div");
                form.AddAttribute(1571, "class", "input-box");
                form.OpenElement(1572, "div");
                form.AddAttribute(1573, "class", "form-group mb-1");
                form.AddMarkupContent(1574, "<label>Sale Stage</label>");
                form.OpenElement(1575, "div");
                form.AddAttribute(1576, "class", "control_arrow_box");
                // In this form all four stages are InputSelects bound to UpdateLeadModel. They
                // have no change handlers and no previous-stage messages, unlike the add form's
                // plain Sale, Tech and Interview selects.
                if (leadVM.LeadStageList.Any())
                {
                    AddInputSelect(form, 1577, leadVM.UpdateLeadModel.SaleStage, value => leadVM.UpdateLeadModel.SaleStage = value, () => leadVM.UpdateLeadModel.SaleStage, options =>
                    {
                        foreach (var stage in leadVM.LeadStageList.OrderBy(x => x.Value))
                        {
                            options.OpenElement(1583, "option");
                            options.AddAttribute(1584, "value", stage.Value);
                            options.AddContent(1585, stage.Text);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 1587, () => leadVM.UpdateLeadModel.SaleStage);
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1590, "div");
                form.AddAttribute(1591, "class", "input-box");
                form.OpenElement(1592, "div");
                form.AddAttribute(1593, "class", "form-group mb-1");
                form.AddMarkupContent(1594, "<label>Tech Stage</label>");
                form.OpenElement(1595, "div");
                form.AddAttribute(1596, "class", "control_arrow_box");
                if (leadVM.LeadStageList.Any())
                {
                    AddInputSelect(form, 1597, leadVM.UpdateLeadModel.TechStage, value => leadVM.UpdateLeadModel.TechStage = value, () => leadVM.UpdateLeadModel.TechStage, options =>
                    {
                        foreach (var stage in leadVM.LeadStageList.OrderBy(x => x.Value))
                        {
                            options.OpenElement(1603, "option");
                            options.AddAttribute(1604, "value", stage.Value);
                            options.AddContent(1605, stage.Text);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 1607, () => leadVM.UpdateLeadModel.TechStage);
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1610, "div");
                form.AddAttribute(1611, "class", "input-box");
                form.OpenElement(1612, "div");
                form.AddAttribute(1613, "class", "form-group mb-1");
                form.AddMarkupContent(1614, "<label>Interview Stage</label>");
                form.OpenElement(1615, "div");
                form.AddAttribute(1616, "class", "control_arrow_box");
                if (leadVM.LeadStageList.Any())
                {
                    AddInputSelect(form, 1617, leadVM.UpdateLeadModel.CallStage, value => leadVM.UpdateLeadModel.CallStage = value, () => leadVM.UpdateLeadModel.CallStage, options =>
                    {
                        foreach (var stage in leadVM.LeadStageList.OrderBy(x => x.Value))
                        {
                            options.OpenElement(1623, "option");
                            options.AddAttribute(1624, "value", stage.Value);
                            options.AddContent(1625, stage.Text);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 1627, () => leadVM.UpdateLeadModel.CallStage);
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1630, "div");
                form.AddAttribute(1631, "class", "input-box");
                form.OpenElement(1632, "div");
                form.AddAttribute(1633, "class", "form-group mb-1");
                form.AddMarkupContent(1634, "<label>Final Stage</label>");
                if (leadVM.LeadStageList.Any())
                {
                    AddInputSelect(form, 1635, leadVM.UpdateLeadModel.FinalStage, value => leadVM.UpdateLeadModel.FinalStage = value, () => leadVM.UpdateLeadModel.FinalStage, options =>
                    {
                        foreach (var stage in leadVM.LeadStageList.OrderBy(x => x.Value))
                        {
                            options.OpenElement(1641, "option");
                            options.AddAttribute(1642, "value", stage.Value);
                            options.AddContent(1643, stage.Text);
                            options.CloseElement();
                        }
                    });
                    AddValidationMessage(form, 1645, () => leadVM.UpdateLeadModel.FinalStage);
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1648, "div");
                form.OpenElement(1649, "div");
                form.AddAttribute(1650, "class", "form_flexBox_box sale_stage_flex");
                form.OpenElement(1651, "div");
                form.AddAttribute(1652, "class", "input-box");
                form.OpenElement(1653, "div");
                form.AddAttribute(1654, "class", "form-group mb-1");
                form.AddMarkupContent(1655, "<label>Department</label>");
                form.OpenElement(1656, "div");
                form.AddAttribute(1657, "class", "col-md-12 form-group");
                form.OpenElement(1658, "div");
                form.AddAttribute(1659, "class", "dropdown w-100");
                form.OpenElement(1660, "div");
                form.AddAttribute(1661, "class", "form-control d-flex flex-wrap align-items-center position-relative");
                form.AddAttribute(1662, "data-bs-toggle", "dropdown");
                form.AddAttribute(1663, "aria-expanded", "false");
                form.AddAttribute(1664, "style", "cursor: pointer; gap: 10px; min-height: 50px; padding: 10px; max-width: 100%; overflow: auto;");
                if (leadVM.UpdateLeadModel.DepartmentIds.Any())
                {
                    // The badges here come from filtering departments by
                    // UpdateLeadModel.DepartmentIds, so they follow the order of departments, not
                    // the order of the stored ids.
                    foreach (var department in departments.Where(d => leadVM.UpdateLeadModel.DepartmentIds.Contains(d.Id)))
                    {
                        form.OpenElement(1665, "span");
                        form.AddAttribute(1666, "class", "badge bg-primary text-white d-flex align-items-center me-1");
                        form.AddAttribute(1667, "style", "padding: 5px 10px; position: relative; display: flex; align-items: center;");
                        form.AddContent(1668, department.Name);
                        form.OpenElement(1670, "button");
                        form.AddAttribute(1671, "type", "button");
                        form.AddAttribute(1672, "class", "btn-close btn-close-white ms-2 remove-button");
                        form.AddAttribute(1673, "style", "background: transparent; border: none; cursor: pointer;");
                        form.AddAttribute(1674, "aria-label", "Remove");
                        form.AddAttribute(1675, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveDepartment(department.Id)));
                        form.AddMarkupContent(1676, "<span aria-hidden=\"true\">&times;</span>");
                        form.CloseElement();
                        form.CloseElement();
                    }
                }
                else
                {
                    form.AddMarkupContent(1677, "<span class=\"text-muted\">Select Departments</span>");
                }
                form.CloseElement();
                form.OpenElement(1679, "div");
                form.AddAttribute(1680, "class", "dropdown-menu p-3 w-100");
                form.AddAttribute(1681, "style", "min-width: 250px;");
                form.OpenElement(1682, "div");
                form.AddAttribute(1683, "class", "form-check mb-2");
                form.OpenElement(1684, "input");
                form.AddAttribute(1685, "class", "form-check-input");
                form.AddAttribute(1686, "type", "checkbox");
                form.AddAttribute(1687, "id", "selectAll");
                form.AddAttribute(1688, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ToggleSelectAll));
                form.AddAttribute(1689, "checked", AllSelected());
                form.CloseElement();
                form.AddMarkupContent(1691, "<label class=\"form-check-label\" for=\"selectAll\">Select All</label>");
                form.CloseElement();
                form.OpenElement(1693, "div");
                form.AddAttribute(1694, "style", "max-height: 250px; overflow-y: auto;");
                foreach (var department in departments)
                {
                    form.OpenElement(1695, "div");
                    form.AddAttribute(1696, "class", "form-check mb-1");
                    form.OpenElement(1697, "input");
                    form.AddAttribute(1698, "class", "form-check-input");
                    form.AddAttribute(1699, "type", "checkbox");
                    form.AddAttribute(1700, "id", "dept_" + department.Id.ToString());
                    form.AddAttribute(1701, "value", department.Id);
                    // The checked state reads UpdateLeadModel.DepartmentIds, while the change goes
                    // to the same OnCheckboxChange that the add form uses with only the department
                    // id.
                    form.AddAttribute(1702, "checked", leadVM.UpdateLeadModel.DepartmentIds.Contains(department.Id));
                    form.AddAttribute(1703, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => OnCheckboxChange(e, department.Id)));
                    form.CloseElement();
                    form.OpenElement(1705, "label");
                    form.AddAttribute(1706, "class", "form-check-label");
                    form.AddAttribute(1707, "for", "dept_" + department.Id.ToString());
                    form.AddContent(1708, department.Name);
                    form.CloseElement();
                    form.CloseElement();
                }
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                AddValidationMessage(form, 1710, () => leadVM.UpdateLeadModel.DepartmentIds);
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1713, "div");
                form.AddAttribute(1714, "class", "input-box");
                form.OpenElement(1715, "div");
                form.AddAttribute(1716, "class", "form-group mb-1");
                form.AddMarkupContent(1717, "<label>Assigned To</label>");
                // Members are searched with GetSelectedMember and kept in _selectedUpdateMember, a
                // separate field from _selectedAddMember, so edits here leave the add form's
                // selection unchanged.
                AddAutocomplete<ListItemModel>(form, 1718, GetSelectedMember, !IsDisabled, IsErrorClassMember, null, _selectedUpdateMember, value => _selectedUpdateMember = value, () => _selectedUpdateMember, member => member.Text, noMemberFound);
                if (IsErrorClassMember)
                {
                    form.AddMarkupContent(1736, "<p class=\"text-danger validation-message\">Assign Atleast 1 Member</p>");
                }
                form.CloseElement();
                form.CloseElement();

                form.OpenElement(1738, "div");
                form.AddAttribute(1739, "class", "input-box");
                form.OpenElement(1740, "div");
                form.AddAttribute(1741, "class", "form-group mb-1");
                form.AddMarkupContent(1742, "<label>Current Status</label>");
                AddInputSelect(form, 1743, leadVM.UpdateLeadModel.LeadStatus, value => leadVM.UpdateLeadModel.LeadStatus = value, () => leadVM.UpdateLeadModel.LeadStatus, options =>
                {
                    options.AddMarkupContent(1749, "<option value>Select</option>");
                    // The status list here is the component member LeadStatusList, which is
                    // separate from the leadVM.LeadStatusList used in the table. It is
                    // null-checked and shown in its own order without sorting.
                    if (LeadStatusList != null)
                    {
                        foreach (var status in LeadStatusList)
                        {
                            options.OpenElement(1750, "option");
                            options.AddAttribute(1751, "value", status.Value);
                            options.AddContent(1752, status.Text);
                            options.CloseElement();
                        }
                    }
                });
                AddValidationMessage(form, 1754, () => leadVM.UpdateLeadModel.LeadStatus);
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();
                form.CloseElement();

                // With IsDisabled false the footer is part of the form, so Update Lead submits it.
                // A LeadStatus of 3 also shows a Make Project link that navigates to
                // /Project/Projects.
                if (!IsDisabled)
                {
                    form.OpenElement(1756, "div");
                    form.AddAttribute(1757, "class", "modal-footer text-right");
                    if (leadVM.UpdateLeadModel.LeadStatus == 3)
                    {
                        form.AddMarkupContent(1758, "<a href=\"/Project/Projects\" class=\"btn btn-warning\">Make Project</a>");
                    }
                    form.AddMarkupContent(1759, "<button type=\"button\" data-bs-dismiss=\"modal\" aria-label=\"Close\" class=\"btn btn-danger\">Close</button>\r\n");
                    form.AddMarkupContent(1760, "<button type=\"submit\" class=\"btn btn-primary\">Update Lead</button>");
                    form.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // With IsDisabled true the footer is emitted after the fieldset and outside the
            // EditForm, and its Update Lead button carries the disabled attribute. For status 3,
            // Make Project runs RedirectToProjectsWithModal and dismisses the modal instead of
            // following a plain link.
            if (IsDisabled)
            {
                builder.OpenElement(1761, "div");
                builder.AddAttribute(1762, "class", "modal-footer text-right");
                if (leadVM.UpdateLeadModel.LeadStatus == 3)
                {
                    builder.OpenElement(1763, "a");
                    builder.AddAttribute(1764, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RedirectToProjectsWithModal));
                    builder.AddAttribute(1765, "data-bs-dismiss", "modal");
                    builder.AddAttribute(1766, "class", "btn btn-warning");
                    builder.AddContent(1767, "Make Project");
                    builder.CloseElement();
                }
                builder.AddMarkupContent(1768, "<button type=\"button\" data-bs-dismiss=\"modal\" aria-label=\"Close\" class=\"btn btn-danger\">Close</button>\r\n");
                builder.OpenElement(1769, "button");
                builder.AddAttribute(1770, "type", "submit");
                builder.AddAttribute(1771, "class", "btn btn-primary");
                builder.AddAttribute(1772, "disabled", IsDisabled);
                builder.AddContent(1773, "Update Lead");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
