namespace RenbeNor.Domain.Models.Performance
{
    /// <summary>
    /// Represents the summary of billing details for a project.
    /// </summary>
    public class ProjectBillingDetailSummary
    {
        /// <summary>
        /// The project ID.
        /// </summary>
        public int ProjectID { get; set; }

        /// <summary>
        /// The name of the project.
        /// </summary>
        public string? ProjectName { get; set; }

        /// <summary>
        /// The total Upwork hours for the project.
        /// </summary>
        public double TotalUpworkHours { get; set; }

        /// <summary>
        /// The total fixed hours for the project.
        /// </summary>
        public double TotalFixedHours { get; set; }

        /// <summary>
        /// The total billing hours for the project.
        /// </summary>
        public double TotalBillingHours { get; set; }

        /// <summary>
        /// Non-billable hours, reported alongside the billing totals above.
        /// </summary>
        public double NonBillableHours { get; set; }
    }

}
