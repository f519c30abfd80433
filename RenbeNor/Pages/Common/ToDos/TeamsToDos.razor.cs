/*
 * Shows each staff member's to-do text for the day and saves edits when a text box loses focus,
 * building its markup by hand in BuildRenderTree. On start it reads the user's role and id, then
 * GetTodos loads one of two views. Users who fail the IsTeamLead policy get a manager-wide list,
 * grouped into team-lead cards plus an unassigned card. Users who pass it get a flat list of their
 * team members, and entries not dated today are first reset to empty through AddTodos. Users who
 * are not team leads also subscribe to AdminService changes, and each change reloads the lists
 * when IsAdminPMHOD passes. Every row keeps an OriginalToDo copy, so HandleOnBlur posts only when
 * the text differs, and Dispose removes the subscription.
 */
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Layout.Manager;
using RenbeNor.Application.Interfaces.IServices.IAdmin;
using Microsoft.AspNetCore.Authorization;
using RenbeNor.Infrastructure.Services.ToastService;
using Microsoft.AspNetCore.Components;
using RenbeNor.Application.Interfaces.IServices.IToDos;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Domain.Models.ToDos;
using Microsoft.JSInterop;
using RenbeNor.Domain.Models.Responses;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using RenbeNor.Components.NoRecordModal;
using RenbeNor.Component.Profile.UserProfile;
using RenbeNor.Infrastructure.Services.Admin;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using System.Linq.Expressions;


namespace RenbeNor.Pages.Common.ToDos
{
    /// <summary>
    /// Only authenticated users can reach this page, and it is drawn inside the manager layout;
    /// which cards appear is decided again by the role string in BuildRenderTree.
    /// </summary>
    [Route("/ToDos/TeamToDos")]
    [Authorize]
    [Layout(typeof(_managerLayout))]
    public class TeamsToDos : ComponentBase, IDisposable
    {
        [Inject]
        public IJSRuntime jSRuntime { get; set; }

        [Inject]
        protected IToDosService toDosService { get; set; }

        [Inject]
        private ToastService ToastService { get; set; }

        [Inject]
        private AuthenticationStateProvider authenticationStateProvider { get; set; }

        [Inject]
        private IAuthorizationService AuthorizationService { get; set; }

        /// <summary>
        /// Rows for the team-lead view, filled by GetTodos only when the IsTeamLead policy
        /// succeeds.
        /// </summary>
        public List<ToDosModelResponse> toDosModelResponses { get; set; } = new List<ToDosModelResponse>();
        /// <summary>
        /// Cards for the manager view, one per team lead with its members, rebuilt whole on every
        /// GetTodos call.
        /// </summary>
        public List<TeamLeadViewModel> teamLeads { get; set; } = new List<TeamLeadViewModel>();
        /// <summary>
        /// Rows with no team lead and no members of their own, shown together in the "Unassigned
        /// Team" card.
        /// </summary>
        public List<TeamLeadViewModel> UnassignedTeam { get; set; } = new List<TeamLeadViewModel>();
        public ToDosAdd ToDosAdd { get; set; } = new ToDosAdd();
        public string TodoData { set; get; }
        private string teamLeadToDoText = string.Empty;
        public string CurrentUserId { get; set; }
        public string CurrentUserRole { get; set; }
        /// <summary>
        /// Holds the most recent policy result: GetTodos writes the IsTeamLead check here and
        /// HandleOnChange overwrites it with IsAdminPMHOD.
        /// </summary>
        private AuthorizationResult _AuthorizationResult;
        /// <summary>
        /// While true, BuildRenderTree draws only the spinner and returns, so no list markup or
        /// text boxes exist.
        /// </summary>
        private bool IsLoading { get; set; } = false;
        /// <summary>
        /// ShouldRender returns this field; it starts true, so every requested render goes ahead.
        /// </summary>
        private bool shouldRender = true;
        /// <summary>
        /// Role and id must both be non-empty before anything is loaded; otherwise an error toast
        /// is shown and all three lists stay empty.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                IsLoading = true;
                CurrentUserRole = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetRole(authenticationStateProvider);
                CurrentUserId = await Helper.GetUserIdAsync(authenticationStateProvider);

