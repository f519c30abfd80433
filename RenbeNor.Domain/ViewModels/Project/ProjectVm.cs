/*
 * Gathers the state a project page binds to: project lists and forms, module edits, team members,
 * billing date ranges and details, role lists per department, and resource allocations. The
 * constructor and property initializers start almost every property as an empty object or list;
 * ModuleStatus, FilteredProjectsList and projectsList are left null. UpdateTableDataDetail copies
 * dataProjectResourceAllocations into projectDetailData, the list the table reads. Small helper
 * types describe date pickers and per-department role lists.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Projects;

namespace RenbeNor.Domain.ViewModels.Project
{
    public class ProjectVm
    {

        public ProjectVm()
        {
            // Target-typed new creates a DateProvider, whose SelectedDate starts null.
            SingleSelectedBillingDetailsDateTime = new();
            // SelectedBillingDetailsDateTime and employeeBillingDetailsDateTime are different
            // objects, so setting dates in one leaves the other unchanged.
            SelectedBillingDetailsDateTime = new RangeDatePicker();
            employeeBillingDetailsDateTime = new EmployeeBillingDetailDateRangePicker();
            ProjectsList = new List<ProjectModel>();
            addProjectModule = new AddProjectModule();
            ProjectModel = new ProjectModel();
            employeeCollection = new TeamLeadBAAndBD();
            addTeamMembers = new AddTeamMembersInProject();
            ProjectStatus = new List<ListItemModel>();
            ProjectStatuses = new List<ListItemModel>();
            HiringStatus = new List<ListItemModel>();
            HiringStatuses = new List<ListItemModel>();
            BilingStatuses = new List<ListItemModel>();
            BilingTypes = new List<ListItemModel>();
            PaymentStatus = new List<ListItemModel>();
            DomainType = new List<ProjectApplicationDomain>();
            ProjectResponseModel = new ProjectDeatilReponseModel();
            ProjectModule = new List<ProjectModule>();
            ClientsList = new List<ClientModel>();
            ProjectsList = new List<ProjectModel>();
            // UpdateProject, AddNewProject and editProject are three separate UpdateProjectVM
            // instances, so filling the add form does not alter the object an edit form is bound
            // to.
            UpdateProject = new UpdateProjectVM();
            AddNewProject = new UpdateProjectVM();
            EmployeeModel = new EmployeeModel();
            employeeStatus = new List<EmployeeDetails>();
            moduleDetails = new ModuleDetailsResponse();
            billingDetails = new List<BillingDetails>();
            teamLeadAndBAs = new List<TeamLeadAndBA>();
            TeamLeadersLists = new List<ListItemModel>();
            BusinessAnalystesLists = new List<ListItemModel>();
            ManagerList = new List<ListItemModel>();
            editModule = new ModuleDetails();
            statusModule = new ModuleStatusUpdate();
            notesModule = new UpdateProjectNotes();
            editProject = new UpdateProjectVM();
            pagination = new PaginationFilter();
            getProjectProductivities = new GetProjectProductivity();
            employeeLists = new List<ListItemModel>();
            assignedEmployeeLists = new List<MembersInProject>();
            TeamLeadAndBAsListItems = new List<ListItemModel>();
            teamLeadProjectsList = new List<UpdateProjectVM>();
            BillingHistoryResponse = new List<BillingHistoryResponse>();
            allDepartmentAssignedPersons = new List<AllDepartmentAssignedPersons>();
            // Starts empty; indexing a key that was never added throws KeyNotFoundException, so
            // use TryGetValue or ContainsKey to read it.
            DepartmentRoleLists = new Dictionary<string, DepartmentRoleList>();
        }
        public DateProvider SingleSelectedBillingDetailsDateTime { get; set; }
        public RangeDatePicker SelectedBillingDetailsDateTime { get; set; }
        public EmployeeBillingDetailDateRangePicker employeeBillingDetailsDateTime { get; set; }
        public ProjectDeatilReponseModel ProjectResponseModel { get; set; }


        public AddProjectModule addProjectModule { get; set; }
        public List<ProjectModule> ProjectModule { get; set; }
        public ProjectModel ProjectModel { get; set; }
        public List<ListItemModel> ProjectStatus { get; set; }
        public List<ListItemModel> ProjectStatuses { get; set; }
        public List<ListItemModel> HiringStatus { get; set; }
        public List<ListItemModel> HiringStatuses { get; set; }
        /// <summary>
        /// Not set in the constructor, so it is null until loaded, and enumerating it before then
        /// throws.
        /// </summary>
        public List<ListItemModel> ModuleStatus { get; set; }
        public List<ListItemModel> PaymentStatus { get; set; }
        public List<ListItemModel> BilingTypes { get; set; }
        public List<ListItemModel> BilingStatuses { get; set; }
        public List<ProjectApplicationDomain> DomainType { get; set; }

        public List<ProjectModel> ProjectsList { get; set; }
        public List<ProjectModel> FilteredProjectsList { get; set; }
        public UpdateProjectVM UpdateProject { get; set; }
        public UpdateProjectVM AddNewProject { get; set; }

        /// <summary>
        /// A separate property from ProjectsList, since C# names are case-sensitive; this one has
        /// no initial value and starts null.
        /// </summary>
        public List<ProjectModel> projectsList { get; set; }

        public List<ClientModel> ClientsList { get; set; }

        public EmployeeModel EmployeeModel { get; set; }

        public List<ListItemModel> employeeLists { get; set; }
        public List<ListItemModel> TeamLeadersLists { get; set; }
        public List<ListItemModel> BusinessAnalystesLists { get; set; }
        public List<ListItemModel> ManagerList { get; set; }
        public List<MembersInProject> assignedEmployeeLists { get; set; }


        public ModuleDetails editModule { get; set; }
        public ModuleStatusUpdate statusModule { get; set; }
        public UpdateProjectNotes notesModule { get; set; }
        public UpdateProjectVM editProject { get; set; }
        public TeamLeadBAAndBD employeeCollection { get; set; }
        public List<AllDepartmentAssignedPersons> allDepartmentAssignedPersons { get; set; }
        public AddTeamMembersInProject addTeamMembers { get; set; }
        public PaginationFilter pagination { get; set; }
        public List<EmployeeDetails> employeeStatus { get; set; }
        public ModuleDetailsResponse moduleDetails { get; set; }
        public List<BillingDetails> billingDetails { get; set; }
        public List<UpdateProjectVM> teamLeadProjectsList { get; set; }
        public List<TeamLeadAndBA> teamLeadAndBAs { get; set; }
        public List<ListItemModel> TeamLeadAndBAsListItems { get; set; }
        public GetProjectProductivity getProjectProductivities { get; set; }
        public List<BillingHistoryResponse> BillingHistoryResponse { get; set; }
        public Dictionary<string, DepartmentRoleList> DepartmentRoleLists { get; set; }

        /// <summary>The people allocated to the project, as loaded.</summary>
        public List<ProjectResourceAllocation> projectResourceAllocationsList { get; set; } = new List<ProjectResourceAllocation>();

        /// <summary>The allocations the filter lets through (all of them when it is blank).</summary>
        public IEnumerable<ProjectResourceAllocation> dataProjectResourceAllocations { get; set; } = new List<ProjectResourceAllocation>();

        /// <summary>The rows the allocation table and its PDF export show.</summary>
        public List<ProjectResourceAllocation> projectDetailData { get; set; } = new List<ProjectResourceAllocation>();

        /// <summary>Rebuilds the table rows from the filtered allocations.</summary>
        public void UpdateTableDataDetail()
        {
            // A null filter result falls back to an empty sequence, and ToList builds a new list.
            // If the filtered value is a deferred LINQ query, it runs now, and later changes to
            // its source do not reach the table until this method is called again. For example, if
            // dataProjectResourceAllocations yields two of five loaded allocations,
            // projectDetailData becomes those two rows.
            projectDetailData = (dataProjectResourceAllocations ?? Enumerable.Empty<ProjectResourceAllocation>()).ToList();
        }

    }



    /// <summary>
    /// A flat record of one project with lower-case member names. isActive, isBilling, hiringStatus
    /// and projectStatus are ints rather than bools or enums, and invoiceProjectID is typed object,
    /// so readers must check its runtime type before use.
    /// </summary>
    public class TeamLeadProjectsModel
    {
        public string clientName { get; set; }
        public int isActive { get; set; }
        public string createdBy { get; set; }
        public string updatedBy { get; set; }
        public DateTime createdTime { get; set; }
        /// <summary>
        /// A list of ids, so one project can carry several employees; it is null unless assigned.
        /// </summary>
        public List<string> employeeId { get; set; }
        public int id { get; set; }
        public int clientId { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string notes { get; set; }
        public string productionUrl { get; set; }
        public string stageUrl { get; set; }
        public int isBilling { get; set; }
        public int hiringStatus { get; set; }
        public int projectStatus { get; set; }
        public object invoiceProjectID { get; set; }
    }

    /// <summary>
    /// Pairs a start and an end DateProvider, both created up front so a date picker can bind to
    /// FromDate and ToDate at once. Nothing here checks that FromDate comes before ToDate.
    /// </summary>
    public class RangeDatePicker
    {
        public RangeDatePicker()
        {
            FromDate = new DateProvider();
            ToDate = new DateProvider();
        }
        public DateProvider FromDate { get; set; }
        public DateProvider ToDate { get; set; }
    }

    /// <summary>
    /// Keeps two values: SelectedDate is null until a date is picked, while dateTime is
    /// non-nullable and defaults to DateTime.MinValue. This class does not keep the two in step.
    /// </summary>
    public class DateProvider
    {
        public DateTime? SelectedDate { get; set; }
        public DateTime dateTime { get; set; }

    }

    /// <summary>
    /// Same shape as RangeDatePicker but a separate type, so the employee billing range in
    /// ProjectVm is its own object with its own two DateProvider values.
    /// </summary>
    public class EmployeeBillingDetailDateRangePicker
    {
        public EmployeeBillingDetailDateRangePicker()
        {
            FromDate = new DateProvider();
            ToDate = new DateProvider();
        }
        public DateProvider FromDate { get; set; }
        public DateProvider ToDate { get; set; }
    }

    /// <summary>
    /// Holds the manager, team lead and business analyst options for one dictionary entry; the
    /// property initializers mean a newly added entry starts with three empty lists.
    /// </summary>
    public class DepartmentRoleList
    {
        public List<ListItemModel> Managers { get; set; } = new List<ListItemModel>();
        public List<ListItemModel> TeamLeads { get; set; } = new List<ListItemModel>();
        public List<ListItemModel> BusinessAnalysts { get; set; } = new List<ListItemModel>();
    }
}
