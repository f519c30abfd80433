/*
 * Drives a Blazor performance report page for a chosen employee or, when none is given in the
 * route, for the signed-in user. Initialization runs in a fixed order: evaluate the "IsAll"
 * policy, read the department id from the user's claims, load the profile, fetch billing and
 * attendance summaries, then build twelve months of chart data. The profile's RoleName picks
 * team-level or individual service calls, and the results land in the shared performanceVM that
 * the markup reads. The attendance pie chart is drawn through the JavaScript function
 * "createPieChart": once with null data after first render, and again with percentages whenever
 * the summaries load. Changing either date re-runs only the summary fetch.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IPerformance;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Performance;
using RenbeNor.Domain.Models.PieChart;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Infrastructure.Services.ToastService;
using static RenbeNor.Components.Charts.PerformaceChartComponent;

namespace RenbeNor.Pages.Manager.Performance
{
    [Authorize]
    [Layout(typeof(RenbeNor.Layout.Manager._managerLayout))]
    [Route("/Employee/PerformanceReport")]
    [Route("/Employee/PerformanceReport/{EmployeeId}")]
    public partial class PerformanceReport : ComponentBase
    {
        /// <summary>
        /// Shared view model written by the profile loaders and the summary fetch and read by the
        /// page markup; LoadPerformanceChart also trims its monthly billing list in place.
        /// </summary>
        private PerformanceVM performanceVM { get; set; } = new PerformanceVM();
        /// <summary>
        /// These four totals hold "H:MM" strings built by CalculateTotals from the project billing
        /// detail list, for example "4:15".
        /// </summary>
        private string totalUpworkHours;
        private string totalFixedHours;
        private string totalBillingHours;
        private string totalNonBillableHours;

        [Inject]
        private IUserProfileService userProfileService { get; set; }

        [Inject]
        private IPerformanceService performanceService { get; set; }

        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject]
        private IJSRuntime jsRuntime { get; set; }

        [Inject]
        private ToastService toastService { get; set; }

        /// <summary>
        /// Route parameter; when empty, or when the fetched profile has no role, LoadProfileAsync
        /// overwrites it with the signed-in user's id.
        /// </summary>
        [Parameter]
        public string EmployeeId { get; set; }
        /// <summary>
        /// Taken from the user's claims; it stays 0 when the claim value does not parse as an
        /// integer.
        /// </summary>
        public int DepartmentId { get; set; }
        /// <summary>
        /// Defaults to the first day of the current month, so the initial range runs from month
        /// start to today.
        /// </summary>
        public DateTime fromDate { get; set; } = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        public DateTime toDate { get; set; } = DateTime.Today;
        /// <summary>
        /// Chart input built by LoadPerformanceChart: one TimeEntry per month in the twelve-month
        /// window, sorted by year and then month.
        /// </summary>
        public PerformanceChartData monthsProductivity { get; set; } = new PerformanceChartData();
        private string UserID { get; set; }
        public string userRole { get; set; } = string.Empty;
        public string title { get; set; } = string.Empty;
        public string attendeanceTitle { get; set; } = string.Empty;

        /// <summary>
        /// Result of the "IsAll" policy check; ProjectBillingDetailSummaryForEmployee fetches
        /// summaries and draws the pie chart only when it succeeded.
        /// </summary>
        private AuthorizationResult _isAdminPMHODTL;

        [Inject]
        private IAuthorizationService AuthorizationService { get; set; }

        [Inject]
        private AuthenticationStateProvider authenticationStateProvider { get; set; }

        /// <summary>
        /// On the first render, stores the user id, draws an empty pie chart, and sets the selected
        /// month to now with a label in "MMM yyyy" form. It also resets fromDate to the month
        /// start, but it does not fetch summaries again.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                UserID = await Helper.GetUserIdAsync(authenticationStateProvider);
                await InitializeChart();
                performanceVM.selectedDate.DateTime = DateTime.Now;
                performanceVM.selectedDate.SelectedDate = DateTime.Now.ToString("MMM yyyy");
                fromDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            }
        }

        /// <summary>
        /// Order matters here: the policy result gates the summary fetch, DepartmentId feeds the
        /// first profile lookup, the profile's RoleName picks team or individual data, and the
        /// monthly billing list must be loaded before LoadPerformanceChart filters it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            _isAdminPMHODTL = await AuthorizationService.AuthorizeAsync(user, "IsAll");
            await SetDepartmentIdAsync();
            await LoadProfileAsync();
            await ProjectBillingDetailSummaryForEmployee();
            await LoadPerformanceChart();
        }

        private async Task SetDepartmentIdAsync()
        {
            // An unparsable claim value leaves DepartmentId unchanged.
            string depidString = await Helper.GetDepartmentIdAsync(AuthenticationStateProvider);

            if (int.TryParse(depidString, out int depId))
            {
                DepartmentId = depId;
            }
        }

        /// <summary>
        /// Fetches the profile for EmployeeId and DepartmentId. When EmployeeId is set and the
        /// profile has any non-empty RoleName, every branch refetches it through
        /// GetEmployeeProfileDetails. Otherwise the page switches to the signed-in user's own
        /// profile.
        /// </summary>
        private async Task LoadProfileAsync()
        {
            var response = await userProfileService.GetEmployeeProfileById(EmployeeId, DepartmentId);
            // A null model becomes an empty profile, so the RoleName checks below never
            // dereference null.
            performanceVM.employeeProfile = response.Model ?? new EmployeeProfileDto();
            if (!string.IsNullOrEmpty(EmployeeId) && performanceVM.employeeProfile.RoleName == "Team Lead")
            {
                await GetEmployeeProfileDetails();
            }
            else if (!string.IsNullOrEmpty(EmployeeId) && performanceVM.employeeProfile.RoleName == "Employee")
            {
                await GetEmployeeProfileDetails();
            }
            else if (!string.IsNullOrEmpty(EmployeeId) && performanceVM.employeeProfile.RoleName == "BDM")
            {
                await GetEmployeeProfileDetails();
            }
            else if (!string.IsNullOrEmpty(EmployeeId) && performanceVM.employeeProfile.RoleName == "Admin")
            {
                await GetEmployeeProfileDetails();
            }
            else if (!string.IsNullOrEmpty(EmployeeId) && performanceVM.employeeProfile.RoleName == "HOD")
            {
                await GetEmployeeProfileDetails();
            }
            else if (!string.IsNullOrEmpty(EmployeeId) && !string.IsNullOrEmpty(performanceVM.employeeProfile.RoleName))
            {
                await GetEmployeeProfileDetails();
            }
            else
            {
                // This path also covers an EmployeeId that was given but returned a profile with
                // no role, so the report falls back to the viewer's own data.
                EmployeeId = await Helper.GetUserIdAsync(authenticationStateProvider);
                await GetMyProfileDetails();

                // GetMyProfileDetails builds a profile without RoleName, so the role is usually
                // filled from the user's claims here.
                if (string.IsNullOrEmpty(performanceVM.employeeProfile.RoleName))
                    performanceVM.employeeProfile.RoleName = await Helper.GetRole(AuthenticationStateProvider);

            }
        }

        /// <summary>
        /// Reloads the profile for the current EmployeeId using the department read fresh from the
        /// claims; if that value does not parse, the existing profile is kept. DeleteBadge also
        /// calls it to refresh the badge list.
        /// </summary>
        private async Task GetEmployeeProfileDetails()
        {
            string depidString = await Helper.GetDepartmentIdAsync(AuthenticationStateProvider);

            if (int.TryParse(depidString, out int depid))
            {
                var response = await userProfileService.GetEmployeeProfileById(EmployeeId, depid);
                performanceVM.employeeProfile = response.Model ?? new EmployeeProfileDto();
            }
        }

        /// <summary>
        /// Builds a profile from the signed-in user's own data. The parsed department id only gates
        /// the call and is not passed to it. A missing joining date becomes DateTime.MinValue, a
        /// missing experience value becomes its type default, and missing badges become an empty
        /// list.
        /// </summary>
        private async Task GetMyProfileDetails()
        {
            string depIdString = await Helper.GetDepartmentIdAsync(AuthenticationStateProvider);

            if (int.TryParse(depIdString, out int depid))
            {
                var response = await userProfileService.GetUserProfileAsync();

                if (response.Model != null)
                {
                    performanceVM.employeeProfile = new EmployeeProfileDto()
                    {
                        EmployeeID = response.Model.UserProfile.Id,
                        FirstName = response.Model.UserProfile.FirstName,
                        LastName = response.Model.UserProfile.LastName,
                        Email = response.Model.UserProfile.Email,
                        PhoneNumber = response.Model.UserProfile.PhoneNumber,
                        Department = response.Model.UserProfile.DepartmentId,
                        JoiningDate = response.Model.UserProfile.JoiningDate.GetValueOrDefault(DateTime.MinValue),
                        Designation = response.Model.UserProfile.Designation,
                        Address = response.Model.UserProfile.Address,
                        Skills = response.Model.UserProfile.Skills,
                        ProfileImage = response.Model.UserProfile.ProfileImage,
                        SkypeMail = response.Model.UserProfile.SkypeMail,
                        experienceOnJoining = response.Model.UserProfile.ExperienceOnJoining.GetValueOrDefault(),
                        userBadges = response.Model.UserBadges?.Select(badge => new UserBadgeViewModel
                        {
                            Id = badge.Id,
                            BadgeId = badge.BadgeId,
                            BadgeName = badge.BadgeName,
                            BadgeImage = badge.BadgeImage,
                            BadgeDescription = badge.BadgeDescription?.ToString(),
                            DateReceived = badge.DateReceived,
                            SubmittedBy = badge.SubmittedBy?.ToString(),
                            SubmittedByName = badge.SubmittedByName?.ToString()
                        }).ToList() ?? new List<UserBadgeViewModel>(),
                    };

                }
            }
        }

        /// <summary>
        /// Does nothing when EmployeeId is empty. When the policy failed, it skips all fetches but
        /// still recomputes totals from the existing list and re-renders. Any exception is shown as
        /// an error toast, not rethrown.
        /// </summary>
        private async Task ProjectBillingDetailSummaryForEmployee()
        {
            try
            {
                if (!string.IsNullOrEmpty(EmployeeId))
                {
                    if (_isAdminPMHODTL.Succeeded)
                    {
                        // Team Leads get five team-level summaries, including a productivity
                        // summary. Everyone else gets four individual summaries with no
                        // productivity list.
                        if (performanceVM.employeeProfile.RoleName == "Team Lead")
                        {
                            title = "Team Last 12 Months Productivity";
                            attendeanceTitle = "Team Attendance Rating";

                            var teamWorkedProjectSummary = await performanceService.GetTeamWorkedProjectSummaryAsync(EmployeeId, fromDate, toDate);
                            // The monthly billing summary takes no date range;
                            // LoadPerformanceChart narrows it to the last twelve months.
                            var teamMonthlyBillingSummary = await performanceService.GetTeamMonthlyBillingSummaryAsync(EmployeeId);
                            var teamAttendanceSummary = await performanceService.GetTeamAttendanceSummaryAsync(EmployeeId, fromDate, toDate);
                            var teamProductivitySummary = await performanceService.GetTeamProductivitySummaryAsync(EmployeeId, fromDate, toDate);
                            var teamWorkedProjectWithBillingDetailSummary = await performanceService.GetTeamWorkedProjectWithBillingDetailSummaryAsync(EmployeeId, fromDate, toDate);


                            performanceVM.employeeOrTeamWorkedProjectSummary = teamWorkedProjectSummary.Model ?? new List<HoursSummary>();
                            performanceVM.employeeOrTeamMonthlyBillingSummaryList = teamMonthlyBillingSummary.Model ?? new List<EmployeeMonthlyBillingSummary>();
                            performanceVM.employeeOrTeamAttendanceSummaryList = teamAttendanceSummary.Model ?? new AttendanceSummary();
                            performanceVM.teamProductivitySummaryList = teamProductivitySummary.Model ?? new List<GetTeamProductivitySummary>();
                            performanceVM.employeeOrTeamProjectBillingDetailSummaryList = teamWorkedProjectWithBillingDetailSummary.Model ?? new List<ProjectBillingDetailSummary>();
                        }
                        else
                        {
                            title = "Individual Last 12 Months Productivity";
                            attendeanceTitle = "Employee Attendance Rating";

                            var employeeMonthlyBillingSummary = await performanceService.GetEmployeeMonthlyBillingSummaryAsync(EmployeeId);
                            var employeeAttendanceSummary = await performanceService.GetEmployeeAttendanceSummaryAsync(EmployeeId, fromDate, toDate);
                            var employeeProjectBillingDetailSummary = await performanceService.GetEmployeeWorkedProjectWithBillingDetailSummaryAsync(EmployeeId, fromDate, toDate);
                            var employeeWorkedProjectSummary = await performanceService.GetEmployeeWorkedProjectSummaryAsync(EmployeeId, fromDate, toDate);

                            performanceVM.employeeOrTeamAttendanceSummaryList = employeeAttendanceSummary.Model ?? new AttendanceSummary();
                            performanceVM.employeeOrTeamMonthlyBillingSummaryList = employeeMonthlyBillingSummary.Model ?? new List<EmployeeMonthlyBillingSummary>();
                            performanceVM.employeeOrTeamProjectBillingDetailSummaryList = employeeProjectBillingDetailSummary.Model ?? new List<ProjectBillingDetailSummary>();
                            performanceVM.employeeOrTeamWorkedProjectSummary = employeeWorkedProjectSummary.Model ?? new List<HoursSummary>();
                        }

                        // Slices come from the attendance percentages; a null summary yields three
                        // zero slices.
                        var pieChartData = new List<RenbeNor.Domain.Models.PieChart.PieChartItem>
                        {
                            new RenbeNor.Domain.Models.PieChart.PieChartItem { Label = "Present", Value = performanceVM.employeeOrTeamAttendanceSummaryList != null ? performanceVM.employeeOrTeamAttendanceSummaryList.PresentPercentage : 0, Color = "#904dda" },
                            new RenbeNor.Domain.Models.PieChart.PieChartItem { Label = "Leave", Value = performanceVM.employeeOrTeamAttendanceSummaryList != null ? performanceVM.employeeOrTeamAttendanceSummaryList.LeavePercentage : 0, Color = "#33b5e2" },
                            new RenbeNor.Domain.Models.PieChart.PieChartItem { Label = "Absent", Value = performanceVM.employeeOrTeamAttendanceSummaryList != null ? performanceVM.employeeOrTeamAttendanceSummaryList.AbsentPercentage : 0, Color = "#f2ba56" }
                        };

                        // Redraws the chart on the "AttendancePieChart" element with the computed
                        // slices, replacing the empty chart from first render.
                        await jsRuntime.InvokeVoidAsync("createPieChart", "AttendancePieChart", pieChartData);
                    }

                    // Runs after either branch, so the totals always match the current project
                    // billing detail list.
                    CalculateTotals();
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                toastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        private double totalProductivity = 0;
        /// <summary>
        /// Computes billable hours (fixed plus Upwork) as a percentage of all hours. For example,
        /// fixed 6, Upwork 2 and non-billable 2 give 8 / 10 × 100 = 80. Zero total hours give 0
        /// instead of dividing by zero, and each call overwrites totalProductivity.
        /// </summary>
        private void CalculateProductivity(HoursSummary hoursSummary)
        {
            double productivityHour = hoursSummary.FixedBillingHours + hoursSummary.UpworkHours;
            double totalHours = hoursSummary.FixedBillingHours + hoursSummary.UpworkHours + hoursSummary.NonBillableHours;
            if (totalHours == 0)
            {
                totalProductivity = 0;
            }
            else
            {
                totalProductivity = (productivityHour / totalHours) * 100;
            }
        }

        /// <summary>
        /// Reads the two decimal digits as minutes rather than as a fraction of an hour: 7.5
        /// formats as "7.50" and returns "07:50", while 12.05 returns "12:05". Hours below 10 are
        /// padded to two digits.
        /// </summary>
        private string FormatTime(double time)
        {
            var parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
            var twoDigitHourPart = parts[0].PadLeft(1, '0');
            var twoDigitHour = int.Parse(twoDigitHourPart);
            var twoDigitTimeHour = twoDigitHour < 10 ? $"0{twoDigitHour}" : twoDigitHour.ToString();
            var twoDigitMinutePart = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";
            return twoDigitTimeHour + ":" + twoDigitMinutePart;
        }

        /// <summary>
        /// Treats each value as hours.minutes with the two decimal digits as minutes, adds
        /// everything in minutes, and converts back. For example, 1.30 + 2.45 gives 90 + 165 = 255
        /// minutes, which returns "4:15". Hours are not zero-padded, and an empty sequence returns
        /// "0:00".
        /// </summary>
        private string SumDecimalTimes(IEnumerable<double> times)
        {
            int totalMinutes = 0;

            foreach (var timeDouble in times)
            {
                // Split the double into hours and minutes
                int hours = (int)timeDouble;
                // Math.Round absorbs floating-point error; for example, (1.30 − 1) × 100 can come
                // out just under 30. A fraction such as .75 still counts as 75 minutes.
                int minutes = (int)Math.Round((timeDouble - hours) * 100);

                // Accumulate total minutes
                totalMinutes += hours * 60 + minutes;
            }

            // Convert total minutes back to hours and minutes format
            int totalHours = totalMinutes / 60;
            int totalRemainingMinutes = totalMinutes % 60;

            return $"{totalHours}:{totalRemainingMinutes:D2}";
        }

        private async Task InitializeChart()
        {
            // Passing null data draws an empty chart before any attendance data is available.
            await jsRuntime.InvokeVoidAsync("createPieChart", "AttendancePieChart", null);
        }

        /// <summary>
        /// Builds a window of twelve whole months ending with the current month. If the current
        /// month is March, the window runs from April of the previous year up to, but not
        /// including, April of this year. Months found in the billing list keep their hours;
        /// missing months get 0 hours and 250 expected hours.
        /// </summary>
        private async Task LoadPerformanceChart()
        {
            int totalMonths = 12;
            int currentMonth = DateTime.Now.Month;
            int currentYear = DateTime.Now.Year;

            // Calculate the start month by subtracting 11 months from the current month
            DateTime startMonth = new DateTime(currentYear, currentMonth, 1).AddMonths(-11);
            monthsProductivity.TimeEntry = new List<TimeEntry>();

            // Only a lower bound is applied, and the view model's list is replaced by the filtered
            // one.
            performanceVM.employeeOrTeamMonthlyBillingSummaryList = performanceVM.employeeOrTeamMonthlyBillingSummaryList
                .Where(d => new DateTime(d.Year, d.Month, 1) >= startMonth).ToList();

            performanceVM.employeeOrTeamMonthlyBillingSummaryList.ForEach(d =>
            {
                monthsProductivity.TimeEntry.Add(new TimeEntry
                {
                    Month = d.Month,
                    Year = d.Year,
                    TotalBillingHours = d.TotalBillingHours
                });
            });

            // Iterate from the start month to the end month (12 months ahead)
            DateTime endMonth = startMonth.AddMonths(totalMonths);
            // The set tracks months already present so gap filling adds each missing month once.
            // Duplicate months from the service data are all kept.
            var addedMonths = new HashSet<(int Year, int Month)>(monthsProductivity.TimeEntry.Select(e => (e.Year, e.Month)));

            for (DateTime month = startMonth; month < endMonth; month = month.AddMonths(1))
            {
                int monthNumber = month.Month;
                int year = month.Year;

                if (!addedMonths.Contains((year, monthNumber)))
                {
                    monthsProductivity.TimeEntry.Add(new TimeEntry
                    {
                        Month = monthNumber,
                        Year = year,
                        TotalBillingHours = 0,
                        ExpectedHours = 250
                    });

                    addedMonths.Add((year, monthNumber));
                }
            }

            // Puts the data and the filler entries into chronological order for the chart.
            monthsProductivity.TimeEntry = monthsProductivity.TimeEntry.OrderBy(s => s.Year).ThenBy(s => s.Month).ToList();
        }

        /// <summary>
        /// If the input does not parse as a date, the previous fromDate is kept, but the summaries
        /// are still refetched. No check compares it with toDate, and monthsProductivity is not
        /// rebuilt.
        /// </summary>
        private async Task OnFromDateChange(ChangeEventArgs e)
        {
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime fDate))
            {
                fromDate = fDate;
            }
            await ProjectBillingDetailSummaryForEmployee();
            StateHasChanged();
        }

        /// <summary>
        /// Mirrors OnFromDateChange for the end of the range, with the same behaviour on unparsable
        /// input.
        /// </summary>
        private async Task OnToDateChange(ChangeEventArgs e)
        {
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime tDate))
            {
                toDate = tDate;
            }
            await ProjectBillingDetailSummaryForEmployee();
            StateHasChanged();
        }

        /// <summary>
        /// The response's Model is the success flag. On success the profile is reloaded for the
        /// page's EmployeeId field, not the employeeId argument, so the badge list refreshes.
        /// </summary>
        private async Task DeleteBadge(string employeeId, int badgeId)
        {
            var response = await performanceService.DeleteAssignAwardsAsync(employeeId, badgeId);
            if (response.Model)
            {
                toastService.ShowToast(response.Message, ToastType.Success);
                await GetEmployeeProfileDetails();
            }
            else
            {
                toastService.ShowToast(response.Message, ToastType.Error);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Resets the four total strings, then sums each hours column of the project billing detail
        /// list with SumDecimalTimes.
        /// </summary>
        void CalculateTotals()
        {
            totalUpworkHours = "";
            totalFixedHours = "";
            totalBillingHours = "";
            totalNonBillableHours = "";

            totalUpworkHours = SumDecimalTimes(performanceVM.employeeOrTeamProjectBillingDetailSummaryList.Select(projectBillingSummary => projectBillingSummary.TotalUpworkHours));
            totalFixedHours = SumDecimalTimes(performanceVM.employeeOrTeamProjectBillingDetailSummaryList.Select(projectBillingSummary => projectBillingSummary.TotalFixedHours));
            totalBillingHours = SumDecimalTimes(performanceVM.employeeOrTeamProjectBillingDetailSummaryList.Select(projectBillingSummary => projectBillingSummary.TotalBillingHours));
            totalNonBillableHours = SumDecimalTimes(performanceVM.employeeOrTeamProjectBillingDetailSummaryList.Select(projectBillingSummary => projectBillingSummary.NonBillableHours));
        }
    }
}
