/*
 * Backs a team-lead dashboard page behind the "IsTeamLead" policy by loading data from injected
 * services into view models that the page's markup renders. Initialization fetches trainees, the
 * user's badges, biometric attendance logs and to-dos; after the first render the user name and
 * selected month are set, and the month's productivity, team, attendance, project and per-day
 * performance data are loaded. Changing the month through HandleFromChange updates selectedDate
 * and currentMonth, then reruns the log and dashboard loads. Most loaders write into the shared
 * teamLeadDashboardVM, so later steps such as the chart and attendance grouping depend on earlier
 * ones having filled it.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Net.Http;
using RenbeNor.Application.Helpers;
using RenbeNor.Application.Helpers.CurrentUser;
using CurrentUser = RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.ITeamLeadDashBoard;
using RenbeNor.Application.Interfaces.IServices.ITrainee;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interfaces.IServices.IToDos;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.IPerformance;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Exceptions;
using RenbeNor.Domain.Models.Common;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.Jobs;
using RenbeNor.Domain.Models.Performance;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.ToDos;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Domain.ViewModels.Dashboard;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Domain.ViewModels.Job;
using RenbeNor.Infrastructure.ApiRequest;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.LocalStorageService;
using RenbeNor.Infrastructure.Services.ToastService;
using static RenbeNor.Components.Charts.PerformaceChartComponent;
using RenbeNor.Components.AddStatus;
using RenbeNor.Components.DatePicker;
using RenbeNor.Domain.Models.Holiday;
using Microsoft.AspNetCore.Authorization;
using RenbeNor.Domain.Models.UserProfile;
using System.Security.Claims;
using RenbeNor.Infrastructure.Services.ExportToExcel;
using Microsoft.Extensions.Logging;
using System;
using RenbeNor.Domain.Models.Trainee;
using static System.Reflection.Metadata.BlobBuilder;

namespace RenbeNor.Pages.Dashboard.TeamLead
{
	[Authorize(Policy = "IsTeamLead")]
    public partial class TeamLeadDashboard : ComponentBase
    {
        [Inject]
        protected ITeamLeadDashBoardService _teamLeadDashBoardService { get; set; } = null!;
        [Inject]
        protected ITraineeFeedbackService traineeService { get; set; } = null!;
        [Inject]
        protected IJSRuntime JSRuntime { get; set; } = null!;
        [Inject]
        protected IUserProfileService userProfileService { get; set; } = null!;
        [Inject] 
        protected AuthenticationStateProvider authenticationStateProvider { get; set; } = null!;
        [Inject]
        protected ToastService ToastService { get; set; } = null!;
        [Inject]
        protected AdminService adminService { get; set; } = null!;
        [Inject]
        protected IToDosService toDosService { get; set; } = null!;
        [Inject]
        protected IEmployeeStatusService employeeStatusService { get; set; } = null!;
 
        /// <summary>
        /// Supplies the worked-project summary that SixMonthProductivity averages.
        /// </summary>
        [Inject]
        private IPerformanceService performanceService { get; set; }

        /// <summary>
        /// Shared state for the page: each loader replaces one of its lists or objects, and
        /// OnInitializedAsync creates it before any loader writes to it.
        /// </summary>
        public TeamLeadDashboardVM teamLeadDashboardVM { get; set; } = null!;
        /// <summary>
        /// Holds the status-modal models and the biometric attendance logs; it is created in
        /// OnInitializedAsync if null.
        /// </summary>
        private EmployeeStatusVM employeeStatusVM { get; set; } = null!;
        private UserDetails UserDetailsResponse { get; set; } = new UserDetails();
        private PerformanceVM performanceVM { get; set; } = new PerformanceVM();
        /// <summary>
        /// Average ProductivityPercentage over the last six months of project summaries, or 0 when
        /// the summary is empty.
        /// </summary>
        public double sixMonthProductivity = 0;
        private bool onLeave = false;
        [Inject] AuthenticationStateProvider auth { get; set; } = null!;
        [Inject] private HttpClient Http { get; set; } = null!;
        [Inject] private IWebAssemblyHostEnvironment Env { get; set; } = null!;
        bool AddStatusModal { get; set; }
        private bool UpdateStatusModal { get; set; }
        public ToDosModel toDosModelResponses { get; set; } = new ToDosModel();
        public string TodoData { get; set; }
        /// <summary>
        /// Month used for attendance, attendance dates and the six-month window; starts as today
        /// and follows HandleFromChange.
        /// </summary>
        public DateTime currentMonth { get; set; } = DateTime.Today;
        public string userName { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// True while OpenAddModal prepares the modal and set back to false once it has rendered.
        /// </summary>
        private bool loadData = true;
        public PerformanceChartData chartData { get; set; } = new PerformanceChartData();
        /// <summary>
        /// Paired by position with ColumnClasses: entry i of ColumnClasses styles column i here, so
        /// both must keep the same seven-entry order, with billing and total hours in success style
        /// and non-billable hours in danger style.
        /// </summary>
        public IEnumerable<string> Headers { get; set; } = new List<string>() { "Project Name", "Module", "Upwork Hours", "Fixed Billing Hours", "Billing Hours", "Total Hours", "Non Billable Hours" };
        private string[] ColumnClasses = new string[] { "", "", "", "", "text-success text-bold", "text-success text-bold", "text-danger" };
        /// <summary>
        /// The view models are created before the loaders because each loader writes straight into
        /// them. GetTraineeList rethrows its exceptions, so a failure there ends initialization
        /// before the profile, logs and to-dos are fetched.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            teamLeadDashboardVM = teamLeadDashboardVM ?? new TeamLeadDashboardVM();
            this.employeeStatusVM = this.employeeStatusVM ?? new EmployeeStatusVM();
            UserDetailsResponse = UserDetailsResponse ?? new UserDetails();
            await GetTraineeList();
            await GetUserProfileData();
            await this.GetBioMatricAttendanceLogs();
            await this.GetTodos();
        }

        #region Load DashBoard Details
        /// <summary>
        /// Work runs only on the first render, so the dashboard loads once here and later reloads
        /// come from HandleFromChange. userName must be set before LoadDashBoardDetails, because
        /// GroupAttendanceByName copies it into each attendance row. The display string uses the
        /// "MMM yyyy" pattern: abbreviated month name and four-digit year. Any error is shown as an
        /// error toast.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                if (firstRender)
                {
                    userName = await CurrentUser.Helper.GetUserNameAsync(authenticationStateProvider);
                    this.teamLeadDashboardVM.selectedDate.DateTime = DateTime.Now;
                    this.teamLeadDashboardVM.selectedDate.SelectedDate = DateTime.Now.ToString("MMM yyyy");
                    await LoadDashBoardDetails();
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }

        }

        /// <summary>
        /// Month bounds come from the selected date: day 1, then one month ahead minus one day. For
        /// a selected day in a 31-day month this gives 1 to 31, and February gives 28 or 29. A null
        /// Model becomes an empty list.
        /// </summary>
        public async void ShowProjectModuleDetail(int projectID)
        {
            DateTime selectedDate = teamLeadDashboardVM.selectedDate.DateTime;
            DateTime firstDayOfMonth = new DateTime(selectedDate.Year, selectedDate.Month, 1);
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
            var ProjectModuleDetailRoot = await _teamLeadDashBoardService.GetModuleBillingDetailsByTeamLead(projectID, firstDayOfMonth, lastDayOfMonth);
            teamLeadDashboardVM.viewProjectModuleDetailList = ProjectModuleDetailRoot.Model ?? new();
            StateHasChanged();
        }
        
        /// <summary>
        /// The department id comes from the user's claims through the helper, not from adminService
        /// as in TeamLeadProjectListAsync. When the response is null, the earlier billing details
        /// stay in the view model.
        /// </summary>
        public async void ShowDeveloperProgressReport(string employeeId)
        {
            int depId = Convert.ToInt32(await CurrentUser.Helper.GetDepartmentIdAsync(authenticationStateProvider));
            DateTime selectedDate = teamLeadDashboardVM.selectedDate.DateTime;
            DateTime firstDayOfMonth = new DateTime(selectedDate.Year, selectedDate.Month, 1);
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
            var employeeProjectBillingDetails = await _teamLeadDashBoardService.GetEmployeeProjectBillingDetailsByModule(employeeId, firstDayOfMonth, lastDayOfMonth,depId);
            if (employeeProjectBillingDetails != null)
            {
                teamLeadDashboardVM.employeeProjectBillingDetails = employeeProjectBillingDetails.Model;
            }
            StateHasChanged();
        }

        /// <summary>
        /// A null Model becomes an empty trainee list; exceptions are rethrown to the caller.
        /// </summary>
        public async Task GetTraineeList()
        {
            try
            {
                var traineeList = await traineeService.GetTraineeListAsync();
                teamLeadDashboardVM.traineeList = traineeList.Model ?? new();
                StateHasChanged();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// DateTime.MinValue is treated as no selection and only produces an info toast. chartData
        /// is replaced before LoadDashBoardDetails, so LoadPerformanceChart fills a fresh object.
        /// The logs are reloaded before the dashboard for the new month.
        /// </summary>
        private async Task HandleFromChange(DateTime newDate)
        {
            if (newDate != DateTime.MinValue)
            {
                teamLeadDashboardVM.selectedDate.DateTime = newDate;
                currentMonth = newDate;
                this.chartData = new PerformanceChartData();
                var dateTimeFormate = newDate;
                teamLeadDashboardVM.selectedDate.SelectedDate = dateTimeFormate.ToString("MMM yyyy");
                teamLeadDashboardVM.selectedDate.DateTime = dateTimeFormate;
                await GetBioMatricAttendanceLogs();
                await LoadDashBoardDetails();
            }
            else
            {
                ToastService.ShowToast("Please select date", ToastType.Info);
            }
        }

        /// <summary>
        /// The loaders run only when the authentication state has a "UserId" claim.
        /// TeamLeadPerformanceDetailsAsync must come before LoadPerformanceChart, because the chart
        /// reads the per-day list it fills. SixMonthProductivity and TeamDetailsList have no catch
        /// of their own, so an error in either lands here as a toast and skips every loader after
        /// it.
        /// </summary>
        public async Task LoadDashBoardDetails()
        {
            try
            {
                var teamleadid = await auth.GetAuthenticationStateAsync();

                if (teamleadid.User != null && teamleadid.User.Claims != null)
                {
                    var userIdClaim = teamleadid.User.Claims.FirstOrDefault(i => i.Type == "UserId");

                    if (userIdClaim != null)
                    {
                        string userId = userIdClaim.Value;

                        await TeamsProductivity();
                        await SixMonthProductivity(currentMonth);
                        await TeamDetailsList();
                        await EmployeeAttendanceAsync();
                        await TeamLeadProjectListAsync();
                        await TeamLeadPerformanceDetailsAsync();
                        LoadPerformanceChart();
                        StateHasChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Fetches attendance for currentMonth; only a non-null Model replaces employeeDetails and
        /// rebuilds the grouped rows. Errors are swallowed, leaving the previous data on screen.
        /// </summary>
        private async Task EmployeeAttendanceAsync()
        {
            try
            {
                var dashboarddetails = await employeeStatusService.GetEmployeeAttendance(currentMonth);
                if (dashboarddetails.Model != null)
                {
                    teamLeadDashboardVM.employeeDetails = dashboarddetails.Model;
                    GroupAttendanceByName();
                }

            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Null is passed as the first argument along with the selected date; a null Model becomes
        /// an empty TeamsProductivity.
        /// </summary>
        private async Task TeamsProductivity()
        {
            try
            {
                var TeamsProductivity = await _teamLeadDashBoardService.GetTeamsProductivity(null, teamLeadDashboardVM.selectedDate.DateTime);
                teamLeadDashboardVM.teamsProductivity = TeamsProductivity.Model != null ? TeamsProductivity.Model : new TeamsProductivity();
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// The window runs from six months before the given date up to it. AddMonths clamps the
        /// day, so the 31st minus six months lands on that month's last day. Averaging summaries of
        /// 80 and 90 percent gives 85.
        /// </summary>
        private async Task SixMonthProductivity(DateTime date)
        {
            DateTime toDate = date;
            DateTime fromDate = toDate.AddMonths(-6);
            string Id = await CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);
            var productivity = await performanceService.GetEmployeeWorkedProjectSummaryAsync(Id, fromDate, toDate);
            performanceVM.employeeOrTeamWorkedProjectSummary = productivity.Model ?? new();

            if (performanceVM.employeeOrTeamWorkedProjectSummary.Any())
            {
                sixMonthProductivity = performanceVM.employeeOrTeamWorkedProjectSummary.Average(x => x.ProductivityPercentage);
            }
            else
            {
                sixMonthProductivity = 0;
            }

        }

        /// <summary>
        /// Loads team rows for the selected month, from its first to its last day; a null Model
        /// becomes an empty list.
        /// </summary>
        private async Task TeamDetailsList()
        {
            DateTime selectedDate = teamLeadDashboardVM.selectedDate.DateTime;
            DateTime firstDayOfMonth = new DateTime(selectedDate.Year, selectedDate.Month, 1);
            DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
            var TeamsProductivity = await _teamLeadDashBoardService.GetTeamPerformanceDetail(null, firstDayOfMonth, lastDayOfMonth);
            teamLeadDashboardVM.teamDetailsList = TeamsProductivity.Model != null ? TeamsProductivity.Model : new List<TeamLeadTeamDetails>();
        }

        /// <summary>
        /// The list is reset before the call, so a failed or empty response leaves an empty list
        /// for LoadPerformanceChart instead of the previous month's days. Five fields are copied
        /// from each returned item.
        /// </summary>
        private async Task TeamLeadPerformanceDetailsAsync()
        {
            try
            {
                teamLeadDashboardVM.teamLeadPerformanceDetails = new List<TeamLeadPerformanceDetailsVM>();
                var TeamLeadPerformanceDetails = await _teamLeadDashBoardService.GetTeamLeadPerformanceDetails(null, teamLeadDashboardVM.selectedDate.DateTime);
                if (TeamLeadPerformanceDetails.Model != null)
                {
                    TeamLeadPerformanceDetails.Model.ForEach(s =>
                    {
                        teamLeadDashboardVM.teamLeadPerformanceDetails.Add(new TeamLeadPerformanceDetailsVM
                        {
                            day = s.day,
                            billingHours = s.billingHours,
                            monthlyPotentialHours = s.monthlyPotentialHours,
                            totalWorkingHours = s.totalWorkingHours,
                            attendanceStatus = s.attendanceStatus
                        });
                    });
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// The department id comes from adminService.SelectedDepartMent. MyShowcaseProjects is
        /// rebuilt from project names only when data arrives; on a null Model only the project list
        /// is emptied.
        /// </summary>
        private async Task TeamLeadProjectListAsync()
        {
            try
            {
                DateTime selectedDate = teamLeadDashboardVM.selectedDate.DateTime;
                DateTime firstDayOfMonth = new DateTime(selectedDate.Year, selectedDate.Month, 1);
                DateTime lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);
                int depId =  Convert.ToInt32(adminService.SelectedDepartMent);
                var GetProjectDetailsByTeamLead = await _teamLeadDashBoardService.GetProjectDetailsByTeamLead(null, firstDayOfMonth, lastDayOfMonth,depId);
                if (GetProjectDetailsByTeamLead.Model == null)
                {
                    teamLeadDashboardVM.teamLeadProjectDetailsList = new List<TeamLeadProjectDetails>();
                }
                else
                {
                    teamLeadDashboardVM.teamLeadProjectDetailsList = GetProjectDetailsByTeamLead.Model;
                    teamLeadDashboardVM.MyShowcaseProjects = GetProjectDetailsByTeamLead.Model.Select(p => new ListItemModel
                    {
                        Text = p.projectName
                    }).ToList();
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Builds one group for the signed-in user, with one day entry per AttendanceList item.
        /// Each date combines currentMonth's year and month with the item's Day, so a Day outside
        /// the month's range makes the DateTime constructor throw. DayHours is stored as its string
        /// form.
        /// </summary>
        public void GroupAttendanceByName()
        {
            teamLeadDashboardVM.groupedAttendanceDatas = new List<GroupedAttendanceData>();
            if (teamLeadDashboardVM.employeeDetails == null)
            {
                teamLeadDashboardVM.employeeDetails = new EmployeeDetailsVM();
            }
            var currentAttendanceGroup = new GroupedAttendanceData
            {
                EmployeeName = userName,
                EmployeeNumber = teamLeadDashboardVM.employeeDetails.EmployeeNumber,
                EmployeeId = teamLeadDashboardVM.employeeDetails.EmployeeId,
                Days = new List<DayAttendanceData>()
            };

            foreach (var day in teamLeadDashboardVM.employeeDetails.AttendanceList)
            {
                var dayAttendanceData = new DayAttendanceData
                {
                    Date = new DateTime(currentMonth.Year, currentMonth.Month, day.Day),
                    AttendanceData = new EmployeeAttendanceByTeamLead
                    {
                        employeeName = userName,
                        employeeNumber = currentAttendanceGroup.EmployeeNumber,
                        employeeId = currentAttendanceGroup.EmployeeId,
                        date = new DateTime(currentMonth.Year, currentMonth.Month, day.Day),
                        attendanceStatus = day.AttendanceStatus,
                        totalHours = (string)$"{day.DayHours}",
                    },
                };
                currentAttendanceGroup.Days.Add(dayAttendanceData);
            }
            // The result is always a single-element list holding the current user's group.
            teamLeadDashboardVM.groupedAttendanceDatas = new List<GroupedAttendanceData> { currentAttendanceGroup };
        }
        #endregion

        #region Add Status
        /// <summary>
        /// AddStatus calls this component directly, so it must be assigned before AddStatus runs.
        /// </summary>
        public AddStatusComponent addStatusComponent { get; set; } 
        /// <summary>
        /// For a leave request the component marks the leave first. Both branches then clear the
        /// status list and model, so the component's AddStatus starts from a blank model with
        /// MarkAsLeave false. The modal flag and display hours are set before that call.
        /// </summary>
        private async Task AddStatus()
        {
            if (employeeStatusVM.AddEmployeeStatus.MarkAsLeave)
            {
                await addStatusComponent.MarkAsLeave();
                employeeStatusVM.ShowMultipleStatus = new List<MyStatusModel>();
                employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
            }
            else
            {
                employeeStatusVM.ShowMultipleStatus = new List<MyStatusModel>();
                employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
                employeeStatusVM.AddEmployeeStatus.MarkAsLeave = false;
            }
            AddStatusModal = true;
            employeeStatusVM.DisplayHours = new DisplayHours();
            await addStatusComponent.AddStatus();
            StateHasChanged();
        }

        /// <summary>
        /// Writes the message and exception text to the console only.
        /// </summary>
        private  void HandleException(Exception ex, string errorMessage)
        {
            // Log the exception with a message
            Console.WriteLine($"{errorMessage}: {ex.Message}");
        }

        /// <summary>
        /// Clears every status model, then looks up the user's statuses from two months ago to
        /// today. The latest one by parsed Date supplies the default ProjectId, or null when none
        /// is found. UserProfileID is filled with the user name from the helper. A non-empty Date
        /// that DateTime.Parse cannot read throws here.
        /// </summary>
        private async Task OpenAddModal(string date, string PageTitle)
        {
            loadData = true;
            this.Title = PageTitle;
            this.employeeStatusVM.ShowMultipleStatus = new List<MyStatusModel>();
            this.employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
            this.employeeStatusVM.MultipleEmployeeStatuses = new List<EmployeeStatusModel>();
            this.employeeStatusVM.DisplayHours = new DisplayHours();
            if (employeeStatusVM.UpdateEmployeeStatus.ProjectId == null)
            {
                RequestStatusForDays Request = new RequestStatusForDays();
                // ToShortDateString formats with the current culture, so the request dates follow
                // that culture's short pattern.
                Request.FromDate = Convert.ToString(DateTime.Now.AddMonths(-2).ToShortDateString());
                Request.ToDate = Convert.ToString(DateTime.Now.ToShortDateString());
                RequestStatusForDays requestStatusForDays = Request;
                requestStatusForDays.UserProfileID = await CurrentUser.Helper.GetUserNameAsync(authenticationStateProvider);
                var currentStatuList= await employeeStatusService.GetEmployeeStatusList(requestStatusForDays);
                EmployeeStatusModel currentStatus =  currentStatuList?.Model?.results?.Where(r => !string.IsNullOrEmpty(r.Date))?.OrderByDescending(r => DateTime.Parse(r.Date))?.FirstOrDefault();
                this.employeeStatusVM.UpdateEmployeeStatus.ProjectId = currentStatus?.ProjectId ?? null ;
            }
            await Task.Delay(20);
            StateHasChanged();
            loadData = false;
        }
        #endregion

        #region Performance chart

        /// <summary>
        /// Builds cumulative points rather than daily ones. For days with potential hours 8 and 8
        /// and billing hours 6 and 7, the points are (expected 8, billed 6) and then (16, 13).
        /// OfflineHours carries the running billing total. Each point's date joins the selected
        /// year and month with the item's day.
        /// </summary>
        public void LoadPerformanceChart()
        {
            this.chartData.dateTime = teamLeadDashboardVM.selectedDate.DateTime;
            this.chartData.dataPonts = new List<DataPoint>();
            double expectedhours = 0;
            double billhours = 0;
            this.teamLeadDashboardVM.teamLeadPerformanceDetails.ForEach(d =>
            {
                expectedhours = expectedhours + d.monthlyPotentialHours;
                billhours = billhours + d.billingHours;
                this.chartData.dataPonts.Add(new DataPoint()
                {
                    date = d.day,
                    dateTime = new DateTime(this.teamLeadDashboardVM.selectedDate.DateTime.Year, this.teamLeadDashboardVM.selectedDate.DateTime.Month, d.day).ToString(),
                    OfflineHours =  billhours,
                    ExpectedHours = expectedhours
                });
            });
        }

        /// <summary>
        /// A to-do is added for the current user whenever Name is not null, and the service message
        /// is shown as success. An empty string passes this check, is sent, and is then turned back
        /// into null. A null Name only produces an info toast.
        /// </summary>
        protected async Task HandleOnBlur(ToDosModel toDosModel)
        {
            try
            { 
                string userId = await CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);
                if(toDosModel.Name != null)
                {
                    ToDosAdd toDosAdd = new ToDosAdd()
                    {
                        assignedToId = userId,
                        toDo = toDosModel.Name
                    };
                    var response = await toDosService.AddTodos(toDosAdd);
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    if(toDosModel.Name == string.Empty)
                    {
                        toDosModel.Name = null;
                    }
                }
                else
                {
                    ToastService.ShowToast("To-do list cannot be empty. Please add items to proceed.", ToastType.Info); // Info level toast
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        #endregion

        #region Get User Profile Details
        /// <summary>
        /// Runs only when a user id is found, and copies just the badges, and only when the list is
        /// non-empty, so an empty response keeps the earlier badges.
        /// </summary>
        private async Task GetUserProfileData()
        {
            try
            {
                string userId = await CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);
                if (!string.IsNullOrEmpty(userId))
                {
                    var response = await userProfileService.GetUserProfileAsync();
                    if (response.Model != null)
                    {
                        if (response.Model.UserBadges != null && response.Model.UserBadges.Count > 0)
                        {
                            UserDetailsResponse.UserBadges = response.Model.UserBadges;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        #endregion

        #region Get Todos
        /// <summary>
        /// A response without a Model shows its message as an error. The finally block re-renders
        /// the page whether the fetch succeeded or failed.
        /// </summary>
        private async Task GetTodos()
        {
            try
            {
                var response = await toDosService.GetToDoListByEmployee();
                if (response?.Model != null)
                {
                    toDosModelResponses = response.Model;
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast($"Failed to fetch todos: {ex.Message}", ToastType.Error);
            }
            finally
            {
                StateHasChanged();
            }
        }
        /// <summary>
        /// Reloads the to-dos, then shows a success toast after GetTodos returns.
        /// </summary>
        private async Task RefreshTodos()
        {
            await GetTodos();
            ToastService.ShowToast("To do Refresh Successfully", ToastType.Success);
        }
        #endregion
 
        #region aTTENDANCE lOGS
        /// <summary>
        /// The grouped attendance list is cleared first. Department and user ids from the claims
        /// form the pagination filter for the selected date's logs. A null Model keeps the earlier
        /// logs in employeeStatusVM.
        /// </summary>
        public async Task GetBioMatricAttendanceLogs()
        {
            teamLeadDashboardVM.groupedAttendanceDatas = new List<GroupedAttendanceData>();
            int DepartmentId = Convert.ToInt32(await CurrentUser.Helper.GetDepartmentIdAsync(authenticationStateProvider));
            string UesrID = await CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);
            var paginationModel = new PaginationModel
            {
                TeamLeadId = UesrID,
                DepartmentId = DepartmentId
            };
            var response = await employeeStatusService.GetBioMatricAttendanceLogs(paginationModel, teamLeadDashboardVM.selectedDate.DateTime);
            if (response.Model != null)
            {
                employeeStatusVM.bioMatricAttendanceLogsResponses = response.Model;
            }
        }

        /// <summary>
        /// Converts decimal hours to "HH:MM", adding a minute when the leftover seconds are 30 or
        /// more. For example, 0.5125 hours is 30 minutes 45 seconds, giving "00:31". TotalHours is
        /// truncated, not wrapped, so 25.5 gives "25:30".
        /// </summary>
        private string FormatTime(double time)
        {
            TimeSpan ts = TimeSpan.FromHours(time);
            if (ts.Seconds >= 30)
            {
                ts = ts.Add(TimeSpan.FromMinutes(1));
            }
            return string.Format("{0:D2}:{1:D2}", (int)ts.TotalHours, ts.Minutes);
        }

        /// <summary>
        /// Same conversion as FormatTime, after parsing the text with the current culture; text
        /// that does not parse as a number returns null.
        /// </summary>
        private string FormatTimeForString(string time)
        {
            if (double.TryParse(time, out double timeAsDouble))
            {
                TimeSpan ts = TimeSpan.FromHours(timeAsDouble);
                if (ts.Seconds >= 30)
                {
                    ts = ts.Add(TimeSpan.FromMinutes(1));
                }

                return string.Format("{0:D2}:{1:D2}", (int)ts.TotalHours, ts.Minutes);
            }

            return null; // Return null if the string can't be converted to double
        }

        #endregion
    }

 
}
