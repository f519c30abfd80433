/*
 * Loads the data behind each tab of a manager report page and handles that page's paging, search
 * and filter events. Most tab loaders clear the other tabs' search text. They then build a
 * pagination model from the department and manager selected in adminService, call a report service
 * and store the result in fields the markup renders. The attendance, payment and work-in-hand
 * calls each carry a CancellationTokenSource field. Search and date handlers cancel that source
 * and swap in a new one, and a response whose first message is the cancellation text is treated
 * differently from a real failure. Loading flags are raised before awaits and lowered afterwards,
 * with StateHasChanged calls so each change shows on screen.
 */
using Blazored.LocalStorage;
using RenbeNor.Application.Helpers;
using RenbeNor.Domain.Models.Reports;
using Microsoft.AspNetCore.Authorization;
using RenbeNor.Layout.Manager;
using Microsoft.AspNetCore.Components;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Application.Interfaces.IServices.IReports;
using Microsoft.JSInterop;
using static RenbeNor.Application.Helpers.CurrentUser.Helper;
using RenbeNor.Application.Helpers.CurrentDateConvert;
using RenbeNor.Application.Helpers.ModuleChangeHelper;
using RenbeNor.Components.Blazoring.SearchInput;
using RenbeNor.Application.Helpers.CurrentUrlHelper;
using static RenbeNor.Components.Charts.ClientReportChartComponent;
using RenbeNor.Components.ProjectReport.DevelopersReport;
using RenbeNor.Components.ProjectReport.ProjectReport;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Application.Interfaces.IServices.IAdmin;
using static RenbeNor.Components.Attendance.MultipleUserAttendanceViewComponent;
using RenbeNor.Application.Helpers.Excel;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Responses;


