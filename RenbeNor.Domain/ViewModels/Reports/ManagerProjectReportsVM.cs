/*
 * View model for manager project reports that holds a list of project reports, their totals, and
 * billing reports grouped per project. A DeveloperBillingReport nests ModuleList rows, which hold
 * per-module hours by type. FlattenedBillingReport has room for one project-and-module pair per
 * row. The constructor fills all three properties of ManagerProjectReportsVM, but the nested
 * ModuleList property stays null until set.
 */
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Reports;

namespace RenbeNor.Domain.ViewModels.Reports
{
    public class ManagerProjectReportsVM
    {
        public ManagerProjectReportsVM()
        {
            projectReportList = new List<ProjectReport>();
            totalHoursModel = new TotalHoursModel();
            developerProjectBillingReport = new List<DeveloperBillingReport>();
        }
        public List<ProjectReport> projectReportList { get; set; }
        public TotalHoursModel totalHoursModel { get; set; }
        public List<DeveloperBillingReport> developerProjectBillingReport { get; set; }
    }

    public class DeveloperBillingReport
    {
        public string ProjectName { get; set; }
        public string ClientName { get; set; }
        public List<ModuleList> ModuleList { get; set; }
    }

    public class ModuleList
    {
        public string ModuleName { get; set; }
        public string ModuleStatus { get; set; }
        public double UpworkHours { get; set; }
        public double FixedHours { get; set; }
        public double OfflineHours { get; set; }
        public double BillingHours { get; set; }
    }
    /// <summary>
    /// A row holds the parent's ProjectName and one module's four hour figures. ClientName and
    /// ModuleStatus have no place here, so flattening into this type drops them.
    /// </summary>
    public class FlattenedBillingReport
    {
        // Parent Class properties
        public string ProjectName { get; set; }

        // Child Class properties
        public string ModuleName { get; set; }
        public double UpworkHours { get; set; }
        public double FixedHours { get; set; }
        public double BillingHours { get; set; }
        public double OfflineHours { get; set; }
    }
}