                if (!string.IsNullOrEmpty(CurrentUserRole) && !string.IsNullOrEmpty(CurrentUserId))
                {
                    await GetTodos();
                }
                else
                {
                    ToastService.ShowToast("Failed to get user role or ID.", ToastType.Error);
                }
                // This check runs whatever the one above decided, so any role other than exactly
                // "Team Lead", including an empty one, subscribes to AdminService changes.
                if (CurrentUserRole != "Team Lead")
                {
                    await ChangeEventAsync();
                }
            }


            catch (Exception ex)
            {
                // Handle exceptions during initialization
                ToastService.ShowToast("Initialization error: " + ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// The first render clears IsLoading, but the flag is only read the next time the tree is
        /// built. The two JavaScript functions run after every render, so they must be defined
        /// globally in the page or each call throws a JSException.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                // Turn off loader after the component renders
                IsLoading = false; 
            }
            await jSRuntime.InvokeVoidAsync("loadTODOContent");
            await jSRuntime.InvokeVoidAsync("refreshTODOLayout");
        }

        /// <summary>
        /// Chooses the data source by policy rather than by role string. Users failing IsTeamLead
        /// get the manager view, filtered by AdminService's selected manager and department; the
        /// others get their team list. Any exception becomes a toast, and lists not yet reassigned
        /// keep their previous values.
        /// </summary>
        private async Task GetTodos()
        {
            try
            {
                // Midnight of the current UTC date, used as "today" when deciding which team
                // entries are stale.
                DateTime currentDate = DateTime.UtcNow.Date;

                var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
                ClaimsPrincipal user = authState.User;
                _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsTeamLead");
                if (!_AuthorizationResult.Succeeded)
                { 
                    // Fetch Manager's and TeamLeads' ToDos
                    var todoResponse = await toDosService.ManagerTodos(adminService.SelectedManager, adminService.SelectedDepartMent);
                    // A null response or model becomes an empty list. Below, a row whose
                    // teamLeadId equals its own employeeId is a lead, and other rows with a
                    // teamLeadId are members keyed by it. Example: rows A (lead A), B (lead A) and
                    // C (no lead) give one card for A holding B, and C goes to the unassigned
                    // card. A row whose lead id matches no row's employeeId lands in neither list.
                    // Unassigned rows get TeamLeadId equal to employeeId, because only rows with a
                    // null teamLeadId reach that projection.
                    var todosByManager = todoResponse?.Model ?? new List<ManagerAndTeamLeadTodoResponse>();

                    // Group Employees by TeamLeadId
                    var groupedByTeamLead = todosByManager
                        .Where(emp => emp.teamLeadId != null && emp.teamLeadId != emp.employeeId)
                        .GroupBy(emp => emp.teamLeadId)
                        .ToDictionary(group => group.Key, group => group.ToList());

                    // Assign TeamLeads with their Employees
                    teamLeads = todosByManager
                        .Where(emp => emp.teamLeadId == emp.employeeId || groupedByTeamLead.ContainsKey(emp.employeeId))
                        .Select(lead => new TeamLeadViewModel
                        {
                            TeamLeadId = lead.employeeId,
                            EmployeeId = lead.employeeId,
                            TeamLeadName = lead.employeeName,
                            ToDoList = lead.toDoList ?? new ToDosModel(), // Use original toDoList
                            OriginalToDo = lead.toDoList?.Name ?? string.Empty, // Capture original value
                            Employees = groupedByTeamLead.ContainsKey(lead.employeeId)
                                ? groupedByTeamLead[lead.employeeId].Select(emp => new ManagerAndTeamLeadTodoResponse
                                {
                                    employeeId = emp.employeeId,
                                    employeeName = emp.employeeName,
                                    toDoList = emp.toDoList ?? new ToDosModel(), // Use original toDoList
                                    OriginalToDo = emp.toDoList?.Name ?? string.Empty // Capture original value
                                }).ToList()
                                : new List<ManagerAndTeamLeadTodoResponse>()
                        }).ToList();

                    // Assign unassigned employees
                    UnassignedTeam = todosByManager
                        .Where(emp => emp.teamLeadId == null && !groupedByTeamLead.ContainsKey(emp.employeeId))
                        .Select(un => new TeamLeadViewModel
                        {
                            TeamLeadId = un.teamLeadId ?? un.employeeId,
                            EmployeeId = un.employeeId,
                            TeamLeadName = un.employeeName,
                            ToDoList = un.toDoList ?? new ToDosModel(), // Use original toDoList
                            OriginalToDo = un.toDoList?.Name ?? string.Empty // Capture original value
                        }).ToList();
                }
                else
                {
                    // Team-lead branch; the service call takes no manager or department arguments.
                    var teamTodoResponse = await toDosService.GetDos();
                    var teamTodos = teamTodoResponse?.Model ?? new List<ToDosModelResponse>();
                    toDosModelResponses = teamTodos
                        .Select(s =>
                        {
                            s.toDoList = s.toDoList ?? new ToDosModel();
                            // Baseline for HandleOnBlur: the text as loaded, with null treated as
                            // empty so an untouched empty box compares equal.
                            s.OriginalToDo = s.toDoList.Name ?? string.Empty; // Capture original value
                            return s;
                        })
                        .ToList();
                    // Each member whose entry has no date, or a date other than today's UTC date,
                    // gets an empty to-do posted, one awaited call at a time. The list already
                    // assigned keeps the text it was loaded with.
                    await UpdateTodosForTeamMembersAsync(toDosModelResponses, currentDate);
                }

                // Queues a render of the reloaded lists; HandleOnChange asks for another
                // afterwards through InvokeAsync.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                // Failures from the service, the authorization check or the grouping all end here,
                // so callers such as RefreshTodos never see them.
                ToastService.ShowToast("Failed to fetch todos: " + ex.Message, ToastType.Error);
            }
        }


