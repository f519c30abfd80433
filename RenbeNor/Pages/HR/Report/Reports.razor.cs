/*
 * Loads three HR reports for the department selected in the admin service: a day-by-day attendance
 * grid with biometric logs for the selected month, a monthly leave summary, and an employee
 * report. Each report is fetched through a service call that takes its own cancellation token
 * source. Search and date handlers cancel that report's pending request and replace its token
 * source before fetching again; for the leave and employee reports, a response whose first message
 * marks a cancellation leaves the loading flag set. Initialization loads all three reports in turn
 * and then subscribes to the admin service change event, which clears every report and reloads it;
 * Dispose removes that subscription.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.Excel;
using RenbeNor.Application.Helpers.Log;
using RenbeNor.Application.Interfaces.IServices.Dashboards;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Components.Attendance;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.HR;
using RenbeNor.Domain.ViewModels.UsersVM;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using RenbeNor.Utilitys;
using static RenbeNor.Components.Attendance.MultipleUserAttendanceViewComponent;
using Newtonsoft.Json;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Models.Toastr;

namespace RenbeNor.Pages.HR.Report
{
	[Route("/HR/reports")]
	[Layout(typeof(_managerLayout))]
	public partial class Reports : IDisposable
	{
		[Inject] protected IReportsService reportsService { get; set; }
		[Inject] private ToastService ToastService { get; set; }
		[Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }
		[Inject] private IJSRuntime jsRuntime { get; set; }
		[Inject] protected IEmployeeStatusService employeeStatusService { get; set; }
		[Inject] private AdminService adminService { get; set; }
		/// <summary>
		/// Created on the first render in OnAfterRenderAsync, so it is null until then.
		/// </summary>
		private JSInterop jsInterop;
		/// <summary>
		/// Holds the employee report rows that are rendered and exported; HandleOnChange replaces
		/// it with a fresh instance.
		/// </summary>
		private HrDashboardVM hrDashboardVM { get; set; } = new HrDashboardVM();
		public AttendenceReportModel ReportModel { get; set; } = new AttendenceReportModel();
		public MonthlyLeaveReport LeaveReport { get; set; } = new MonthlyLeaveReport();
		[Parameter]
		public DateTime selectedDate { get; set; } = DateTime.Now;
		public DateTime selectedMonthlyDate { get; set; } = DateTime.Now;
		[Parameter]
		public DateTime currentMonth { get; set; } = DateTime.Today;
		public string selectedMonth = DateTime.Today.ToString("yyyy-MM");
		string searchValue { get; set; } = string.Empty;
		string attendanceSearchValue { get; set; } = string.Empty;
		/// <summary>
		/// The page number and page size are shared by the leave report's paging and the attendance
		/// report's handlers.
		/// </summary>
		protected int currentPage { get; set; } = 1;
		protected int pageSize { get; set; } = 50;
		bool IsLoading { get; set; } = false;
		bool IsLeavesLoading { get; set; } = true;
		bool employeeLoading { get; set; } = true;
		int selectedShowEntries { get; set; }
		public List<MultipleUserAttendanceReport> multipleUserAttendanceReports { get; set; } = new();
		/// <summary>
		/// Overwritten by whichever of the attendance or leave reports finished loading last.
		/// </summary>
		int totalRecords { get; set; }
		int totalPages { get; set; }
		bool IsFirstPage() => currentPage == 1;
		/// <summary>
		/// With zero records totalPages is 0, so this is false even though IsFirstPage is true.
		/// </summary>
		bool IsLastPage() => currentPage == totalPages;
		public DateTime currentMonthlyDate { get; set; }
		int departmentId { get; set; }
		public void changeDate(string e)
		{
			// DateTime.Parse uses the current culture and throws FormatException on text it cannot
			// read.
			selectedDate = DateTime.Parse(e);
			StateHasChanged();
		}
		public List<GetBioMatricAttendanceLogsResponse> bioMatricAttendanceLogsResponses { get; set; }
		public string UserID { get; set; }
		public bool changedepartment { get; set; } = false;

		/// <summary>
		/// The employee report keeps its own paging state, separate from currentPage and pageSize.
		/// </summary>
		private int currentPageEmployeeReport { get; set; } = 1;
		private int pageSizeEmployeeReport { get; set; } = 10;
		public string employeeReportSearchValue { get; set; }
		private int totalPagesEmployeeReport;
		private int totalRecordsEmployeeReport;
		private bool IsFirstPageEmployeeReport() => currentPageEmployeeReport == 1;
		private bool IsLastPageEmployeeReport() => currentPageEmployeeReport == totalPagesEmployeeReport;
		/// <summary>
		/// sortColumn and sortOrder are sent to the server; currentSortColumn remembers the last
		/// clicked column so a repeat click toggles the direction.
		/// </summary>
		private string sortColumn = string.Empty;
		private string sortOrder = string.Empty;
		private bool isAscending = true;
		private string currentSortColumn = "";
		/// <summary>
		/// Starts true so the attendance loader shows before the first fetch completes.
		/// </summary>
		private bool AttendanceLoader { get; set; } = true;

		protected override async Task OnInitializedAsync()
		{
			// Marks the department load as in progress until all three reports have been
			// requested.
			changedepartment = true;
			UserID = await Helper.GetUserIdAsync(authenticationStateProvider);
			await GetEmployeesAttendenceReport();
			await GetEmployeesMonthlyLeaveReport();
			await GetEmployeesReport();
			// Subscribes only after the initial loads, so admin changes raised during those loads
			// are not handled here.
			await ChangeEventAsync();
			changedepartment = false;
		}
		protected override Task OnAfterRenderAsync(bool firstRender)
		{
			if (firstRender)
			{
				jsInterop = new JSInterop(jsRuntime);
				var NumberOfDayInCurrentMonth2 = DateTime.DaysInMonth(selectedDate.Year, selectedDate.Month);
			}

			return base.OnAfterRenderAsync(firstRender);
		}
		/// <summary>
		/// Replaced by AttandanceReport after each cancel, so a later fetch never gets a token that
		/// was already canceled.
		/// </summary>
		public CancellationTokenSource attendanceCancellationToken = new CancellationTokenSource();

		private async Task GetEmployeesAttendenceReport()
		{
			try
			{
				AttendanceLoader = true;
				// Clears earlier rows so stale employees are not shown while the request runs.
				multipleUserAttendanceReports = new();
				// Get Department ID
				var DepId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
				departmentId = Convert.ToInt32(DepId);

				// Taken from the admin service and reused below for the biometric log request.
				int DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent);

				// The attendance request carries the month, year, search text, department and
				// manager, but no page fields.
				var paginationModel = new HrReportsPaginationModel
				{
					Month = selectedDate.Month,
					Year = selectedDate.Year,
					SearchValue = attendanceSearchValue,
					DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
					TeamAdminId = adminService.SelectedManager
				};
				if (attendanceCancellationToken == null)
				{
					attendanceCancellationToken = new CancellationTokenSource();
				}
				var response = await reportsService.GetEmployeesAttendenceReport(paginationModel, attendanceCancellationToken.Token);
				var UesrID = await Helper.GetUserIdAsync(authenticationStateProvider);
				if (response.Model != null)
				{
					ReportModel = response.Model;

					totalRecords = response.Model.TotalCount;
					// Rounds up, so 120 records with a page size of 50 gives 2.4, which becomes 3
					// pages.
					totalPages = (int)Math.Ceiling(totalRecords / (double)pageSize);
					multipleUserAttendanceReports = new();
					// Each employee result becomes one MultipleUserAttendanceReport that carries
					// its per-day details.
					response.Model.Results.ForEach(async s =>
					{
						var dataaa = new List<UserAttendanceDetails>();
						s.AttendanceReports.ForEach(r =>
						{
							// The constructor throws ArgumentOutOfRangeException when r.Day falls
							// outside the days of selectedDate's month, for example day 31 in a
							// 30-day month; the catch below turns this into a toast.
							DateTime trueDate = new DateTime(selectedDate.Year, selectedDate.Month, r.Day);
							dataaa.Add(new UserAttendanceDetails
							{
								day = r.Day,
								dateTime = trueDate,
								attendanceStatus = r.AttendanceStatus,
								threeTdayHours = r.DayHours
							});
						});

						multipleUserAttendanceReports.Add(new MultipleUserAttendanceReport
						{
							employeeId = s.EmployeeId,
							name = s.EmployeeName,
							EmpNumber = s.EmployeeNumber,
							totalRecord = totalRecords,
							userAttendanceDetails = dataaa
						});
					});
					AttendanceLoader = false;
					StateHasChanged();
				} else
				{
					if (response.Message[0].Equals("The operation was canceled."))
					{
					}
				}

				// Call for BioMatric
				var paginationModelBio = new PaginationModel
				{
					DepartmentId = DepartmentId
				};
				var responseBio = await employeeStatusService.GetBioMatricAttendanceLogs(paginationModelBio, selectedDate);
				if (responseBio.Model != null)
				{
					bioMatricAttendanceLogsResponses = responseBio.Model;
					AttendanceLoader = false;
					StateHasChanged();
				}
			}
			catch (Exception ex)
			{
				// Any failure, including a day number that is out of range, is shown as an error
				// toast and hides the loader.
				ToastService.ShowToast(ex.Message, ToastType.Error);
				AttendanceLoader = false;
				StateHasChanged();
			}

		}
		private async Task GetAttendenceReport(int page)
		{
			// Stores the page number in the shared currentPage before reloading attendance.
			currentPage = page;
			await GetEmployeesAttendenceReport();
		}
		public CancellationTokenSource monthelyReportCancellationToken = new CancellationTokenSource();
		private async Task GetEmployeesMonthlyLeaveReport()
		{
			try
			{
				IsLeavesLoading = true;
				// Unlike the attendance request, this one sends the shared page number and page
				// size.
				var paginationModel = new HrReportsPaginationModel
				{
					Month = selectedMonthlyDate.Month,
					Year = selectedMonthlyDate.Year,
					SearchValue = searchValue,
					PageNumber = currentPage,
					PageSize = pageSize,
					DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent)
				};
				if (monthelyReportCancellationToken == null)
				{
					monthelyReportCancellationToken = new CancellationTokenSource();
				}
				var response = await reportsService.GetEmployeesMonthlyLeaveReportByHR(paginationModel, monthelyReportCancellationToken.Token);
				if (response.Model != null)
				{

					LeaveReport = response.Model;
					totalRecords = response.Model.totalCount;
					totalPages = (int)Math.Ceiling(totalRecords / (double)pageSize);
					IsLeavesLoading = false;
					StateHasChanged();
				} else
				{
					// Only a failure that is not a cancellation clears the loader; after a cancel,
					// the newer request still owns it.
					if (!response.Message[0].Equals("The operation was canceled."))
					{
						IsLeavesLoading = false;
						StateHasChanged();
					}
				}
			}
			catch (Exception ex)
			{
				ToastService.ShowToast(ex.Message, ToastType.Error);
			}
		}
		private async Task HandleFromChange(DateTime newDate)
		{
			// DateTime.MinValue, the default value of DateTime, is treated as no date chosen.
			if (newDate != DateTime.MinValue)
			{
				selectedMonthlyDate = newDate;
				await GetEmployeesMonthlyLeaveReport();
				StateHasChanged();
			} else
			{
				ToastService.ShowToast("Please select date", ToastType.Info);
			}
		}

		/// <summary>
		/// Reloads only the biometric logs. If the response has no model, the previous logs are
		/// kept, but the page still re-renders.
		/// </summary>
		public async Task GetBioMatricAttendanceLogs()
		{
			// Get Department ID
			int DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent);
			var UesrID = await Helper.GetUserIdAsync(authenticationStateProvider);

			var paginationModel = new PaginationModel
			{
				DepartmentId = DepartmentId
			};

			var response = await employeeStatusService.GetBioMatricAttendanceLogs(paginationModel, selectedDate);
			if (response.Model != null)
			{
				bioMatricAttendanceLogsResponses = response.Model;
			}
			StateHasChanged();
		}

		#region  



		public CancellationTokenSource employeeReportCancellationToken = new CancellationTokenSource();
		private async Task GetEmployeesReport()
		{
			try
			{
				employeeLoading = true;
				// The sort column and order come from SortEmployeesReport; no page fields are
				// sent.
				var reportsPaginationModel = new ReportsManagerPaginationModel
				{
					SearchValue = employeeReportSearchValue,
					DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
					TeamAdminId = adminService.SelectedManager,
					SortColumn = sortColumn,
					SortOrder = sortOrder
				};
				var deptID = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
				// Get Employees Report
				if (employeeReportCancellationToken == null)
				{
					employeeReportCancellationToken = new CancellationTokenSource();
				}
				var employeeReport = await reportsService.GetEmployeesReport(reportsPaginationModel, employeeReportCancellationToken.Token);
				if (employeeReport.Model != null)
				{
					// Update ViewModel Values
					hrDashboardVM.employeeReport = employeeReport.Model.Results;
					totalRecordsEmployeeReport = employeeReport.Model.TotalCount;
					// Rounds up, so 23 records at 10 per page gives 3 pages.
					totalPagesEmployeeReport = (int)Math.Ceiling(totalRecordsEmployeeReport / (double)pageSizeEmployeeReport);
					employeeLoading = false;
				}
				else
				{
					// On cancellation the earlier rows and the loading flag are left as they were,
					// since a newer request replaces them.
					if (!employeeReport.Message[0].Equals("The operation was canceled."))
					{
						// Update ViewModel Values
						hrDashboardVM.employeeReport = new List<EmployeeReport>();
						employeeLoading = false;
					}
				}
				StateHasChanged();
			}
			catch (Exception ex)
			{
				ToastService.ShowToast(ex.Message, ToastType.Error);
			}
		}
		private async Task EmployeeReportExportToExcelAsync()
		{
			try
			{
				// The header order must match the order of values in each row built below; there
				// are six columns.
				var sheetHeaders = new List<string>()
{
"User Name",
"Designation" ,
"Experience" ,
"Skills" ,
"Skype Id"  ,
"Worked on Projects",
};
				ExportExcelFile.Initialize(jsRuntime);

				List<object[]> employeeReportList = new List<object[]>();
				// Exports only the rows currently held in the view model. If the list is null, the
				// foreach throws and the catch shows a toast.
				foreach (var employeeReport in hrDashboardVM.employeeReport)
				{
					var row = new object[]
					{
				  employeeReport.UserName,
				  employeeReport.Designation,
		          employeeReport.TotalExperience,
				  employeeReport.Skills,
		          employeeReport.SkypeMail,
		          employeeReport.ProjectNames,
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
		/// Resets the page and stores the text, then cancels any employee-report request still
		/// running so the next fetch uses a fresh token; a null e.Value throws here.
		/// </summary>
		private async void OnEmployeeReportSearchInput(ChangeEventArgs e)
		{
			currentPageEmployeeReport = 1;
			employeeReportSearchValue = e.Value.ToString();
			// Cancel Previous Request
			employeeReportCancellationToken.Cancel();
			employeeReportCancellationToken = new CancellationTokenSource();

			StateHasChanged();
		}
		/// <summary>
		/// Maps a one-letter id to a server column name; an unknown letter throws
		/// ArgumentException. Clicking 'u' twice gives asc then desc, and switching to 'e' restarts
		/// at asc.
		/// </summary>
		private async Task SortEmployeesReport(char column)
		{
			switch (column)
			{
				case 'u':
					sortColumn = "userName";
					break;
				case 'i':
					sortColumn = "employeeNumber";
					break;
				case 'e':
					sortColumn = "totalExperience";
					break;
				case 'd':
					sortColumn = "designation";
					break;
				default:
					throw new ArgumentException("Invalid column identifier");
			}
			// Toggle sort order if the same column is clicked
			if (currentSortColumn == sortColumn)
			{
				isAscending = !isAscending;
			} else
			{
				currentSortColumn = sortColumn;
				isAscending = true;
			}
			sortOrder = isAscending ? "asc" : "desc";
		}
		/// <summary>
		/// Returns a key selector for sorting in memory, falling back to UserName for an empty or
		/// unknown column.
		/// </summary>
		private Func<EmployeeReport, object> GetSortExpression()
		{
			switch (sortColumn)
			{
				case "userName":
					return e => e.UserName;
				case "employeeNumber":
					return e => e.EmployeeNumber;
				case "totalExperience":
					return e => e.TotalExperience;
				case "designation":
					return e => e.Designation;
				default:
					return e => e.UserName;

			}
		}
		/// <summary>
		/// Formats a month count: null or 0 gives "0 Month", 24 gives "2 Years", 14 gives "1 Year 2
		/// Months", and 5 gives "5 Months".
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
				return years == 1 ? $"{years} Year" : $"{years} Years";
			} else if (years > 0)
			{
				return years == 1 ? $"{years} Year {months} Months" : $"{years} Years {months} Months";
			} else
			{
				return months == 1 ? $"{months} Month" : $"{months} Months";
			}
		}

		/// <summary>
		/// Resets to the first page, takes the new page size from the dropdown value, and reloads
		/// the report; a conversion error is shown as a toast.
		/// </summary>
		private async void ChangeShowEntriesEmployeeReport(ChangeEventArgs args)
		{
			try
			{
				currentPageEmployeeReport = 1;
				int selectedShowEntries = Convert.ToInt32(args.Value);
				pageSizeEmployeeReport = selectedShowEntries;
				await GetEmployeesReport();
				StateHasChanged();
			}
			catch (Exception e)
			{
				ToastService.ShowToast(e.Message, ToastType.Error);
			}
		}

		#endregion
		private async Task AttandanceReport(string e)
		{
			AttendanceLoader = true;
			// An empty date string skips the cancel and the fetch.
			if (!string.IsNullOrEmpty(e.ToString()))
			{
				// Cancels any attendance request still running before the date changes, then
				// replaces the token source for the new fetch.
				attendanceCancellationToken.Cancel();
				attendanceCancellationToken = new CancellationTokenSource();
				selectedDate = DateTime.Parse(e);
				await GetEmployeesAttendenceReport();
			}

			StateHasChanged();
		}

		private async void OnSearchInput(ChangeEventArgs e)
		{
			// Trims the text; a null value leaves the search as null.
			string search = e.Value?.ToString()?.Trim();
			searchValue = search;
			monthelyReportCancellationToken.Cancel();
			monthelyReportCancellationToken = new CancellationTokenSource();
			// Sets the loader before fetching, because a canceled earlier request leaves it set.
			IsLeavesLoading = true;
			await GetEmployeesMonthlyLeaveReport();
		}

		/// <summary>
		/// searchText only decides whether to fetch; the request itself uses attendanceSearchValue.
		/// The finally block clears the loader after both success and failure.
		/// </summary>
		private async Task OnSearch(string searchText)
		{
			if (string.IsNullOrEmpty(searchText))
			{
				AttendanceLoader = false;
				return;
			}
			try
			{
				await GetEmployeesAttendenceReport();
			}
			catch (Exception)
			{
				AttendanceLoader = false;
				StateHasChanged();
			}
			finally
			{
				AttendanceLoader = false;
				StateHasChanged();
			}



		}


		/// <summary>
		/// Resets to page 1 and changes the shared page size before reloading the leave report.
		/// </summary>
		private async void ChangeShowEntries(ChangeEventArgs args)
		{
			try
			{
				currentPage = 1;
				selectedShowEntries = Convert.ToInt32(args.Value);
				pageSize = selectedShowEntries;
				await GetEmployeesMonthlyLeaveReport();
				Console.WriteLine("Selected ShowEntries123: " + args.Value.ToString());
				StateHasChanged();
			}
			catch (Exception e)
			{
				ToastService.ShowToast(e.Message, ToastType.Error);
			}
		}
		/// <summary>
		/// Changes the shared page size, which GetEmployeesAttendenceReport uses to compute
		/// totalPages.
		/// </summary>
		private async void ChangeShowAttendance(int Value)
		{
			try
			{
				currentPage = 1;
				selectedShowEntries = Value;
				pageSize = selectedShowEntries;
				await GetEmployeesAttendenceReport();
				StateHasChanged();
			}
			catch (Exception e)
			{
				ToastService.ShowToast(e.Message, ToastType.Error);
			}
		}
		/// <summary>
		/// Gives the 1-based first row shown: page 3 at 50 per page gives 101.
		/// </summary>
		private int GetStartIndex()
		{
			return ((currentPage - 1) * pageSize) + 1;
		}

		/// <summary>
		/// Caps at the total: page 3 at 50 per page with 120 records gives min(150, 120) = 120.
		/// </summary>
		private int GetEndIndex()
		{
			return Math.Min(currentPage * pageSize, totalRecords);
		}

		/// <summary>
		/// Leave-report paging moves within 1..totalPages and refetches with the new page number.
		/// </summary>
		private async Task PrevPage()
		{
			if (currentPage > 1)
			{
				currentPage--;
				await GetEmployeesMonthlyLeaveReport();
			}
		}

		private async Task NextPage()
		{
			if (currentPage < totalPages)
			{
				currentPage++;
				await GetEmployeesMonthlyLeaveReport();
			}
		}
		private async Task GotoPage(int page)
		{
			currentPage = page;
			await GetEmployeesMonthlyLeaveReport();
		}
		/// <summary>
		/// Exports the loaded leave rows; the Short Leave and Weekends columns are written as 0 for
		/// every row.
		/// </summary>
		private async Task ExportToExcelAsync()
		{
			try
			{
				var sheetHeaders = new List<string>()
{
"Employee Name",
"Present" ,
"Absent" ,
"Leaves" ,
"Half Day"  ,
"Short Leave",
"Weekends",
};
				ExportExcelFile.Initialize(jsRuntime);
				List<object[]> employeeReportList = new List<object[]>();
				foreach (var attendanceReport in LeaveReport.results)
				{
					var row = new object[]
					{
				  attendanceReport.EmployeeName,
				  attendanceReport.Present,
		          attendanceReport.Absent,
				  attendanceReport.Leaves,
		          attendanceReport.HalfDay,
		          0,
		          0
					};
					employeeReportList.Add(row);
				}
				await ExportExcelFile.ExportToExcelAsync("Attendance Report", sheetHeaders, employeeReportList);
			}
			catch (Exception e)
			{
				ToastService.ShowToast(e.Message, ToastType.Error);
			}
		}
		/// <summary>
		/// Same arithmetic as GetStartIndex, using the employee report's page state.
		/// </summary>
		private int GetStartIndexEmployeeReport()
		{
			return ((currentPageEmployeeReport - 1) * pageSizeEmployeeReport) + 1;
		}

		private int GetEndIndexEmployeeReport()
		{
			return Math.Min(currentPageEmployeeReport * pageSizeEmployeeReport, totalRecordsEmployeeReport);
		}
		/// <summary>
		/// Only moves the employee-report page counter; no request is made here.
		/// </summary>
		private async Task PrevPageEmployeeReport()
		{
			if (currentPageEmployeeReport > 1)
			{
				currentPageEmployeeReport--;
			}
		}
		private async Task GotoPageEmployeeReport(int page)
		{
			currentPageEmployeeReport = page;
		}
		private async Task NextPageEmployeeRepor()
		{
			if (currentPageEmployeeReport < totalPagesEmployeeReport)
			{
				currentPageEmployeeReport++;
			}
		}


		/// <summary>
		/// Supplied by an ancestor component as a cascading value named "ManagerId".
		/// </summary>
		[CascadingParameter(Name = "ManagerId")]
		public string? managerId { get; set; }

		private async Task ChangeEventAsync()
		{
			// Adds the handler once per call; Dispose removes it.
			adminService.OnChange += OnAdminChange;
		}

		/// <summary>
		/// Adapts the void event signature to the async reload.
		/// </summary>
		private async void OnAdminChange() => await HandleOnChange();

		public void Dispose()
		{
			// Removes the handler so the admin service no longer calls into this page after it is
			// disposed.
			adminService.OnChange -= OnAdminChange;
		}
		/// <summary>
		/// Returns the field, which starts as true.
		/// </summary>
		protected override bool ShouldRender() => shouldRender;
		bool shouldRender = true;
		/// <summary>
		/// Clears every report and sets changedepartment, requests a render, and waits 50 ms. It
		/// then reloads attendance, employee and leave data in sequence before clearing the flag.
		/// </summary>
		private async Task HandleOnChange()
		{
			multipleUserAttendanceReports = new();
			bioMatricAttendanceLogsResponses = new();
			LeaveReport = new MonthlyLeaveReport();
			hrDashboardVM = new HrDashboardVM();
			changedepartment = true;
			StateHasChanged();
			await Task.Delay(50);
			await GetEmployeesAttendenceReport();
			await GetEmployeesReport();
			await GetEmployeesMonthlyLeaveReport();
			changedepartment = false;
			// InvokeAsync runs the render on the renderer's dispatcher, which is needed because
			// this handler is triggered by the admin service's event.
			await InvokeAsync(() => { StateHasChanged(); });

		}
	}
}
