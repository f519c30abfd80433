/*
 * Holds the state of the manager Reports component, a partial ComponentBase class with no methods
 * in this part. It keeps a separate CancellationTokenSource for each report, page sizes and
 * 1-based current page numbers, and start and end dates for each report. It also holds search and
 * sort strings, option lists, the table's header and column-class arrays, and loading flags. Every
 * value is set by an initializer when the component is constructed.
 */
using RenbeNor.Utilitys;
using RenbeNor.Application.Helpers;
using RenbeNor.Domain.ViewModels.Reports;
using Microsoft.AspNetCore.Components;
using RenbeNor.Domain.ViewModels.Reports.Manager;
using RenbeNor.Domain.ViewModels.Project;
using RenbeNor.Domain.ViewModels.Upwork;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Reports.Manger;
using RenbeNor.Domain.Providers;
using Microsoft.AspNetCore.Http;
using RenbeNor.Infrastructure.Services.Http;
using Microsoft.AspNetCore.Components.Web;
using System.Security;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using RenbeNor.Application.Interop.ToastService;
using RenbeNor.Utilitys.Constant;
using BlazorBootstrap;
using HttpContextAccessor = Microsoft.AspNetCore.Http.HttpContextAccessor;
using RenbeNor.Domain.Common;
using RenbeNor.Components.Attendance;
using RenbeNor.Components.Charts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Authorization;

namespace RenbeNor.Pages.Manager.Report
{

    public partial class Reports : ComponentBase
    {
        
       
        private EmployeeReportForManagerVM employeeReportForManagerVM { get; set; } = new EmployeeReportForManagerVM();
        /// <summary>
        /// Each report has its own source, so cancelling one report's source does not cancel tokens
        /// taken from the others. A source stays cancelled once cancelled, so reusing one after
        /// Cancel needs a new instance.
        /// </summary>
        public CancellationTokenSource attendanceCancellationToken = new CancellationTokenSource(); // Declare the CancellationTokenSource

