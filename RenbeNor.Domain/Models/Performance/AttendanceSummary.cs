namespace RenbeNor.Domain.Models.Performance
{
    /// <summary>
    /// Represents attendance summary details.
    /// </summary>
    public class AttendanceSummary
    {
        /// <summary>
        /// Represents the percentage of leave.
        /// </summary>
        public double LeavePercentage { get; set; }

        /// <summary>
        /// Represents the percentage of attendance.
        /// </summary>
        public double PresentPercentage { get; set; }

        /// <summary>
        /// Represents the percentage of absence as Absent percentage.
        /// </summary>
        public double AbsentPercentage { get; set; }
    }
}
