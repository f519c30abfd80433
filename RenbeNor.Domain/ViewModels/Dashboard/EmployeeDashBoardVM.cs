/*
 * Shapes an employee dashboard: identity fields, untyped project and badge lists, and one entry
 * per day with worked, billing and monthly potential hours. The JsonProperty names map camelCase
 * JSON keys when Newtonsoft.Json is the serializer.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using RenbeNor.Domain.Models.Projects;

namespace RenbeNor.Domain.ViewModels.Dashboard
{
    public class EmployeeDashBoardVM
    {
        /// <summary>
        /// Creates the details object here, so employeeDetails starts non-null.
        /// </summary>
        public EmployeeDashBoardVM()
        {
            employeeDetails = new EmployeeDetailsVM();
        }
        public EmployeeDetailsVM employeeDetails {get;set;}
    }

    public class EmployeeAttendanceIndividualVM
    {
        [JsonProperty("day")]
        public int Day { get; set; }

        [JsonProperty("dayHours")]
        public double DayHours { get; set; }

        [JsonProperty("billingHours")]
        public double BillingHours { get; set; }

        [JsonProperty("monthlyPotentialHours")]
        public double MonthlyPotentialHours { get; set; }

        [JsonProperty("attendanceStatus")]
        public string AttendanceStatus { get; set; }
    }
    public class EmployeeDetailsVM
    {
        [JsonProperty("employeeName")]
        public string EmployeeName { get; set; }

        [JsonProperty("employeeNumber")]
        public string EmployeeNumber { get; set; }

        [JsonProperty("employeeId")]
        public string EmployeeId { get; set; }

        /// <summary>
        /// List&lt;object&gt; has no element type, so Newtonsoft deserializes each element as a
        /// JToken such as a JObject. Unlike AttendanceList, this list and EmployeeBadges start
        /// null.
        /// </summary>
        [JsonProperty("userProjects")]
        public List<object> UserProjects { get; set; }

        [JsonProperty("employeeBadges")]
        public List<object> EmployeeBadges { get; set; }

        /// <summary>
        /// Starts as an empty list, so code can enumerate it before any days are added.
        /// </summary>
        [JsonProperty("attendanceList")]
        public List<EmployeeAttendanceIndividualVM> AttendanceList { get; set; } = new List<EmployeeAttendanceIndividualVM>();
    }

}