        public CancellationTokenSource monthelyReportCancellationToken = new CancellationTokenSource(); // Declare the CancellationTokenSource
        public CancellationTokenSource employeeReportCancellationToken = new CancellationTokenSource(); // Declare the CancellationTokenSource
        public CancellationTokenSource workInHandReportCancellationToken = new CancellationTokenSource(); // Declare the CancellationTokenSource
        public CancellationTokenSource paymentPendingReportCancellationToken = new CancellationTokenSource(); // Declare the CancellationTokenSource
        public CancellationTokenSource projectReportsCancellationToken = new CancellationTokenSource(); // Declare the CancellationTokenSource
        public CancellationTokenSource developerReportCancellationToken = new CancellationTokenSource(); // Declare the CancellationTokenSource
        private ProjectVm projectVm { get; set; } = new ProjectVm();
        private UpworkProfileVM _upworkProfileData = new UpworkProfileVM();
        private ReportsVM reportVM { get; set; } = new ReportsVM();
        /// <summary>
        /// AttendanceLoader starts true, unlike IsLoading, EmployeesReportIsLoading and
        /// AttendanceLoaderAPILoading, which all start false.
        /// </summary>
        private bool IsLoading { get; set; } = false;
        private bool AttendanceLoader { get; set; } = true;
        /// <summary>
        /// The employee, developer and project reports page 50 records at a time, while attendance
        /// and profile use 10. Every current page number starts at 1.
        /// </summary>
        private int pageSizeEmployeeReport { get; set; } = 50; // Number of records per page
        private int pageSizeDeveloperReport { get; set; } = 50; // Number of records per page
        private int pageSizeProjectReport { get; set; } = 50; // Number of records per page
        private int currentPageEmployeeReport { get; set; } = 1;
        private int currentPageProfileReport { get; set; } = 1;
        private int currentPageAttendance { get; set; } = 1;
        private int pageSizeAttendance { get; set; } = 10;
        private int pageSizeProfileReport { get; set; } = 10;
        private int currentPageDeveloperReport { get; set; } = 1;
        private int currentPageProjectReport { get; set; } = 1;
        public AttendenceReportModel AttendenceReport { get; set; } = new AttendenceReportModel();
        /// <summary>
        /// DateTime.Now is read once, at construction, in local time. It does not advance while the
        /// component lives.
        /// </summary>
        public DateTime currentDate { get; set; } = DateTime.Now;
        public string teamMemberName { get; set; } = string.Empty;
        private CancellationTokenSource _cts = new CancellationTokenSource();
        private List<DeveloperReportForManagerModel> listOfStatuses = new List<DeveloperReportForManagerModel>();
        private ManagerProjectReportsVM projectReportsVM { get; set; } = new ManagerProjectReportsVM();
        /// <summary>
        /// Each start date defaults to midnight on day 1 of the current month, and each matching
        /// end date defaults to the construction time. A component created at 14:30 on day 17
        /// therefore covers day 1 at 00:00 through day 17 at 14:30.
        /// </summary>
        private DateTime TeamReportStartDate { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        private DateTime DeveloperReportStartDate { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        private DateTime ProfileReportStartDate { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        private DateTime FullReportStartDate { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        private DateTime TeamReportEndDate { get; set; } = DateTime.Now;
        /// <summary>
        /// As a Blazor parameter, a value passed by the parent component replaces this default of
        /// the current time.
        /// </summary>
        [Parameter]
        public DateTime selectedDate { get; set; } = DateTime.Now;
        private string searchValue { get; set; } = string.Empty;
        private string searchValuePayment { get; set; } = string.Empty;
        private string searchValueWorkInHand { get; set; } = string.Empty;


        /// <summary>
        /// The client report uses the same month-to-date default as the other report ranges.
        /// </summary>
        private DateTime ClientReporStartDate { get; set; } = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        private DateTime ClientReportEndDate { get; set; } = DateTime.Now;

        public List<MultipleUserAttendanceViewComponent.MultipleUserAttendanceReport> multipleUserAttendanceReports { get; set; } = new List<MultipleUserAttendanceViewComponent.MultipleUserAttendanceReport>();
        public AttendenceReportModel ReportModel { get; set; } = new AttendenceReportModel();
        private DateTime DeveloperReportEndDate { get; set; } = DateTime.Now;

        private DateTime ProfileReportEndDate { get; set; } = DateTime.Now;

        private DateTime FullReportEndDate { get; set; } = DateTime.Now;

        public ClientReportChartComponent.BarChart barChart { get; set; } = new ClientReportChartComponent.BarChart();


        private List<SelectModel> projectList { get; set; } = new List<SelectModel>();
        private List<SelectModel> clientList { get; set; } = new List<SelectModel>();
        private List<SelectModel> employeeList { get; set; } = new List<SelectModel>();
        private List<ReportResponse> fullreport { get; set; } = new List<ReportResponse>();
        /// <summary>
        /// Sorting starts ascending, with no column chosen and empty sort strings.
        /// </summary>
        private bool isAscending = true;
        private string currentSortColumn = "";
        private string sortColumn = string.Empty;
        private string sortOrder = string.Empty;
        private string EmployeeName = string.Empty;
        private bool isDisplay { get; set; } = false;

        /// <summary>
        /// The first tab shown is named "Attendence", spelled as the code has it.
        /// </summary>
        private string currentTab = "Attendence";
        /// <summary>
        /// The order of these six headers matters, because ColumnClasses is read against them by
        /// position.
        /// </summary>
        public IEnumerable<string> Headers { get; set; } = new List<string>
        {
            "Project Name",
            "Module",
            "Upwork Hours",
            "Fixed Billing Hours",
            "Billing Hours",
            "Non Billable Hours"
        };

        /// <summary>
        /// Read by position against Headers, these classes leave Project Name, Module and Upwork
        /// Hours unstyled. They mark Fixed Billing Hours and Billing Hours with text-success
        /// text-bold, and Non Billable Hours with text-danger. Adding or moving a header without
        /// changing this array shifts the styling onto the wrong column.
        /// </summary>
        private string[] ColumnClasses = new[]
        {
            "",
            "",
            "",
            "text-success text-bold", // Success color
            "text-success text-bold",
            "text-danger" // Danger color
        };
        private bool EmployeesReportIsLoading { get; set; } = false;

        private bool AttendanceLoaderAPILoading { get; set; } = false;


        /// <summary>
        /// Starts true.
        /// </summary>
        private bool shouldRender = true;
    }
}
