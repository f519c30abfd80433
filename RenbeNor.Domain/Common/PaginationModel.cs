/*
 * Carries paging, sorting and filter criteria for list queries, a fixed-shape filter, and small
 * employee status payloads. SD holds static API address settings and turns total work experience
 * into a color code by whole years. Only SD has logic, and it is static.
 */
using System;
using System.Collections.Generic;

namespace RenbeNor.Domain.Common
{
    public class PaginationModel
    {
        /// <summary>
        /// ProjectId, IsActive, Month, Year and Client are plain ints that default to 0, so an
        /// unset one reads the same as an explicit 0.
        /// </summary>
        public int? DepartmentId { get; set; }
        public int? PageNumber { get; set; }
        public int? PageSize { get; set; }
        public string? SearchValue { get; set; }
        public string? SortColumn { get; set; }
        public string? EmployeeId { get; set; }
        public string? SortOrder { get; set; }
        public int? ProjectStatus { get; set; }
        public int? HiringStatus { get; set; }
        public int? BilingStatus { get; set; }
        public string? Designation { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int ProjectId { get; set; }
        public int IsActive { get; set; }
        public int Month { get; set; }
        public int Year { get; set; }
        public List<string>? ModuleStatus { get; set; }
        public List<string>? PaymentStatus { get; set; }
        public string? TeamAdminId { get; set; }
        public string? TeamLeadId { get; set; }
        public int Client { get; set; }
        public bool canEditStatus { get; set; }
        public bool IsFilteredProject {get; set; }
    }

    public class PaginationFilter
    {
        public int DepartmentId { get; set; }
        public string ProjectId { get; set; }
        public List<string> ModuleStatus { get; set; }
        public List<string> PaymentStatus { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
    public class ActiveStatus
    {
        public string employeeId { get; set; }
        public string teamAdminId { get; set; }
        public int? isActive { get; set; }
    }
    public class RemoveEmployee
    {
        public string employeeId { get; set; }
    }
    public class SD
    {
        public static string APIBaseUrl = "https://api.tracker.example";
        public static string UserAPIPath;
        /// <summary>
        /// Adds the months of experience at joining to the calendar months since joiningDate, then
        /// floors the sum to whole years. For example, "18" plus 30 elapsed months gives 48 / 12 =
        /// 4 years, which picks the &gt;= 4 color.
        /// </summary>
        public static string CalculateExperienceAndAssignColor(string experienceOnJoining, string joiningDate)
        {
            // Null or empty means no prior experience. Other text must be an integer month count,
            // or Convert.ToInt32 throws.
            var totalMonths = string.IsNullOrEmpty(experienceOnJoining) ? 0 : Convert.ToInt32(experienceOnJoining);
            int totalYears;

            // An unparsable date or DateTime.MinValue falls back to joining experience alone.
            if (DateTime.TryParse(joiningDate, out DateTime joinDate) && joinDate != DateTime.MinValue)
            {
                var currentDate = DateTime.Today;
                int yearsDifference = currentDate.Year - joinDate.Year;
                int monthsDifference = currentDate.Month - joinDate.Month;

                // Days are ignored. Join month 11 and current month 5 a year later give -6, which
                // borrows a year to become 0 years 6 months.
                if (monthsDifference < 0)
                {
                    yearsDifference--;
                    monthsDifference += 12;
                }

                totalYears = (totalMonths + (yearsDifference * 12) + monthsDifference) / 12;
            }
            else
            {
                totalYears = totalMonths / 12;
            }
            // Bands are tested from the highest down, so the first threshold met wins; under one
            // year gets the last color.
            var color = totalYears >= 10 ? "#C0504E" :
                        totalYears >= 8 ? "#BF8351" :
                        totalYears >= 6 ? "#e47302" :
                        totalYears >= 4 ? "#9CBA58" :
                        totalYears >= 2 ? "#C0B156" :
                        totalYears >= 1 ? "#F7C600" : "#605b5b";

            return color;
        }
    }
}
