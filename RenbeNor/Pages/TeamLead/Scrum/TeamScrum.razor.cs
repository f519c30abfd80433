/*
 * Builds a team lead's scrum page entirely in code through BuildRenderTree: project hours for a
 * From/To range, open assigned projects, per-developer productivity with award and warning modals,
 * a monthly attendance grid, and a daily team status table whose selected employees can be marked
 * or mailed. OnInitializedAsync resolves the team lead id from the authentication state, then
 * loads each section through the injected services into the view-model objects that the render
 * methods read. OnParametersSet turns the loaded hour lists into "hh:mm" footer totals and is
 * called again by hand after reloads and filters. Event handlers change the shared date, filter
 * and selection fields, call the services and re-render.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.ITeamLead;
using RenbeNor.Application.Interfaces.IServices.ITeamLeadDashBoard;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Dashboard;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Domain.ViewModels.Project;
using RenbeNor.Domain.ViewModels.TeamStatus;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using static RenbeNor.Domain.ViewModels.TeamStatus.TeamStatusVM;
using RenbeNor.Domain.Common;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Domain.Models.UserProfile;
using Microsoft.AspNetCore.Components.Forms;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Models.TeamStatus;
using RenbeNor.Domain.Models.Dashboard;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.Projects;
using Microsoft.Extensions.Logging;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.Tooltip;

namespace RenbeNor.Pages.TeamLead.Scrum;

/// <summary>
/// Only users who satisfy the IsTeamLead policy reach this page at /TeamLead/scrum, and it renders
/// inside the manager layout.
/// </summary>
[Authorize(Policy = "IsTeamLead")]
[Layout(typeof(_managerLayout))]
[Route("/TeamLead/scrum")]
public class TeamLeadscrum : ComponentBase
{
	#region properties

	[Inject]
	protected ITeamLeadDashBoardService teamLeadDashBoardService { get; set; }

	[Inject]
	public ITeamStatusService teamStatusService { get; set; }

	[Inject]
	private ToastService ToastService { get; set; }

	[Inject]
	protected AuthenticationStateProvider authenticationStateProvider { get; set; }

	[Inject]
	protected IProjectDetailService projectdetailService { get; set; }

	[Inject]
	protected IJSRuntime jSRuntime { get; set; }

	[Inject]
	protected IUserProfileService userProfileService { get; set; }

	[Inject]
	protected IEmployeeStatusService employeeStatusService { get; set; }

	/// <summary>
	/// Holds every dashboard list the page renders: team details, productivity, the project page,
	/// open projects, reports, module details and grouped attendance. OnInitializedAsync replaces
	/// it with a fresh instance on each run.
	/// </summary>
	public TeamLeadDashboardVM teamLeadDashboardVM { get; set; } = new TeamLeadDashboardVM();

	/// <summary>
	/// Holds the daily team status rows, the selected status date, the id list shared by warning
	/// mail and attendance updates, and the summed team hours.
	/// </summary>
	public TeamStatusVM teamStatusVM { get; set; } = new TeamStatusVM();

	/// <summary>
	/// Only its biometric attendance logs are used here; they are passed to the attendance view
	/// component.
	/// </summary>
	private EmployeeStatusVM employeeStatusVM { get; set; } = new EmployeeStatusVM();

	/// <summary>
	/// Page state for the team status list; LoadData derives totalPages from the record count and
	/// this page size.
	/// </summary>
	protected int currentPage { get; set; } = 1;

	protected int pageSize { get; set; } = 50;

	/// <summary>
	/// Whatever value arrives as a parameter is replaced in OnInitializedAsync by the user id from
	/// the authentication state, so every service call uses that id.
	/// </summary>
	[Parameter]
	public string TeamLeadId { get; set; }

	/// <summary>
	/// Footer totals in "hh:mm" form for the developer productivity table; OnParametersSet computes
	/// them from FilteredteamDetailsList, so they follow the search box.
	/// </summary>
	private string TotalUpWorkHours { get; set; }
	private string TotalFixedHours { get; set; }
	private string TotalBillingHours { get; set; }
	private string TotalNonBillingHours { get; set; }
	/// <summary>
	/// Footer totals for the projects table, computed from the current page of projects only.
	/// </summary>
	private string UpWorkHours { get; set; }
	private string FixedHours { get; set; }
	private string BillingHours { get; set; }
	private string NonBillingHours { get; set; }

	private int totalRecords { get; set; }
	private int totalPages { get; set; }
	/// <summary>
	/// The From/To range shared by team performance, the project list, module details and both
	/// progress reports; it starts as the last month up to now and changes through the two date
	/// inputs.
	/// </summary>
	private DateTime StartDate { get; set; } = DateTime.Now.AddMonths(-1);
	private DateTime EndDate { get; set; } = DateTime.Now;
	private ProjectVm projectVm { get; set; } = new ProjectVm();

	/// <summary>
	/// Module and payment filters for the Module Details modal; an empty string is what the "ALL"
	/// option sends, and ShowProjectModuleDetail clears both after every fetch.
	/// </summary>
	private string ModuleStatus { get; set; } = string.Empty;
	private string PaymentStatus { get; set; } = string.Empty;

	private UserDetails employeeProfileDto { get; set; } = new UserDetails();
	/// <summary>
	/// True when at least one team status row is flagged; a null list gives false. It enables the
	/// attendance buttons and the warning mail button.
	/// </summary>
	private bool anyEmployeeSelected => teamStatusVM.teamStatusList?.Any(e => e.IsSelected) == true;

	/// <summary>
	/// Client-side paging of the project list: five projects per page, with the page count set by
	/// TeamLeadProjectListAsync.
	/// </summary>
	private int ProjectDetailCurrentPage = 1;
	private int ProjectDetailPageSize = 5;
	private int ProjectDetailTotalPages;
	/// <summary>
	/// The project whose modules were last opened, kept so the filter selects can reload the same
	/// project.
	/// </summary>
	public int ProjectID { get; set; }

	/// <summary>
	/// The employee chosen through an award link; GetEmployeeProfileById fills it, the award form
	/// shows its name, badges and email, and its EmployeeID becomes the award's UserId.
	/// </summary>
	private EmployeeProfileDto getuserProfile { get; set; } = new EmployeeProfileDto();
	/// <summary>
	/// One model shared by both award modals, so text typed in one form also shows in the other
	/// until a successful submit replaces it.
	/// </summary>
	private AssignAwardViewModel assignAwardViewModel { get; set; } = new AssignAwardViewModel();
	private bool selectAllEmployees = false;
	/// <summary>
	/// Element references captured by AwardModal for the reward and warning modals, used by the
	/// submit handlers to close the right modal through jsInterop.
	/// </summary>
	private ElementReference AssignAwardModal;
	private ElementReference AssignAward;
	public IEnumerable<string> Headers { get; set; } = new List<string>
	{
		"Project Name",
		"Module",
		"Upwork Hours",
		"Fixed Billing Hours",
		"Billing Hours",
		"Total Hours",
		"Non Billable Hours"
	};
	public IEnumerable<string> Header { get; set; } = new List<string>
		{
						"Module",
						"Upwork Hours",
						"Fixed Billing Hours",
						"Billing Hours",
						"Total Hours",
						"Non Billable Hours"
		};
	string[] ColumnClasses = new[] { "", "", "", "", "text-success text-bold", "text-success text-bold", "text-danger" };
	string[] ColumnClass = new[] { "", "", "", "text-success text-bold", "text-success text-bold", "text-danger" };
	string totalApprovedHours;
	string totalBillingHours;
	string totalNonBillableHours;

	/// <summary>
	/// The rows shown in the productivity table; it is either the full team details list or a
	/// filtered copy made by OnSearchInput.
	/// </summary>
	public List<TeamLeadTeamDetails> FilteredteamDetailsList { get; set; } = new List<TeamLeadTeamDetails>();
	#endregion

	#region jsinteop section
	/// <summary>
	/// Null until the first render, when OnAfterRender creates it around the injected IJSRuntime.
	/// </summary>
	private RenbeNor.Application.Interop.JsInterop.JSInterop jsInterop { get; set; }
	#endregion

	#region Initialize usecase

	protected override async Task OnInitializedAsync()
	{
		teamLeadDashboardVM = new TeamLeadDashboardVM();
		// The "as" cast gives null when the helper returns anything other than a string, and
		// LoadData then skips its fetch; every other load below sends this id to the services, so
		// it must be set before them.
		TeamLeadId = (await Helper.GetUserIdAsync(authenticationStateProvider)) as string;
		if (teamLeadDashboardVM == null)
			teamLeadDashboardVM = new TeamLeadDashboardVM();
		// The sections load one after another in this order, with the project list starting at
		// page 1. The hour totals are not computed here: Blazor calls OnParametersSet after this
		// task completes, and HandleFromChange and HandleToChange call it themselves after
		// rerunning this method.
		await TeamDetailsList();
		await TeamsProductivity();
		await LoadData();
		await TeamLeadProjectListAsync(1);
		await OpenAssignProjectListAsync();
		await LoadProjectData();
		await EmployeeAttendanceAsync();
		await GetTeamleadNameById(TeamLeadId);
	}

	/// <summary>
	/// The override returns void, so the renderer does not await this work. The first render can
	/// happen while OnInitializedAsync is still awaiting, so this block may run before all initial
	/// loads have finished.
	/// </summary>
	protected override async void OnAfterRender(bool firstRender)
	{
		if (firstRender)
		{
			// Created only after the first render, because JS interop and captured element
			// references are usable only once the component has rendered; both award submit
			// handlers need it to close their modals.
			jsInterop = new RenbeNor.Application.Interop.JsInterop.JSInterop(jSRuntime);
			// Resets the attendance month to the current month and its label to a three-letter
			// month plus year; after this only UpdateSelectedDate changes it.
			teamLeadDashboardVM.selectedDate.DateTime = DateTime.Now;
			teamLeadDashboardVM.selectedDate.SelectedDate = DateTime.Now.ToString("MMM yyyy");
			// Creates the id list that ToggleEmployeeSelection and UpdateAttendanceStatus add to;
			// those handlers call Contains and Add on it without a null check.
			teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
			teamStatusVM.requestStatusByDate.SelectedDate = DateTime.Today;
			// The status date is kept twice: as a DateTime for the date input and as a yyyy-MM-dd
			// string that LoadData sends to the service. The reload below then shows today's team
			// status.
			teamStatusVM.updateAttendanceStatus.Date = teamStatusVM.requestStatusByDate.SelectedDate.ToString("yyyy-MM-dd");
			await LoadData();
		}
	}

	/// <summary>
	/// Determine the OnParametersSet and update the data
	/// </summary>
	protected override void OnParametersSet()
	{
		// Recomputes three sets of footer strings, each only when its source list is present, so
		// an empty source leaves the previous strings in place. Blazor calls this on its own only
		// after parameters are set, so reload, paging, search and filter code call it by hand.
		if (FilteredteamDetailsList != null)
		{
			// A null hour counts as zero; for example rows of 2.30 and null give "02:30".
			TotalUpWorkHours = SumDecimalTimes(FilteredteamDetailsList.Select(pm => pm.upworkHours ?? 0));
			TotalFixedHours = SumDecimalTimes(FilteredteamDetailsList.Select(pm => pm.fixedHours ?? 0));
			// totalBilling arrives as text; a null entry counts as zero and the others are parsed
			// with the invariant culture, so the decimal separator must be a dot.
			TotalBillingHours = SumDecimalTimes(FilteredteamDetailsList.Select(i => i.totalBilling != null ? double.Parse(i.totalBilling, CultureInfo.InvariantCulture) : 0));
			TotalNonBillingHours = SumDecimalTimes(FilteredteamDetailsList.Select(pm => pm.nonBillableHours ?? 0));
		}

		// Sums only the visible page of projects, because teamLeadProjectDetailsList holds the
		// slice chosen by TeamLeadProjectListAsync rather than the whole list.
		if (teamLeadDashboardVM.teamLeadProjectDetailsList != null && teamLeadDashboardVM.teamLeadProjectDetailsList.Any())
		{
			UpWorkHours = SumDecimalTimes(teamLeadDashboardVM.teamLeadProjectDetailsList.Select(pm => (pm.upworkHours)));
			FixedHours = SumDecimalTimes(teamLeadDashboardVM.teamLeadProjectDetailsList.Select(pm => (pm.fixedHours)));
			BillingHours = SumDecimalTimes(teamLeadDashboardVM.teamLeadProjectDetailsList.Select(i => double.Parse(i.totalBilling, CultureInfo.InvariantCulture)));
			NonBillingHours = SumDecimalTimes(teamLeadDashboardVM.teamLeadProjectDetailsList.Select(pm => (pm.nonBillableHours)));
		}

		// Totals for the Module Details modal footer, based on whatever the last
		// ShowProjectModuleDetail fetch returned for the current filters.
		if (teamLeadDashboardVM.viewProjectModuleDetailList != null && teamLeadDashboardVM.viewProjectModuleDetailList.Any())
		{
			totalApprovedHours = SumDecimalTimes(teamLeadDashboardVM.viewProjectModuleDetailList.Select(pm => (pm.approvedHours)));
			totalBillingHours = SumDecimalTimes(teamLeadDashboardVM.viewProjectModuleDetailList.Select(pm => (pm.billingHours)));
			totalNonBillableHours = SumDecimalTimes(teamLeadDashboardVM.viewProjectModuleDetailList.Select(pm => (pm.nonBillableHours)));
		}
	}

	#endregion

	#region apis section

	/// <summary>
	/// To get the teamDetailsList
	/// </summary>
	private async Task TeamDetailsList()
	{
		// Fetches per-developer performance for the current From/To range; a null model becomes an
		// empty list so the table shows its empty row.
		var TeamsProductivity = await teamLeadDashBoardService.GetTeamPerformanceDetail(TeamLeadId, StartDate, EndDate);
		teamLeadDashboardVM.teamDetailsList = TeamsProductivity.Model != null ?
			TeamsProductivity.Model : new List<TeamLeadTeamDetails>();
		// The filtered list starts as the same list object as the full one; OnSearchInput later
		// either points it back here or replaces it with a new filtered list.
		FilteredteamDetailsList = teamLeadDashboardVM.teamDetailsList;
	}

	/// <summary>
	/// async void because it is called from a click lambda whose result is not awaited, so it calls
	/// StateHasChanged itself once the billing details have arrived for the Progress Report modal.
	/// </summary>
	public async void ShowDeveloperProgressReport(string employeeId)
	{
		// The department id comes from the authentication state as a string; Convert.ToInt32 turns
		// a null string into 0 and throws on non-numeric text.
		int depId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
		var employeeProjectBillingDetails = await teamLeadDashBoardService.GetEmployeeProjectBillingDetailsByModule(employeeId, StartDate, EndDate, depId);
		// Only the outer response is checked; a null Model is stored as it is, and
		// RenderEmployeeBillingReport then shows its empty row.
		if (employeeProjectBillingDetails != null)
		{
			this.teamLeadDashboardVM.employeeProjectBillingDetails = employeeProjectBillingDetails.Model;
		}
		StateHasChanged();
	}

	/// <summary>
	/// To get teams preoductivity
	/// </summary>
	/// <returns></returns>
	private async Task TeamsProductivity()
	{
		// Any failure is swallowed, leaving teamsProductivity at whatever value it held before
		// this call.
		try
		{
			var TeamsProductivity = await teamLeadDashBoardService.GetTeamsProductivity(TeamLeadId, teamLeadDashboardVM.selectedDate.DateTime);
			this.teamLeadDashboardVM.teamsProductivity = TeamsProductivity.Model != null ? TeamsProductivity.Model : new TeamsProductivity();
		}
		catch (Exception ex)
		{ }
	}

	/// <summary>
	/// To get teamLeadProjectDetailsList
	/// </summary>
	/// <param name="page"></param>
	/// <returns></returns>
	private async Task TeamLeadProjectListAsync(int page = 1)
	{
		try
		{
			int depId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
			var GetProjectDetailsByTeamLead = await teamLeadDashBoardService.GetProjectDetailsByTeamLead(TeamLeadId, StartDate, EndDate, depId);
			if (GetProjectDetailsByTeamLead.Model != null && GetProjectDetailsByTeamLead.Model.Any())
			{
				var allProjectDetails = GetProjectDetailsByTeamLead.Model;
				// The page count comes from the full list; for example 12 projects at 5 per page
				// gives Ceiling(2.4) = 3 pages.
				ProjectDetailTotalPages = (int)Math.Ceiling(allProjectDetails.Count / (double)ProjectDetailPageSize);
				// Keeps only the requested slice; page 3 of those 12 projects skips 10 and takes
				// the last 2.
				teamLeadDashboardVM.teamLeadProjectDetailsList = allProjectDetails.Skip((page - 1) * ProjectDetailPageSize).Take(ProjectDetailPageSize).ToList();

				// The showcase list is built from every project in the range, not just the visible
				// page.
				teamLeadDashboardVM.MyShowcaseProjects = GetProjectDetailsByTeamLead.Model.Select(p => new ListItemModel { Text = p.projectName }).ToList();
			}
			else
			{
				// With no projects, zero pages means no numbered page buttons are drawn and the
				// Next link is marked disabled.
				teamLeadDashboardVM.teamLeadProjectDetailsList = new List<TeamLeadProjectDetails>();
				ProjectDetailTotalPages = 0;
			}
		}
		catch (Exception ex)
		{
			// Failures are only logged to the console, so the project list and page count keep
			// their previous values.
			Console.WriteLine("Error: " + ex.Message);
		}
	}

	/// <summary>
	/// To get teamLeadOpenAssignedProjectsList
	/// </summary>
	/// <returns></returns>
	private async Task OpenAssignProjectListAsync()
	{
		try
		{
			int depId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
			// Lists the open projects assigned under this team lead within the user's department;
			// an empty or null result becomes an empty list and shows the card's "No records
			// found." message.
			var GetAssignProject = await projectdetailService.GetListOfOpenAssignedProjectsByTeamLeadId(TeamLeadId, depId);
			if (GetAssignProject.Model != null && GetAssignProject.Model.Any())
			{
				List<OpenAssignedProjects> assignedProjects = GetAssignProject.Model;
				teamLeadDashboardVM.teamLeadOpenAssignedProjectsList = assignedProjects;
			}
			else
			{
				teamLeadDashboardVM.teamLeadOpenAssignedProjectsList = new List<OpenAssignedProjects>();
			}
		}
		catch (Exception)
		{
			// Rethrows to the caller, so during OnInitializedAsync a failure here stops the
			// remaining loads.
			throw;
		}
	}

	/// <summary>
	/// To perform pagination
	/// </summary>
	/// <param name="page"></param>
	/// <returns></returns>
	private async Task OnPageChanged(int page)
	{
		// Rejects out-of-range pages, which is what keeps Prev on page 1 (page 0) and Next on the
		// last page from doing anything; the "disabled" classes on those links are only visual.
		if (page < 1 || page > ProjectDetailTotalPages) return;
		ProjectDetailCurrentPage = page;

		// Each page change fetches the whole project list from the service again and re-slices it.
		await TeamLeadProjectListAsync(page);
		// Recomputes the footer totals so they match the newly visible page.
		OnParametersSet();
		StateHasChanged();
	}

	public async Task ShowProjectModuleDetail(int projectID)
	{
		// Stored so that changing a filter select can reload the modules of this same project.
		ProjectID = projectID;
		int depId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
		var ProjectModuleDetailRoot = await teamLeadDashBoardService.GetModuleBillingDetailsByTeamLead(ProjectID, StartDate, EndDate, ModuleStatus, PaymentStatus, depId);
		this.teamLeadDashboardVM.viewProjectModuleDetailList =
			ProjectModuleDetailRoot.Model ?? new List<ProjectModuleDetail>();
		// Refreshes the module totals shown in the modal footer from the list just loaded.
		OnParametersSet();
		// Both filters are cleared after each fetch, so they apply to this request only; the next
		// View click fetches unfiltered even though the filter selects still show their last
		// choice.
		ModuleStatus = "";
		PaymentStatus = "";
		StateHasChanged();
	}

	/// <summary>
	/// Loads the per-employee module hours of one project for the current range into
	/// moduleDetailResponses, which the DevReport modal renders; the click that calls it also opens
	/// that modal through Bootstrap data attributes.
	/// </summary>
	public async Task GetDeveloperProgressReport(int ProjectId)
	{
		int depId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
		PaginationModel paginationModel = new()
		{
			ProjectId = Convert.ToInt32(ProjectId),
			TeamAdminId = TeamLeadId,
			StartDate = StartDate,
			EndDate = EndDate,
			DepartmentId = depId
		};
		var response = await teamLeadDashBoardService.GetDeveloperProgressReport(paginationModel);
		// Only a null response is skipped; a null Model replaces the previous report and the modal
		// then renders just its header row.
		if (response != null)
		{
			teamLeadDashboardVM.moduleDetailResponses = response.Model;
		}
	}

	/// <summary>
	/// Runs when a status select in a module row is clicked, loading the full module into
	/// projectVm.editModule so the change handlers can send it back with one field changed.
	/// </summary>
	private async Task GetModuleById(string moduleId)
	{
		try
		{
			var responeModel = await projectdetailService.GetProjectModuleById(moduleId);
			var model = responeModel.Model;
			if (model != null)
			{
				projectVm.editModule = model;
			}
			else
			{
				// The previously loaded module stays in editModule in this case.
				Console.WriteLine("Unexpected model type received.");
			}
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}

	/// <summary>
	/// async void because it is called from a row's change lambda; Blazor re-renders when that
	/// lambda returns, so this method calls StateHasChanged itself after a successful update.
	/// </summary>
	private async void HandleModuleStatusChange(string moduleId, ChangeEventArgs e)
	{
		// Ignores changes that carry no module id or no selected value.
		if (string.IsNullOrEmpty(moduleId) || e?.Value == null)
			return;
		try
		{
			var moduleStatus = e.Value.ToString();
			// editModule must already hold the module loaded by GetModuleById on the select's
			// click; the whole module object is sent back with only its status replaced.
			if (projectVm.editModule != null)
			{
				projectVm.editModule.ModuleStatus = moduleStatus;
				var responseModel = await projectdetailService.UpdateProjectModule(projectVm.editModule);

				// Success requires both a returned model and a non-empty message; otherwise the
				// message, possibly empty, is shown as an error.
				if (responseModel.Model != null && responseModel.Message != null && responseModel.Message.Any())
				{
					ToastService.ShowToast(responseModel.Message, ToastType.Success);
					StateHasChanged();
				}
				else
				{
					ToastService.ShowToast(responseModel.Message, ToastType.Error);
				}

			}
			else
			{
				ToastService.ShowToast(string.Empty, ToastType.Error);
			}
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}
	private async void HandlePaymentStatusChange(string PaymentID, ChangeEventArgs e)
	{
		if (string.IsNullOrEmpty(PaymentID) || e?.Value == null)
		{
			ToastService.ShowToast("responseModel.Message", ToastType.Success);
			return ;

		}
		try
		{
			// This local shadows the PaymentStatus filter property, so the Module Details filter
			// is not touched by this handler.
			var PaymentStatus = e.Value.ToString();
			var MID = PaymentID.ToString();
			if (PaymentStatus != null && PaymentID != null)
			{
				projectVm.editModule.PaymentStatus = PaymentStatus;
			}
			// Sends the whole module loaded by GetModuleById, with only the payment status
			// replaced.
			var responseModel = await projectdetailService.UpdateProjectModule(projectVm.editModule);


			// Success here depends only on a returned model, unlike the module status handler,
			// which also requires a message.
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
	/// To change selection mail to  employees
	/// </summary>
	/// <param name="EmpNumber"></param>
	/// <param name="Date"></param>
	/// <param name="e"></param>
	/// <returns></returns>
	private async Task OnCheckBoxClick(string EmpNumber, DateTime Date, ChangeEventArgs e)
	{
		try
		{
			// Convert the new checkbox value to boolean
			var isChecked = Convert.ToBoolean(e.Value);

			var teamLeadId = TeamLeadId;
			var statusDate = Date.ToString("yyyy-MM-dd");
			if (teamStatusVM.sendWarningMailToEmployees.EmployeeId == null)
			{
				teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
			}
			// Check if the checkbox is checked or unchecked
			if (isChecked)
			{
				// If checked, add the employee ID to the list
				if (!teamStatusVM.sendWarningMailToEmployees.EmployeeId.Contains(EmpNumber))
				{
					teamStatusVM.sendWarningMailToEmployees.EmployeeId.Add(EmpNumber);
				}
			}
			else
			{
				// If unchecked, remove the employee ID from the list
				if (teamStatusVM.sendWarningMailToEmployees.EmployeeId.Contains(EmpNumber))
				{
					teamStatusVM.sendWarningMailToEmployees.EmployeeId.Remove(EmpNumber);
				}
			}
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}

	/// <summary>
	/// To send mail to warning employees
	/// </summary>
	private async Task SendWarningMail()
	{
		try
		{
			if (teamStatusVM.sendWarningMailToEmployees.EmployeeId.Count != 0 && teamStatusVM.sendWarningMailToEmployees.EmployeeId != null)
			{
				// Every warning mail goes out with this fixed description; the recipients are the
				// ids collected by the row checkboxes.
				teamStatusVM.sendWarningMailToEmployees.Description = "This is sample warning mail for testing";
				var response = await teamStatusService.SendWarningMailAsync(teamStatusVM.sendWarningMailToEmployees);
				// Any non-null response counts as sent: the id list is replaced, every row flag
				// and the select-all flag are cleared, and the buttons that need a selection
				// become disabled again.
				if (response != null)
				{
					ToastService.ShowToast(response.Message, ToastType.Success);
					teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
					foreach (var selectTeamMember in teamStatusVM.teamStatusList)
					{
						selectTeamMember.IsSelected = false;
					}
					selectAllEmployees = false;
					StateHasChanged();
				}
				else
				{
					// On a null response the ids are dropped too, but the row checkboxes keep
					// their flags.
					ToastService.ShowToast("Error while send an email", ToastType.Error);
					teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
					StateHasChanged();
				}
			}
			else
			{
				ToastService.ShowToast("Please select employee first", ToastType.Warning);
			}
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}

	/// <summary>
	/// To load the teamstatus
	/// </summary>
	public async Task LoadData()
	{
		try
		{
			// Without a resolved team lead id no fetch happens, yet the component still re-renders
			// below.
			if (TeamLeadId != null)
			{
				// The date is the yyyy-MM-dd string kept in updateAttendanceStatus.Date, set at
				// first render and by HandleDateChange.
				var teamStatuses = await teamStatusService.GetTeamStatusByTeamLead((string)TeamLeadId, teamStatusVM.updateAttendanceStatus.Date);
				// A null model becomes an empty list and an info toast, and the team hour totals
				// keep their old values.
				if (teamStatuses.Model == null)
				{
					teamStatusVM.teamStatusList = teamStatuses.Model != null ? teamStatuses.Model : new List<TeamStatusModel>();
					ToastService.ShowToast("No record available for this date", ToastType.Info);
				}
				else
				{
					teamStatusVM.teamStatusList = teamStatuses.Model != null ? teamStatuses.Model : new List<TeamStatusModel>();
					totalRecords = teamStatuses.Model.Count();
					// For example 120 records at 50 per page gives Ceiling(2.4) = 3 pages.
					totalPages = (int)Math.Ceiling((double)totalRecords / pageSize);
					// Status rows are given display names from the team lead's employee list.
					var empList = await teamStatusService.GetEmployeeByTeamLead((string)TeamLeadId);
					foreach (var status in teamStatusVM.teamStatusList)
					{
						// Matches on the string form of the employee id; rows with no match keep
						// the name they came with, and a null employee list throws into the catch
						// below, which shows the error as a toast.
						var employee = empList.Model.FirstOrDefault(e => e.Id.ToString() == status.Id);
						if (employee != null)
						{
							status.Name = employee.Name;
						}
					}
					// Sums the raw decimal hours of every status row, all of one employee's rows
					// included, into the team totals stored below.
					double totalUpworkHours = 0;
					double totalBillingHours = 0;
					double totalFixedHours = 0;
					double totalNonBillableHours = 0;

					// Calculate the total hours for each category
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
			StateHasChanged();
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}

	/// <summary>
	/// Generate the team status based on radio click event
	/// </summary>
	/// <param name="EmpNuber"></param>
	/// <param name="e"></param>
	/// <returns></returns>
	private async Task OnAttendanceChanged(string EmpNuber, ChangeEventArgs e)
	{
		try
		{
			if (int.TryParse(e.Value.ToString(), out int attendanceStatus))
			{
				var user = teamStatusVM.teamStatusList.FirstOrDefault(t => t.Id == EmpNuber);
				var updateStatus = new TeamStatusVM.PresenceStatus
				{
					EmpId = new List<string> { user?.Id },
					FilterByDate = (DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"))),
					AttendanceStatus = attendanceStatus
				};
				var response = await teamStatusService.UpdateAttendanceStatus(updateStatus);
			}
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}

	/// <summary>
	/// To perform the history of attendence
	/// </summary>
	/// <param name="e"></param>
	/// <returns></returns>
	private async Task HandleDateChange(ChangeEventArgs e)
	{
		// An empty value, which the date input sends when cleared, only shows a warning and keeps
		// the current date.
		if (!string.IsNullOrEmpty(e.Value?.ToString()))
		{
			if (e.Value is string dateString)
			{
				// The date input sends yyyy-MM-dd, which DateTime.Parse accepts under the current
				// culture.
				var dateTimeFormat = DateTime.Parse(dateString);
				teamStatusVM.requestStatusByDate.SelectedDate = dateTimeFormat;
				// Keeps the DateTime for the input and the string for the service in step before
				// reloading the team status.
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

	/// <summary>
	/// Classifies a row by its Upwork, fixed and non-billable hours; billing hours are not counted.
	/// Totals above 0 up to 4 give "Half Day", 8 or more give "Present", and everything else,
	/// including 0 and totals between 4 and 8, gives "Absent".
	/// </summary>
	private string CheckPresent(TeamStatusModel status)
	{
		// Assuming a working day is 8 hours
		var totalHours = status.UpworkHours + status.FixedHours + status.NonBillableHours;
		// For example 1.5 + 2 + 0 = 3.5 gives "Half Day", 6 gives "Absent", and 8 gives "Present".
		return totalHours switch
		{
			> 0d and <= 4d => "Half Day",
			>= 8d => "Present",
			_ => "Absent"
		};
	}

	/// <summary>
	/// The checkbox sends a bool, which flags the employee's first status row and keeps the shared
	/// id list in step without duplicates; the re-render updates the enabled state of the
	/// attendance and mail buttons.
	/// </summary>
	private void ToggleEmployeeSelection(ChangeEventArgs e, TeamStatusModel status)
	{
		status.IsSelected = (bool)e.Value;
		if (status.IsSelected)
		{
			if (!teamStatusVM.sendWarningMailToEmployees.EmployeeId.Contains(status.Id))
			{
				teamStatusVM.sendWarningMailToEmployees.EmployeeId.Add(status.Id);
			}
		}
		else
		{
			teamStatusVM.sendWarningMailToEmployees.EmployeeId.Remove(status.Id);
		}
		StateHasChanged();
	}

	private void ToggleSelectAll(ChangeEventArgs e)
	{
		selectAllEmployees = (bool)e.Value;

		foreach (var teamStatus in teamStatusVM.teamStatusList)
		{
			teamStatus.IsSelected = selectAllEmployees;
			if (!selectAllEmployees)
			{
				teamStatusVM.sendWarningMailToEmployees.EmployeeId.Remove(teamStatus.Id);
			}
			else if (!teamStatusVM.sendWarningMailToEmployees.EmployeeId.Contains(teamStatus.Id))
			{
				teamStatusVM.sendWarningMailToEmployees.EmployeeId.Add(teamStatus.Id);
			}
		}
		StateHasChanged();
	}

	private async Task UpdateAttendanceStatus(int attendanceStatus)
	{
		try
		{
			if (teamStatusVM.teamStatusList.Count > 0 && teamStatusVM.teamStatusList.Any())
			{
				// The id list is rebuilt from the row flags so it matches exactly what is checked.
				// Only the first row of each employee group is ever flagged, so each selected
				// employee's id is added once.
				teamStatusVM.sendWarningMailToEmployees.EmployeeId.Clear();
				foreach (var selectTeamMember in teamStatusVM.teamStatusList)
				{
					if (selectTeamMember.IsSelected)
					{
						teamStatusVM.sendWarningMailToEmployees.EmployeeId.Add(selectTeamMember.Id);
					}
				}
				// EmpId is the same list object as the selection list, and FilterByDate is the
				// selected status date with its time dropped by the format-and-parse round trip.
				var updateAttendanceStatus = new PresenceStatus
				{
					EmpId = teamStatusVM.sendWarningMailToEmployees.EmployeeId,
					FilterByDate = (DateTime.Parse(teamStatusVM.requestStatusByDate.SelectedDate.ToString("yyyy-MM-dd"))),
					AttendanceStatus = attendanceStatus
				};
				var response = await teamStatusService.UpdateAttendanceStatus(updateAttendanceStatus);
				// A non-null response counts as success: the selection is cleared, the selection
				// list is replaced by a new one, and both the daily status table and the monthly
				// attendance grid reload to show the new status.
				if (response != null)
				{
					ToastService.ShowToast(response.Message, ToastType.Success);
					foreach (var selectTeamMember in teamStatusVM.teamStatusList)
					{
						selectTeamMember.IsSelected = false;
					}
					selectAllEmployees = false;
					teamStatusVM.sendWarningMailToEmployees.EmployeeId = new List<string>();
					await LoadData();
					await EmployeeAttendanceAsync();
					StateHasChanged();
				}
				else
				{
					ToastService.ShowToast(response.Message, ToastType.Error);
				}
			}
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}

	/// <summary>
	/// To get employee attendence
	/// </summary>
	/// <returns></returns>
	private async Task EmployeeAttendanceAsync()
	{

		try
		{
			// Fetches the team's attendance for the month held in selectedDate.DateTime.
			var responseAtendance = await teamLeadDashBoardService.GetEmployeeAttendanceByTeamLead(TeamLeadId, teamLeadDashboardVM.selectedDate.DateTime);
			// A null model leaves the previous grid and biometric logs in place.
			if (responseAtendance.Model != null)
			{
				teamLeadDashboardVM.listOfEmployeeDetails = responseAtendance.Model;
				// The grid is grouped first, then the biometric logs for the same month are
				// loaded, before one re-render shows both.
				GroupAttendanceByName();
				await GetBioMatricAttendanceLogs();
				StateHasChanged();
			}
		}
		catch (Exception ex)
		{
			// Rethrows to the caller; during OnInitializedAsync this stops the remaining loads.
			throw ex;
		}
	}

	/// <summary>
	/// To get Bio matrix attendance logs
	/// </summary>
	/// <returns></returns>
	public async Task GetBioMatricAttendanceLogs()
	{
		var DepartmentId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
		// Reads the user id from the authentication state again rather than using TeamLeadId; both
		// come from the same helper.
		var UesrID = await Helper.GetUserIdAsync(authenticationStateProvider);
		PaginationModel paginationModel = new()
		{
			TeamLeadId = UesrID as string,
			DepartmentId = DepartmentId

		};
		var response = await employeeStatusService.GetBioMatricAttendanceLogs(paginationModel, teamLeadDashboardVM.selectedDate.DateTime);
		// A null model leaves the previously loaded logs in place.
		if (response.Model != null)
		{
			employeeStatusVM.bioMatricAttendanceLogsResponses = response.Model;
		}
	}

	/// <summary>
	/// Update the attendance month based on from and to date
	/// </summary>
	/// <param name="newDate"></param>
	private async void UpdateSelectedDate(DateTime newDate)
	{
		// DateTime.MinValue is treated as no date chosen and only produces a warning.
		if (newDate != DateTime.MinValue)
		{
			var dateTimeFormate = newDate;
			teamLeadDashboardVM.selectedDate.SelectedDate = dateTimeFormate.ToString("MMM yyyy");
			teamLeadDashboardVM.selectedDate.DateTime = dateTimeFormate;
			// Re-renders before the await so the new month label shows at once; this method is
			// async void, so it re-renders again once attendance has reloaded.
			StateHasChanged();
			await EmployeeAttendanceAsync();
		}
		else
		{
			ToastService.ShowToast("Please select date", ToastType.Warning);
		}
	}

	/// <summary>
	/// To group attendence by name
	/// </summary>
	public void GroupAttendanceByName()
	{
		try
		{
			// The grouped list is rebuilt from scratch on every call, one entry per employee in
			// the order the service returned them.
			teamLeadDashboardVM.groupedAttendanceDatas = new List<GroupedAttendanceData>();
			foreach (var employee in teamLeadDashboardVM.listOfEmployeeDetails)
			{
				var groupedData = new GroupedAttendanceData();
				groupedData.EmployeeName = employee.EmployeeName;
				groupedData.EmployeeNumber = employee.EmployeeNumber;
				groupedData.EmployeeId = employee.EmployeeId;
				foreach (var attendance in employee.EmployeeAttendance)
				{
					// Each day number from the service is combined with the selected year and
					// month; a day that month lacks, such as 31 in a 30-day month, throws and is
					// rethrown to the caller.
					var dayData = new DayAttendanceData
					{
						Date = new DateTime(teamLeadDashboardVM.selectedDate.DateTime.Year, teamLeadDashboardVM.selectedDate.DateTime.Month, attendance.Day),
						AttendanceData = new EmployeeAttendanceByTeamLead
						{
							totalHours = $"{attendance.TotalHours}",
							attendanceStatus = attendance.AttendanceStatus,
							date = new DateTime(teamLeadDashboardVM.selectedDate.DateTime.Year, teamLeadDashboardVM.selectedDate.DateTime.Month, attendance.Day),
							employeeName = employee.EmployeeName,
							employeeNumber = employee.EmployeeNumber,
							employeeId = employee.EmployeeId,
						},
					};
					groupedData.Days.Add(dayData);
				}
				teamLeadDashboardVM.groupedAttendanceDatas.Add(groupedData);
			}
		}
		catch (Exception ex)
		{
			throw ex;
		}
	}

	private async Task HandleFromChange(ChangeEventArgs e)
	{
		// Unparsable input is ignored. A valid date reruns the whole initialization, which also
		// re-resolves the team lead id, replaces teamLeadDashboardVM and reloads every section
		// with the new range, before the totals are recomputed.
		if (DateTime.TryParse(e.Value.ToString(), out var newDate))
		{
			StartDate = newDate;
			// Reload data with the updated date range
			await OnInitializedAsync();
			OnParametersSet();
			StateHasChanged();
		}
	}

	private async Task HandleToChange(ChangeEventArgs e)
	{
		// Same flow as HandleFromChange, for the end of the range.
		if (DateTime.TryParse(e.Value.ToString(), out var newDate))
		{
			EndDate = newDate;
			// Reload data with the updated date range
			await OnInitializedAsync();
			OnParametersSet();
			StateHasChanged();
		}
	}

	private async void OnChangeModuleStatus(ChangeEventArgs args)
	{
		// Sets the module filter and reloads the last opened project; ShowProjectModuleDetail
		// clears the filter again once the fetch is done.
		ModuleStatus = args.Value.ToString();
		await this.ShowProjectModuleDetail(ProjectID);
		StateHasChanged();
	}

	private async void OnChangePaymentStatus(ChangeEventArgs args)
	{
		PaymentStatus = args.Value.ToString();
		await this.ShowProjectModuleDetail(ProjectID); // Refresh data based on selected PaymentStatus
		StateHasChanged();
	}

	#endregion

	#region Common section

	private async Task LoadProjectData()
	{
		try
		{
			// The module and payment status options fill the filter selects and each module row's
			// selects; an empty list hides those selects.
			var responseModuleStatus = await projectdetailService.GetModuleStatus();
			projectVm.ModuleStatus = responseModuleStatus.Model != null ? responseModuleStatus.Model : new List<ListItemModel>();
			var responsePaymentStatus = await projectdetailService.GetPaymentStatus();
			projectVm.PaymentStatus = responsePaymentStatus.Model != null ? responsePaymentStatus.Model : new List<ListItemModel>();
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}
	private async Task GetTeamleadNameById(string Id)
	{
		try
		{
			var Response = await userProfileService.GetUserProfileAsync();
			if (Response != null)
			{
				employeeProfileDto = Response.Model;
			}
		}
		catch (Exception)
		{
			throw;
		}
	}
	/// <summary>
	/// Runs when an award or warning link is clicked. Bootstrap opens the modal at the same time,
	/// and the form re-renders with the loaded profile's name, badges and email once this task
	/// completes.
	/// </summary>
	private async Task GetEmployeeProfileById(string userID)
	{
		try
		{
			string DepId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
			// An empty id leaves the previous profile in place; failures are swallowed the same
			// way.
			if (!string.IsNullOrEmpty(userID))
			{
				var response = await userProfileService.GetEmployeeProfileById(userID, Convert.ToInt32(DepId));
				getuserProfile = response.Model ?? new EmployeeProfileDto();
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// The radio value is the badge id; Convert.ToInt32 gives 0 for a null value and throws on
	/// non-numeric text.
	/// </summary>
	private void HandleBadgeChange(ChangeEventArgs e)
	{
		var value = e.Value?.ToString();
		assignAwardViewModel.BadgeId = Convert.ToInt32(value);
	}

	/// <summary>
	/// Submit handler of the reward modal, run by its EditForm only after validation passes. On
	/// success it closes the modal through its captured element and replaces the model, which
	/// empties both award forms.
	/// </summary>
	private async Task AddAssignAward()
	{
		try
		{
			assignAwardViewModel.UserId = getuserProfile.EmployeeID;
			var response = await userProfileService.AddAssignAwardAsync(assignAwardViewModel);
			if (response.Model != null)
			{
				ToastService.ShowToast(response.Message, ToastType.Success);
				await jsInterop.CloseModal(AssignAwardModal);
				this.assignAwardViewModel = new AssignAwardViewModel();
			}
			else
			{
				ToastService.ShowToast(response.Message, ToastType.Error);
			}
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}

	/// <summary>
	/// Same flow as AddAssignAward, for the warning modal and its own captured element.
	/// </summary>
	private async Task AddAssignAwards()
	{
		try
		{
			assignAwardViewModel.UserId = getuserProfile.EmployeeID;
			var response = await userProfileService.AddAssignAwardAsync(assignAwardViewModel);
			if (response.Model != null)
			{
				ToastService.ShowToast(response.Message, ToastType.Success);
				await jsInterop.CloseModal(AssignAward);
				this.assignAwardViewModel = new AssignAwardViewModel();
			}
			else
			{
				ToastService.ShowToast(response.Message, ToastType.Error);
			}
		}
		catch (Exception ex)
		{
			ToastService.ShowToast(ex.Message, ToastType.Error);
		}
	}

	#endregion

	#region onSearchInput Change

	/// <summary>
	/// Filters by case-insensitive substring on the developer name, so "ra" keeps names containing
	/// "RA" or "Ra"; blank input restores the full list. OnParametersSet then recomputes the footer
	/// totals for the rows left.
	/// </summary>
	private void OnSearchInput(ChangeEventArgs e)
	{
		var searchValue = e.Value?.ToString();
		if (string.IsNullOrWhiteSpace(searchValue))
		{
			FilteredteamDetailsList = teamLeadDashboardVM.teamDetailsList;
			OnParametersSet();
		}
		else
		{
			FilteredteamDetailsList = teamLeadDashboardVM.teamDetailsList
				.Where(td => td.name.Contains(searchValue, StringComparison.OrdinalIgnoreCase))
				.ToList();
			OnParametersSet();
		}
	}
	#endregion

	#region Methods

	/// <summary>
	/// The six attendance buttons map to status codes 1 to 6: Present, Absent, Leave, Half Day,
	/// Half Day Leave and Short Leave.
	/// </summary>
	private async Task PresentClick() => await UpdateAttendanceStatus(1);

	private async Task AbsentClick() => await UpdateAttendanceStatus(2);

	private async Task LeaveClick() => await UpdateAttendanceStatus(3);

	private async Task HalfDayClick() => await UpdateAttendanceStatus(4);

	private async Task HalfLeaveClick() => await UpdateAttendanceStatus(5);

	private async Task ShortLeaveClick() => await UpdateAttendanceStatus(6);

	/// <summary>
	/// Shows a value in hours.minutes form as "hh:mm". The two decimal places are printed as
	/// minutes, not converted from a fraction. Example: 3.25 gives "03:25", 7.5 gives "07:50". The
	/// number is formatted with the invariant culture before splitting on '.'.
	/// </summary>
	private string FormatTime(double time)
	{
		// The "0.00" format rounds first, so 2.999 becomes "3.00" and then "03:00".
		var parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
		var hours = parts[0];
		var intHours = int.Parse(hours);
		// Only single-digit hours get a leading zero; 123.4 gives "123:40".
		var formattedHours = intHours < 10 ? $"0{intHours}" : intHours.ToString();

		var decimalPart = parts.Length > 1 ? parts[1] : "00";
		var minutes = decimalPart.PadRight(2, '0').Substring(0, 2);

		string formattedTime = $"{formattedHours}" + ":" + $"{minutes}";

		return formattedTime;

	}

	/// <summary>
	/// To get sum of decimal time
	/// </summary>
	/// <param name="times"></param>
	/// <returns></returns>
	private string SumDecimalTimes(IEnumerable<double> times)
	{
		int totalMinutes = 0;

		foreach (var time in times)
		{
			int hours = (int)time;
			// Rounding absorbs floating-point error: 1.3 - 1 is slightly above 0.3, and times 100
			// rounds back to 30.
			int minutes = (int)Math.Round((time - hours) * 100);
			totalMinutes += hours * 60 + minutes;
		}

		// Integer division and remainder carry whole hours out of the minute total; 255 minutes is
		// 4 hours and 15 minutes.
		int resultHours = totalMinutes / 60;
		int resultMinutes = totalMinutes % 60;

		return $"{resultHours:D2}:{resultMinutes:D2}";
	}


	private string FormatTimeForString(string time)
	{
		if (double.TryParse(time, out double decimalHours))
		{
			// Convert the decimal hours to a TimeSpan
			var timeSpan = TimeSpan.FromHours(decimalHours);

			// Round the seconds to the nearest minute
			if (timeSpan.Seconds >= 30)
			{
				timeSpan = timeSpan.Add(TimeSpan.FromMinutes(1));
			}
			// Format as hh:mm
			return string.Format("{0:D2}:{1:D2}", (int)timeSpan.TotalHours, timeSpan.Minutes);
		}
		return null;
	}

	private int GetStartIndex() => ((currentPage - 1) * pageSize + 1);

	private int GetEndIndex() => Math.Min(currentPage * pageSize, totalRecords);

	private async Task PrevPage()
	{
		if (currentPage > 1)
		{
			currentPage--;
			await LoadData();
		}
	}

	private async Task NextPage()
	{
		if (currentPage < totalPages)
		{
			currentPage++;
			await LoadData();
		}
	}

	private async Task GotoPage(int page)
	{
		currentPage = page;
		await LoadData();
	}

	private bool IsFirstPage() => currentPage == 1;

	private bool IsLastPage() => currentPage == totalPages;

	#endregion

	#region Render section

	/// <summary>
	/// Shown as the CC line in both award forms.
	/// </summary>
	private const string HrMailAddress = "hr@company.example";

	/// <summary>
	/// Fixed description text shown under every badge in the award forms and under each item in the
	/// static awards modal.
	/// </summary>
	private const string LoremText = "Lorem Ipsum is simply dummy text of the printing and typesetting industry. Lorem Ipsum has been the industry's standard dummy text ever since the 1500s, when an unknown printer took a galley of type and scrambled it to make a type specimen book. It has survived not only five centuries.";

	/// <summary>
	/// Bootstrap close button placed in every modal header; data-bs-dismiss closes the modal
	/// without any component code.
	/// </summary>
	private const string CloseButtonMarkup = "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button>";

	private const string ViewButtonClass = "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light btn-badge-text";

	/// <summary>
	/// Shared opening of both icon SVGs; each icon adds its own paths between this and IconSvgEnd.
	/// </summary>
	private const string IconSvgStart = "<svg xmlns=\"http://www.w3.org/2000/svg\" version=\"1.0\" width=\"512.000000pt\" height=\"512.000000pt\" viewBox=\"0 0 512.000000 512.000000\" preserveAspectRatio=\"xMidYMid meet\"><g transform=\"translate(0.000000,512.000000) scale(0.100000,-0.100000)\" fill=\"CurrentColor\" stroke=\"none\">";

	private const string IconSvgEnd = "</g></svg>";

	/// <summary>
	/// Icon for the link that opens the reward modal in each developer row.
	/// </summary>
	private const string RewardIconSvg = IconSvgStart
		+ "<path d=\"M2405 5114 c-16 -2 -66 -9 -110 -15 -560 -73 -1072 -411 -1377 -909 -260 -426 -340 -959 -217 -1455 167 -672 713 -1220 1389 -1390 302 -76 664 -74 955 5 336 91 619 254 865 500 367 365 561 832 562 1350 1 515 -199 996 -563 1358 -288 286 -647 470 -1049 537 -91 15 -393 28 -455 19z m194 -644 c19 -5 45 -19 57 -31 13 -12 102 -148 199 -303 l176 -282 317 -78 c174 -44 329 -85 343 -92 66 -33 101 -112 80 -177 -7 -19 -107 -148 -229 -294 l-218 -259 24 -330 c12 -181 20 -344 17 -362 -13 -71 -104 -133 -171 -116 -14 4 -164 62 -332 129 l-305 122 -306 -124 c-336 -138 -368 -145 -433 -105 -20 12 -44 39 -54 60 -17 36 -17 49 5 379 13 195 19 347 15 355 -5 8 -99 122 -209 252 -110 131 -208 252 -217 269 -39 69 -8 163 65 197 23 11 179 54 347 96 168 41 310 81 317 87 7 7 87 131 178 277 91 146 177 277 191 292 22 24 64 44 99 47 6 1 25 -3 44 -9z\"></path>"
		+ "<path d=\"M2430 3838 c-68 -110 -138 -212 -156 -227 -26 -23 -71 -38 -265 -86 -129 -32 -237 -60 -241 -62 -4 -2 64 -89 152 -194 111 -132 162 -200 169 -227 6 -25 4 -112 -7 -274 -13 -175 -14 -238 -6 -238 6 0 105 38 220 85 115 47 227 88 249 91 34 4 76 -9 273 -89 232 -93 232 -93 232 -68 0 14 -7 128 -16 252 -15 209 -15 229 0 260 9 19 84 114 166 212 83 98 150 182 150 185 0 4 -105 33 -233 65 -128 32 -246 67 -262 77 -19 12 -76 92 -159 225 -71 113 -132 207 -135 209 -4 3 -62 -86 -131 -196z\"></path>"
		+ "<path d=\"M566 1321 c-236 -473 -249 -500 -243 -541 6 -47 28 -82 71 -114 26 -20 42 -21 417 -24 l389 -3 225 -299 c124 -165 236 -307 249 -315 59 -39 146 -27 192 27 24 29 474 917 474 936 0 5 -44 14 -97 21 -492 64 -1009 342 -1337 720 -44 50 -83 91 -86 91 -3 0 -117 -224 -254 -499z\"></path>"
		+ "<path d=\"M4166 1684 c-146 -153 -231 -225 -386 -329 -255 -171 -548 -286 -859 -339 -52 -9 -105 -16 -118 -16 -13 0 -23 -5 -23 -10 0 -6 103 -216 229 -469 168 -334 238 -465 261 -484 52 -45 124 -47 179 -7 14 10 125 151 246 314 l220 295 375 1 c342 0 379 2 415 19 22 10 47 27 56 37 25 28 41 88 33 120 -6 26 -491 1005 -497 1004 -1 -1 -60 -62 -131 -136z\"></path>"
		+ IconSvgEnd;

	/// <summary>
	/// Icon for the link that opens the warning modal in each developer row.
	/// </summary>
	private const string WarningIconSvg = IconSvgStart
		+ "<path d=\"M2404 4956 c-79 -18 -169 -55 -241 -97 -68 -41 -175 -145 -224 -220 -52 -77 -1858 -3402 -1887 -3472 -88 -217 -57 -487 79 -687 110 -160 257 -263 444 -310 79 -19 112 -20 1985 -20 1873 0 1906 1 1985 20 157 40 296 126 398 248 56 67 130 212 152 297 37 146 27 318 -27 452 -44 107 -1860 3435 -1916 3511 -91 122 -222 213 -377 262 -90 28 -281 36 -371 16z m282 -1240 c61 -28 115 -82 146 -145 l23 -46 0 -825 c0 -818 0 -825 -21 -871 -30 -63 -79 -116 -138 -147 -44 -23 -63 -27 -136 -27 -73 0 -92 4 -136 27 -59 31 -108 84 -138 147 -21 46 -21 53 -21 871 l0 825 23 46 c75 153 245 214 398 145z m0 -2400 c61 -28 115 -82 146 -145 31 -62 32 -176 2 -242 -29 -63 -79 -116 -138 -147 -44 -23 -63 -27 -136 -27 -73 0 -92 4 -136 27 -59 31 -109 84 -138 147 -30 66 -29 180 2 242 75 153 245 214 398 145z\"></path>"
		+ IconSvgEnd;

	/// <summary>
	/// Returns a full-width table row as raw markup; the text is inserted without HTML encoding.
	/// </summary>
	private static string NoRecordsRow(int columns, string text = "No records found.") =>
		$"<tr><td colspan=\"{columns}\" class=\"text-center\">{text}</td></tr>";

	/// <summary>
	/// Items that are not selectable get the disabled_row class and no radio input.
	/// </summary>
	private static string SampleAwardItem(string image, string title, bool selectable) =>
		(selectable ? "<li>" : "<li class=\"disabled_row\">")
		+ "<div class=\"awards_list\">"
		+ (selectable
			? "<div class=\"input_box\"><label class=\"custom-control custom-radio\"><input type=\"radio\" class=\"custom-control-input\" name=\"example-radios\" value=\"option1\" checked><span class=\"custom-control-label\"></span></label></div>"
			: string.Empty)
		+ $"<div class=\"awards_img\"><img src=\"../assets/images/awards/{image}\"></div>"
		+ $"<div class=\"awards_description\"><h6>{title}</h6><p>{LoremText}</p></div>"
		+ "</div></li>";

	/// <summary>
	/// A static modal with id AssignedAwards, built once as a string; none of its controls are
	/// bound to component state.
	/// </summary>
	private static readonly string SampleAwardsModalMarkup =
		"<div class=\"modal fade AssignedAwards\" id=\"AssignedAwards\"><div class=\"modal-dialog modal-dialog-centered text-center mx-920\" role=\"document\"><div class=\"modal-content tx-size-sm\">"
		+ "<div class=\"modal-header\"><h4 class=\"text-semi-bold mb-0\">Rewards/Warning</h4>" + CloseButtonMarkup + "</div>"
		+ "<div class=\"modal-body text-center p-4 pb-5\"><ul class=\"awards_description\">"
		+ SampleAwardItem("trophy.png", "Top Performer of the Month", false)
		+ SampleAwardItem("appreciation.png", "Client Appreciation Award", true)
		+ SampleAwardItem("ProjectManager_appreciation.png", "Project Manager Appreciation Award", true)
		+ SampleAwardItem("TeamLead_appreciation.png", "TeamLead Appreciation Award", true)
		+ SampleAwardItem("low-performance.png", "Performance Warning", true)
		+ SampleAwardItem("pip.png", "PIP Request ", true)
		+ SampleAwardItem("discipline.png", "Discipline Warning ", true)
		+ "</ul><div class=\"AddDescription_box\"><label class=\"fw-bold fs-11 mb-1\">Description</label><textarea class=\"form-control h80\"></textarea></div></div>"
		+ "<div class=\"modal-footer pt-2 pb-2\"><div class=\"text-right\"><button type=\"button\" class=\"btn btn-primary\">Submit</button><button type=\"button\" class=\"btn btn-danger\">Cancel</button></div></div>"
		+ "</div></div></div>";

	/// <summary>
	/// Sequence numbers are fixed literals at each call site so the diff can match frames between
	/// renders; each RenderFragment added with AddContent starts its own numbering at 0. All modals
	/// are always in the markup and stay hidden until Bootstrap toggles them by id.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "main-container container-fluid profile-page");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "row");
		builder.AddContent(4, RenderProjectsInProgressCard);
		builder.AddContent(5, RenderOpenAssignedProjectsCard);
		builder.CloseElement();
		builder.AddContent(6, RenderTeamProductivityCard);
		builder.AddContent(7, RenderAttendanceCard);
		builder.AddContent(8, RenderTeamStatusCard);
		// The ids ProgressReport, DevReport and ModuleDetails must match the data-bs-target values
		// used by the View links in the rows.
		builder.AddContent(9, LargeModal("ProgressReport", "Developers's Progress Report", RenderEmployeeBillingReport));
		builder.AddMarkupContent(10, SampleAwardsModalMarkup);
		builder.AddContent(11, LargeModal("DevReport", "Developers's Progress Report", RenderProjectProgressReport));
		builder.AddContent(12, LargeModal("ModuleDetails", "Module Details", RenderModuleDetails));
		// Each award modal captures its element into its own field for closing after submit; the
		// reward modal leaves out badges with ids 7, 8 and 9, and the warning modal leaves out 2,
		// 3 and 6.
		builder.AddContent(13, AwardModal("RewardAwards", reference => AssignAwardModal = reference, AddAssignAward, award => award.Id != 7 && award.Id != 8 && award.Id != 9));
		builder.AddContent(14, AwardModal("WarningAwards", reference => AssignAward = reference, AddAssignAwards, award => award.Id != 2 && award.Id != 3 && award.Id != 6));
		builder.CloseElement();
	}

	/// <summary>
	/// Emits the four hour cells shared by every table: Upwork, fixed, billing in bold green, and
	/// non-billable in red.
	/// </summary>
	private RenderFragment HoursCells(string upworkHours, string fixedHours, string billingHours, string nonBillableHours) => builder =>
	{
		builder.OpenElement(0, "td");
		builder.AddContent(1, upworkHours);
		builder.CloseElement();
		builder.OpenElement(2, "td");
		builder.AddContent(3, fixedHours);
		builder.CloseElement();
		builder.OpenElement(4, "td");
		builder.AddAttribute(5, "class", "text-success text-bold");
		builder.OpenElement(6, "b");
		builder.AddContent(7, billingHours);
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(8, "td");
		builder.AddAttribute(9, "class", "text-danger");
		builder.AddContent(10, nonBillableHours);
		builder.CloseElement();
	};

	private RenderFragment DateRangeInput(string label, string inputId, DateTime value, Func<ChangeEventArgs, Task> onInput, Action<DateTime> setValue) => builder =>
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "align-items-end d-flex gap-x-2 selectbox");
		builder.AddMarkupContent(2, $"<p class=\"fw-semibold mb-2\">{label}</p>");
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "input-group date-selectbox");
		builder.OpenElement(5, "input");
		// The picker does not offer dates after today.
		builder.AddAttribute(6, "max", DateTime.Now.ToString("yyyy-MM-dd"));
		builder.AddAttribute(7, "id", inputId);
		builder.AddAttribute(8, "type", "date");
		// The inline script opens the native picker on click, so each input needs a unique id.
		builder.AddAttribute(9, "onclick", $"document.getElementById('{inputId}').showPicker()");
		builder.AddAttribute(10, "class", "form-control");
		builder.AddAttribute(11, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, onInput));
		builder.AddAttribute(12, "value", BindConverter.FormatValue(value, "yyyy-MM-dd", CultureInfo.InvariantCulture));
		builder.AddAttribute(13, "onchange", EventCallback.Factory.CreateBinder(this, setValue, value, "yyyy-MM-dd", CultureInfo.InvariantCulture));
		// Tells the renderer that the onchange binder keeps the value attribute up to date.
		builder.SetUpdatesAttributeName("value");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	};

	private void RenderProjectsInProgressCard(RenderTreeBuilder builder)
	{
		var projects = teamLeadDashboardVM.teamLeadProjectDetailsList;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "col-xl-9");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "card custom-card");
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "card-header justify-content-between items-center");
		builder.AddMarkupContent(6, "<div class=\"card-title\">Project in Progress</div>");
		builder.OpenElement(7, "div");
		builder.AddAttribute(8, "class", "filter-right d-flex gap-x-2");
		// Both range inputs rerun the full page load when their date changes.
		builder.AddContent(9, DateRangeInput("From:", "fromdeveloperreport", StartDate, HandleFromChange, value => StartDate = value));
		builder.AddContent(10, DateRangeInput("To:", "todeveloperreport", EndDate, HandleToChange, value => EndDate = value));
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(11, "div");
		builder.AddAttribute(12, "class", "card-body ");
		builder.OpenElement(13, "div");
		builder.AddAttribute(14, "class", "table-responsive theme_table");
		builder.OpenElement(15, "table");
		builder.AddAttribute(16, "class", "table text-nowrap table-hover border table-bordered");
		builder.AddMarkupContent(17, "<thead><tr><th scope=\"col\" class=\"project-width\">Project Name</th><th scope=\"col\">Client Name</th><th scope=\"col\">Upwork Hours</th><th scope=\"col\">Fixed Billing Hours</th><th scope=\"col\">Billed Hours</th><th scope=\"col\">Non Billable Hours</th><th scope=\"col\">Details</th><th scope=\"col\">Module Details</th></tr></thead>");
		builder.OpenElement(18, "tbody");
		// Requires a non-null list, which TeamLeadProjectListAsync sets in both of its branches.
		if (projects.Any())
		{
			foreach (var project in projects)
			{
				builder.AddContent(19, ProjectRow(project));
			}
		}
		else
		{
			builder.AddMarkupContent(20, NoRecordsRow(9));
		}
		builder.CloseElement();
		// The totals footer appears only when the page has rows; its values come from
		// OnParametersSet.
		if (projects.Any())
		{
			builder.OpenElement(21, "tfoot");
			builder.OpenElement(22, "tr");
			builder.AddMarkupContent(23, "<td class=\"text-bold\">Total </td><td></td>");
			builder.AddContent(24, HoursCells(UpWorkHours, FixedHours, BillingHours, NonBillingHours));
			builder.AddMarkupContent(25, "<td></td><td></td>");
			builder.CloseElement();
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.AddContent(26, RenderProjectPagination);
		builder.CloseElement();
		builder.CloseElement();
	}

	private RenderFragment ProjectRow(TeamLeadProjectDetails project) => builder =>
	{
		builder.OpenElement(0, "tr");
		builder.OpenElement(1, "td");
		builder.OpenElement(2, "a");
		// A relative link, resolved against the page's base address.
		builder.AddAttribute(3, "href", "Project/ProjectDetails/" + project.projectId.ToString());
		builder.AddContent(4, project.projectName);
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(5, "td");
		builder.AddContent(6, project.clientName);
		builder.CloseElement();
		builder.AddContent(7, HoursCells(
			FormatTime(project.upworkHours),
			FormatTime(project.fixedHours),
			FormatTime(Convert.ToDouble(project.totalBilling)),
			FormatTime(project.nonBillableHours)));
		builder.OpenElement(8, "td");
		builder.OpenElement(9, "div");
		builder.AddAttribute(10, "class", "align-items-start d-flex fs-15 gap-2");
		builder.OpenElement(11, "a");
		builder.AddAttribute(12, "aria-label", "anchor");
		// Loads the project's progress report while the data-bs attributes open the DevReport
		// modal; Blazor re-renders once the task completes.
		builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetDeveloperProgressReport(project.projectId)));
		builder.AddAttribute(14, "href", "javascript:void(0);");
		builder.AddAttribute(15, "class", ViewButtonClass);
		builder.AddAttribute(16, "data-bs-target", "#DevReport");
		builder.AddAttribute(17, "data-bs-toggle", "modal");
		builder.AddContent(18, "View");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(19, "td");
		builder.OpenElement(20, "div");
		// The handler sits on the surrounding div because the View link is raw markup; the click
		// bubbles from the link, which opens the modal, to the div, which loads the modules.
		builder.AddAttribute(21, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowProjectModuleDetail(project.projectId)));
		builder.AddAttribute(22, "class", "align-items-start d-flex fs-15 gap-2");
		builder.AddMarkupContent(23, $"<a aria-label=\"anchor\" href=\"javascript:void(0);\" class=\"{ViewButtonClass}\" data-bs-target=\"#ModuleDetails\" data-bs-toggle=\"modal\">View</a>");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	};

	private void RenderProjectPagination(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "card-footer");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "d-flex align-items-center");
		builder.OpenElement(4, "div");
		builder.AddMarkupContent(5, "Showing ");
		builder.AddContent(6, teamLeadDashboardVM.teamLeadProjectDetailsList.Count);
		builder.AddMarkupContent(7, " Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
		builder.CloseElement();
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "ms-auto");
		builder.OpenElement(10, "div");
		builder.AddAttribute(11, "class", "pagination_pages");
		builder.OpenElement(12, "nav");
		builder.OpenElement(13, "ul");
		builder.AddAttribute(14, "class", "pagination mb-0");

		builder.OpenElement(15, "li");
		builder.AddAttribute(16, "class", "page-item " + (ProjectDetailCurrentPage == 1 ? "disabled" : ""));
		builder.OpenElement(17, "a");
		builder.AddAttribute(18, "class", "page-link");
		builder.AddAttribute(19, "href", "javascript:void(0);");
		// On page 1 this asks for page 0, which OnPageChanged rejects.
		builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnPageChanged(ProjectDetailCurrentPage - 1)));
		builder.AddContent(21, " Prev ");
		builder.CloseElement();
		builder.CloseElement();

		// Shows numbered buttons for at most the first five pages.
		for (int page = 1; page <= Math.Min(ProjectDetailTotalPages, 5); page++)
		{
			// Copies the loop variable so each click lambda captures its own page number rather
			// than the loop's final value.
			int pageNumber = page;
			builder.OpenElement(22, "li");
			builder.AddAttribute(23, "class", "page-item " + (ProjectDetailCurrentPage == pageNumber ? "active" : ""));
			builder.OpenElement(24, "button");
			builder.AddAttribute(25, "class", "page-link");
			builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnPageChanged(pageNumber)));
			builder.AddContent(27, pageNumber);
			builder.CloseElement();
			builder.CloseElement();
		}

		// Above five pages a dropdown lists every page, and its toggle shows the current page
		// number.
		if (ProjectDetailTotalPages > 5)
		{
			builder.OpenElement(28, "li");
			builder.AddAttribute(29, "class", "btn-group dropup");
			builder.OpenElement(30, "button");
			builder.AddAttribute(31, "type", "button");
			builder.AddAttribute(32, "class", "page-link dropdown-toggle");
			builder.AddAttribute(33, "data-bs-toggle", "dropdown");
			builder.AddAttribute(34, "aria-expanded", "false");
			builder.AddContent(35, ProjectDetailCurrentPage);
			builder.CloseElement();
			builder.OpenElement(36, "ul");
			builder.AddAttribute(37, "class", "dropdown-menu scrollable-dropdown");
			builder.AddAttribute(38, "style", "max-height: 150px; overflow-y: auto;");
			for (int page = 1; page <= ProjectDetailTotalPages; page++)
			{
				int pageNumber = page;
				builder.OpenElement(39, "li");
				builder.OpenElement(40, "button");
				builder.AddAttribute(41, "class", "dropdown-item " + (ProjectDetailCurrentPage == pageNumber ? "active" : ""));
				builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnPageChanged(pageNumber)));
				builder.AddContent(43, pageNumber);
				if (ProjectDetailCurrentPage == pageNumber)
				{
					builder.AddMarkupContent(44, "<span class=\"visually-hidden\">(current)</span>");
				}
				builder.CloseElement();
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.CloseElement();
		}

		builder.OpenElement(45, "li");
		// Next is marked disabled on the last page or when there are no pages.
		builder.AddAttribute(46, "class", "page-item " + (ProjectDetailCurrentPage == ProjectDetailTotalPages || ProjectDetailTotalPages == 0 ? "disabled" : ""));
		builder.OpenElement(47, "a");
		builder.AddAttribute(48, "class", "page-link");
		builder.AddAttribute(49, "href", "javascript:void(0);");
		builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnPageChanged(ProjectDetailCurrentPage + 1)));
		builder.AddContent(51, " Next ");
		builder.CloseElement();
		builder.CloseElement();

		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	private void RenderOpenAssignedProjectsCard(RenderTreeBuilder builder)
	{
		var openProjects = teamLeadDashboardVM.teamLeadOpenAssignedProjectsList;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "col-xl-3");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "card custom-card card_sm");
		builder.AddMarkupContent(4, "<div class=\"card-header justify-content-between items-center\"><div class=\"card-title\">Open Assigned Projects</div></div>");
		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "card-body");
		builder.OpenElement(7, "div");
		builder.AddAttribute(8, "class", "project_issued");
		builder.OpenElement(9, "div");
		builder.AddAttribute(10, "class", "project_list");
		if (openProjects != null && openProjects.Any())
		{
			foreach (var project in openProjects)
			{
				builder.OpenElement(11, "a");
				builder.AddAttribute(12, "class", "project-item");
				// Open projects are opened in a new tab, using an absolute path.
				builder.AddAttribute(13, "target", "_blank");
				builder.AddAttribute(14, "href", "/Project/ProjectDetails/" + project.id.ToString());
				builder.AddMarkupContent(15, "<span class=\"icon\"><i class=\"bx bx-chevrons-right\"></i></span>");
				builder.AddContent(16, project.name);
				builder.CloseElement();
			}
		}
		else
		{
			builder.AddMarkupContent(17, "<div class=\"no-records\"><i class=\"bx bx-info-circle\"></i> No records found.</div>");
		}
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	private void RenderTeamProductivityCard(RenderTreeBuilder builder)
	{
		var productivity = teamLeadDashboardVM.teamsProductivity;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "row");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "col-xl-12");
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "card custom-card card_sm");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "card-header justify-content-between items-center");
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "card-title");
		// Header shows the team lead's name, productive over expected hours, and a percentage with
		// two decimals.
		builder.AddContent(10, $"{productivity.teamLeadName} Team ({productivity.productivityHours}/{productivity.expectedProductivityHours})");
		builder.AddContent(11, " ");
		builder.OpenElement(12, "span");
		builder.AddAttribute(13, "class", "badge badge-xs badge-primary");
		builder.AddContent(14, productivity.productivityPercentage.ToString("F2") + "%");
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(15, "div");
		builder.AddAttribute(16, "class", "filter-right d-flex gap-x-2");
		builder.OpenElement(17, "div");
		builder.AddAttribute(18, "class", "search_box");
		builder.AddMarkupContent(19, "<i class=\"ri-search-line\"></i>");
		builder.OpenElement(20, "input");
		// Filters the rows on every keystroke.
		builder.AddAttribute(21, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
		builder.AddAttribute(22, "class", "form-control form-control-sm");
		builder.AddAttribute(23, "type", "text");
		builder.AddAttribute(24, "placeholder", "Search Here");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(25, "div");
		builder.AddAttribute(26, "class", "card-body Upwork_table developers_table");
		builder.OpenElement(27, "div");
		builder.AddAttribute(28, "class", "table-responsive");
		builder.OpenElement(29, "table");
		builder.AddAttribute(30, "class", "table text-nowrap table-hover table-sm table_simple mb-0");
		builder.AddMarkupContent(31, "<thead><tr><th>Developer Name</th><th scope=\"col\">Upwork Hours</th><th scope=\"col\">Fixed Billing Hours</th><th scope=\"col\">Billing Hours</th><th scope=\"col\">Non Billable Hours</th><th scope=\"col\">Details</th><th scope=\"col\">Assigned Awards</th></tr></thead>");
		// With no rows the table has no body or footer, only the empty row.
		if (FilteredteamDetailsList != null && FilteredteamDetailsList.Count > 0)
		{
			builder.OpenElement(32, "tbody");
			foreach (var member in FilteredteamDetailsList)
			{
				builder.AddContent(33, DeveloperRow(member));
			}
			builder.CloseElement();
			builder.OpenElement(34, "tfoot");
			builder.OpenElement(35, "tr");
			builder.AddMarkupContent(36, "<td class=\"text-bold\">Total </td>");
			builder.AddContent(37, HoursCells(TotalUpWorkHours, TotalFixedHours, TotalBillingHours, TotalNonBillingHours));
			builder.AddMarkupContent(38, "<td></td><td></td><td></td>");
			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			builder.AddMarkupContent(39, NoRecordsRow(9));
		}
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	private RenderFragment DeveloperRow(TeamLeadTeamDetails member) => builder =>
	{
		builder.OpenElement(0, "tr");
		builder.OpenElement(1, "td");
		builder.OpenElement(2, "a");
		builder.AddAttribute(3, "href", "Profile/UserProfileDetails/" + member.employeeId);
		builder.AddContent(4, member.name);
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(5, "td");
		// Null hours are shown as "00:00".
		builder.AddContent(6, FormatTime(member.upworkHours ?? 0));
		builder.CloseElement();
		builder.OpenElement(7, "td");
		builder.AddContent(8, FormatTime(member.fixedHours ?? 0));
		builder.CloseElement();
		builder.OpenElement(9, "td");
		builder.AddAttribute(10, "class", "text-success text-bold");
		builder.OpenElement(11, "b");
		builder.AddContent(12, FormatTime(Convert.ToDouble(member.totalBilling)));
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(13, "td");
		builder.OpenElement(14, "span");
		builder.AddAttribute(15, "class", "text-danger");
		builder.AddContent(16, FormatTime(member.nonBillableHours ?? 0));
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(17, "td");
		builder.OpenElement(18, "a");
		builder.AddAttribute(19, "aria-label", "anchor");
		builder.AddAttribute(20, "href", "javascript:void(0);");
		builder.AddAttribute(21, "class", ViewButtonClass);
		builder.AddAttribute(22, "data-bs-target", "#ProgressReport");
		builder.AddAttribute(23, "data-bs-toggle", "modal");
		// Opens the ProgressReport modal through Bootstrap while ShowDeveloperProgressReport loads
		// this developer's billing details.
		builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowDeveloperProgressReport(member.employeeId)));
		builder.AddContent(25, "View");
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(26, "td");
		builder.OpenElement(27, "div");
		builder.AddAttribute(28, "class", "icon_btn_outer d-flex items-center gap-x-2");
		// Two links per developer open the reward and warning modals; both load the developer's
		// profile first.
		builder.AddContent(29, AwardLink(member, "action_successLink icon_btn icon_PrimaryBtn", "#RewardAwards", "View Employee Profile", RewardIconSvg));
		builder.AddContent(30, AwardLink(member, "action_deleteLink icon_btn icon_DeleteBtn", "#WarningAwards", "Delete Employee Profile", WarningIconSvg));
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	};

	private RenderFragment AwardLink(TeamLeadTeamDetails member, string linkClass, string modalTarget, string ariaLabel, string iconMarkup) => builder =>
	{
		// The team lead's own row gets inactive links: no click handler, pointer-events none and
		// half opacity, so neither modal opens for themselves.
		var isTeamLead = TeamLeadId == member.employeeId;

		builder.OpenElement(0, "a");
		// Passing a null delegate gives an EventCallback that does nothing when invoked.
		builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, isTeamLead ? null : new Func<Task>(() => GetEmployeeProfileById(member.employeeId))));
		builder.AddAttribute(2, "href", "javascript:void(0);");
		builder.AddAttribute(3, "class", linkClass);
		builder.AddAttribute(4, "data-bs-target", modalTarget);
		builder.AddAttribute(5, "data-bs-toggle", "modal");
		builder.AddAttribute(6, "style", "pointer-events: " + (isTeamLead ? "none" : "auto") + "; opacity: " + (isTeamLead ? "0.5" : "1") + ";");
		builder.AddAttribute(7, "aria-label", ariaLabel);
		builder.AddMarkupContent(8, iconMarkup);
		builder.CloseElement();
	};

	private void RenderAttendanceCard(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "card custom-card team_card");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "card-header justify-content-between awards_card_header");
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "card-title");
		builder.AddContent(6, "Attendance For ");
		builder.AddContent(7, teamLeadDashboardVM.selectedDate.DateTime.ToString("MMMM"));
		builder.CloseElement();
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "align-items-end d-flex gap-x-2 selectbox");
		builder.AddMarkupContent(10, "<p class=\"fw-semibold mb-2\">Select Month</p>");
		// Changing the month calls UpdateSelectedDate, which reloads attendance and the biometric
		// logs for that month.
		builder.OpenComponent<RenbeNor.Components.DatePicker.MonthYearPicker>(11);
		builder.AddAttribute(12, "CurrentMonth", teamLeadDashboardVM.selectedDate.DateTime);
		builder.AddAttribute(13, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, UpdateSelectedDate));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		// Receives the biometric logs, the selected month and the grouped attendance built by
		// GroupAttendanceByName.
		builder.OpenComponent<RenbeNor.Components.Attendance.AttendanceViewComponent>(14);
		builder.AddAttribute(15, "BioMatricAttendanceLogs", employeeStatusVM.bioMatricAttendanceLogsResponses);
		builder.AddAttribute(16, "selectedDate", teamLeadDashboardVM.selectedDate.DateTime);
		builder.AddAttribute(17, "employeAttendanceList", teamLeadDashboardVM.groupedAttendanceDatas);
		builder.CloseComponent();
		builder.CloseElement();
	}

	private RenderFragment AttendanceButton(string title, string colorClass, Func<Task> onClick, string label) => builder =>
	{
		builder.OpenComponent<RenbeNor.Components.Tooltip.Tooltip>(0);
		builder.AddAttribute(1, "Title", title);
		builder.AddAttribute(2, "Placement", TooltipPlacement.Bottom);
		builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(4, "button");
			content.AddAttribute(5, "type", "button");
			content.AddAttribute(6, "class", $"btn {colorClass} btn-wave text-center justify-content-center");
			// Enabled only while at least one employee row is checked.
			content.AddAttribute(7, "disabled", !anyEmployeeSelected);
			content.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
			content.AddContent(9, label);
			content.CloseElement();
		}));
		builder.CloseComponent();
	};

	private void RenderTeamStatusCard(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "row");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "col-xl-12");
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "card custom-card team_status_table");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "card-header justify-content-between items-center");

		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "attendance_buttons mb-3");
		builder.AddContent(10, AttendanceButton("Present", "btn-white-light", PresentClick, "P"));
		builder.AddContent(11, AttendanceButton("Absent", "btn-danger-light", AbsentClick, "A"));
		builder.AddContent(12, AttendanceButton("Leave", "btn-success-light", LeaveClick, "L"));
		builder.AddContent(13, AttendanceButton("HalfDay", "btn-warning-light", HalfDayClick, "HD"));
		builder.AddContent(14, AttendanceButton("HalfDay Leave", "btn-info-light", HalfLeaveClick, "HL"));
		builder.AddContent(15, AttendanceButton("Short Leave", "btn-info-light", ShortLeaveClick, "SL"));
		builder.CloseElement();

		builder.OpenElement(16, "div");
		builder.AddAttribute(17, "class", "filter-right d-flex gap-x-2 mb-0");
		builder.OpenElement(18, "div");
		builder.AddAttribute(19, "class", "align-items-end d-flex gap-x-2 selectbox date-selectbox mb-3");
		builder.OpenElement(20, "div");
		builder.AddAttribute(21, "class", "input-group");
		builder.OpenElement(22, "input");
		builder.AddAttribute(23, "id", "datepickerteamstatus");
		builder.AddAttribute(24, "type", "date");
		builder.AddAttribute(25, "onclick", "this.showPicker()");
		builder.AddAttribute(26, "class", "form-control");
		// Reloads the team status for the chosen date as soon as the input changes.
		builder.AddAttribute(27, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => HandleDateChange(e)));
		builder.AddAttribute(28, "value", BindConverter.FormatValue(teamStatusVM.requestStatusByDate.SelectedDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
		// Keeps SelectedDate in step on change, in the same way as the range inputs.
		builder.AddAttribute(29, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => teamStatusVM.requestStatusByDate.SelectedDate = value, teamStatusVM.requestStatusByDate.SelectedDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
		builder.SetUpdatesAttributeName("value");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(30, "div");
		builder.AddAttribute(31, "class", "btn-list mt-md-0 mt-3");
		builder.OpenElement(32, "div");
		// Adds the cursorNoDrop class while nobody is selected, alongside the disabled button.
		builder.AddAttribute(33, "class", "btn-list mt-md-0 mt-3 " + (!anyEmployeeSelected ? "cursorNoDrop" : " "));
		builder.OpenElement(34, "button");
		builder.AddAttribute(35, "type", "button");
		builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendWarningMail));
		builder.AddAttribute(37, "class", "btn btn-primary btn-wave");
		builder.AddAttribute(38, "disabled", !anyEmployeeSelected);
		builder.AddMarkupContent(39, "<i class=\"ri-send-plane-line me-2 align-middle\"></i>Send Warning Mail ");
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(40, "div");
		builder.AddAttribute(41, "class", "card-body");
		builder.OpenElement(42, "div");
		builder.AddAttribute(43, "class", "user_status_content");
		builder.OpenElement(44, "div");
		builder.AddAttribute(45, "class", "teamstatus_sticky theme_table team_status");
		builder.OpenElement(46, "table");
		builder.AddAttribute(47, "class", "table text-nowrap table-hover mb-0");
		builder.AddMarkupContent(48, "<thead><tr><th scope=\"col\" class=\"project-width\">Project Name</th><th scope=\"col\">Client Name</th><th scope=\"col\" class=\"module-width\">Module</th><th scope=\"col\" class=\"profile-width\">Profile</th><th scope=\"col\" class=\"memo-width\">Memo</th><th scope=\"col\">Upwork Hours</th><th scope=\"col\">Fixed Billing Hours</th><th scope=\"col\">Billing Hours</th><th scope=\"col\">Non Billable Hours</th></tr></thead>");
		builder.OpenElement(49, "tbody");
		var stripeClass = "table_alter_odd";
		// Status rows are grouped by employee id so each employee gets one header row followed by
		// their detail rows.
		foreach (var employeeGroup in teamStatusVM.teamStatusList.GroupBy(ts => ts.Id).ToList())
		{
			// The stripe flips before each group, so the first employee gets table_alter_even, the
			// second table_alter_odd, and so on.
			stripeClass = stripeClass == "table_alter_odd" ? "table_alter_even" : "table_alter_odd";
			builder.AddContent(50, TeamStatusGroup(employeeGroup, stripeClass));
		}
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Explicit attendance codes map straight to row classes. With no code the class follows
	/// CheckPresent's hours rule, and any other code gives present_row.
	/// </summary>
	private string AttendanceRowClass(TeamStatusModel teamStatus) => teamStatus.Attendance switch
	{
		"AB" => "absent_row",
		"L" => "leave_row",
		"HA" => "halfday_row",
		"HL" => "halfDayLeave_row",
		"P" => "present_row",
		null => CheckPresent(teamStatus) switch
		{
			"Absent" => "absent_row",
			"Half Day" => "halfday_row",
			_ => "present_row"
		},
		_ => "present_row"
	};

	private RenderFragment TeamStatusGroup(IGrouping<string, TeamStatusModel> employeeGroup, string stripeClass) => builder =>
	{
		// The header row, its checkbox and the row colour all come from the group's first entry,
		// and selection flags are set only on that entry.
		var teamStatus = employeeGroup.First();
		var rowClass = stripeClass + " " + AttendanceRowClass(teamStatus);

		builder.OpenElement(0, "tr");
		builder.AddAttribute(1, "class", rowClass);
		builder.OpenElement(2, "td");
		builder.AddAttribute(3, "class", "p-0");
		builder.AddAttribute(4, "colspan", "9");
		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "user_statusbox d-flex");
		builder.OpenElement(7, "label");
		builder.AddAttribute(8, "class", "custom-control custom-checkbox mb-0");
		builder.OpenElement(9, "input");
		builder.AddAttribute(10, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => ToggleEmployeeSelection(e, teamStatus)));
		builder.AddAttribute(11, "type", "checkbox");
		builder.AddAttribute(12, "class", "custom-control-input");
		builder.AddAttribute(13, "name", "checkbox_" + teamStatus.Id);
		builder.AddAttribute(14, "checked", teamStatus.IsSelected);
		builder.CloseElement();
		builder.AddMarkupContent(15, "<span class=\"custom-control-label\"></span>");
		builder.CloseElement();
		builder.OpenElement(16, "span");
		builder.AddAttribute(17, "class", "user_name");
		builder.AddContent(18, teamStatus?.Name);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		// Detail rows appear only when at least one entry has a module; then every entry in the
		// group is listed.
		if (employeeGroup.Any(ts => ts.ModuleId != null))
		{
			foreach (var detail in employeeGroup)
			{
				builder.OpenElement(19, "tr");
				builder.AddAttribute(20, "class", rowClass);
				builder.OpenElement(21, "td");
				builder.AddContent(22, detail.ProjectName);
				builder.CloseElement();
				builder.OpenElement(23, "td");
				builder.AddContent(24, detail.ClientName);
				builder.CloseElement();
				builder.OpenElement(25, "td");
				builder.AddContent(26, detail.ModuleName);
				builder.CloseElement();
				builder.OpenElement(27, "td");
				builder.AddContent(28, detail.ProfileName);
				builder.CloseElement();
				builder.OpenElement(29, "td");
				builder.OpenElement(30, "div");
				builder.AddAttribute(31, "class", "memo_ellipse");
				builder.AddContent(32, detail.Memo);
				builder.CloseElement();
				builder.CloseElement();
				builder.AddContent(33, HoursCells(
					FormatTime(detail.UpworkHours),
					FormatTime(detail.FixedHours),
					FormatTime(detail.BillingHours),
					FormatTime(detail.NonBillableHours)));
				builder.CloseElement();
			}
		}
	};

	/// <summary>
	/// Wraps a body fragment in a large Bootstrap modal with the given id and title.
	/// </summary>
	private RenderFragment LargeModal(string modalId, string title, RenderFragment body) => builder =>
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "modal fade");
		builder.AddAttribute(2, "id", modalId);
		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "modal-dialog modal-dialog-centered text-center modal-xl");
		builder.AddAttribute(5, "role", "document");
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "modal-content tx-size-sm");
		builder.AddMarkupContent(8, $"<div class=\"modal-header\"><h4 class=\"text-semi-bold mb-0\">{title}</h4>{CloseButtonMarkup}</div>");
		builder.OpenElement(9, "div");
		builder.AddAttribute(10, "class", "modal-body text-center p-4 pb-5");
		builder.AddContent(11, body);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	};

	private void RenderEmployeeBillingReport(RenderTreeBuilder builder)
	{
		var billingDetails = teamLeadDashboardVM.employeeProjectBillingDetails;
		// A null or empty report shows a single empty row.
		if (billingDetails != null && billingDetails.Any())
		{
			foreach (var employeeProject in billingDetails)
			{
				builder.AddContent(0, EmployeeProjectTable(employeeProject));
			}
		}
		else
		{
			builder.AddMarkupContent(1, NoRecordsRow(6));
		}
	}

	/// <summary>
	/// Draws one table per project; the project name cell spans all of its module rows, and a total
	/// row sums their hours with SumDecimalTimes.
	/// </summary>
	private RenderFragment EmployeeProjectTable(EmployeeProjectBillingDetailResponse employeeProject) => builder =>
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "table-responsive theme_table theme_table_left");
		builder.OpenElement(2, "table");
		builder.AddAttribute(3, "class", "table text-nowrap table-hover border table-bordered");
		builder.AddMarkupContent(4, "<thead><tr><th>Project Name</th><th>Module Name</th><th scope=\"col\">Upwork Hours</th><th scope=\"col\">Fixed Billing Hours</th><th scope=\"col\">Billing Hours</th><th scope=\"col\">Non Billable Hours</th></tr></thead>");
		builder.OpenElement(5, "tbody");
		if (employeeProject.ModuleDetails != null && employeeProject.ModuleDetails.Any())
		{
			var isFirstRow = true;
			foreach (var module in employeeProject.ModuleDetails)
			{
				builder.OpenElement(6, "tr");
				if (isFirstRow)
				{
					builder.OpenElement(7, "td");
					// Set only on the first row, so the following rows start directly with the
					// module name cell.
					builder.AddAttribute(8, "rowspan", employeeProject.ModuleDetails.Count);
					builder.AddContent(9, employeeProject.ProjectName);
					builder.CloseElement();
					isFirstRow = false;
				}
				builder.OpenElement(10, "td");
				builder.AddContent(11, module.ModuleName);
				builder.CloseElement();
				builder.AddContent(12, HoursCells(
					FormatTime(module.UpworkHours),
					FormatTime(module.FixedHours),
					FormatTime(module.BillingHours),
					FormatTime(module.NonBillableHours)));
				builder.CloseElement();
			}
			// The total row lives inside the body, after the module rows.
			builder.OpenElement(13, "tr");
			builder.AddMarkupContent(14, "<td class=\"text-bold\">Total</td><td></td>");
			builder.AddContent(15, HoursCells(
				SumDecimalTimes(employeeProject.ModuleDetails.Select(x => x.UpworkHours)),
				SumDecimalTimes(employeeProject.ModuleDetails.Select(x => x.FixedHours)),
				SumDecimalTimes(employeeProject.ModuleDetails.Select(x => x.BillingHours)),
				SumDecimalTimes(employeeProject.ModuleDetails.Select(x => x.NonBillableHours))));
			builder.CloseElement();
		}
		else
		{
			builder.AddMarkupContent(16, NoRecordsRow(6));
		}
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	};

	private void RenderProjectProgressReport(RenderTreeBuilder builder)
	{
		var moduleResponses = teamLeadDashboardVM.moduleDetailResponses;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "table-responsive theme_table theme_table_left");
		builder.OpenElement(2, "table");
		builder.AddAttribute(3, "class", "table text-nowrap table-hover border table-bordered");
		builder.AddMarkupContent(4, "<thead><tr><th>Employee Name</th><th>Module Name</th><th scope=\"col\">Upwork Hours</th><th scope=\"col\">Fixed Billing Hours</th><th scope=\"col\">Billing Hours</th><th scope=\"col\">Non Billable Hours</th></tr></thead>");
		if (moduleResponses != null && moduleResponses.Any())
		{
			builder.OpenElement(5, "tbody");
			foreach (var employeeModules in moduleResponses)
			{
				var isFirstRow = true;
				foreach (var module in employeeModules.moduleDetails)
				{
					builder.OpenElement(6, "tr");
					if (isFirstRow)
					{
						builder.OpenElement(7, "td");
						// The employee name spans all of that employee's module rows; an employee
						// with no modules adds no rows.
						builder.AddAttribute(8, "rowspan", employeeModules.moduleDetails.Count);
						builder.AddContent(9, employeeModules.employeeName);
						builder.CloseElement();
						isFirstRow = false;
					}
					builder.OpenElement(10, "td");
					builder.AddContent(11, module.moduleName);
					builder.CloseElement();
					builder.AddContent(12, HoursCells(
						FormatTime(module.upworkHours),
						FormatTime(module.fixedHours),
						FormatTime(module.billingHours),
						FormatTime(module.nonBillableHours)));
					builder.CloseElement();
				}
			}
			builder.CloseElement();
			builder.OpenElement(13, "tfoot");
			builder.OpenElement(14, "tr");
			builder.AddMarkupContent(15, "<td class=\"text-bold\">Total</td><td></td>");
			// The footer totals add up module hours across every employee in the report.
			builder.AddContent(16, HoursCells(
				SumDecimalTimes(moduleResponses.SelectMany(item => item.moduleDetails.Select(x => x.upworkHours))),
				SumDecimalTimes(moduleResponses.SelectMany(item => item.moduleDetails.Select(x => x.fixedHours))),
				SumDecimalTimes(moduleResponses.SelectMany(item => item.moduleDetails.Select(x => x.billingHours))),
				SumDecimalTimes(moduleResponses.SelectMany(item => item.moduleDetails.Select(x => x.nonBillableHours)))));
			builder.CloseElement();
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();
	}

	private void RenderModuleDetails(RenderTreeBuilder builder)
	{
		var moduleDetails = teamLeadDashboardVM.viewProjectModuleDetailList;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "d-flex justify-content-end items-center mb-3");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "filter-right d-flex gap-x-2");
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "align-items-end d-flex gap-x-2");
		builder.AddMarkupContent(6, "<p class=\"fw-semibold mb-2 nowrap\">Module Status</p>");
		if (projectVm.ModuleStatus != null && projectVm.ModuleStatus.Any())
		{
			builder.OpenElement(7, "select");
			builder.AddAttribute(8, "class", "form-control");
			builder.AddAttribute(9, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeModuleStatus));
			builder.OpenElement(10, "option");
			// The "ALL" option sends an empty string, which ShowProjectModuleDetail passes on as
			// the filter.
			builder.AddAttribute(11, "value", "");
			builder.AddContent(12, "ALL");
			builder.CloseElement();
			foreach (var status in projectVm.ModuleStatus)
			{
				builder.OpenElement(13, "option");
				// The module filter sends each option's Value, while the payment filter below
				// sends its Text.
				builder.AddAttribute(14, "value", status.Value);
				builder.AddContent(15, status.Text);
				builder.CloseElement();
			}
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.OpenElement(16, "div");
		builder.AddAttribute(17, "class", "align-items-end d-flex gap-x-2");
		builder.AddMarkupContent(18, "<p class=\"fw-semibold mb-2 nowrap\">Payment Status</p>");
		if (projectVm.PaymentStatus != null && projectVm.PaymentStatus.Any())
		{
			builder.OpenElement(19, "select");
			builder.AddAttribute(20, "class", "form-control");
			builder.AddAttribute(21, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangePaymentStatus));
			builder.OpenElement(22, "option");
			builder.AddAttribute(23, "value", "");
			builder.AddContent(24, "ALL");
			builder.CloseElement();
			foreach (var status in projectVm.PaymentStatus)
			{
				builder.OpenElement(25, "option");
				builder.AddAttribute(26, "value", status.Text);
				builder.AddContent(27, status.Text);
				builder.CloseElement();
			}
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(28, "div");
		builder.AddAttribute(29, "class", "table-responsive theme_table theme_table_left");
		builder.OpenElement(30, "table");
		builder.AddAttribute(31, "class", "table text-nowrap table-hover border table-bordered");
		builder.AddMarkupContent(32, "<thead><tr><th scope=\"col\" style=\"width:70px;\">S.No</th><th scope=\"col\" class=\"module-width\">Module Name </th><th scope=\"col\">Approved Hours </th><th scope=\"col\">Billed Hours </th><th scope=\"col\">Non Billable Hours</th><th scope=\"col\">Approved on</th><th scope=\"col\">Module Status </th><th scope=\"col\">Payment Status</th></tr></thead>");
		if (moduleDetails != null && moduleDetails.Any())
		{
			// Serial numbers count from 1 in the order the service returned the modules.
			int serialNumber = 1;
			builder.OpenElement(33, "tbody");
			foreach (var moduleDetail in moduleDetails)
			{
				builder.AddContent(34, ModuleDetailRow(moduleDetail, serialNumber));
				serialNumber++;
			}
			builder.CloseElement();
			builder.OpenElement(35, "tfoot");
			builder.OpenElement(36, "tr");
			builder.AddMarkupContent(37, "<td class=\"text-bold\">Total </td><td></td>");
			builder.OpenElement(38, "td");
			builder.AddAttribute(39, "class", "text-success");
			builder.AddContent(40, totalApprovedHours);
			builder.CloseElement();
			builder.OpenElement(41, "td");
			builder.AddAttribute(42, "class", "text-success text-bold");
			builder.OpenElement(43, "b");
			builder.AddContent(44, totalBillingHours);
			builder.CloseElement();
			builder.CloseElement();
			builder.OpenElement(45, "td");
			builder.AddAttribute(46, "class", "text-danger");
			builder.AddContent(47, totalNonBillableHours);
			builder.CloseElement();
			builder.AddMarkupContent(48, "<td></td><td></td>");
			builder.CloseElement();
			builder.CloseElement();
		}
		else
		{
			// With no modules the body holds one row spanning all eight columns.
			builder.AddMarkupContent(49, "<tbody>" + NoRecordsRow(8, "No records found") + "</tbody>");
		}
		builder.CloseElement();
		builder.CloseElement();
	}

	private RenderFragment ModuleDetailRow(ProjectModuleDetail moduleDetail, int serialNumber) => builder =>
	{
		builder.OpenElement(0, "tr");
		builder.OpenElement(1, "td");
		builder.AddAttribute(2, "class", "text-center");
		builder.AddContent(3, serialNumber);
		builder.CloseElement();
		builder.OpenElement(4, "td");
		builder.AddContent(5, moduleDetail.moduleName);
		builder.CloseElement();
		builder.OpenElement(6, "td");
		builder.AddAttribute(7, "class", "text-success");
		builder.AddContent(8, FormatTime(moduleDetail.approvedHours));
		builder.CloseElement();
		builder.OpenElement(9, "td");
		builder.AddAttribute(10, "class", "text-success text-bold");
		builder.OpenElement(11, "b");
		builder.AddContent(12, FormatTime(moduleDetail.billingHours));
		builder.CloseElement();
		builder.CloseElement();
		builder.OpenElement(13, "td");
		builder.AddAttribute(14, "class", "text-danger");
		builder.AddContent(15, FormatTime(moduleDetail.nonBillableHours));
		builder.CloseElement();
		builder.OpenElement(16, "td");
		builder.AddContent(17, moduleDetail.approvalDate.ToString("dd-MM-yyyy"));
		builder.CloseElement();

		builder.OpenElement(18, "td");
		if (projectVm.ModuleStatus != null && projectVm.ModuleStatus.Any())
		{
			builder.OpenElement(19, "select");
			// Clicking a status select loads the full module first, so the change handler below
			// has a module to update.
			builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetModuleById(moduleDetail.moduleId)));
			// Pre-selects the option whose text matches the module's current status, since each
			// option's value is its text.
			builder.AddAttribute(21, "value", moduleDetail.moduleStatus);
			builder.AddAttribute(22, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => HandleModuleStatusChange(moduleDetail.moduleId, e)));
			builder.AddAttribute(23, "class", "form-control");
			foreach (var status in projectVm.ModuleStatus)
			{
				builder.OpenElement(24, "option");
				builder.AddAttribute(25, "value", status.Text);
				builder.AddContent(26, status.Text);
				builder.CloseElement();
			}
			builder.CloseElement();
		}
		builder.CloseElement();

		builder.OpenElement(27, "td");
		if (projectVm.PaymentStatus != null && projectVm.PaymentStatus.Any())
		{
			builder.OpenElement(28, "select");
			builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetModuleById(moduleDetail.moduleId)));
			builder.AddAttribute(30, "class", "form-control");
			builder.AddAttribute(31, "value", moduleDetail.paymentStatus);
			builder.AddAttribute(32, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (ChangeEventArgs e) => HandlePaymentStatusChange(moduleDetail.moduleId, e)));
			foreach (var status in projectVm.PaymentStatus)
			{
				builder.OpenElement(33, "option");
				builder.AddAttribute(34, "value", status.Text);
				builder.AddContent(35, status.Text);
				builder.CloseElement();
			}
			builder.CloseElement();
		}
		builder.CloseElement();
		builder.CloseElement();
	};

	private RenderFragment AwardModal(string modalId, Action<ElementReference> captureReference, Func<Task> onValidSubmit, Func<AwardListViewModel, bool> badgeFilter) => builder =>
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "modal fade AssignedAwards");
		builder.AddAttribute(2, "id", modalId);
		// Stores this modal's element in the field passed in, for closing it after a successful
		// submit.
		builder.AddElementReferenceCapture(3, captureReference);
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "modal-dialog modal-dialog-centered text-center mx-920");
		builder.AddAttribute(6, "role", "document");
		builder.OpenComponent<EditForm>(7);
		builder.AddAttribute(8, "Model", assignAwardViewModel);
		// The submit handler runs only after the form validates assignAwardViewModel.
		builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, onValidSubmit));
		// The form content ignores the EditContext argument and builds its fields against
		// assignAwardViewModel, using the filter passed in.
		builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder => RenderAwardForm(formBuilder, badgeFilter)));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
	};

	private void RenderAwardForm(RenderTreeBuilder builder, Func<AwardListViewModel, bool> badgeFilter)
	{
		// Validates the model by its data annotations, with the summary shown above the modal
		// content.
		builder.OpenComponent<DataAnnotationsValidator>(0);
		builder.CloseComponent();
		builder.OpenComponent<ValidationSummary>(1);
		builder.CloseComponent();
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "modal-content tx-size-sm");
		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "modal-header");
		builder.OpenElement(6, "h4");
		builder.AddAttribute(7, "class", "text-semi-bold mb-0");
		builder.AddContent(8, getuserProfile.FirstName);
		builder.AddContent(9, " ");
		builder.AddContent(10, getuserProfile.LastName);
		builder.CloseElement();
		builder.AddMarkupContent(11, CloseButtonMarkup);
		builder.CloseElement();

		builder.OpenElement(12, "div");
		builder.AddAttribute(13, "class", "modal-body text-center p-4 pb-5");
		builder.OpenElement(14, "ul");
		builder.AddAttribute(15, "class", "awards_description");
		builder.OpenElement(16, "li");
		if (getuserProfile.AwardList != null && getuserProfile.AwardList.Any())
		{
			// Lists only the profile's badges that pass this modal's filter; a null or empty award
			// list leaves the item empty.
			foreach (var userBadge in getuserProfile.AwardList.Where(badgeFilter).ToList())
			{
				builder.AddContent(17, BadgeOption(userBadge));
			}
		}
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(18, "div");
		builder.AddAttribute(19, "class", "user_Awardsdesc");
		builder.OpenElement(20, "div");
		builder.AddAttribute(21, "class", "user_name");
		builder.AddMarkupContent(22, "<label class=\"mb-1\">To:</label>");
		builder.OpenElement(23, "span");
		builder.AddContent(24, getuserProfile.Email);
		builder.CloseElement();
		builder.CloseElement();
		builder.AddMarkupContent(25, $"<div class=\"user_name\"><label class=\"mb-1\">CC:</label><span>{HrMailAddress}</span></div>");
		builder.OpenElement(26, "div");
		builder.AddAttribute(27, "class", "AddDescription_box");
		builder.AddMarkupContent(28, "<label class=\"mb-1\">Description</label>");
		builder.OpenComponent<InputTextArea>(29);
		builder.AddAttribute(30, "class", "form-control h80");
		// Value, ValueChanged and ValueExpression together bind the description, and the
		// expression also lets the form track validation for it.
		builder.AddAttribute(31, "Value", assignAwardViewModel.BadgeDescription);
		builder.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => assignAwardViewModel.BadgeDescription = value));
		builder.AddAttribute(33, "ValueExpression", (Expression<Func<string>>)(() => assignAwardViewModel.BadgeDescription));
		builder.CloseComponent();
		builder.OpenComponent<ValidationMessage<string>>(34);
		builder.AddAttribute(35, "For", (Expression<Func<string>>)(() => assignAwardViewModel.BadgeDescription));
		builder.CloseComponent();
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		// The Submit button's type "submit" triggers the EditForm's validation, and Cancel closes
		// the modal through data-bs-dismiss.
		builder.AddMarkupContent(36, "<div class=\"modal-footer pt-2 pb-2\"><div class=\"text-right\"><button aria-label=\"Close\" type=\"submit\" class=\"btn btn-primary\">Submit</button><button aria-label=\"Close\" data-bs-dismiss=\"modal\" type=\"button\" class=\"btn btn-danger\">Cancel</button></div></div>");
		builder.CloseElement();
	}

	private RenderFragment BadgeOption(AwardListViewModel userBadge) => builder =>
	{
		// The badge image is embedded as a PNG data URL built from the Base64Image text.
		var imageSrc = "data:image/png;base64," + userBadge.Base64Image;

		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "awards_list");
		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "input_box");
		builder.OpenElement(4, "label");
		builder.AddAttribute(5, "class", "custom-control custom-radio");
		builder.OpenElement(6, "input");
		builder.AddAttribute(7, "type", "radio");
		// Every radio shares the name badgeRadios, so only one badge can be chosen; its value is
		// the badge id read by HandleBadgeChange.
		builder.AddAttribute(8, "value", userBadge.Id);
		builder.AddAttribute(9, "class", "custom-control-input");
		builder.AddAttribute(10, "name", "badgeRadios");
		builder.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleBadgeChange));
		builder.CloseElement();
		// The BadgeId validation message sits inside each badge option, so a failed check repeats
		// it under every badge.
		builder.OpenComponent<ValidationMessage<int>>(12);
		builder.AddAttribute(13, "For", (Expression<Func<int>>)(() => assignAwardViewModel.BadgeId));
		builder.CloseComponent();
		builder.AddMarkupContent(14, "<span class=\"custom-control-label\"></span>");
		builder.CloseElement();
		builder.CloseElement();

		builder.OpenElement(15, "div");
		builder.AddAttribute(16, "class", "awards_img");
		builder.OpenComponent<RenbeNor.Components.Tooltip.Tooltip>(17);
		builder.AddAttribute(18, "Title", userBadge.Name);
		builder.AddAttribute(19, "Placement", TooltipPlacement.Top);
		builder.AddAttribute(20, "ChildContent", (RenderFragment)(content =>
		{
			content.OpenElement(21, "img");
			content.AddAttribute(22, "src", imageSrc);
			content.AddAttribute(23, "alt", userBadge.Name);
			content.CloseElement();
		}));
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(24, "div");
		builder.AddAttribute(25, "class", "awards_description");
		builder.OpenElement(26, "h6");
		builder.AddContent(27, userBadge.Name);
		builder.CloseElement();
		builder.AddMarkupContent(28, $"<p>{LoremText}</p>");
		builder.CloseElement();
		builder.CloseElement();
	};

	#endregion

}
