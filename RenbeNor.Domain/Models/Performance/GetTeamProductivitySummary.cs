/*
 * Holds one employee's row of hours: three totals are doubles, while billingHours is kept as a
 * string.
 */
namespace RenbeNor.Domain.Models.Performance
{
    public class GetTeamProductivitySummary
    {
        public string employeeId { get; set; }
        public string developerName { get; set; }
        public double upWorkHours { get; set; }
        public double fixedBillingHours { get; set; }
        public double nonBillableHours { get; set; }
        public string billingHours { get; set; }
    }
}
