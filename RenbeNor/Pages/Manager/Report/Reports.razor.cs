/*
 * Serves the manager reports page at /admin/reports, where each tab (project, developer, profile,
 * team, attendance, full and monthly reports) is loaded by a method that builds a request from
 * shared filter state, calls a report service and stores the result in view-model fields. That
 * shared state includes the date filter, the department and manager selected in adminService, and
 * one sortColumn/sortOrder/isAscending set used by every tab's sort handler. On initialisation an
 * activeTab query value picks one tab's loader; without it a month-to-date filter is set and five
 * loads run concurrently. The first render then pushes the tab choice to JavaScript and strips the
 * query string. Project and developer requests each carry their own CancellationTokenSource, so a
 * newer search or sort can cancel the request still in flight.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using RenbeNor.Application.Common.CurrentUser;
using RenbeNor.Application.Consts.ReportConstants;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IRepositories.IAPIRepository;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Application.Interfaces.IServices.IReports.Manger;
using RenbeNor.Application.Interfaces.IServices.IUpworkProfile;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Auth;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Upwork;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using System.Web;
using RenbeNor.Domain.Consts.EmployeeStatus;


namespace RenbeNor.Pages.Manager.Report
{
    [Authorize]
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/admin/reports")]
    public partial class Reports : ComponentBase
    {
       #region DeclareParameters
        /// <summary>
        /// Created only on the first render in OnAfterRenderAsync, so it is null during
        /// OnInitializedAsync and the first render.
        /// </summary>
        private JSInterop jsInterop;
        [Inject] private AdminService hODService { get; set; }
        [Inject] private ToastService ToastService { get; set; }
        [Inject] private IReportsService reportsService { get; set; }
        [Inject] protected IJSRuntime JSRuntime { get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }
        [Inject] private IEmployeeReportForManagerService employeeReportForManagerService { get; set; }
        [Inject] protected IProjectDetailService projectdetailService { get; set; }
        [Inject] private IAuthorizationService AuthorizationService { get; set; }
        private string userId { get; set; }
        [Inject] private IEmployeeService employeeService { get; set; }
        [Inject] private IProjectService projectService { get; set; }
        [Inject] private IClientService clientService { get; set; }
        [Inject] private NavigationManager navigation { get; set; }
        [Inject] protected IUpworkProfileService UpworkProfileService { get; set; }
        [Inject] protected IEmployeeStatusService employeeStatusService { get; set; }
        private AuthorizationResult _teamLeadAuthorizationResult;
        private int? currentHiringStatus;

        private int? currentBillingStatus;

        public string devloperName { get; set; }
        /// <summary>
        /// Page counts are derived as the ceiling of the matching record count divided by that
        /// tab's page size, after each successful load.
        /// </summary>
        private int totalPagesDeveloperReport { get; set; }
        private int totalPagesProfileReport { get; set; }
        private int totalPagesAttendance { get; set; }
        private int totalPagesProjectReport { get; set; }
        private int totalPagesEmployeeReport { get; set; }
        private int totalRecordsEmployeeReport { get; set; }
        private int totalRecordsDeveloperReport { get; set; }
        private int totalRecordsProfileReport { get; set; }
        private int totalRecordsProjectReport { get; set; }
        private int totalRecordsAttendance { get; set; }
        public int departmentId { get; set; }
        public string toDate { get; set; }
        public string fromDate { get; set; }
        public string employeeReportSearchValue { get; set; }
        public string teamReportSearchValue { get; set; }
        public string ProfileReportSearchValue { get; set; }
        /// <summary>
        /// These predicates compare the current page with the derived page count; when a load finds
        /// no records the count is 0, so page 1 is first but not last.
        /// </summary>
        private bool IsFirstPageEmployeeReport() => currentPageEmployeeReport == 1;
        private bool IsFirstPageProfileReport() => currentPageProfileReport == 1;
        private bool IsLastPageEmployeeReport() => currentPageEmployeeReport == totalPagesEmployeeReport;
        private bool IsLastPageProfileReport() => currentPageProfileReport == totalPagesProfileReport;
        private bool IsFirstPageDeveloperReport() => currentPageDeveloperReport == 1;
        private bool IsLastPageDeveloperReport() => currentPageDeveloperReport == totalPagesDeveloperReport;
        /// <summary>
        /// Passed unchanged as HiringStatus and BilingType in the project report request.
        /// </summary>
        private int? ProjectHiringStatus;
        private int? ProjectBillingStatus;
        private bool IsFirstPageProjectReport() => currentPageProjectReport == 1;
        private bool IsLastPageProjectReport() => currentPageProjectReport == totalPagesProjectReport;
        private string currentProjectStatus;

        private string DeveloperSearchInput { get; set; }
        private string ProjectReportSearchInput { get; set; }
        private AuthorizationResult _AuthorizationResult;
        public string EmployeeID { get; set; }
        public string ProjectId { get; set; }
        public string ClientId { get; set; }
        public string ProjectID { get; set; }
        private string AdminDashboardDepartmentID { get; set; }
        /// <summary>
        /// Filled by GetBioMatricAttendanceLogs; a response with a null Model leaves the previous
        /// list in place.
        /// </summary>
        public List<GetBioMatricAttendanceLogsResponse> bioMatricAttendanceLogsResponses { get; set; } = new();
        #endregion
        #region OnInitializedAsync
        
        /// <summary>
        /// OnInitializedAsync method is used to get the initial data.
        /// This method is called when the component is initialized.
        /// </summary>
        /// <returns></returns>
        string activeTab { get; set; }
        private int selectedShowEntries { get; set; }
        /// <summary>
        /// Any activeTab other than "WorkProgression" or "PaymentPending" loads nothing here. With
        /// no activeTab, the date filter is set to the first of the current month through today
        /// before the concurrent load. The finally block clears IsLoading and re-renders through
        /// InvokeAsync even when a loader throws.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                IsLoading = true;
                Uri uri = navigation.ToAbsoluteUri(navigation.Uri);
                var query = HttpUtility.ParseQueryString(uri.Query);
                activeTab = query.Get("activeTab");
                if (!string.IsNullOrEmpty(activeTab))
                {
                    switch (activeTab)
                    {
                        case "WorkProgression":
                            // Awaiting an incomplete task lets Blazor render the component once
                            // with IsLoading set before the report request begins.
                            await Task.Delay(2);
                            await GetWorkInHandReport();
                            break;

                        case "PaymentPending":
                            await Task.Delay(2);
                            await GetPaymenetPendingList();
                            break;
                    }
                }
                else
                {
                    await Task.Delay(2);
                    // For example, when currentDate falls in the middle of a month, the range runs
                    // from day 1 of that month up to DateTime.Today.
                    DateTime defaultFromDate = new DateTime(currentDate.Year, currentDate.Month, 1);
                    employeeReportForManagerVM.filterReportsByDate = new Domain.ViewModels.Reports.Manager.EmployeeReportForManagerVM.FilterReportsByDate() { FromDate = defaultFromDate, ToDate = DateTime.Today };
                    await LoadAllDataConcurrently(); 
                }
            }
            finally
            {
                IsLoading = false;
                await InvokeAsync(StateHasChanged);
            }
        }
        private async Task LoadAllDataConcurrently()
        {
            // The five loads run concurrently and share this component's fields. WhenAll completes
            // only after all of them finish and rethrows if any faulted; GetUpworkProfileTypes
            // catches its own errors and shows a toast instead.
            await Task.WhenAll(GetProjectReports(), 
                GetHiringStatuses(), GetBilingStatus(), GetUpworkProfileTypes(), ChangeEventAsync());
        }

        /// <summary>
        /// GetLeftPart(UriPartial.Path) keeps scheme, host and path but drops the query and
        /// fragment. replace: true swaps the current history entry instead of adding one, and
        /// forceLoad: false keeps the running component.
        /// </summary>
        private void RemoveQueryString()
        {
            Uri uri = navigation.ToAbsoluteUri(navigation.Uri);
            string baseUrl = uri.GetLeftPart(UriPartial.Path);
            navigation.NavigateTo(baseUrl, forceLoad: false, replace: true);
        }
        /// <summary>
        /// Cancels the previous project request before starting a new one. The source must already
        /// exist here, since only GetProjectReports creates it when it is null.
        /// </summary>
        public async Task OnSearchProjectReports()
        {
            projectReportsCancellationToken.Cancel();
            projectReportsCancellationToken = new CancellationTokenSource();
            await GetProjectReports();
        }
        /// <summary>
        /// Marks the project tab active and clears the search text of every other tab, while
        /// ProjectReportSearchInput is kept. The early StateHasChanged shows the loading state
        /// before the request is awaited.
        /// </summary>
        private async Task GetProjectReports()
        {
            IsLoading = true;
            currentTab = "Project";
            searchValueWorkInHand = string.Empty;
            searchValuePayment = string.Empty;
            teamReportSearchValue = string.Empty;
            employeeReportSearchValue = string.Empty;
            DeveloperSearchInput = string.Empty;
            searchValue = string.Empty;
            StateHasChanged();

            ReportsManagerPaginationModel paginationModel = new ReportsManagerPaginationModel()
            {
                
                PageNumber = currentPageProjectReport,
                PageSize = pageSizeProjectReport,
                StartDate = employeeReportForManagerVM.filterReportsByDate.StartDate,
                HoursFrom = employeeReportForManagerVM.filterReportsByDate.FromDate,
                HoursTo = employeeReportForManagerVM.filterReportsByDate.ToDate,
                DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                TeamAdminId = adminService.SelectedManager,
                SearchValue = ProjectReportSearchInput,
                SortColumn=sortColumn,
                SortOrder=sortOrder, 
                HiringStatus= ProjectHiringStatus,
                BilingType= ProjectBillingStatus
            };

            // Creates the source lazily on the first load, so the first request gets a live token.
            if (projectReportsCancellationToken == null)
            {
                projectReportsCancellationToken = new CancellationTokenSource();
            }
            var response = await reportsService.GetActiveProjectReportAsync(paginationModel, projectReportsCancellationToken.Token);
            if (response.Model != null)
            {
                // A null Results list becomes an empty list, so the table and CalculateTotals can
                // iterate it.
                projectReportsVM.projectReportList = response.Model.Results ?? new List<RenbeNor.Domain.Models.Reports.ProjectReport>();
                totalRecordsProjectReport = response.Model.TotalCount;
                // The double cast avoids integer division: 45 records with a page size of 20 give
                // 2.25, which rounds up to 3 pages.
                totalPagesProjectReport = (int)Math.Ceiling(((double)totalRecordsProjectReport / pageSizeProjectReport));
                CalculateTotals();
                IsLoading = false;
            }
            else
            {
                // The cancellation text means a newer request replaced this one. The list, counts
                // and IsLoading are then left as they are for the newer request to set.
                if (response.Message[0].Equals("The operation was canceled."))
                {

                }
                else
                {
                    projectReportsVM.projectReportList = new List<RenbeNor.Domain.Models.Reports.ProjectReport>();
                    totalRecordsProjectReport = 0;
                    totalPagesProjectReport = 0;
                    IsLoading = false;
                }
            }
            StateHasChanged();
        }
        public async Task GetBioMatricAttendanceLogs()
        {

            // The attendance request filters by the selected department, page and searchValue, and
            // is sent together with selectedDate.
            int DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent);
            var UesrID = await Helper.GetUserIdAsync(authenticationStateProvider);
            PaginationModel paginationModel = new PaginationModel()
            {
                DepartmentId = DepartmentId,
                PageNumber = currentPageAttendance,
                PageSize = pageSizeAttendance,
                SearchValue = searchValue
            };

            var response = await employeeStatusService.GetBioMatricAttendanceLogs( paginationModel, selectedDate);
            if (response.Model != null)
            {

                bioMatricAttendanceLogsResponses = response.Model;
                
            }
            StateHasChanged();
        }
        /// <summary>
        /// Clicking the current column again flips asc to desc or back, with isAscending kept in
        /// step. A new column always starts ascending, and either case reloads the project report.
        /// </summary>
        private async Task SortReports(string column)
        {
            if (sortColumn == column)
            {
                sortOrder = sortOrder == "asc" ? "desc" : "asc";
                isAscending = !isAscending;
            }
            else
            {
                sortColumn = column;
                sortOrder = "asc";
                isAscending = true;
            }
            await GetProjectReports();
        }
        /// <summary>
        /// Rebuilds the totals from scratch on every load, so totals from an earlier page or filter
        /// do not carry over.
        /// </summary>
        private void CalculateTotals()
        {
            projectReportsVM.totalHoursModel = new TotalHoursModel();
            projectReportsVM.totalHoursModel.ResetTotals();
            if (projectReportsVM.projectReportList != null)
            {
                // Sums each row's TotalBillingHours; for example, rows of 12.5 and 7.25 hours give
                // 19.75.
                foreach (var item in projectReportsVM.projectReportList)
                {
                    projectReportsVM.totalHoursModel.TotalBillingHours += item.TotalBillingHours;
                }
            }

            // Apply rounding to the totals
            projectReportsVM.totalHoursModel.TotalUpworkHours = Math.Round(projectReportsVM.totalHoursModel.TotalUpworkHours, 2);
            // Rounds to two decimals using Math.Round's default banker's rounding, so a value of
            // 2.345 becomes 2.34.
            projectReportsVM.totalHoursModel.TotalFixedHours = Math.Round(projectReportsVM.totalHoursModel.TotalFixedHours, 2);
            projectReportsVM.totalHoursModel.TotalNonBillableHours = Math.Round(projectReportsVM.totalHoursModel.TotalNonBillableHours, 2);
        }
        #endregion
        #region OnAfterRenderAsync
        /// <summary>
        /// Runs its setup only once, after the first render, which follows OnInitializedAsync. It
        /// resets the date filter to month-to-date again, replacing the filter object set during
        /// initialisation. Any exception is shown as an error toast rather than propagated.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                try
                {

                    if (firstRender && !string.IsNullOrEmpty(activeTab))
                    {
                        // Calls the JavaScript function setActiveTab so the tab named in the URL
                        // is shown. The query is then removed so a reload does not reselect it.
                        await JSRuntime.InvokeVoidAsync("setActiveTab", activeTab);
                        RemoveQueryString();
                    }
                    IsLoading = true;
                    userId = await Helper.GetUserIdAsync(authenticationStateProvider); ;
                    var department = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                    // The department ID comes from the authentication state here, not from
                    // adminService.
                    departmentId = Convert.ToInt32(department);
                    DateTime firstDateOfMonth = new DateTime(currentDate.Year, currentDate.Month, 1);
                    // Both strings use a four-digit year and two-digit month and day separated by
                    // dashes, matching the DateTime range set on the next lines.
                    fromDate = firstDateOfMonth.ToString("yyyy-MM-dd");
                    toDate = DateTime.Today.ToString("yyyy-MM-dd");
                    employeeReportForManagerVM.filterReportsByDate = new Domain.ViewModels.Reports.Manager.EmployeeReportForManagerVM.FilterReportsByDate() { FromDate = firstDateOfMonth, ToDate = DateTime.Today };
                    IsLoading = false;
                    jsInterop = new JSInterop(JSRuntime);
                }
                catch (Exception ex)
                {
                    ToastService.ShowToast(ex.Message, ToastType.Error);
                }

            }
        }
        #endregion

        #region GetTeamReport
        /// <summary>
        /// Get Team Report By HOD
        /// </summary>
        /// <returns></returns>
        private async Task GetTeamReportByDepartment()
        {
            try
            {

                var deptID = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                string TeamAdminId = adminService.SelectedManager;
                if (_cts == null)
                {
                    _cts = new CancellationTokenSource();
                }
                var tlTeamDetails = await reportsService.GetTeamReportByDepartment(Convert.ToInt32(deptID), TeamReportStartDate, TeamReportEndDate, teamReportSearchValue, TeamAdminId, _cts.Token);
                if (tlTeamDetails.Model != null)
                {
                    if (tlTeamDetails.Model.Count > 0)
                    {
                        employeeReportForManagerVM.tLTeamReportByDepartment = tlTeamDetails.Model;
                        // Both properties now reference the same list object. An empty result
                        // later replaces only tLTeamReportByDepartment and leaves this one holding
                        // the earlier list.
                        employeeReportForManagerVM.originaltLTeamReportByDepartment = employeeReportForManagerVM.tLTeamReportByDepartment;
                    }
                    else
                    {
                        employeeReportForManagerVM.tLTeamReportByDepartment = new List<RenbeNor.Domain.Models.Reports.TLTeamReportByDepartment>();
                    }
                }
                else
                {
                    // A cancelled or failed request changes nothing, so the previously shown team
                    // report stays.
                    if (tlTeamDetails.Message[0].Equals("The operation was canceled."))
                    {

                    }
                    else
                    {

                    }
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #endregion

        #region GetDeveloperReport
        /// <summary>
        /// Requests billing for one employee over the shared date filter without paging. The member
        /// name is stored for display, even when the response is empty.
        /// </summary>
        private async Task GetDeveloperProjectBillingReportByID(string employeeId, string teamMemberName)
        {
            try
            {
                ReportsPaginationModel pagination = new ()
                {
                    EmployeeId = employeeId,
                    FromDate = employeeReportForManagerVM.filterReportsByDate.FromDate,
                    ToDate = employeeReportForManagerVM.filterReportsByDate.ToDate,
                };

                var response = await reportsService.GetDeveloperProjectBillingReportAsync(pagination);
                if (response.Model != null)
                {
                    projectReportsVM.developerProjectBillingReport = response.Model;
                }
                else
                {
                    projectReportsVM.developerProjectBillingReport = new List<RenbeNor.Domain.ViewModels.Reports.DeveloperBillingReport>();
                }
                this.teamMemberName = teamMemberName;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Produces one row per module, copying the project name onto each. Two projects with three
        /// and one modules give four rows, and a project with no modules contributes none.
        /// </summary>
        private List<RenbeNor.Domain.ViewModels.Reports.FlattenedBillingReport> GetFlattenedBillingReports(List<RenbeNor.Domain.ViewModels.Reports.DeveloperBillingReport> reports)
        {
            var flattenedReports = new List<RenbeNor.Domain.ViewModels.Reports.FlattenedBillingReport>();

            foreach (var report in reports)
            {
                foreach (var module in report.ModuleList)
                {
                    flattenedReports.Add(new RenbeNor.Domain.ViewModels.Reports.FlattenedBillingReport
                    {
                        ProjectName = report.ProjectName,
                        ModuleName = module.ModuleName,
                        UpworkHours = module.UpworkHours,
                        FixedHours = module.FixedHours,
                        BillingHours = module.BillingHours,
                        OfflineHours = module.OfflineHours
                    });
                }
            }

            return flattenedReports;
        }
        #endregion

        #region LoadProjectData      
        /// <summary>
        /// Load Project Data
        /// </summary>
        /// <returns></returns>
        private async Task LoadProjectData()
        {
            try
            {
                var responseModuleStatus = await projectdetailService.GetModuleStatus();
                projectVm.ModuleStatus = responseModuleStatus.Model != null ? responseModuleStatus.Model : new List<Domain.Common.ListItemModel>();

                // Fetch PaymentStatus
                var responsePaymentStatus = await projectdetailService.GetPaymentStatus();
                projectVm.PaymentStatus = responsePaymentStatus.Model != null ? responsePaymentStatus.Model : new List<Domain.Common.ListItemModel>();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #endregion

        #region GetDevelopersReport
        /// <summary>
        /// Gets Developer Report
        /// </summary>
        /// <returns></returns>
        private async Task GetDevelopersReport()
        {
            try
            {
                currentTab = "Developer";
                searchValueWorkInHand = string.Empty;
                searchValuePayment = string.Empty;
                teamReportSearchValue = string.Empty;
                employeeReportSearchValue = string.Empty;
                ProjectReportSearchInput = string.Empty;
                searchValue = string.Empty;
                StateHasChanged();
                IsLoading = true;
                var reportsPaginationModel = new Domain.ViewModels.Reports.Manager.EmployeeReportForManagerVM.RequestStatusForDeveloperReport
                {
                    FromDate = DeveloperReportStartDate.ToString(),
                    ToDate = DeveloperReportEndDate.ToString(),
                    PageNumber = currentPageDeveloperReport,
                    PageSize = pageSizeDeveloperReport,
                    SearchValue = DeveloperSearchInput,
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                    TeamAdminId = adminService.SelectedManager,
                    SortOrder = sortOrder,
                    SortColumn = sortColumn
                };

                if (developerReportCancellationToken == null)
                {
                    developerReportCancellationToken = new CancellationTokenSource();
                }

                var developerReport = await reportsService.GetDevelopersReport(reportsPaginationModel, developerReportCancellationToken.Token);
                if (developerReport.Model != null)
                {
                    employeeReportForManagerVM.developerReport = developerReport.Model.Results;
                    totalRecordsDeveloperReport = developerReport.Model.TotalCount;
                    // The decimal cast avoids integer division: 41 records with a page size of 10
                    // give 4.1, which rounds up to 5 pages.
                    totalPagesDeveloperReport = (int)Math.Ceiling((decimal)totalRecordsDeveloperReport / pageSizeDeveloperReport);
                    IsLoading = false;
                }
                else
                {
                    // A cancellation means a newer sort replaced this request, so its results and
                    // IsLoading are left for that request to set.
                    if (developerReport.Message[0].Equals("The operation was canceled."))
                    {

                    }
                    else
                    {
                        employeeReportForManagerVM.developerReport = new List<RenbeNor.Domain.ViewModels.Reports.DeveloperReport>();
                        totalRecordsDeveloperReport = 0;
                        IsLoading = false;
                    }

                }
            }
            catch (Exception)
            {
                IsLoading = false;
                throw;
            }

        }
        /// <summary>
        /// Builds the same request type as the developer report but sends no page number or size.
        /// Profile results keep the response object whole, including its totalCount.
        /// </summary>
        private async Task GetProfileReport()
        {
            try
            {
                currentTab = "ProfileReport";
                searchValueWorkInHand = string.Empty;
                searchValuePayment = string.Empty;
                teamReportSearchValue = string.Empty;
                employeeReportSearchValue = string.Empty;
                ProjectReportSearchInput = string.Empty;
                searchValue = string.Empty;
                StateHasChanged();
                IsLoading = true;
                var reportsPaginationModel = new Domain.ViewModels.Reports.Manager.EmployeeReportForManagerVM.RequestStatusForDeveloperReport
                {
                    FromDate = ProfileReportStartDate.ToString(),
                    ToDate = ProfileReportEndDate.ToString(),
                    SearchValue = ProfileReportSearchValue,
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                    TeamAdminId = adminService.SelectedManager,
                    SortOrder = sortOrder,
                    SortColumn = sortColumn
                };

                var profileReport = await reportsService.GetProfileReport(reportsPaginationModel);
                if (profileReport.Model != null)
                {
                    employeeReportForManagerVM.ProfileReports = profileReport.Model;
                    totalRecordsProfileReport = profileReport.Model.totalCount;
                    // The page count here is derived with pageSizeProjectReport.
                    totalPagesProfileReport = (int)Math.Ceiling((decimal)totalRecordsProfileReport / pageSizeProjectReport);
                    IsLoading = false;
                }
                else
                {
                    employeeReportForManagerVM.ProfileReports = new Domain.Models.Reports.ProfileReportResponse();
                    totalRecordsProfileReport = 0;
                    IsLoading = false;
                }
            }
            catch (Exception)
            {
                IsLoading = false;
                throw;
            }

        }
        #endregion
        #region GetUpworkProfileTypes
        /// <summary>
        /// Errors are turned into a toast rather than thrown, so this load cannot fault the
        /// Task.WhenAll in LoadAllDataConcurrently.
        /// </summary>
        private async Task GetUpworkProfileTypes()
        {
            try
            {
                var response = await UpworkProfileService.GetUpworkProfileTypes();
                if (response.Model != null)
                {
                    _upworkProfileData.UpworkProfileTypes = response.Model;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #endregion
        #region GetProfileReport
        /// <summary>
        /// Maps a single-letter column code to the server's column name and throws
        /// ArgumentException on any other code. Repeating the same column toggles the direction; a
        /// different column starts ascending. The pending developer request is cancelled before the
        /// reload, so the source must already exist.
        /// </summary>
        private async Task SortDeveloperReport(char column)
        {
            switch (column)
            {
                case 'n': sortColumn = "fullName"; break;
                case 'e': sortColumn = "totalExperience"; break;
                case 'f': sortColumn = "totalFixedHours"; break;
                case 'u': sortColumn = "totalUpworkHours"; break;
                case 'b': sortColumn = "totalBillingHours"; break;
                case 'o': sortColumn = "totalOfflineHours"; break;
                case 'p': sortColumn = "projectNames"; break;
                default: throw new ArgumentException("Invalid column identifier");
            }
            // sortColumn is shared by all tabs, so a column name left from another tab's sort can
            // match here and flip the direction.
            if (currentSortColumn == sortColumn)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = sortColumn;
                isAscending = true;
            }
            sortOrder = isAscending ? "asc" : "desc";
            developerReportCancellationToken.Cancel();
            developerReportCancellationToken = new CancellationTokenSource();
            await GetDevelopersReport();
        }
        /// <summary>
        /// Only updates sortColumn, currentSortColumn, isAscending and sortOrder; it starts no
        /// reload.
        /// </summary>
        private async Task SortEmployeesReport(char column)
        {
            switch (column)
            {
                case 'u': sortColumn = "userName"; break;
                case 'i': sortColumn = "employeeNumber"; break;
                case 'e': sortColumn = "totalExperience"; break;
                case 'd': sortColumn = "designation"; break;
                default: throw new ArgumentException("Invalid column identifier");
            }
            if (currentSortColumn == sortColumn)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = sortColumn;
                isAscending = true;
            }
            sortOrder = isAscending ? "asc" : "desc";
        }
        /// <summary>
        /// Returns a key selector for the employee rows. Any unmatched sortColumn, such as one left
        /// from another tab, falls back to UserName.
        /// </summary>
        private Func<RenbeNor.Domain.Models.Reports.EmployeeReport, object> GetSortExpression()
        {
            switch (sortColumn)
            {
                case "userName": return e => e.UserName;
                case "employeeNumber": return e => e.EmployeeNumber;
                case "totalExperience": return e => e.TotalExperience;
                case "designation": return e => e.Designation;
                default: return e => e.UserName;
            }
        }
        /// <summary>
        /// Same pattern for profile rows, falling back to profileName for any unmatched column.
        /// </summary>
        private Func<RenbeNor.Domain.Models.Reports.ProfileReport, object> GetProfileReportSortExpression()
        {
            switch (sortColumn)
            {
                case "profileName": return e => e.profileName;
                case "profileType": return e => e.profileType;
                case "projectName": return e => e.projectName;
                case "totalBillableHours": return e => e.totalBillableHours;
                default: return e => e.profileName;
            }
        }
        /// <summary>
        /// Only updates the shared sort fields; nothing is reloaded here.
        /// </summary>
        private async Task SortProfileReport(char column)
        {
            switch (column)
            {
                case 'p': sortColumn = "profileName"; break;
                case 't': sortColumn = "profileType"; break;
                case 'x': sortColumn = "projectName"; break;
                case 'b': sortColumn = "totalBillableHours"; break;
                default: throw new ArgumentException("Invalid column identifier");
            }
            if (currentSortColumn == sortColumn)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = sortColumn;
                isAscending = true;
            }
            sortOrder = isAscending ? "asc" : "desc";

        }
        /// <summary>
        /// Project sorting reloads through GetProjectReports, which reuses the current cancellation
        /// source without cancelling it first.
        /// </summary>
        private async Task SortProjectReport(char column)
        {
            switch (column)
            {
                case 'n': sortColumn = "projectName"; break;
                case 'c': sortColumn = "clientName"; break;
                case 't': sortColumn = "totalBillingHours"; break;
                default: throw new ArgumentException("Invalid column identifier");
            }
            if (currentSortColumn == sortColumn)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = sortColumn;
                isAscending = true;
            }
            sortOrder = isAscending ? "asc" : "desc";
            await GetProjectReports();
        }

        #endregion
        /// <summary>
        /// Clears the previous result, then loads the employee, client and project lists in
        /// sequence before requesting the full report. An empty ProjectId or ClientId reaches
        /// Convert.ToInt32; null gives 0, but an empty string throws FormatException.
        /// </summary>
        private async Task FullReport()
        {
            currentTab = "Full";
            IsLoading = true;
            fullreport = [];
            await GetAllEmployeeList();
            await GetClientList();
            await GetProjectsList();
            PaginationModel paginationModel = new PaginationModel
            {
                TeamAdminId = adminService.SelectedManager,
                DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                EmployeeId = EmployeeID,
                ProjectId = Convert.ToInt32(ProjectId),
                Client = Convert.ToInt32(ClientId),
                StartDate = FullReportStartDate,
                EndDate = FullReportEndDate
            };

            var response = await reportsService.GetFullReport(paginationModel);
            if (response.Model != null)
            {
                fullreport = response.Model;
                StateHasChanged();
                IsLoading = false;
            }
            else
            {
                fullreport = [];
                IsLoading = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Stops with an info toast when EmployeeID is empty. Otherwise it requests only the first
        /// page of up to 200 rows for the full-report date range, and a null Model becomes an empty
        /// list.
        /// </summary>
        private async Task MonthlyHours()
        {
            IsLoading = true; 
            isDisplay= true;
            if (string.IsNullOrEmpty(EmployeeID))
            {
                ToastService.ShowToast("Must select one among Employee or Project.", ToastType.Info);
                IsLoading = false;
                return; // Exit the method early
            }
            ReportsPaginationModel reportsPaginationModel = new ReportsPaginationModel
            {
                EmployeeId = EmployeeID,
                FromDate = FullReportStartDate,
                ToDate = FullReportEndDate,
                PageNumber = 1,
                PageSize = 200,
            };

            var monthlyHoursReport = await reportsService.GetMonthlyHoursReport(reportsPaginationModel);
            reportVM.MonthlyHoursReportListForAdmin = monthlyHoursReport.Model ?? new List<Domain.Models.Reports.MonthlyHoursReportForAdmin>();
            IsLoading = false;
            IsLoading = false;
            StateHasChanged();
        }
        public bool EmployeesReportApiprocess { get; set; }
    }
}