        /// <summary>
        /// GetTodos handles its own errors, so this success toast appears after every reload, even
        /// one that has just shown an error toast.
        /// </summary>
        private async Task RefreshTodos()
        {
            await GetTodos();
            ToastService.ShowToast("To do Refresh Successfully", ToastType.Success);
        }


        /// <summary>
        /// Applies the same reset rule as UpdateTodosForTeamMembersAsync, first to each lead and
        /// then to each of its members, one awaited call at a time in list order.
        /// </summary>
        private async Task UpdateTodosForTeamLeadsAsync(List<TeamLeadViewModel> teamLeads, DateTime currentDate)
        {
            foreach (var lead in teamLeads)
            {
                // Update TeamLead ToDos
                if (lead.ToDoList?.DateTime?.Date != currentDate)
                {
                    var toDoToDel = new ToDosAdd
                    {
                        assignedToId = lead.TeamLeadId,
                        toDo = string.Empty
                    };
                     await toDosService.AddTodos(toDoToDel);
                }
                // Employees is enumerated without a null check; GetTodos always gives each lead a
                // list, possibly an empty one.
                foreach (var employee in lead.Employees)
                {
                    if (employee.toDoList?.DateTime?.Date != currentDate)
                    {
                        var toDoToDel = new ToDosAdd
                        {
                            assignedToId = employee.employeeId,
                            toDo = string.Empty
                        };

                         await toDosService.AddTodos(toDoToDel);
                    }
                }
            }
        }
        /// <summary>
        /// Example: an entry dated the previous UTC day, or with no date, leads to AddTodos with
        /// that employeeId and empty text; an entry dated today is left alone.
        /// </summary>
        private async Task UpdateTodosForTeamMembersAsync(List<ToDosModelResponse> teamTodos, DateTime currentDate)
        {
            foreach (var employee in teamTodos)
            {
                if (employee.toDoList?.DateTime?.Date != currentDate)
                {
                    var toDoToDel = new ToDosAdd
                    {
                        assignedToId = employee.employeeId,
                        toDo = string.Empty
                    };

                    await toDosService.AddTodos(toDoToDel);
                }
            }
        }


