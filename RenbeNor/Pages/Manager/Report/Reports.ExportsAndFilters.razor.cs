/*
 * Loads, pages, searches, date-filters and exports the manager reports, as one part of the Reports
 * component. Loaders call report services with the department and manager chosen in adminService,
 * store the results on employeeReportForManagerVM and shared paging fields, then call
 * StateHasChanged to redraw. Filter handlers update a tab's date, page size or search text and
 * most reload that tab. Several first cancel the tab's CancellationTokenSource and create a new
 * one, which signals any request still holding the old token. Export methods read the lists
 * already loaded, flatten them into one object[] row per record, and pass headers and rows to
 * ExportExcelFile. Most loaders, exports and date handlers catch exceptions and show the message
 * as an error toast.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.Excel;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Enums;
using RenbeNor.Domain.Enums.Access;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Reports.Manger;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Reports.Manager;
using RenbeNor.Layout.Manager;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Application.Interfaces.IServices.IReports.Manger;
using RenbeNor.Application.Helpers.CurrentUser;

namespace RenbeNor.Pages.Manager.Report
{
    public partial class Reports
    {
        /// <summary>
        /// Loads the Employee tab and never re-fetches a filled list. It clears every tab's search
        /// text, then requests the report for the selected department and manager, sorted by
        /// sortColumn and sortOrder. The result fills both the shown list and the original list.
        /// </summary>
        private async Task GetEmployeesReport()
        {

            // && binds tighter than ||, so this reads as "list is null" or "list is empty and no
            // fetch is running". A null list therefore loads even while EmployeesReportApiprocess
            // is set.
            if (employeeReportForManagerVM.employeeReport == null || !employeeReportForManagerVM.employeeReport.Any() && !EmployeesReportApiprocess)
            {
                try
                {
                    // The flag is set before the first await, so a second call during the request
                    // skips the empty-list branch. It is cleared on success and in the catch.
                    EmployeesReportApiprocess = true;
                    currentTab = "Employee";

                    //to refect search value between tabs
                    searchValueWorkInHand = string.Empty;
                    searchValuePayment = string.Empty;
                    teamReportSearchValue = string.Empty;
                    ProjectReportSearchInput = string.Empty;
                    DeveloperSearchInput = string.Empty;
                    searchValue = string.Empty;
                    // Redraws so the cleared search boxes show before the request starts.
                    StateHasChanged();

                    //for showing the loading icon
                    EmployeesReportIsLoading = true;
                    var reportsPaginationModel = new ReportsManagerPaginationModel()
                    {
                        DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                        TeamAdminId = adminService.SelectedManager,
                        SortColumn = sortColumn,
                        SortOrder = sortOrder,
                    };
                    var deptID= await Helper.GetDepartmentIdAsync(authenticationStateProvider);

                    // The source is only created when it is missing. OnEmployeeReportSearchInput
                    // cancels and replaces it, so typing in that search box signals this request's
                    // token.
                    if (employeeReportCancellationToken == null)
                    {
                        employeeReportCancellationToken = new CancellationTokenSource();
                    }
                    var employeeReport = await reportsService.GetEmployeesReport(reportsPaginationModel, employeeReportCancellationToken.Token);
                    if (employeeReport.Model != null)
                    {
                        employeeReportForManagerVM.employeeReport = employeeReport.Model.Results;
                        // Both fields now refer to the same list instance. Replacing either field
                        // later leaves the other alone, but changing the list's contents shows
                        // through both.
                        employeeReportForManagerVM.originalEmployeeReport = employeeReportForManagerVM.employeeReport;
                        totalRecordsEmployeeReport = employeeReport.Model.TotalCount;
                        // The page count rounds up. For example, 23 records with
                        // pageSizeEmployeeReport 10 gives 2.3, which rounds up to 3 pages.
                        totalPagesEmployeeReport = (int)Math.Ceiling((double)totalRecordsEmployeeReport / pageSizeEmployeeReport);

                    
                        EmployeesReportIsLoading = false;

                    }
                    else
                    {
                        // A null model carrying the cancellation message means this request was
                        // cancelled through its token, and the current list is kept. Any other
                        // failure replaces the list with an empty one, so the table shows no rows.
                        if (!employeeReport.Message[0].Equals("The operation was canceled."))
                        {
                         employeeReportForManagerVM.employeeReport = new List<EmployeeReport>();
                        employeeReportForManagerVM.originalEmployeeReport = employeeReportForManagerVM.employeeReport;
                        }
                        EmployeesReportIsLoading = false;


                    }
                    // Both flags are reset whichever branch ran, which lets the next call pass the
                    // guard at the top.
                    EmployeesReportIsLoading = false;
                    EmployeesReportApiprocess = false;
                    StateHasChanged();

                }
                catch (Exception ex)
                {
                    // The catch also clears both flags. Without this, EmployeesReportApiprocess
                    // would stay set and an empty list would never reload through the guard.
                    ToastService.ShowToast(ex.Message, ToastType.Error);
                    EmployeesReportIsLoading = false;
                    EmployeesReportApiprocess = false;

                }
            }
        }
        /// <summary>
        /// Formats a month count as text. Null or 0 gives "0 Month", and whole years give "1 Year"
        /// or "2 Years". Otherwise years and leftover months are joined by a dot: 14 gives "1.2
        /// Years" and 25 gives "2.1 Years". Under a year gives "1 Month" or "5 Months". The digit
        /// after the dot counts months, not tenths, so 18 shows as "1.6 Years".
        /// </summary>
        string MonthsToYears(int? exp)
        {
            if (exp == null || exp == 0)
            {
                return "0 Month";
            }
            int years = exp.Value / 12;
            int months = exp.Value % 12;
            if (years > 0 && months == 0)
            {
                return $"{years} {(years == 1 ? "Year" : "Years")}";
            }
            else if (years > 0)
            {
                return $"{years}.{months} Years";
            }
            else
            {
                return $"{months} {(months == 1 ? "Month" : "Months")}";
            }
        }

        #region developerReport

        /// <summary>
        /// Loads the developer productivity list for the From/To range in filterReportsByDate, the
        /// current page and size, and the selected department and manager. It then sums each hour
        /// type over the returned rows into totalDeveloperHours. It writes the same
        /// totalRecordsEmployeeReport and totalPagesEmployeeReport fields that GetEmployeesReport
        /// sets.
        /// </summary>
        private async Task GetEmployeeReports()
        {
            try
            {
                DateTime? fromDateReport = employeeReportForManagerVM.filterReportsByDate.FromDate;
                DateTime? toDateReport = employeeReportForManagerVM.filterReportsByDate.ToDate;

                // A From later than To is swapped, so the request always covers a forward range.
                // If either date is null, no swap happens.
                if (fromDateReport.HasValue && toDateReport.HasValue && fromDateReport > toDateReport)
                {
                    DateTime? tempDate = fromDateReport;
                    fromDateReport = toDateReport;
                    toDateReport = tempDate;
                }

                // Dates are sent as yyyy-MM-dd text, which drops the time part. A null date stays
                // null because of the ?. operator.
                var requestStatusForDays = new EmployeeReportForManagerVM.RequestStatusForDeveloperReport
                {
                    FromDate = fromDateReport?.ToString("yyyy-MM-dd"),
                    PageNumber = currentPageEmployeeReport,
                    PageSize = pageSizeEmployeeReport,
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                    TeamAdminId = adminService.SelectedManager,
                    ToDate = toDateReport?.ToString("yyyy-MM-dd"),
                };

                var response = await employeeReportForManagerService.GetActiveEmployeeReport(requestStatusForDays);

                if (response is not null && response.Model is not null)
                {
                    employeeReportForManagerVM.developerReportList = response.Model;
                    // Both fields refer to the same list instance returned by the service.
                    listOfStatuses = response.Model; // New list for searching

                    // Count() counts only the rows in this response, not a server-side total. For
                    // example, 7 rows at page size 10 gives 1 page.
                    totalRecordsEmployeeReport = listOfStatuses.Count();
                    totalPagesEmployeeReport = (int)Math.Ceiling((double)totalRecordsEmployeeReport / pageSizeEmployeeReport);

                    // Calculate totals for each hour type
                    double totalUpworkHours = 0;
                    double totalFixedHours = 0;
                    double totalBillingHours = 0;
                    double totalOfflineHours = 0;
                    // The sums are kept as doubles and stored with the default ToString, so 3.5
                    // plus 2.25 is stored as "5.75", using the current culture's decimal
                    // separator.
                    foreach (var report in response.Model)
                    {
                        totalUpworkHours += report.TotalUpworkHours;
                        totalFixedHours += report.TotalFixedHours;
                        totalBillingHours += report.TotalBillingHours;
                        totalOfflineHours += report.TotalOfflineHours;
                    }
                    // Update ViewModel properties with calculated totals for each hour type
                    employeeReportForManagerVM.totalDeveloperHours = new EmployeeReportForManagerVM.TotalDeveloperHours
                    {
                        TotalUpworkHours = totalUpworkHours.ToString(),
                        FixedBillingHours = totalFixedHours.ToString(),
                        BillingHours = totalBillingHours.ToString(),
                        Offline = totalOfflineHours.ToString()
                    };
                }
                else
                {
                    // On a null response or model only the list is cleared. totalDeveloperHours
                    // and the paging counts keep their previous values.
                    employeeReportForManagerVM.developerReportList = new List<DeveloperReportForManagerModel>();
                }

                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Stores the name, then requests that developer's per-project billing report for the
        /// fromDate and toDate strings. Those strings are parsed with DateTime.Parse, so text that
        /// can't be parsed throws and is shown as a toast.
        /// </summary>
        private async Task OnViewClick(string empId, string name)
        {
            try
            {
                devloperName = name;
                var pagination = new ReportsPaginationModel
                {
                    EmployeeId = empId,
                    FromDate = DateTime.Parse(fromDate),
                    ToDate = DateTime.Parse(toDate)
                };

                var response = await reportsService.GetDeveloperProjectBillingReportAsync(pagination);

                if (response is not null && response.Model is not null)
                {
                    // The view model is created here only when it is missing, and only after a
                    // successful response.
                    if (employeeReportForManagerVM == null)
                    {
                        employeeReportForManagerVM = new EmployeeReportForManagerVM();
                    }
                    employeeReportForManagerVM.developerBillingReport = response.Model;
                }
                else
                {
                    // A null response or model leaves any earlier developerBillingReport in place
                    // and only shows the toast.
                    ToastService.ShowToast("No data found.", ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Exports developerReportList, the list that GetEmployeeReports fills, with the raw hour
        /// numbers and the employee ID as the first column. DeveloperExportToExcelAsync writes the
        /// same file name from a different list, with formatted hours.
        /// </summary>
        private async Task ExportToExcelAsync()
        {
            try
            {
                var sheetHeaders = new List<string>
                {
                    "Developer ID",
                    "Developer Name",
                    "Upwork Hours",
                    "Fixed Hours",
                    "Billing Hours",
                    "Non Billable Hours",
                    "Worked on Projects"
                };

                // Called before each export so ExportExcelFile holds this component's IJSRuntime
                // when ExportToExcelAsync runs.
                ExportExcelFile.Initialize(JSRuntime);

                var developerReportList = new List<object[]>();

                foreach (var developerReport in employeeReportForManagerVM.developerReportList)
                {
                    // The value order must match sheetHeaders: seven values for seven headers,
                    // with ProjectNames last.
                    var row = new object[]
                    {
                    developerReport.EmployeeId,
                    developerReport.FullName,
                    developerReport.TotalUpworkHours,
                    developerReport.TotalFixedHours,
                    developerReport.TotalBillingHours,
                    developerReport.TotalOfflineHours,
                    developerReport.ProjectNames
                    };

                    developerReportList.Add(row);
                }

                await ExportExcelFile.ExportToExcelAsync("DeveloperProductivityReport", sheetHeaders, developerReportList);
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        #endregion developerReport
        #region excelExport
        /// <summary>
        /// Exports employeeReportForManagerVM.developerReport and passes each hour value through
        /// FormatTime. There is no ID column, so six headers match six row values.
        /// </summary>
        private async Task DeveloperExportToExcelAsync()
        {
            try
            {
                var sheetHeaders = new List<string>
                {
                    "Developer Name",
                    "Upwork Hours",
                    "Fixed Hours",
                    "Billing Hours",
                    "Non Billable Hours",
                    "Worked on Projects"
                };

                ExportExcelFile.Initialize(JSRuntime);

                var developerReportList = new List<object[]>();

                foreach (var developerReport in employeeReportForManagerVM.developerReport)
                {
                    var row = new object[]
                    {
                    developerReport.FullName,
                    FormatTime(developerReport.TotalUpworkHours),
                    FormatTime(developerReport.TotalFixedHours),
                    FormatTime(developerReport.TotalBillingHours),
                    FormatTime(developerReport.TotalOfflineHours),
                    developerReport.ProjectNames
                    };

                    developerReportList.Add(row);
                }

                await ExportExcelFile.ExportToExcelAsync("DeveloperProductivityReport", sheetHeaders, developerReportList);
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Exports the Employee tab list as it is held in employeeReport. TotalExperience is
        /// written as stored, not passed through MonthsToYears.
        /// </summary>
        private async Task EmployeeReportExportToExcelAsync()
        {
            try
            {
                var sheetHeaders = new List<string>
                {
                    "User Name",
                    "Designation",
                    "Experience",
                    "Skills",
                    "Skype Id",
                    "Worked on Projects"
                };

                ExportExcelFile.Initialize(JSRuntime);

                var employeeReportList = new List<object[]>();

                foreach (var employeeReport in employeeReportForManagerVM.employeeReport)
                {
                    var row = new object[]
                    {
                    employeeReport.UserName,
                    employeeReport.Designation,
                    employeeReport.TotalExperience,
                    employeeReport.Skills,
                    employeeReport.SkypeMail,
                    employeeReport.ProjectNames
                    };

                    employeeReportList.Add(row);
                }

                await ExportExcelFile.ExportToExcelAsync("EmployeesReport", sheetHeaders, employeeReportList);
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Flattens projects and modules into one row per module, repeating the project name on
        /// each row, so a project with no modules adds no rows. In the MM/dd/yyyy deadline format,
        /// "/" is the culture's date separator, so some cultures write another character.
        /// </summary>
        private async Task PendingPaymentReportExportToExcelAsync()
        {
            try
            {
                var sheetHeaders = new List<string>
                {
                    "Project Name",
                    "Module Name",
                    "Dead Line",
                    "Approved Hours",
                    "Billing Hours",
                    "Left Hours",
                    "Module Status",
                    "Payment Status"
                };

                ExportExcelFile.Initialize(JSRuntime);

                var employeeReportList = new List<object[]>();

                foreach (var employeeReport in employeeReportForManagerVM.modulesLists)
                {
                    foreach (var module in employeeReport.modulesList)
                    {
                        var row = new object[]
                        {
                        employeeReport.projectName,
                        module.moduleName,
                        module.deadlineDate.ToString("MM/dd/yyyy"),
                        module.approvedHours,
                        module.billingHours,
                        module.leftHours,
                        module.moduleStatus,
                        module.paymentStatus,
                        };

                        employeeReportList.Add(row);
                    }
                }
                await ExportExcelFile.ExportToExcelAsync("PendingPaymentReport", sheetHeaders, employeeReportList);
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// isDisplay chooses the layout: when set, the monthly hours summary for the selected
        /// employee is exported; otherwise the day-by-day full report is exported. The full
        /// report's date handlers clear isDisplay, so after a date change this exports the full
        /// report.
        /// </summary>
        private async Task FullReportExportToExcelAsync()
        {
            try
            {
                
                ExportExcelFile.Initialize(JSRuntime);

                var employeeReportList = new List<object[]>();
                List<string> sheetHeaders;
                // The monthly file name uses the employee whose Id equals EmployeeID, with spaces
                // turned into underscores. When no employee matches, the file is named
                // "N/A_MonthlyHoursReport".
                if (isDisplay)
                {
                    // Define headers for Monthly Hours Report
                    sheetHeaders = new List<string>
                    {
                        "Month",
                        "Upwork Hours",
                        "Fixed Billing Hours",
                        "Non Billable Hours",
                        "Productive Hours",
                        "Monthly Potential Hours"
                    };

                    // Populate employeeReportList with data from reportVM.MonthlyHoursReportListForAdmin
                    foreach (var monthlyReport in reportVM.MonthlyHoursReportListForAdmin)
                    {
                        // GetValueOrDefault turns a missing hour value into 0 before it reaches
                        // FormatTime.
                        employeeReportList.Add(new object[]
                        {
                        monthlyReport.Month,
                        FormatTime(monthlyReport.UpworkHours.GetValueOrDefault()),
                        FormatTime(monthlyReport.FixedHours.GetValueOrDefault()),
                        FormatTime(monthlyReport.OfflineHours.GetValueOrDefault()),
                        FormatTime(monthlyReport.ProductiveHours.GetValueOrDefault()),
                        FormatTime(monthlyReport.MonthlyPotentialHours.GetValueOrDefault()),
                        });
                    }

                    // Find the employee's name with a matching ID from the employeeList
                    string selectedEmployeeName = employeeList.FirstOrDefault(e => e.Id == EmployeeID)?.Name.Replace(" ", "_") ?? "N/A";

                    // Export the Monthly Hours Report data to Excel file
                    await ExportExcelFile.ExportToExcelAsync(selectedEmployeeName + "_MonthlyHoursReport", sheetHeaders, employeeReportList);
                }
                else
                {
                    sheetHeaders = new List<string>
                    {
                        "Date",
                        "Name",
                        "Project Name",
                        "Client Name",
                        "Module",
                        "Profile",
                        "Memo",
                        "Upwork Hours",
                        "Fixed Billing Hours",
                        "Non Billable Hours"
                    };

                    // Adds one row for each entry in a day's reportViewModel, each stamped with
                    // that day's date. A day with no entries adds no rows.
                    foreach (var employeeReport in fullreport)
                    {
                        foreach (var module in employeeReport.reportViewModel)
                        {
                            employeeReportList.Add(new object[]
                            {
                        employeeReport.date.ToString("MM/dd/yyyy"),
                        module.employee,
                        module.projectName,
                        module.client,
                        module.module,
                        module.profile,
                        module.memo,
                        module.upworkHours,
                        module.fixedHours,
                        module.nonBillableHours
                            });
                        }
                    }

                    // Export the full report data to Excel file
                    await ExportExcelFile.ExportToExcelAsync("FullReport", sheetHeaders, employeeReportList);
                }

            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Uses the same flattening as the pending payment export, but reads workInhand, takes
        /// billedHours and has no payment column. The file name contains spaces.
        /// </summary>
        private async Task WorkInHandExportToExcelAsync()
        {
            try
            {
                var sheetHeaders = new List<string>()
                {
                    "Project Name",
                    "Module Name",
                    "Dead Line",
                    "Approved Hours",
                    "Billing Hours",
                    "Left Hours",
                    "Module Status"
                };
                ExportExcelFile.Initialize(JSRuntime);

                var employeeReportList = new List<object[]>();



                foreach (var employeeReport in employeeReportForManagerVM.workInhand)
                {
                    foreach (var module in employeeReport.modules)
                    {
                        var row = new object[]
                        {
                    employeeReport.projectName,
                    module.moduleName,
                    module.deadlineDate.ToString("MM/dd/yyyy"),
                    module.approvedHours,
                    module.billedHours,
                    module.leftHours,
                    module.moduleStatus,
                        };

                        employeeReportList.Add(row);
                    }
                }
                await ExportExcelFile.ExportToExcelAsync("Work In Hand Report", sheetHeaders, employeeReportList);
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #endregion

        #region ChangeShowEntries


        /// <summary>
        /// Resets to page 1 and stores the new size but does not reload, so the table redraws from
        /// data already held. Text that isn't a number makes Convert.ToInt32 throw, and the catch
        /// shows it as a toast.
        /// </summary>
        private async void ChangeShowEntriesEmployeeReport(ChangeEventArgs args)
        {
            try
            {
                currentPageEmployeeReport = 1;
                var selectedShowEntries = Convert.ToInt32(args.Value);
                pageSizeEmployeeReport = selectedShowEntries;
                StateHasChanged();
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// The page goes back to 1 before the fetch, so the new size never asks for a page beyond
        /// the last one.
        /// </summary>
        private async void ChangeShowEntriesProfileReport(ChangeEventArgs args)
        {
            try
            {
                currentPageProfileReport = 1;
                var selectedShowEntries = Convert.ToInt32(args.Value);
                pageSizeProfileReport = selectedShowEntries;
                await GetProfileReport();
                StateHasChanged();
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }
        private async void ChangeShowEntriesProjectReport(ChangeEventArgs args)
        {
            try
            {
                currentPageProjectReport = 1;
                var selectedShowEntries = Convert.ToInt32(args.Value);
                pageSizeProjectReport = selectedShowEntries;
                await GetProjectReports();
                StateHasChanged();
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// The old source is cancelled before a new one is made. A developer request still running
        /// under the old token is signalled before the reload starts.
        /// </summary>
        private async void ChangeShowEntriesinDeveloperReport(ChangeEventArgs args)
        {
            try
            {
                currentPageDeveloperReport = 1;

                var selectedShowEntries = Convert.ToInt32(args.Value);
                pageSizeDeveloperReport = selectedShowEntries;
                developerReportCancellationToken.Cancel();
                developerReportCancellationToken = new CancellationTokenSource();
                await GetDevelopersReport();
                StateHasChanged();
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }


        #endregion

        #region SearchOnChange
        /// <summary>
        /// Only records the search text, resets to page 1 and swaps the token source; no fetch is
        /// made here. Cancelling signals a running GetEmployeesReport, which was handed the old
        /// token.
        /// </summary>
        private async void OnEmployeeReportSearchInput(ChangeEventArgs e)
        {
            try
            {
                currentPageEmployeeReport = 1;
                employeeReportSearchValue = e.Value.ToString();
                employeeReportCancellationToken.Cancel();
                employeeReportCancellationToken = new CancellationTokenSource();
            }
            catch (Exception)
            {
                throw;
            }

            StateHasChanged();
        }
        /// <summary>
        /// Resets to page 1, stores the text and reloads the profile report. No earlier request is
        /// cancelled.
        /// </summary>
        private async void ProfileReportSearch(ChangeEventArgs e)
        {
            currentPageProfileReport = 1;
            ProfileReportSearchValue = e.Value.ToString();
            await GetProfileReport();
            StateHasChanged();
        }

        /// <summary>
        /// _cts is shared with ProjectReportSearch, so a keystroke in either search cancels the
        /// source the other may be using. The finally block redraws even when the fetch throws.
        /// </summary>
        private async void OnTeamReportSearchInput(ChangeEventArgs e)
        {
            teamReportSearchValue = e.Value.ToString();

            _cts.Cancel();

            _cts = new CancellationTokenSource();

            try
            {
                await GetTeamReportByDepartment();
            }
            finally
            {
                StateHasChanged();
            }
        }

        /// <summary>
        /// Follows the same cancel-then-replace order as the other developer handlers, then reloads
        /// from page 1 with the new text.
        /// </summary>
        private async void OnDeveloperReportSearchInput(ChangeEventArgs e)
        {
            currentPageDeveloperReport = 1;
            DeveloperSearchInput = e.Value.ToString();
            developerReportCancellationToken.Cancel();
            developerReportCancellationToken = new CancellationTokenSource();
            await GetDevelopersReport();
            StateHasChanged();
        }
        /// <summary>
        /// Unlike the profile and developer searches, this leaves the current page number
        /// unchanged.
        /// </summary>
        private async void ProjectReportSearch(ChangeEventArgs e)
        {
            ProjectReportSearchInput = e.Value.ToString();
            _cts.Cancel();

            _cts = new CancellationTokenSource();

            try
            {
                await GetProjectReports();
            }
            finally
            {
                StateHasChanged();
            }
        }

        #endregion

        /// <summary>
        /// Resets the range to the first of currentDate's month through today, and paging to page 1
        /// with 10 rows. The Developer tab's own dates, search and page are reset with it and its
        /// table reloaded; GetEmployeeReports reads filterReportsByDate, the Project tab's range.
        /// </summary>
        private async Task ResetDeveloperReportList()
        {
            DateTime firstDateOfMonth = new DateTime(currentDate.Year, currentDate.Month, 1);
            string startDate = firstDateOfMonth.ToString("yyyy-MM-dd");
            toDate = DateTime.Today.ToString("yyyy-MM-dd");
            fromDate = startDate;
            DeveloperReportStartDate = firstDateOfMonth;
            DeveloperReportEndDate = DateTime.Today;
            DeveloperSearchInput = string.Empty;
            currentPageDeveloperReport = 1;
            currentPageEmployeeReport = 1;
            pageSizeEmployeeReport = 10;
            // Cancelled before the two reloads, so a developer request started before the reset is
            // signalled through its token.
            developerReportCancellationToken.Cancel();
            developerReportCancellationToken = new CancellationTokenSource();
            await GetDevelopersReport();
            // Runs after the developer reload has finished, because the two reloads are awaited
            // one after the other.
            await GetEmployeeReports();
            StateHasChanged();
        }
        /// <summary>
        /// Sets FromDate, then calls DatechangeProjectReport. Because FromDate already equals
        /// newDate, that call can only move ToDate up to FromDate. No report is fetched, and text
        /// that doesn't parse is ignored.
        /// </summary>
        private async Task HandleFromChange(ChangeEventArgs e)
        {
            if (DateTime.TryParse(e.Value.ToString(), out var newDate))
            {
                employeeReportForManagerVM.filterReportsByDate.FromDate = newDate;
                await DatechangeProjectReport(newDate);
            }
        }
        /// <summary>
        /// Sets the team start date and reloads. Unlike the developer and client handlers, this
        /// does not push the end date forward when it falls before the new start.
        /// </summary>
        private async Task HandleFromTeamReportDateChange(ChangeEventArgs e)
        {
            try
            {
                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    TeamReportStartDate = newDate;
                    await GetTeamReportByDepartment();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private async Task HandleFromProfileReportDateChange(ChangeEventArgs e)
        {
            try
            {
                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    ProfileReportStartDate = newDate;
                    await GetProfileReport();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// A start after the current end drags the end along with it. Moving the start past the end
        /// leaves both on the same date, so the range never runs backwards.
        /// </summary>
        private async Task HandleFromDeveloperReportDateChange(ChangeEventArgs e)
        {
            try
            {
                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    DeveloperReportStartDate = newDate;
                    if (DeveloperReportEndDate < newDate) DeveloperReportEndDate = newDate;
                    developerReportCancellationToken.Cancel();
                    developerReportCancellationToken = new CancellationTokenSource();
                    await GetDevelopersReport();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        

        /// <summary>
        /// isDisplay is cleared before parsing, so even input that fails to parse switches the full
        /// report export back to the day-by-day layout.
        /// </summary>
        private async Task HandleFromFullReportDateChange(ChangeEventArgs e)
        {
            try
            {
                isDisplay = false;

                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    FullReportStartDate = newDate;
                    await FullReport();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Clears isDisplay like the start handler. No start date is adjusted here, and FullReport
        /// runs with whatever start date is already set.
        /// </summary>
        private async Task HandleToFullReportDateChange(ChangeEventArgs e)
        {
            try
            {
                isDisplay = false;

                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    FullReportEndDate = newDate;
                    if (FullReportEndDate < newDate) FullReportEndDate = newDate;
                    await FullReport();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Only the end date changes; an end before the start is sent as it is.
        /// </summary>
        private async Task HandleToDeveloperReportDateChange(ChangeEventArgs e)
        {
            try
            {
                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    DeveloperReportEndDate = newDate;
                    developerReportCancellationToken.Cancel();
                    developerReportCancellationToken = new CancellationTokenSource();
                    await GetDevelopersReport();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Mirrors the developer start handler: an end before the new start is raised to it before
        /// GetClientReport runs.
        /// </summary>
        private async Task HandleFromClientReportDateChange(ChangeEventArgs e)
        {
            try
            {
                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    ClientReporStartDate = newDate;
                    if (ClientReportEndDate < newDate) ClientReportEndDate = newDate;
                    await GetClientReport();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private async Task HandleToClientReportDateChange(ChangeEventArgs e)
        {
            try
            {
                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    ClientReportEndDate = newDate;
                    await GetClientReport();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private async Task HandleToTeamReportDateChange(ChangeEventArgs e)
        {
            try
            {
                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    TeamReportEndDate = newDate;
                    await GetTeamReportByDepartment();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private async Task HandleToProfileReportDateChange(ChangeEventArgs e)
        {
            try
            {
                if (DateTime.TryParse(e.Value.ToString(), out var newDate))
                {
                    ProfileReportEndDate = newDate;
                    await GetProfileReport();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Only stores the To date. Unlike HandleFromChange, it does not clamp against FromDate and
        /// does not reload.
        /// </summary>
        private async Task HandleToChange(ChangeEventArgs e)
        {
            if (DateTime.TryParse(e.Value.ToString(), out var newDate))
            {
                employeeReportForManagerVM.filterReportsByDate.ToDate = newDate;

            }
        }
        /// <summary>
        /// StartDate acts as a floor. DatechangeProjectReport lifts FromDate up to it, then ToDate
        /// up to FromDate. For example, a start on day 10 with From on day 5 and To on day 8 leaves
        /// all three on day 10.
        /// </summary>
        private async Task HandleStartDateChange(ChangeEventArgs e)
        {
            if (DateTime.TryParse(e.Value.ToString(), out var newDate))
            {
                employeeReportForManagerVM.filterReportsByDate.StartDate = newDate;

                await DatechangeProjectReport(newDate);
                StateHasChanged();
            }
        }
        /// <summary>
        /// Clamps the range in two steps, and the order matters. FromDate first rises to date if it
        /// is earlier, then ToDate rises to the possibly new FromDate, so the range ends at or
        /// after date.
        /// </summary>
        private async Task DatechangeProjectReport(DateTime date)
        {
            if (employeeReportForManagerVM.filterReportsByDate.FromDate < date) employeeReportForManagerVM.filterReportsByDate.FromDate = date;
            if (employeeReportForManagerVM.filterReportsByDate.ToDate < employeeReportForManagerVM.filterReportsByDate.FromDate) employeeReportForManagerVM.filterReportsByDate.ToDate = employeeReportForManagerVM.filterReportsByDate.FromDate;
        }
    }
}
