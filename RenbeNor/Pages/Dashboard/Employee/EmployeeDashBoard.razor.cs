/*
 * Builds the employee dashboard page for the signed-in user: month picker, attendance calendar,
 * cumulative performance chart, to-do notes, six-month productivity gauge and the add-status
 * modal. On first render it reads the department, user id and name from the authentication state,
 * then loads the profile and to-dos and the month's data through InitializeUserDetailsAsync. That
 * method fetches biometric logs, the month's attendance and status list and the productivity
 * summary, then turns the attendance list into the calendar group and the chart points. The view
 * model, the dashboard details and currentMonth are shared state: each loader writes into them and
 * BuildRenderTree reads them on the next render. Picking a new month sets currentMonth and reruns
 * the same loading chain.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenbeNor.Application.Helpers;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Helpers.Spinners;
using RenbeNor.Application.Interfaces.IServices.IAdmin;
using RenbeNor.Application.Interfaces.IServices.IDepartmentService;
using RenbeNor.Application.Interfaces.IServices.IInvitation;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IUpworkProfile;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.IPerformance;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interfaces.IServices.UserAuthorization;
using RenbeNor.Application.Interfaces.IServices.IToDos;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Components.AddStatus;
using RenbeNor.Components.Attendance;
using RenbeNor.Components.Charts;
using RenbeNor.Components.DatePicker;
using RenbeNor.Components.HighchartsGraphs;
using RenbeNor.Components.Notification;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models;
using RenbeNor.Domain.Models.Admin;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.ToDos;
using RenbeNor.Domain.Models.Holidays;
using RenbeNor.Domain.Models.Invitation;
using RenbeNor.Domain.Models.UpworkProfile;
using RenbeNor.Domain.Models.Performance;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Domain.ViewModels.Dashboard;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Domain.ViewModels.Projects;
using RenbeNor.Domain.ViewModels.ToDos;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using RenbeNor.Pages.Common.Project;
using static RenbeNor.Components.Charts.PerformaceChartComponent;

namespace RenbeNor.Pages.Dashboard.Employee
{
    /// <summary>
    /// Only users who meet the "IsEmployee" policy can reach this page, and it renders inside the
    /// manager layout.
    /// </summary>
    [Authorize(Policy = "IsEmployee")]
    [Layout(typeof(_managerLayout))]
    public class EmployeeDashboard : ComponentBase
    {
        #region Injected Services
        [Inject] protected IJSRuntime JSRuntime { get; set; }
        [Inject] private IProjectService projectService { get; set; }
        [Inject] protected IUpworkProfileService upworkProfileService { get; set; }
        [Inject] protected IEmployeeStatusService employeeStatusService { get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }
        [Inject] protected IUserProfileService userProfileService { get; set; }
        [Inject] private ToastService ToastService { get; set; }
		[Inject] protected IToDosService toDosService { get; set; }
        [Inject] private IPerformanceService performanceService { get; set; }

        #endregion
        #region DailyAchievement
        private bool AddStatusModal { get; set; }
        #endregion
        public string Title { get; set; }
        #region DailyAchievement
        public string TodoData { get; set; }




        /// <summary>
        /// The date argument is not read; the button passes the current time as text.
        /// </summary>
        private async Task OpenAddModal(string date, string PageTitle)  // opens the add status modal, triggered when the add button is clicked
        {
            // While loadData is true the modal body shows a spinner instead of the form.
            loadData = true;
            this.Title = PageTitle;
            // Each opening clears the status lists, the update model and the hour totals, so the
            // modal never shows entries left over from the last time it was opened.
            employeeStatusVM.ShowMultipleStatus = new List<MyStatusModel>();
            employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
            employeeStatusVM.MultipleEmployeeStatuses = new();
            employeeStatusVM.DisplayHours = new();
            // The update model was just created here, so this branch runs whenever a new model has
            // no project yet, and prefills one from recent history.
            if (employeeStatusVM.UpdateEmployeeStatus.ProjectId == null)
            {
                var requestModel = new RequestStatusForDays();
                // Looks back two months from today, using short date strings in the current
                // culture's format.
                requestModel.FromDate = DateTime.Now.AddMonths(-2).ToShortDateString();
                requestModel.ToDate = DateTime.Now.ToShortDateString();
                // The name returned by GetUserNameAsync is what goes into UserProfileID for this
                // request.
                requestModel.UserProfileID = await Helper.GetUserNameAsync(authenticationStateProvider);
                var result = await employeeStatusService.GetEmployeeStatusList(requestModel);
                // Entries with an empty date are dropped before DateTime.Parse, which would throw
                // on them. The rest are sorted newest first. For example, with project 4 on a
                // later day and project 7 on an earlier one, the first entry is the one with
                // project 4.
                var addStatus = result?.Model?.results?.Where(r => !string.IsNullOrEmpty(r.Date)).OrderByDescending(r => DateTime.Parse(r.Date)).FirstOrDefault();
                // If nothing was returned, ProjectId stays null and the form opens with no project
                // chosen.
                employeeStatusVM.UpdateEmployeeStatus.ProjectId = addStatus?.ProjectId;
            }
            await Task.Delay(20);
            // This render still has loadData set to true. The body is swapped in by the render
            // Blazor runs after the click handler's task completes, once loadData has been set to
            // false below.
            StateHasChanged();
            loadData = false;
        }


        private bool UpdateStatusModal { get; set; }
		public AddStatusComponent addStatusComponent { get; set; }
		#endregion

		#region HTML Elements
		private bool ShowTooltip { get; set; }
        private string TooltipContent => "Please enter the date";


		#endregion

		#region Properties
		#region DailyAchievement
		private EmployeeStatusVM employeeStatusVM = new EmployeeStatusVM();
 
        #endregion

        #region 3T View
        public EmployeeDashBoardVM employeeDashBoard { get; set; } = new();
        #endregion

        private List<EmployStatusReport> employStatusReport = new List<EmployStatusReport>();
        #region Attendance
        public List<GroupedAttendanceData> groupedAttendanceDatas { get; set; } = new List<GroupedAttendanceData>();

        private UserDetails UserDetailsResponse { get; set; } = new UserDetails();
        private bool ShowDeleteConfirmationModal { get; set; } = false;

        public ToDosModel toDosModelResponses { get; set; } = new ToDosModel();

        private PerformanceVM performanceVM { get; set; } = new PerformanceVM();

        private bool IsLoading { get; set; } = true;

        public PerformanceChartData chartData { get; set; } = new PerformanceChartData();

        /// <summary>
        /// Fills chartData with one point per attendance day. Each point carries running totals,
        /// not daily values.
        /// </summary>
        public void LoadPerformanceChart()
        {
            // The chart is labelled with the selected month. It assumes GetStatusReport has
            // already filled employeeDashBoard.employeeDetails.
            chartData.dateTime = currentMonth;
            chartData.dataPonts = new List<DataPoint>();

            double expectedHours = 0.0;
            double onlineHours = 0.0;

            // For example, potential hours 8 and 8 with billing hours 6 and 7 give points (8, 6)
            // and then (16, 13). BillingHours is added into onlineHours, which is stored as
            // OfflineHours.
            foreach (var obj in employeeDashBoard.employeeDetails.AttendanceList)
            {
                expectedHours += obj.MonthlyPotentialHours;
                onlineHours += obj.BillingHours;
                chartData.dataPonts.Add(new DataPoint
                {
                    date = obj.Day,
                    dateTime = new DateTime(currentMonth.Year, currentMonth.Month, obj.Day).ToString(),
                    ExpectedHours = expectedHours,
                    OfflineHours = onlineHours
                });
            }
        }
        #endregion
        #endregion
        #region DailyAchievement
        /// <summary>
        /// Used to load the status modal for employee
        /// </summary>
        /// <returns></returns>
        private async Task AddStatus()
        {
            
            // When the add model is marked as leave, the child component records the leave first
            // and the model is cleared afterwards. Either way the modal starts from an empty
            // status list and a fresh model.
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
            // Sets the modal flag and clears hour totals before asking the child component to
            // prepare its add form, then re-renders.
            AddStatusModal = true;
            employeeStatusVM.DisplayHours = new DisplayHours();
            await addStatusComponent.AddStatus();
            StateHasChanged();
        }
		#endregion

		#region Overrrid Methods
		/// <summary>
		/// All loading waits for the first render, so the page appears first and fills in as each
		/// call completes.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Must run before InitializeUserDetailsAsync, because GetBioMatricAttendanceLogs
                // sends DepartmentId in its request. Convert.ToInt32 gives 0 for a null value and
                // throws on text that is not a number.
                DepartmentId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
                
                jsInterop = new JSInterop(JSRuntime);
                // The reference lets the script registered as "loadTriggers" call back into this
                // component instance under the key "EmployeeDashBoard".
                var dotNetReference = DotNetObjectReference.Create(this);
                await JSRuntime.InvokeVoidAsync("loadTriggers", "EmployeeDashBoard", dotNetReference);
                // The three loaders run one after another, so each sees the shared state the
                // earlier ones left. GetBioMatricAttendanceLogs reads
                // UserDetailsResponse.UserProfile, which GetUserProfileData fills.
                await InitializeUserDetailsAsync();
                await GetUserProfileData();
                await GetTodos();
            }
        }

        private JSInterop jsInterop;
        bool isInitialized { get; set; } = false;
        #region 3T View
        private bool onLeave = false;
        public DateTime currentMonth { get; set; } = DateTime.Today;
        public double sixMonthProductivity;
        public string userName { get; set; }
        private string status { get; set; }
        private string UserId { get; set; }
        private int totalRecords { get; set; }
        private int totalPages { get; set; }
        protected int currentPage { get; set; } = 1;
        protected int pageSize { get; set; } = 50;
        /// <summary>
        /// Reloads everything tied to currentMonth. Order matters: GetStatusReport fills
        /// employeeDetails, which GroupAttendanceByName and LoadPerformanceChart read.
        /// </summary>
        private async Task InitializeUserDetailsAsync()
        {
            try
            {
                UserId = await Helper.GetUserIdAsync(authenticationStateProvider);
                userName = await Helper.GetUserNameAsync(authenticationStateProvider);
                // A new chart object gives the chart component a new parameter instance, so points
                // from the previous month are not kept.
                chartData = new PerformanceChartData();
                // An exception from this call or from SixMonthProductivity skips the remaining
                // steps and shows only a toast. GetStatusReport catches its own errors, so a
                // failure there does not stop the later steps.
                await GetBioMatricAttendanceLogs();
                await GetStatusReport();
                await SixMonthProductivity(currentMonth);
                GroupAttendanceByName();
                LoadPerformanceChart();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

		/// <summary>
		/// Sets sixMonthProductivity to the plain average of ProductivityPercentage across the
		/// returned project summaries.
		/// </summary>
		private async Task SixMonthProductivity(DateTime date)
        {
            DateTime toDate = date;
            // For a date in August, the window runs from the same day in February to that date.
            DateTime fromDate = toDate.AddMonths(-6);
            var Productivity = await performanceService.GetEmployeeWorkedProjectSummaryAsync(UserId, fromDate, toDate);

            // A null Model becomes an empty list, so the Any check below never sees null.
            performanceVM.employeeOrTeamWorkedProjectSummary = Productivity.Model ?? new List<HoursSummary>();
            if (performanceVM.employeeOrTeamWorkedProjectSummary.Any())
            {
                // For example, summaries at 80 and 90 percent give 85. Each project counts
                // equally, whatever its hours.
                sixMonthProductivity = performanceVM.employeeOrTeamWorkedProjectSummary.Average(x => x.ProductivityPercentage);
            }
            else
            {
                // With no summaries the gauge shows 0 instead of calling Average, which throws on
                // an empty sequence.
                sixMonthProductivity = 0;
            }
        }

        #endregion
        #endregion



        #region To-do
        /// <summary>
        /// Toggles the popup flag rather than setting it to false, so each call flips visibility.
        /// </summary>
        private void OnCloseClick()
        {
            try
            {
                ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        private int statusId { get; set; }
        public string month { get; set; }

        /// <summary>
        /// The delete runs only while statusId is above zero. A successful delete resets statusId
        /// to 0. The popup closes whether or not the service reports success.
        /// </summary>
        private async void YesButtonClick()
        {
            try
            {
                if (statusId > 0)
                {
                    var response = await employeeStatusService.DeleteEmployeeStatusById(employeeStatusVM.EmployeeStatus.Id);
                    if (response.Model)
                    {
                        ShowDeleteConfirmationModal = false;
                        statusId = 0;
                    }
                    else
                    {
                        ShowDeleteConfirmationModal = false;
                    }
                }
                else
                {
                    // When no status is selected, the popup stays as it was and an error toast is
                    // shown.
                    ToastService.ShowToast("Error in yes button", ToastType.Error);
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Runs when the to-do text area loses focus, and saves its whole text as one to-do
        /// assigned to the current user.
        /// </summary>
        protected async Task HandleOnBlur(ToDosModel toDosModel)
        {
            try
            {
                var assignedToId = await Helper.GetUserIdAsync(authenticationStateProvider);
                // A null text only raises a warning. Text that has been typed and then cleared is
                // an empty string, so it still goes to the service.
                if (toDosModel.Name != null)
                {
                    ToDosAdd toDosAdd = new ToDosAdd()
                    {
                        assignedToId = assignedToId,
                        toDo = toDosModel.Name
                    };
                    var response = await toDosService.AddTodos(toDosAdd);
                    // The toast is always shown as a success and carries whatever message the
                    // service returned.
                    ToastService.ShowToast( response.Message, ToastType.Success);
                    if (toDosModel.Name == string.Empty)
                    {
                        toDosModel.Name = null;
                    }
                }
                else
                {
                    ToastService.ShowToast("To-do list cannot be empty. Please add items to proceed.", ToastType.Warning);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Reloads the to-dos from the service, then shows a confirmation toast.
        /// </summary>
        private async Task RefreshTodos()
        {
            await GetTodos();
            ToastService.ShowToast( "To do Refresh Successfully", ToastType.Success);
        }
        #endregion
        #region Select Department,Project,GroupAttendance
        private int DepartmentId { get; set; }


        /// <summary>
        /// Rebuilds groupedAttendanceDatas as a one-element list holding the current user and one
        /// entry per attendance day of the selected month.
        /// </summary>
        public void GroupAttendanceByName()
        {
            // Makes sure employeeDetails exists. LoadPerformanceChart runs after this and reads it
            // without a check.
            employeeDashBoard.employeeDetails ??= new EmployeeDetailsVM();
            groupedAttendanceDatas ??= new List<GroupedAttendanceData>();
            var query = new GroupedAttendanceData
            {
                EmployeeName = this.userName,
                EmployeeNumber = employeeDashBoard.employeeDetails.EmployeeNumber,
                EmployeeId = employeeDashBoard.employeeDetails.EmployeeId,
                Days = new List<DayAttendanceData>()
            };
            // Each day's date comes from the selected month plus obj.Day, as in
            // LoadPerformanceChart. DayHours is turned into text for totalHours.
            foreach (var obj in employeeDashBoard.employeeDetails.AttendanceList)
            {
                var dayData = new DayAttendanceData
                {
                    Date = new DateTime(currentMonth.Year, currentMonth.Month, obj.Day),
                    AttendanceData = new EmployeeAttendanceByTeamLead
                    {
                        employeeName = userName,
                        employeeNumber = query.EmployeeNumber,
                        employeeId = query.EmployeeId,
                        date = new DateTime(currentMonth.Year, currentMonth.Month, obj.Day),
                        attendanceStatus = obj.AttendanceStatus,
                        totalHours = $"{obj.DayHours}"
                    }
                };
                query.Days.Add(dayData);
            }
            // Replaces the list rather than adding to it, so switching months never mixes entries
            // from two months.
            groupedAttendanceDatas = new List<GroupedAttendanceData> { query };
        }
        /// <summary>
        /// Builds the page markup. The integer arguments are sequence numbers Blazor uses to match
        /// elements between renders. These numbers must stay unique and in order within each
        /// builder.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<PageTitle>(0);
            __builder.AddAttribute(1, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(2, "Employee Dashboard");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(2, "\r\n");
            // Hides the picker icon on month inputs and adds right padding to a focused month
            // input.
            __builder.AddMarkupContent(3, "<style>\r\n\tinput[type=\"month\"]::-webkit-calendar-picker-indicator {\r\n\t\tdisplay: none;\r\n\t}\r\n\r\n\tinput[type=\"month\"]:focus {\r\n\t\tpadding-right: 20px; /* adjust the padding to your liking */\r\n\t}\r\n</style>\r\n");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "main-container container-fluid");
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "row");
            __builder.OpenElement(8, "div");
            __builder.AddAttribute(9, "class", "col-lg-12 col-md-12 col-sm-12 col-xl-12");
            __builder.OpenElement(10, "div");
            __builder.AddAttribute(11, "class", "card form_card top_card");
            __builder.OpenElement(12, "div");
            __builder.AddAttribute(13, "class", "card-body justify-content-between align-items-center d-flex");
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", "filter-left");
            __builder.OpenElement(16, "div");
            __builder.AddAttribute(17, "class", "selectbox");
            __builder.AddMarkupContent(18, "<p class=\"fw-semibold mb-2\">Select Month</p>\r\n\t\t\t\t\t\t\t");
            // The month picker reports a new month through HandleFromChange, which reloads all
            // month data.
            __builder.OpenComponent<MonthYearPicker>(19);
            __builder.AddAttribute(20, "CurrentMonth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(currentMonth));
            __builder.AddAttribute(21, "OnDateChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, new System.Func<System.DateTime, System.Threading.Tasks.Task>(HandleFromChange))));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(22, "\r\n\t\t\t\t\t");
            __builder.OpenElement(23, "div");
            __builder.AddAttribute(24, "class", "btn-list mt-md-0 mt-2 filter-right");
            __builder.OpenElement(25, "button");
            __builder.AddAttribute(26, "type", "button");
            // The click loads data for the modal, while the Bootstrap data attributes open
            // #AddStatusModal on their own. The dialog can therefore appear before OpenAddModal
            // has finished.
            __builder.AddAttribute(27, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => OpenAddModal(DateTime.Now.ToString(), "Add Status")));
            __builder.AddAttribute(28, "class", "btn btn-primary btn-wave");
            __builder.AddAttribute(29, "data-bs-toggle", "modal");
            __builder.AddAttribute(30, "data-bs-target", "#AddStatusModal");
            __builder.AddAttribute(31, "aria-controls", "AddStatusModal");
            __builder.AddMarkupContent(32, "<i class=\"ri-add-circle-fill me-2 align-middle\"></i>Add Status");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(33, "\r\n\t\r\n\t");
            __builder.OpenElement(34, "div");
            __builder.AddAttribute(35, "class", "row");
            __builder.OpenElement(36, "div");
            __builder.AddAttribute(37, "class", "col-sm-12");
            __builder.OpenElement(38, "div");
            __builder.AddAttribute(39, "class", "card custom-card team_card");
            __builder.OpenElement(40, "div");
            __builder.AddAttribute(41, "class", "card-header justify-content-between awards_card_header");
            __builder.OpenElement(42, "div");
            __builder.AddAttribute(43, "class", "card-title");
            __builder.AddContent(44, "Attendance For ");
            // The card title shows only the month name, taken from currentMonth.
            __builder.AddContent(45, currentMonth.ToString("MMMM"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(46, "\r\n\t\t\t\t\r\n\t\t\t\t\r\n\t\t\t\t");
            // The attendance calendar gets the biometric logs, the single grouped entry for this
            // user, and the selected month.
            __builder.OpenComponent<AttendanceViewComponent>(47);
            __builder.AddAttribute(48, "BioMatricAttendanceLogs", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<RenbeNor.Domain.Models.Responses.GetBioMatricAttendanceLogsResponse>>(employeeStatusVM.bioMatricAttendanceLogsResponses));
            __builder.AddAttribute(49, "employeAttendanceList", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.List<RenbeNor.Domain.ViewModels.Dashboard.GroupedAttendanceData>>(groupedAttendanceDatas));
            __builder.AddAttribute(50, "selectedDate", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(currentMonth));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(51, "\r\n\r\n\t\r\n\t");
            __builder.OpenElement(52, "div");
            __builder.AddAttribute(53, "class", "row");
            __builder.OpenElement(54, "div");
            __builder.AddAttribute(55, "class", "col-xl-6");
            // The chart receives the running totals built by LoadPerformanceChart. loadDayChart is
            // always true on this page.
            __builder.OpenComponent<PerformaceChartComponent>(56);
            __builder.AddAttribute(57, "title", "Performance Chart ");
            __builder.AddAttribute(58, "loadDayChart", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder.AddAttribute(59, "chartData", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<RenbeNor.Components.Charts.PerformaceChartComponent.PerformanceChartData>(chartData));
            __builder.AddAttribute(60, "currentMonth", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime>(currentMonth));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(61, "\r\n\t\t");
            __builder.OpenElement(62, "div");
            __builder.AddAttribute(63, "class", "col-xl-6");
            __builder.OpenElement(64, "div");
            __builder.AddAttribute(65, "class", "row");
            __builder.OpenElement(66, "div");
            __builder.AddAttribute(67, "class", "col-sm-6");
            __builder.OpenElement(68, "div");
            __builder.AddAttribute(69, "class", "card custom-card team_card");
            __builder.AddAttribute(70, "style", "min-height:325px;");
            __builder.OpenElement(71, "div");
            __builder.AddAttribute(72, "class", "card-header justify-content-between");
            __builder.OpenElement(73, "div");
            __builder.AddAttribute(74, "class", "card-title");
            __builder.AddMarkupContent(75, "\r\n\t\t\t\t\t\t\t\tTo do\'s\r\n\t\t\t\t\t\t\t\t");
            __builder.OpenElement(76, "span");
            __builder.AddAttribute(77, "class", "mb-2");
            __builder.AddAttribute(78, "style", "display: inline-block; padding: 2px 4px; border: 1px solid #007bff; background-color: #e7f1ff; border-radius: 4px; font-size: x-small; color: #007bff;");
            // The to-do card is labelled with today's date, whatever month is selected.
            __builder.AddContent(79, System.DateTime.Now.ToString("dd MMM yyyy"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(80, "\r\n\t\t\t\t\t\t\t");
            __builder.OpenElement(81, "div");
            __builder.AddAttribute(82, "class", "mb-5");
            __builder.OpenElement(83, "i");
            // The refresh icon reloads the to-dos from the service.
            __builder.AddAttribute(84, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, RefreshTodos));
            __builder.AddAttribute(85, "class", "ri-restart-line fs-18");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(86, "\r\n\t\t\t\t\t\t");
            __builder.OpenElement(87, "div");
            __builder.AddAttribute(88, "class", "card-body");
            __builder.OpenComponent<InputTextArea>(89);
            __builder.AddAttribute(90, "onblur", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.FocusEventArgs>(this, () => HandleOnBlur(toDosModelResponses)));
            __builder.AddAttribute(91, "placeholder", "To-Do\'s");
            __builder.AddAttribute(92, "class", "form-control h100 resize-none");
            __builder.AddAttribute(93, "style", "min-height:225px;");
            __builder.AddAttribute(94, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(toDosModelResponses.Name));
            // The ValueChanged callback assigns the new text to Name; ValueExpression gives the
            // input the bound property.
            __builder.AddAttribute(95, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<System.String>(this, __value => toDosModelResponses.Name = __value, toDosModelResponses.Name))));
            __builder.AddAttribute(96, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => toDosModelResponses.Name));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(97, "\r\n\t\t\t\t");
            __builder.OpenElement(98, "div");
            __builder.AddAttribute(99, "class", "col-sm-6");
            __builder.OpenElement(100, "div");
            __builder.AddAttribute(101, "class", "card custom-card");
            __builder.OpenElement(102, "div");
            __builder.AddAttribute(103, "class", "card-header justify-content-between");
            __builder.OpenElement(104, "div");
            __builder.AddAttribute(105, "class", "card-title");
            __builder.AddMarkupContent(106, "\r\n\t\t\t\t\t\t\t\tLast 6 Months Productivity\r\n");
            // The label covers six calendar months including the selected one. For an August
            // selection, five months back gives March, so it reads "March to August".
            DateTime d = currentMonth.AddMonths(-5);
            __builder.OpenElement(107, "span");
            __builder.AddAttribute(108, "class", "mb-2");
            __builder.AddAttribute(109, "style", "display: inline-block; padding: 2px 4px; border: 1px solid #007bff; background-color: #e7f1ff; border-radius: 4px; font-size: x-small; color: #007bff;");
            __builder.AddContent(110, d.ToString("MMMM"));
            __builder.AddContent(111, " to ");
            __builder.AddContent(112, currentMonth.ToString("MMMM"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(113, "\r\n\t\t\t\t\t\t");
            __builder.OpenElement(114, "div");
            __builder.AddAttribute(115, "class", "card-body");
            // The gauge and the text under it both show sixMonthProductivity, the text rounded to
            // two decimals.
            __builder.OpenComponent<Gaugeseries>(116);
            __builder.AddAttribute(117, "Productivity", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Double>(sixMonthProductivity));
            __builder.CloseComponent();
            __builder.AddMarkupContent(118, "\r\n\t\t\t\t\t\t\t");
            __builder.OpenElement(119, "div");
            __builder.AddAttribute(120, "class", "text-center fs-13 text-bold mt-2");
            __builder.AddContent(121, "Project Productivity: ");
            __builder.AddContent(122, sixMonthProductivity.ToString("F2"));
            __builder.AddContent(123, "%");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(124, "\r\n\t\t\t");
            __builder.OpenComponent<MyShowCaseProject>(125);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(126, "\r\n");
            // The popup is shown while ShowDeleteConfirmationModal is true. Confirming runs
            // YesButtonClick, and closing toggles the flag through OnCloseClick.
            __builder.OpenComponent<DeleteConfirmationPopup>(127);
            __builder.AddAttribute(128, "ShowConfirmation", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(ShowDeleteConfirmationModal));
            __builder.AddAttribute(129, "OnConfirmationDelete", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, YesButtonClick)));
            __builder.AddAttribute(130, "OnConfirmationClosed", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, OnCloseClick)));
            __builder.CloseComponent();
            __builder.AddMarkupContent(131, "\r\n");
            // employeeStatusVM is passed down under the name "employeeStatusVM", so the modal and
            // its children share the same view model this page resets in OpenAddModal.
            __builder.OpenComponent<CascadingValue<EmployeeStatusVM>>(132);
            __builder.AddAttribute(133, "Value", employeeStatusVM);
            __builder.AddAttribute(134, "Name", "employeeStatusVM");
            __builder.AddAttribute(135, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MyStatusUpSertModal>(136);
                __builder2.AddAttribute(137, "body", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    // loadData starts as true, so this spinner markup shows until the first
                    // OpenAddModal call finishes.
                    if (loadData)
                    {
                        __builder3.AddMarkupContent(138, "<div class=\"modal-dialog modal-dialog-centered text-center\" role=\"document\"><div class=\"modal-content tx-size-sm\"><div class=\"modal-body-overlay d-block\"><div class=\"loader sidemodal-loader\" role=\"status\"></div></div></div></div>");
                    }
                    else
                    {
                        __builder3.OpenComponent<Modalbody>(139);
                        __builder3.AddAttribute(140, "ModalId", "AddStatusModal");
                        __builder3.AddAttribute(141, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(Title));
                        // After a status is saved, the modal calls GetStatusReport, which reloads
                        // the month's attendance and status list.
                        __builder3.AddAttribute(142, "OnStatusUpdated", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, GetStatusReport)));
                        __builder3.CloseComponent();
                    }
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
         
        /// <summary>
        /// Used to new added status in attendance calendar
        /// </summary>
        public async Task GetBioMatricAttendanceLogs()
        {
            // Requests one calendar year of logs for the user's employee number in the current
            // department. The selected month is passed as a separate argument.
            PaginationModel model = new();
            // UserDetailsResponse.UserProfile is filled by GetUserProfileData. Until then it holds
            // whatever the default UserDetails contains.
            model.EmployeeId = UserDetailsResponse.UserProfile.EmployeeNumber;
            model.Year = currentMonth.Year;
            model.DepartmentId = DepartmentId;
            var response = await employeeStatusService.GetBioMatricAttendanceLogs(model, currentMonth);
            // A null result keeps the logs already loaded instead of clearing them.
            if (response.Model != null)
            {
                employeeStatusVM.bioMatricAttendanceLogsResponses = response.Model;
            }
        }
        #region Updating status
        /// <summary>
        /// DateTime.MinValue counts as "no date picked" and leaves currentMonth unchanged. Any
        /// other value switches the month and reloads all month data.
        /// </summary>
        private async Task HandleFromChange(DateTime newDate)
        {
            if (newDate != DateTime.MinValue)
            {
                currentMonth = newDate;
                await InitializeUserDetailsAsync();
                // Re-renders after the reload, so the calendar, chart and gauge show the new month
                // together.
                StateHasChanged();
            }
            else
            {
                ToastService.ShowToast("Please select a date", ToastType.Warning);
            }
        }
        #endregion

        #region 3T Views
        /// <summary>
        /// Used to get status report for employee within range of a month
        /// </summary>
        private async Task GetStatusReport()
        {
            try
            {
                var today = currentMonth;
                // Derives the month's range from currentMonth. For a 30-day month the first day is
                // the 1st, one month later minus one day gives the 30th, and both are formatted as
                // yyyy-MM-dd.
                DateTime firstDateOfMonth = new DateTime(today.Year, today.Month, 1);
                DateTime lastDateOfMonth = firstDateOfMonth.AddMonths(1).AddDays(-1);
                string startDate = firstDateOfMonth.ToString("yyyy-MM-dd");
                string endDate = lastDateOfMonth.ToString("yyyy-MM-dd");
                // Only the first page of 10 statuses in the range is requested.
                var requestModel = new RequestStatusForDays()
                {
                    FromDate = startDate,
                    PageNumber = 1,
                    PageSize = 10,
                    UserProfileID = UserId,
                    ToDate = endDate,
                };
                // Attendance is fetched by month alone, while the status list uses the date range
                // and user id built above.
                var dashboarddetails = await employeeStatusService.GetEmployeeAttendance(currentMonth);
                var response = await employeeStatusService.GetEmployeeStatusList(requestModel);

                if (dashboarddetails.Model != null)
                {
                    // The service's details replace the dashboard data. EmployeeId is then set to
                    // the signed-in user's id, which GroupAttendanceByName copies into every day
                    // entry.
                    employeeDashBoard.employeeDetails = dashboarddetails.Model;
                    employeeDashBoard.employeeDetails.EmployeeId = UserId;
                }

                // A null result leaves the previous month's statuses in place.
                if (response.Model != null)
                {

                    employeeStatusVM.EmployeeStatuses = response.Model.results;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }

        }
        #endregion

        #region Api Call
        /// <summary>
        /// Starts true so the add-status modal shows its spinner until OpenAddModal clears the
        /// flag.
        /// </summary>
        bool loadData = true;

        /// <summary>
        /// Loads the signed-in user's profile into UserDetailsResponse, which supplies the employee
        /// number for biometric log requests.
        /// </summary>
        private async Task GetUserProfileData()
        {
            try
            {
                var userId = await Helper.GetUserIdAsync(authenticationStateProvider);
                // Without a user id the service is not called and the current profile stays as it
                // is.
                if (!string.IsNullOrEmpty(userId))
                {
                    var response = await userProfileService.GetUserProfileAsync();
                    // Only a returned profile replaces the stored one. A missing one leaves it
                    // unchanged.
                    if (response.Model?.UserProfile != null)
                    {
                        this.UserDetailsResponse.UserProfile = response.Model.UserProfile;
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
            finally
            {
                // Re-renders whether the load succeeded or failed.
                StateHasChanged();
            }
        }
        private async Task GetTodos()
        {
            try
            {
                var response = await toDosService.GetToDoListByEmployee();

                // When the response has no model, its message is shown as an error and the current
                // to-do text stays.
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
                ToastService.ShowToast("Failed to fetch todos: " + ex.Message, ToastType.Error);
            }
            finally
            {
                // Re-renders in every case, so the text area shows the loaded text or keeps the
                // old one after a failure.
                StateHasChanged();
            }
        }

		#endregion
        #endregion

    }
}
