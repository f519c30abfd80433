/*
 * Renders a team-members page with two panels: a paged, searchable, sortable and filterable table
 * of employees, and a searchable list of pending member requests. OnInitializedAsync resolves the
 * user's HR and Admin authorization, loads the employees, designations, both status lists and the
 * new requests, and then subscribes to AdminService.OnChange. Most search, filter, sort and paging
 * handlers update component fields and call GetAllEmployeeAsync. That method builds a
 * PaginationModel from those fields plus the department and manager held in AdminService. Row
 * actions call IEmployeeService and most then reload the lists they affect; BuildRenderTree draws
 * everything by hand from the fields these methods fill.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Security.Claims;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Helpers.Excel;
using RenbeNor.Application.Interfaces.IServices.IDesignation;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.Employee
{
	/// <summary>
	/// Two Authorize attributes apply together, so the user must be authenticated and must also
	/// satisfy the IsAdminHRPMHOD policy before the page is reachable at its route.
	/// </summary>
	[Authorize]
	[Authorize(Policy = "IsAdminHRPMHOD")]
	[Layout(typeof(_managerLayout))]
	[Route("/Employee/Employees")]
	public class Employee : ComponentBase, IDisposable
	{
		/// <summary>
		/// Holds the rows returned by the most recent GetAllEmployeeAsync call; delete, remove and
		/// export all work from this list.
		/// </summary>
		private List<EmployeeModel> employeeCollection = new List<Domain.Models.Employee.EmployeeModel>();
		/// <summary>
		/// Options for the per-row status dropdown in the table, kept in the order the service
		/// returns them.
		/// </summary>
		private List<ListItemModel> employeeStatusList = new List<Domain.Common.ListItemModel>();
		/// <summary>
		/// Options for the status filter dropdown in the card header, sorted by Value in descending
		/// order when loaded.
		/// </summary>
		private List<ListItemModel> employeeFilterStatus = new List<Domain.Common.ListItemModel>();
		private List<DesignationModel> designations = new List<DesignationModel>();
		/// <summary>
		/// Backs the New Requests panel; it is replaced with an empty response whenever the service
		/// returns no model, so BuildRenderTree can always read its results.
		/// </summary>
		public GetListOfNewRequestResponse getListOfNewRequestResponses { get; set; } = new GetListOfNewRequestResponse();
		protected string selectedDesignation { get; set; } = string.Empty;
		protected string selectedStatus { get; set; } = "Active";
		protected int currentPage { get; set; } = 1;
		protected int pageSize { get; set; } = 50;
		private string searchValue { get; set; } = string.Empty;
		private string RequestsearchValue { get; set; } = string.Empty;
		private string sortColumn { get; set; } = string.Empty;
		private string sortOrder { get; set; } = string.Empty;
		private bool IsLoading { get; set; } = false;
		/// <summary>
		/// Works together with currentSortColumn: clicking the same column flips this flag, and
		/// clicking a new column resets it to ascending.
		/// </summary>
		private bool isAscending = true;
		private string currentSortColumn = "Name";
		private bool shouldRender = true;
		/// <summary>
		/// Filled in OnInitializedAsync before any data loads, because GetDesignations reads both
		/// the HR and Admin results to pick the department.
		/// </summary>
		private AuthorizationResult _HRAuthorizationResult;
		private AuthorizationResult _AdminAuthorizationResult;
		private AuthorizationResult _AuthorizationResult;

		#region Inject
		[Inject]
		protected IEmployeeService employeeServices { get; set; }
		[Inject]
		protected IDesignationService designationService { get; set; }
		[Inject]
		private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
		[Inject]
		private IJSRuntime jsRuntime { get; set; }
		[Inject]
		private ToastService ToastService { get; set; }
		[Inject]
		private IAuthorizationService AuthorizationService { get; set; }
		[Inject]
		private IConfiguration Configuration { get; set; }
		#endregion
		private string? errorMessage { get; set; }
		public string? UserID { get; set; }
		/// <summary>
		/// The authorization checks run outside the try block, so a failure there is not turned
		/// into a toast. The data loads run inside it, and the first error stops every later load.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
			var user = authState.User;
			_HRAuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsHR");
			_AdminAuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdmin");

			try
			{
				UserID = await Helper.GetUserIdAsync(AuthenticationStateProvider);

				// While this is true, BuildRenderTree draws only the loader and returns, so the
				// table is hidden until all five loads finish.
				IsLoading = true;
				await GetAllEmployeeAsync("Name", "asc");

				await GetDesignations();
				await GetEmployeeStatus();
				await GetFilterEmployeeStatus();
				await GetListOfNewRequest();
				IsLoading = false;

				// Subscribing only after the first load means AdminService changes can't trigger
				// HandleOnChange while initialization is still running; Dispose removes the
				// handler.
				await ChangeEventAsync();
			}
			catch (Exception ex)
			{
				// Clears the loader on failure so the page does not stay stuck on the spinner.
				IsLoading = false;
				this.HandleException(ex, "Error during initialization");
			}
		}

		/// <summary>
		/// Builds the query from current component state and replaces employeeCollection and the
		/// paging totals with the service result. If the department claim does not parse as an int,
		/// nothing is fetched and only a re-render happens.
		/// </summary>
		private async Task GetAllEmployeeAsync(string sortColumn = "Name", string sortOrder = "asc")
		{
			try
			{
				// A department or manager picked through AdminService takes priority over the
				// user's own department claim.
				int storedDepartmentId = Convert.ToInt32(adminService.SelectedDepartMent);
				string storedManagerId = adminService.SelectedManager;
				string depId = await Helper.GetDepartmentIdAsync(AuthenticationStateProvider);

				if (int.TryParse(depId, out int parsedDepartmentId))
				{
					// Example: a stored department of 0 and a claim of "7" give departmentId 7,
					// while a stored value of 4 overrides the claim and gives 4.
					departmentId = storedDepartmentId > 0 ? storedDepartmentId : parsedDepartmentId;

					// An empty manager id is sent when none is selected, rather than null.
					string managerId = !string.IsNullOrEmpty(storedManagerId) ? storedManagerId : "";

					PaginationModel pagination = new PaginationModel
					{
						DepartmentId = departmentId,
						SortColumn = sortColumn,
						SearchValue = searchValue,
						SortOrder = sortOrder,
						ProjectStatus = employeeStatus,
						Designation = selectedDesignation,
						TeamAdminId = managerId
					};

					// The sort column and order come from the parameters, not from the fields, so
					// callers that pass "Name"/"asc" reset the server order without touching
					// currentSortColumn or isAscending.
					var response = await employeeServices.GetEmployeeAsync(pagination);
					if (response.Model != null)
					{
						totalRecords = response.Model.TotalCount;
						employeeCollection = response.Model.Results;
						// Example: 120 records with pageSize 50 gives Ceiling(2.4) = 3 pages; the
						// double cast stops integer division from truncating this to 2.
						totalPages = (int)Math.Ceiling((double)totalRecords / pageSize);
					}
					else
					{
						// A null model resets the list, both totals and the current page, so the
						// empty-table branch of BuildRenderTree shows.
						employeeCollection = new List<EmployeeModel>();
						totalRecords = 0;
						totalPages = 0;
						currentPage = 1;
					}
				}

				// Trigger the re-rendering of the component
				StateHasChanged();
			}
			catch (Exception ex)
			{
				HandleException(ex, ex.Message ?? "");
			}
		}


		/// <summary>
		/// Toggles direction on a repeated column and starts at ascending on a new one, then
		/// reloads. The header click passes currentSortColumn, so it always takes the toggle
		/// branch.
		/// </summary>
		private async Task SortByColumn(string column)
		{
			if (currentSortColumn == column)
			{
				// Reverse the sorting order if the same column is clicked again
				isAscending = !isAscending;
			}
			else
			{
				// Set the new sorting column and default to ascending order
				currentSortColumn = column;
				isAscending = true;
			}

			// The server expects the literal strings "asc" or "desc"; the result is also kept in
			// sortOrder so that later searches and page moves reuse it.
			string SortOrder = isAscending ? "asc" : "desc";
			sortOrder = SortOrder;
			await GetAllEmployeeAsync(currentSortColumn, sortOrder);
		}
		private async Task GetDesignations()
		{
			try
			{
				int DepId;
				// HR and Admin users see designations for the department chosen in AdminService;
				// everyone else sees designations for their own department claim.
				if (_HRAuthorizationResult.Succeeded || _AdminAuthorizationResult.Succeeded)
				{
					DepId = Convert.ToInt32(adminService.SelectedDepartMent);
				}
				else
				{
					DepId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(AuthenticationStateProvider));
				}

				// When the model is null, the previous designations list is kept as it was.
				var response = await designationService.GetAllDesignationAsync(DepId);
				if (response.Model != null)
				{
					designations = response.Model;
				}
			}
			catch (Exception ex)
			{
				this.HandleException(ex, "Error while getting designations");
			}
		}
		/// <summary>
		/// Loads the options for the status select in each table row; a null model leaves the
		/// current list unchanged.
		/// </summary>
		private async Task GetEmployeeStatus()
		{
			try
			{
				var response = await employeeServices.GetAllEmployeeStatus();
				if (response.Model != null)
				{
					employeeStatusList = response.Model;
				}
			}
			catch (Exception ex)
			{
				this.HandleException(ex, "Error while getting GetEmployeeStatus");
			}
		}
		/// <summary>
		/// Loads the status filter options and sorts them by Value in descending order, which sets
		/// their order in the header dropdown.
		/// </summary>
		private async Task GetFilterEmployeeStatus()
		{
			try
			{
				var response = await employeeServices.GetFilterEmployeeStatus();
				if (response.Model != null)
				{
					employeeFilterStatus = response.Model;
					// OrderByDescending returns a new sequence, so ToList is needed to store the
					// sorted copy back into the field.
					employeeFilterStatus = employeeFilterStatus.OrderByDescending(s => s.Value).ToList();
				}
			}
			catch (Exception ex)
			{
				this.HandleException(ex, "Error while getting GetEmployeeStatus");
			}
		}
		/// <summary>
		/// Deletes through the service and, only when the service returns true, removes the row
		/// locally and reloads page data. A false result shows no toast, but the finally block
		/// still re-renders.
		/// </summary>
		private async Task DeleteEmployee(string employeeId)
		{
			try
			{
				var response = await employeeServices.DeleteEmployeeByIdAsync(employeeId);
				if (response.Model == true)
				{
					// Removing the row first hides it immediately; the reload that follows then
					// replaces the whole list with server data.
					employeeCollection.RemoveAll(u => u.EmployeeID == employeeId);
					await GetAllEmployeeAsync("Name", "asc");
					ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Success);
					StateHasChanged();
				}
			}
			catch (Exception ex)
			{
				ToastService.ShowToast(ex.Message, Domain.Models.Toastr.ToastType.Error);
			}
			finally
			{
				// Runs on success, failure and a false result alike, so the UI always reflects
				// whatever state the try block reached.
				StateHasChanged();
			}
		}
		/// <summary>
		/// Works like DeleteEmployee, except that any non-null model counts as success and the New
		/// Requests panel is reloaded as well.
		/// </summary>
		private async Task RemoveEmployeeByManager(string employeeId)
		{
			try
			{
				var response = await employeeServices.RemoveEmployeeByManager(employeeId);
				if (response.Model != null)
				{
					employeeCollection.RemoveAll(u => u.EmployeeID == employeeId);
					await GetAllEmployeeAsync("Name", "asc");
					// Reloaded because removing someone from the team can change which requests
					// are pending.
					await GetListOfNewRequest();
					ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Success);
					StateHasChanged();
				}
			}
			catch (Exception ex)
			{
				ToastService.ShowToast(ex.Message, Domain.Models.Toastr.ToastType.Error);
			}
			finally
			{
				StateHasChanged();
			}
		}
		protected void GoToPage(int pageIndex)
		{
			currentPage = pageIndex;
		}
		/// <summary>
		/// Each keystroke resets to page 1 and refetches with the current sort, so results always
		/// start from the first page of the filtered set.
		/// </summary>
		private async void OnSearchInput(ChangeEventArgs e)
		{
			currentPage = 1;
			searchValue = e.Value.ToString();
			await GetAllEmployeeAsync(currentSortColumn, sortOrder);
		}
		/// <summary>
		/// Refreshes only the New Requests panel; the employee table is untouched unless the
		/// request lookup returns nothing.
		/// </summary>
		private async void OnSearchRequestInput(ChangeEventArgs e)
		{
			try
			{
				RequestsearchValue = e.Value.ToString();
				await GetListOfNewRequest();
				StateHasChanged();
			}
			catch (Exception ex)
			{
				HandleException(ex, ex.Message);
			}
		}
		private int selectedShowEntries;
		/// <summary>
		/// Takes the chosen page size from the select value; a non-numeric value makes
		/// Convert.ToInt32 throw, which is caught and shown as a toast.
		/// </summary>
		private async void ChangeShowEntries(ChangeEventArgs args)
		{
			try
			{
				currentPage = 1;
				selectedShowEntries = Convert.ToInt32(args.Value);
				// pageSize feeds both the totalPages calculation and GetStartIndex, so changing it
				// also changes row numbering.
				pageSize = selectedShowEntries;
				await GetAllEmployeeAsync(currentSortColumn, sortOrder);
				StateHasChanged();
			}
			catch (Exception e)
			{
				HandleException(e, e.Message);
			}
		}
		/// <summary>
		/// Filters the table by designation name, or clears the filter when the placeholder option
		/// is chosen.
		/// </summary>
		private async void OnDesignationChange(ChangeEventArgs e)
		{
			currentPage = 1;
			string designation = e.Value.ToString();
			// The placeholder option has no value attribute, so the browser reports its text as
			// the value; this string comparison depends on that text matching exactly.
			if (designation != "Select Designation")
			{
				selectedDesignation = designation;
				await GetAllEmployeeAsync(currentSortColumn, sortOrder);
			}
			else
			{
				selectedDesignation = string.Empty;
				await GetAllEmployeeAsync("Name", "asc");
			}
		}
		/// <summary>
		/// An empty selection clears the status filter; any other value is parsed as an int and
		/// sent as ProjectStatus in the query.
		/// </summary>
		private async Task OnStatusFilterChange(ChangeEventArgs e)
		{
			currentPage = 1;
			if (string.IsNullOrWhiteSpace(e.Value.ToString()))
			{
				// default for int? is null, which removes the status filter from the
				// PaginationModel.
				employeeStatus = default;
				await GetAllEmployeeAsync(currentSortColumn, sortOrder);
			}
			else
			{
				employeeStatus = Convert.ToInt32(e.Value);
				await GetAllEmployeeAsync(currentSortColumn, sortOrder);
			}
		}
		/// <summary>
		/// Sends a single employee's new status straight from the row dropdown without reloading
		/// the table. The toast type depends on whether the service returned a model.
		/// </summary>
		private async Task HandleEmpStatusChange(string empID, ChangeEventArgs e)
		{
			try
			{
				// The option value is parsed with Convert.ToInt32 below, so status option values
				// must be numeric strings.
				string EmpStatus = e.Value.ToString();
				string EmpID = empID.ToString();
				if (EmpStatus != null && EmpID != null)
				{
					ActiveStatus activeStatus = new ActiveStatus
					{
						employeeId = EmpID,
						isActive = Convert.ToInt32(EmpStatus)
					};
					var response = await employeeServices.UpdateEmployeeStatus(activeStatus);
					if (response.Model != null)
					{
						ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Success);
					}
					else
					{
						// A null model still carries a message, which is shown as an informational
						// toast instead of an error.
						ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Info);
					}
				}
			}
			catch (Exception ex)
			{
				HandleException(ex, ex.Message);
			}
		}
		/// <summary>
		/// Only the supplied text reaches the user, as an error toast; the exception argument
		/// itself is not used here.
		/// </summary>
		private void HandleException(Exception ex, string errorMessage)
		{
			ToastService.ShowToast(errorMessage, RenbeNor.Domain.Models.Toastr.ToastType.Error);
		}
		/// <summary>
		/// Has no try block of its own, so service errors propagate to the caller.
		/// OnInitializedAsync, HandleOnChange and the action handlers catch them there.
		/// </summary>
		private async Task GetListOfNewRequest()
		{
			PaginationModel paginationModel = new()
			{
				SearchValue = RequestsearchValue,
				DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
				TeamAdminId = adminService.SelectedManager
			};
			// Uses only the search text and the AdminService department and manager; sort and
			// paging state do not apply to this panel.
			var response = await employeeServices.GetListOfNewRequest(paginationModel);
			if (response.Model != null)
			{
				getListOfNewRequestResponses = response.Model;
			}
			else
			{
				// The reset keeps BuildRenderTree able to read results; a null model also triggers
				// a full employee reload with default Name ascending order.
				getListOfNewRequestResponses = new GetListOfNewRequestResponse();
				await GetAllEmployeeAsync("Name", "asc");
			}
		}
		/// <summary>
		/// Accepts a pending request by setting the employee active through the same endpoint that
		/// row status changes use. It then reloads both panels so the person moves from requests to
		/// the table.
		/// </summary>
		private async Task ActiveUser(string Id, int IsActive)
		{
			try
			{
				string UserID = await Helper.GetUserIdAsync(AuthenticationStateProvider);
				ActiveStatus activeStatus = new ActiveStatus
				{
					employeeId = Id,
					isActive = IsActive
				};
				var response = await employeeServices.UpdateEmployeeStatus(activeStatus);
				// The success toast is shown with whatever message the response carries, without
				// checking the model.
				ToastService.ShowToast(response.Message, RenbeNor.Domain.Models.Toastr.ToastType.Success);
				await GetListOfNewRequest();
				await GetAllEmployeeAsync("Name", "asc");
				StateHasChanged();
			}
			catch (Exception ex)
			{
				ToastService.ShowToast(ex.Message, Domain.Models.Toastr.ToastType.Error);
			}
		}

		/// <summary>
		/// Exports only the rows currently held in employeeCollection, which is the data from the
		/// last fetch, not a fresh full query.
		/// </summary>
		private async Task ExportDataAsync()
		{
			// The header order must match the field order in each row array built below, since
			// cells are matched by position.
			var sheetHeaders = new List<string> { "Employee Number", "User Name", "Designation", "Department", "Email" };
			ExportExcelFile.Initialize(jsRuntime);
			var employeeDataList = new List<object[]>();
			foreach (var employee in employeeCollection)
			{
				var row = new object[]
				{
					employee.employeeNumber,
					employee.employeeUserName,
					employee.Designation,
					employee.Department,
					employee.Email
				};
				employeeDataList.Add(row);
			}

			// The "TeamMember" string is passed as the first argument of the export call.
			await ExportExcelFile.ExportToExcelAsync("TeamMember", sheetHeaders, employeeDataList);
		}

		/// <summary>
		/// Guards against going below page 1 before moving back and refetching.
		/// </summary>
		private async Task PrevPageAsync()
		{
			if (currentPage > 1)
			{
				currentPage--;
				await GetAllEmployeeAsync(currentSortColumn, sortOrder);
			}
		}

		/// <summary>
		/// Stops at totalPages; when there are no records totalPages is 0, so this never advances.
		/// </summary>
		private async Task NextPageAsync()
		{
			if (currentPage < totalPages)
			{
				currentPage++;
				await GetAllEmployeeAsync(currentSortColumn, sortOrder);
			}
		}

		private async Task GotoPageAsync(int page)
		{
			currentPage = page;
			await GetAllEmployeeAsync(currentSortColumn, sortOrder);
		}

		/// <summary>
		/// True when the current page is page 1.
		/// </summary>
		private bool IsFirstPage() => currentPage == 1;

		/// <summary>
		/// With zero records, totalPages is 0 while currentPage stays 1, so this returns false.
		/// </summary>
		private bool IsLastPage() => currentPage == totalPages;

		/// <summary>
		/// Gives the 1-based number of the first row on the page, e.g. page 3 with pageSize 50
		/// gives (2 * 50) + 1 = 101; BuildRenderTree starts the SR.No column here.
		/// </summary>
		private int GetStartIndex()
		{
			return (currentPage - 1) * pageSize + 1;
		}

		/// <summary>
		/// Caps the last row number at the record total, e.g. page 3, size 50 and 120 records gives
		/// Min(150, 120) = 120.
		/// </summary>
		private int GetEndIndex()
		{
			return Math.Min(currentPage * pageSize, totalRecords);
		}

		#region Pagination
		private int totalRecords;
		private int totalPages;
		[CascadingParameter(Name = "ManagerId")] public string? managerId { get; set; }
		#endregion
		#region FilterParameter
		/// <summary>
		/// null means no status filter is applied; OnStatusFilterChange sets or clears it.
		/// </summary>
		private int? employeeStatus = null;
		/// <summary>
		/// Recomputed on every GetAllEmployeeAsync call that gets a parseable department claim, so
		/// its value reflects the last fetch.
		/// </summary>
		private int departmentId { get; set; } = 0;
		#endregion
		[Inject]
		AdminService adminService { get; set; }
		/// <summary>
		/// Attaches the page to AdminService change notifications. It must be paired with Dispose,
		/// or the service keeps a reference to this component after it leaves the page.
		/// </summary>
		private async Task ChangeEventAsync()
		{
			adminService.OnChange += OnAdminChange;
		}

		/// <summary>
		/// Bridges the service's parameterless event to the async reload; exceptions from
		/// HandleOnChange are not caught here.
		/// </summary>
		private async void OnAdminChange()
		{
			await HandleOnChange();
		}

		/// <summary>
		/// Detaches the same handler that ChangeEventAsync attached.
		/// </summary>
		public void Dispose()
		{
			adminService.OnChange -= OnAdminChange;
		}

		protected override bool ShouldRender()
		{
			return shouldRender;
		}

		/// <summary>
		/// Reloads the page after the AdminService department or manager selection changes,
		/// starting again from page 1.
		/// </summary>
		private async Task HandleOnChange()
		{
			currentPage = 1;
			var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
			var user = authState.User;
			// A separate IsAdminPMHOD policy decides whether the New Requests panel is reloaded as
			// well.
			_AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");

			if (_AuthorizationResult.Succeeded)
			{
				await GetAllEmployeeAsync("Name", "asc");
				await GetDesignations();
				await GetEmployeeStatus();
				await GetFilterEmployeeStatus();
				await GetListOfNewRequest();
				// The event can be raised from outside the component's render context, so
				// StateHasChanged is marshalled through InvokeAsync.
				await this.InvokeAsync(() =>
				{
					this.StateHasChanged();
				});

			}
			else
			{
				await GetAllEmployeeAsync("Name", "asc");
				await GetDesignations();
				await GetEmployeeStatus();
				await GetFilterEmployeeStatus();
				await this.InvokeAsync(() =>
				{
					this.StateHasChanged();
				});
			}
		}

		/// <summary>
		/// Adds experience on joining, given in months, to the whole calendar months since
		/// joiningDate. Days are ignored, and a missing joining date counts as no time served.
		/// </summary>
		private static string FormatExperience(EmployeeModel employee)
		{
			// DateTime.MinValue stands for a missing date, and the check below then skips the
			// tenure calculation.
			DateTime joiningDate = employee.joiningDate ?? DateTime.MinValue;
			DateTime today = DateTime.Today;
			int experienceOnJoining = employee.experienceOnJoining ?? 0;
			// Example: 30 months on joining splits into 2 years and 6 months.
			int years = experienceOnJoining / 12;
			int months = experienceOnJoining % 12;

			if (joiningDate != DateTime.MinValue)
			{
				int yearsSinceJoining = today.Year - joiningDate.Year;
				int monthsSinceJoining = today.Month - joiningDate.Month;
				// A joining month later in the year than the current month borrows a year. For
				// example, a year difference of 4 with a joining month of 11 and a current month
				// of 3 gives -8 months, which becomes 3 years and 4 months.
				if (monthsSinceJoining < 0)
				{
					yearsSinceJoining--;
					monthsSinceJoining += 12;
				}
				years += yearsSinceJoining;
				months += monthsSinceJoining;
			}

			// Carries overflow from adding the two month counts, e.g. 6 + 8 = 14 months becomes 1
			// more year and 2 months.
			if (months >= 12)
			{
				years += months / 12;
				months %= 12;
			}

			// Exact whole years get singular or plural wording; the cases are checked in order and
			// the first match returns.
			if (years == 1 && months == 0)
			{
				return $"{years} Year";
			}
			if (years > 1 && months == 0)
			{
				return $"{years} Years";
			}
			if (months > 0 && years == 0)
			{
				return $"{months} Months";
			}
			// The months after the dot are a count, not a decimal fraction, so 5 years and 10
			// months renders as "5.10 Years".
			if (years > 0 && months > 0)
			{
				return $"{years}.{months} Years";
			}
			// Reached when both parts are zero.
			return "0 Month";
		}

		/// <summary>
		/// Builds the markup by hand with fixed sequence numbers. Rows inside loops reuse the same
		/// numbers on each pass, and the delete anchor uses 1071 to 1075 so its numbers stay
		/// distinct from the rest.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<PageTitle>(0);
			builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Team Members")));
			builder.CloseComponent();

			// While loading, only the page title and the spinner render.
			if (IsLoading)
			{
				builder.AddMarkupContent(3, "<div id=\"global-load\"><img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\"></div>");
				return;
			}

			// This flag drives both the body rows and the Export button's disabled state, so an
			// empty page cannot be exported.
			bool hasEmployees = employeeCollection != null && employeeCollection.Any();

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "row");

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "col-xl-9");
			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "card custom-card");

			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "card-header justify-content-between");
			builder.AddMarkupContent(12, "<div class=\"card-title\">Team Members</div>");
			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "filter-right d-flex gap-x-2");

			builder.OpenElement(15, "div");
			builder.AddAttribute(16, "class", "selectbox select_designation");
			builder.OpenElement(17, "select");
			builder.AddAttribute(18, "class", "form-control");
			// The designation select is not bound to selectedDesignation, so it shows what the
			// browser last selected and is not driven by component state.
			builder.AddAttribute(19, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnDesignationChange));
			// The placeholder is the only option without a value attribute, which is what
			// OnDesignationChange relies on to detect a cleared filter.
			builder.OpenElement(20, "option");
			builder.AddAttribute(21, "selected");
			builder.AddContent(22, "Select Designation");
			builder.CloseElement();
			foreach (var designation in designations)
			{
				builder.OpenElement(23, "option");
				builder.AddAttribute(24, "value", designation.Name);
				builder.AddContent(25, designation.Name);
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(26, "div");
			builder.AddAttribute(27, "class", "selectbox");
			builder.OpenElement(28, "select");
			builder.AddAttribute(29, "class", "form-control");
			builder.AddAttribute(30, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnStatusFilterChange));
			// The filter option order comes from the descending sort in GetFilterEmployeeStatus.
			foreach (var status in employeeFilterStatus)
			{
				builder.OpenElement(31, "option");
				builder.AddAttribute(32, "value", status.Value);
				builder.AddContent(33, status.Text);
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(34, "div");
			builder.AddAttribute(35, "class", "search_box");
			builder.AddMarkupContent(36, "<i class=\"ri-search-line\"></i>");
			builder.OpenElement(37, "input");
			builder.AddAttribute(38, "class", "form-control");
			builder.AddAttribute(39, "type", "text");
			builder.AddAttribute(40, "placeholder", "Search Here");
			// oninput fetches on every keystroke, while the onchange binder below keeps
			// searchValue in sync when the field loses focus.
			builder.AddAttribute(41, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
			builder.AddAttribute(42, "value", BindConverter.FormatValue(searchValue));
			builder.AddAttribute(43, "onchange", EventCallback.Factory.CreateBinder(this, value => searchValue = value, searchValue));
			// Tells the renderer that the binder updates the value attribute, so diffing does not
			// overwrite text the user is typing.
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(44, "div");
			builder.AddAttribute(45, "class", "btn-list mt-md-0 mt-2");
			builder.OpenElement(46, "button");
			builder.AddAttribute(47, "disabled", !hasEmployees);
			builder.AddAttribute(48, "type", "button");
			builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportDataAsync));
			builder.AddAttribute(50, "class", "btn btn-primary btn-wave");
			builder.AddMarkupContent(51, "<i class=\"ri-file-excel-2-line me-2 align-middle\"></i>Export to Excel");
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(52, "div");
			builder.AddAttribute(53, "class", "card-body");
			builder.OpenElement(54, "div");
			builder.AddAttribute(55, "class", "table-responsive theme_table");
			builder.OpenElement(56, "table");
			builder.AddAttribute(57, "class", "table text-nowrap table-hover border table-bordered");
			builder.OpenElement(58, "thead");
			builder.OpenElement(59, "tr");
			builder.AddMarkupContent(60, "<th scope=\"col\" class=\"SR_No\" style=\"width:5%\">SR.No</th>");
			builder.OpenElement(61, "th");
			// Passing currentSortColumn makes each click flip the direction of the active column.
			builder.AddAttribute(62, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn(currentSortColumn)));
			builder.AddAttribute(63, "scope", "col");
			builder.AddContent(64, "User Name ");
			// The sort icon shows direction only while "Name" is the active sort column; any other
			// column shows the neutral icon.
			string sortIcon = currentSortColumn != "Name" ? "fa-sort" : isAscending ? "fa-sort-up" : "fa-sort-down";
			builder.AddMarkupContent(65, $"<i class=\"fa {sortIcon}\" aria-hidden=\"true\"></i>");
			builder.CloseElement();
			builder.AddMarkupContent(66, "<th scope=\"col\">Designation</th><th scope=\"col\">Total Experience</th><th scope=\"col\">Email</th><th scope=\"col\" style=\"width:9%\">Status</th><th scope=\"col\">Action</th>");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(67, "tbody");
			if (hasEmployees)
			{
				// Row numbers continue across pages because counting starts at GetStartIndex.
				int rowNumber = GetStartIndex();
				foreach (var employee in employeeCollection)
				{
					builder.OpenElement(68, "tr");

					builder.OpenElement(69, "td");
					builder.OpenElement(70, "span");
					builder.AddAttribute(71, "class", "text-nowrap");
					builder.AddContent(72, rowNumber);
					builder.AddContent(73, ".");
					builder.CloseElement();
					builder.CloseElement();

					builder.OpenElement(74, "td");
					builder.OpenElement(75, "div");
					builder.AddAttribute(76, "class", "d-flex align-items-center fw-semibold");
					builder.OpenComponent<RenbeNor.Components.UserImage.UserImage>(77);
					builder.AddComponentParameter(78, "ImageUrl", Configuration["FilesBaseUrl"] + employee.profileImage);
					// Substring(0, 1) requires a non-empty user name; an empty or null name throws
					// during render.
					builder.AddComponentParameter(79, "FallbackText", employee.employeeUserName.Substring(0, 1));
					builder.AddComponentParameter(80, "UserId", employee.EmployeeID);
					builder.CloseComponent();
					builder.OpenElement(81, "a");
					// The signed-in user's own row links to MyProfile; every other row links to
					// that employee's details page.
					builder.AddAttribute(82, "href", "Profile/" + (UserID == employee.EmployeeID ? "MyProfile" : "UserProfileDetails/" + employee.EmployeeID));
					builder.OpenElement(83, "span");
					builder.AddContent(84, employee.employeeUserName);
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();

					builder.OpenElement(85, "td");
					builder.AddContent(86, employee.Designation);
					builder.CloseElement();

					builder.OpenElement(87, "td");
					builder.AddContent(88, FormatExperience(employee));
					builder.CloseElement();

					builder.OpenElement(89, "td");
					builder.AddContent(90, employee.Email);
					builder.CloseElement();

					builder.OpenElement(91, "td");
					builder.OpenElement(92, "select");
					builder.AddAttribute(93, "class", "form-control");
					// Setting value on the select marks the option whose value matches EmpStatus
					// as selected.
					builder.AddAttribute(94, "value", employee.EmpStatus);
					// The foreach variable is new on each iteration, so each row's lambda posts
					// its own EmployeeID.
					builder.AddAttribute(95, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => HandleEmpStatusChange(employee.EmployeeID, e)));
					foreach (var status in employeeStatusList)
					{
						builder.OpenElement(96, "option");
						builder.AddAttribute(97, "value", status.Value);
						builder.AddContent(98, status.Text);
						builder.CloseElement();
					}
					builder.CloseElement();
					builder.CloseElement();

					builder.OpenElement(99, "td");
					builder.OpenElement(100, "div");
					builder.AddAttribute(101, "class", "align-items-start d-flex fs-15 gap-2");
					builder.OpenElement(102, "a");
					builder.AddAttribute(103, "href", "javascript:void(0);");
					// "Remove From Team" calls the service with no confirmation step.
					builder.AddAttribute(104, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveEmployeeByManager(employee.EmployeeID)));
					builder.AddAttribute(105, "class", "btn btn-icon btn-wave waves-effect waves-light btn-xs btn-warning-transparent btn-sm-badge");
					builder.AddContent(106, "Remove From Team");
					builder.CloseElement();
					builder.OpenElement(107, "a");
					// Sequence numbers 1071 to 1075 fill the gap after 107.
					builder.AddAttribute(1071, "aria-label", "anchor");
					builder.AddAttribute(1072, "href", "javascript:void(0);");
					builder.AddAttribute(1073, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteEmployee(employee.EmployeeID)));
					builder.AddAttribute(1074, "class", "btn btn-icon btn-sm btn-danger-transparent btn-sm-badge");
					builder.AddMarkupContent(1075, "<i class=\"ri-delete-bin-line\"></i>");
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();

					builder.CloseElement();
					rowNumber++;
				}
			}
			else
			{
				builder.AddMarkupContent(108, "<tr><td colspan=\"9\"><div class=\"no-data-found\">No data found</div></td></tr>");
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(109, "div");
			builder.AddAttribute(110, "class", "card-footer");
			builder.OpenElement(111, "div");
			builder.AddAttribute(112, "class", "d-flex align-items-center");
			builder.OpenElement(113, "div");
			if (hasEmployees)
			{
				builder.AddContent(114, $"Showing 1 to {totalRecords} of {totalRecords} Entries");
			}
			else
			{
				builder.AddContent(115, $"Showing 0 to 0 of {totalRecords} Entries");
				builder.AddMarkupContent(116, "<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(117, "div");
			builder.AddAttribute(118, "class", "col-xl-3");
			builder.OpenElement(119, "div");
			builder.AddAttribute(120, "class", "card custom-card");

			builder.OpenElement(121, "div");
			builder.AddAttribute(122, "class", "card-header justify-content-between");
			builder.AddMarkupContent(123, "<div class=\"card-title\">New Requests</div>");
			builder.OpenElement(124, "div");
			builder.AddAttribute(125, "class", "filter-right d-flex gap-x-2");
			builder.OpenElement(126, "div");
			builder.AddAttribute(127, "class", "search_box");
			builder.AddMarkupContent(128, "<i class=\"ri-search-line\"></i>");
			// Uses the InputText component rather than a raw input; it takes Value, ValueChanged
			// and ValueExpression as a set.
			builder.OpenComponent<InputText>(129);
			builder.AddComponentParameter(130, "class", "form-control");
			builder.AddComponentParameter(131, "type", "text");
			builder.AddComponentParameter(132, "placeholder", "Search Here");
			// Extra attributes such as oninput are passed through to the rendered input, so each
			// keystroke refreshes the request list.
			builder.AddComponentParameter(133, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchRequestInput));
			builder.AddComponentParameter(134, "Value", RequestsearchValue);
			builder.AddComponentParameter(135, "ValueChanged", EventCallback.Factory.Create<string>(this, value => RequestsearchValue = value));
			// InputText needs this expression to identify the bound field.
			builder.AddComponentParameter(136, "ValueExpression", (Expression<Func<string>>)(() => RequestsearchValue));
			builder.CloseComponent();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(137, "div");
			builder.AddAttribute(138, "class", "card-body p-0");
			builder.OpenElement(139, "div");
			builder.AddAttribute(140, "class", "table-responsive theme_table");
			builder.OpenElement(141, "table");
			builder.AddAttribute(142, "class", "table_member_request text-nowrap table");
			builder.OpenElement(143, "tbody");
			// results may be null or empty even when the response object exists, so both cases
			// fall through to the placeholder row.
			var newRequests = getListOfNewRequestResponses.results;
			if (newRequests != null && newRequests.Any())
			{
				foreach (var newRequest in newRequests)
				{
					builder.OpenElement(144, "tr");

					builder.OpenElement(145, "td");
					builder.OpenElement(146, "div");
					builder.AddAttribute(147, "class", "d-flex align-items-center");
					builder.OpenElement(148, "div");
					builder.AddAttribute(149, "class", "lh-1");
					builder.OpenComponent<RenbeNor.Components.UserImage.UserImage>(150);
					builder.AddComponentParameter(151, "ImageUrl", Configuration["FilesBaseUrl"] + newRequest.profileImage);
					builder.AddComponentParameter(152, "FallbackText", newRequest.employeeUserName.Substring(0, 1));
					builder.AddComponentParameter(153, "UserId", newRequest.employeeID);
					builder.CloseComponent();
					builder.CloseElement();
					builder.OpenElement(154, "div");
					builder.AddAttribute(155, "class", "align-items-center");
					builder.OpenElement(156, "p");
					builder.AddAttribute(157, "class", "mb-0 fw-semibold text-nowrap");
					builder.AddContent(158, newRequest.employeeUserName);
					builder.CloseElement();
					builder.OpenElement(159, "span");
					builder.AddAttribute(160, "class", "fs-12 text-muted text-nowrap");
					builder.AddContent(161, newRequest.designation);
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();

					builder.OpenElement(162, "td");
					builder.OpenElement(163, "div");
					builder.AddAttribute(164, "class", "btn-group text-right");
					builder.OpenElement(165, "button");
					// Accept activates the employee with status 1, then reloads both panels
					// through ActiveUser.
					builder.AddAttribute(166, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ActiveUser(newRequest.employeeID, 1)));
					builder.AddAttribute(167, "class", "btn btn-primary btn-sm btn-wave waves-effect waves-light");
					builder.AddMarkupContent(168, "<i class=\"ri-check-line\"></i> Accept");
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();

					builder.CloseElement();
				}
			}
			else
			{
				// Shown when there are no pending requests or when the request lookup returned
				// nothing.
				builder.AddMarkupContent(169, "<tr><td class=\"text-center\"><span> No Record new member requests </span></td></tr>");
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
		}

	}
}
