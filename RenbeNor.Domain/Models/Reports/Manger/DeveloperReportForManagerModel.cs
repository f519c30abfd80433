/*
 * Holds one developer's hour totals in each bucket for a manager view, with project names joined
 * into one string.
 */
namespace RenbeNor.Domain.Models.Reports.Manger
{
   public class DeveloperReportForManagerModel
    {
        public string EmployeeId {  get; set; }
        public string FullName {  get; set; }
        public double TotalUpworkHours {  get; set; }
        public double TotalFixedHours {  get; set; }
        public double TotalOfflineHours {  get; set; }

        public double TotalBillingHours {  get; set; }

        public string ProjectNames { get; set; }
    }
}
