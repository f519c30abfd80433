/*
 * Holds one developer's hours on a project module, split into Upwork, fixed, offline, total billed
 * and non-billable amounts as decimals.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public  class BillingDetails
    {
        public string DeveloperName { get; set; }
        public string ProjectModuleName { get; set; }
        public decimal UpworkHours { get; set; }
        public decimal FixedHours { get; set; }
        public decimal OfflineHours { get; set; }
        public decimal TotalBilledHours { get; set; }
        public decimal NonBillableHours { get; set; }
    }


}