namespace RenbeNor.Pages.Manager.Report
{
    public partial class Reports : ComponentBase
    {
        #region Functions
        /// <summary>
        /// Fills the attendance tab for the month and year of selectedDate, then loads biometric
        /// logs for the current attendance page. The whole body runs only when
        /// AttendanceLoaderAPILoading is false, so a call made while a load is still running
        /// returns at once without doing anything.
        /// </summary>
        private async Task AttendanceReport()
        {
            // The flag acts as a guard against overlapping loads. It is cleared at the end of the
            // try and in the catch, and AttandanceReport clears it before calling so that a date
            // change always starts a reload.
            if (!AttendanceLoaderAPILoading)
            {
                try
                {
                    AttendanceLoaderAPILoading = true;
                    AttendanceLoader = true;
                    // The other tabs' search values are emptied, but searchValue, which is this
                    // tab's own search term, is kept so the attendance filter survives the reload.
                    currentTab = "Attendence";
                    searchValueWorkInHand = string.Empty;
                    searchValuePayment = string.Empty;
                    teamReportSearchValue = string.Empty;
                    employeeReportSearchValue = string.Empty;
                    DeveloperSearchInput = string.Empty;
                    ProjectReportSearchInput = string.Empty;
                    // This render runs before the first await so the loader appears while the
                    // requests are pending.
                    StateHasChanged();
                    // The source is created only on the first load. Later loads reuse the one that
                    // OnSearch or AttandanceReport put in place after cancelling the previous one.
                    if (attendanceCancellationToken == null)
                    {
                        attendanceCancellationToken = new CancellationTokenSource();
                    }
                    // The user's department id is parsed into the departmentId field. A
                    // non-numeric value makes Convert.ToInt32 throw, and the catch shows that as a
                    // toast. The request below uses adminService.SelectedDepartMent instead.
                    string DepId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                    departmentId = Convert.ToInt32(DepId);
                    // The report is filtered by month, year, search text, the selected department
                    // and the selected manager. No page number or size is set on this model.
                    HrReportsPaginationModel paginationModel = new HrReportsPaginationModel
                    {
                        Month = selectedDate.Month,
                        Year = selectedDate.Year,
                        SearchValue = searchValue,
                        DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                        TeamAdminId = adminService.SelectedManager
                    };
                    ResponseModel<AttendenceReportModel> response = await reportsService.GetEmployeesAttendenceReport(paginationModel, attendanceCancellationToken.Token);
                    if (response.Model != null)
                    {
                        // The list is replaced rather than cleared so rows from an earlier month
                        // or search never mix with the new ones.
                        multipleUserAttendanceReports = new List<MultipleUserAttendanceReport>();
                        ReportModel = response.Model;
                        totalRecordsAttendance = response.Model.TotalCount;
                        // For example, 45 records with a page size of 20 gives 45 / 20 = 2.25,
                        // which rounds up to 3 pages. The double cast keeps the fraction so the
                        // partial last page is counted.
                        totalPagesAttendance = (int)Math.Ceiling((double)totalRecordsAttendance / pageSizeAttendance);
                        response.Model.Results.ForEach(s =>
                        {
                            List<UserAttendanceDetails> dataaa = new List<UserAttendanceDetails>();
                            s.AttendanceReports.ForEach(r =>
                            {
                                // Each day number is combined with the selected year and month. A
                                // day outside that month, such as 31 in April, makes the DateTime
                                // constructor throw, and the catch turns that into a toast.
                                DateTime istDateTime = new DateTime(selectedDate.Year, selectedDate.Month, r.Day);
                                dataaa.Add(new UserAttendanceDetails
                                {
                                    day = r.Day,
                                    dateTime = istDateTime,
                                    attendanceStatus = r.AttendanceStatus,
                                    threeTdayHours = r.DayHours,
                                });
                            });
                            // Every employee row carries the same overall total count next to its
                            // own list of daily details.
                            multipleUserAttendanceReports.Add(new MultipleUserAttendanceReport
                            {
                                employeeId = s.EmployeeId,
                                name = s.EmployeeName,
                                EmpNumber = s.EmployeeNumber,
                                totalRecord = totalRecordsAttendance,
                                userAttendanceDetails = dataaa
                            });
                        });
                        AttendanceLoader = false;
                        StateHasChanged();
                    }
                    else
                    {
                        // When the first message is the cancellation text, the loader is left on,
                        // because the request that replaced this one is expected to turn it off.
                        // Any other failure turns it off here.
                        if (!response.Message[0].Equals("The operation was canceled."))
                        {
                            AttendanceLoader = false;
                            StateHasChanged();
                        }
                    }
                    // The biometric request runs even when the attendance response had no model.
                    // It is the only request here that uses currentPageAttendance and
                    // pageSizeAttendance.
                    int DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent);
                    string UesrID = await Helper.GetUserIdAsync(authenticationStateProvider);
                    PaginationModel paginationModelBio = new PaginationModel()
                    {
                        DepartmentId = DepartmentId,
                        PageNumber = currentPageAttendance,
                        PageSize = pageSizeAttendance,
                        SearchValue = searchValue
                    };
                    // The logs are replaced only when a model comes back, so a failed call leaves
                    // the previously shown logs in place.
                    ResponseModel<List<GetBioMatricAttendanceLogsResponse>> responseBio = await employeeStatusService.GetBioMatricAttendanceLogs(paginationModelBio, selectedDate);
                    if (responseBio.Model != null)
                    {
                        bioMatricAttendanceLogsResponses = responseBio.Model;
                    }
                    // The guard is lowered only after both requests have finished, so no second
                    // load can start between them.
                    AttendanceLoaderAPILoading = false;
                    StateHasChanged();
                }
                catch (Exception ex)
                {
                    // Clearing the guard here lets the next call retry after any exception from
                    // either request, from date parsing or from id conversion.
                    AttendanceLoaderAPILoading = false;
                    ToastService.ShowToast(ex.Message, ToastType.Error);
                }
            }

        }
        /// <summary>
        /// Stores the attendance search term, moves back to page 1 so results start from the first
        /// match, and cancels the running attendance request. No reload is started in this handler.
        /// </summary>
        private async void OnSearch(string e)
        {
            AttendanceLoader = true;
            currentPageAttendance = 1;
            var search = e;
            searchValue = search;
            attendanceCancellationToken.Cancel();
            attendanceCancellationToken = new CancellationTokenSource();
            StateHasChanged();
        }
        /// <summary>
        /// Changes the attendance page size and resets to page 1. For example, page 5 with 10 rows
        /// per page starts at row 41, which would be past the end of a 30-row result if the size
        /// became 50. No reload is started here.
        /// </summary>
        private async void ChangeShowAttendance(int Value)
        {
            try
            {
                currentPageAttendance = 1;
                selectedShowEntries = Value;
                pageSizeAttendance = selectedShowEntries;
                StateHasChanged();
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Handles a picked date. DateTime.Parse uses the current culture and throws on text it
        /// cannot read; this method does not catch that. The running request is cancelled and the
        /// guard is cleared before the reload, so the new month loads even while an older load is
        /// still in flight.
        /// </summary>
        private async Task AttandanceReport(string e)
        {
            if (!string.IsNullOrEmpty(e.ToString()))
            {
                selectedDate = DateTime.Parse(e);
                attendanceCancellationToken.Cancel();
                attendanceCancellationToken = new CancellationTokenSource();
                AttendanceLoaderAPILoading = false;
                await AttendanceReport();
            }
            else
            {
                ToastService.ShowToast("Please select date", Domain.Models.Toastr.ToastType.Info);
            }

        }
        /// <summary>
        /// The page number set here only affects the biometric log request inside AttendanceReport.
        /// </summary>
        private async Task GetAttendenceReport(int page)
        {
            currentPageAttendance = page;
            await AttendanceReport();
        }
        /// <summary>
        /// Exports the project report list to an Excel file. Each row's values are in the same
        /// order as the headers, with billing and hiring codes turned into text by their helper
        /// methods. Initialize hands the JS runtime to the export helper before ExportToExcelAsync
        /// uses it.
        /// </summary>
        private async Task ExportDataAsync()
        {
            var sheetHeaders = new List<string>
             {
                       "Project Name",
                       "Client Name",
                       "Billing Type",
                       "Hiring Platform",
                       "Domain",
                       "Tech",
                       "Contract Url",
                       "Billing Hours"
             };

            ExportExcelFile.Initialize(JSRuntime);

            // Prepare the rows for export
            var projectDataList = new List<object[]>();
            foreach (var project in projectReportsVM.projectReportList)
            {
                var row = new object[]
                {
                      project.ProjectName,
                      project.ClientName,
                      GetBilingStatusText(project.BillingStatus),
                      GetHiringStatusText(project.HiringStatus),
                      project.ApplicationDomainNames,
                      project.SkillNames,
                      project.ContractUrl,
                      project.TotalBillingHours,
                };
                projectDataList.Add(row);
            }

            // Export to Excel
            await ExportExcelFile.ExportToExcelAsync("ProjectProductivity", sheetHeaders, projectDataList);
        }
        /// <summary>
        /// Loads the client report for the ClientReporStartDate to ClientReportEndDate range and
        /// turns each client's billing hours into one bar of the chart. There is no try/catch, so
        /// exceptions from the service reach the caller and IsLoading stays set.
        /// </summary>
        private async Task GetClientReport()
        {
            currentTab = "Client";
            IsLoading = true;
            List<ClientReportBarChart> clientReportBarChart = new List<ClientReportBarChart>();

            PaginationModel paginationModel = new PaginationModel
            {
                StartDate = ClientReporStartDate,
                EndDate = ClientReportEndDate,
                DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                TeamAdminId = adminService.SelectedManager
            };

            ResponseModel<List<ClientReportResponse>> Response = await reportsService.GetClientReport(paginationModel);

            if (Response.Model != null)
            {
                employeeReportForManagerVM.clientReportResponse = Response.Model;
                // The chart list is replaced before filling so repeated loads do not add the same
                // clients twice.
                barChart.ClientReportBarChartData = new List<ClientReportBarChart>();
                employeeReportForManagerVM.clientReportResponse.ForEach(i =>
                {
                    barChart.ClientReportBarChartData.Add(new ClientReportBarChart
                    {
                        ClientId = i.clientId,
                        ClientName = i.clientName,
                        BillingHours = i.billingHours
                    });
                });
                IsLoading = false;
                StateHasChanged();
            }
            else
            {
                // On failure the whole chart object is replaced with a new one, so the old bars
                // disappear while the error toast shows.
                barChart = new BarChart();
                ToastService.ShowToast(Response.Message, ToastType.Error);
                IsLoading = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Loads the payment-pending tab. Project data, project statuses, hiring statuses and
        /// billing statuses are fetched one after another before the report itself. The finally
        /// block clears IsLoading and renders on every exit, including cancellation and rethrown
        /// exceptions.
        /// </summary>
        private async Task GetPaymenetPendingList()
        {
            try
            {
                currentTab = "Payment";
                searchValueWorkInHand = string.Empty;
                ProjectReportSearchInput = string.Empty;
                teamReportSearchValue = string.Empty;
                employeeReportSearchValue = string.Empty;
                DeveloperSearchInput = string.Empty;
                // searchValuePayment is not cleared, so a term typed on this tab survives the
                // reload that OnSearchInput triggers.
                searchValue = string.Empty;
                IsLoading = true;
                StateHasChanged();
                await LoadProjectData();
                await GetProjectStatus();
                await GetHiringStatuses();
                await GetBilingStatus();
                PaginationModel paginationModel = new PaginationModel
                {
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                    TeamAdminId = adminService.SelectedManager,
                    SearchValue = searchValuePayment
                };
                // The source is created only on the first call; OnSearchInput replaces it after
                // cancelling the previous one.
                if (paymentPendingReportCancellationToken == null)
                {
                    paymentPendingReportCancellationToken = new CancellationTokenSource();
                }
                var response = await reportsService.GetPaymentPendingReport(paginationModel, paymentPendingReportCancellationToken.Token);
                if (response.Model != null)
                {
                    employeeReportForManagerVM.modulesLists = response.Model;
                    IsLoading = false;
                }
                else
                {
                    // A cancelled request leaves the current list as it is. Any other failure
                    // empties the list so stale modules are not shown for the new filter.
                    if (!response.Message[0].Equals("The operation was canceled."))
                    {
                        employeeReportForManagerVM.modulesLists = new List<ModulesListResponse>();
                        IsLoading = false;
                    }
                }
            }
            catch (Exception ex)
            {
                IsLoading = false;
                throw ex;
            }
            finally
            {
                IsLoading = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Loads the work-in-hand tab after refreshing project data and statuses. On every path,
        /// including success, failure, exception and the finally block, IsLoading stays true while
        /// activeTab is "WorkProgression" and is cleared otherwise.
        /// </summary>
        private async Task GetWorkInHandReport()
        {
            try
            {
                currentTab = "WorkInHand";
                ProjectReportSearchInput = string.Empty;
                searchValuePayment = string.Empty;
                teamReportSearchValue = string.Empty;
                employeeReportSearchValue = string.Empty;
                DeveloperSearchInput = string.Empty;
                searchValue = string.Empty;
                StateHasChanged();
                IsLoading = true;
                await LoadProjectData();
                await GetProjectStatus();
                PaginationModel paginationModel = new PaginationModel
                {
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                    TeamAdminId = adminService.SelectedManager,
                    SearchValue = searchValueWorkInHand
                };
                // The source is created only on the first call; OnSearchWorkInHandReport cancels
                // it and swaps in a new one.
                if (workInHandReportCancellationToken == null)
                {
                    workInHandReportCancellationToken = new CancellationTokenSource();
                }
                ResponseModel<List<GetWorkInHandReportResponse>> response = await reportsService.GetWorkInHandReport(paginationModel, workInHandReportCancellationToken.Token);
                if (response.Model != null)
                {
                    employeeReportForManagerVM.workInhand = response.Model;
                    if (activeTab == "WorkProgression")
                    {
                        IsLoading = true;
                        StateHasChanged();
                    }
                    else
                    {
                        IsLoading = false;
                    }
                }
                else
                {
                    // As with the payment tab, only a failure that is not the cancellation text
                    // replaces the list with an empty one.
                    if (!response.Message[0].Equals("The operation was canceled."))
                    {
                        employeeReportForManagerVM.workInhand = new List<GetWorkInHandReportResponse>();
                        if (activeTab == "WorkProgression")
                        {
                            IsLoading = true;
                            StateHasChanged();
                        }
                        else
                        {
                            IsLoading = false;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                if (activeTab == "WorkProgression")
                {
                    IsLoading = true;
                }
                else
                {
                    IsLoading = false;
                }
                throw ex;
            }
            finally
            {
                if (activeTab == "WorkProgression")
                {
                    IsLoading = true;
                }
                else
                {
                    IsLoading = false;
                }
                StateHasChanged();
            }
        }
        /// <summary>
        /// Loads one module into projectVm.editModule, which both status-change handlers read. A
        /// null model or one of another type leaves editModule unchanged and only writes a console
        /// line.
        /// </summary>
        private async Task GetModuleById(string moduleId)
        {
            try
            {
                var responseModel = await projectdetailService.GetProjectModuleById(moduleId);
                var model = responseModel.Model;
                if (model is ModuleDetails moduleDetails)
                {
                    projectVm.editModule = model;

                }
                else
                {
                    Console.WriteLine("Unexpected model type received.");
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Saves a new module status. The request is built from editModule.Id, not from the
        /// moduleId argument, so GetModuleById must have loaded the matching module first. A
        /// missing id or value returns without any message.
        /// </summary>
        private async void HandleModuleStatusChange(string? moduleId, ChangeEventArgs e)
        {
            if (string.IsNullOrEmpty(moduleId) || e?.Value == null)
                return;

            try
            {
                // A new status object is created for each change so a PaymentStatus from an
                // earlier payment change is not sent along with this one.
                projectVm.statusModule = new();
                // Convert selected value to string
                string moduleStatus = e.Value.ToString();

                // Update the module status in your editModule object
                if (projectVm.editModule != null)
                {
                    // The status is set on the local module before the server call, so the screen
                    // shows the new value even if the update later fails.
                    projectVm.editModule.ModuleStatus = moduleStatus;

                    projectVm.statusModule.ModuleId = projectVm.editModule.Id;
                    projectVm.statusModule.ModuleStatus = moduleStatus;

                    // Save the module status to the server
                    var responseModel = await projectdetailService.UpdateProjectModuleStatus(projectVm.statusModule);
                    // Success needs both a model and at least one message; anything else gets the
                    // not-found toast.
                    if (responseModel.Model != null && responseModel.Message != null && responseModel.Message.Any())
                    {
                        ToastService.ShowToast(responseModel.Message, ToastType.Success);
                        StateHasChanged();
                    }
                    else
                    {
                        ToastService.ShowToast("Module not found. Please Check and try again", ToastType.Error);
                    }
                }
                else
                {
                    ToastService.ShowToast("", ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Saves a new payment status through the same update call as the module status, again
        /// using editModule.Id, so the module must already be loaded by GetModuleById.
        /// </summary>
        private async void HandlePaymentStatusChange(string? PaymentID, ChangeEventArgs e)
        {
            if (string.IsNullOrEmpty(PaymentID) || e?.Value == null)
            {
                ToastService.ShowToast("responseModel.Message", ToastType.Success);
                return;
            }
            try
            {
                projectVm.statusModule = new();
                string PaymentStatus = e.Value.ToString();
                if (PaymentStatus != null && PaymentID != null)
                {
                    projectVm.editModule.PaymentStatus = PaymentStatus;
                    projectVm.statusModule.ModuleId = projectVm.editModule.Id;
                    projectVm.statusModule.PaymentStatus = PaymentStatus;
                }
                var responseModel = await projectdetailService.UpdateProjectModuleStatus(projectVm.statusModule);
                if (responseModel.Model != null)
                {
                    ToastService.ShowToast(responseModel.Message, ToastType.Success);
                }
                else
                {
                    ToastService.ShowToast(responseModel.Message, ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Trims the typed payment search, cancels the running payment request, swaps in a new
        /// source and reloads the tab with the new term.
        /// </summary>
        private async void OnSearchInput(ChangeEventArgs e)
        {
            var search = e.Value?.ToString()?.Trim();
            searchValuePayment = search;
            paymentPendingReportCancellationToken.Cancel();
            paymentPendingReportCancellationToken = new CancellationTokenSource();
            await GetPaymenetPendingList();
        }
        /// <summary>
        /// Cancels the running work-in-hand request and stores the trimmed term. No reload is
        /// started in this handler.
        /// </summary>
        private async void OnSearchWorkInHandReport(ChangeEventArgs e)
        {
            var search = e.Value?.ToString()?.Trim();
            workInHandReportCancellationToken.Cancel();
            workInHandReportCancellationToken = new CancellationTokenSource();
            searchValueWorkInHand = search;
        }
        /// <summary>
        /// Returns the 1-based number of the first row shown. For example, page 3 with 10 rows per
        /// page gives (3 - 1) * 10 + 1 = 21.
        /// </summary>
        private int GetStartIndexProfileReport()
        {
            return (currentPageProfileReport - 1) * pageSizeProfileReport + 1;
        }
        /// <summary>
        /// Returns the last row shown, capped by the total. For example, page 3 with 10 rows and 25
        /// records gives min(30, 25) = 25, so the footer reads 21 to 25. With no records the range
        /// is 1 to 0.
        /// </summary>
        private int GetEndIndexProfileReport()
        {
            return Math.Min(currentPageProfileReport * pageSizeProfileReport, totalRecordsProfileReport);
        }
        private int GetStartIndexEmployeeReport()
        {
            return (currentPageEmployeeReport - 1) * pageSizeEmployeeReport + 1;
        }
        private int GetEndIndexEmployeeReport()
        {
            return Math.Min(currentPageEmployeeReport * pageSizeEmployeeReport, totalRecordsEmployeeReport);
        }
        private int GetStartIndexDeveloperReport()
        {
            return (currentPageDeveloperReport - 1) * pageSizeDeveloperReport + 1;
        }
        private int GetEndIndexDeveloperReport()
        {
            return Math.Min(currentPageDeveloperReport * pageSizeDeveloperReport, totalRecordsDeveloperReport);
        }
        private int GetStartIndexProjectReport()
        {
            return (currentPageProjectReport - 1) * pageSizeProjectReport + 1;
        }
        private int GetEndIndexProjectReport()
        {
            return Math.Min(currentPageProjectReport * pageSizeProjectReport, totalRecordsProjectReport);
        }
        /// <summary>
        /// Only moves the employee report page back; unlike the profile, project and developer
        /// versions, it fetches nothing.
        /// </summary>
        private async Task PrevPageEmployeeReport()
        {
            if (currentPageEmployeeReport > 1)
            {
                currentPageEmployeeReport--;
            }
        }
        /// <summary>
        /// The page can never go below 1, and the profile report reloads only when the page
        /// actually changed.
        /// </summary>
        private async Task PrevPageProfileReport()
        {
            if (currentPageProfileReport > 1)
            {
                currentPageProfileReport--;
                await GetProfileReport();
            }
        }
        private async Task PrevPageProjectReport()
        {
            if (currentPageProjectReport > 1)
            {
                currentPageProjectReport--;
                await GetProjectReports();
            }
        }
        /// <summary>
        /// The running developer request is cancelled and replaced before loading the new page, so
        /// a slow earlier page cannot overwrite it.
        /// </summary>
        private async Task DeveloperPrevPage()
        {
            if (currentPageDeveloperReport > 1)
            {
                currentPageDeveloperReport--;
                developerReportCancellationToken.Cancel();
                developerReportCancellationToken = new CancellationTokenSource();
                await GetDevelopersReport();
            }
        }
        /// <summary>
        /// Only moves the employee report page forward, up to totalPagesEmployeeReport, without
        /// fetching.
        /// </summary>
        private async Task NextPageEmployeeRepor()
        {
            if (currentPageEmployeeReport < totalPagesEmployeeReport)
            {
                currentPageEmployeeReport++;
            }
        }
        /// <summary>
        /// The page stays within totalPagesProfileReport, and the report reloads only when the page
        /// moved.
        /// </summary>
        private async Task NextPageProfileRepor()
        {
            if (currentPageProfileReport < totalPagesProfileReport)
            {
                currentPageProfileReport++;
                await GetProfileReport();
            }
        }
        private async Task NextPageProjectReport()
        {
            if (currentPageProjectReport < totalPagesProjectReport)
            {
                currentPageProjectReport++;
                await GetProjectReports();
            }
        }
        private async Task DeveloperNextPage()
        {
            if (currentPageDeveloperReport < totalPagesDeveloperReport)
            {
                currentPageDeveloperReport++;
                developerReportCancellationToken.Cancel();
                developerReportCancellationToken = new CancellationTokenSource();
                await GetDevelopersReport();
            }
        }
        /// <summary>
        /// Sets the employee page without checking its range and without fetching.
        /// </summary>
        private async Task GotoPageEmployeeReport(int page)
        {
            currentPageEmployeeReport = page;

        }
        /// <summary>
        /// Sets any page number without a range check and reloads the profile report.
        /// </summary>
        private async Task GotoPageProfileReport(int page)
        {
            currentPageProfileReport = page;
            await GetProfileReport();

        }
        private async Task GotoPageProjectReport(int page)
        {
            currentPageProjectReport = page;
            await GetProjectReports();

        }
        /// <summary>
        /// Sets the developer page, cancels and replaces the running request, then reloads.
        /// </summary>
        private async Task DeveloperGotoPage(int page)
        {
            currentPageDeveloperReport = page;
            developerReportCancellationToken.Cancel();
            developerReportCancellationToken = new CancellationTokenSource();
            await GetDevelopersReport();
        }
        /// <summary>
        /// Formats a value whose decimal digits are minutes, for example 9.25 becomes "09:25".
        /// Hours of 10 and above are printed without padding.
        /// </summary>
        private string FormatTime(double time)
        {
            try
            {
                // The value is rounded to two decimals and the fraction digits are used as minutes
                // as they stand, for example 7.5 becomes "07:50". The number is formatted with the
                // invariant culture, so the split on '.' holds in any culture.
                var parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
                var integerPart = parts[0];
                var decimalPart = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";

                // An hour count too large for int makes int.Parse throw OverflowException, which
                // the catch turns into a fixed message instead of a time. Any other exception is
                // rethrown unchanged.
                var hours = int.Parse(integerPart);
                var hoursPart = hours < 10 ? $"0{hours}" : hours.ToString();

                return $"{hoursPart}:{decimalPart}";
            }
            catch (OverflowException ex)
            {
                return "Time value is too large.";
            }
            catch (Exception ex)
            {
                throw;
            }

        }
        /// <summary>
        /// Uses the same formatting as FormatTime but has no catch, so an hour count too large for
        /// int throws to the caller.
        /// </summary>
        private string FormatTimeString(double time)
        {
            var parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
            var integerPart = parts[0];
            var decimalPart = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";

            var hours = int.Parse(integerPart);
            var hoursPart = hours < 10 ? $"0{hours}" : hours.ToString();

            return $"{hoursPart}:{decimalPart}";
        }
        /// <summary>
        /// Adds up values read as hours.minutes and returns the total as "HH:MM". For example, 1.45
        /// and 2.30 give 105 + 150 = 255 minutes, which is "04:15". An empty sequence returns
        /// "00:00".
        /// </summary>
        private string SumDecimalTimes(IEnumerable<double> times)
        {
            int totalMinutes = 0;

            foreach (var time in times)
            {
                int hours = (int)time;
                // Math.Round absorbs floating-point error, for example (1.45 - 1) * 100 is just
                // under 45 and still counts as 45 minutes.
                int minutes = (int)Math.Round((time - hours) * 100);
                totalMinutes += hours * 60 + minutes;
            }

            int outputHours = totalMinutes / 60;
            int outputMinutes = totalMinutes % 60;

            return $"{outputHours:D2}:{outputMinutes:D2}";
        }
        /// <summary>
        /// Fills the employee dropdown for the selected department and manager; a null model keeps
        /// the previous list.
        /// </summary>
        private async Task GetAllEmployeeList()
        {
            var employeeListByTeamLead = await reportsService.GetEmployeeListForFullReport(adminService.SelectedDepartMent, adminService.SelectedManager);
            if (employeeListByTeamLead.Model != null)
            {
                employeeList = employeeListByTeamLead.Model;
            }
        }
        /// <summary>
        /// Only the response object is checked here, so a response with a null model sets
        /// projectList to null.
        /// </summary>
        private async Task GetProjectsList()
        {
            var response = await reportsService.GetProjectListForFullReport(adminService.SelectedDepartMent, adminService.SelectedManager);
            if (response != null)
            {
                projectList = response.Model;
            }
        }
        private async Task GetClientList()
        {
            var response = await reportsService.GetClientListForFullReport(adminService.SelectedDepartMent, adminService.SelectedManager);
            if (response != null)
            {
                clientList = response.Model;
            }
        }
        /// <summary>
        /// An empty selection clears both the employee id and name; otherwise only the id is set.
        /// isDisplay is reset to false before every FullReport reload.
        /// </summary>
        private async Task OnEmployeeChange(string value)
        {
            isDisplay = false;
            if (string.IsNullOrEmpty(value))
            {
                EmployeeID = null;
                EmployeeName = null;
            }
            else
            {
                EmployeeID = value;
            }
            await FullReport();
        }
        /// <summary>
        /// An empty selection clears the project filter before FullReport runs.
        /// </summary>
        private async Task OnProjectChange(string value)
        {
            isDisplay = false;
            if (string.IsNullOrEmpty(value))
            {
                ProjectId = null;
            }
            else
            {
                ProjectId = value;
            }
            await FullReport();
        }
        /// <summary>
        /// An empty selection clears the client filter before FullReport runs.
        /// </summary>
        private async Task OnClientChange(string value)
        {
            isDisplay = false;
            if (string.IsNullOrEmpty(value))
            {
                ClientId = null;
            }
            else
            {
                ClientId = value;
            }
            await FullReport();
        }
        /// <summary>
        /// Fetches the project status and the status list one after another. Each result is stored
        /// only when its model is not null, so one failing call does not block the other.
        /// </summary>
        private async Task GetProjectStatus()
        {
            try
            {
                var response = await projectService.GetProjectStatus();
                var projectStatuses = await projectService.GetProjectStatuses();
                if (response.Model != null)
                {
                    projectVm.ProjectStatus = response.Model;
                }
                if (projectStatuses.Model != null)
                {
                    projectVm.ProjectStatuses = projectStatuses.Model;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }

        }
        private async void OnChangeHiringStatus(ChangeEventArgs args)
        {
            try
            {
                // A blank or non-numeric option value becomes null, and the modules are then
                // filtered again.
                currentHiringStatus = int.TryParse(args.Value?.ToString(), out var status) ? status : (int?)null;
                await FilterModules();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
                StateHasChanged();
            }
        }
        private async void OnChangeHiringStatusForProjectReport(ChangeEventArgs args)
        {
            try
            {
                // Stores the project-report hiring filter without reloading anything.
                ProjectHiringStatus = int.TryParse(args.Value?.ToString(), out var status) ? status : (int?)null;
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
                StateHasChanged();
            }
        }
        private async void OnChangeBilingStatus(ChangeEventArgs args)
        {
            try
            {
                // Same parsing as the hiring filter: a blank or non-numeric value becomes null
                // before the modules are filtered again.
                currentBillingStatus = int.TryParse(args.Value?.ToString(), out var status) ? status : (int?)null;
                await FilterModules();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
                StateHasChanged();
            }
        }
        private async void OnChangeBilingStatusForProjectReport(ChangeEventArgs args)
        {
            try
            {
                // Stores the project-report billing filter without reloading anything.
                ProjectBillingStatus = int.TryParse(args.Value?.ToString(), out var status) ? status : (int?)null;
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
                StateHasChanged();
            }
        }
        private async void OnChangeProjectStatusForPayment(ChangeEventArgs args)
        {
            try
            {
                // The project status is kept as the raw option text, with null when there is no
                // value, and the modules are then filtered again.
                currentProjectStatus = args.Value?.ToString();
                await FilterModules();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
                StateHasChanged();
            }
        }
        #endregion


    }

}
