/*
 * Renders an admin page where the user ticks projects, team leads and BA/BD employees, then
 * submits them through settingService so that every ticked employee is assigned to every ticked
 * project. On initialization it loads the project list and the team-lead and BA/BD lists for the
 * department and manager held in adminService, then subscribes to adminService.OnChange so that a
 * changed selection reruns those loads after a fresh policy check; Dispose removes that handler.
 * Each list lives in settingVM as a full list plus a filtered list that holds the same item
 * objects, so a Selected flag set through one is seen through the other. Ticking a project pulls
 * its current members into ProjectAssignedMemberList and re-marks the employee checkboxes from
 * that list, and Submit posts the selection and rebuilds the member list from the result. The
 * markup is built by hand in BuildRenderTree.
 */
using System.Linq.Expressions;
using System.Security.Claims;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.WorkLog;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.Settings
{
    /// <summary>
    /// Only users meeting the IsAdminPMHOD policy reach this route; HandleOnChange checks the same
    /// policy again before it reloads data after an adminService change.
    /// </summary>
    [Authorize(Policy = "IsAdminPMHOD")]
    [Layout(typeof(_managerLayout))]
    [Route("/Setting/AssignProjects")]
    public class AssignProject : ComponentBase, IDisposable
    {

        /// <summary>
        /// Result of the last policy check made by HandleOnChange; it stays null until adminService
        /// first raises OnChange.
        /// </summary>
        AuthorizationResult? _AuthorizationResult;
        #region Inject

        /// <summary>
        /// Its SelectedDepartMent and SelectedManager values scope the project and employee loads,
        /// and its OnChange event triggers a reload of both.
        /// </summary>
        [Inject]
        private RenbeNor.Infrastructure.Services.Admin.AdminService adminService { get; set; }
        [Inject]
        private Application.Interfaces.IServices.ISetting.ISettingService settingService { get; set; }
        [Inject]
        private Application.Interfaces.IServices.IProject.IProjectService projectService { get; set; }
        [Inject]
        private AuthenticationStateProvider authenticationStateProvider { get; set; }
        [Inject]
        private RenbeNor.Infrastructure.Services.ToastService.ToastService toastService { get; set; }
        [Inject]
        private IJSRuntime JSRuntime { get; set; }
        [Inject]
        private IAuthorizationService AuthorizationService { get; set; } = default!;
        #endregion

        #region Local Variables
        /// <summary>
        /// While true, BuildRenderTree emits only the page title and the loader image.
        /// </summary>
        private bool IsLoading { get; set; } = false;
        private bool IsLoadingTable { get; set; } = false;
        /// <summary>
        /// Text typed into the project search box; it is also sent to the server as SearchValue
        /// whenever projects are reloaded.
        /// </summary>
        private string ProjetSearchValue { get; set; }  = string.Empty;
        private string TLSearchValue { get; set; }  = string.Empty;
        private string BASearchValue { get; set; }  = string.Empty;
        /// <summary>
        /// Each of the three search handlers cancels this source and replaces it with a new one
        /// before filtering.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();
        bool isScrollEventThrottled = false;
        bool shouldRender = true;
        /// <summary>
        /// Holds every list the page shows: the full and filtered project, team-lead and BA lists,
        /// ProjectAssignedMemberList and SelectedEmployees. It is created in OnInitializedAsync
        /// before either load runs, so the loaders can assign into it.
        /// </summary>
        SettingVM settingVM { get; set; }
        #endregion

        /// <summary>
        /// The first await lets Blazor render while IsLoading is true, so the loader shows during
        /// both loads; the OnChange subscription is made only after both lists exist.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            
            #region Set Parameters
            IsLoading = true;
            settingVM = new SettingVM();
            // Both loads read adminService.SelectedDepartMent and SelectedManager as they stand
            // now; a later change reaches this page only through OnChange.
            await GetAllProjectsAsync();
            await GetTeamLeadAndBDMListByDepartment();
            #endregion

            IsLoading = false;
            #region Call Function
          
            await ChangeEventAsync();
            #endregion
        }

        /// <summary>
        /// Subscribes once per component instance; Dispose must remove this same handler, otherwise
        /// adminService would keep a reference to the page and keep calling into it after disposal.
        /// </summary>
        private async Task ChangeEventAsync()
        {

            adminService.OnChange += OnAdminServiceChange;

        }

        /// <summary>
        /// The void signature matches the OnChange handler; this wrapper starts HandleOnChange and
        /// returns at its first await, so the event does not wait for the reload.
        /// </summary>
        private async void OnAdminServiceChange() => await HandleOnChange();

        /// <summary>
        /// The department whose project members are listed: the one picked in adminService, or the
        /// user's own when none is picked.
        /// </summary>
        private async Task<string> MembersDepartmentIdAsync() =>
            string.IsNullOrEmpty(adminService.SelectedDepartMent) ? await Helper.GetDepartmentIdAsync(authenticationStateProvider) : adminService.SelectedDepartMent;

        /// <summary>
        /// Removes the handler added in ChangeEventAsync, ending updates from adminService for this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            adminService.OnChange -= OnAdminServiceChange;
        }
        /// <summary>
        /// Receives the cascading value named ManagerId from an ancestor component.
        /// </summary>
        [CascadingParameter(Name = "ManagerId")] public string? managerId { get; set; }
        /// <summary>
        /// Blazor skips a rerender whenever this returns false, after event handlers and
        /// StateHasChanged calls alike, though never for the first render.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        #region Event On Click Functions
        /// <summary>
        /// Filters projects locally by case-insensitive substring match on Text, and a blank or
        /// whitespace-only query restores the full list. Example: typing "web" keeps "Web Portal"
        /// and "Company Website" and drops "Mobile App". The filter never changes Selected, so
        /// ticks survive when the list is narrowed and widened again.
        /// </summary>
        private void OnProjectSearchInput(ChangeEventArgs e)
        {
            ProjetSearchValue = e.Value.ToString();
            _cts.Cancel();  // Cancel the previous search
            _cts = new CancellationTokenSource();  // Reset cancellation for the next search
            try
            {
                if (string.IsNullOrWhiteSpace(ProjetSearchValue))
                {
                    // Assigns the same list instance, not a copy, so until the next non-blank
                    // query the filtered and full lists are one object.
                    settingVM.FilteredProjectsList = settingVM.ProjectsList;
                }
                else
                {
                    // ToList makes a new list of the same item objects, so a tick made in the
                    // narrowed view is also set on the matching ProjectsList item.
                    settingVM.FilteredProjectsList = settingVM.ProjectsList
                        .Where(emp => emp.Text.Contains(ProjetSearchValue, StringComparison.OrdinalIgnoreCase))
                        .ToList();
                }
            }
            catch (TaskCanceledException ex)
            {
                toastService.ShowToast(ex.Message, ToastType.Error);
            }
            catch (Exception ex)
            {
                toastService.ShowToast(ex.Message, ToastType.Error);
            }

            finally
            {
                StateHasChanged();
            }


        }


        /// <summary>
        /// Same local filter as the project search, applied to team leads. AddTeamMemberInProject
        /// reads only the filtered list, so a ticked team lead hidden by this filter is left out of
        /// a submit.
        /// </summary>
        private void OnTeamLeadSearchInput(ChangeEventArgs e)
        {
            TLSearchValue = e.Value.ToString();
            _cts.Cancel();  // Cancel the previous search
            _cts = new CancellationTokenSource();  // Reset cancellation for the next search
            try
            {
                if (string.IsNullOrWhiteSpace(TLSearchValue))
                {
                    settingVM.FilteredProjectTeamLeadList = settingVM.ProjectTeamLeadList;
                }
                else
                {
                    settingVM.FilteredProjectTeamLeadList = settingVM.ProjectTeamLeadList
                        .Where(emp => emp.Text.Contains(TLSearchValue, StringComparison.OrdinalIgnoreCase))
                        .ToList();
                }
            }
            catch (TaskCanceledException ex)
            {
                toastService.ShowToast(ex.Message, ToastType.Error);
            }
            catch (Exception ex)
            {
                toastService.ShowToast($"Error occurred while searching employees: {ex.Message}", ToastType.Error);
            }

            finally
            {
                StateHasChanged();
            }
        }
        /// <summary>
        /// Same filter for the BA/BD list; as with team leads, only rows still visible after
        /// filtering are submitted.
        /// </summary>
        private void OnBASearchInput(ChangeEventArgs e)
        {
            BASearchValue = e.Value.ToString();
            _cts.Cancel();  // Cancel the previous search
            _cts = new CancellationTokenSource();  // Reset cancellation for the next search
            try
            {
                if (string.IsNullOrWhiteSpace(BASearchValue))
                {
                    settingVM.FilteredBAList = settingVM.BAList;
                }
                else
                {
                    settingVM.FilteredBAList = settingVM.BAList
                        .Where(emp => emp.Text.Contains(BASearchValue, StringComparison.OrdinalIgnoreCase))
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                toastService.ShowToast(ex.Message, ToastType.Error);
            }

            finally
            {
                StateHasChanged();
            }
        }

        #endregion
        #region Api Call Functions

        /// <summary>
        /// Fetches the projects for adminService's selected department and manager, passing the
        /// current project search text to the server, and replaces both project lists with unticked
        /// items. Convert.ToInt32 turns a null SelectedDepartMent into 0, while non-numeric text
        /// throws and ends in an error toast with the lists left unchanged.
        /// </summary>
        private async Task GetAllProjectsAsync()
        {
            try
            {
                string? departmentId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                PaginationModel paginationModel = new PaginationModel()
                {
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                    TeamAdminId = adminService.SelectedManager,
                    SearchValue = ProjetSearchValue,
                };
                ResponseModel<RenbeNor.Domain.Models.Projects.ProjectResponseModel> response = await projectService.GetAllProjects(paginationModel, CancellationToken.None);
                if (response.Model != null)
                {

                    settingVM.ProjectsList = response.Model.Results.Select(empList =>
                        new ListItemModel()
                        {
                            Text = empList.Name,
                            Value = empList.Id.ToString(), 
                            Selected = false
                        }
                         ).ToList();
                    // A new list over the same item objects, so later filtering never reorders or
                    // shrinks ProjectsList itself.
                    settingVM.FilteredProjectsList = new List<ListItemModel>(settingVM.ProjectsList);
                }
                else
                {
                    // A null Model still yields two empty lists rather than stale ones, so the
                    // markup shows "No records found".
                    settingVM.ProjectsList = new List<ListItemModel>();
                    settingVM.FilteredProjectsList = new List<ListItemModel>(settingVM.ProjectsList);
                }
            }
            catch (Exception ex)
            {

                toastService.ShowToast(ex.Message, ToastType.Error);
            }
            finally
            {
                // Runs after both success and failure; InvokeAsync moves the rerender onto the
                // renderer's dispatcher.
                await InvokeAsync(StateHasChanged);
            }
        }
        /// <summary>
        /// Loads the BA/BD (bdm) and team-lead lists for the same department and manager in one
        /// call. Unlike the project loader, a null Model leaves the previous lists in place, and
        /// this method requests no rerender itself; OnInitializedAsync and HandleOnChange render
        /// once it returns.
        /// </summary>
        private async Task GetTeamLeadAndBDMListByDepartment()
        {
            try
            {
                string? departmentId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                ResponseModel<SettingVM.BAandTLResponseModel> response = await settingService.GetTeamLeadAndBDMListByDepartment(Convert.ToInt32(adminService.SelectedDepartMent),adminService.SelectedManager);
                if (response.Model != null)
                {
                    // Value holds the employee id that Submit sends and that member entries are
                    // matched against; each new item starts unticked.
                    settingVM.BAList = response.Model.bdm.Select(empList =>
                          new ListItemModel()
                          {
                              Text = empList.name,
                              Value = empList.id,
                              Selected = false
                          }
                    ).ToList();
                    settingVM.ProjectTeamLeadList = response.Model.teamLead.Select(empList =>
                         new ListItemModel()
                         {
                             Text = empList.name,
                             Value = empList.id,
                             Selected = false
                         }
                   ).ToList();
                    settingVM.FilteredBAList = new List<ListItemModel>(settingVM.BAList);
                    settingVM.FilteredProjectTeamLeadList = new List<ListItemModel>(settingVM.ProjectTeamLeadList);
                }
            }
            catch (Exception ex)
            {

                toastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Submit handler. It collects the ticked team leads, projects and BA/BD rows from the
        /// filtered lists and sends one request assigning all chosen employees to all chosen
        /// projects. If no team lead is ticked, the current user's id stands in, and BA/BD ids
        /// follow it, so ticking only BAs sends the user plus those BAs. Because the method is
        /// async void, the click callback returns at its first await; the finally block requests
        /// the final rerender.
        /// </summary>
        private async void AddTeamMemberInProject()
        {
            try
            {
                // Filter selected employees from the filtered lists.
                List<ListItemModel> selectedEmployees = settingVM.FilteredProjectTeamLeadList.Where(e => e.Selected).ToList();
                // Projects are also read from the filtered list, so a ticked project hidden by the
                // project search is not sent.
                List<ListItemModel> SelectedProject = settingVM.FilteredProjectsList.Where(e => e.Selected).ToList();
                List<ListItemModel> selectedBA = settingVM.FilteredBAList.Where(e => e.Selected).ToList();

                // Retrieve the employee IDs from the selected employees.
                List<string> employeeIds = selectedEmployees.Select(e => e.Value).ToList();

                // If no employees are selected, default to the current user's ID.
                if (employeeIds.Count == 0)
                {
                    string UserId = await Helper.GetUserIdAsync(authenticationStateProvider);
                    employeeIds.Add(UserId); // Default to user's own ID.
                }


                // Example: team leads T1 and T2, BA B1 and projects P1 and P2 give EmployeeId [T1,
                // T2, B1] and ProjectId [P1, P2]. An id ticked in both employee lists appears
                // twice.
                employeeIds.AddRange(selectedBA.Select(ba => ba.Value));

                // Build the request object for the service call.
                SettingVM.AddTeamMemberInProject assignProjectToTeamMember = new SettingVM.AddTeamMemberInProject()
                {
                    EmployeeId = employeeIds,
                    ProjectId = SelectedProject.Select(e => e.Value).ToList()
                };

                // Call the service to add members to projects.
                var response = await settingService.AddMemberToProject(assignProjectToTeamMember);

                // Process the response
                if (response.Model != null)
                {
                    // The three checks are independent: a mixed result shows both a success toast
                    // and an error toast carrying the same message, and only a result with no
                    // successes and no failures reloads members from the server.
                    if (response.Model?.Success.Count > 0)
                    {
                        // Update the assigned member list for each project.
                        UpdateProjectAssignedMemberList(SelectedProject, employeeIds);
                        toastService.ShowToast(response.Message, ToastType.Success);
                    }

                    if (response.Model?.Failure.Count > 0)
                    {
                        toastService.ShowToast(response.Message, ToastType.Error);
                    }

                    if(response.Model?.Success.Count == 0 && response.Model?.Failure.Count == 0)
                    {
                        // With neither successes nor failures reported, the member list for the
                        // chosen projects is reread from the server and the employee ticks are
                        // recomputed.
                        await RefreshProjectAssignedMemberList(SelectedProject);
                        toastService.ShowToast(response.Message, ToastType.Success);
                    }
                }
                else
                {
                    toastService.ShowToast(response.Message, ToastType.Error);
                }
            }
            catch (Exception ex)
            {

                toastService.ShowToast(ex.Message, ToastType.Error);
            }
            finally
            {
                StateHasChanged();
            }

        }


        /// <summary>
        /// Replaces ProjectAssignedMemberList with every pair of submitted project and employee,
        /// discarding members loaded earlier for any project. An id is kept only if it is found in
        /// the filtered team-lead or BA list, so a current-user id added as the default is dropped
        /// unless it appears there. Example: projects P1 and P2 with ids T1 and B1 give four
        /// entries, and a repeated id adds nothing the second time.
        /// </summary>
        private void UpdateProjectAssignedMemberList(List<ListItemModel> selectedProjects, List<string> employeeIds)
        {
            // Ensure the list is initialized
            settingVM.ProjectAssignedMemberList = new List<ListItemModel>();

            foreach (var projectId in selectedProjects.Select(e => e.Value))
            {
                foreach (var employeeId in employeeIds)
                {
                    // Only add if the combination doesn't already exist
                    if (!settingVM.ProjectAssignedMemberList.Any(m => m.Value == employeeId && m.ProjectValue == projectId))
                    {
                        // Team leads are searched first, so an id present in both lists takes its
                        // Text from the team-lead row.
                        var employee = settingVM.FilteredProjectTeamLeadList.FirstOrDefault(e => e.Value == employeeId) ??
                                       settingVM.FilteredBAList.FirstOrDefault(e => e.Value == employeeId);

                        if (employee != null)
                        {
                            settingVM.ProjectAssignedMemberList.Add(new ListItemModel
                            {
                                Text = employee.Text,
                                Value = employeeId,
                                Selected = true,
                                ProjectValue = projectId
                            });
                        }
                    }
                }
            }
            StateHasChanged();
        }

        // Separate method to refresh member list
        private async Task RefreshProjectAssignedMemberList(List<ListItemModel> selectedProjects)
        {
            // Empties the member list and refills it from the server one project at a time,
            // tagging each member with that project's id and skipping repeated employee-project
            // pairs. Afterwards it re-marks the full team-lead and BA lists. A failure on any
            // project stops the loop, leaves the list partly filled and shows one error toast.
            try
            {
                // Clear requires ProjectAssignedMemberList to exist already, whereas
                // UpdateProjectAssignedMemberList creates a new list instead.
                settingVM.ProjectAssignedMemberList.Clear(); // Flush the list

                foreach (var selectedProject in selectedProjects)
                {
                    // The department is resolved on every iteration; Convert.ToInt32 below turns a
                    // null id into 0 and throws on non-numeric text.
                    var departmentId = await MembersDepartmentIdAsync();
                    var projectResponse = await settingService.GetTeamMembersInProject(selectedProject.Value, Convert.ToInt32(departmentId));

                    if (projectResponse?.Model != null)
                    {
                        var newAssignedMembers = projectResponse.Model.Select(empList => new ListItemModel
                        {
                            Text = empList.fullName,
                            Value = empList.employeeId,
                            Selected = true,
                            ProjectValue = selectedProject.Value
                        }).ToList();

                        // Update list while avoiding duplicates
                        foreach (var member in newAssignedMembers)
                        {
                            // A member returned twice for one project is added once, while the
                            // same employee on two projects gives two entries.
                            if (!settingVM.ProjectAssignedMemberList
                                .Any(m => m.Value == member.Value && m.ProjectValue == member.ProjectValue))
                            {
                                settingVM.ProjectAssignedMemberList.Add(member);
                            }
                        }
                    }
                }

                // Works on the full lists, so rows currently hidden by a search are re-marked as
                // well; the filtered lists hold these same objects and show the same ticks.
                UpdateSelectedEmployees(settingVM.ProjectTeamLeadList);
                UpdateSelectedEmployees(settingVM.BAList);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                toastService.ShowToast($"Error refreshing assigned members: {ex.Message}", ToastType.Error);
            }
        }


        /// <summary>
        /// Ticks every employee that appears in ProjectAssignedMemberList for any project and
        /// unticks the rest, overwriting manual ticks. Example: with T1 on P1 and T3 on P2, rows T1
        /// and T3 end up ticked and T2 unticked. Exceptions are rethrown to the caller's catch
        /// block.
        /// </summary>
        private void UpdateSelectedEmployees(List<ListItemModel> teamLeadList)
        {
            try
            {
                foreach (var employee in teamLeadList)
                {
                    var assigned = settingVM.ProjectAssignedMemberList.FirstOrDefault(assigned => assigned.Value == employee.Value);
                    employee.Selected = assigned != null;

                }
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// Toggles the clicked project and keeps ProjectAssignedMemberList and the employee ticks
        /// in step with it. It first records the currently ticked visible team leads and BAs in
        /// SelectedEmployees. Ticking fetches the project's members and adds those not yet listed
        /// for it; unticking removes every entry tagged with that project. In both cases the ticks
        /// are recomputed from the whole member list, so an employee stays ticked while assigned to
        /// another ticked project. A value that matches no project leaves selectedProject null,
        /// which ends in the error toast.
        /// </summary>
        private async void OnSelectProject(string value)
        {
            try
            {
                // Step 1: Store the currently selected employees from filtered lists
                var selectedTeamLeaders = settingVM.FilteredProjectTeamLeadList.Where(e => e.Selected).ToList();
                var selectedBAs = settingVM.FilteredBAList.Where(e => e.Selected).ToList();
                settingVM.SelectedEmployees = selectedTeamLeaders.Concat(selectedBAs).ToList();

                // Find the selected project
                var selectedProject = settingVM.FilteredProjectsList.FirstOrDefault(s => s.Value == value);
                // The checkbox's onchange binder in BuildRenderTree also writes Selected from the
                // box's checked state; this toggle is what decides whether members are loaded or
                // removed.
                selectedProject.Selected = !selectedProject.Selected; // Toggle the selection.
                if (selectedProject.Selected)
                {
                    var departmentId = await MembersDepartmentIdAsync();
                    var response = await settingService.GetTeamMembersInProject(selectedProject.Value, Convert.ToInt32(departmentId));
                    // With a null Model the member list and ticks stay as they were, although the
                    // project remains ticked.
                    if (response.Model != null)
                    {
                        var newAssignedMembers = response.Model.Select(empList => new ListItemModel()
                        {
                            Text = empList.fullName,
                            Value = empList.employeeId,
                            Selected = true,
                            ProjectValue = selectedProject.Value
                        }).ToList();
                        foreach (var member in newAssignedMembers)
                        {
                            if (!settingVM.ProjectAssignedMemberList
                                .Any(m => m.Value == member.Value && m.ProjectValue == member.ProjectValue))
                            {
                                settingVM.ProjectAssignedMemberList.Add(member);
                            }
                        }
                        UpdateSelectedEmployees(settingVM.ProjectTeamLeadList);
                        UpdateSelectedEmployees(settingVM.BAList);
                    }
                }
                else
                {
                    // Remove the project assigned members when unselecting the project
                    settingVM.ProjectAssignedMemberList.RemoveAll(m => m.ProjectValue == selectedProject.Value);

                    // Recomputing after the removal makes employees who were listed only under the
                    // unticked project lose their tick.
                    UpdateSelectedEmployees(settingVM.ProjectTeamLeadList);
                    UpdateSelectedEmployees(settingVM.BAList);
                }
            }
            catch (Exception ex)
            {
                toastService.ShowToast(ex.Message, ToastType.Error);
            }
            finally
            {
                // Ensure the UI refreshes after the update
                StateHasChanged();
            }

        }
        #endregion



        /// <summary>
        /// Runs when adminService raises OnChange. It shows the loader, reevaluates the
        /// IsAdminPMHOD policy for the current user and, on success, reloads projects and the
        /// team-lead and BA lists for the new selection before rendering again.
        /// ProjectAssignedMemberList and SelectedEmployees are left as they were by the reload.
        /// </summary>
        async Task HandleOnChange()
        {
            IsLoading = true;
            // This call is not started by a Blazor event callback, so without an explicit render
            // the loader would not appear.
            StateHasChanged();
            var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded)
            {
                await GetAllProjectsAsync();
                await GetTeamLeadAndBDMListByDepartment();
                IsLoading = false;
                // InvokeAsync runs the rerender on the renderer's dispatcher, since this handler
                // is started from a service event.
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
            }
            IsLoading = false;

        }

        #region Markup
        /// <summary>
        /// Builds the page by hand. Sequence numbers are fixed per source position, and inside each
        /// loop every item reuses the same numbers; Blazor's diff relies on this to match elements
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Assign Projects")));
            builder.CloseComponent();

            if (IsLoading)
            {
                builder.AddMarkupContent(3, "<div id=\"global-load\"><img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\"></div>");
                return;
            }

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "main-container container-fluid");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-xl-12");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "card custom-card");
            builder.AddMarkupContent(12, "<div class=\"card-header justify-content-between\"><div class=\"card-title\">Assign Project</div></div>");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "card-body");

            // Projects
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "teams_content");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-flex justify-content-between w-100 align-items-center");
            builder.AddMarkupContent(19, "<h6 class=\"text-semi-bold text-underline\">Project Name</h6>");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "search_box mb-4");
            builder.AddMarkupContent(22, "<i class=\"ri-search-line\"></i>");
            // InputText forwards parameters it does not declare, such as class, type, oninput and
            // placeholder, to its input element, so oninput filters on every keystroke while
            // ValueChanged writes the same field. InputBase components require ValueExpression to
            // identify the bound field.
            builder.OpenComponent<InputText>(23);
            builder.AddComponentParameter(24, "class", "form-control form-control-sm");
            builder.AddComponentParameter(25, "type", "text");
            builder.AddComponentParameter(26, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnProjectSearchInput));
            builder.AddComponentParameter(27, "placeholder", "Search Project");
            builder.AddComponentParameter(28, "Value", ProjetSearchValue);
            builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => ProjetSearchValue = value));
            builder.AddComponentParameter(30, "ValueExpression", (Expression<Func<string>>)(() => ProjetSearchValue));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            // Project list with its height capped at 450px and scrolling; the other two lists have
            // no height cap.
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "settings_layout d-flex items-center");
            builder.AddAttribute(34, "style", "max-height: 450px; overflow-y: auto;");
            builder.AddAttribute(35, "id", "scrollableDiv");
            // An empty filtered list, whether from no data or from a search with no match, shows
            // "No records found" instead.
            if (settingVM.FilteredProjectsList.Count > 0)
            {
                foreach (var item in settingVM.FilteredProjectsList)
                {
                    builder.OpenElement(36, "div");
                    builder.AddAttribute(37, "class", "settings_checkBox");
                    builder.OpenElement(38, "label");
                    builder.AddAttribute(39, "class", "custom-control custom-checkbox");
                    builder.OpenElement(40, "input");
                    builder.AddAttribute(41, "type", "checkbox");
                    builder.AddAttribute(42, "class", "custom-control-input");
                    builder.AddAttribute(43, "name", "example-checkbox2");
                    // Each iteration captures its own item, so every checkbox passes its own
                    // project value to OnSelectProject.
                    builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnSelectProject(item.Value)));
                    builder.AddAttribute(45, "checked", item.Selected);
                    builder.AddAttribute(46, "value", BindConverter.FormatValue(item.Selected));
                    // Writes the checked state back into the same item object that OnSelectProject
                    // toggles.
                    builder.AddAttribute(47, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => item.Selected = value, item.Selected));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    builder.OpenElement(49, "span");
                    builder.AddAttribute(50, "class", "custom-control-label");
                    builder.AddContent(51, item.Text);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(52, "<p class=\"no-data-found\">No records found</p>");
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(53, "<hr class=\"dashed\">");

            // Team leads
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "teams_content");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "d-flex justify-content-between w-100 align-items-center");
            builder.AddMarkupContent(58, "<h6 class=\"text-semi-bold text-underline\">Assign Team Lead</h6>");
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "search_box mb-4");
            builder.AddMarkupContent(61, "<i class=\"ri-search-line\"></i>");
            // A plain input: oninput drives the live filter, while the onchange binder writes
            // TLSearchValue again when the edit is committed.
            builder.OpenElement(62, "input");
            builder.AddAttribute(63, "class", "form-control form-control-sm");
            builder.AddAttribute(64, "type", "text");
            builder.AddAttribute(65, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnTeamLeadSearchInput));
            builder.AddAttribute(66, "placeholder", "Search Team Lead");
            builder.AddAttribute(67, "value", BindConverter.FormatValue(TLSearchValue));
            builder.AddAttribute(68, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => TLSearchValue = value, TLSearchValue));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "class", "settings_layout d-flex items-center");
            if (settingVM.FilteredProjectTeamLeadList.Count > 0)
            {
                // A team-lead tick only sets the item's Selected flag; it is read when Submit is
                // pressed and overwritten whenever member ticks are recomputed.
                foreach (var item in settingVM.FilteredProjectTeamLeadList)
                {
                    builder.OpenElement(72, "div");
                    builder.AddAttribute(73, "class", "settings_checkBox");
                    builder.OpenElement(74, "label");
                    builder.AddAttribute(75, "class", "custom-control custom-checkbox");
                    builder.OpenElement(76, "input");
                    builder.AddAttribute(77, "type", "checkbox");
                    builder.AddAttribute(78, "class", "custom-control-input");
                    builder.AddAttribute(79, "name", "example-checkbox2");
                    builder.AddAttribute(80, "checked", item.Selected);
                    builder.AddAttribute(81, "value", BindConverter.FormatValue(item.Selected));
                    builder.AddAttribute(82, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => item.Selected = value, item.Selected));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    builder.OpenElement(84, "span");
                    builder.AddAttribute(85, "class", "custom-control-label");
                    builder.AddContent(86, item.Text);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(87, "<p class=\"no-data-found\">No records found</p>");
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(88, "<hr class=\"dashed\">");

            // Business analysts / developers
            builder.OpenElement(89, "div");
            builder.AddAttribute(90, "class", "teams_content");
            builder.OpenElement(91, "div");
            builder.AddAttribute(92, "class", "d-flex justify-content-between w-100 align-items-center");
            builder.AddMarkupContent(93, "<h6 class=\"text-semi-bold text-underline\">Assign BA/BD</h6>");
            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "search_box mb-4");
            builder.AddMarkupContent(96, "<i class=\"ri-search-line\"></i>");
            // Same plain-input pattern as the team-lead search, with OnBASearchInput as the live
            // filter.
            builder.OpenElement(97, "input");
            builder.AddAttribute(98, "class", "form-control form-control-sm");
            builder.AddAttribute(99, "type", "text");
            builder.AddAttribute(100, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnBASearchInput));
            builder.AddAttribute(101, "placeholder", "Search BA/BD");
            builder.AddAttribute(102, "value", BindConverter.FormatValue(BASearchValue));
            builder.AddAttribute(103, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => BASearchValue = value, BASearchValue));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "settings_layout d-flex items-center");
            if (settingVM.FilteredBAList.Count > 0)
            {
                // BA/BD ticks behave like team-lead ticks.
                foreach (var item in settingVM.FilteredBAList)
                {
                    builder.OpenElement(107, "div");
                    builder.AddAttribute(108, "class", "settings_checkBox");
                    builder.OpenElement(109, "label");
                    builder.AddAttribute(110, "class", "custom-control custom-checkbox");
                    builder.OpenElement(111, "input");
                    builder.AddAttribute(112, "type", "checkbox");
                    builder.AddAttribute(113, "class", "custom-control-input");
                    builder.AddAttribute(114, "name", "example-checkbox2");
                    builder.AddAttribute(115, "checked", item.Selected);
                    builder.AddAttribute(116, "value", BindConverter.FormatValue(item.Selected));
                    builder.AddAttribute(117, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => item.Selected = value, item.Selected));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    builder.OpenElement(119, "span");
                    builder.AddAttribute(120, "class", "custom-control-label");
                    builder.AddContent(121, item.Text);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(122, "<p class=\"no-data-found\">No records found</p>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Footer
            builder.OpenElement(124, "div");
            builder.AddAttribute(125, "class", "card-footer");
            builder.OpenElement(126, "div");
            builder.AddAttribute(127, "class", "text-right");
            builder.OpenElement(128, "button");
            builder.AddAttribute(129, "type", "button");
            // Passes the async void method as the click handler, so the callback returns at its
            // first await and AddTeamMemberInProject requests its own rerender when it finishes.
            builder.AddAttribute(130, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddTeamMemberInProject));
            builder.AddAttribute(131, "class", "btn btn-primary btn-wave");
            builder.AddContent(132, "Submit");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        #endregion

    }
}
