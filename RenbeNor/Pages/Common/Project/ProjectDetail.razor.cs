/*
 * Backs an authorized, routed Blazor page that shows one project by its route id. On
 * initialization it loads technologies, the user's department, the project record, lead lists,
 * team members, module, billing and employee-status data, lookup lists, sales persons, billing
 * history and application domains, one after another. Each loader writes into the shared projectVm
 * view model that the markup binds to. Module and billing totals are derived from that model in
 * OnParametersSet, which the module loader also calls directly after refreshing its data. Member
 * pickers, the inter-department toggle and several lookups act on the same model after the page is
 * loaded.
 */
#nullable disable
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Application.Interfaces.IServices.ICommon;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.ISetting;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Application.Validators.Common;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Enum;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Constants.Application;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.Project
{
    [Authorize]
    [Authorize(Policy = "IsAdminBDMTLHODPM")]
    [Layout(typeof(_managerLayout))]
    [Route("/Project/ProjectDetails/{ProjectID}")]
    public partial class ProjectDetail
    {
        /// <summary>
        /// Set to true only when GetProjectById returns no model; nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool projectNotFound { get; set; }
        public bool isSubmitting { get; set; }
        private ElementReference updateProjectCanvasRef;
        private ElementReference updateProjectCanvasRef1;
        private ElementReference AddProjectCanvasRefs;
        private ElementReference AddProjectCanvasRefs1;
        private ElementReference AssignMemeberCanvasRefs;
        private ElementReference notesProjectCanvasRef;
        /// <summary>
        /// GetSelectedMember treats a null list as "offer no suggestions", and ItemAddedMethod
        /// appends free-text entries to it.
        /// </summary>
        private IList<ListItemModel> _selectedMember;
        private IList<ListItemModel> _selectedAddMember;
        private List<SelectModel> ClientList;
        private IList<Domain.Models.Technology.SelectList> _selectedtech;
        private IList<Domain.Models.Technology.SelectList> _selectedtechlist;
        private IList<ProjectApplicationDomain> _selectedUpdDomain;
        private IList<ProjectApplicationDomain> _selectedDomain;
        /// <summary>
        /// Route text is parsed with Convert.ToInt32 in many places, so non-numeric text throws
        /// FormatException wherever it is converted.
        /// </summary>
        [Parameter]
        public string ProjectID { get; set; }
        [Inject]
        private IProjectService projectService { get; set; }
        [Inject]
        protected IProjectDetailService projectdetailService { get; set; }
        [Inject]
        protected IJSRuntime jSRuntime { get; set; }
        [Inject]
        private IClientService _clientService { get; set; }
        [Inject]
        private ISettingService settingService { get; set; }
        [Inject]
        protected IEmployeeService employeeService { get; set; }
        [Inject]
        protected IMapper _mapper { get; set; }
        [Inject]
        private AuthenticationStateProvider authenticationStateProvider { get; set; }
        [Inject]
        private ToastService ToastService { get; set; }
        [Inject]
        protected IDepartmentService departmentService { get; set; }
        [Inject]
        protected IUserProfileService userProfileService { get; set; }
        [Inject]
        private ICommonService commonService { get; set; }
        /// <summary>
        /// Display strings built by SumDecimalTimes in OnParametersSet: the first three come from
        /// module results, the other four from billing rows. They stay null until those collections
        /// exist.
        /// </summary>
        private string TotalApprovedHours { get; set; }
        private string TotalBilledHours { get; set; }
        private string TotalOfflineHours { get; set; }
        private string TotalUpWorkHours { get; set; }
        private string TotalFixedHours { get; set; }
        private string TotalBillingHours { get; set; }
        private string TotalNonBillingHours { get; set; }
        private Microsoft.AspNetCore.Authorization.AuthorizationResult _AuthorizationResult;
        /// <summary>
        /// Created on the first render only, so it is still null while OnInitializedAsync runs and
        /// during that first render.
        /// </summary>
        private JSInterop jsInterop { get; set; }
        /// <summary>
        /// A second injection of the same service type as jSRuntime; only jSRuntime is passed to
        /// JSInterop.
        /// </summary>
        [Inject]
        protected IJSRuntime jsRuntime { get; set; }
        private string errorMessage { get; set; }
        private string ModuleID { get; set; }
        /// <summary>
        /// Set by the module loader, for example 45 records with pageSize 10 gives Ceiling(4.5) = 5
        /// pages.
        /// </summary>
        private int totalPages { get; set; }
        private int totalRecords { get; set; }

        /// <summary>
        /// Paging is one-based, so page 1 is the first page.
        /// </summary>
        private bool IsFirstPage() => currentPage == 1;
        private int projectId { get; set; }
        public int DocumentProjectID { get; set; }
        public string DepartmentId { get; set; }
        /// <summary>
        /// Runs once per component instance. Each load is awaited in turn, so the wait is the sum
        /// of every call, and IsLoading stays true until the last one finishes or one of them
        /// throws.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {

            try
            {
                // Only the indented line depends on the check, so _selectedtech gets a new list
                // while _selectedtechlist is still null, as on first initialization.
                // _selectedtechlist is then replaced every time.
                if (_selectedtechlist == null)
                    _selectedtech = new List<Domain.Models.Technology.SelectList>();
                _selectedtechlist = new List<Domain.Models.Technology.SelectList>();
                // The end date must be set before the module, billing and employee-status loaders
                // copy it into their filters as EndDate.
                projectVm.SelectedBillingDetailsDateTime.ToDate.dateTime = DateTime.Now;
                IsLoading = true;
                userProfileVM.Technologies = await GetTechnologies();
                // The order of these calls matters. DepartmentId goes first because
                // GetProjectDetailsById sends it. Project details come next because later steps
                // read projectVm.ProjectModel. The module load recomputes the totals through
                // OnParametersSet. Any exception stops the remaining loads, clears the loading
                // flag and shows only the message.
                DepartmentId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                await GetProjectDetailsById(ProjectID);
                await GetTeamLeadAndBDMListByDepartment();
                await GetTeamMembersInProject();
                await GetProjectModuleDetailsByProjectId();
                await GetProjectProductivity();
                await LoadProjectData();
                await GetAllDepartment();
                await GetProjectEmployeeStatusByProjectId();
                await GetProjectBillingDetailsByProjectId();
                await GetSalesPerson();
                // ProjectID is parsed again here; a non-numeric id would already have thrown in an
                // earlier loader.
                await GetBillingHistory(Convert.ToInt32(ProjectID));
                await GetDomainType();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// JSInterop needs a rendered page, so it is built here rather than during initialization.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                jsInterop = new JSInterop(jSRuntime);
            }
        }
        /// <summary>
        /// Blazor calls this after OnInitializedAsync completes and whenever parameters change, and
        /// the module loader also calls it by hand. Billing rows load after module details during
        /// initialization. Their totals therefore reflect the new rows only after a later call,
        /// such as the one Blazor makes once initialization ends.
        /// </summary>
        protected override void OnParametersSet()
        {
            try
            {
                if (projectVm?.moduleDetails.results != null)
                {
                    // Each column is cast to double because SumDecimalTimes takes a sequence of
                    // doubles.
                    TotalApprovedHours = SumDecimalTimes(projectVm.moduleDetails.results.Select(mh => (double)mh.EstimatedHours));
                    TotalBilledHours = SumDecimalTimes(projectVm.moduleDetails.results.Select(h => (double)h.BilledHours));
                    TotalOfflineHours = SumDecimalTimes(projectVm.moduleDetails.results.Select(mh => (double)mh.NonBillableHours));
                }

                if (projectVm?.billingDetails != null)
                {
                    TotalUpWorkHours = SumDecimalTimes(projectVm.billingDetails.Select(mh => (double)mh.UpworkHours));
                    TotalFixedHours = SumDecimalTimes(projectVm.billingDetails.Select(mh => (double)mh.FixedHours));
                    TotalBillingHours = SumDecimalTimes(projectVm.billingDetails.Select(mh => (double)mh.TotalBilledHours));
                    TotalNonBillingHours = SumDecimalTimes(projectVm.billingDetails.Select(mh => (double)mh.NonBillableHours));

                }
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Fills the department's client list and five lookup lists. A null Model becomes an empty
        /// list, so dropdowns bind to an empty list rather than null. A null client response leaves
        /// ClientList as it was. Any exception is toasted here, so OnInitializedAsync goes on with
        /// its later loads, but the lookups after the failing one are skipped.
        /// </summary>
        private async Task LoadProjectData()
        {
            try
            {
                // The department id is read again from the authentication state instead of from
                // the DepartmentId property.
                string departmentId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                PaginationModel pagedFilter = new PaginationModel
                {
                    DepartmentId = Convert.ToInt32(departmentId),
                };
                var response = await _clientService.GetClientsByDepartmentAsync(departmentId);
                if (response != null)
                {
                    if (response.Model != null)
                    {
                        ClientList = response.Model;
                    }
                    else
                    {
                        ClientList = new List<SelectModel>();
                    }
                }
                var responseHiringStatus = await projectdetailService.GetHiringStatus();
                projectVm.HiringStatus = (responseHiringStatus.Model != null ? responseHiringStatus.Model : new List<ListItemModel>());
                var responseModuleStatus = await projectdetailService.GetModuleStatus();
                projectVm.ModuleStatus = (responseModuleStatus.Model != null ? responseModuleStatus.Model : new List<ListItemModel>());
                var responseBillingType = await projectdetailService.GetBillingType();
                projectVm.BilingTypes = (responseBillingType.Model != null ? responseBillingType.Model : new List<ListItemModel>());
                var responseProjectStatus = await projectdetailService.GetProjectStatus();
                projectVm.ProjectStatus = (responseProjectStatus.Model != null ? responseProjectStatus.Model : new List<ListItemModel>());

                var responsePaymentStatus = await projectdetailService.GetPaymentStatus();
                projectVm.PaymentStatus = (responsePaymentStatus.Model != null ? responsePaymentStatus.Model : new List<ListItemModel>());

            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Makes two requests: read-only details into ProjectModel and an editable copy into
        /// editProject. Exceptions only reach the console, so initialization goes on with whatever
        /// projectVm already holds.
        /// </summary>
        private async Task GetProjectDetailsById(string ProjectId)
        {
            try
            {
                int projectId = Convert.ToInt32(ProjectId);
                var response = await projectdetailService.GetProjectDetailsById(projectId, Convert.ToInt32(DepartmentId));
                var responseById = await projectdetailService.GetProjectById(projectId);
                if (responseById.Model != null)
                {
                    projectVm.editProject = responseById.Model;
                }
                else
                {
                    projectNotFound = true;
                    // An empty edit model keeps the edit form bound to an object even when the
                    // project does not exist.
                    projectVm.editProject = new UpdateProjectVM();
                }

                if (response.Model != null)
                {
                    // A Model of any other type leaves ProjectModel unchanged and shows no
                    // message.
                    if (response.Model is ProjectModel)
                    {
                        var project = response.Model as ProjectModel;
                        if (project != null)
                        {
                            projectVm.ProjectModel = project;

                            // This runs before GetTeamLeadAndBDMListByDepartment, so role lookups
                            // use whatever lead lists projectVm already has. OnInitializedAsync
                            // calls GetTeamMembersInProject again once those lists are loaded.
                            await GetTeamMembersInProject();
                        }
                        else
                        {
                            ToastService.ShowToast(response.Message, ToastType.Error);
                        }

                    }

                }
                else
                {
                    // An empty model lets StatusValue and the bindings read default values instead
                    // of a null when the service returns no model.
                    projectVm.ProjectModel = new ProjectModel();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An unexpected error occurred: {ex.Message}");
            }
        }
        /// <summary>
        /// Requests one page of modules using currentPage, pageSize, searchValue and the selected
        /// date range, then recomputes the totals and re-renders.
        /// </summary>
        private async Task GetProjectModuleDetailsByProjectId()
        {
            int ProjectId = Convert.ToInt32(this.ProjectID);
            PaginationModel filter = new PaginationModel
            {
                ProjectId = ProjectId,
                PageNumber = currentPage,
                PageSize = pageSize,
                StartDate = projectVm.SelectedBillingDetailsDateTime.FromDate.dateTime,
                EndDate = projectVm.SelectedBillingDetailsDateTime.ToDate.dateTime,
                SearchValue = searchValue
            };
            var response = await projectdetailService.GetProjectModuleDetailsByProjectId(filter);
            if (response.Model != null)
            {
                projectVm.moduleDetails = response.Model;
                totalRecords = response.Model.totalCount;
                totalPages = (int)Math.Ceiling(totalRecords / (double)pageSize);
                OnParametersSet();
                StateHasChanged();
            }
            else
            {
                // Writes into the existing moduleDetails object, and totalRecords and totalPages
                // keep their previous values.
                projectVm.moduleDetails.results = new List<ModuleDetails>();
                OnParametersSet();
            }
            StateHasChanged();
        }
        /// <summary>
        /// Billing rows for the selected range. The start date comes from FromDate.SelectedDate
        /// here, while the module query uses FromDate.dateTime.
        /// </summary>
        private async Task GetProjectBillingDetailsByProjectId()
        {
            
            int ProjectId = Convert.ToInt32(ProjectID);
            PaginationModel filter = new PaginationModel
            {
                ProjectId = ProjectId,
                StartDate = projectVm.SelectedBillingDetailsDateTime.FromDate.SelectedDate,
                EndDate = projectVm.SelectedBillingDetailsDateTime.ToDate.dateTime
            };
            var response = await projectdetailService.GetProjectBillingDetailsByProjectId(filter);
            if (response.Model != null)
            {
                projectVm.billingDetails = response.Model;
            }
            else
            {
                projectVm.billingDetails = new List<BillingDetails>();
            }

        }
        /// <summary>
        /// Uses the same date pair as the billing query. A null Model becomes an empty list so the
        /// status table always has a collection.
        /// </summary>
        private async Task GetProjectEmployeeStatusByProjectId()
        {
            int ProjectId = Convert.ToInt32(ProjectID);
            PaginationModel filter = new PaginationModel
            {
                ProjectId = ProjectId,
                StartDate = projectVm.SelectedBillingDetailsDateTime.FromDate.SelectedDate,
                EndDate = projectVm.SelectedBillingDetailsDateTime.ToDate.dateTime,

            };
            var response = await projectdetailService.GetProjectEmployeeStatusByProjectId(filter);
            if (response.Model != null)
            {
                projectVm.employeeStatus = response.Model;
            }
            else
            {
                projectVm.employeeStatus = new List<EmployeeDetails>();
            }
        }
        /// <summary>
        /// Reads the department from the authentication state on every call and sends it with the
        /// project id.
        /// </summary>
        private async Task GetTeamMembersInProject()
        {
            int depId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
            int ProjectId = Convert.ToInt32(this.ProjectID);
            PaginationModel filter = new PaginationModel
            {
                ProjectId = ProjectId,
                DepartmentId = depId,
            };
            var response = await projectdetailService.GetTeamMembersInProject(filter);
            // When no members come back, the resource allocation list keeps its earlier contents.
            if (response.Model == null)
                projectVm.assignedEmployeeLists = new List<MembersInProject>();
            if (response.Model != null)
            {
                // The role lookups below compare employeeId with each lead list's Value and need
                // TeamLeadersLists, BusinessAnalystesLists and ManagerList to be non-null. A
                // member in several lists takes the first match in the order Team Lead, BDM,
                // Manager, and one in none gets an empty role.
                projectVm.assignedEmployeeLists = response.Model;
                // The same people fill the resource table (its filter and PDF), each with the role
                // of the lead list they are in.
                projectVm.projectResourceAllocationsList = response.Model.Select(e => new ProjectResourceAllocation
                {
                    ResourceName = e.fullName,
                    RoleName = projectVm.TeamLeadersLists.Any(l => l.Value == e.employeeId) ? "Team Lead"
                        : projectVm.BusinessAnalystesLists.Any(l => l.Value == e.employeeId) ? "BDM"
                        : projectVm.ManagerList.Any(l => l.Value == e.employeeId) ? "Manager" : "",
                    Technology = "",
                    InteractionType = "",
                }).ToList();
                GetFilteredList(null);
                projectVm.assignedEmployeeLists.Select(e => new ListItemModel
                {
                    Text = e.fullName,
                    Value = e.employeeId,
                    Selected = true
                }).ToList();
            }
        }
        /// <summary>
        /// Only a ModuleDetails result replaces editModule. Any other type just logs to the
        /// console, and a service exception becomes a toast.
        /// </summary>
        private async Task GetModuleById(string moduleId)
        {
            try
            {
                var responseModel = await projectdetailService.GetProjectModuleById(moduleId);
                var model = responseModel.Model;

                if (model is ModuleDetails module)
                {
                    projectVm.editModule = module;
                }
                else
                {
                    Console.WriteLine("Unexpected model type received.");
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// An empty CreatedBy is turned into an ArgumentException, which the catch below shows as a
        /// toast, so no employee request is sent.
        /// </summary>
        private async Task GetEmployeeById()
        {
            try
            {
                string createdBy = projectVm.ProjectResponseModel.ProjectModels.CreatedBy;
                if (string.IsNullOrEmpty(createdBy))
                {
                    throw new ArgumentException("CreatedBy property cannot be null or empty.");
                }
                var response = await employeeService.GetEmployeeByIdAsync(createdBy);

                if (response.Model != null)
                {
                    projectVm.EmployeeModel = response.Model;
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Linear search over projectVm.ClientsList that returns null when no client has the id;
        /// the list itself must not be null.
        /// </summary>
        private string GetClientName(int clientId)
        {
            foreach (var client in projectVm.ClientsList)
            {
                if (client.Id == clientId)
                {
                    return client.Name;
                }
            }
            return null;
        }
        /// <summary>
        /// Maps stored status codes to labels, for example 2 gives "Open", while 0 or 4 give
        /// "Unknown".
        /// </summary>
        public string GetStatusText(int value)
        {
            return value switch
            {
                1 => "Hold",
                2 => "Open",
                3 => "Complete",
                _ => "Unknown" // Default case for unexpected values
            };
        }
        private int StatusValue
        {
            get { return projectVm.ProjectModel.ProjectStatus; }
        }
        private IList<ListItemModel> _selectedUpdate;

        /// <summary>
        /// Suggests leads, BDMs and managers whose Text contains searchText case-insensitively,
        /// leaving out those already in _selectedMember and sorting by Text. For example "an" over
        /// "Anna" and "Ravi" returns only "Anna" unless she is already selected. A name present in
        /// two lists appears twice, and ManagerList is not null-checked like the other two.
        /// </summary>
        private async Task<IEnumerable<ListItemModel>> GetSelectedMember(string searchText)
        {
            try
            {
                if (projectVm == null || projectVm.TeamLeadersLists == null || projectVm.BusinessAnalystesLists == null)
                {
                    return Enumerable.Empty<ListItemModel>();
                }
                var data = projectVm.TeamLeadersLists.Concat(projectVm.BusinessAnalystesLists).Concat(projectVm.ManagerList).ToList();
                var result = data.Where(x => _selectedMember != null && !_selectedMember.Any(sp => sp.Value == x.Value))
                               .Where(x => x.Text != null && x.Text.ToLower().Contains(searchText.ToLower()))
                               .OrderBy(x => x.Text)
                               .ToList();
                return await Task.FromResult(result.ToList());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Free-text entries all get Value "0", so after one is added GetSelectedMember also hides
        /// any list item whose Value is "0".
        /// </summary>
        public Task<ListItemModel> ItemAddedMethod(string searchText)
        {
            var item = new ListItemModel { Value = "0", Text = searchText };
            _selectedMember.Add(item);
            StateHasChanged();
            return Task.FromResult(item);
        }
        private ProjectApplicationDomain _selectedDomainType;

        /// <summary>
        /// Toggles inter-department mode. Turning it off resets the active form's departmentIds to
        /// the admin service's selected department, and AddOrEdit picks the add form over the
        /// update form. Sales persons and lead lists are then reloaded for the new scope. Being
        /// async void, callers cannot await it, and the final StateHasChanged re-renders once both
        /// reloads finish.
        /// </summary>
        private async void IsInterdepartmentChange()
        {
            IsInterDepartment = !IsInterDepartment;
            if (IsInterDepartment == false)
            {
                var depId = Convert.ToInt32(adminService.SelectedDepartMent);
                UpdateProjectVM project = AddOrEdit ? projectVm.AddNewProject : projectVm.UpdateProject;
                project.departmentIds.Clear();
                project.departmentIds.Add(depId);
            }
            await GetSalesPerson();
            await GetTeamLeadAndBDMListByDepartment();
            StateHasChanged();
        }
        /// <summary>
        /// A null Model leaves DomainType unchanged. A Model that is not a
        /// List&lt;ProjectApplicationDomain&gt; throws InvalidCastException, which becomes a toast.
        /// </summary>
        private async Task GetDomainType()
        {
            try
            {
                var list = await projectService.GetApplicationDomain();
                if (list.Model != null)
                {
                    projectVm.DomainType = (List<ProjectApplicationDomain>)list.Model;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }


    }
}