        // Handles Blur event for saving/removing ToDos
        private async Task HandleOnBlur(object item)
        {
            ToDosModelResponse toDosModel;

            // Handle ManagerAndTeamLeadTodoResponse
            if (item is ManagerAndTeamLeadTodoResponse managerResponse)
            {
                // The new list is attached to the row itself, so later edits and the wrapper below
                // share the same object.
                if (managerResponse.toDoList == null)
                {
                    managerResponse.toDoList = new ToDosModel();
                }
                toDosModel = new ToDosModelResponse
                {
                    employeeId = managerResponse.employeeId,
                    toDoList = managerResponse.toDoList, // Use original toDoList
                    OriginalToDo = managerResponse.OriginalToDo ?? string.Empty
                };
            }
            // Handle ToDosModelResponse
            else if (item is ToDosModelResponse todoResponse)
            {
                if (todoResponse.toDoList == null)
                {
                    todoResponse.toDoList = new ToDosModel();
                }
                // Here the row itself is processed, so the baseline update after a save lands on
                // it directly.
                toDosModel = todoResponse;
                toDosModel.OriginalToDo = todoResponse.OriginalToDo ?? string.Empty;
            }
            // Handle TeamLeadViewModel
            else if (item is TeamLeadViewModel teamLead)
            {
                if (teamLead.ToDoList == null)
                {
                    teamLead.ToDoList = new ToDosModel();
                }
                // Uses TeamLeadId as the assignee; GetTodos sets it to the row's employeeId for
                // both lead and unassigned rows.
                toDosModel = new ToDosModelResponse
                {
                     employeeId = teamLead.TeamLeadId,
                     toDoList = teamLead.ToDoList, // Use original toDoList
                     OriginalToDo = teamLead.OriginalToDo ?? string.Empty
                  }; 
            }
            else
            {
                // Any other object, including null, is ignored without a toast.
                return; // Unsupported type
            }
            if (toDosModel == null || toDosModel.toDoList == null)
            {
                return; // No valid ToDo to process
            }

            string originalToDo = toDosModel.OriginalToDo;
            // A null Name counts as empty, so leaving a box empty that was loaded empty sends
            // nothing.
            string currentToDo = toDosModel.toDoList.Name ?? string.Empty;

            // The comparison is ordinal, so a change of letter case or an added trailing space
            // counts as an edit.
            if (currentToDo != originalToDo)
            {
                try
                {
                    // Both branches make the same AddTodos call with the text as typed, whitespace
                    // included; they differ only in the toast shown.
                    if (string.IsNullOrWhiteSpace(currentToDo))
                    {
                        var toDoToRemove = new ToDosAdd
                        {
                            assignedToId = toDosModel.employeeId,
                            toDo = currentToDo
                        };
                        await toDosService.AddTodos(toDoToRemove);
                        ToastService.ShowToast("To-Do removed successfully.", ToastType.Success);
                    }
                    else
                    {
                        var toDoToSave = new ToDosAdd
                        {
                            assignedToId = toDosModel.employeeId,
                            toDo = currentToDo
                        };
                        await toDosService.AddTodos(toDoToSave);
                        ToastService.ShowToast("To-Do saved successfully.", ToastType.Success);
                    }
                    // The baseline moves only after AddTodos returns, so when the call fails the
                    // old baseline stays and the next blur sends again.
                    toDosModel.OriginalToDo = currentToDo; 
                    // The baseline is copied back to the bound row because the wrappers built for
                    // these two types are discarded when this call ends.
                    if (item is ManagerAndTeamLeadTodoResponse savedManagerResponse)
                    {
                        savedManagerResponse.OriginalToDo = currentToDo;
                    }
                    else if (item is TeamLeadViewModel savedTeamLead)
                    {
                        savedTeamLead.OriginalToDo = currentToDo;
                    }

                }
                catch (Exception ex)
                {
                    // Service errors are shown with their message and do not reach the caller.
                    ToastService.ShowToast("Error: " + ex.Message, ToastType.Error);
                }
            }
        }

        #region  Create Method For Admin Layout RenderMethod
        /// <summary>
        /// Shared source of the selected manager and department, and of the OnChange notification
        /// that triggers reloads.
        /// </summary>
        [Inject]
        private AdminService adminService { get; set; }

