/*
 * Report view model for managers that bundles per-developer reports, hour totals, date filters,
 * billing, team, client, module, work-in-hand and profile report data. Its nested classes carry
 * the request parameters for these reports and the shapes of some results. The using static
 * directive brings those nested types into scope by their short names.
 */
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Reports.Manger;
using RenbeNor.Domain.ViewModels.Reports;
using static RenbeNor.Domain.ViewModels.Reports.Manager.EmployeeReportForManagerVM;

namespace RenbeNor.Domain.ViewModels.Reports.Manager
{
    public class EmployeeReportForManagerVM
    {

        /// <summary>
        /// These four public fields are created by their initializers and again in the constructor,
        /// so each one starts non-null in every way the object can be created.
        /// </summary>
        public List<DeveloperReportForManagerModel> developerReportList = new List<DeveloperReportForManagerModel>();
        public List<DeveloperReport> developerReport = new List<DeveloperReport>();
        public TotalDeveloperHours totalDeveloperHours = new TotalDeveloperHours();
        public FilterReportsByDate filterReportsByDate = new FilterReportsByDate();
        public EmployeeReportForManagerVM()
        {
            developerReportList = new List<DeveloperReportForManagerModel>();
            developerReport = new List<DeveloperReport>();
            totalDeveloperHours = new TotalDeveloperHours();
            filterReportsByDate = new FilterReportsByDate();
            // Inside this class the short name DeveloperBillingReport would refer to the nested
            // class below. Full qualification selects the namespace-level type instead. The two
            // have the same members but are distinct types, so a list of one cannot be assigned to
            // a property typed with the other.
            developerBillingReport = new List<RenbeNor.Domain.ViewModels.Reports.DeveloperBillingReport>();
            employeeReport = new List<EmployeeReport>();
            tLTeamReportByDepartment = new List<TLTeamReportByDepartment>();
            originalEmployeeReport = new List<EmployeeReport>();
            originaltLTeamReportByDepartment = new List<TLTeamReportByDepartment>();
            clientReportResponse = new List<ClientReportResponse>();
            modulesLists = new List<ModulesListResponse>();
            workInhand = new List<GetWorkInHandReportResponse>();
            ProfileReports = new ProfileReportResponse();
        }
        public List<RenbeNor.Domain.ViewModels.Reports.DeveloperBillingReport> developerBillingReport { get; set; }
        public List<EmployeeReport> employeeReport { get; set; }
        /// <summary>
        /// originalEmployeeReport and originaltLTeamReportByDepartment each get their own list in
        /// the constructor, so changes to one list do not show in its partner unless a setter makes
        /// them share an instance.
        /// </summary>
        public List<EmployeeReport> originalEmployeeReport { get; set; }
        public List<TLTeamReportByDepartment> tLTeamReportByDepartment { get; set; }
        public List<TLTeamReportByDepartment> originaltLTeamReportByDepartment { get; set; }
        public List<ClientReportResponse> clientReportResponse { get; set; }
        public List<ModulesListResponse> modulesLists { get; set; }
        public List<GetWorkInHandReportResponse> workInhand { get; set; }
        public ProfileReportResponse ProfileReports { get; set; }
        

        /// <summary>
        /// Paging, sorting, search and date-range parameters for a developer report request. The
        /// dates are strings and are not parsed here. The string members start as null and the int
        /// members start at 0.
        /// </summary>
        public class RequestStatusForDeveloperReport
        {
            public RequestStatusForDeveloperReport()
            {

            }
            public int PageNumber { get; set; }
            public int PageSize { get; set; }
            public int DepartmentId { get; set; }
            public string TeamAdminId { get; set; }
            public string FromDate { get; set; }
            public string ToDate { get; set; }
            public string SearchValue { get; set; }
            public string SortColumn { get; set; }
            public string SortOrder { get; set; }
        }
        /// <summary>
        /// The hour totals here are strings, unlike the double hours in ModuleList, so any
        /// arithmetic needs parsing first.
        /// </summary>
        public class TotalDeveloperHours
        {
            public string TotalUpworkHours { get; set; }
            public string FixedBillingHours { get; set; }
            public string BillingHours { get; set; }
            public string Offline { get; set; }
        }
        /// <summary>
        /// Nullable dates, where null means the bound was not supplied.
        /// </summary>
        public class FilterReportsByDate
        {
            public FilterReportsByDate()
            {

            }
            public DateTime? FromDate { get; set; }
            public DateTime? ToDate { get; set; }
            public DateTime? StartDate { get; set; }
        }

        /// <summary>
        /// This nested class shadows the namespace-level DeveloperBillingReport within this class.
        /// Its ModuleList property is not initialized, so it stays null until assigned.
        /// </summary>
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
        /// EmployeeId and the From/To range travel as raw strings, with no format checks in this
        /// type.
        /// </summary>
        public class RequestBillingReport
        {
            public string EmployeeId { get; set;}
            public string From { get; set; }
            public string To { get; set; }
        }
    }
}
