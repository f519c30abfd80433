using Newtonsoft.Json;

namespace RenbeNor.Domain.ViewModels.Dashboard
{
    /// <summary>
    /// One day of one team member's attendance in TeamEmployeeGroupAttendance.
    /// </summary>
    public class TeamLeadEmployeeAttendance
    {
        [JsonProperty("day")]
        public int Day { get; set; }

        [JsonProperty("totalHours")]
        public double TotalHours { get; set; }

        [JsonProperty("attendanceStatus")]
        public string AttendanceStatus { get; set; }
    }
}
