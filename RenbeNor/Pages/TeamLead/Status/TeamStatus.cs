/*
 * Renders a page, open only to the Team Lead role, where a team lead views each team member's work
 * entries for one date, marks attendance for ticked members and sends them a warning mail. After
 * the first render the current user's id is read. LoadData then fetches that date's rows and the
 * team's employee list, copies names onto the rows, sums the team's hours and re-renders.
 * BuildRenderTree draws a header, a grouped list and a pager footer by hand with
 * RenderTreeBuilder. The buttons follow the IsSelected flags on the rows, and the checkboxes,
 * attendance buttons and mail button share the id list in teamStatusVM.sendWarningMailToEmployees,
 * which LoadData and each finished action replace with a new list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RenbeNor.Application.Interfaces.IServices.ITeamLead;
using RenbeNor.Domain.Models.TeamStatus;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.Tooltip;
using RenbeNor.Domain.ViewModels.TeamStatus;
using TooltipComponent = RenbeNor.Components.Tooltip.Tooltip;

namespace RenbeNor.Pages.TeamLead.Status
{
    /// <summary>
    /// Only users in the "Team Lead" role reach this page at /Status/TeamStatus, and it is shown
    /// inside the manager layout.
    /// </summary>
    [Authorize(Roles = "Team Lead")]
    [LayoutAttribute(typeof(RenbeNor.Layout.Manager._managerLayout))]
    [Route("/Status/TeamStatus")]
    public class TeamStatus : ComponentBase
    {
        /// <summary>
        /// Used both to write and to read back the date input value; HTML date inputs carry values
        /// in this year-month-day form, and InvariantCulture keeps it independent of the server
        /// culture.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Raw CSS emitted at the top of the page; it hides the WebKit calendar picker icon on
        /// month inputs and pads focused month inputs.
        /// </summary>
        private const string PageStyle =
            "<style>\n" +
            "    input[type=\"month\"]::-webkit-calendar-picker-indicator {\n" +
            "        display: none;\n" +
            "    }\n\n" +
            "    input[type=\"month\"]:focus {\n" +
            "        padding-right: 20px; /* adjust the padding to your liking */\n" +
            "    }\n" +
            "</style>\n";

        /// <summary>
        /// Header for the per-employee hours table; its nine columns must stay in the same order as
        /// the nine cells RenderStatusList writes for each row.
        /// </summary>
        private const string StatusTableHead =
            "<thead><tr>" +
            "<th scope=\"col\" class=\"project-width\">Project Name</th>" +
            "<th scope=\"col\">Client Name</th>" +
            "<th scope=\"col\" class=\"module-width\">Module</th>" +
            "<th scope=\"col\" class=\"profile-width\">Profile</th>" +
            "<th scope=\"col\" class=\"memo-width\">Memo</th>" +
            "<th scope=\"col\">Upwork Hours</th>" +
            "<th scope=\"col\">Fixed Billing Hours</th>" +
            "<th scope=\"col\">Billing Hours</th>" +
            "<th scope=\"col\">Non Billable Hours</th>" +
            "</tr></thead>";

        /// <summary>
        /// Select-all flag, set by ToggleSelectAll and set back to false after attendance updates
        /// and sent mails.
        /// </summary>
        private bool selectAllEmployees = false;

        [Inject]
        public ITeamStatusService teamStatusService { get; set; }

        [Inject]
        protected IJSRuntime JSRuntime { get; set; }

        [Inject]
        protected AuthenticationStateProvider authenticationStateProvider { get; set; }

        [Inject]
        private RenbeNor.Infrastructure.Services.ToastService.ToastService ToastService { get; set; }

        /// <summary>
        /// Page state: the picked date, the date string sent to the service, the loaded rows, the
        /// team hour totals and the ids chosen for mail or attendance updates.
        /// </summary>
        public TeamStatusVM teamStatusVM { get; set; } = new TeamStatusVM();

        /// <summary>
        /// Builds the page card; each section is wrapped in its own region so the helper methods
        /// can number their frames from zero without clashing with the sequence numbers used here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, PageStyle);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-xl-12");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card custom-card team_status_table");

            builder.OpenRegion(7);
            RenderHeader(builder);
            builder.CloseRegion();

            builder.OpenRegion(8);
            RenderStatusList(builder);
            builder.CloseRegion();

            builder.OpenRegion(9);
            RenderFooter(builder);
            builder.CloseRegion();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Draws the six attendance buttons, the date picker and the Send Warning Mail button;
        /// every one of these buttons is disabled until at least one row checkbox is ticked.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card-header justify-content-between items-center");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "attendance_buttons mb-3");
            // Each button reaches UpdateAttendanceStatus through its click method with a fixed
            // status code, from 1 for Present up to 6 for Short Leave.
            RenderAttendanceButton(builder, 4, "Present", "btn-white-light", "P", () => PresentClick());
            RenderAttendanceButton(builder, 5, "Absent", "btn-danger-light", "A", () => AbsentClick());
            RenderAttendanceButton(builder, 6, "Leave", "btn-success-light", "L", () => LeaveClick());
            RenderAttendanceButton(builder, 7, "HalfDay", "btn-warning-light", "HD", () => HalfDayClick());
            RenderAttendanceButton(builder, 8, "HalfDay Leave", "btn-info-light", "HL", () => HalfLeaveClick());
            RenderAttendanceButton(builder, 9, "Short Leave", "btn-info-light", "SL", () => ShortLeaveClick());
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "filter-right d-flex gap-x-2 mb-0");

            // Filter select box
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "align-items-end d-flex gap-x-2 selectbox date-selectbox mb-3");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "input-group");
            builder.OpenElement(16, "input");
            builder.AddAttribute(17, "id", "datepickerteamstatus");
            builder.AddAttribute(18, "type", "date");
            builder.AddAttribute(19, "onclick", "this.showPicker()");
            builder.AddAttribute(20, "class", "form-control");
            // Each input event runs HandleDateChange, which reloads the list for the new date; the
            // onchange binder below only writes SelectedDate back.
            builder.AddAttribute(21, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleDateChange));
            // Shows the selected date in the yyyy-MM-dd form the date input expects, so today's
            // date appears preselected after the first load.
            builder.AddAttribute(22, "value", BindConverter.FormatValue(teamStatusVM.requestStatusByDate.SelectedDate, DateFormat, CultureInfo.InvariantCulture));
            builder.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this,
                new Action<DateTime>(value => teamStatusVM.requestStatusByDate.SelectedDate = value),
                teamStatusVM.requestStatusByDate.SelectedDate, DateFormat, CultureInfo.InvariantCulture));
            // Tells the renderer that the binder updates the value attribute, so the diff treats
            // the browser's current value as known and does not reset it with a stale one.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Save button
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "btn-list mt-md-0 mt-3");
            builder.OpenElement(26, "div");
            // Adds cursorNoDrop while nothing is selected; otherwise the class list ends in a
            // blank.
            builder.AddAttribute(27, "class", "btn-list mt-md-0 mt-3 " + (!anyEmployeeSelected ? "cursorNoDrop" : " "));
            builder.OpenElement(28, "button");
            builder.AddAttribute(29, "type", "button");
            builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendWarningMail));
            builder.AddAttribute(31, "class", "btn btn-primary btn-wave");
            builder.AddAttribute(32, "disabled", !anyEmployeeSelected);
            builder.AddMarkupContent(33, "<i class=\"ri-send-plane-line me-2 align-middle\"></i>Send Warning Mail ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps one attendance button in the Tooltip component, passing the button as
        /// ChildContent; the caller's sequence opens a region, so the frame numbers 0 to 9 inside
        /// stay local to each button.
        /// </summary>
        private void RenderAttendanceButton(RenderTreeBuilder builder, int sequence, string title, string buttonClass, string label, Func<Task> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TooltipComponent>(0);
            builder.AddComponentParameter(1, "Title", title);
            builder.AddComponentParameter(2, "Placement", TooltipPlacement.Bottom);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(4, "button");
                content.AddAttribute(5, "type", "button");
                content.AddAttribute(6, "class", "btn " + buttonClass + " btn-wave text-center justify-content-center");
                // Read when the fragment renders, so the button follows anyEmployeeSelected as it
                // stands on each render.
                content.AddAttribute(7, "disabled", !anyEmployeeSelected);
                // Creating the callback with this as receiver makes Blazor re-render the page
                // after the click task completes.
                content.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
                content.AddContent(9, label);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Writes one box per employee with a checkbox and name, followed by an hours table when
        /// that employee has module rows.
        /// </summary>
        private void RenderStatusList(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card-body");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "user_status_content");

            // The service returns one row per work entry, so grouping by employee Id gives one
            // group for each person with all of their entries.
            var groupedTeamStatus = teamStatusVM.teamStatusList.GroupBy(ts => ts.Id).ToList();
            foreach (var teamStatusGroupByName in groupedTeamStatus)
            {
                // The group's first row stands for the employee: its Attendance code, checkbox
                // flag and name are used for the whole box.
                var teamStatus = teamStatusGroupByName.First();
                // Maps the stored attendance code to a row CSS class. A null code falls back to
                // CheckPresent: 3 logged hours gives halfday_row and 0 gives absent_row. Any other
                // code renders as present.
                string classList = teamStatus.Attendance switch
                {
                    "AB" => "absent_row",
                    "L" => "leave_row",
                    "HA" => "halfday_row",
                    "HL" => "halfDayLeave_row",
                    "P" => "present",
                    null => CheckPresent(teamStatus) switch
                    {
                        "Absent" => "absent_row",
                        "Half Day" => "halfday_row",
                        _ => "present"
                    },
                    _ => "present"
                };

                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", classList + " user_statusbox d-flex");
                builder.OpenElement(6, "td");
                builder.AddAttribute(7, "scope", "checkBox");
                builder.OpenElement(8, "label");
                builder.AddAttribute(9, "class", "custom-control custom-checkbox mb-0 ms-3");
                builder.OpenElement(10, "input");
                // The checkbox sets only the first row's flag, so a ticked employee adds its Id
                // once to the request even when it has several rows.
                builder.AddAttribute(11, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ToggleEmployeeSelection(e, teamStatus)));
                builder.AddAttribute(12, "type", "checkbox");
                builder.AddAttribute(13, "class", "custom-control-input");
                // Includes the Id so each employee's checkbox has its own name.
                builder.AddAttribute(14, "name", "checkbox_" + teamStatus.Id);
                builder.AddAttribute(15, "checked", teamStatus.IsSelected);
                builder.CloseElement();
                builder.AddMarkupContent(16, "<span class=\"custom-control-label\"></span>");
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(17, "span");
                builder.AddContent(18, teamStatus?.Name);
                builder.CloseElement();
                builder.CloseElement();

                // Employees whose rows all lack a ModuleId get only the name line, with no hours
                // table.
                if (teamStatusGroupByName.Any(ts => ts.ModuleId != null))
                {
                    builder.OpenElement(19, "div");
                    builder.AddAttribute(20, "class", "table-responsive theme_table team_status");
                    builder.OpenElement(21, "table");
                    builder.AddAttribute(22, "class", "table text-nowrap mb-0");
                    builder.AddMarkupContent(23, StatusTableHead);
                    builder.OpenElement(24, "tbody");
                    // Writes the nine cells in the same order as StatusTableHead; the sequence
                    // numbers repeat on every loop pass, which is the normal pattern for elements
                    // produced in a loop.
                    foreach (var status in teamStatusGroupByName)
                    {
                        builder.OpenElement(25, "tr");
                        builder.OpenElement(26, "td");
                        builder.AddContent(27, status.ProjectName);
                        builder.CloseElement();
                        builder.OpenElement(28, "td");
                        builder.AddContent(29, status.ClientName);
                        builder.CloseElement();
                        builder.OpenElement(30, "td");
                        builder.AddContent(31, status.ModuleName);
                        builder.CloseElement();
                        builder.OpenElement(32, "td");
                        builder.AddContent(33, status.ProfileName);
                        builder.CloseElement();
                        builder.OpenElement(34, "td");
                        builder.OpenElement(35, "div");
                        builder.AddAttribute(36, "class", "memo_ellipse");
                        builder.AddContent(37, status.Memo);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.OpenElement(38, "td");
                        builder.AddContent(39, status.UpworkHours);
                        builder.CloseElement();
                        builder.OpenElement(40, "td");
                        builder.AddContent(41, status.FixedHours);
                        builder.CloseElement();
                        builder.OpenElement(42, "td");
                        builder.AddAttribute(43, "class", "text-success text-bold");
                        builder.OpenElement(44, "b");
                        builder.AddContent(45, status.BillingHours);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.OpenElement(46, "td");
                        builder.AddAttribute(47, "class", "text-danger");
                        builder.AddContent(48, status.NonBillableHours);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                // Spacer written after every employee, whether or not a table was shown.
                builder.AddMarkupContent(49, "<div class=\"user-gap\"></div>");
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Draws the entry count and pager. With rows it shows "Showing start to end of total" and
        /// page links; with an empty list it shows a fixed "Showing 0 to 0" line and a single page
        /// 1 button.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card-footer");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex align-items-center");

            if (teamStatusVM.teamStatusList != null && teamStatusVM.teamStatusList.Any())
            {
                builder.OpenElement(4, "div");
                builder.AddContent(5, "Showing ");
                // With 120 rows, 50 per page and currentPage 2, this line reads "Showing 51 to 100
                // of 120".
                builder.AddContent(6, GetStartIndex());
                builder.AddContent(7, " to ");
                builder.AddContent(8, GetEndIndex());
                builder.AddContent(9, " of ");
                builder.AddContent(10, totalRecords);
                builder.AddMarkupContent(11, " Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
                builder.CloseElement();

                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ms-auto");
                builder.OpenElement(14, "nav");
                builder.AddAttribute(15, "aria-label", "Page navigation");
                builder.AddAttribute(16, "class", "pagination-style-4");
                builder.OpenElement(17, "ul");
                builder.AddAttribute(18, "class", "pagination mb-0");

                RenderPagerButton(builder, 19, "Prev", IsFirstPage(), PrevPage);

                // Up to five pages each get a link. Past that, the first five get links and a
                // dropdown lists every page so later pages can still be reached; the dropdown is
                // labelled with the current page.
                if (totalPages <= 5)
                {
                    for (int i = 1; i <= totalPages; i++)
                    {
                        RenderPageLink(builder, 20, i);
                    }
                }
                else
                {
                    // In this branch totalPages is above 5, so the limit is always 5.
                    for (int i = 1; i <= Math.Min(totalPages, 5); i++)
                    {
                        RenderPageLink(builder, 21, i);
                    }

                    builder.OpenElement(22, "li");
                    builder.AddAttribute(23, "class", "page-item dropdown");
                    builder.OpenElement(24, "button");
                    builder.AddAttribute(25, "class", "page-link dropdown-toggle");
                    builder.AddAttribute(26, "id", "dropdownMenuLink");
                    builder.AddAttribute(27, "data-bs-toggle", "dropdown");
                    builder.AddAttribute(28, "aria-expanded", "false");
                    builder.AddContent(29, currentPage);
                    builder.CloseElement();
                    builder.OpenElement(30, "ul");
                    builder.AddAttribute(31, "class", "dropdown-menu scrollable-dropdown");
                    builder.AddAttribute(32, "aria-labelledby", "dropdownMenuLink");
                    builder.AddAttribute(33, "style", "max-height: 150px; overflow-y: auto;");
                    for (int i = 1; i <= totalPages; i++)
                    {
                        // Copies the loop variable, because a for loop shares one i across
                        // closures and every button would otherwise go to totalPages + 1.
                        int pageNumber = i;
                        builder.OpenElement(34, "li");
                        builder.OpenElement(35, "button");
                        builder.AddAttribute(36, "class", "dropdown-item " + (currentPage == pageNumber ? "active" : ""));
                        builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                        builder.AddContent(38, pageNumber);
                        if (currentPage == pageNumber)
                        {
                            // Hidden text lets screen readers announce which page is current.
                            builder.AddMarkupContent(39, "<span class=\"visually-hidden\">(current)</span>");
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // Next is disabled once currentPage equals totalPages.
                RenderPagerButton(builder, 40, "Next", IsLastPage(), NextPage);

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(41, "div");
                builder.AddContent(42, "Showing 0 to 0 of ");
                builder.AddContent(43, totalRecords);
                builder.AddMarkupContent(44, " Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
                builder.CloseElement();

                builder.OpenElement(45, "div");
                builder.AddAttribute(46, "class", "ms-auto");
                builder.OpenElement(47, "nav");
                builder.AddAttribute(48, "aria-label", "Page navigation");
                builder.AddAttribute(49, "class", "pagination-style-4");
                builder.OpenElement(50, "ul");
                builder.AddAttribute(51, "class", "pagination mb-0");

                RenderPagerButton(builder, 52, "Prev", IsFirstPage(), PrevPage);

                builder.OpenElement(53, "li");
                // Page 1 is marked active whenever currentPage is 1.
                builder.AddAttribute(54, "class", "page-item " + (currentPage == 1 ? "active" : ""));
                builder.OpenElement(55, "button");
                builder.AddAttribute(56, "disabled", IsFirstPage());
                builder.AddAttribute(57, "class", "page-link");
                builder.AddAttribute(58, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(1)));
                builder.AddContent(59, "1");
                builder.CloseElement();
                builder.CloseElement();

                RenderPagerButton(builder, 60, "Next", IsFirstPage(), PrevPage);

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes a Prev or Next item; disabled both styles the li and sets the button's disabled
        /// attribute, which blocks clicks in the browser.
        /// </summary>
        private void RenderPagerButton(RenderTreeBuilder builder, int sequence, string label, bool disabled, Func<Task> onClick)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "page-item " + (disabled ? "disabled" : ""));
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "class", "page-link");
            builder.AddAttribute(4, "disabled", disabled);
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
            builder.AddContent(6, label);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Marks the link active when it is the current page; pageNumber is a parameter, so each
        /// click lambda keeps its own value.
        /// </summary>
        private void RenderPageLink(RenderTreeBuilder builder, int sequence, int pageNumber)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "class", "page-link");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
            builder.AddContent(5, pageNumber);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Loads data only after the first render, since the user id comes from the authentication
        /// state asynchronously. The first paint shows an empty list, and the StateHasChanged in
        /// LoadData triggers the filled render.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                if (firstRender)
                {
                    UserId = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);

                    // Starts the selection id list empty before anything can be ticked.
                    teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
                    teamStatusVM.requestStatusByDate.SelectedDate = DateTime.Today;
                    // The service is queried with this string form of the date, so it must be set
                    // before LoadData runs.
                    teamStatusVM.updateAttendanceStatus.Date = teamStatusVM.requestStatusByDate.SelectedDate.ToString("yyyy-MM-dd");
                    await LoadData();
                }
            }
            catch (Exception ex)
            {
                // Any failure during startup is shown to the user as an error toast instead of
                // being thrown out of the lifecycle method.
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// One-based page number used by the footer and the page buttons.
        /// </summary>
        protected int currentPage { get; set; } = 1;
        /// <summary>
        /// Rows per page used to compute totalPages and the shown entry range.
        /// </summary>
        protected int pageSize { get; set; } = 50;
        private string UserId { get; set; }
        private int totalRecords { get; set; }
        private int totalPages { get; set; }
        /// <summary>
        /// True only when the list exists and at least one row is flagged; a null list yields false
        /// because null == true is false.
        /// </summary>
        private bool anyEmployeeSelected => teamStatusVM.teamStatusList?.Any(e => e.IsSelected) == true;
        /// <summary>
        /// Fetches the rows for updateAttendanceStatus.Date for the current team lead and replaces
        /// the list. It names each row from the team lead's employee list, sums the team's hours
        /// and re-renders. Without a UserId it skips the fetch and only re-renders.
        /// </summary>
        public async Task LoadData()
        {
            try
            {
                if (UserId != null)
                {
                    var teamStatuses = await teamStatusService.GetTeamStatusByTeamLead(UserId, teamStatusVM.updateAttendanceStatus.Date);
                    // Pending selection ids are dropped on every reload.
                    teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
                    // A null Model means there are no rows for the date: the list becomes empty
                    // and an info toast is shown.
                    if (teamStatuses.Model == null)
                    {
                        teamStatusVM.teamStatusList = teamStatuses.Model != null ? teamStatuses.Model : new List<TeamStatusModel>();
                        ToastService.ShowToast("No record available for this date", ToastType.Info);
                    }
                    else
                    {
                        teamStatusVM.teamStatusList = teamStatuses.Model != null ? teamStatuses.Model : new List<TeamStatusModel>();
                        totalRecords = teamStatuses.Model.Count();
                        // Rounds up, so 120 rows at 50 per page give 3 pages and exactly 50 rows
                        // give 1.
                        totalPages = (int)Math.Ceiling(totalRecords / (double)pageSize);

                        var empList = await teamStatusService.GetEmployeeByTeamLead(UserId);
                        foreach (var status in teamStatusVM.teamStatusList)
                        {
                            // Matches by comparing the employee's Id as a string with the row's
                            // string Id; rows with no match keep the Name they came with.
                            var employee = empList.Model.FirstOrDefault(e => e.Id.ToString() == status.Id);
                            if (employee != null)
                            {
                                status.Name = employee.Name;
                            }
                        }
                        // The totals cover every loaded row, not only the rows on the current
                        // page.
                        double totalUpworkHours = 0;
                        double totalBillingHours = 0;
                        double totalFixedHours = 0;
                        double totalNonBillableHours = 0;
                        foreach (var status in teamStatusVM.teamStatusList)
                        {
                            totalUpworkHours += status.UpworkHours;
                            totalBillingHours += status.BillingHours;
                            totalNonBillableHours += status.NonBillableHours;
                            totalFixedHours += status.FixedHours;
                        }
                        teamStatusVM.teamStatusHours.TeamUpworkHours = totalUpworkHours;
                        teamStatusVM.teamStatusHours.TeamBillingHours = totalBillingHours;
                        teamStatusVM.teamStatusHours.TeamNonBillableHours = totalNonBillableHours;
                        teamStatusVM.teamStatusHours.TeamFixedBillingHours = totalFixedHours;
                    }
                }
                // Needed because LoadData also runs from OnAfterRenderAsync, where Blazor does not
                // re-render on its own.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Reloads the list when the date input holds a parseable date; a cleared input sends an
        /// empty string, which fails the parse and shows a warning instead.
        /// </summary>
        private async Task HandleDateChange(ChangeEventArgs e)
        {
            if (DateTime.TryParse(e.Value.ToString(), out DateTime newDate))
            {
                if (e.Value is string dateString)
                {
                    DateTime dateTimeFormat = DateTime.Parse(dateString);
                    teamStatusVM.requestStatusByDate.SelectedDate = dateTimeFormat;
                    // Stores the date both as a DateTime for the input and as a yyyy-MM-dd string
                    // for the service query.
                    teamStatusVM.updateAttendanceStatus.Date = dateTimeFormat.ToString("yyyy-MM-dd");
                    await LoadData();
                    StateHasChanged();
                }
            }
            else
            {
                ToastService.ShowToast("Please select date", ToastType.Warning);
            }
        }

        // Method to handle checkbox value change
        private void ToggleSelectAll(ChangeEventArgs e)
        {
            // Casts the event value to bool, so it expects a checkbox event; it then sets every
            // row's flag to that value and appends each row's Id to the mail list.
            selectAllEmployees = (bool)e.Value;
            Console.WriteLine("selectAllEmployees :" + selectAllEmployees);

            foreach (var member in teamStatusVM.teamStatusList)
            {
                member.IsSelected = selectAllEmployees;
                teamStatusVM.sendWarningMailToEmployees.EmployeeId.Add(member.Id);
            }
            Console.WriteLine("teamStatusList :" + teamStatusVM.teamStatusList);
            StateHasChanged();
        }

        /// <summary>
        /// Sends the chosen attendance code for all ticked employees on the selected date, then
        /// clears the selection and reloads the rows. It does nothing when the list is empty.
        /// </summary>
        private async Task UpdateAttendanceStatus(int attendanceStatus)
        {
            try
            {
                if (teamStatusVM.teamStatusList.Count > 0 && teamStatusVM.teamStatusList.Any())
                {
                    // Rebuilds the id list from the IsSelected flags, so ids left from earlier
                    // checkbox events do not go into the request.
                    teamStatusVM.sendWarningMailToEmployees.EmployeeId.Clear();
                    foreach (TeamStatusModel selectTeamMember in teamStatusVM.teamStatusList)
                    {
                        if (selectTeamMember.IsSelected)
                        {
                            teamStatusVM.sendWarningMailToEmployees.EmployeeId.Add(selectTeamMember.Id);
                        }
                    }

                    // FilterByDate is the selected date formatted and parsed back, which keeps
                    // only its date part at midnight.
                    TeamStatusVM.PresenceStatus updateAttendanceStatus = new TeamStatusVM.PresenceStatus
                        {
                            EmpId = teamStatusVM.sendWarningMailToEmployees.EmployeeId,
                            FilterByDate = DateTime.Parse(teamStatusVM.requestStatusByDate.SelectedDate.ToString("yyyy-MM-dd")),
                            AttendanceStatus = attendanceStatus
                        };

                    var response = await teamStatusService.UpdateAttendanceStatus(updateAttendanceStatus);
                    // A null response counts as failure; the ticked rows are then left as they
                    // were.
                    if (response != null)
                    {
                        ToastService.ShowToast(response.Message, ToastType.Success);

                        foreach (var selectTeamMember in teamStatusVM.teamStatusList)
                        {
                            selectTeamMember.IsSelected = false;
                        }
                        selectAllEmployees = false;
                        // A new list is assigned instead of clearing the old one, so the request
                        // object built above keeps the ids it was sent with.
                        teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();

                        await LoadData();
                        StateHasChanged();
                    }
                    else
                    {
                        ToastService.ShowToast("Error while updating attendance", ToastType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Codes 1 to 6 follow the header buttons: Present, Absent, Leave, HalfDay, HalfDay Leave
        /// and Short Leave.
        /// </summary>
        private async Task PresentClick() => await UpdateAttendanceStatus(1);

        private async Task AbsentClick() => await UpdateAttendanceStatus(2);

        private async Task LeaveClick() => await UpdateAttendanceStatus(3);

        private async Task HalfDayClick() => await UpdateAttendanceStatus(4);

        private async Task HalfLeaveClick() => await UpdateAttendanceStatus(5);

        private async Task ShortLeaveClick() => await UpdateAttendanceStatus(6);

        // Method to handle checkbox value change for individual employee
        private void ToggleEmployeeSelection(ChangeEventArgs e, TeamStatusModel status)
        {
            // The checkbox event carries a bool; ticking adds the Id to the mail list, and
            // unticking removes one matching entry.
            status.IsSelected = (bool)e.Value;
            if (status.IsSelected)
            {
                teamStatusVM.sendWarningMailToEmployees.EmployeeId.Add(status.Id);
            }
            else
            {
                teamStatusVM.sendWarningMailToEmployees.EmployeeId.Remove(status.Id);
            }

            StateHasChanged();
        }

        /// <summary>
        /// Classifies a row with no stored attendance by its Upwork, fixed and non-billable hours;
        /// billing hours are not counted. Above 0 and up to 4 is Half Day, and 8 or more is
        /// Present. Everything else, including 0 and values between 4 and 8 such as 6, is Absent.
        /// </summary>
        private string CheckPresent(TeamStatusModel status)
        {
            double totalHours = status.UpworkHours + status.FixedHours + status.NonBillableHours;

            return totalHours switch
            {
                var hours when hours > 0 && hours <= 4 => "Half Day",
                var hours when hours >= 8 => "Present",
                _ => "Absent"
            };
        }

        /// <summary>
        /// Sends the fixed Description to every id in the selection list and clears the flags and
        /// the list on success; with an empty list it only shows a warning.
        /// </summary>
        private async Task SendWarningMail()
        {
            try
            {
                if (teamStatusVM.sendWarningMailToEmployees.EmployeeId.Count != 0 && teamStatusVM.sendWarningMailToEmployees.EmployeeId != null)
                {
                    teamStatusVM.sendWarningMailToEmployees.Description = "This is sample warning mail for testing";
                    var response = await teamStatusService.SendWarningMailAsync(teamStatusVM.sendWarningMailToEmployees);
                    if (response != null)
                    {
                        ToastService.ShowToast(response.Message, ToastType.Success);
                        teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
                        foreach (TeamStatusModel selectTeamMember in teamStatusVM.teamStatusList)
                        {
                            selectTeamMember.IsSelected = false;
                        }
                        selectAllEmployees = false;

                        StateHasChanged();
                    }
                    else
                    {
                        ToastService.ShowToast("Error while send an email", ToastType.Success);
                        teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
                        StateHasChanged();
                    }
                }
                else
                {
                    ToastService.ShowToast("Please select employee first", ToastType.Warning);
                }
            }
            catch(Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// First one-based entry number on the current page: page 3 at 50 per page gives 101.
        /// </summary>
        private int GetStartIndex()
        {
            return ((currentPage - 1) * pageSize) + 1;
        }

        /// <summary>
        /// Last entry number, capped at totalRecords: page 3 of 120 rows gives min(150, 120) = 120.
        /// </summary>
        private int GetEndIndex()
        {
            return Math.Min(currentPage * pageSize, totalRecords);
        }

        /// <summary>
        /// Moves back one page and reloads; on page 1 it does nothing.
        /// </summary>
        private async Task PrevPage()
        {
            if (currentPage > 1)
            {
                currentPage--;
                await LoadData();
            }
        }
        /// <summary>
        /// Moves forward one page and reloads; on the last page it does nothing.
        /// </summary>
        private async Task NextPage()
        {
            if (currentPage < totalPages)
            {
                currentPage++;
                await LoadData();
            }
        }

        /// <summary>
        /// Sets the page without a range check; its callers are the rendered links, which only pass
        /// numbers from 1 to totalPages.
        /// </summary>
        private async Task GotoPage(int page)
        {
            currentPage = page;
            await LoadData();
        }

        /// <summary>
        /// These two checks set the disabled state of the Prev and Next buttons.
        /// </summary>
        private bool IsFirstPage() => currentPage == 1;
        private bool IsLastPage() => currentPage == totalPages;
    }
}
