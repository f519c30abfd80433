/*
 * Renders a manager dashboard page as a Blazor component whose markup is built by hand in
 * BuildRenderTree: a month picker, an experience colour legend, four summary cards and one card
 * per team lead listing that lead's members. On initialization it loads team membership, the
 * monthly project summary and team productivity from the manager dashboard service, using the
 * department and manager currently selected on the injected AdminService, and then subscribes to
 * that service's change event. Picking a month reloads the project summary and the productivity
 * data, while a change raised by AdminService reloads all three after an authorization check.
 * Productivity rows are joined to teams by team lead id, and members are ordered by total months
 * of experience. IsLoading is set by each loader and cleared by the productivity loader, and it
 * switches the body between a spinner and the cards.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.IdentityModel.Tokens;
using Microsoft.JSInterop;
using RenbeNor.Components.DatePicker;
using RenbeNor.Components.UserImage;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.Admin;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Domain.Models.Setting;
using RenbeNor.Domain.Common;
using RenbeNor.Application.Interfaces.IServices.IManagerDashboard;
using RenbeNor.Domain.Common;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Infrastructure.Services.Department;
using RenbeNor.Infrastructure.Services.ToastService;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using System;
using RenbeNor.Domain.Common;
using System.Collections.Generic;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Application.Interfaces.IServices.IDashboard;
using RenbeNor.Domain.Models.Toastr;
namespace RenbeNor.Pages.Dashboard.Manager
{
    /// <summary>
    /// Reaching the page requires the IsAdmin policy, but refreshes triggered by AdminService
    /// changes check a different policy, IsAdminPMHOD, inside HandleOnChange.
    /// </summary>
    [Authorize(Policy = "IsAdmin")]
    public class ManagerDashboard : ComponentBase, IDisposable
    {
        /// <summary>
        /// Holds the outcome of the most recent policy check in HandleOnChange and is written and
        /// read only there.
        /// </summary>
        private AuthorizationResult _AuthorizationResult;
        [Inject]
         private ToastService ToastService { get; set; }
        [Inject]
        protected IManagerDashboardService managerDashboardService { get; set; }
        [Inject]
        public IDepartmentService departmentService { get; set; }
        [Inject]
        public IEmployeeService employeeService { get; set; }
        [Inject]
        public SyncService syncService { get; set; }
        [Inject]
        public IJSRuntime jSRuntime { get; set; }
        private List<TeamMemberResponse> teamMemberResponses { get; set; } = new();
        private ManagerDashboardModel managerDashboards { get; set; } = new();
        private List<GetTeamsProductivityResponse> getTeamsProductivityResponse { get; set; } = new();
        private List<GetTeamAndProductivityResponse> getTeamAndProductivityResponses { get; set; } = new();
        private GetTeamsProductivityResponse TeamsProductivityResponse { get; set; } = new();
        private List<SelectModel> managerList { get; set; } = new();
        /// <summary>
        /// Shared selection state. SelectedDepartMent and SelectedManager feed every service call
        /// in this component, and its OnChange event triggers a full reload.
        /// </summary>
        [Inject]
        private AdminService adminService { get; set; }

        [CascadingParameter(Name = "ManagerId")]
        public string managerId { get; set; }

        /// <summary>
        /// currentMonth is passed to the month picker and used as both ends of the project summary
        /// range. selectedDate supplies the month and year for the productivity query, and
        /// HandleFromChange sets both to the same picked value.
        /// </summary>
        public DateTime currentMonth { get; set; } = DateTime.Today;
        public string selectedMonth = DateTime.Today.ToString("yyyy-MM");
        public DateTime selectedDate { get; set; } = DateTime.Now;
        /// <summary>
        /// While true, BuildRenderTree draws the loader in place of the cards. Every loader sets
        /// it, but only GetTeamsProductivitySummaryByManager clears it, so that method has to run
        /// last in any load sequence.
        /// </summary>
        private bool IsLoading { get; set; } = false;

     
        [Inject] private IAuthorizationService AuthorizationService { get; set; }
        [Inject] private IConfiguration Configuration { get; set; }
        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        /// <summary>
        /// Loads in the order team summary, project summary, productivity, so the step that clears
        /// IsLoading comes last. The AdminService handler is attached only after this first data is
        /// in place.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            
            await GetTeamsSummaryByManager();
            await GetProjectsSummaryByManager();
            await GetTeamsProductivitySummaryByManager();
            await ChangeEventAsync();
        }
        
        /// <summary>
        /// Runs after every render, not only the first, because firstRender is not checked. Both
        /// script functions must exist in the page's JavaScript, or InvokeVoidAsync throws a
        /// JSException.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            
                await jSRuntime.InvokeVoidAsync("loadContent");
            await jSRuntime.InvokeVoidAsync("refreshLayout");
           

        }
        private async Task GetTeamsSummaryByManager()
        {
            IsLoading = true;
            // Renders at once so the loader is visible while the service call is awaited.
            StateHasChanged();
            var department = adminService.SelectedDepartMent;
            // When no department is selected, the literal "1" is sent as the department id; the
            // same fallback is repeated in each loader.
            string storedDepartmentId = department ?? "1";
            string storedManagerId = adminService.SelectedManager;
            var response = await managerDashboardService.GetTeamsSummaryByManager(storedManagerId, storedDepartmentId);
            // On a null Model the previous team list is kept unchanged.
            if (response.Model != null)
            {
                teamMemberResponses = response.Model;
            }
        }
        /// <summary>
        /// Writes a number as an "hh:mm" style string by splitting its two-decimal invariant text
        /// at the point. The whole part is zero padded to two digits, and the two fraction digits
        /// go after the colon, so 3.07 gives "03:07" and 14.25 gives "14:25".
        /// </summary>
        public string FormatTime(double time)
        {
            try
            {
                // Invariant culture guarantees a '.' separator, so the split yields the whole and
                // fraction parts regardless of the user's culture.
                var parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
                var hoursPart = parts[0];
                var hours = int.Parse(hoursPart); 
                                               
                                                 

                string hh = hours < 10 ? "0" + hours : hours.ToString();

                // With "0.00" formatting the fraction is already two digits; the padding and cut
                // keep the minutes exactly two characters in any case.
                var minutes = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";

                var formattedTime = hh + ":" + minutes;

                return formattedTime;
            }
            catch (OverflowException ex)
            {
                
                // int.Parse throws OverflowException when the whole part exceeds int.MaxValue.
                // This text is then returned in place of a time and ends up on the summary card.
                return "Time value is too large.";
            }
            catch (Exception ex)
            {                
                throw;
            }
        }
        /// <summary>
        /// Loads the totals shown on the four summary cards.
        /// </summary>
        private async Task GetProjectsSummaryByManager()
        {
            IsLoading = true;
            // Resetting before the call means a null Model leaves a fresh model rather than the
            // previous month's figures.
            managerDashboards = new();
            var department = adminService.SelectedDepartMent;
            string storedDepartmentId = department ?? "1";
            // currentMonth is passed as both the start and the end of the range, so the summary
            // covers a single picked month.
            var response = await managerDashboardService.GetProjectsSummaryByManager(currentMonth, currentMonth, adminService.SelectedManager, storedDepartmentId);
            if (response.Model != null)
            {
                managerDashboards = new ();
                managerDashboards = response.Model;
            }
            
        StateHasChanged();
        }

        /// <summary>
        /// Builds the team card data by fetching team membership again alongside the productivity
        /// figures for selectedDate's month and year, then joining the two on teamLeadId.
        /// </summary>
        private async Task GetTeamsProductivitySummaryByManager()
        {
            try
            {
                
                IsLoading = true;
                getTeamAndProductivityResponses = new();
                // Only Month and Year are set on the pagination model; its other members keep
                // their defaults.
                var paginationModel = new PaginationModel
                {
                    Month = selectedDate.Month,
                    Year = selectedDate.Year
                };
                var department = adminService.SelectedDepartMent;
                string storedDepartmentId = department ?? "1";
                var storedManagerId = adminService.SelectedManager;
                var response = await managerDashboardService.GetTeamsSummaryByManager(storedManagerId, storedDepartmentId);
                var responsePerformance = await managerDashboardService.GetTeamsProductivitySummaryByManager(paginationModel, storedManagerId, storedDepartmentId);
                
                // When productivity comes back null, the list stays empty and no team cards are
                // drawn, even if teams exist.
                if (responsePerformance.Model != null)
                {
                    
                    getTeamAndProductivityResponses = new ();
                    // ToDictionary throws on a duplicate teamLeadId. The catch below then shows a
                    // toast and IsLoading is cleared there.
                    var productivityLookup = responsePerformance.Model?.Where(p => p.teamLeadId != null).ToDictionary(p => p.teamLeadId) ?? new Dictionary<string, GetTeamsProductivityResponse>();
                   

                    // Each team from the membership call yields exactly one entry, in the
                    // service's order. A null membership Model yields no entries.
                    response.Model?.ForEach(team =>
                    {
                        
                        // A team whose lead id is null or missing from the productivity data takes
                        // the else branch. It is shown with zero hours and zero percentage, which
                        // renders it with text-danger and a fully red bar.
                        if (team.teamLeadId != null && productivityLookup.TryGetValue(team.teamLeadId, out var matchingResponse))
                        {
                            var teamAndProductivityResponse = new GetTeamAndProductivityResponse
                            {
                                teamLeadId = team.teamLeadId,
                                teamLeadName = team.teamLeadName,
                                teamMembers = team.teamMembers,
                                teamLeadProfilePicture = team.teamLeadProfilePicture,
                                productivityHours = matchingResponse.productivityHours,
                                productivityPercentage = matchingResponse.productivityPercentage,
                                expectedProductivityHours = matchingResponse.expectedProductivityHours
                            };
                            getTeamAndProductivityResponses.Add(teamAndProductivityResponse);
                        }
                        else
                        {
                            var teamAndProductivityResponse = new GetTeamAndProductivityResponse
                            {
                                teamLeadId = team.teamLeadId,
                                teamLeadName = team.teamLeadName,
                                teamMembers = team.teamMembers,
                                teamLeadProfilePicture = team.teamLeadProfilePicture,
                                productivityHours = 0,
                                productivityPercentage = 0,
                                expectedProductivityHours = 0
                            };
                            getTeamAndProductivityResponses.Add(teamAndProductivityResponse);
                        }
                    });

                }
                
                // Cleared here for the whole load sequence, including the loaders that ran before
                // this one.
                IsLoading = false;

                StateHasChanged();
            }
            catch (Exception ex)
            {
                
                    // A failure in either service call or in the join ends here. The message is
                    // shown as a toast and the loader is removed; entries added before the failure
                    // stay in the list.
                    ToastService.ShowToast(ex.Message, ToastType.Error);
                    IsLoading = false;
                    StateHasChanged();
                
            }

            
        }
        /// <summary>
        /// shouldRender is not reassigned anywhere in this class, so ShouldRender returns true on
        /// every call.
        /// </summary>
        private bool shouldRender = true; 
        /// <summary>
        /// Called by MonthYearPicker through the OnDateChanged callback.
        /// </summary>
        private async Task HandleFromChange(DateTime newDate)
        {
            // Check if the date is valid
            if (newDate != DateTime.MinValue)
            {
                // Both date fields follow the picked value. Only the project summary and
                // productivity are reloaded, because the team summary call takes no month.
                selectedDate = newDate;
                currentMonth = newDate;
               
                    await GetProjectsSummaryByManager();
                    await GetTeamsProductivitySummaryByManager();
                    StateHasChanged();
                
            }
            else
            {
                // DateTime.MinValue is treated as the picker reporting that no date was chosen.
                ToastService.ShowToast("Please select date", ToastType.Warning);
            }

        }
        private async Task ChangeEventAsync()
        {
            // The handler is added once per component instance, during initialization, and removed
            // in Dispose.
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// OnChange takes a parameterless void handler, so this adapter is async void and the
        /// event's raiser does not wait for the reload to finish.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();

        /// <summary>
        /// Detaching the handler stops AdminService from calling into this component after it has
        /// been removed.
        /// </summary>
        public void Dispose()
        {
            adminService.OnChange -= OnAdminChange;
        }
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        private async Task HandleOnChange()
        {
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;

            // If the user fails this policy, an AdminService change leaves the dashboard as it is.
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded)
            {
                // InvokeAsync runs the reload on the renderer's synchronization context. OnChange
                // can be raised from outside that context, and StateHasChanged must run inside it.
                await InvokeAsync(async () =>
                {
                    await GetTeamsSummaryByManager();
                    await GetProjectsSummaryByManager();
                    await GetTeamsProductivitySummaryByManager();
                    // Called again so the page script can re-lay out the freshly rendered cards.
                    await jSRuntime.InvokeVoidAsync("refreshLayout");
                    StateHasChanged();
                });
            }
        }

        /// <summary>
        /// Added unconditionally at the top of the container, and added a second time in place of
        /// the content while IsLoading is true.
        /// </summary>
        private const string LoaderMarkup = "<div id=\"loader\" class=\"loader\"><div class=\"spinner\"></div></div>";

        /// <summary>
        /// Sequence numbers are fixed literals so that Blazor's diff can match frames between
        /// renders. Each branch and helper must keep its numbers stable when the markup is edited.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "Manager Dashboard")));
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "main-container container-fluid main-page");
            builder.AddMarkupContent(5, LoaderMarkup);

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "topCard_content");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "month_filter");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "d-flex gap-x-2 align-items-center selectbox w-auto");
            builder.AddMarkupContent(12, "<p class=\"fw-semibold mb-3\">Select Month</p>");
            builder.OpenComponent<MonthYearPicker>(13);
            builder.AddComponentParameter(14, "CurrentMonth", currentMonth);
            // Creating the callback with this as the receiver makes Blazor re-render this
            // component after HandleFromChange completes.
            builder.AddComponentParameter(15, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, HandleFromChange));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            // A static colour legend for experience bands, written as raw markup with no data
            // bound to it.
            builder.AddMarkupContent(16,
                "<div class=\"team_colorBox\"><ul>" +
                "<li><span class=\"tenYear_bgColor box\"></span>10+ years</li>" +
                "<li><span class=\"Eight_tenbgColor box\"></span>8-10 years</li>" +
                "<li><span class=\"six_eightbgColor box\"></span>6-8 years</li>" +
                "<li><span class=\"four_sixbgColor box\"></span>4-6 years</li>" +
                "<li><span class=\"Two_fourbgColor box\"></span>2-4 years</li>" +
                "<li><span class=\"traineerbgColor box\"></span>1-2 years</li>" +
                "<li><span class=\"OtherbgColor box\"></span>0-1</li>" +
                "</ul></div>");
            builder.CloseElement();

            if (IsLoading)
            {
                builder.AddMarkupContent(17, LoaderMarkup);
            }
            else
            {
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "col-box one-fourthBox");
                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "row");
                RenderSummaryCard(builder, "primary", "ri-team-line", "Total Employees", $"{managerDashboards.TotalEmployees}", null);
                // F2 rounds to two decimals, so 83.456 is shown as "83.46%".
                RenderSummaryCard(builder, "danger", "ti ti-wave-square", "Total Productive Percent", managerDashboards.ProductivityPercentage.ToString("F2") + "%", null);
                // The two hour cards link to report tabs; the first two cards pass null and
                // therefore have no link.
                RenderSummaryCard(builder, "blue", "ri-time-line", "Work in Hand", FormatTime(managerDashboards.WorkInHand) + " Hrs", "/admin/reports?activeTab=WorkProgression");
                RenderSummaryCard(builder, "orange", "ti ti-wave-square", "Pending Payment", FormatTime(managerDashboards.PendingPayment) + " Hrs", "/admin/reports?activeTab=PaymentPending");
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "row");
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "col-xl-12");
                // With no team entries, the column is rendered empty.
                if (getTeamAndProductivityResponses.Count > 0)
                {
                    // Teams whose lead name is exactly "Unassigned" are drawn after all the
                    // others, and each group keeps the service's order.
                    var assignedTeams = getTeamAndProductivityResponses.Where(s => s.teamLeadName != "Unassigned").ToList();
                    var unassignedTeams = getTeamAndProductivityResponses.Where(s => s.teamLeadName == "Unassigned").ToList();

                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "class", "employee_card_layout");
                    // Every card is emitted at left 0, top 0 inside this fixed-size, relatively
                    // positioned box; their final positions are not set in this component.
                    builder.AddAttribute(28, "style", "position: relative; height: 726.109px; width: 1575px;");
                    foreach (var team in assignedTeams)
                    {
                        RenderTeamCard(builder, team);
                    }
                    foreach (var team in unassignedTeams)
                    {
                        RenderTeamCard(builder, team);
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Sequence numbers restart at 0 here. They only need to be stable for each source
        /// position, and every call emits them in the same order.
        /// </summary>
        private void RenderSummaryCard(RenderTreeBuilder builder, string color, string icon, string title, string value, string link)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-lg-6 col-md-6 col-sm-12 col-xl-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card overflow-hidden hrm-main-card " + color);
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-body");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-flex");
            builder.AddMarkupContent(8, "<div class=\"me-3\"><span class=\"avatar bg-" + color + "\"><i class=\"" + icon + " fs-18\"></i></span></div>");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "flex-fill");
            // When a link is given, the title and value are wrapped in an anchor. The matching
            // null check further down closes it, so the two checks must stay in step.
            if (link != null)
            {
                builder.OpenElement(11, "a");
                builder.AddAttribute(12, "href", link);
            }
            // The title is inserted as raw markup, while the value is added as text content and is
            // HTML-encoded by the renderer.
            builder.AddMarkupContent(13, "<h6 class=\"mb-1 text-muted number-font fs-13\">" + title + "</h6>");
            builder.OpenElement(14, "h3");
            builder.AddAttribute(15, "class", "mb-0 number-font");
            builder.AddContent(16, value);
            builder.CloseElement();
            if (link != null)
            {
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Draws one team card: a header with the lead and percentage, hours, a two-colour bar, and
        /// the members ordered by experience. The links are only emitted when hasTeamLead is true.
        /// </summary>
        private void RenderTeamCard(RenderTreeBuilder builder, GetTeamAndProductivityResponse team)
        {
            // Links to the scrum and team-edit pages need a real lead id, so the placeholder
            // "Unassigned" team and teams without an id get none.
            bool hasTeamLead = team.teamLeadId != null && team.teamLeadName != "Unassigned";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card employee_team_content");
            builder.AddAttribute(2, "style", "position: absolute; left: 0px; top: 0px;");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-header flex-column");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "d-flex justify-content-between w-100");
            builder.OpenElement(7, "a");
            builder.AddAttribute(8, "class", "card-title number-font fs-15");
            if (hasTeamLead)
            {
                builder.AddAttribute(9, "href", "/manager/scrum/" + team.teamLeadId);
            }
            builder.AddContent(10, team.teamLeadName);
            builder.CloseElement();
            builder.OpenElement(11, "p");
            // A percentage of exactly 0 adds text-danger to the classes.
            builder.AddAttribute(12, "class", "mb-0 text-success number-font " + (team.productivityPercentage == 0 ? "text-danger" : "text-success"));
            builder.AddContent(13, team.productivityPercentage.ToString("0.00") + "%");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "d-flex justify-content-between w-100");
            builder.OpenElement(16, "p");
            builder.AddAttribute(17, "class", "mb-0 fs-12");
            // The int casts truncate the values, so 37.9 of 40.0 hours is shown as "37/40".
            builder.AddContent(18, "Productive Hours: " + (int)team.productivityHours + "/" + (int)team.expectedProductivityHours);
            builder.CloseElement();
            if (hasTeamLead)
            {
                builder.OpenElement(19, "a");
                builder.AddAttribute(20, "class", "mb-0 fs-11 number-font link_text");
                builder.AddAttribute(21, "href", "/manager/scrum/" + team.teamLeadId);
                builder.AddContent(22, "Scrum");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "custm_progress");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "progress progress-xs");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "progress-bar bg-success");
            // The green and red widths add up to 100, so 62.5 gives a 62.5% green bar and a 37.5%
            // red bar.
            builder.AddAttribute(29, "style", "width: " + team.productivityPercentage.ToString() + "%;");
            builder.CloseElement();
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "progress-bar bg-danger");
            builder.AddAttribute(32, "style", "width: " + (100 - team.productivityPercentage).ToString() + "%;");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "card-body");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "edit_teamLink");
            if (hasTeamLead)
            {
                builder.OpenElement(37, "a");
                builder.AddAttribute(38, "class", "mb-0 number-font link_text");
                builder.AddAttribute(39, "href", "/Setting/AssignTeams/" + team.teamLeadId);
                builder.AddMarkupContent(40, "<i class=\"ri-edit-line\"></i> Edit Team");
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(41, "ul");
            builder.AddAttribute(42, "class", "list-unstyled employee_team mb-0");
            if (team.teamMembers != null && team.teamMembers.Count > 0)
            {
                // Members are sorted by total months of experience, highest first. The experience
                // text is parsed as a double and truncated, so "24.7" counts as 24 months before
                // joining. An unparsable experience counts as 0, and an unparsable date
                // contributes no months since joining.
                var orderedMembers = team.teamMembers
                    .OrderByDescending(member => CalculateExperience(
                        (int)(double.TryParse(member.teamMemberExperienceOnJoining, out var experience) ? experience : 0),
                        DateTime.TryParse(member.teamMemberJoiningDate, out var joiningDate) ? joiningDate : DateTime.MinValue))
                    .ToList();

                // The numbering starts at 1 and follows the sorted order, not the service order.
                int index = 1;
                foreach (var member in orderedMembers)
                {
                    // The style string is applied both to the user image and to the name link, so
                    // both share one colour.
                    string colorStyle = "color:" + SD.CalculateExperienceAndAssignColor(member.teamMemberExperienceOnJoining, member.teamMemberJoiningDate);

                    builder.OpenElement(43, "li");
                    builder.OpenElement(44, "div");
                    builder.AddAttribute(45, "class", "d-flex align-items-center flex-wrap");
                    builder.OpenElement(46, "div");
                    builder.AddAttribute(47, "class", "me-2");
                    builder.OpenComponent<UserImage>(48);
                    // The configured FilesBaseUrl is prefixed directly to the stored picture path.
                    builder.AddComponentParameter(49, "ImageUrl", Configuration["FilesBaseUrl"] + member.teamMemberProfilePicture);
                    builder.AddComponentParameter(50, "Style", colorStyle);
                    // The first character of the member name is used as the fallback when the
                    // image is absent.
                    builder.AddComponentParameter(51, "FallbackText", member.teamMemberName.Substring(0, 1));
                    builder.AddComponentParameter(52, "UserId", member.teamMemberId.ToString());
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.OpenElement(53, "div");
                    builder.AddAttribute(54, "class", "flex-fill");
                    builder.OpenElement(55, "p");
                    builder.AddAttribute(56, "class", "fw-semibold mb-0 fs-13 TeamLead_color");
                    builder.OpenElement(57, "a");
                    builder.AddAttribute(58, "href", "Profile/UserProfileDetails/" + member.teamMemberId);
                    builder.AddAttribute(59, "style", colorStyle);
                    builder.AddContent(60, index + ". " + member.teamMemberName);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    index++;
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Returns whole months since the joining date plus the months before joining. For example,
        /// joining on day 20 of a month exactly three months back, with today on day 10, gives 3
        /// minus 1 = 2 months.
        /// </summary>
        private int CalculateExperience(int? experienceInBeforeJoiningMonth, DateTime? joiningDate)
        {
            var today = DateTime.Today;

            // Calculate months since joining date
            int monthsSinceJoining = 0;
            if (joiningDate.HasValue && joiningDate.Value != DateTime.MinValue)
            {
                var joining = joiningDate.Value;
                // Counts calendar months across years: a start in month 11 and today in month 2 of
                // the next year gives 12 + (2 - 11) = 3.
                monthsSinceJoining = ((today.Year - joining.Year) * 12) + (today.Month - joining.Month);

                // If the day of today is earlier than the day of joining, subtract 1 month
                if (joining.Day > today.Day)
                    monthsSinceJoining--;

                // Ensure we don't have negative experience
                monthsSinceJoining = Math.Max(0, monthsSinceJoining);
            }

            // Add experience before joining if provided
            int totalExperienceInMonths = monthsSinceJoining;

            if (experienceInBeforeJoiningMonth.HasValue)
            {
                // A negative prior experience is treated as 0, just as a future joining date is
                // clamped to 0 above.
                totalExperienceInMonths += Math.Max(0, experienceInBeforeJoiningMonth.Value);
            }

            return totalExperienceInMonths;
        }
    }
}