        [CascadingParameter(Name = "ManagerId")]
        public string managerId { get; set; }
        /// <summary>
        /// Only attaches the handler; the first load has already run in OnInitializedAsync.
        /// </summary>
        private async Task ChangeEventAsync()
        {
            // Subscribe to changes
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// The event takes a parameterless void handler, so this wrapper starts HandleOnChange
        /// without the event awaiting it, and the reload carries on after the event returns.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();

        /// <summary>
        /// Removing a handler that was never added has no effect, so team leads, who never
        /// subscribed, pass through here unchanged.
        /// </summary>
        public void Dispose()
        {
            adminService.OnChange -= OnAdminChange;
        }
        #endregion

        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        /// <summary>
        /// Runs after AdminService signals a change, so GetTodos reads the newly selected manager
        /// and department.
        /// </summary>
        private async Task HandleOnChange()
        {
            IsLoading = true;
            // Check if the current user is an admin
            var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
            ClaimsPrincipal user = authState.User;
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded)
            {
                await GetTodos();
                IsLoading = false;
                // InvokeAsync runs the JavaScript refresh and StateHasChanged on the component's
                // dispatcher, whichever thread raised the change notification.
                await InvokeAsync(async () =>
                {
                    await jSRuntime.InvokeVoidAsync("refreshTODOLayout");
                    StateHasChanged();
                });
            }
        }

        private string GetTeamLeadToDoPlaceholder(string teamLeadName)
        {
            return "Add ToDo for " + teamLeadName;
        }

        private string GetEmployeeToDoPlaceholder(string employeeName)
        {
            return "Add ToDo for " + employeeName;
        }

        /// <summary>
        /// Every frame carries a fixed sequence number tied to its place in this method, and the
        /// numbers repeat inside loops so the diff matches each position across items and renders.
        /// Roles other than the four named below render nothing.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (IsLoading)
            {
                // While loading, only this spinner exists; the cards, text boxes and refresh icon
                // are absent.
                builder.AddMarkupContent(0, "<div id=\"loader\" class=\"loader\"><div class=\"spinner\"></div></div>");
                return;
            }

