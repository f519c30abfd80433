/*
 * Admin-only Blazor page that shows each department's productivity for a chosen month and groups
 * each department's employees into experience bands. On start it loads productivity for the
 * current month, then the department details. A month change reloads only the productivity data.
 * Each employee's experience is the experience on joining plus the time since joining, counted in
 * one of seven bands per department. The navigation helpers open a report tab and then store the
 * chosen department through the admin service.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using RenbeNor.Application.Interfaces.IServices.ISuperAdmin;
using RenbeNor.Components.Charts;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.SuperAdmin;
using RenbeNor.Layout.Manager;
using RenbeNor.Infrastructure.Services.Admin;


namespace RenbeNor.Pages.Dashboard.SuperAdmin
{
    [Layout(typeof(_managerLayout))]
    [Authorize(Policy = "IsAdmin")]
    [Route("/SuperAdmin/AllDepartments")]

    public partial class SuperAdminDashboard : ComponentBase
    {
        [Inject] public ISuperAdminService _superAdminService { get; set; }

        [Inject] public AdminService hodService { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        public List<SuperAdminVM> superAdminDashboardResponse { get; set; } = new List<SuperAdminVM>();
        public List<AllDepartmentProductivityResponse> allDepartmentProductivityResponses { get; set; } = new List<AllDepartmentProductivityResponse>();
        public List<DepartmentExperienceData> ExperienceDataByDepartment { get; set; } = new List<DepartmentExperienceData>();
        public List<ExperienceRange> ExperienceData { get; set; } = new List<ExperienceRange>();
        /// <summary>
        /// Only the month and year of this value are sent to the productivity query; the day is
        /// ignored.
        /// </summary>
        public DateTime currentMonth { get; set; } = DateTime.Today;
        public DateTime selectedDate { get; set; } = DateTime.Now;
        private bool IsLoading { get; set; } = false;
        private bool IsLoadingBar { get; set; } = false;
        private async Task HandleFromChange(DateTime newDate)
        {
            currentMonth = newDate;
            // GetAllDepartmentProductivity assigns only on a non-null response, so clearing here
            // keeps the previous month's rows from staying on screen when the new query returns
            // null.
            allDepartmentProductivityResponses = new List<AllDepartmentProductivityResponse>();

            await GetAllDepartmentProductivity(currentMonth.Month, currentMonth.Year);
        }
        /// <summary>
        /// Gives each department's chart a distinct element id, for example department 7 gives
        /// "chart-7".
        /// </summary>
        private string GenerateChartId(int departmentId)
        {
            return $"chart-{departmentId}";
        }
        protected override async Task OnInitializedAsync()
        {
            await GetAllDepartmentProductivity(currentMonth.Month, currentMonth.Year);
            await GetDepartmentWiseOverallDetails();
        }
        public async Task GetAllDepartmentProductivity(int month, int year)
        {
            IsLoadingBar = true;
            var response = await _superAdminService.GetAllDepartmentProductivity(month, year);
            // On a null response the list keeps whatever it held before.
            if (response != null)
            {
                allDepartmentProductivityResponses = response.Model;
            }
            IsLoadingBar = false;
        }
        public async Task GetDepartmentWiseOverallDetails()
        {
            IsLoading = true;
            var response = await _superAdminService.GetDepartmentWiseOverallDetails();
            // When Model is null, neither ExperienceDataByDepartment nor
            // superAdminDashboardResponse changes, but IsLoading is still reset.
            if (response.Model != null)
            {

                // Process the data for ExperienceDataByDepartment
                var departmentExperienceData = new Dictionary<int, Dictionary<string, int>>();

                foreach (var department in response.Model)
                {
                    // Every band is seeded with zero, so each department's list holds all seven
                    // bands even when some are empty.
                    var experienceRanges = new Dictionary<string, int>
                    {
                        { "0 - 6 months", 0 },
                        { "0.6 - 2 years", 0 },
                        { "2 - 4 years", 0 },
                        { "4 - 6 years", 0 },
                        { "6 - 8 years", 0 },
                        { "8 - 10 years", 0 },
                        { "10+ years", 0 }
                    };

                    foreach (var employee in department.employeeDetails)
                    {
                        double totalExperience = CalculateTotalExperience(employee);

                        string range = GetExperienceRange(totalExperience);
                        if (experienceRanges.ContainsKey(range))
                        {
                            experienceRanges[range]++;
                        }
                    }

                    // If two departments share an id, the later one's counts replace the earlier
                    // one's.
                    departmentExperienceData[department.departmentId] = experienceRanges;
                }
                ExperienceDataByDepartment = departmentExperienceData.Select(kvp => new DepartmentExperienceData
                {
                    DepartmentId = kvp.Key,
                    ExperienceRanges = kvp.Value.Select(r => new ExperienceRange
                    {
                        Range = r.Key,
                        Count = r.Value
                    }).ToList()
                }).ToList();


                superAdminDashboardResponse = response.Model;

            }
            IsLoading = false;
        }
        private double CalculateTotalExperience(EmployeeDetail employee)
        {
            // With no joining date only the experience on joining counts; a missing experience on
            // joining counts as 0.
            if (employee.joiningDate == null)
              return ((double)(employee.experienceOnJoining ?? 0m));

            var now = DateTime.Now;
            var joiningDate = employee.joiningDate.Value;

            // Plain field differences that can be negative and are corrected below by borrowing.
            int years = now.Year - joiningDate.Year;
            int months = now.Month - joiningDate.Month;
            int days = now.Day - joiningDate.Day;

            // For example, with today on the 5th and joining on the 20th, days is -15. One month
            // is borrowed and the length of the month before the current one is added (30 gives
            // 15). January borrows from December.
            if (days < 0)
            {
                months--;
                days += DateTime.DaysInMonth(now.Year, now.Month == 1 ? 12 : now.Month - 1);
            }

            // If the month difference is still negative, a year is borrowed, so -9 months becomes
            // 3 months with one year less.
            if (months < 0)
            {
                years--;
                months += 12;
            }

            // Two years, three months and fifteen days gives 2 + 0.25 + 15/365.25, about 2.29,
            // which is added to the experience on joining.
            double differenceInYears = years + (months / 12.0) + (days / 365.25);
            return ((double)(employee.experienceOnJoining ?? 0m)) + differenceInYears;
        }
        private string GetExperienceRange(double totalExperience)
        {
            // Each band includes its lower bound, so exactly 0.5 falls in "0.6 - 2 years" and
            // exactly 2 in "2 - 4 years". A negative total, from a joining date in the future,
            // falls in the first band.
            if (totalExperience < 0.5) return "0 - 6 months";
            if (totalExperience < 2) return "0.6 - 2 years";
            if (totalExperience < 4) return "2 - 4 years";
            if (totalExperience < 6) return "4 - 6 years";
            if (totalExperience < 8) return "6 - 8 years";
            if (totalExperience < 10) return "8 - 10 years";
            return "10+ years";
        }
        private async Task NavigateToWorkInHand(int departmentId)
        {
            string url = $"/admin/reports?activeTab=WorkProgression&departmentId={departmentId}";
            // The client-side navigation starts before the selected department is stored; the
            // department id is both in the query string and passed to the admin service.
            NavigationManager.NavigateTo(url, forceLoad: false);
            await hodService.SetSelectedDepartMent(departmentId.ToString());
        }

        private async Task NavigateToPendingPayment(int departmentId)
        {
            string url = $"/admin/reports?activeTab=PaymentPending&departmentId={departmentId}";
            NavigationManager.NavigateTo(url, forceLoad: false);
            await hodService.SetSelectedDepartMent(departmentId.ToString());
        }
    }
}
