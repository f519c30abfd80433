/*
 * Renders a month grid of attendance for many employees: one row per employee, one column per day
 * of the selected month. Each past day shows the recorded status and hours, next to a biometric
 * log matched by employee number and date. Paging runs on every render through DynamicPaging, and
 * its result overwrites totalRecords, currentPage and pageSize. OnAfterRenderAsync then derives
 * totalPages from them for the Prev and Next checks. Month changes and button searches go to the
 * parent through onchangeDate and OnSearch, while the typing search box writes serachValue, which
 * is passed into paging directly. Clicking a biometric badge stores that log for the Bootstrap
 * modal, and export writes the full report list to an xlsx that is handed to JavaScript as Base64.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Models.Responses;
using ToastService = RenbeNor.Infrastructure.Services.ToastService.ToastService;
using ToastType = RenbeNor.Domain.Models.Toastr.ToastType;

namespace RenbeNor.Components.Attendance;

/// <summary>
/// currentPage, pageSize and totalRecords are rewritten from the paging result on each render, so
/// the handlers that change them only request a page; what is shown is whatever the next paging
/// call returns.
/// </summary>
public class MultipleUserAttendanceViewComponent : ComponentBase
{
    #region Parameter Inject

    /// <summary>
    /// Shows the warning for an empty button search and the error messages from export and from
    /// changing the page size.
    /// </summary>
    [Inject] private ToastService ToastService { get; set; } = null!;
    /// <summary>
    /// Read once in OnInitializedAsync to resolve UserID, which decides the profile link for each
    /// row.
    /// </summary>
    [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;
    #endregion Parameter Inject

    /// <summary>
    /// Enables the typing search box, whose text becomes serachValue and is passed into paging on
    /// the next render.
    /// </summary>
    [Parameter] public bool IsSearchAble { get; set; }

    /// <summary>
    /// Enables the search box with a button; its term reaches the parent only through OnSearch, on
    /// Enter or a click.
    /// </summary>
    [Parameter] public bool IsSearchForAttendance { get; set; }

    /// <summary>
    /// Enables the page-size select in the footer.
    /// </summary>
    [Parameter] public bool IsSortAble { get; set; }

    /// <summary>
    /// Receives the newly picked month as DateTime.ToString() text, so the receiver gets a
    /// culture-dependent string rather than a DateTime.
    /// </summary>
    [Parameter] public EventCallback<string> onchangeDate { get; set; }


    [Parameter] public EventCallback<int> ChangeCount { get; set; }
    [Parameter] public EventCallback<string> OnSearch { get; set; }

    [Parameter] public EventCallback<int> AttendanceReports { get; set; }

    /// <summary>
    /// Only Year and Month are used: they fix the number of day columns, the month and year that
    /// details must match, and the dates tested for weekend and past.
    /// </summary>
    [Parameter] public System.DateTime selectedDate { get; set; }
   
    /// <summary>
    /// The biometric log shown in the modal; GetBioMetricDetails replaces it when a badge is
    /// clicked, and OnInitializedAsync gives it an empty instance if it is null.
    /// </summary>
    public GetBioMatricAttendanceLogsResponse getBioMatricAttendance { get; set; } = null!;
        

    /// <summary>
    /// Passed into the paging call on every render; SearchAttandance sets it on each keystroke, and
    /// the onchange binder sets it again when the box loses focus.
    /// </summary>
    [Parameter] public string serachValue { get; set; } = null!;
    /// <summary>
    /// Text of the button search box, bound on input; it is sent to the parent only by
    /// TriggerSearch.
    /// </summary>
    private string serachInput = string.Empty;
    /// <summary>
    /// Although it is a parameter, each render overwrites it with the paging result's TotalItems,
    /// and the footer count and end index read that value.
    /// </summary>
    [Parameter] public int totalRecords { get; set; }
    /// <summary>
    /// Computed in OnAfterRenderAsync, after the render that set totalRecords and pageSize, so
    /// during a render it still holds the value from the previous one.
    /// </summary>
    public int totalPages { get; set; }

    /// <summary>
    /// One table row: employeeId picks the profile link, EmpNumber is matched against each
    /// biometric log's EmployeeCode, and name is shown and exported.
    /// </summary>
    public class MultipleUserAttendanceReport
    {
        public string employeeId { get; set; }
        public string name { get; set; }

        public string EmpNumber { get; set; }

        public int totalRecord { get; set; }

        /// <summary>
        /// Holds only the days that have a record; a day with no entry falls back to a weekend H, a
        /// fixed absent cell or "--".
        /// </summary>
        public List<UserAttendanceDetails> userAttendanceDetails { get; set; } = new();
    }

    /// <summary>
    /// A single recorded day: day chooses the column, dateTime must share the selected month and
    /// year and not be after today, and attendanceStatus chooses the style.
    /// </summary>
    public class UserAttendanceDetails
    {
        public DateTime dateTime { get; set; }
        public int day { get; set; }
        /// <summary>
        /// Hours as a decimal; FormatTime shows the two rounded decimals as the minutes part, so
        /// 8.5 becomes "08:50".
        /// </summary>
        public double threeTdayHours { get; set; }

        /// <summary>
        /// Looked up in AttendanceStatusStyles for each shown past day while the log list is
        /// non-null. Null uses the "A" style, and a code that is not a key throws
        /// KeyNotFoundException.
        /// </summary>
        public string attendanceStatus { get; set; }
    }

    /// <summary>
    /// Can arrive as the cascade named "Attendance" or as a normal parameter. The whole list is
    /// paged at render time and exported in full, not per page.
    /// </summary>
    [CascadingParameter(Name = "Attendance")]
    [Parameter]
    public List<MultipleUserAttendanceReport> multipleUserAttendanceReports { get; set; } = new();

    /// <summary>
    /// Searched linearly for every cell, by EmployeeCode and by AttendanceDate equal to that day at
    /// midnight, so a log whose date carries a time of day never matches.
    /// </summary>
    [Parameter]
    public List<GetBioMatricAttendanceLogsResponse> BioMatricAttendanceLogs { get; set; } = new();

    /// <summary>
    /// Consulted only when the current page has no rows: true shows a spinner, false shows "No
    /// records found".
    /// </summary>
    [Parameter]
    public bool AttendanceLoading { get; set; } = true;

    /// <summary>
    /// True while OnSearch runs; it disables the search input and button and makes TriggerSearch
    /// and HandleEnterKeyPress return at once.
    /// </summary>
    private bool AttendanceLoader = false;

    /// <summary>
    /// Starts at page 1 with 50 rows, matching the option that the page-size select marks as
    /// selected.
    /// </summary>
    public int currentPage { get; set; } = 1;
    public int pageSize { get; set; } = 50;
    /// <summary>
    /// Compares against totalPages from the last after-render pass, not the TotalPages of the
    /// paging result in the current render.
    /// </summary>
    private bool IsLastPage() => currentPage == totalPages;
    private bool IsFirstPage() => currentPage == 1;

    private readonly int _debounceDelay = 500;

    private System.Threading.Timer _debounceTimer;

    private string _typedValue;
    /// <summary>
    /// The signed-in user's id; a row whose employeeId equals it links to Profile/MyProfile instead
    /// of UserProfileDetails.
    /// </summary>
    public string UserID { get; set; }

    #region Render
    /// <summary>
    /// The integers passed to the builder are sequence numbers that Blazor's diff uses to match
    /// frames between renders, so each call keeps its own fixed number, even inside loops. Every
    /// Open call needs its matching Close in the same order, or the tree is malformed.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Styles for the disabled state and the round search button; they are emitted on each
        // render ahead of the markup.
        __builder.AddMarkupContent(0, "<style>\r\n\t.disabled {\r\n\tpointer-events: none; /* Disable clicks */\r\n\topacity: 0.5; /* Make it semi-transparent */\r\n\tcursor: not-allowed; /* Show disabled cursor */\r\n\t}\r\n\r\n\t.search_box {\r\n\tposition: relative;\r\n\t}\r\n\t.search-icon {\r\n\tposition: absolute;\r\n\ttop: 1px;\r\n\t/* background: transparent; */\r\n\tborder: 0;\r\n\tbox-shadow: none;\r\n\tpadding: 0;\r\n\tright: 3px;\r\n\twidth: 25px;\r\n\theight: 25px;\r\n\ttext-align: center;\r\n\tbackground: linear-gradient(145deg, #ffffff, #e6e6e6);\r\n\tborder-radius: 50px;\r\n\tcursor: pointer;\r\n\t}\r\n\r\n\t/* .search_box .form-control {\r\n\tpadding-left: 10px;\r\n\t} */\r\n\r\n\t.search-icon i {\r\n\tfont-size: 13px;\r\n\tposition: relative;\r\n\ttop: inherit;\r\n\ttransform: inherit;\r\n\tleft: inherit;\r\n\tcolor: #555;\r\n\t}\r\n\r\n\r\n\t.search-icon:hover {\r\n\tbox-shadow: 2px 2px 6px #aaa, -2px -2px 6px #ffffff;\r\n\ttransform: translateY(-2px);\r\n\t}\r\n\r\n\t.search-icon:active {\r\n\tbox-shadow: inset 4px 4px 8px #d1d1d1, inset -4px -4px 8px #ffffff;\r\n\ttransform: translateY(1px);\r\n\t}\r\n\r\n\t.search-icon:disabled {\r\n\tbackground: #f0f0f0;\r\n\tbox-shadow: none;\r\n\tcursor: not-allowed;\r\n\t}\r\n\r\n\r\n</style>");

        // page the reports and take over the paging state
        var pagedReports = RenbeNor.Utilitys.DynamicPaging.GetListWithPaging<MultipleUserAttendanceReport>(currentPage, pageSize, multipleUserAttendanceReports, serachValue, null, false);
        // From here on, the paging result is what feeds the footer text, the page buttons and the
        // export button's disabled state.
        totalRecords = pagedReports.TotalItems;
        currentPage = pagedReports.PageNumber;
        pageSize = pagedReports.PageSize;
        // Gives the number of day columns, e.g. February 2024 gives 29, so both the header loop
        // and the cell loop run over days 1 to 29.
        var daysInMonth = DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month);

        __builder.OpenElement(1, "div");
        __builder.AddAttribute(2, "class", "tab-pane active show");
        __builder.AddAttribute(3, "id", "AttandanceReport");
        __builder.AddAttribute(4, "role", "tabpanel");
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "card custom-card team_card");

        // header with month picker, search and export
        __builder.OpenElement(7, "div");
        __builder.AddAttribute(8, "class", "card-header justify-content-between awards_card_header");
        __builder.AddMarkupContent(9, "<div class=\"card-title\">Attendance</div>\r\n\r\n\t\t\t");
        __builder.OpenElement(10, "div");
        __builder.AddAttribute(11, "class", "filter-right d-flex gap-x-2");
        __builder.OpenElement(12, "div");
        __builder.AddAttribute(13, "class", "align-items-end d-flex gap-x-2 selectbox");
        __builder.AddMarkupContent(14, "<p class=\"fw-semibold mb-3\">Select Month </p>\r\n\t\t\t\t\t");
        __builder.OpenComponent<RenbeNor.Components.DatePicker.MonthYearPicker>(15);
        __builder.AddComponentParameter(16, "CurrentMonth", selectedDate);
        // Picking a month calls AttandanceReport, which clears the local list and passes the new
        // month up to the parent.
        __builder.AddComponentParameter(17, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, AttandanceReport));
        __builder.CloseComponent();
        __builder.CloseElement();

        // Live filter: each keystroke changes serachValue, and the paging call on the next render
        // receives it.
        if (IsSearchAble)
        {
            __builder.OpenElement(18, "div");
            __builder.AddAttribute(19, "class", "search_box");
            __builder.AddMarkupContent(20, "<i class=\"ri-search-line\" style=\"top:36%;\"></i>\r\n\t\t\t\t\t\t");
            __builder.OpenElement(21, "input");
            __builder.AddAttribute(22, "class", "form-control");
            __builder.AddAttribute(23, "type", "text");
            __builder.AddAttribute(24, "placeholder", "Search Here");
            // Every keystroke goes through SearchAttandance, which also resets to page 1 so that a
            // narrowed result isn't asked for a page beyond its end.
            __builder.AddAttribute(25, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, SearchAttandance));
            __builder.AddAttribute(26, "value", BindConverter.FormatValue(serachValue));
            // The onchange binder writes the same text into serachValue again when the box loses
            // focus.
            __builder.AddAttribute(27, "onchange", EventCallback.Factory.CreateBinder(this, value => serachValue = value, serachValue));
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
            __builder.CloseElement();
        }

        // Button search: typing only updates serachInput, and nothing reaches the parent until
        // Enter or a click.
        if (IsSearchForAttendance)
        {
            __builder.OpenElement(28, "div");
            __builder.AddAttribute(29, "class", "search_box position-relative");
            __builder.OpenElement(30, "input");
            __builder.AddAttribute(31, "class", "form-control with-icon");
            __builder.AddAttribute(32, "type", "text");
            __builder.AddAttribute(33, "placeholder", "Search Here");
            // Disabled while AttendanceLoader is true, so the term can't be edited during a
            // running search.
            __builder.AddAttribute(34, "disabled", AttendanceLoader);
            __builder.AddAttribute(35, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleEnterKeyPress));
            __builder.AddAttribute(36, "value", BindConverter.FormatValue(serachInput));
            // The binder on oninput keeps serachInput up to date on each keystroke, so Enter or
            // the button always sends the latest text.
            __builder.AddAttribute(37, "oninput", EventCallback.Factory.CreateBinder(this, value => serachInput = value, serachInput));
            __builder.SetUpdatesAttributeName("value");
            __builder.CloseElement();
            __builder.AddMarkupContent(38, "\r\n\t\t\t\t\t\t");
            __builder.OpenElement(39, "button");
            __builder.AddAttribute(40, "class", "search-icon");
            __builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, TriggerSearch));
            __builder.AddAttribute(42, "disabled", AttendanceLoader);
            __builder.AddAttribute(43, "title", "Search");
            __builder.AddMarkupContent(44, "<i class=\"ri-search-line\"></i>");
            __builder.CloseElement();
            __builder.CloseElement();
        }

        __builder.OpenElement(45, "div");
        __builder.AddAttribute(46, "class", "btn-list mt-md-0 mt-2");
        __builder.OpenElement(47, "button");
        // Disabled when the current page has no rows, although the export itself writes every
        // report in the list.
        __builder.AddAttribute(48, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportToExcelAsync));
        __builder.AddAttribute(49, "type", "button");
        __builder.AddAttribute(50, "class", "btn btn-primary btn-wave");
        __builder.AddAttribute(51, "disabled", !pagedReports.Data.Any());
        __builder.AddMarkupContent(52, "<i class=\"ri-file-excel-2-line me-2 align-middle\"></i>Export to Excel\r\n\t\t\t\t\t");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        // attendance table
        __builder.AddMarkupContent(53, "\r\n\t\t");
        __builder.OpenElement(54, "div");
        __builder.AddAttribute(55, "class", "row");
        __builder.OpenElement(56, "div");
        __builder.AddAttribute(57, "class", "col-sm-12");
        __builder.OpenElement(58, "div");
        __builder.AddAttribute(59, "class", "card custom-card team_card");
        __builder.OpenElement(60, "div");
        __builder.AddAttribute(61, "class", "card-body");
        __builder.OpenElement(62, "div");
        __builder.AddAttribute(63, "class", "table-responsive");
        __builder.OpenElement(64, "table");
        __builder.AddAttribute(65, "class", "table table-bordered text-nowrap attendance_layout mb-0");
        __builder.OpenElement(66, "thead");
        __builder.OpenElement(67, "tr");
        __builder.AddMarkupContent(68, "<th scope=\"col\">Name</th>");
        // One header cell per day, in the same order and count as the cells of each row below.
        for (var d = 1; d <= daysInMonth; d++)
        {
            __builder.OpenElement(69, "th");
            __builder.AddAttribute(70, "scope", "col");
            __builder.AddContent(71, d);
            __builder.CloseElement();
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(72, "\r\n\t\t\t\t\t\t\t\t");
        __builder.OpenElement(73, "tbody");

        // Rows render only when the current page has data; otherwise the loading flag chooses
        // between a spinner and the no-records row.
        if (pagedReports != null && pagedReports.Data.Any())
        {
            foreach (var item in pagedReports.Data)
            {
                __builder.OpenElement(74, "tr");
                __builder.OpenElement(75, "th");
                __builder.OpenElement(76, "div");
                __builder.AddAttribute(77, "class", "userName");
                __builder.OpenElement(78, "a");
                // The link goes to the user's own profile route for the signed-in user, and
                // otherwise to the details page for that employee id.
                __builder.AddAttribute(79, "href", "Profile/" + (UserID == item.employeeId ? "MyProfile" : "UserProfileDetails/" + item.employeeId));
                __builder.AddContent(80, item.name);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(81, "\r\n\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t");
                __builder.OpenElement(82, "div");
                __builder.AddAttribute(83, "class", "EMP_no");
                __builder.AddContent(84, "#");
                __builder.AddContent(85, item.EmpNumber);
                __builder.CloseElement();
                __builder.CloseElement();

                // Each column is resolved on its own: find a detail for that day, then choose
                // between the full badge cell, a holiday, an absent cell or "--".
                for (var i = 1; i <= daysInMonth; i++)
                {
                    var dayOfMonth = i;
                    // If more than one detail carries the same day, the first in list order wins.
                    var details = item.userAttendanceDetails.FirstOrDefault(a =>
                        a.day == dayOfMonth && a.dateTime.Month == selectedDate.Month && a.dateTime.Year == selectedDate.Year);
                    // Midnight of the column's day; it is used for the exact-date biometric match
                    // and for the weekend and past-date tests.
                    var date = new DateTime(selectedDate.Year, selectedDate.Month, dayOfMonth);

                    // A detail dated after today is treated as if it had no record, so it falls to
                    // the else branch and shows H on a weekend and "--" otherwise.
                    if (details != null && details.dateTime.Date <= DateTime.Now.Date)
                    {
                        // When the log list is null, a past or current day shows a fixed
                        // all-absent cell instead of the badges.
                        if (BioMatricAttendanceLogs != null)
                        {
                            var biometricDetails = BioMatricAttendanceLogs.FirstOrDefault(s => s.EmployeeCode == item.EmpNumber && s.AttendanceDate == date);
                            // A missing log or a null StatusCode yields the "A" style, so this
                            // call never gets a null key.
                            var biometricStyle = GetStatusStyle(biometricDetails?.StatusCode);
                            var attendanceStyle = GetStatusStyle(details.attendanceStatus);
                            // The main badge keeps the recorded style only when the status isn't
                            // "Ab" and a biometric log exists. For example, "P" with no log
                            // renders with the absent class and the label "AB".
                            var cellStyle = details.attendanceStatus != "Ab" && biometricDetails != null ? attendanceStyle : GetStatusStyle("Ab");

                            // A recorded holiday shows a bare H cell with no 3t or BM badges.
                            if (details.attendanceStatus == "H")
                            {
                                __builder.OpenElement(86, "td");
                                __builder.AddAttribute(87, "class", AttendanceStatusStyles["H"].Item1);
                                __builder.AddContent(88, "H");
                                __builder.CloseElement();
                            }
                            else
                            {
                                __builder.OpenElement(89, "td");
                                __builder.AddAttribute(90, "class", cellStyle.Item1);
                                __builder.OpenElement(91, "div");
                                __builder.AddAttribute(92, "class", "attendance_status_info");
                                __builder.OpenElement(93, "div");
                                __builder.AddAttribute(94, "class", "main_attendance_status " + cellStyle.Item2);
                                // Item3 is the short label from the style table; "Ab" is the
                                // fallback when it is null.
                                __builder.AddContent(95, cellStyle.Item3 ?? "Ab");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(96, "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
                                __builder.OpenElement(97, "div");
                                __builder.AddAttribute(98, "class", "_BM_attendance");
                                __builder.OpenElement(99, "div");
                                __builder.AddAttribute(100, "class", "attendance_status_3t");
                                // The 3t badge shows the raw recorded code and its hours, whatever
                                // the main badge decided.
                                __builder.AddMarkupContent(101, "<span class=\"attendance_info  renbeNor_info\">3t</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
                                __builder.OpenElement(102, "span");
                                __builder.AddAttribute(103, "class", "attendance_status renbeNor__attendance");
                                __builder.AddContent(104, details.attendanceStatus ?? "Ab");
                                __builder.CloseElement();
                                __builder.AddMarkupContent(105, "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
                                __builder.OpenElement(106, "span");
                                __builder.AddAttribute(107, "class", "attendance_time renbeNor-time");
                                __builder.AddContent(108, FormatTime(details.threeTdayHours));
                                __builder.CloseElement();
                                __builder.CloseElement();

                                // The BM badge shows the log's own code and duration. Clicking it
                                // stores that log for the modal, while the data-bs attributes open
                                // the modal through Bootstrap.
                                if (biometricDetails != null)
                                {
                                    __builder.OpenElement(109, "div");
                                    __builder.AddAttribute(110, "class", "attendance_status_bm " + biometricStyle.Item2);
                                    __builder.AddAttribute(111, "data-bs-toggle", "modal");
                                    __builder.AddAttribute(112, "data-bs-target", "#BM_attendance");
                                    __builder.AddAttribute(113, "title", "Biometric information");
                                    // The lambda captures this row's name and this cell's log, so
                                    // each badge opens its own record.
                                    __builder.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetBioMetricDetails(item.name, biometricDetails)));
                                    __builder.AddMarkupContent(115, "<span class=\"attendance_info renbeNor_info\">BM</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
                                    __builder.OpenElement(116, "span");
                                    __builder.AddAttribute(117, "class", "attendance_status  renbeNor__attendance");
                                    __builder.AddContent(118, biometricDetails.StatusCode);
                                    __builder.CloseElement();
                                    __builder.AddMarkupContent(119, "\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t");
                                    __builder.OpenElement(120, "span");
                                    __builder.AddAttribute(121, "class", "attendance_time renbeNor-time");
                                    // Duration is read as minutes, e.g. 485 is shown as 08:05.
                                    __builder.AddContent(122, FormatBioMetricTime(biometricDetails.Duration));
                                    __builder.CloseElement();
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    // No matching log gives a fixed BM badge of AB and 0.00.
                                    __builder.AddMarkupContent(123, "<div class=\"attendance_status_bm absent_status\"><span class=\"attendance_info renbeNor_info\">BM</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status  renbeNor__attendance\">AB</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div>");
                                }
                                __builder.CloseElement();
                                __builder.CloseElement();
                                __builder.CloseElement();
                            }
                        }
                        else if (date.Date <= DateTime.Now.Date)
                        {
                            __builder.AddMarkupContent(124, "<td><div class=\"attendance_status_info\"><div class=\"main_attendance_status absent_status\">Ab</div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"_BM_attendance\"><div class=\"attendance_status_3t absent_status\" title=\"3T Status\"><span class=\"attendance_info renbeNor_info\">3t</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status  renbeNor__attendance\">AB</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"attendance_status_bm absent_status\" data-bs-toggle=\"modal\" data-bs-target=\"#BM_attendance\" title=\"Biometric information\"><span class=\"attendance_info renbeNor_info\">BM</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status  renbeNor__attendance\">AB</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div></div></div></td>");
                        }
                        else
                        {
                            __builder.AddMarkupContent(125, "<td>--</td>");
                        }
                    }
                    else
                    {
                        // Reached for days with no record and for future-dated records; Saturdays
                        // and Sundays show H regardless of date.
                        if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                        {
                            __builder.OpenElement(126, "td");
                            __builder.AddAttribute(127, "class", AttendanceStatusStyles["H"].Item1);
                            __builder.AddContent(128, "H");
                            __builder.CloseElement();
                        }
                        else if (date.Date < DateTime.Now.Date)
                        {
                            __builder.AddMarkupContent(129, "<td class=\"absent\"><div class=\"attendance_status_info\"><div class=\"main_attendance_status absent_status\">Ab</div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"_BM_attendance\"><div class=\"attendance_status_3t\"><span class=\"attendance_info renbeNor_info\">3t</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_status renbeNor__attendance\">Ab</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"attendance_time renbeNor-time\">0.00</span></div>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<div class=\"attendance_status_bm bg-white\"><span class=\"attendance_info BM_info\">BM</span>\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t<span class=\"BM__attendance bg-white\">N/A</span></div></div></div></td>");
                        }
                        else
                        {
                            __builder.AddMarkupContent(130, "<td>--</td>");
                        }
                    }
                }
                __builder.CloseElement();
            }
        }
        else if (AttendanceLoading)
        {
            __builder.AddMarkupContent(131, "<tr><td class=\"text-center p-2 m-2\" colspan=\"33\"><div class=\"d-flex justify-content-center\"><div class=\"spinner-border\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div></div></td></tr>");
        }
        else
        {
            __builder.AddMarkupContent(132, "<tr><td colspan=\"33\"><div class=\"no-data-found py-4\">\r\n\t\t\t\t\t\t\t\t\t\t\t\t\tNo records found<i class=\"bi bi-exclamation-triangle ms-2 fw-semibold\"></i></div></td></tr>");
        }
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        // footer with entry count and paging
        __builder.AddMarkupContent(133, "\r\n\t\t\t\t");
        __builder.OpenElement(134, "div");
        __builder.AddAttribute(135, "class", "card-footer");
        __builder.OpenElement(136, "div");
        __builder.AddAttribute(137, "class", "pagination_layout");
        // Showing X to Y uses GetStartIndex and GetEndIndex, which rely on the currentPage and
        // pageSize that paging wrote back in this render.
        if (pagedReports != null && pagedReports.Data.Any())
        {
            __builder.OpenElement(138, "div");
            __builder.AddMarkupContent(139, "\r\n\t\t\t\t\t\t\t\tShowing ");
            __builder.AddContent(140, GetStartIndex());
            __builder.AddContent(141, " to ");
            __builder.AddContent(142, GetEndIndex());
            __builder.AddContent(143, " of ");
            __builder.AddContent(144, totalRecords);
            __builder.AddMarkupContent(145, " Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
            __builder.CloseElement();
        }
        else
        {
            __builder.AddMarkupContent(146, "<div>\r\n\t\t\t\t\t\t\t\tShowing 0 to 0 of 0 Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i></div>");
        }

        __builder.OpenElement(147, "div");
        __builder.AddAttribute(148, "class", "d-flex flex-wrap justify-content-between dataTable_filterBox");
        // The select is not bound to pageSize; ChangeShowEntries reads the chosen value, and 50 is
        // marked selected to match the initial size.
        if (IsSortAble)
        {
            __builder.OpenElement(149, "div");
            __builder.AddAttribute(150, "class", "d-flex gap-x-2 align-items-center");
            __builder.AddMarkupContent(151, "\r\n\t\t\t\t\t\t\t\t\tshow\r\n\t\t\t\t\t\t\t\t\t");
            __builder.OpenElement(152, "select");
            __builder.AddAttribute(153, "name", "showEntries");
            __builder.AddAttribute(154, "class", "form-control w70");
            __builder.AddAttribute(155, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangeShowEntries));
            __builder.OpenElement(156, "option");
            __builder.AddAttribute(157, "value", "10");
            __builder.AddContent(158, "10");
            __builder.CloseElement();
            __builder.AddMarkupContent(159, "\r\n\t\t\t\t\t\t\t\t\t\t");
            __builder.OpenElement(160, "option");
            __builder.AddAttribute(161, "value", "25");
            __builder.AddContent(162, "25");
            __builder.CloseElement();
            __builder.AddMarkupContent(163, "\r\n\t\t\t\t\t\t\t\t\t\t");
            __builder.OpenElement(164, "option");
            __builder.AddAttribute(165, "selected");
            __builder.AddAttribute(166, "value", "50");
            __builder.AddContent(167, "50");
            __builder.CloseElement();
            __builder.AddMarkupContent(168, "\r\n\t\t\t\t\t\t\t\t\t\t");
            __builder.OpenElement(169, "option");
            __builder.AddAttribute(170, "value", "100");
            __builder.AddContent(171, "100");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(172, " entries\r\n\t\t\t\t\t\t\t\t");
            __builder.CloseElement();
        }
        __builder.CloseElement();

        __builder.AddMarkupContent(173, "\r\n\t\t\t\t\t\t");
        __builder.OpenElement(174, "div");
        __builder.AddAttribute(175, "class", "pagination_pages");
        __builder.OpenElement(176, "nav");
        __builder.OpenElement(177, "ul");
        __builder.AddAttribute(178, "class", "pagination mb-0");
        __builder.OpenElement(179, "li");
        // Prev is disabled both through the CSS class and the button attribute when on page 1.
        __builder.AddAttribute(180, "class", "page-item " + (IsFirstPage() ? "disabled" : ""));
        __builder.OpenElement(181, "button");
        __builder.AddAttribute(182, "class", "page-link");
        __builder.AddAttribute(183, "disabled", IsFirstPage());
        __builder.AddAttribute(184, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
        __builder.AddContent(185, "Prev");
        __builder.CloseElement();
        __builder.CloseElement();

        // With five pages or fewer, every page gets its own numbered button.
        if (pagedReports.TotalPages <= 5)
        {
            for (var page = 1; page <= pagedReports.TotalPages; page++)
            {
                var pageNumber = page;
                __builder.OpenElement(186, "li");
                __builder.AddAttribute(187, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
                __builder.OpenElement(188, "button");
                __builder.AddAttribute(189, "class", "page-link");
                // pageNumber is copied per iteration so that each click handler goes to its own
                // page rather than to the loop's final value.
                __builder.AddAttribute(190, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                __builder.AddContent(191, pageNumber);
                __builder.CloseElement();
                __builder.CloseElement();
            }
        }
        else
        {
            // With more than five pages, only pages 1 to 5 get buttons (Min is always 5 in this
            // branch), followed by a dropup listing every page, labelled with the current page.
            for (var page = 1; page <= Math.Min(pagedReports.TotalPages, 5); page++)
            {
                var pageNumber = page;
                __builder.OpenElement(192, "li");
                __builder.AddAttribute(193, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
                __builder.OpenElement(194, "button");
                __builder.AddAttribute(195, "class", "page-link");
                __builder.AddAttribute(196, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                __builder.AddContent(197, pageNumber);
                __builder.CloseElement();
                __builder.CloseElement();
            }

            __builder.OpenElement(198, "li");
            __builder.AddAttribute(199, "class", "btn-group dropup");
            __builder.OpenElement(200, "button");
            __builder.AddAttribute(201, "type", "button");
            __builder.AddAttribute(202, "class", "page-link dropdown-toggle");
            __builder.AddAttribute(203, "data-bs-toggle", "dropdown");
            __builder.AddAttribute(204, "aria-expanded", "false");
            __builder.AddContent(205, currentPage);
            __builder.CloseElement();
            __builder.AddMarkupContent(206, "\r\n\t\t\t\t\t\t\t\t\t\t\t");
            __builder.OpenElement(207, "ul");
            __builder.AddAttribute(208, "class", "dropdown-menu scrollable-dropdown");
            __builder.AddAttribute(209, "style", "max-height: 150px; overflow-y: auto;");
            for (var page = 1; page <= pagedReports.TotalPages; page++)
            {
                var pageNumber = page;
                __builder.OpenElement(210, "li");
                __builder.OpenElement(211, "button");
                __builder.AddAttribute(212, "class", "dropdown-item " + (currentPage == pageNumber ? "active" : ""));
                __builder.AddAttribute(213, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                __builder.AddContent(214, pageNumber);
                // Screen readers hear "(current)" after the active page in the dropup.
                if (currentPage == pageNumber)
                {
                    __builder.AddMarkupContent(215, "<span class=\"visually-hidden\">(current)</span>");
                }
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
        }

        __builder.OpenElement(216, "li");
        // Next is disabled only when currentPage equals totalPages from the previous after-render
        // pass.
        __builder.AddAttribute(217, "class", "page-item " + (IsLastPage() ? "disabled" : ""));
        __builder.OpenElement(218, "button");
        __builder.AddAttribute(219, "class", "page-link");
        __builder.AddAttribute(220, "disabled", IsLastPage());
        __builder.AddAttribute(221, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextPage));
        __builder.AddContent(222, "Next");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        // biometric detail modal
        __builder.AddMarkupContent(223, "\r\n\r\n\r\n");
        // The modal with id BM_attendance, opened by the BM badges; it renders whatever
        // getBioMatricAttendance holds during this render, and the null-conditional reads show
        // empty text when it is null.
        __builder.OpenElement(224, "div");
        __builder.AddAttribute(225, "class", "modal fade BM_attendance_modal");
        __builder.AddAttribute(226, "id", "BM_attendance");
        __builder.OpenElement(227, "div");
        __builder.AddAttribute(228, "class", "modal-dialog modal-dialog-centered");
        __builder.AddAttribute(229, "role", "document");
        __builder.OpenElement(230, "div");
        __builder.AddAttribute(231, "class", "modal-content tx-size-sm");
        __builder.AddMarkupContent(232, "<div class=\"modal-header\"><h5 class=\"mb-0\">Biometric Detail</h5>\r\n\t\t\t\t<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button></div>\r\n\t\t\t");
        __builder.OpenElement(233, "div");
        __builder.AddAttribute(234, "class", "modal-body p-4 pb-5");
        __builder.OpenElement(235, "div");
        __builder.AddAttribute(236, "class", "BM_attendance_modalcontent");

        __builder.OpenElement(237, "div");
        __builder.AddAttribute(238, "class", "mainflex_box");
        __builder.AddMarkupContent(239, "<div class=\"leftBox\"><p><strong>Employee Name:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(240, "div");
        __builder.AddAttribute(241, "class", "rightBox");
        __builder.OpenElement(242, "p");
        __builder.AddContent(243, getBioMatricAttendance?.EmployeeName);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.AddMarkupContent(244, "\r\n\t\t\t\t\t");
        __builder.OpenElement(245, "div");
        __builder.AddAttribute(246, "class", "mainflex_box");
        __builder.AddMarkupContent(247, "<div class=\"leftBox\"><p><strong>Employee Number:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(248, "div");
        __builder.AddAttribute(249, "class", "rightBox");
        __builder.OpenElement(250, "p");
        __builder.AddContent(251, getBioMatricAttendance?.EmployeeCode);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.AddMarkupContent(252, "\r\n\t\t\t\t\t");
        __builder.OpenElement(253, "div");
        __builder.AddAttribute(254, "class", "mainflex_box");
        __builder.AddMarkupContent(255, "<div class=\"leftBox\"><p><strong>Attendance Date:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(256, "div");
        __builder.AddAttribute(257, "class", "rightBox");
        __builder.OpenElement(258, "p");
        // Only the date part of AttendanceDate is shown, in ISO order.
        __builder.AddContent(259, getBioMatricAttendance?.AttendanceDate.ToString("yyyy-MM-dd"));
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.AddMarkupContent(260, "\r\n\t\t\t\t\t");
        __builder.OpenElement(261, "div");
        __builder.AddAttribute(262, "class", "mainflex_box");
        __builder.AddMarkupContent(263, "<div class=\"leftBox\"><p><strong>Status Code:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(264, "div");
        __builder.AddAttribute(265, "class", "rightBox");
        __builder.OpenElement(266, "p");
        __builder.AddContent(267, getBioMatricAttendance?.StatusCode);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.AddMarkupContent(268, "\r\n\t\t\t\t\t");
        __builder.OpenElement(269, "div");
        __builder.AddAttribute(270, "class", "mainflex_box");
        __builder.AddMarkupContent(271, "<div class=\"leftBox\"><p><strong>Duration:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(272, "div");
        __builder.AddAttribute(273, "class", "rightBox");
        __builder.OpenElement(274, "p");
        // The raw Duration number is shown as is, and the next row formats the same value as
        // minutes into HH:MM.
        __builder.AddContent(275, (object)getBioMatricAttendance?.Duration);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.AddMarkupContent(276, "\r\n\t\t\t\t\t");
        __builder.OpenElement(277, "div");
        __builder.AddAttribute(278, "class", "mainflex_box");
        __builder.AddMarkupContent(279, "<div class=\"leftBox\"><p><strong>Duration Time:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(280, "div");
        __builder.AddAttribute(281, "class", "rightBox");
        __builder.OpenElement(282, "p");
        __builder.AddContent(283, FormatBioMetricTime(getBioMatricAttendance?.Duration));
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.AddMarkupContent(284, "\r\n\t\t\t\t\t");
        __builder.OpenElement(285, "div");
        __builder.AddAttribute(286, "class", "mainflex_box");
        __builder.AddMarkupContent(287, "<div class=\"leftBox\"><p><strong>In Time:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(288, "div");
        __builder.AddAttribute(289, "class", "rightBox");
        __builder.OpenElement(290, "p");
        // hh with tt gives a 12-hour clock with an AM/PM marker; the same format is used for Out
        // Time.
        __builder.AddContent(291, getBioMatricAttendance?.InTime.ToString("yyyy-MM-dd hh:mm tt"));
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.AddMarkupContent(292, "\r\n\t\t\t\t\t");
        __builder.OpenElement(293, "div");
        __builder.AddAttribute(294, "class", "mainflex_box");
        __builder.AddMarkupContent(295, "<div class=\"leftBox\"><p><strong>Out Time:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(296, "div");
        __builder.AddAttribute(297, "class", "rightBox");
        __builder.OpenElement(298, "p");
        __builder.AddContent(299, getBioMatricAttendance?.OutTime.ToString("yyyy-MM-dd hh:mm tt"));
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.AddMarkupContent(300, "\r\n\t\t\t\t\t");
        __builder.OpenElement(301, "div");
        __builder.AddAttribute(302, "class", "mainflex_box");
        __builder.AddMarkupContent(303, "<div class=\"leftBox\"><p><strong>Punch Record:</strong></p></div>\r\n\t\t\t\t\t\t");
        __builder.OpenElement(304, "div");
        __builder.AddAttribute(305, "class", "rightBox");
        __builder.OpenElement(306, "p");
        __builder.AddContent(307, getBioMatricAttendance?.PunchRecords);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();

        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
    #endregion Render

    /// <summary>
    /// Replaces null collections and a null modal record with empty ones, so the render's LINQ
    /// calls and the modal reads have something to work on, then resolves the signed-in user's id.
    /// It runs once, so later parameter updates don't pass through these checks.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        if (multipleUserAttendanceReports == null)
        {
            multipleUserAttendanceReports = new List<MultipleUserAttendanceReport>();
        }

        if (BioMatricAttendanceLogs == null)
        {
            BioMatricAttendanceLogs = new();
        }
        if(getBioMatricAttendance == null){
            getBioMatricAttendance = new GetBioMatricAttendanceLogsResponse();
        }

        UserID = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetUserIdAsync(AuthenticationStateProvider);
        await base.OnInitializedAsync();
    }

    /// <summary>
    /// Derives totalPages with a ceiling, e.g. 73 records at 50 per page gives 1.46, so 2 pages.
    /// Because it runs after rendering, Next and the last-page check only see the new count on the
    /// following render.
    /// </summary>
    protected override Task OnAfterRenderAsync(bool firstRender)
    {
        // lets get Total Pages

        totalPages = (int)Math.Ceiling((double)totalRecords / pageSize);

        return base.OnAfterRenderAsync(firstRender);
    }

    #region Attendance 
    /// <summary>
    /// Clears the local list first, so the table shows the spinner or no-data row until the parent
    /// supplies reports for the new month, then passes the date up as a string.
    /// </summary>
    private async Task AttandanceReport(DateTime newDate)
    {
        multipleUserAttendanceReports = new List<MultipleUserAttendanceReport>();
        await onchangeDate.InvokeAsync(newDate.ToString());
    }

    /// <summary>
    /// The loader is set and a render is forced before awaiting the parent, so the input and button
    /// are disabled during the search. The finally block clears it even if OnSearch throws, and the
    /// exception still propagates to the caller.
    /// </summary>
    private async Task TriggerSearch()
    {
        if (AttendanceLoader) return; // Prevent Further Process if Loading

        // Blank or whitespace-only terms never reach the parent; they only show a warning toast.
        if (string.IsNullOrWhiteSpace(serachInput))
        {
            ToastService.ShowToast("Please enter a search term.", ToastType.Warning);
            return; // Exit if the search input is empty
        }

        AttendanceLoader = true;
        await InvokeAsync(StateHasChanged);

        try
        {
            await OnSearch.InvokeAsync(serachInput); // Perform the search
        }
        finally
        {
            AttendanceLoader = false; // Re-enable button after search completes
            await InvokeAsync(StateHasChanged); // Update UI
        }
    }


    /// <summary>
    /// Only the Enter key starts a search, and it is ignored while one is already running.
    /// </summary>
    private async Task HandleEnterKeyPress(KeyboardEventArgs e)
    {
        if (AttendanceLoader) return; // Prevent Further Process if Loading

        if (e.Key == "Enter")
        {
            await TriggerSearch();
        }
    }

    /// <summary>
    /// Resets to page 1 and stores the raw text, which is null when the event value is null. The
    /// next render passes it into paging.
    /// </summary>
    private async void SearchAttandance(ChangeEventArgs e)
    {
        currentPage = 1;
        _typedValue = e.Value?.ToString(); // Store only the current input
        serachValue = _typedValue;
    }

    /// <summary>
    /// Waits at most 500 ms for the parent's search, then logs and carries on without cancelling
    /// it.
    /// </summary>
    private async Task PerformSearchAsync(string searchTerm)
    {
        try
        {
            // Simulate a timeout logic in case OnSearch hangs
           var timeoutTask = Task.Delay(500);
var onSearchTask = OnSearch.InvokeAsync(searchTerm);

// WhenAny does not rethrow a fault from onSearchTask, so the catch only sees exceptions thrown
// while the call is being started.
await Task.WhenAny(onSearchTask, timeoutTask);

if (!onSearchTask.IsCompleted)
{
    Console.WriteLine("Search exceeded timeout, proceeding...");
}
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("Error during search: " + ex.Message);
        }
        finally
        {
            // Renders in every case, whether the search finished, timed out or failed.
            StateHasChanged();
        }
    }
    #endregion Attendance 
    /// <summary>
    /// Maps a status code to its (cell class, badge class, label) tuple; null is treated as "A".
    /// Keys are matched case-sensitively, and a code outside the table throws KeyNotFoundException.
    /// </summary>
    public (string, string, string) GetStatusStyle(string statusCodesForReservation)
    {
        return statusCodesForReservation == null
            ? AttendanceStatusStyles["A"]
            : AttendanceStatusStyles[statusCodesForReservation];
    }
    /// <summary>
    /// Item1 is the td class, Item2 is added to the badge class, and Item3 is the visible label.
    /// "A", "AB" and "Ab" all give the same absent style with the label AB, and "WO" shows as a
    /// holiday H.
    /// </summary>
    private static Dictionary<string, (string, string, string)> AttendanceStatusStyles = new()
    {
        { "P", ("present", "Present_status", "P") },
        { "HA", ("halfDay", "halfDay_status", "HA") },
        { "HL", ("halfDay", "halfDay_status", "HL") },
        { "H", ("holiday", "", "H") },
        { "WO", ("holiday", "", "H") }, //here code is WO = Weekly Off, value is H
        { "A", ("absent", "absent_status", "AB") },
        { "L", ("leave", "Leave_status", "L") },
        { "AB", ("absent", "absent_status", "AB") },
        { "HA_CL", ("halfDay", "Leave_status", "½CL") },
        { "HA_LWP", ("halfDay", "Leave_status", "½LWP") },
        { "HA_PL", ("halfDay", "Leave_status", "½PL") },
        { "HA_SL", ("halfDay", "Leave_status", "½SL") },
        { "½P", ("holiday", "halfDayAbsent_status", "½P") },
        { "WOP", ("holiday", "Present_status", "WO½P") },
        { "HA_Leave", ("halfDay", "Leave_status", "HA_Leave") },
        { "SL", ("sickLeave", "Leave_status", "SL") },
        { "Ab", ("absent", "absent_status", "AB")},
    };
    /// <summary>
    /// Named constants for the codes used as keys in the style table; HP holds the "½P" text and
    /// WOP the "WOP" key.
    /// </summary>
    private static class StatusCodesForAttendance
    {
        public const string p = "P"; // Present
        public const string HA = "HA"; // Half Day
        public const string HL = "HL";
        public const string H = "H"; // Holiday
        public const string WO = "WO"; //weekend off
        public const string A = "A"; // Absent
        public const string L = "L"; // Leave
        public const string AB = "AB"; // Absent
        public const string HA_CL = "HA_CL"; // Half Day with 1 day salary deducted for Casual Leave
        public const string HA_LWP = "HA_LWP"; // Half Day with 1 day salary deducted for Leave without Pay
        public const string HA_PL = "HA_PL"; // Half Day with 1 day salary deducted for Privilege Leave
        public const string HA_SL = "HA_SL"; // Half Day with 1 day salary deducted for Sick Leave
        public const string HP = "½P";
        public const string WOP = "WOP";
        public const string HA_Leave = "HA_Leave";
        public const string SL = "SL"; //sick leave
        public const string Ab = "Ab"; // Absent
    }
     
    #region Export

    /// <summary>
    /// It must be supplied by the parent before export; SaveAsFileAsync receives the file name and
    /// the workbook as Base64.
    /// </summary>
    [Parameter]
    public JSInterop jsInterop { get; set; }
    /// <summary>
    /// Builds one worksheet: a bold grey header of Employee Name and the day numbers, then one row
    /// per report in the full list. Any exception ends the export and is shown as an error toast.
    /// </summary>
    private async Task ExportToExcelAsync()
    {
        try
        {
            // The license context is set before the package is created, which the library requires
            // before a package can be used.
            OfficeOpenXml.ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.Commercial; // Change License Type As Per Need.
            using (var package = new OfficeOpenXml.ExcelPackage())
            {
                var worksheet = package.Workbook.Worksheets.Add("Attendance Report");

                var headerRow = new List<string> { "Employee Name" };

                // lets Add dates
                for (var i = 1; i <= DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month); i++)
                {
                    headerRow.Add(i.ToString());
                }

                // Loading a single array into row 1 fills columns 1 through headerRow.Count, e.g.
                // 1 to 31 for a 30-day month.
                worksheet.Cells[1, 1, 1, headerRow.Count].LoadFromArrays(new List<object[]> { headerRow.ToArray() });
                worksheet.Cells[1, 1, 1, headerRow.Count].Style.Font.Bold = true;
                worksheet.Cells[1, 1, 1, headerRow.Count].Style.Fill.PatternType =
                    OfficeOpenXml.Style.ExcelFillStyle.Solid;
                worksheet.Cells[1, 1, 1, headerRow.Count].Style.Fill.BackgroundColor
                    .SetColor(System.Drawing.Color.LightGray);

                var row = 2;

                foreach (var client in multipleUserAttendanceReports)
                {
                    worksheet.Cells[row, 1].Value = client.name; // Add FullName 

                    // Cells are placed by the day field, not by position in the detail list.
                    // Column day + 1 lines up with the header column for that day.
                    for (var day = 0; day < client.userAttendanceDetails.Count; day++)
                    {
                        var attendance = client.userAttendanceDetails[day];
                        // For example, day 5 with status P and 8.5 hours goes to column 6 as
                        // "P(8.5)". The number is formatted in the current culture, and a later
                        // detail with the same day overwrites the earlier one.
                        worksheet.Cells[row, attendance.day + 1].Value =
                            $"{attendance.attendanceStatus}({attendance.threeTdayHours})";
                    }

                    row++;
                }


                using (var stream = new MemoryStream())
                {
                    package.SaveAs(stream);
                    // ToArray copies the whole stream regardless of its position, so no rewind is
                    // needed after SaveAs.
                    var buffer = stream.ToArray(); // Get the bytes of the Excel file
                    // The file name carries today's date, not the selected month.
                    var fileName = $"Attendance_{DateTime.Now:dd-MM-yyyy}.xlsx";
                    // Convert to Base64 and pass it to the JS function
                    await jsInterop.SaveAsFileAsync(fileName, Convert.ToBase64String(buffer));
                }
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }
    #endregion Export

    #region BioMetric 
    // void to get the bioMetric details
    public void GetBioMetricDetails(string employeeName,GetBioMatricAttendanceLogsResponse getBioMatricAttendanceLogs)
    {
        getBioMatricAttendance = new GetBioMatricAttendanceLogsResponse();
        getBioMatricAttendance = getBioMatricAttendanceLogs;
        getBioMatricAttendance.EmployeeName = employeeName;
    }

    // this Void to show the BioMertix Time in HH:MM format
    private string FormatBioMetricTime(int? time)
    {


        if (time == null)
        {
            return $"{0:D2}:{0:D2}";
        }
        else
        {
            var hours = time.Value / 60;
            var minutes = time.Value % 60;

            return $"{hours:D2}:{minutes:D2}";
        }

    }

    /// <summary>
    /// Rounds to two decimals in the invariant culture and shows the integer part as hours and the
    /// two decimals as the minutes field, e.g. 7.456 becomes "7.46" and then "07:46".
    /// </summary>
    private string FormatTime(double time)
    {
        string[] parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
        string hoursPart = parts[0];

        // The integer part always parses, because the "0.00" format with the invariant culture
        // always produces digits before the dot.
        int hours = int.Parse(hoursPart);

        // Add leading zero to the hours part if it's a single-digit number
        string formattedHours = hours < 10 ? $"0{hours}" : $"{hours}";

        // Extract and pad the minute part
        string minuteFormatted = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";
        string formattedTime = formattedHours + ":" + minuteFormatted;

        return formattedTime;
    }
    #endregion 

    #region pagination
    /// <summary>
    /// Goes back to page 1 before changing the size, so the old page number isn't applied to the
    /// new size. A value that can't be converted shows an error toast.
    /// </summary>
    private async void ChangeShowEntries(ChangeEventArgs args)
    {
        try
        {
          Console.WriteLine("TEST");
            currentPage = 1;
            pageSize = Convert.ToInt32(args.Value);
            StateHasChanged();
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }

    /// <summary>
    /// For example, page 2 with 50 rows per page starts at entry 51.
    /// </summary>
    private int GetStartIndex()
    {
        return (currentPage - 1) * pageSize + 1;
    }

    /// <summary>
    /// Capped by totalRecords, e.g. page 2 with 50 rows and 73 records ends at 73.
    /// </summary>
    private int GetEndIndex()
    {
        return Math.Min(currentPage * pageSize, totalRecords);
    }

    /// <summary>
    /// Only steps back above page 1; the re-render pages the list with the new number.
    /// </summary>
    private async Task PrevPage()
    {
        if (currentPage > 1)
        {
            currentPage--;
            StateHasChanged();
        }
    }

    /// <summary>
    /// The upper bound is totalPages from the last after-render pass.
    /// </summary>
    private async Task NextPage()
    {
        if (currentPage < totalPages)
        {
            currentPage++;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Stores the page without a range check and re-renders, so the paging call in the next render
    /// receives it as is.
    /// </summary>
    private async Task GotoPage(int page)
    {
        currentPage = page;
        StateHasChanged();

    }


    #endregion pagination

}
