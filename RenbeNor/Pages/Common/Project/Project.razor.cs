/*
 * Code-behind for the project list page: it loads a paged, sortable and filterable list of
 * projects for the selected department, and lets the user add, edit, change the status of and
 * delete projects. OnInitializedAsync checks the user's authorization, loads the first page and
 * then each lookup list one after another. The date, sort and filter handlers update the shared
 * paging, sort and filter fields and call GetProjectsList, which builds its query from those
 * fields. Each load attaches a JavaScript change listener to every row's status control, and that
 * listener calls back into OnProjectStatusChange. OnParametersSetAsync can pre-fill and open the
 * add form from a lead that was handed over through sessionStorage. Deleting takes two calls:
 * ConfirmDeleteUserProject stores the id, and DeleteConfirmationYesClick acts on it.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Application.Interfaces.IServices.ICommon;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Constant;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Constant;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Project;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using RenbeNor.Application.Interop.JsInterop;

namespace RenbeNor.Pages.Common.Project
{
    [Route("/Project/Projects")]
    [Layout(typeof(_managerLayout))]
    [Authorize]
    [Authorize(Policy = "IsAll")]
    public partial class Project : ComponentBase
    {
        [Inject] IProjectService projectService { get; set; }
        [Inject] private ToastService ToastService { get; set; }
        [Inject] private IClientService clientService { get; set; }
        [Inject] private ICommonService commonService { get; set; }
        [Inject] protected IProjectDetailService projectdetailService { get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }
        [Inject] private IAuthorizationService AuthorizationService { get; set; }
        [Inject] private IMapper mapper { get; set; }
        [Inject] private IConfiguration Configuration { get; set; }
        [Inject] protected IJSRuntime jsRuntime { get; set; }
        [Inject] protected IDepartmentService departmentService { get; set; }
        [Inject] protected IEmployeeService employeeService { get; set; }
        [Inject] protected IUserProfileService userProfileService { get; set; }
        /// <summary>
        /// ConfirmDeleteUserProject writes this and DeleteConfirmationYesClick reads it. A value of
        /// zero or below makes the delete do nothing.
        /// </summary>
        private int DeleteProjectId { get; set; }
        private int selectedShowEntries { get; set; }
        /// <summary>
        /// Both counts come from the last successful list load. For example, 41 records with a page
        /// size of 10 give Math.Ceiling(4.1) = 5 pages.
        /// </summary>
        private int totalRecords { get; set; }
        private int totalPages { get; set; }
        public int projectId { get; set; }
        /// <summary>
        /// This wraps the startDate field. The pagination query reads the wrapper, so each date
        /// handler sets it before reloading.
        /// </summary>
        private DateTime? StartDate
        {
            get => startDate;
            set => startDate = value;
        }

        /// <summary>
        /// GetProjectsList sets this to Utility.DepartmentId when that value is positive, and
        /// otherwise to the department id parsed from the user's claims.
        /// </summary>
        private int departmentId { get; set; }
        private string selectedDesignation { get; set; }
        /// <summary>
        /// Read once during initialization. OnProjectStatusChange reads the user id again into a
        /// local variable instead of using this field.
        /// </summary>
        private string userId { get; set; }
        ElementReference notesProjectCanvasRef;
        ElementReference updateProjectCanvasRef;
        ElementReference addProjectCanvasRef;
        ElementReference fileUploadRef;
        ElementReference downloadRef;
        /// <summary>
        /// _selectedMember and _selectedUpdDomain are filled by EditProject for the update form.
        /// _selectedDomain is filled from sessionStorage when a lead opens the add form.
        /// </summary>
        private IList<ListItemModel> _selectedMember = new List<ListItemModel>();
        private IList<ListItemModel> _selectedAddMember = new List<ListItemModel>();
        private IList<ProjectApplicationDomain> _selectedDomain = new List<ProjectApplicationDomain>();
        private IList<ProjectApplicationDomain> _selectedUpdDomain = new List<ProjectApplicationDomain>();
        /// <summary>
        /// Holds the result of checking the "IsTeamLead" policy against the signed-in user during
        /// initialization.
        /// </summary>
        private AuthorizationResult _teamLeadAuthorizationResult;
        [Required]
        private IList<SelectList> _selectedtech = new List<SelectList>();
        private IList<SelectList> _selectedtechlist = new List<SelectList>();
        private JSInterop jsInterop { get; set; }
        /// <summary>
        /// When the list is empty, totalPages is 0, so IsFirstPage is true and IsLastPage is false
        /// while currentPage is 1.
        /// </summary>
        private bool IsFirstPage() => currentPage == 1;
        private bool IsLastPage() => currentPage == totalPages;
        private bool IsInvalid { get; set; }
        /// <summary>
        /// Passed with every list query. While it is false, a billing status of 3 is reset to 0
        /// before each load.
        /// </summary>
        private bool IsFilteredProject { get; set; } = false;
        public bool isUpdateButtonDisable { get; set; }
        private AuthorizationResult _AuthorizationResult;
        public int DocumentProjectID { get; set; }
        private string SelectedStatus { get; set; }
        public string OpenAddModalForLead { get; set; }
        private LeadModel UpdateLeadModel { get; set; }
        /// <summary>
        /// This wraps selectedId. It holds the id of the project whose status change is in progress
        /// and is null when none is. HandleProjectStatusChange sets it and clears it on every exit
        /// path.
        /// </summary>
        private int? UpdatingProjectId
        {
            get => selectedId;
            set => selectedId = value;
        }

        /// <summary>
        /// Runs the loads in a fixed order and awaits each one. If any of them throws, the
        /// remaining loads are skipped and the exception message is shown as an error toast.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                if (_selectedtechlist == null)
                    _selectedtech = new List<SelectList>();
                _selectedtechlist = new List<SelectList>();
                IsLoading = true;
                string role = await Helper.GetRole(authenticationStateProvider);
                var authState =
                    await authenticationStateProvider.GetAuthenticationStateAsync();
                var user = authState.User;
                // The policy is checked against the ClaimsPrincipal from the current
                // authentication state, not against the role string read just before it.
                _teamLeadAuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsTeamLead");
                userId = await Helper.GetUserIdAsync(authenticationStateProvider);
                // The first load uses the defaults of GetProjectsList, which sort by createdTime
                // in descending order.
                await GetProjectsList();
                await GetClientsByDepartment();
                await GetProjectStatus();
                await GetHiringStatus();
                await GetHiringStatuses();
                await GetBilingStatus();
                await GetBilingType();
                await GetDomainType();
                await GetTeamLeadAndBDMListByDepartment();
                await GetAllDepartment();
                await GetSalesPerson();
                // GetTechnologies returns the list, and that list is stored on the profile view
                // model.
                userProfileVM.Technologies = await GetTechnologies();
                await ChangeEventAsync();
                IsLoading = false;
            }
            catch (Exception e)
            {
                // Clears the loading flag so the page does not stay in its loading state after a
                // failure.
                IsLoading = false;
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Clearing the start date also clears the end date and disables its picker. Either way the
        /// list goes back to page 1 and is loaded again.
        /// </summary>
        private async void StartDateChanged(DateTime? startDate)
        {
            currentPage = 1;
            if (!startDate.HasValue)
            {
                StartDate = null;
                EndDate = null;
                disableEndDate = true;
                await GetProjectsList(currentSortColumn, sortOrder);
            }
            else
            {
                // A non-null date enables the end-date picker again, in case an earlier clear had
                // disabled it.
                StartDate = startDate;
                disableEndDate = false;
                if (StartDate.HasValue)
                {
                    await HandleFromChange(StartDate.Value);
                }
            }
        }
        /// <summary>
        /// Changing the end date resets paging to the first page. A cleared end date reloads the list
        /// without it.
        /// </summary>
        private async void EndDateChanged(DateTime? endDate)
        {
            // Going back to page 1 keeps the page number in range when the new date filter returns
            // fewer pages.
            currentPage = 1;
            EndDate = endDate;
            disableEndDate = false;

            if (EndDate.HasValue)
            {
                // A set end date goes to HandleToChange. A cleared end date reloads the list here
                // with the current sort column and order.
                await HandleToChange(EndDate.Value);
            }
            else
            {
                await GetProjectsList(currentSortColumn, sortOrder);
            }
        }
        /// <summary>
        /// Task.Delay(1) makes the method yield before the reloads start. Billing statuses are then
        /// fetched again before the list is reloaded with the current sort.
        /// </summary>
        private async Task GetFilteredProjects()
        {
            await Task.Delay(1);
            await GetBilingStatus();
            await GetProjectsList(currentSortColumn, sortOrder);
        }

        /// <summary>
        /// The JSInterop wrapper is created on the first render only, because Blazor allows
        /// JavaScript interop only after the component has rendered.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                jsInterop = new JSInterop(jsRuntime);
            }
        }
        /// <summary>
        /// Runs whenever parameters are set. Only the exact sessionStorage value "true" for the
        /// "openModal" key starts the lead hand-over.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                var openModalTask = jsRuntime.InvokeAsync<string>("sessionStorage.getItem", "openModal");
                OpenAddModalForLead = await openModalTask;
                if (OpenAddModalForLead == "true")
                {
                    string leadModelJson = await jsRuntime.InvokeAsync<string>("sessionStorage.getItem", "leadModel");
                    if (!string.IsNullOrEmpty(leadModelJson))
                    {
                        UpdateLeadModel = System.Text.Json.JsonSerializer.Deserialize<LeadModel>(leadModelJson);

                        // Convert.ToInt32 returns 0 for a null string and throws FormatException
                        // for text that is not numeric. That exception is caught below and shown
                        // as a toast.
                        int depId = Convert.ToInt32(adminService.SelectedDepartMent);
                        projectVM.AddNewProject.departmentIds.Clear();
                        projectVM.AddNewProject.departmentIds.Add(depId);

                        // The lead's selected skills, description and hiring platform become the
                        // new project's technologies, description and hiring status. The
                        // description is also pushed into the rich-text editor so the editor
                        // matches the model.
                        projectVM.AddNewProject.Selectedtech = UpdateLeadModel.SelectedSkills;
                        projectVM.AddNewProject.Description = UpdateLeadModel.Description;
                        await jsRuntime.InvokeVoidAsync("CKEditorInterop.setData", "addDescription", UpdateLeadModel.Description); // its editor is made already
                        projectVM.AddNewProject.HiringStatus = UpdateLeadModel.HiringPlatform;
                        // The new project's status is always set to 2 when it comes from a lead.
                        projectVM.AddNewProject.ProjectStatus = 2;
                        string domainJson = await jsRuntime.InvokeAsync<string>("sessionStorage.getItem", "selectedDomain");
                        if (!string.IsNullOrEmpty(domainJson))
                        {
                            // Replaces any domains selected earlier with the list stored for the
                            // lead.
                            _selectedDomain = System.Text.Json.JsonSerializer.Deserialize<IList<ProjectApplicationDomain>>(domainJson);
                        }
                        string salePersonNameJson = await jsRuntime.InvokeAsync<string>("sessionStorage.getItem", "salePersonName");
                        if (!string.IsNullOrEmpty(salePersonNameJson))
                        {
                            // The value comes from the deserialized lead. The "salePersonName"
                            // entry only decides whether it is copied.
                            projectVM.AddNewProject.SalesPerson = UpdateLeadModel.SalesPersonId; // the select's options are user ids
                        }
                    }
                    // The add form opens even when no lead JSON was stored. All four keys are then
                    // removed so the form does not open again on the next parameter set. If an
                    // earlier step throws, the keys stay and the hand-over is tried again on the
                    // next parameter set.
                    await jsRuntime.InvokeVoidAsync("openUpsertStatusModal", "AddNewProjectModal");
                    await jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", "openModal");
                    await jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", "leadModel");
                    await jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", "selectedDomain");
                    await jsRuntime.InvokeVoidAsync("sessionStorage.removeItem", "salePersonName");
                    
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Builds a query from the page's filter, sort and paging fields, loads one page of
        /// projects, and recalculates the page count. With no arguments it sorts by createdTime in
        /// descending order.
        /// </summary>
        private async Task GetProjectsList(string sortColumn = "createdTime", string sortOrder = "desc")
        {
            try
            {
                isLoading = true;
                int storedDepartmentId = Utility.DepartmentId;
                string depId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                // A billing status of 3 is kept only for filtered-project queries.
                if (Bilingstatus == 3 && IsFilteredProject == false)
                {
                    Bilingstatus = 0;
                }
                // If the department claim does not parse as an integer, no request is sent and
                // isLoading stays true.
                if (int.TryParse(depId, out int parsedDepartmentId))
                {
                    departmentId = storedDepartmentId > 0 ? storedDepartmentId : parsedDepartmentId;

                    // The query takes its department from adminService.SelectedDepartMent, not
                    // from departmentId, and its team admin from the selected manager.
                    var pagination = new PaginationModel
                    {
                        DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                        SearchValue = searchText,
                        SortColumn = sortColumn,
                        SortOrder = sortOrder,
                        PageNumber = currentPage,
                        PageSize = pageSize,
                        ProjectStatus = projectStatus,
                        Designation = selectedDesignation,
                        HiringStatus = HiringStatus,
                        BilingStatus = Bilingstatus,
                        StartDate = StartDate,
                        EndDate = EndDate,
                        TeamAdminId = adminService.SelectedManager,
                        IsFilteredProject = IsFilteredProject,
                    };
                    // The token source is created the first time it is needed and then reused for
                    // every later load.
                    if (projectsListCancellationToken == null)
                        projectsListCancellationToken = new CancellationTokenSource();
                    var response = await projectService.GetAllProjects(pagination, projectsListCancellationToken.Token);
                    if (response.Model != null)
                    {
                        projectVM.ProjectsList = response.Model.Results;
                        totalRecords = response.Model.TotalCount;
                        totalPages = (int)Math.Ceiling((double)totalRecords / pageSize);
                        // A listener is attached to each row's "projectStatus_{id}" element after
                        // every load, each time with a new DotNetObjectReference. This lets status
                        // changes made in the browser reach OnProjectStatusChange.
                        foreach (var project in projectVM.ProjectsList)
                        {
                            var elementId = $"projectStatus_{project.Id}";
                            await jsRuntime.InvokeVoidAsync("attachOnChangeEventListener", elementId, DotNetObjectReference.Create(this));
                        }
                        isLoading = false;
                        StateHasChanged();
                    }
                    else if (response.Message[0].Equals("The operation was canceled.") == false)
                    {
                        projectVM.ProjectsList = new List<ProjectModel>();
                        totalRecords = 0;
                        totalPages = 0;
                        isLoading = false;
                        StateHasChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                isLoading = false;
                ToastService.ShowToast(ex.Message, ToastType.Error);
                StateHasChanged();
            }
        }
        /// <summary>
        /// Maps a one-letter code to a server sort column. Any other code throws ArgumentException,
        /// which is not caught here.
        /// </summary>
        private async Task SortByColumn(char column)
        {
            switch (column)
            {
                case 'n':
                    sortColumn = "name";
                    break;
                case 'c':
                    sortColumn = "clientName";
                    break;
                case 'i':
                    sortColumn = "invoiceProjectID";
                    break;
                case 'd':
                    sortColumn = "createdTime";
                    break;
                case 'b':
                    sortColumn = "15D";
                    break;
                case 'p':
                    sortColumn = "profilename";
                    break;
                case 't':
                    sortColumn = "isBilling";
                    break;
                case 'h':
                    sortColumn = "hiringStatus";
                    break;
                default:
                    throw new ArgumentException("Invalid column identifier");
            }
            // Clicking the same column again flips the order. Clicking a new column starts in
            // descending order. For example, pressing 'n' twice sorts by name descending, then
            // ascending.
            if (currentSortColumn == sortColumn)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = sortColumn;
                isAscending = false;
            }
            string SortOrder = isAscending ? "asc" : "desc";
            sortOrder = SortOrder;
            await GetProjectsList(currentSortColumn, sortOrder);
        }
        /// <summary>
        /// Loads the clients for the department chosen in adminService. A null model leaves Clients
        /// as an empty list, so the page never keeps an old department's clients.
        /// </summary>
        private async Task GetClientsByDepartment()
        {
            try
            {
                string Depid = adminService.SelectedDepartMent;
                var response = await clientService.GetClientsByDepartmentAsync(Depid);
                if (response.Model != null)
                {
                    Clients = response.Model;
                }
                if (response.Model == null || response == null)
                {
                    Clients = new List<SelectModel>();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
            finally
            {
                // Re-renders even after an error so the page shows the current state of Clients.
                StateHasChanged();
            }
        }
        /// <summary>
        /// Searches the clients list in order and returns the name of the first client with a
        /// matching id. It returns null when no client matches.
        /// </summary>
        private string GetClientName(int clientId)
        {
            foreach (var client in clients)
            {
                if (client.Id == clientId)
                {
                    return client.Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Called from JavaScript by the listener attached in GetProjectsList. A value that does
        /// not parse, or one of zero or below, is ignored, so a placeholder option such as "0"
        /// never sends an update.
        /// </summary>
        [JSInvokable]
        public async Task OnProjectStatusChange(string value, int projectId)
        {
            if (!int.TryParse(value, out var newValue) || newValue <= 0)
            {
                return;
            }

            try
            {
                // The whole project is fetched, and only its status and UpdatedBy are changed
                // before the full update model is saved. This way the other fields are sent back
                // unchanged.
                var response = await projectService.GetProjectById(projectId);
                if (response != null)
                {
                    string userId = await Helper.GetUserIdAsync(authenticationStateProvider);

                    projectVM.UpdateProject = response.Model;
                    projectVM.UpdateProject.ProjectStatus = newValue;
                    projectVM.UpdateProject.UpdatedBy = userId;

                    var updateProject = await projectService.UpdateProjectAsync(projectVM.UpdateProject);
                        // The service returns a positive number when the update succeeds. Both
                        // branches reload the list and reset UpdateProject, and only the toast
                        // type differs.
                        if (updateProject.Model > 0)
                        {
                            projectVM.ProjectsList = new List<ProjectModel>();
                            projectVM.FilteredProjectsList = new List<ProjectModel>();
                            await GetProjectsList();
                            projectVM.UpdateProject = new UpdateProjectVM();
                            ToastService.ShowToast(updateProject.Message, ToastType.Success);
                        }
                        else
                        {
                            // The list is cleared and reloaded so the row's status control shows
                            // the stored status again.
                            projectVM.ProjectsList = new List<ProjectModel>();
                            projectVM.FilteredProjectsList = new List<ProjectModel>();
                            StateHasChanged();
                            await GetProjectsList();
                            projectVM.UpdateProject = new UpdateProjectVM();
                            ToastService.ShowToast(updateProject.Message, ToastType.Error);
                        }
                }
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
            finally
            {
                StateHasChanged();
            }
        }

        /// <summary>
        /// Uses the lighter status-only endpoint, with the department id fixed at 1. A null event
        /// value, or text that Convert.ToInt32 cannot parse, throws and reaches the catch block.
        /// </summary>
        private async Task HandleProjectStatusChange(int projectID, ChangeEventArgs e)
        {
            IsStatusUpdating = true;
            UpdatingProjectId = projectID;
            try
            {
                string status = e.Value.ToString();

                var model = new UpdateProjectStatus
                {
                    projectId = projectID,
                    projectStatus = Convert.ToInt32(status),
                    departmentId = 1
                };

                var updateProjectResponse = await projectService.UpdateProjectStatusAsync(model);

                // Every exit path resets UpdatingProjectId and IsStatusUpdating and re-renders, so
                // the row's spinner cannot stay on.
                if (updateProjectResponse.Model > 0)
                {
                    projectVM.ProjectsList = new List<ProjectModel>();
                    projectVM.FilteredProjectsList = new List<ProjectModel>();
                    await GetProjectsList(); // Refresh Data

                    // ✅ Stop spinner and show success toast
                    UpdatingProjectId = null;
                    IsStatusUpdating = false;
                    StateHasChanged();

                    ToastService.ShowToast(updateProjectResponse.Message, ToastType.Success);
                }
                else
                {
                    UpdatingProjectId = null;
                    IsStatusUpdating = false;
                    StateHasChanged();

                    ToastService.ShowToast(updateProjectResponse.Message, ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                UpdatingProjectId = null;
                IsStatusUpdating = false;
                StateHasChanged();
                ToastService.ShowToast("An error occurred: " + ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Clears the error flags and the earlier domain selection, then loads the project and its
        /// uploaded documents. The sales persons are loaded for the project's first department id,
        /// which is 0 if the list is empty.
        /// </summary>
        private async Task EditProject(int projectId)
        {
            try
            {
                IsErrorClass = false;
                IsErrorClassDomain = false;
                IsErrorClassMember = false;
                showMoreSalesPersons = false;
                AddOrEdit = false;
                _selectedUpdDomain?.Clear();
                var response = await projectService.GetProjectById(projectId);
                await GetUploadedDocuments(projectId);
                if (response.Model != null)
                {
                    projectVM.UpdateProject = response.Model;
                    IsInterDepartment = projectVM.UpdateProject.InterDepartment;
                    var sale = await employeeService.GetSalesPersonsList(projectVM.UpdateProject.departmentIds.FirstOrDefault());
                    if (sale.Model != null)
                    {
                        salesPersonsReponses = sale.Model.ToList();
                        StateHasChanged();
                    }
                    await GetTeamLeadAndBDMListByDepartment();
                    if (projectVM.UpdateProject.Skills != null && projectVM.UpdateProject.Skills.Any())
                    {
                        // The comma-separated skills become a tag list. For example, "C#, SQL"
                        // becomes two entries, "C#" and "SQL", after trimming.
                        var skills = projectVM.UpdateProject.Skills.Split(',').Select(skill => skill.Trim()).ToList();
                        projectVM.UpdateProject.Selectedtech = skills.Select(skill => new SelectList { Name = skill }).ToList();
                    }
                    if (projectVM.UpdateProject.applicationDomains != null && projectVM.UpdateProject.applicationDomains.Any())
                    {
                        // Domains are split and trimmed the same way as skills and fill the update
                        // form's domain selection.
                        var domain = projectVM.UpdateProject.applicationDomains.Split(',').Select(s => s.Trim()).ToList();
                        _selectedUpdDomain = domain.Select(s => new ProjectApplicationDomain { domainType = s }).ToList();
                    }
                    // Team members are looked up in the combined team-leader and business-analyst
                    // lists. Employee ids with no match there get no text and are dropped.
                    var combinedTeamLeadersLists = projectVM.TeamLeadersLists.Concat(projectVM.BusinessAnalystesLists).ToList();
                    _selectedMember = projectVM.UpdateProject.EmployeeList
                        .Select(employeeId => new ListItemModel
                        {
                            Value = employeeId,
                            Text = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == employeeId)?.Text
                        })
                        .Where(people => !string.IsNullOrEmpty(people.Text))
                        .ToList();
                    foreach (var people in _selectedMember)
                    {
                        if (combinedTeamLeadersLists.Any(f => f.Value == people.Value))
                        {
                            people.Value = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == people.Value).Value;
                            people.Text = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == people.Value).Text;
                        }
                    }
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
        /// Copies the editor's text into the new project's Notes and re-renders.
        /// </summary>
        public async Task HandleValueChanged(string newValue)
        {
            projectVM.AddNewProject.Notes = newValue;
            StateHasChanged();
        }
        /// <summary>
        /// This is the first step of a delete. An id of zero or below is only logged, and the
        /// previously stored DeleteProjectId stays as it was.
        /// </summary>
        private async Task ConfirmDeleteUserProject(int deleteProjectId)
        {
            try
            {
                if (deleteProjectId <= 0)
                {
                    Console.WriteLine("Invalid deleteProjectId.");
                    return;
                }
                DeleteProjectId = deleteProjectId;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// This is the second step. The list is reloaded and a success toast is shown only when the
        /// service returns true. A false result shows nothing.
        /// </summary>
        private async Task DeleteConfirmationYesClick()
        {
            try
            {
                if (DeleteProjectId <= 0)
                {
                    Console.WriteLine("Invalid DeleteProjectId.");
                }
                else
                {
                    var response = await projectService.DeleteProjectByIDAsync(DeleteProjectId);
                    var model = response.Model;
                    if (model == true)
                    {
                        await GetProjectsList();
                        ToastService.ShowToast(response.Message, ToastType.Success);
                        StateHasChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Runs when the add form fails validation. For hiring status 1 or 2, a missing contract
        /// URL sets ErrorMessage and IsInvalid and returns before the other checks run.
        /// </summary>
        private async Task HandleInvalidAddProject(EditContext editContext)
        {
            var validationMessages = new ValidationMessageStore(editContext);
            validationMessages.Clear();
            var projectDetail = editContext.Model as UpdateProjectVM;
            if(projectVM.AddNewProject.HiringStatus == 1 || projectVM.AddNewProject.HiringStatus == 2)
            {
                if (string.IsNullOrEmpty(projectVM.AddNewProject.ContractUrl))
                {
                    ErrorMessage = "Contract Url is Required";
                    IsInvalid = true;
                    return;   
                }
            }
            // No technologies sets the error and nulls the list. One or two also set the error.
            // More than three clears it. Exactly three leaves the flag as it was.
            if (projectDetail.Selectedtech is null || projectDetail.Selectedtech.Count == 0)
            {
                IsErrorClass = true;
                projectDetail.Selectedtech = null;
                editContext.Validate();
            }
            else if (projectDetail.Selectedtech.Count < 3 && projectDetail.Selectedtech.Count > 0)
            {
                IsErrorClass = true;
                editContext.Validate();
            }
            else if (projectDetail.Selectedtech.Count > 3)
            {
                IsErrorClass = false;
            }
            // A null, empty or whitespace-only domain string sets the domain error.
            if (string.IsNullOrEmpty(projectDetail.applicationDomains) || string.IsNullOrWhiteSpace(projectDetail.applicationDomains))
            {
                IsErrorClassDomain = true;
                editContext.Validate();
            }
            else
            {
                IsErrorClassDomain = false;
            }
            // Only a null EmployeeList sets the member error. Any list, even an empty one, clears
            // it.
            if (projectDetail.EmployeeList == null)
            {
                IsErrorClassMember = true;
            }
            else
            {
                IsErrorClassMember = false;
                editContext.Validate();
            }
            // Tells the form that the validation state changed so the messages and error styling
            // update.
            editContext.NotifyValidationStateChanged();
        }


    }
}
