/*
 * Renders a team lead's report page that lists timesheet entries for the employees, projects and
 * clients tied to the signed-in team lead, with a switchable per-month hours summary and Excel
 * export. On initialization it reads the user and department ids from the authentication state,
 * loads the three dropdown lists, then loads the detail report for the current filters. Each
 * filter handler updates one private filter field, hides the monthly view, clears its rows and
 * reloads the detail list, so every request is built from the shared fields employeeId, projectId,
 * clientId, fromDate and toDate. The isDisplay flag picks which of the two always-rendered tables
 * is visible and also which export path ExportToExcelAsync takes. BuildRenderTree builds the
 * markup in code, and each helper opens its own region so its sequence numbers start again at
 * zero.
 */
using System.Globalization;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Helpers.Excel;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Reports;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.TeamLead.Report
{
    /// <summary>
    /// Both Authorize attributes must be satisfied: the user has to be authenticated and pass the
    /// IsTeamLead policy before the page at /Teamlead/Reports renders inside the manager layout.
    /// </summary>
    [Layout(typeof(RenbeNor.Layout.Manager._managerLayout))]
    [Authorize(Policy = "IsTeamLead")]
    [Authorize]
    [Route("/Teamlead/Reports")]
    public class Reports : ComponentBase
    {

        #region Properties
        /// <summary>
        /// Assigned once, on the first render in OnAfterRenderAsync, and used only by the
        /// full-report export to hand the workbook to the browser.
        /// </summary>
        private JSInterop jsInterop = default!;
        /// <summary>
        /// Holds the three dropdown lists and both result lists that the markup reads; the loaders
        /// and handlers replace these lists rather than editing them.
        /// </summary>
        public ReportsVM reportVM { get; set; } = new ReportsVM();

        [Inject]
        private IEmployeeService? employeeService { get; set; }

        [Inject]
        private IProjectService? projectService { get; set; }

        [Inject]
        private IClientService? clientService { get; set; }

        [Inject]
        private IReportsService? reportsService { get; set; }

        [Inject]
        private AuthenticationStateProvider authentication { get; set; }

        [Inject]
        private ToastService toastService { get; set; }

        [Inject]
        private IJSRuntime jsRuntime { get; set; }

        /// <summary>
        /// Filled from the authentication state in OnInitializedAsync and passed to every dropdown
        /// loader, so those loads must run after it is set.
        /// </summary>
        private string teamLeaderId { get; set; } = string.Empty;
        /// <summary>
        /// An empty string means no employee filter; it matches the value of the Select Employee
        /// option, and both MonthlyHours and the monthly table require it to be non-empty.
        /// </summary>
        private string employeeId { get; set; } = string.Empty;
        private int? departmentId { get; set; }
        /// <summary>
        /// Starts as null and becomes 0 once the project dropdown changes to the placeholder or to
        /// a value that is not a positive integer; a positive value filters by that project.
        /// </summary>
        private int? projectId { get; set; }
        /// <summary>
        /// Zero stands for no client filter; it is the starting value and also what OnClientChange
        /// stores for the placeholder or for any non-positive or unparsable value.
        /// </summary>
        private int clientId { get; set; }
        private DateTime fromDate { get; set; } = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        private DateTime toDate { get; set; } = DateTime.Today;
        /// <summary>
        /// False shows the detail table and makes export write the full report; true, set only by
        /// MonthlyHours, shows the monthly table and makes export write the monthly summary.
        /// </summary>
        private bool isDisplay { get; set; } = false;
        /// <summary>
        /// While true, BuildRenderTree emits only the loader overlay, so the filters and tables are
        /// hidden during initial loading and during an export.
        /// </summary>
        private bool IsLoading { get; set; } = false;
        #endregion


        /// <summary>
        /// Loads in a fixed order: user id and department first, then the three dropdown lists,
        /// then the detail report, with the loader shown for the whole sequence.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            IsLoading = true;
            teamLeaderId = await Helper.GetUserIdAsync(authentication);
            var depId = await Helper.GetDepartmentIdAsync(authentication);
            // Convert.ToInt32 yields an int, so departmentId has a value after this line and the
            // departmentId!.Value read in GetProjectListByTeamLead can rely on it.
            departmentId = Convert.ToInt32(depId);

            await GetEmployeeListByTeamLead();
            await GetProjectListByTeamLead();
            await GetClientListByTeamLead();
            // The first report load covers the first of the month, fromDate's starting value, to
            // today, whether or not OnAfterRenderAsync has run yet.
            await GetReportsDetailsByTeamLead();

            IsLoading = false;
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                this.jsInterop = new JSInterop(jsRuntime);
                // Sets the From filter to the first day of the current month, for example the 1st
                // when today is the 17th, as it starts. No re-render or reload is triggered here.
                fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            }
        }
        private async Task GetEmployeeListByTeamLead()
        {
            // A null Model from the service becomes an empty list, so the dropdown renders just
            // its placeholder; the project and client loaders below follow the same rule.
            var employeeListByTeamLead = await employeeService!.GetEmployeeListByTeamLeadAsync(teamLeaderId);
            reportVM.EmployeeListByTeamLead = employeeListByTeamLead.Model ?? new List<SelectModel>();
        }
        private async Task GetProjectListByTeamLead()
        {
            var projectListByTeamLead = await projectService!.GetProjectListByTeamLeadAsync(teamLeaderId, departmentId!.Value);
            reportVM.ProjectListByTeamLead = projectListByTeamLead.Model ?? new List<SelectModel>();
        }
        private async Task GetClientListByTeamLead()
        {
            var clientListByTeamLead = await clientService!.GetClientListByTeamLeadIdAsync(teamLeaderId);
            reportVM.ClientListByTeamLead = clientListByTeamLead.Model ?? new List<SelectModel>();
        }
        private async Task GetReportsDetailsByTeamLead()
        {
            // Built only from the current filter fields; unlike the monthly request, no page
            // number or page size is set here.
            ReportsPaginationModel paginationModel = new ReportsPaginationModel()
            {
                EmployeeId = employeeId,
                ProjectId = projectId,
                ClientId = clientId,
                FromDate = fromDate,
                ToDate = toDate,
            };

            var reportsDetailsList = await reportsService!.GetReportsDetailsByTLAsync(paginationModel);
            reportVM.ReportsDetailsList = reportsDetailsList.Model ?? new List<RenbeNor.Domain.Models.Reports.Report>();
            // Requests a re-render as soon as the list is replaced; the handlers that call this
            // method call StateHasChanged again afterwards.
            StateHasChanged();
        }
        private async void OnEmployeeChange(ChangeEventArgs e)
        {
            // Every filter handler first switches back to the detail view and clears the monthly
            // rows, so a summary built for the old filters is neither shown nor exported with the
            // new ones.
            isDisplay = false;
            reportVM.MonthlyHoursReportList = new List<MonthlyHoursReport>();
            string? valueString = e.Value?.ToString();

            // Picking the Select Employee option, whose value is the empty string, clears the
            // employee filter.
            employeeId = !string.IsNullOrEmpty(valueString) ? valueString : string.Empty;
            await GetReportsDetailsByTeamLead();
            StateHasChanged();
        }
        private async void OnProjectChange(ChangeEventArgs e)
        {
            isDisplay = false;
            reportVM.MonthlyHoursReportList = new List<MonthlyHoursReport>();
            string? valueString = e.Value?.ToString();
            // Any value that is not a positive integer stores 0: for example "12" stores 12, while
            // the placeholder "0", "-3" or "abc" all store 0.
            if (int.TryParse(valueString, out int projectIdValue))
            {
                if (projectIdValue > 0)
                {
                    projectId = projectIdValue;
                }
                else
                {
                    projectId = 0;
                }
            }
            else
            {
                projectId = 0;
            }
            await GetReportsDetailsByTeamLead();
            StateHasChanged();
        }
        private async void OnClientChange(ChangeEventArgs e)
        {
            isDisplay = false;
            reportVM.MonthlyHoursReportList = new List<MonthlyHoursReport>();
            string? valueString = e.Value?.ToString();
            // Same rule as for projects: "5" stores 5, and the placeholder "0" or any non-numeric
            // value stores 0, the starting no-client value.
            if (int.TryParse(valueString, out int clientIdValue))
            {
                if (clientIdValue > 0)
                {
                    clientId = clientIdValue;
                }
                else
                {
                    clientId = 0;
                }
            }
            else
            {
                clientId = 0;
            }
            await GetReportsDetailsByTeamLead();
            StateHasChanged();
        }


        private async Task OnFromDateChange(ChangeEventArgs e)
        {
            isDisplay = false;
            reportVM.MonthlyHoursReportList = new List<MonthlyHoursReport>();
            // An unparsable value leaves fromDate unchanged, but the report is still reloaded
            // below.
            if (DateTime.TryParse(e.Value?.ToString(), out var fDate))
            {
                fromDate = fDate;
                // Keeps the range ordered by moving toDate forward: choosing the 20th as From
                // while To is the 10th moves To to the 20th.
                if (toDate < fDate)
                    toDate = fDate;
            }
            await GetReportsDetailsByTeamLead();
            StateHasChanged();
        }
        private async Task OnToDateChange(ChangeEventArgs e)
        {
            isDisplay = false;
            reportVM.MonthlyHoursReportList = new List<MonthlyHoursReport>();
            // No ordering check is made here; the To input's min attribute, set from fromDate in
            // BuildRenderTree, limits which dates the picker offers.
            if (DateTime.TryParse(e.Value?.ToString(), out var tDate))
                toDate = tDate;
            await GetReportsDetailsByTeamLead();
            StateHasChanged();
        }
        private async Task MonthlyHours()
        {
            // isDisplay is set before the employee check, so the monthly table is shown even when
            // the toast fires; with no employee that table shows its select-an-employee prompt.
            isDisplay = true;
            // Only employeeId is checked here; a project or client selection alone does not get
            // past this point.
            if (string.IsNullOrEmpty(employeeId))
            {
                toastService.ShowToast("Must select one among Employee or Project.", ToastType.Error);
                return;
            }
            // Unlike the detail request, this one asks for the first page of up to 200 rows.
            var paginationModel = new ReportsPaginationModel()
            {
                EmployeeId = employeeId,
                ProjectId = projectId,
                ClientId = clientId,
                FromDate = fromDate,
                ToDate = toDate,
                PageNumber = 1,
                PageSize = 200
            };

            var monthlyHoursReport = await reportsService!.GetMonthlyHoursReportByTLAsync(paginationModel);
            reportVM.MonthlyHoursReportList = monthlyHoursReport.Model ?? new List<MonthlyHoursReport>();
            StateHasChanged();
        }
        private async Task ExportToExcelAsync()
        {
            // Setting IsLoading swaps the whole page for the loader overlay until the finally
            // block clears it, whether or not the export throws.
            IsLoading = true;
            try
            {
                // The visible view decides what is exported: the monthly summary when isDisplay is
                // true, otherwise a freshly fetched detail report.
                if (isDisplay)
                {
                    await ExportMonthlyHoursAsync();
                }
                else
                {
                    await ExportFullReportAsync();
                }
            }
            catch (Exception ex)
            {
                // Any failure from the service, the workbook or the browser call is shown as a
                // toast instead of leaving the click handler.
                toastService.ShowToast(ex.Message, ToastType.DangerTransparent);
            }
            finally
            {
                IsLoading = false;
            }
        }
        private async Task ExportMonthlyHoursAsync()
        {
            // Exports the monthly rows already in memory without a new request; an empty list is
            // passed on as it is.
            ExportExcelFile.Initialize(jsRuntime);
            List<string>? sheetHeaders = new()
                {
                    "Month", "Upwork Hours", "Fixed Billing Hours", "Non Billable Hours",
                    "Productive Hours", "Monthly Potential Hours"
                };

            // Each row holds six values in the same order as sheetHeaders; a missing hour total
            // becomes 0 and prints as 00:00.
            List<object[]>? employeeReportList = reportVM.MonthlyHoursReportList.Select(monthlyReport => new object[]
            {
                monthlyReport.MonthYear ,
                FormatTime(monthlyReport.TotalUpworkHours.GetValueOrDefault()),
                FormatTime(monthlyReport.TotalFixedHours.GetValueOrDefault()),
                FormatTime(monthlyReport.TotalNonBillableHours.GetValueOrDefault()),
                FormatTime(monthlyReport.TotalProductiveHours.GetValueOrDefault()),
                FormatTime(monthlyReport.MonthlyPotentialHours.GetValueOrDefault()),
            }).ToList();
            // Looks up the selected employee's name and replaces spaces with underscores, so a
            // name such as First Last gives First_Last_MonthlyHoursReport; if no list entry has
            // that id the prefix is N/A.
            string? selectedEmployeeName = reportVM.EmployeeListByTeamLead
                .FirstOrDefault(e => e.Id == employeeId)?.Name.Replace(" ", "_") ?? "N/A";
            await ExportExcelFile.ExportToExcelAsync(selectedEmployeeName + "_MonthlyHoursReport", sheetHeaders, employeeReportList);
        }
        private async Task ExportFullReportAsync()
        {
            // Refetches with the current filters before writing, so the file reflects the latest
            // data rather than what was last shown; an empty result ends the export with no file
            // and no message.
            await GetReportsDetailsByTeamLead();
            if (reportVM.ReportsDetailsList == null || !reportVM.ReportsDetailsList.Any())
            {
                return;
            }
            // EPPlus requires a license context to be set before an ExcelPackage is created.
            OfficeOpenXml.ExcelPackage.LicenseContext = OfficeOpenXml.LicenseContext.Commercial;
            using (var package = new OfficeOpenXml.ExcelPackage())
            {
                var worksheet = package.Workbook.Worksheets.Add("Reports");

                // Nine header titles fill A1 to I1, matching the nine cells written for each data
                // row below; the Module column shown on screen is not exported.
                var headerRow = new List<string[]>
                {
                    new[]
                    {
                        "Date", "User Name", "Project Name", "Client Name",
                        "Profile Name", "Memo", "Upwork Hours", "Fixed Billing Hours", "Non-Billable Hours"
                    }
                };

                worksheet.Cells["A1:I1"].LoadFromArrays(headerRow);
                worksheet.Cells["A1:I1"].Style.Font.Bold = true;
                worksheet.Cells["A1:I1"].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                worksheet.Cells["A1:I1"].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.LightGray);

                // Data starts on row 2 under the header, one row per entry in list order; dates
                // are written as dd-MM-yyyy text and hours as text from FormatTime, not as
                // numbers.
                int row = 2;
                foreach (var client in reportVM.ReportsDetailsList)
                {
                    worksheet.Cells[row, 1].Value = client.Date.ToString("dd-MM-yyyy");
                    worksheet.Cells[row, 2].Value = client.EmployeeName;
                    worksheet.Cells[row, 3].Value = client.ProjectName;
                    worksheet.Cells[row, 4].Value = client.ClientName;
                    worksheet.Cells[row, 5].Value = client.ProfileName;
                    worksheet.Cells[row, 6].Value = client.Memo;
                    worksheet.Cells[row, 7].Value = FormatTime(client.UpworkHours);
                    worksheet.Cells[row, 8].Value = FormatTime(client.FixedHours);
                    worksheet.Cells[row, 9].Value = FormatTime(client.NonBillableHours);
                    row++;
                }


                // The workbook is saved to memory and passed to the browser as a Base64 string,
                // under a file name that carries today's date in dd-MM-yyyy form.
                using (var stream = new MemoryStream())
                {
                    package.SaveAs(stream);
                    byte[] buffer = stream.ToArray();
                    string fileName = $"Buildhours_{DateTime.Now:dd-MM-yyyy}.xlsx";
                    await jsInterop.SaveAsFileAsync(fileName, Convert.ToBase64String(buffer));
                }
            }
        }
        /// <summary>
        /// Builds an HH:MM-style string by splitting the two-decimal text of the value at the
        /// point: 7.5 gives "7.50", then hour "07" and minute "50", so "07:50"; 12.05 gives
        /// "12:05". The fraction digits are used as written rather than converted to sixtieths, and
        /// rounding to two places comes first, so 7.999 gives "08:00".
        /// </summary>
        private string FormatTime(double time)
        {
            // Invariant culture forces '.' as the separator; under a culture that uses ',' the
            // split would give one part and every minute would read 00.
            string[] parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
            string hour = parts[0];
            int hourInt = int.Parse(hour); // Convert to integer
            // Hours under ten get a leading zero, and larger hours keep all their digits, so
            // 125.25 gives "125:25".
            hour = hourInt < 10 ? $"0{hourInt}" : hourInt.ToString();
            string minute = parts.Length > 1 ? parts[1].PadRight(2, '0')[..2] : "00";
            return hour + ":" + minute;
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // While loading, only the loader markup is emitted and the rest of the tree is
            // skipped.
            if (IsLoading)
            {
                builder.AddMarkupContent(0, "<div id=\"global-load\"><img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\"></div>");
                return;
            }

            // Sequence numbers are fixed literals in source order so the renderer can diff the
            // tree; each helper takes one number from the caller and opens its own region.
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "col-xl-12");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "card custom-card team_card employee_status");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-header justify-content-between awards_card_header");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "filter-left d-flex gap-x-2");
            // The employee placeholder's value is the empty string while the project and client
            // placeholders use "0", matching what each change handler treats as no filter.
            RenderSelectFilter(builder, 11, "selectbox select_designation", OnEmployeeChange, string.Empty, "Select Employee", reportVM.EmployeeListByTeamLead);
            RenderSelectFilter(builder, 12, "selectbox select_designation", OnProjectChange, "0", "Select Project", reportVM.ProjectListByTeamLead);
            RenderSelectFilter(builder, 13, "selectbox select_designation me-6", OnClientChange, "0", "Select Client", reportVM.ClientListByTeamLead);
            // From has no minimum; To's minimum is the current fromDate, and both inputs are
            // capped at today.
            RenderDateFilter(builder, 14, "From:", "fromDeveloperReport", null, fromDate, OnFromDateChange, value => fromDate = value);
            RenderDateFilter(builder, 15, "To:", "toDeveloperReport", fromDate, toDate, OnToDateChange, value => toDate = value);
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "filter-right d-flex gap-x-2");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "btn-list mt-md-0 mt-2");
            builder.OpenElement(20, "button");
            builder.AddAttribute(21, "type", "button");
            // The Monthly Hours button only fetches and shows the summary; exporting it is a
            // separate click.
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, MonthlyHours));
            builder.AddAttribute(23, "class", "btn btn-primary btn-wave");
            builder.AddContent(24, "Monthly Hours");
            builder.CloseElement();
            builder.OpenElement(25, "button");
            builder.AddAttribute(26, "disabled", !(reportVM.ReportsDetailsList != null && reportVM.ReportsDetailsList.Count != 0) || reportVM.MonthlyHoursReportList == null && reportVM.MonthlyHoursReportList.Count < 0);
            builder.AddAttribute(27, "type", "button");
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportToExcelAsync));
            builder.AddAttribute(29, "class", "btn btn-primary btn-wave");
            builder.AddMarkupContent(30, "<i class=\"ri-file-excel-2-line me-2 align-middle\"></i>Export to Excel");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Both tables are always rendered, and their inline display styles, driven by
            // isDisplay, show exactly one of them.
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "card-body");
            RenderReportsTable(builder, 33);
            RenderMonthlyHoursTable(builder, 34);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderSelectFilter(RenderTreeBuilder builder, int sequence, string cssClass, Action<ChangeEventArgs> onChange, string defaultValue, string defaultText, ICollection<SelectModel>? options)
        {
            // The region gives this helper its own sequence space, so the numbers from 0 to 10
            // inside it do not clash with the caller's or with the other select filters.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.OpenElement(2, "select");
            builder.AddAttribute(3, "class", "form-control");
            // The handler is wrapped in an EventCallback bound to this component, so the page
            // re-renders after the handler returns.
            builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, onChange));
            builder.OpenElement(5, "option");
            builder.AddAttribute(6, "value", defaultValue);
            builder.AddContent(7, defaultText);
            builder.CloseElement();
            if (options != null && options.Count > 0)
            {
                // Every option reuses sequences 8 to 10 inside the loop, the usual pattern for
                // repeated elements; each option's value is the SelectModel Id.
                foreach (var option in options)
                {
                    builder.OpenElement(8, "option");
                    builder.AddAttribute(9, "value", option.Id);
                    builder.AddContent(10, option.Name);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Each date input carries two handlers: oninput calls the change method that reloads the
        /// report, and the onchange binder writes the parsed date back through setValue.
        /// </summary>
        private void RenderDateFilter(RenderTreeBuilder builder, int sequence, string label, string inputId, DateTime? minDate, DateTime value, Func<ChangeEventArgs, Task> onInput, Action<DateTime> setValue)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "align-items-end d-flex gap-x-2 selectbox");
            builder.AddMarkupContent(2, $"<p class=\"fw-semibold mb-2\">{label}</p>");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "input-group date-selectbox");
            builder.OpenElement(5, "input");
            // Clicking the field opens the browser's native date picker.
            builder.AddAttribute(6, "onclick", "this.showPicker()");
            if (minDate.HasValue)
            {
                builder.AddAttribute(7, "min", minDate.Value.ToString("yyyy-MM-dd"));
            }
            // The cap is today's date, taken from DateTime.Now at render time.
            builder.AddAttribute(8, "max", DateTime.Now.ToString("yyyy-MM-dd"));
            builder.AddAttribute(9, "id", inputId);
            builder.AddAttribute(10, "type", "date");
            builder.AddAttribute(11, "class", "form-control");
            builder.AddAttribute(12, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, onInput));
            // The value is formatted as yyyy-MM-dd with the invariant culture, the format a date
            // input expects.
            builder.AddAttribute(13, "value", BindConverter.FormatValue(value, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AddAttribute(14, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            // Tells the renderer that the onchange binding updates the value attribute, so it
            // keeps the value the browser holds in step during diffing.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderReportsTable(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "Upwork_table employee_table");
            // Hidden with display:none rather than removed, so switching views keeps this table's
            // elements in place.
            builder.AddAttribute(2, "style", "display:" + (!isDisplay ? "block" : "none"));
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "table-responsive theme_table theme_table_sm");
            builder.OpenElement(5, "table");
            builder.AddAttribute(6, "class", "table text-nowrap table-hover border table-bordered");
            builder.AddMarkupContent(7, "<thead><tr><th scope=\"col\">Name</th><th scope=\"col\" class=\"project-width\">Project Name</th><th scope=\"col\">Client Name</th><th scope=\"col\" class=\"module-width\">Module</th><th scope=\"col\" class=\"profile-width\">Profile</th><th scope=\"col\" class=\"memo-width\">Memo </th><th scope=\"col\">Upwork Hours</th><th scope=\"col\">Fixed Billing Hours</th><th scope=\"col\">Non Billable Hours</th></tr></thead>");
            if (reportVM.ReportsDetailsList != null && reportVM.ReportsDetailsList.Count > 0)
            {
                // A date header row is emitted whenever an entry's date differs from the previous
                // entry's, so grouping depends on list order: dates A, A, B, A yield three
                // headers.
                DateTime? lastDate = null;
                builder.OpenElement(8, "tbody");
                foreach (var report in reportVM.ReportsDetailsList)
                {
                    if (lastDate != report.Date)
                    {
                        builder.OpenElement(9, "tr");
                        builder.AddAttribute(10, "scope", "mainusers");
                        builder.OpenElement(11, "td");
                        builder.AddAttribute(12, "colspan", "10");
                        builder.AddAttribute(13, "class", "maindate");
                        builder.OpenElement(14, "div");
                        builder.AddAttribute(15, "class", "d-flex gap-x-2 badge align-items-center");
                        builder.OpenElement(16, "span");
                        builder.AddAttribute(17, "class");
                        builder.AddContent(18, report.Date.ToString("dd/MM/yyyy"));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        lastDate = report.Date;
                    }

                    RenderReportRow(builder, 19, report);

                    // One memo modal is rendered per entry, directly after its row inside the
                    // tbody, whether or not the entry has a memo; the row's Memo link opens it
                    // through the shared id.
                    builder.OpenComponent<RenbeNor.Components.Modal.ModalPop>(20);
                    // The modal id uses ProjectId and the row's position, so each row gets its own
                    // modal id.
                    builder.AddComponentParameter(21, "ModalId", GetMemoModalId(report));
                    builder.AddComponentParameter(22, "Title", "Memo");
                    builder.AddComponentParameter(23, "Content", report.Memo);
                    builder.AddComponentParameter(24, "DefaultMessage", "No Memo");
                    builder.AddComponentParameter(25, "IsTextArea", false);
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            else
            {
                // With no entries the table gets a single message row spanning nine columns.
                builder.AddMarkupContent(26, "<tr><td colspan=\"9\" class=\"text-center\">No records found.</td></tr>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderReportRow(RenderTreeBuilder builder, int sequence, RenbeNor.Domain.Models.Reports.Report report)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "tr");
            builder.OpenElement(1, "td");
            builder.OpenElement(2, "b");
            builder.AddContent(3, report.EmployeeName);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(4, "td");
            builder.AddContent(5, report.ProjectName);
            builder.CloseElement();
            builder.OpenElement(6, "td");
            builder.AddContent(7, report.ClientName);
            builder.CloseElement();
            builder.OpenElement(8, "td");
            builder.AddContent(9, report.ModuleName);
            builder.CloseElement();
            builder.OpenElement(10, "td");
            // Entries whose ProfileId is 1 show an empty Profile cell instead of their
            // ProfileName.
            builder.AddContent(11, report.ProfileId == 1 ? "" : report.ProfileName);
            builder.CloseElement();
            builder.OpenElement(12, "td");
            // The Memo link appears for any non-null memo, an empty string included; a null memo
            // leaves the cell blank.
            if (report.Memo != null)
            {
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "memo_ellipse");
                builder.OpenElement(15, "a");
                builder.AddAttribute(16, "class", "memo_cursor badge bg-primary-transparent fs-12 fw-normal hover-effect");
                builder.AddAttribute(17, "data-bs-toggle", "modal");
                // The target must match the id given to the ModalPop in RenderReportsTable, which
                // is why both call GetMemoModalId for the same entry.
                builder.AddAttribute(18, "data-bs-target", $"#{GetMemoModalId(report)}");
                builder.AddContent(19, "Memo...");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.OpenElement(20, "td");
            builder.AddContent(21, FormatTime(report.UpworkHours));
            builder.CloseElement();
            builder.OpenElement(22, "td");
            builder.AddContent(23, FormatTime(report.FixedHours));
            builder.CloseElement();
            builder.OpenElement(24, "td");
            builder.AddAttribute(25, "class", "text-danger");
            builder.AddContent(26, FormatTime(report.NonBillableHours));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private string GetMemoModalId(RenbeNor.Domain.Models.Reports.Report report)
        {
            // The index comes from IndexOf on a new copy of the list and is computed twice per
            // entry, for the link and for the modal, so both match while the list is unchanged;
            // project 7 at position 3 gives MemoModal_7_3, and a null list gives index -1.
            int index = reportVM.ReportsDetailsList?.ToList().IndexOf(report) ?? -1;
            return $"MemoModal_{report.ProjectId}_{index}";
        }

        private void RenderMonthlyHoursTable(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "table-responsive theme_table");
            // The display value is the reverse of the detail table's, so only one of the two shows
            // at a time.
            builder.AddAttribute(2, "style", "display:" + (!isDisplay ? "none" : "block"));
            builder.OpenElement(3, "table");
            builder.AddAttribute(4, "class", "table text-nowrap table-hover border table-bordered");
            // Without a selected employee the table shows a prompt instead of headers, whatever
            // the monthly list holds.
            if (!string.IsNullOrEmpty(employeeId))
            {
                builder.AddMarkupContent(5, "<thead><tr><th scope=\"col\">Month</th><th scope=\"col\">Upwork Hours</th><th scope=\"col\">Fixed Billing Hours</th><th scope=\"col\">Non Billable Hours</th><th scope=\"col\">Productive Hours</th><th scope=\"col\">Monthly Potential Hours</th></tr></thead>");
                if (reportVM.MonthlyHoursReportList != null && reportVM.MonthlyHoursReportList.Count > 0)
                {
                    builder.OpenElement(6, "tbody");
                    foreach (var monthlyReport in reportVM.MonthlyHoursReportList)
                    {
                        builder.OpenElement(7, "tr");
                        builder.OpenElement(8, "td");
                        builder.AddContent(9, monthlyReport.MonthYear);
                        builder.CloseElement();
                        builder.OpenElement(10, "td");
                        builder.AddContent(11, FormatTime(monthlyReport.TotalUpworkHours.GetValueOrDefault()));
                        builder.CloseElement();
                        builder.OpenElement(12, "td");
                        builder.AddContent(13, FormatTime(monthlyReport.TotalFixedHours.GetValueOrDefault()));
                        builder.CloseElement();
                        builder.OpenElement(14, "td");
                        builder.AddAttribute(15, "class", "text-danger");
                        builder.AddContent(16, FormatTime(monthlyReport.TotalNonBillableHours.GetValueOrDefault()));
                        builder.CloseElement();
                        builder.OpenElement(17, "td");
                        builder.AddAttribute(18, "class", "text-success");
                        builder.OpenElement(19, "b");
                        // Productive and potential hours are shown in bold with the text-success
                        // class, while non-billable hours use text-danger as in the detail table.
                        builder.AddContent(20, FormatTime(monthlyReport.TotalProductiveHours.GetValueOrDefault()));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.OpenElement(21, "td");
                        builder.AddAttribute(22, "class", "text-success");
                        builder.OpenElement(23, "b");
                        builder.AddContent(24, FormatTime(monthlyReport.MonthlyPotentialHours.GetValueOrDefault()));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(25, "<tr><td colspan=\"9\" class=\"text-center\">No records found.</td></tr>");
                }
            }
            else
            {
                builder.AddMarkupContent(26, "<td colspan=\"9\" class=\"text-center\">Please Select An Employee First.</td>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
