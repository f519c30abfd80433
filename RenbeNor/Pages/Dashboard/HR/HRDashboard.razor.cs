/*
 * Renders an HR dashboard of teams grouped by team lead, with each team's employees sorted by
 * total experience and colored by experience band. On initialization it loads the teams for the
 * department and manager held in the injected AdminService, then subscribes to that service's
 * OnChange event so that later filter changes reload the list; Dispose removes the subscription.
 * Each reload first re-checks the "IsHR" policy. BuildRenderTree writes the markup by hand: a
 * title and legend, then a loader, an empty-state component or one card per team, and every render
 * is followed by the "loadContent" and "refreshLayout" JavaScript calls.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Linq;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IRepositories;
using RenbeNor.Application.Interfaces.IServices.IHRDashboard;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Service.UserProfileService;
using RenbeNor.Components.DepartmentDropDown;
using RenbeNor.Components.NoRecordModal;
using RenbeNor.Components.UserImage;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.ViewModels.HR;
using RenbeNor.Domain.ViewModels.UserProfile;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Dashboard.HR
{
    /// <summary>
    /// Access requires the "IsHR" policy, and HandleOnChange evaluates the same policy again before
    /// every reload.
    /// </summary>
    [Authorize(Policy = "IsHR")]
    public class HRDashboard : ComponentBase, IDisposable
    {
        #region Parameters
        /// <summary>
        /// While true, BuildRenderTree emits only the title, legend and loader, then returns.
        /// </summary>
        public bool IsLoading { get; set; } = false;
        private AuthorizationResult? _AuthorizationResult;
        [Inject] private IHRDashboardService? _hrDashboardService { get; set; }

        [Inject] private ToastService ToastService { get; set; }
        [Inject] protected IUserProfileService userProfileService { get; set; }
 
        [Inject] private IJSRuntime? jSRuntime { get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }
        private string? SelectedDepartment { get; set; }
        private string? SelectedManager { get; set; }
        public bool isDashboardJS_Render { get; set; } = false;

        [Inject] private IConfiguration Configuration { get; set; }
        /// <summary>
        /// Read from configuration on each access and joined to employee.ProfileImage by plain
        /// concatenation, with no separator added between them.
        /// </summary>
        private string ProfileImageBaseUrl => Configuration["FilesBaseUrl"];
        private const string LoaderMarkup = "<div id=\"loader\" class=\"loader\"><div class=\"spinner\"></div></div>";
        /// <summary>
        /// Static legend emitted on every render, including while loading and when there are no
        /// records.
        /// </summary>
        private const string ExperienceLegendMarkup =
            "<div class=\"row\"><div class=\"col-lg-12 col-md-12 col-sm-12 col-xl-12\"><div class=\"team_colorBox mb-3 card_margin\"><ul>" +
            "<li><span class=\"tenYear_bgColor box\"></span>10+ years</li>" +
            "<li><span class=\"Eight_tenbgColor box\"></span>8-10 years</li>" +
            "<li><span class=\"six_eightbgColor box\"></span>6-8 years</li>" +
            "<li><span class=\"four_sixbgColor box\"></span>4-6 years</li>" +
            "<li><span class=\"Two_fourbgColor box\"></span>2-4 years</li>" +
            "<li><span class=\"traineerbgColor box\"></span>1-2 years</li>" +
            "<li><span class=\"OtherbgColor box\"></span>0-1</li>" +
            "</ul></div></div></div>";
        #endregion Parameters

        #region OnInitializedAsync
        /// <summary>
        /// Loads the first team list before subscribing to AdminService changes, so only filter
        /// changes made after that load trigger HandleOnChange.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            IsLoading = true;
            await GetAllTeamLeadListByDepartment();
            await ChangeEventAsync();

            IsLoading = false;
        }
        #endregion OnInitializedAsync

        #region OnAfterRenderAsync
        /// <summary>
        /// Resets IsLoading after every render without requesting another one, and runs both
        /// scripts after every render, including those triggered by StateHasChanged during reloads.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {


            if (firstRender)
            {
                isDashboardJS_Render = true;

            }
            IsLoading = false;

            await jSRuntime.InvokeVoidAsync("loadContent");
            await jSRuntime.InvokeVoidAsync("refreshLayout");

        }
        #endregion OnAfterRenderAsync


        #region GetAllTeamLeadListByDepartment
        [Inject] AdminService adminService { get; set; }
        [Inject] IAuthorizationService AuthorizationService { get; set; }
        [CascadingParameter(Name = "ManagerId")]
        public string? managerId { get; set; }
        
        /// <summary>
        /// Contains no await, so the subscription completes synchronously and Dispose must run for
        /// it to be removed.
        /// </summary>
        async Task ChangeEventAsync()
        {
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// Bridges the void-returning event to the async reload; the code raising the event does
        /// not wait for the reload to finish.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();

        /// <summary>
        /// Unsubscribing stops the service's event from calling into this component after it has
        /// been disposed.
        /// </summary>
        public void Dispose()
        {
            adminService.OnChange -= OnAdminChange;
        }

        /// <summary>
        /// The field is initialised to true and not reassigned in this class, so renders are never
        /// suppressed.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        /// <summary>
        /// Order of events on success: IsLoading becomes true, the fetch's own StateHasChanged
        /// renders the loader, IsLoading is cleared, and a second StateHasChanged renders the
        /// cards. On an authorization failure only the flag is reset, and no render is requested.
        /// </summary>
        private async Task HandleOnChange()
        {
            IsLoading = true;

            var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsHR");
            if (_AuthorizationResult.Succeeded)
            {

                await GetAllTeamLeadListByDepartment();
                IsLoading = false;

                // Marshals the script call and the re-render onto the renderer's context, because
                // the change event can be raised outside it.
                await InvokeAsync(async () =>
                {
                    await jSRuntime.InvokeVoidAsync("refreshLayout");
                    StateHasChanged();
                });
            }
            IsLoading = false;
        
        }

        public HrDashboardVM hrDashboardVM { get; set; } = new HrDashboardVM();

        /// <summary>
        /// Get ALL team list by department and manager
        /// </summary>
        /// <returns></returns>
         private async Task GetAllTeamLeadListByDepartment()
        {
            // Any exception is swallowed, so hrDashboardVM keeps the model from the previous
            // successful load.
            try
            {
                var response = await _hrDashboardService.GetALLTeamListByDepartment(adminService.SelectedDepartMent, adminService.SelectedManager);
                // A null response or null Model, or a list in which every TeamLeadId is null,
                // leaves the model null, which makes BuildRenderTree show the "Oops! Nothing
                // here." component instead of cards.
                if (response == null || response.Model == null)
                    hrDashboardVM.hrDashboardModel = null;
                else if (response.Model.Any(i => i.TeamLeadId != null))
                    hrDashboardVM.hrDashboardModel = response.Model;
                else
                    hrDashboardVM.hrDashboardModel = null;
            }
            catch (Exception)
            {
            }
            finally
            {

                // Runs even when the fetch throws, so the page always re-renders with whatever
                // model it holds.
                await InvokeAsync(StateHasChanged);
            }

           
        }
        #endregion GetAllTeamLeadListByDepartment

        private bool shouldRender = true;

        #region BuildRenderTree
        /// <summary>
        /// Sequence numbers are fixed per source position, not per item, so the loop reuses the
        /// same numbers on each pass; the empty-state branch uses 52 to 55 so that none of them
        /// clash with the card markup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Hr Dashboard")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");
            builder.AddMarkupContent(4, ExperienceLegendMarkup);

            if (IsLoading)
            {
                builder.AddMarkupContent(5, LoaderMarkup);
                return;
            }

            if (hrDashboardVM.hrDashboardModel == null)
            {
                builder.OpenComponent<NoRecordComponent>(52);
                builder.AddComponentParameter(53, "HasRecords", false);
                builder.AddComponentParameter(54, "MainMessage", "Oops! Nothing here.");
                builder.AddComponentParameter(55, "SubMessage", "Try searching for something else!");
                builder.CloseComponent();
                return;
            }

            builder.AddMarkupContent(6, LoaderMarkup + "\r\n        ");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-xl-12");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "employee_card_layout");
            // The relative container with a fixed height holds cards that are absolutely
            // positioned at the origin.
            builder.AddAttribute(13, "style", "position: relative; height: 648.109px;");

            foreach (var team in hrDashboardVM.hrDashboardModel)
            {
                BuildTeamCard(builder, team);
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Writes one card per team: a header linking to the lead's profile in a new tab, then a
        /// numbered list of employees.
        /// </summary>
        private void BuildTeamCard(RenderTreeBuilder builder, HrDashboardResponseModel team)
        {
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "card employee_team_content");
            builder.AddAttribute(16, "style", "position: absolute; left: 0px; top: 0px;");

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "card-header flex-column");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "d-flex justify-content-between w-100");
            builder.OpenElement(21, "a");
            builder.AddAttribute(22, "href", "Profile/UserProfileDetails/" + team.TeamLeadId);
            builder.AddAttribute(23, "target", "_blank");
            builder.AddAttribute(24, "class", "card-title number-font fs-15");
            builder.AddContent(25, team.TeamLeadName);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(26, "\r\n                                ");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "card-body");
            builder.OpenElement(29, "ul");
            builder.AddAttribute(30, "class", "list-unstyled employee_team mb-0");

            // Sorted by total months of experience, highest first, so the list number shown is a
            // 1-based rank within the team.
            var employees = team.Employees.OrderByDescending(GetTotalExperience).ToList();
            int number = 1;
            foreach (var employee in employees)
            {
                // The same color string is used for the avatar and the name link, so both always
                // match the employee's experience band.
                string colorStyle = "color:" + SD.CalculateExperienceAndAssignColor(employee.ExperienceOnJoining, employee.JoiningDate);

                builder.OpenElement(31, "li");
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "d-flex align-items-center flex-wrap");

                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "me-2");
                builder.OpenComponent<UserImage>(36);
                builder.AddComponentParameter(37, "ImageUrl", ProfileImageBaseUrl + employee.ProfileImage);
                // Initials are used when the avatar needs text in place of the image.
                builder.AddComponentParameter(38, "FallbackText", GetInitials(employee.EmployeeName));
                builder.AddComponentParameter(39, "UserId", employee.EmployeeId);
                builder.AddComponentParameter(40, "Style", colorStyle);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(41, "\r\n                                                        ");
                builder.OpenElement(42, "div");
                builder.AddAttribute(43, "class", "flex-fill");
                builder.OpenElement(44, "p");
                builder.AddAttribute(45, "class", "fw-semibold mb-0 fs-13 TeamLead_color");
                builder.OpenElement(46, "a");
                builder.AddAttribute(47, "href", "Profile/UserProfileDetails/" + employee.EmployeeId);
                builder.AddAttribute(48, "style", colorStyle);
                builder.AddContent(49, number);
                builder.AddContent(50, ". ");
                builder.AddContent(51, employee.EmployeeName);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
                number++;
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// A value that fails to parse falls back to zero or to DateTime.MinValue, and
        /// CalculateExperience ignores MinValue. The prior experience is truncated to whole months,
        /// so "18.7" counts as 18. Both parses use the current culture.
        /// </summary>
        private int GetTotalExperience(Domain.ViewModels.HR.Employee employee)
        {
            double experienceOnJoining = double.TryParse(employee.ExperienceOnJoining, out var parsedExperience) ? parsedExperience : 0d;
            DateTime joiningDate = DateTime.TryParse(employee.JoiningDate, out var parsedDate) ? parsedDate : DateTime.MinValue;
            return CalculateExperience((int)experienceOnJoining, joiningDate);
        }

        /// <summary>
        /// Expects a name with at least one non-space character. Examples: " jane doe " gives "JD",
        /// "Alice" gives "AL", "A" gives "A", and "Jane  Doe" (two spaces) gives "JA", because the
        /// empty middle part is skipped in favour of the second letter of the first word.
        /// </summary>
        private static string GetInitials(string employeeName)
        {
            string[] nameParts = employeeName.Trim().Split(" ");
            string firstInitial = nameParts[0].Substring(0, 1).ToUpper();
            string secondInitial = string.Empty;
            if (nameParts.Length > 1 && nameParts[1].Length > 0)
            {
                secondInitial = nameParts[1].Substring(0, 1).ToUpper();
            }
            else if (nameParts[0].Length > 1)
            {
                secondInitial = nameParts[0].Substring(1, 1).ToUpper();
            }
            return firstInitial + secondInitial;
        }
        #endregion BuildRenderTree

        /// <summary>
        /// Returns total months: months since joining plus the prior months. Example: someone who
        /// joined on the 20th, viewed on the 10th fourteen calendar months later, has 14 months
        /// minus 1 for the unfinished month, so 13; with 24 prior months the total is 37.
        /// </summary>
        private int CalculateExperience(int? experienceInBeforeJoiningMonth, DateTime? joiningDate)
        {
            DateTime today = DateTime.Today;
            int totalExperienceInMonths = 0;

            // Calculate experience in current company (from joining date to today)
            if (joiningDate.HasValue && joiningDate.Value != DateTime.MinValue)
            {
                DateTime joinDate = joiningDate.Value;
                // Counts calendar-month boundaries only; the day of the month is handled in the
                // next step.
                int experienceInCurrentCompanyInMonths = ((today.Year - joinDate.Year) * 12) + (today.Month - joinDate.Month);

                // Adjust for full days not completed in the current month
                if (joinDate.Day > today.Day)
                {
                    experienceInCurrentCompanyInMonths--;
                }

                // A future joining date gives a negative count, which is clamped to zero so that
                // it cannot reduce the prior experience.
                totalExperienceInMonths += Math.Max(0, experienceInCurrentCompanyInMonths);
            }

            // Add experience before joining in months (if provided)
            if (experienceInBeforeJoiningMonth.HasValue)
            {
                // Negative prior experience is likewise clamped to zero.
                totalExperienceInMonths += Math.Max(0, experienceInBeforeJoiningMonth.Value);
            }

            return totalExperienceInMonths;
        }
    }
}
