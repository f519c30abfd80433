namespace RenbeNor.Domain.Models.Performance
{
    /// <summary>
    /// Represents the hours summary details.
    /// </summary>
    public class HoursSummary
    {
        /// <summary>
        /// Represents the total projects.
        /// </summary>
        public int TotalProjects { get; set; }

        /// <summary>
        /// Represents the total upWork hours.
        /// </summary>
        public double UpworkHours { get; set; }

        /// <summary>
        /// Represents the total fixed billing hours.
        /// </summary>
        public double FixedBillingHours { get; set; }

        /// <summary>
        /// Represents the total non-billable hours.
        /// </summary>
        public double NonBillableHours { get; set; }

        /// <summary>
        /// Represents the productivity percentage.
        /// </summary>
        public double ProductivityPercentage { get; set; }
    }
}
