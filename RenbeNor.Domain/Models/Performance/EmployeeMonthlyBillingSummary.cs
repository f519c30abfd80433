namespace RenbeNor.Domain.Models.Performance
{
    /// <summary>
    /// Represents the summary of employee billing details per month.
    /// </summary>
    public class EmployeeMonthlyBillingSummary
    {
        /// <summary>
        /// The year of the billing summary.
        /// </summary>
        public int Year { get; set; }

        /// <summary>
        /// The month of the billing summary.
        /// </summary>
        public int Month { get; set; }

        /// <summary>
        /// The total billing hours for the employee in the given month and year.
        /// </summary>
        public double TotalBillingHours { get; set; }
    }
}