            // Role strings are compared exactly; Project Manager, HOD and Admin share the manager
            // view built from teamLeads and UnassignedTeam.
            if (CurrentUserRole == "Project Manager" || CurrentUserRole == "HOD" || CurrentUserRole == "Admin")
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "container-fluid");
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "row");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "col-xl-12");
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "card custom-card team_card");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "card-header justify-content-between");
                builder.AddMarkupContent(11, "<div class=\"card-title\">To do's</div>");
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "mb-2");
                builder.OpenElement(14, "i");
                // Because the callback is created with this component as receiver, Blazor
                // re-renders the component once RefreshTodos completes.
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshTodos));
                builder.AddAttribute(16, "class", "ri-restart-line fs-18");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "card-body");
                // Static loader markup inside the card body, separate from the IsLoading spinner;
                // nothing in this class toggles it.
                builder.AddMarkupContent(20, "<div id=\"loader\" class=\"loader\"><div class=\"spinner\"></div></div>");
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "todo_layout");

                // The no-record panel is shown only when there are neither team leads nor
                // unassigned staff.
                if ((teamLeads == null || !teamLeads.Any()) && (UnassignedTeam == null || !UnassignedTeam.Any()))
                {
                    builder.OpenComponent<NoRecordComponent>(23);
                    builder.AddComponentParameter(24, "HasRecords", false);
                    builder.AddComponentParameter(25, "MainMessage", "Oops! Nothing here.");
                    builder.AddComponentParameter(26, "SubMessage", "Try searching for something else!");
                    builder.CloseComponent();
                }
                else
                {
                    // UnassignedTeam is not null-checked here; it starts as a list and GetTodos
                    // only ever assigns it one.
                    if (UnassignedTeam.Any())
                    {
                        builder.OpenElement(27, "div");
                        builder.AddAttribute(28, "class", "todo_content");
                        builder.AddMarkupContent(29, "<div class=\"card-header justify-content-between\"><div class=\"card-title\">Unassigned Team</div></div>");
                        builder.OpenElement(30, "div");
                        builder.AddAttribute(31, "class", "card-body");
                        foreach (var lead in UnassignedTeam)
                        {
                            builder.OpenElement(32, "div");
                            builder.AddAttribute(33, "class", "form-group");
                            builder.OpenElement(34, "label");
                            builder.AddAttribute(35, "class", "f14 fw-semibold mb-1");
                            builder.OpenElement(36, "a");
                            // Profile links append the employee id directly to a relative path.
                            builder.AddAttribute(37, "href", "Profile/UserProfileDetails/" + lead.EmployeeId);
                            builder.AddContent(38, lead.TeamLeadName);
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.OpenComponent<InputTextArea>(40);
                            builder.AddComponentParameter(41, "placeholder", "Add ToDo for " + lead.TeamLeadName);
                            builder.AddComponentParameter(42, "class", "form-control h100 resize-none");
                            // The lambda captures the foreach variable, which is a fresh variable
                            // on each pass, so each box's blur handler saves its own row. The
                            // onblur, placeholder and class entries reach the textarea as
                            // unmatched attributes.
                            builder.AddComponentParameter(43, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => HandleOnBlur(lead)));
                            // Value, ValueChanged and ValueExpression together form the two-way
                            // binding; InputBase-derived components require ValueExpression and
                            // throw without it.
                            builder.AddComponentParameter(44, "Value", lead.ToDoList.Name);
                            builder.AddComponentParameter(45, "ValueChanged", EventCallback.Factory.Create<string>(this, value => lead.ToDoList.Name = value));
                            builder.AddComponentParameter(46, "ValueExpression", (Expression<Func<string>>)(() => lead.ToDoList.Name));
                            builder.CloseComponent();
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    // In GetTodos a row with both ids null counts as a lead, because null equals
                    // null; this filter keeps such rows off the page.
                    foreach (var lead in teamLeads.Where(lead => lead.EmployeeId != null))
                    {
                        string teamLeadName = lead.TeamLeadName ?? "Unknown Team Lead";
                        builder.OpenElement(47, "div");
                        builder.AddAttribute(48, "class", "todo_content");
                        builder.OpenElement(49, "div");
                        builder.AddAttribute(50, "class", "card-header justify-content-between");
                        builder.OpenElement(51, "div");
                        builder.AddAttribute(52, "class", "card-title");
                        builder.AddContent(53, teamLeadName);
                        // The second content frame appends the suffix, so a null name shows as
                        // "Unknown Team Lead's Team".
                        builder.AddContent(54, "'s Team");
                        builder.CloseElement();
                        builder.CloseElement();

                        builder.OpenElement(56, "div");
                        builder.AddAttribute(57, "class", "card-body");
                        builder.OpenElement(58, "div");
                        builder.AddAttribute(59, "class", "form-group");
                        builder.OpenElement(60, "label");
                        builder.AddAttribute(61, "class", "f14 fw-semibold mb-1");
                        builder.AddContent(62, "TeamLead ");
                        builder.OpenElement(63, "a");
                        // GetTodos sets TeamLeadId and EmployeeId to the same value, so the
                        // fallback only comes into play when the id is null or empty.
                        builder.AddAttribute(64, "href", "Profile/UserProfileDetails/" + (string.IsNullOrEmpty(lead.TeamLeadId) ? lead.EmployeeId : lead.TeamLeadId));
                        builder.AddContent(65, teamLeadName);
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.OpenComponent<InputTextArea>(67);
                        builder.AddComponentParameter(68, "placeholder", GetTeamLeadToDoPlaceholder(teamLeadName));
                        builder.AddComponentParameter(69, "class", "form-control h100 resize-none");
                        builder.AddComponentParameter(70, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => HandleOnBlur(lead)));
                        builder.AddComponentParameter(71, "Value", lead.ToDoList.Name);
                        builder.AddComponentParameter(72, "ValueChanged", EventCallback.Factory.Create<string>(this, value => lead.ToDoList.Name = value));
                        builder.AddComponentParameter(73, "ValueExpression", (Expression<Func<string>>)(() => lead.ToDoList.Name));
                        builder.CloseComponent();
                        builder.CloseElement();

                        // When the list is empty, the card holds only the lead's own box.
                        if (lead.Employees.Any())
                        {
                            foreach (var employee in lead.Employees)
                            {
                                builder.OpenElement(74, "div");
                                builder.AddAttribute(75, "class", "form-group");
                                builder.OpenElement(76, "label");
                                builder.AddAttribute(77, "class", "f14 fw-semibold mb-1");
                                builder.OpenElement(78, "a");
                                builder.AddAttribute(79, "href", "Profile/UserProfileDetails/" + employee.employeeId);
                                builder.AddContent(80, employee.employeeName);
                                builder.CloseElement();
                                builder.CloseElement();
                                builder.OpenComponent<InputTextArea>(82);
                                builder.AddComponentParameter(83, "placeholder", "Add ToDo for " + employee.employeeName);
                                builder.AddComponentParameter(84, "class", "form-control h100 resize-none");
                                // The member row is a ManagerAndTeamLeadTodoResponse, so
                                // HandleOnBlur wraps it and writes the saved text back to its
                                // OriginalToDo.
                                builder.AddComponentParameter(85, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => HandleOnBlur(employee)));
                                builder.AddComponentParameter(86, "Value", employee.EditableToDoListName);
                                builder.AddComponentParameter(87, "ValueChanged", EventCallback.Factory.Create<string>(this, value => employee.EditableToDoListName = value));
                                builder.AddComponentParameter(88, "ValueExpression", (Expression<Func<string>>)(() => employee.EditableToDoListName));
                                builder.CloseComponent();
                                builder.CloseElement();
                            }
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (CurrentUserRole == "Team Lead")
            {
                builder.OpenElement(89, "div");
                builder.AddAttribute(90, "class", "container-fluid");
                builder.OpenElement(91, "div");
                builder.AddAttribute(92, "class", "row");
                builder.OpenElement(93, "div");
                builder.AddAttribute(94, "class", "col-xl-12");
                builder.OpenElement(95, "div");
                builder.AddAttribute(96, "class", "card custom-card team_card");

                builder.OpenElement(97, "div");
                builder.AddAttribute(98, "class", "card-header justify-content-between");
                builder.AddMarkupContent(99, "<div class=\"card-title\">To do's</div>");
                builder.OpenElement(100, "div");
                builder.AddAttribute(101, "class", "mb-2");
                builder.OpenElement(102, "i");
                builder.AddAttribute(103, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, RefreshTodos));
                builder.AddAttribute(104, "class", "ri-restart-line fs-18");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(106, "div");
                builder.AddAttribute(107, "class", "card-body");
                builder.AddMarkupContent(108, "<div id=\"loader\" class=\"loader\"><div class=\"spinner\"></div></div>");
                builder.OpenElement(109, "div");
                builder.AddAttribute(110, "class", "todo_layout");

                foreach (var employee in toDosModelResponses)
                {
                    string employeeName = employee.employeeName ?? "Unknown Employee";
                    builder.OpenElement(111, "div");
                    builder.AddAttribute(112, "class", "todo_content");
                    builder.OpenElement(113, "div");
                    builder.AddAttribute(114, "class", "card-body");
                    builder.OpenElement(115, "div");
                    builder.AddAttribute(116, "class", "form-group");
                    builder.OpenElement(117, "label");
                    builder.AddAttribute(118, "class", "f14 fw-semibold mb-1");
                    builder.OpenElement(119, "a");
                    builder.AddAttribute(120, "href", "Profile/UserProfileDetails/" + employee.employeeId);
                    builder.AddContent(121, employeeName);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenComponent<InputTextArea>(123);
                    builder.AddComponentParameter(124, "placeholder", GetEmployeeToDoPlaceholder(employeeName));
                    builder.AddComponentParameter(125, "class", "form-control h100 resize-none");
                    builder.AddComponentParameter(126, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => HandleOnBlur(employee)));
                    builder.AddComponentParameter(127, "Value", employee.EditableToDoListName);
                    builder.AddComponentParameter(128, "ValueChanged", EventCallback.Factory.Create<string>(this, value => employee.EditableToDoListName = value));
                    builder.AddComponentParameter(129, "ValueExpression", (Expression<Func<string>>)(() => employee.EditableToDoListName));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // The same six closes as the manager view, matching the wrappers opened at the
                // start of this branch.
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
    }

}
