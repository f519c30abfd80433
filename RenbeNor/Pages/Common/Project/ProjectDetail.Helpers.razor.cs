/*
 * Supports the project detail page: it loads a project's notes into the rich-text editor, serves
 * and extends the technology and application-domain autocomplete chips, pages through project
 * modules, reacts to admin change events, prefills the add form from an existing project, saves a
 * new project and raises error flags when a form fails validation. The methods share component
 * state rather than passing values: projectVm holds the form models and lists, while
 * _selectedDomain, _selectedUpdDomain and _selectedAddMember hold chip selections. AddNewProject
 * reads the selections and flags that the search, add and duplicate handlers write, so those
 * handlers must run first for their values to be saved.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IManagers;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.IdentityModels;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Common.Project
{
    public partial class ProjectDetail : ComponentBase
    {
        /// <summary>
        /// Its OnChange event gets subscribed by ChangeEventAsync so admin-side changes can refresh
        /// the team lead and BDM lists here.
        /// </summary>
        [Inject]
        private AdminService adminService { get; set; }
        [Inject]
        private IAuthorizationService AuthorizationService { get; set; }
        /// <summary>
        /// Supplied by an ancestor component that cascades a value under the name "ManagerId".
        /// </summary>
        [CascadingParameter(Name = "ManagerId")]
        public string managerId { get; set; }

        /// <summary>
        /// Hides the editor and re-renders before fetching, so the editor is removed and built
        /// again only once this project's notes are set. If the response is null the editor stays
        /// hidden. An empty or null note loads as an empty string, so the editor never starts with
        /// a previous project's text.
        /// </summary>
        private async Task OnNotesClick(ProjectModel project)
        {
            try
            {
                loadCKeditor = false;
                StateHasChanged();
                var response = await projectService.GetProjectNoteByIdAsync(project.Id);

                if (response != null)
                {
                    if (string.IsNullOrEmpty(response.Model))
                    {
                        projectVm.notesModule.projectId = project.Id;
                        projectVm.notesModule.Notes = string.Empty;
                        loadCKeditor = true;
                        StateHasChanged();
                    }
                    else
                    {
                        projectVm.notesModule.projectId = project.Id;
                        projectVm.notesModule.Notes = response.Model;
                        loadCKeditor = true;
                        StateHasChanged();
                    }
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                // Handle errors
                ToastService.ShowToast(ex.Message, ToastType.Danger);
            }
        }

        /// <summary>
        /// Search callback for the technology chips. It returns master-list technologies whose
        /// names contain searchText, ignoring case, and keeps only the first entry for each name.
        /// Example: the list [C#, CSS, C#] with search "c" gives [C#, CSS]. If CSS is already
        /// selected and _selectedtechlist is non-null, the result is [C#].
        /// </summary>
        private async Task<IEnumerable<SelectList>> GetSelectedTech(string searchText)
        {
            try
            {

                var teamLeadAndBAList = userProfileVM.Technologies ?? new List<SelectList>();
                IList<SelectList> selectedTechList = projectVm.editProject.Selectedtech ?? new List<SelectList>();

                // Only one or two selected technologies clear the error flag here; any other count
                // leaves it as it was.
                if (selectedTechList.Count > 0 && selectedTechList.Count<3)
                {
                    IsErrorClass = false;
                }


                // Already-selected names are filtered out only while _selectedtechlist is
                // non-null; otherwise every match is offered.
                var filteredList = teamLeadAndBAList
               .Where(x => _selectedtechlist == null || !selectedTechList.Any(sp => sp.Name == x.Name))
               .Where(x => x.Name != null && x.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);


                HashSet<string> uniqueList = new HashSet<string>();
                List<SelectList> distinctResult = new List<SelectList>();

                foreach (var item in filteredList)
                {

                    if (uniqueList.Add(item.Name))
                    {

                        distinctResult.Add(item);
                    }
                }
                return await Task.FromResult(distinctResult);

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Handles free text typed into the technology input. The text is trimmed, so " Go "
        /// becomes "Go". Blank input and names already in the master Technologies list, compared
        /// ignoring case, get a warning and a null result. Anything else becomes a new chip with Id
        /// 0 appended to editProject.Selectedtech.
        /// </summary>
        public Task<SelectList> SkillAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<SelectList>(null);
            }
            if (!userProfileVM.Technologies.Any(t => t.Name.Equals(searchText, StringComparison.OrdinalIgnoreCase)))
            {
                var newTech = new SelectList
                {
                    Id = 0,
                    Name = searchText
                };
                projectVm.editProject.Selectedtech.Add(newTech);
                StateHasChanged();
                return Task.FromResult(newTech);
            }
            else
            {

                ToastService.ShowToast("This Skill is Already Added", ToastType.Warning);
                return Task.FromResult<SelectList>(null);
            }
        }

        /// <summary>
        /// Search callback for the edit form's domain chips. It filters projectVm.DomainType by a
        /// case-insensitive substring match and removes repeated domain names. Selected domains are
        /// not excluded from the results.
        /// </summary>
        private async Task<IEnumerable<ProjectApplicationDomain>> GetSelectedDomainUpd(string searchText)
        {
            try
            {
                var domains = projectVm.DomainType;
                var filteredList = domains
                    .Where(x => x.domainType != null && x.domainType.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);
                HashSet<string> uniqueList = new HashSet<string>();
                List<ProjectApplicationDomain> distinctResult = new List<ProjectApplicationDomain>();
                IList<ProjectApplicationDomain> selectedTechList = _selectedUpdDomain ?? new List<ProjectApplicationDomain>();
                // Each search call resets the domain error flag: it is set when nothing is
                // selected and cleared otherwise.
                if (selectedTechList.Count > 0)
                {
                    IsErrorClassDomain = false;
                }
                else
                {
                    IsErrorClassDomain = true;
                }
                foreach (var item in filteredList)
                {
                    if (uniqueList.Add(item.domainType))
                    {
                        distinctResult.Add(item);
                    }
                }
                // Each search also writes the current selection into the edit model as a comma
                // list, e.g. [Health, Retail] becomes "Health, Retail".
                if (_selectedUpdDomain!=null)
                {
                    projectVm.editProject.applicationDomains = string.Join(", ", _selectedUpdDomain.Select(i => i.domainType));

                }
                return await Task.FromResult(distinctResult);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds a typed domain, trimmed, when no existing domain has that name ignoring case. The
        /// new entry goes into the master DomainType list so later searches find it, and into
        /// _selectedUpdDomain so it shows as selected. It clears the domain error flag.
        /// </summary>
        public Task<ProjectApplicationDomain> DomainUpdAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<ProjectApplicationDomain>(null);
            }
            if (!projectVm.DomainType.Any(t => t.domainType.Equals(searchText, StringComparison.OrdinalIgnoreCase)))
            {
                var newTech = new ProjectApplicationDomain
                {
                    id = 0,
                    domainType = searchText
                };
                projectVm.DomainType.Add(newTech);
                _selectedUpdDomain.Add(newTech);
                if (_selectedUpdDomain.Count > 0) { IsErrorClassDomain=false; }
                StateHasChanged();
                return Task.FromResult(newTech);
            }
            else
            {

                ToastService.ShowToast("This domain is already added", ToastType.Warning);
                return Task.FromResult<ProjectApplicationDomain>(null);
            }
        }

        /// <summary>
        /// Returns an empty list if the service call throws, after showing the error as a toast.
        /// Otherwise it returns whatever the response's Model holds.
        /// </summary>
        private async Task<List<SelectList>> GetTechnologies()
        {
            var Technologies = new List<SelectList>();
            try
            {
                var response = await userProfileService.GetTechnologiesAsync();
                Technologies = response.Model;
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message ?? "", ToastType.Danger);
            }
            return Technologies;
        }

        private void ToggleDescription()
        {
            showFullDescription = !showFullDescription;
            StateHasChanged();
        }
        /// <summary>
        /// Chooses the CSS class that shows the description expanded or collapsed.
        /// </summary>
        private string GetDescriptionClass() => showFullDescription ? "expand" : "collapse";
        /// <summary>
        /// Moves back only while above page 1, then reloads the modules for the new page.
        /// </summary>
        private async Task PrevPageAsync()
        {
            if (currentPage > 1)
            {
                currentPage--;
                await GetProjectModuleDetailsByProjectId();
            }
        }

        /// <summary>
        /// Moves forward only while below totalPages, then reloads.
        /// </summary>
        private async Task NextPageAsync()
        {
            if (currentPage < totalPages)
            {
                currentPage++;
                await GetProjectModuleDetailsByProjectId();
            }
        }

        /// <summary>
        /// Takes the page number as given, without checking its range.
        /// </summary>
        private async Task GotoPageAsync(int page)
        {
            currentPage = page;
            await GetProjectModuleDetailsByProjectId();
        }

        private bool IsLastPage()
        {
            return currentPage == totalPages;
        }

        /// <summary>
        /// 1-based index of the first record shown: on page 3 with pageSize 10 it gives 21.
        /// </summary>
        private int GetStartIndex()
        {
            return ((currentPage - 1) * pageSize) + 1;
        }

        /// <summary>
        /// Capped at totalRecords, so page 3 of size 10 with 25 records ends at 25, not 30.
        /// </summary>
        private int GetEndIndex()
        {
            return Math.Min(currentPage * pageSize, totalRecords);
        }

        /// <summary>
        /// Each call adds another subscription, so calling it twice runs OnAdminChange twice per
        /// event.
        /// </summary>
        private async Task ChangeEventAsync()
        {
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// async void matches the event's void delegate, so the event source cannot observe
        /// exceptions thrown by HandleOnChange.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();
        /// <summary>
        /// While shouldRender is false, the StateHasChanged calls in these methods do not re-render
        /// the component.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        /// <summary>
        /// Reloads the team lead and BDM list only for users who pass the "IsAdminPMHOD" policy;
        /// the result is kept in _AuthorizationResult. The re-render goes through InvokeAsync
        /// because the admin event may be raised outside the component's synchronization context.
        /// </summary>
        private async Task HandleOnChange()
        {
            var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;

            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded == true)
            {
                await GetTeamLeadAndBDMListByDepartment();
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
            }
        }


        /// <summary>
        /// Closes the update panel and prefills the add form from an existing project. Members are
        /// rebuilt from the employee IDs by looking up their display text in the combined team lead
        /// and analyst lists. IDs with no match are dropped.
        /// </summary>
        private async Task CreateDuplicateProject(UpdateProjectVM updateProjectVM)
        {
            try
            {
                await jsInterop.CloseModal(updateProjectCanvasRef1);
                List<ListItemModel> combinedTeamLeadersLists = projectVm.TeamLeadersLists.Concat(projectVm.BusinessAnalystesLists).ToList();
                _selectedAddMember = updateProjectVM.EmployeeList.
                     Select(employeeId => new ListItemModel
                     {
                         Value = employeeId,
                         Text = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == employeeId)?.Text
                     }).Where(people => !string.IsNullOrEmpty(people.Text)).ToList();


                foreach (var people in _selectedAddMember)
                {

                    if (combinedTeamLeadersLists.Any(f => f.Value == people.Value))
                    {
                        people.Value = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == people.Value).Value;
                        people.Text = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == people.Value).Text;
                    }
                }

                projectVm.AddNewProject = updateProjectVM;
                // The domain chips of the add form hold the copied domains (AddNewProject saves from them).
                _selectedDomain = (updateProjectVM.applicationDomains ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(s => new ProjectApplicationDomain { domainType = s.Trim() }).ToList();
                // Clears the name and URLs so the copy has to be given its own.
                projectVm.AddNewProject.Name = string.Empty;
                projectVm.AddNewProject.ProductionUrl = string.Empty;
                projectVm.AddNewProject.StageUrl = string.Empty;
                showMoreSalesPersons = false;


                await GetSalesPerson();

                // Technologies, inter-department status and departments are cleared, so the copy
                // starts without them.
                projectVm.AddNewProject.Selectedtech?.Clear();
                projectVm.AddNewProject.InterDepartment = false;
                IsInterDepartment = false;
                projectVm.AddNewProject.departmentIds?.Clear();
                AddOrEdit = true;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message ?? "", ToastType.Warning);
            }
        }

        /// <summary>
        /// isSubmitting stays true until the finally block, covering both success and failure.
        /// </summary>
        async Task AddNewProject()
        {
            try
            {
                isSubmitting = true;

                // Chips are saved as a comma list, e.g. [C#, SQL] becomes "C#, SQL". A null
                // Selectedtech throws here and ends in the error toast.
                projectVm.AddNewProject.Skills = string.Join(", ", projectVm.AddNewProject.Selectedtech.Select(i => i.Name));

                var userId = await Helper.GetUserIdAsync(authenticationStateProvider);


                projectVm.AddNewProject.CreatedBy = userId.ToString();
                var clientName = GetClientName(projectVm.AddNewProject.ClientId);

                // With no domain selection, the model keeps the applicationDomains it already had.
                if (_selectedDomain!=null)
                {
                    projectVm.AddNewProject.applicationDomains = string.Join(", ", _selectedDomain.Select(i => i.domainType));
                }

                if (clientName != null)
                {
                    projectVm.AddNewProject.ClientName = clientName;
                }
                if (_selectedAddMember!=null)
                {
                    projectVm.AddNewProject.EmployeeList = _selectedAddMember.Select(u => u.Value).ToList();
                }

                var response = await projectService.AddNewProject(projectVm.AddNewProject);
                // A non-zero Model is taken as the new project's id and passed to the file upload;
                // zero is shown as a failure with the service message.
                if (response.Model!=0)
                {
                    await UploadNewFile(response.Model);
                    // After a successful save the form model is replaced and the chip selections
                    // are emptied, ready for the next entry.
                    projectVm.AddNewProject = new UpdateProjectVM();
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    await jsInterop.CloseModal(AddProjectCanvasRefs1);
                    _selectedtech.Clear();
                    _selectedAddMember?.Clear();
                    _selectedDomain.Clear();
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Danger);
                }

            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Danger);
            }
            finally
            {
                isSubmitting = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Invalid-submit handler; it expects the form model to be an UpdateProjectVM. No
        /// technologies sets the error flag and nulls the list before validating again. One or two
        /// technologies also set the flag. More than three clears it, while exactly three leaves it
        /// unchanged.
        /// </summary>
        private async Task HandleInvalidAddProject(EditContext editContext)
        {
            var validationMessages = new ValidationMessageStore(editContext);

            // Clear any previous validation messages
            validationMessages.Clear();
            var projectDetail = editContext.Model as UpdateProjectVM;
            if (projectDetail.Selectedtech == null || projectDetail.Selectedtech.Count == 0)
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
            // A blank or whitespace domain string flags the domain error.
            if (string.IsNullOrEmpty(projectDetail.applicationDomains) || string.IsNullOrWhiteSpace(projectDetail.applicationDomains))
            {
                IsErrorClassDomain = true;
                editContext.Validate();
            }
            else { IsErrorClassDomain = false; }

            // A non-null EmployeeList clears the member error, even when the list is empty.
            if (projectDetail.EmployeeList != null)
            {
                IsErrorClassMember = false;
                editContext.Validate();
            }
            else
            {
                IsErrorClassMember = true;
            }

            // Notifies the form so validation messages and styles update for the flags set above.
            editContext.NotifyValidationStateChanged();
        }
    }
}
