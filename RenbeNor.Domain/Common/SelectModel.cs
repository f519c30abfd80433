/*
 * An Id/Name pair for option lists, and four running hour totals that start at 0. ResetTotals
 * zeroes all four together before a fresh accumulation.
 */
namespace RenbeNor.Domain.Common
{
    public class SelectModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
    public class TotalHoursModel
    {
        public double TotalUpworkHours { get; set; } = 0;
        public double TotalFixedHours { get; set; } = 0;
        public double TotalBillingHours { get; set; } = 0;
        public double TotalNonBillableHours { get; set; } = 0;

        public void ResetTotals()
        {
            TotalUpworkHours = 0;
            TotalFixedHours = 0;
            TotalBillingHours = 0;
            TotalNonBillableHours = 0;
        }
    }
}
