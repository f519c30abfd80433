/*
 * A Blazor page, guarded by the Policies.IsAdminPMHOD policy, where a user picks a team lead in a
 * department and assigns employees to that lead. On start it loads the department's employees into
 * a shared SettingVM, optionally preselects a lead given in the route, and then subscribes to
 * adminService.OnChange so later department or manager changes reload the lists. Choosing a lead
 * fetches its current members and ticks the matching employees. Search narrows the visible list
 * but first snapshots the ticked employees, and AddTeamMembers merges that snapshot back before
 * saving. After a save it fetches the lead's members again.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using RenbeNor.Components;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Infrastructure.Services.Admin;
using Microsoft.IdentityModel.Tokens;
using Microsoft.JSInterop;
using RenbeNor.Layout.Manager;
using RenbeNor.Domain.Models.Constant;
using Utility = RenbeNor.Domain.Models.Constant.Utility;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.ISetting;

namespace RenbeNor.Pages.Common.Settings
{
    [Route("/Setting/AssignTeam")]
    [Route("/Setting/AssignTeams/{TeamLeadId}")]
    [Layout(typeof(_managerLayout))]
    [Authorize(Policy = Policies.IsAdminPMHOD)]
    public partial class AssignTeam : ComponentBase, IDisposable
    {
        [Inject] private ISettingService settingService { get; set; }

        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }

        [Inject] private RenbeNor.Infrastructure.Services.ToastService.ToastService ToastService { get; set; }

        [Inject] protected IJSRuntime jSRuntime { get; set; }

        /// <summary>
        /// Holds every list the methods share; it is created in OnInitializedAsync before the first
        /// load, and each method reads or replaces its lists.
        /// </summary>
        private SettingVM settingVM { get; set; }

        /// <summary>
        /// Once nonzero, this value survives reloads: the claim fallback only runs while it is 0,
        /// and only a non-null adminService.SelectedDepartMent overwrites it.
        /// </summary>
        private int DeptId { get; set; }

        /// <summary>
        /// Filled by the second route; when set, that lead is preselected after the employee lists
        /// load.
        /// </summary>
        [Parameter]
        public string TeamLeadId { get; set; }

        [Inject] private AdminService adminService { get; set; }

        [Inject] private Microsoft.AspNetCore.Authorization.IAuthorizationService AuthorizationService { get; set; }
        private AuthorizationResult _AuthorizationResult;

        [CascadingParameter(Name = "ManagerId")]
        public string managerId { get; set; }

        private bool IsLoading { get; set; } = false;
        private string searchValue { get; set; } = string.Empty;
        DateTime AssignBadgeDate = DateTime.Today;
        private async Task ChangeEventAsync()
        {
            // Subscribing happens last in initialization, so reloads raised by adminService follow
            // the first load and any lead preselection.
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// The async void wrapper adapts the void event to the async reload; the event raiser gets
        /// control back before the reload finishes.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();

        public void Dispose()
        {
            // Removing the handler stops adminService from calling back into this page after it is
            // disposed.
            adminService.OnChange -= OnAdminChange;
        }
        private bool shouldRender = true;


        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        private async Task HandleOnChange()
        {
            var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            // The policy is checked again for the current user on every change; if it fails,
            // nothing reloads or re-renders.
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, Policies.IsAdminPMHOD);
            if (_AuthorizationResult.Succeeded)
            {
                await GetAllEmployeeAsync();
                // InvokeAsync marshals the re-render onto the renderer's context, since the change
                // event may be raised from elsewhere.
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
            }
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {

                IsLoading = true;
                settingVM = new SettingVM();
                await GetAllEmployeeAsync();
                // Order matters: preselection searches TeamLeadList, which GetAllEmployeeAsync has
                // just filled.
                if (TeamLeadId != null)
                {
                    await GetAssignTeambtTeamkeadId();
                }
                await ChangeEventAsync();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                // An exception before the subscription step means no change handler is attached
                // for this page instance.
                IsLoading = false;
                ToastService.ShowToast(ex.Message, Domain.Models.Toastr.ToastType.Error);
            }
        }

        public async Task GetAllEmployeeAsync()
        {
            try
            {
                // The manager chosen in adminService is passed to the service as a second filter
                // alongside the department.
                var teamLeadId = adminService.SelectedManager;
                var deptId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                var storedDepartmentId = Utility.DepartmentId;
                // Department resolution example: SelectedDepartMent "5" gives 5 and the claim is
                // ignored; with none selected, a claim of "3" and Utility.DepartmentId of 7 give
                // 7, or 3 if the stored id is 0; a non-numeric claim leaves DeptId at 0.
                if (adminService.SelectedDepartMent != null)
                {
                    DeptId = Convert.ToInt32(adminService.SelectedDepartMent);
                }
                if (int.TryParse(deptId, out int parsedDepartmentId) && DeptId == 0)
                {
                    DeptId = storedDepartmentId > 0 ? storedDepartmentId : parsedDepartmentId;
                }
                var response = await settingService.GetEmployeeListByDeptartmentID(DeptId, teamLeadId);
                // A null model clears only the filtered and lead lists; EmployeeList and the
                // chosen lead keep their previous contents.
                if (response.Model == null || response == null)
                {
                    settingVM.FilteredEmployeeList = new List<ListItemModel>();
                    settingVM.TeamLeadList = new List<ListItemModel>();
                }
                else if (response.Model.Count > 0)
                {
                    // EmployeeList keeps the service's order and carries the employee number;
                    // TeamLeadList holds the same people sorted by name, so any listed employee
                    // can be chosen as lead.
                    settingVM.EmployeeList = response.Model.Select(empList => new ListItemModel
                    {
                        Text = empList.Name,
                        Value = empList.Id,
                        employeeNumber = empList.EmployeeNumber,
                        Selected = false
                    }).ToList();

                    settingVM.TeamLeadList = response.Model.Select(empList => new ListItemModel
                    {
                        Text = empList.Name,
                        Value = empList.Id,
                        Selected = false
                    }).OrderBy(emp => emp.Text).ToList();

                    // The new list holds the same item objects, so ticking an entry in the
                    // filtered view also sets Selected on the EmployeeList entry.
                    settingVM.FilteredEmployeeList = new List<ListItemModel>(settingVM.EmployeeList);
                }
                else
                {
                    // All three lists and the chosen lead with its members are emptied here, so
                    // nothing from the previous load stays or can be saved.
                    settingVM.EmployeeList = new List<ListItemModel>();
                    settingVM.FilteredEmployeeList = new List<ListItemModel>();
                    settingVM.TeamLeadList = new List<ListItemModel>();
                    settingVM.SelectedTL = new ListItemModel();
                    settingVM.TeamLeaderAssignedMemberList = new List<ListItemModel>();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, Domain.Models.Toastr.ToastType.Error);
            }
            finally
            {
                // Runs after success or failure, so the view always reflects whatever the lists
                // now contain.
                StateHasChanged();
            }
        }

        private async Task GetAssignTeambtTeamkeadId()
        {
            var userid = TeamLeadId;
            // The route id must match a Value in TeamLeadList; otherwise SelectedTL is null and
            // the next line throws, which OnInitializedAsync reports as a toast.
            settingVM.SelectedTL = settingVM.TeamLeadList.FirstOrDefault(s => s.Value == userid);
            settingVM.SelectedTL.Selected = true;
            await OnchangeTeamLead(settingVM.SelectedTL.Value);
            StateHasChanged();
        }

        private void OnSearchInput(ChangeEventArgs e)
        {
            try
            {
                searchValue = e.Value?.ToString();

                if (string.IsNullOrWhiteSpace(searchValue))
                {
                    // Clearing the search shows every employee again except the current lead.
                    settingVM.FilteredEmployeeList = settingVM.EmployeeList.Where(emp => emp.Value != settingVM.SelectedTL.Value).ToList();
                }
                else
                {
                    // The ticked employees are snapshotted before filtering, because
                    // AddTeamMembers reads ticks only from the filtered list and would miss any
                    // hidden by the search.
                    settingVM.SelectedEmployeeList = settingVM.EmployeeList.Where(s => s.Selected == true).ToList();
                    // Matching ignores case: searching "an" keeps "Dana" and "ANNA" but still
                    // drops the lead.
                    settingVM.FilteredEmployeeList = settingVM.EmployeeList.Where(emp => emp.Text.Contains(searchValue, StringComparison.OrdinalIgnoreCase) && emp.Value != settingVM.SelectedTL.Value).ToList();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, Domain.Models.Toastr.ToastType.Error);
            }
            finally
            {
                StateHasChanged();
            }
        }
        public async Task OnchangeTeamLead(string e)
        {
            string? selectedValue = e;
            // A null or empty id resets the lead, its members and all ticks.
            if (!selectedValue.IsNullOrEmpty())
            {
                settingVM.SelectedTL = settingVM.TeamLeadList.FirstOrDefault(s => s.Value == selectedValue);
                if (settingVM.SelectedTL != null)
                {
                    settingVM.SelectedTL.Selected = true;
                }
                // Members are fetched even when the id is not in TeamLeadList, in which case
                // SelectedTL becomes null.
                var response = await settingService.GetAssignedUsersById(selectedValue);
                if (response.Model != null)
                {
                    settingVM.TeamLeaderAssignedMemberList = response.Model.Select(empList => new ListItemModel
                    {
                        Text = empList.Name.ToString(),
                        Value = empList.Id,
                        Selected = true
                    }).ToList();

                    foreach (var employee in settingVM.EmployeeList)
                    {
                        var assignedEmployee = settingVM.TeamLeaderAssignedMemberList
                            .FirstOrDefault(assigned => assigned.Value == employee.Value);

                        // Ticks are rebuilt from membership and overwrite earlier manual ticks:
                        // with members {A, B} and employees A, B and C, A and B are ticked and C
                        // is not.
                        employee.Selected = assignedEmployee != null && assignedEmployee.Value == employee.Value;
                    }
                }
                else
                {
                    // With no member data, only the entries currently in the filtered list are
                    // unticked.
                    settingVM.FilteredEmployeeList.ForEach(emp => emp.Selected = false);
                    settingVM.TeamLeaderAssignedMemberList = new List<ListItemModel>();
                }
            }
            else
            {
                settingVM.SelectedTL = new ListItemModel();
                settingVM.TeamLeaderAssignedMemberList = new List<ListItemModel>();
                settingVM.EmployeeList.ForEach(s => s.Selected = false);
            }
            // The rebuild drops any active search and leaves out the lead, so a lead never appears
            // as its own candidate member.
            settingVM.FilteredEmployeeList = settingVM.EmployeeList.Where(emp => emp.Value != selectedValue).ToList();
            StateHasChanged();
        }



        private async void AddTeamMembers()
        {
            try
            {
                string selectedTeamLeader = settingVM.SelectedTL.Value;
                // Without a lead Value, the save is refused before any service call.
                if (selectedTeamLeader == null)
                {
                    ToastService.ShowToast("Please select team leader.", Domain.Models.Toastr.ToastType.Error);
                }
                else
                {
                    List<ListItemModel> selectedEmployees = settingVM.FilteredEmployeeList.Where(e => e.Selected).ToList();
                    // The save is refused only when the lead has no existing members and nothing
                    // is ticked; with existing members, it runs even if nothing is ticked.
                    if (settingVM.TeamLeaderAssignedMemberList.Count == 0 && selectedEmployees.Count == 0)
                    {
                        ToastService.ShowToast("Please select team member.", Domain.Models.Toastr.ToastType.Error);
                    }
                    else
                    {
                        if (settingVM.SelectedEmployeeList.Count > 0)
                        {
                            // Snapshot entries hidden by the search are added unless their Value
                            // is already present: ticked filtered {A} plus snapshot {A, C} gives
                            // {A, C}. The snapshot is then cleared so a later save does not reuse
                            // it.
                            selectedEmployees.AddRange(settingVM.SelectedEmployeeList.Where(s => !selectedEmployees.Any(e => e.Value == s.Value)).ToList());
                            settingVM.SelectedEmployeeList.Clear();
                        }
                        string? loggedUserID = await Helper.GetUserIdAsync(authenticationStateProvider);
                        var AssigTeamLead = new SettingVM.AddTeamMemberToTeam();
                        AssigTeamLead.TeamLeaderId = selectedTeamLeader;
                        AssigTeamLead.TeamAdminId = loggedUserID;
                        // Filtering on Selected again drops snapshot entries that were unticked
                        // after the snapshot, since they are the same objects.
                        AssigTeamLead.EmployeeId = selectedEmployees.Where(e => e.Selected).Select(e => e.Value).ToList();
                        var response = await settingService.AddTeamMemberToTeam(AssigTeamLead);

                        if (response.Model != null)
                        {
                            // Success and warning toasts can both show when there are successes
                            // and failures; both counts at zero still show a success toast. Every
                            // toast uses response.Message.
                            if (response.Model?.Success.Count > 0)
                            {
                                ToastService.ShowToast(response.Message, Domain.Models.Toastr.ToastType.Success);
                            }
                            if (response.Model?.Failure.Count > 0)
                            {
                                ToastService.ShowToast(response.Message, Domain.Models.Toastr.ToastType.Warning);
                            }
                            if (response.Model?.Success.Count <= 0 && response.Model?.Failure.Count <= 0)
                            {
                                ToastService.ShowToast(response.Message, Domain.Models.Toastr.ToastType.Success);
                            }

                        }
                        else
                        {
                            ToastService.ShowToast(response.Message, Domain.Models.Toastr.ToastType.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, Domain.Models.Toastr.ToastType.Error);
            }
            finally
            {
                StateHasChanged();
                try
                {
                    // Reloading the lead's members afterwards makes the ticks match the server.
                    // Its own try block keeps an exception from escaping this async void method.
                    await OnchangeTeamLead(this.settingVM.SelectedTL?.Value);
                }
                catch (Exception ex)
                {
                    ToastService.ShowToast(ex.Message, Domain.Models.Toastr.ToastType.Error);
                }
            }
        }

    }

}
