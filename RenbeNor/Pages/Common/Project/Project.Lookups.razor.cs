/*
 * Builds the lookup lists and typeahead results that the project page's add and update forms and
 * its list filters read, all through state shared on this partial class (projectVM, the selection
 * fields and the error-class flags). People lists for team leads, BDMs and managers are loaded per
 * department first, and the member search methods then concatenate those lists, so the load must
 * run before any member search. The search callbacks match case-insensitive substrings, set a
 * validation flag from the current selection count, and some copy the selection back into
 * projectVM.AddNewProject or UpdateProject. Sales-person loading follows the user's role and a
 * "show more" toggle, and date changes reload the project list with the current sort.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using System.ComponentModel.DataAnnotations;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Application.Interfaces.IServices.IVendor;
using RenbeNor.Application.Interfaces.IServices.IUser;
using RenbeNor.Application.Interfaces.IServices.IResource;
using RenbeNor.Application.Constants;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Resource;
using RenbeNor.Layout;
using RenbeNor.Layout.Manager;
using RenbeNor.Layout.Empty;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.Models.Vendor;
using RenbeNor.Domain.Models.ActionTypes;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Infrastructure.Services.Admin;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.LocalStorage;
using RenbeNor.Domain.Constants;
using RenbeNor.Shared.AlertNotification;
using RenbeNor.Infrastructure.Services.Spinner;
namespace RenbeNor.Pages.Common.Project
{
    public partial class Project : ComponentBase
    {
        #region Methods
        /// <summary>
        /// Fills TeamLeadersLists, BusinessAnalystesLists and ManagerList, using the project's
        /// department ids when that list exists and otherwise the single department chosen in
        /// adminService.
        /// </summary>
        private async Task GetTeamLeadAndBDMListByDepartment()
        {
            try
            {
                // The department id arrives from the authentication state as a string; a
                // non-numeric value throws InvalidOperationException, which the catch below passes
                // on to the caller.
                string depId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                if (!int.TryParse(depId, out int departmentId))
                {
                    throw new InvalidOperationException("Invalid department ID");
                }
                // Determine project object depending on AddOrEdit
                UpdateProjectVM project = AddOrEdit ? projectVM.AddNewProject : projectVM.UpdateProject;

                // Handle departmentId logic
                List<int> DepIds = project?.departmentIds;
                // The user's own department is appended to the project's departmentIds list
                // itself, not to a copy, so it stays in the model being added or updated; for
                // example [3, 7] with user department 5 becomes [3, 7, 5].
                if (DepIds != null && !DepIds.Contains(departmentId))
                {
                    DepIds.Add(departmentId);
                }
                // An empty but non-null list has just received the user's department, so it takes
                // this branch too; only a null project or null departmentIds reaches the else
                // branch.
                if (DepIds != null && DepIds.Any())
                {
                    // The response holds one entry per department, and SelectMany flattens them
                    // with no de-duplication, so a person returned under two departments is listed
                    // twice.
                    var response = await projectdetailService.GetTeamLeadAndBDMListByDepartments(DepIds);
                    if (response.Model != null)
                    {
                        projectVM.allDepartmentAssignedPersons = response.Model;
                        // List of Team Leaders
                        projectVM.TeamLeadersLists = projectVM.allDepartmentAssignedPersons.SelectMany(dep => dep.teamLead)
                                                             .Where(tl => tl != null)
                                                             .Select(tl => new ListItemModel()
                                                             {
                                                                 Text = tl.name,
                                                                 Value = tl.id,
                                                                 Selected = false
                                                             }).ToList();

                        // List of Business Analysts
                        projectVM.BusinessAnalystesLists = projectVM.allDepartmentAssignedPersons.SelectMany(dep => dep.bdm)
                                                                 .Where(bdm => bdm != null)
                                                                 .Select(bdm => new ListItemModel()
                                                                 {
                                                                     Text = bdm.name,
                                                                     Value = bdm.id, // ID for each BA
                                                                     Selected = false
                                                                 }).ToList();

                        // List of Managers
                        projectVM.ManagerList = projectVM.allDepartmentAssignedPersons.SelectMany(dep => dep.manager)
                                                .Where(tl => tl != null)
                                                .Select(tl => new ListItemModel()
                                                {
                                                    Text = tl.name,
                                                    Value = tl.id,
                                                    Selected = false
                                                }).ToList();
                    }
                }
                else
                {
                    // This fallback reads a single collection whose people use Name and Id, and,
                    // unlike the branch above, does no null filtering of entries.
                    var response = await projectdetailService.GetTeamLeadAndBDMListByDepartment(adminService.SelectedDepartMent);
                    if (response.Model != null)
                    {

                        projectVM.employeeCollection = response.Model;

                        // List of Team Leaders
                        projectVM.TeamLeadersLists = projectVM.employeeCollection.teamLead.Select(tl => new ListItemModel()
                        {
                            Text = tl.Name,
                            Value = tl.Id,
                            Selected = false
                        }).ToList();

                        // List of Business Analysts
                        projectVM.BusinessAnalystesLists = (projectVM.employeeCollection.bdm.Select(bdm => new ListItemModel()
                        {
                            Text = bdm.Name,
                            Value = bdm.Id, // ID for each BA
                            Selected = false
                        })).ToList();

                        // List of Managers
                        projectVM.ManagerList = projectVM.employeeCollection.manager.Select(tl => new ListItemModel()
                        {
                            Text = tl.Name,
                            Value = tl.Id,
                            Selected = false
                        }).ToList();
                    }
                }
            }
            catch (Exception)
            {
                // The catch only rethrows, so failures from the auth helper or the service reach
                // the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Search callback for the member picker: it leaves out people whose Value is already in
        /// _selectedMember, keeps those whose Text contains searchText ignoring case, and sorts by
        /// Text; for example, with Ann selected, "an" over Ann, Bob and Annie returns only Annie.
        /// </summary>
        private async Task<IEnumerable<ListItemModel>> GetSelectedMember(string searchText)
        {
            try
            {
                // Concat does not remove duplicates, so someone present in both the team-lead and
                // BA lists can be offered twice.
                var TeamLeadAndBAList = projectVM.TeamLeadersLists.Concat(projectVM.BusinessAnalystesLists);
                var result = TeamLeadAndBAList.Where(x => _selectedMember == null || !_selectedMember.Any(sp => sp.Value == x.Value))
               .Where(x => x.Text != null && x.Text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
               .OrderBy(x => x.Text);

                // The error flag reflects whether anything is selected at the time of the search,
                // not whether the search found results.
                IList<ListItemModel> selectedMember = _selectedMember ?? new List<ListItemModel>();

                if (selectedMember.Count > 0)
                {
                    IsErrorClassMember = false;
                }
                else
                {
                    IsErrorClassMember = true;
                }

                // Task.FromResult wraps the synchronous query to match the async signature the
                // picker expects.
                return await Task.FromResult(result);
            }
            catch (Exception)
            {
                throw;
            }
        }

		/// <summary>
		/// Member search for the add form: unlike GetSelectedMember it does not hide
		/// already-selected people, and it copies the current selection into
		/// AddNewProject.EmployeeList on every search.
		/// </summary>
		private async Task<IEnumerable<ListItemModel>> AddSelectedMember(string searchText)
		{
			try
			{
				var TeamLeadAndBAList = projectVM.TeamLeadersLists.Concat(projectVM.BusinessAnalystesLists);
				var result = TeamLeadAndBAList.Where(x => x.Text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(x => x.Text);

				IList<ListItemModel> selectedMember = _selectedAddMember ?? new List<ListItemModel>();

				if (selectedMember.Count > 0)
				{
					IsErrorClassMember = false;
				}
				else
				{
					IsErrorClassMember = true;
				}

				if (_selectedAddMember != null)
				{
					// EmployeeList is rebuilt from the selection Values each time; when
					// _selectedAddMember is null the list is left as it was.
					projectVM.AddNewProject.EmployeeList = _selectedAddMember.Select(u => u.Value).ToList();
				}

				return await Task.FromResult(result);
			}
			catch (Exception)
			{

				throw;
			}
		}

		/// <summary>
		/// Keeps the range ordered by moving the end up to the new start when it falls before it,
		/// e.g. start day 10 with end day 5 gives end day 10; a null EndDate compares false and
		/// stays null.
		/// </summary>
		private async Task HandleFromChange(DateTime e)
        {
            StartDate = e;
            if (EndDate < StartDate)
                EndDate = StartDate;
            // The project list is reloaded with the sort column and order already in use so the
            // filter change keeps the current sort.
            await GetProjectsList(currentSortColumn, sortOrder);
        }
        /// <summary>
        /// The end date is taken as given and not checked against StartDate before the reload.
        /// </summary>
        private async Task HandleToChange(DateTime? e)
        {
            EndDate = e;
            await GetProjectsList(currentSortColumn, sortOrder);
        }

        /// <summary>
        /// Finds the HiringStatuses entry whose Value equals the number as a string; "All" becomes
        /// an empty label, the two Upwork labels are shortened to "Upwork(F)" and "Upwork(A)", and
        /// a number with no entry gives "Unknown".
        /// </summary>
        public string GetHiringStatusText(int value)
        {
            var list = projectVM.HiringStatuses.ToList();
            var result = list.FirstOrDefault(status => status.Value == value.ToString());
            if (result != null)
            {
                if (result.Text == "All")
                    return "";
                if (result.Text == "Upwork Freelancer")
                    return "Upwork(F)";
                if (result.Text == "Upwork Agency")
                    return "Upwork(A)";
                else
                    return result.Text;
            }
            else
            {
                return "Unknown";
            }
        }
        /// <summary>
        /// Same lookup over BilingStatuses, with "All" shown as empty and other labels returned
        /// unchanged.
        /// </summary>
        public string GetBilingStatusText(int value)
        {
            var list = projectVM.BilingStatuses.ToList();
            var result = list.FirstOrDefault(status => status.Value == value.ToString());
            if (result != null)
            {
                if (result.Text == "All")
                    return "";
                else
                    return result.Text;
            }
            else
            {
                return "Unknown";
            }
        }

        public async Task GetAllDepartment()
        {
            var Response = await departmentService.GetDepartmentsAsync();

            // When the service returns no model, departments keeps its previous contents.
            if (Response.Model != null)
            {
                departments = Response.Model.ToList();
            }
        }


        /// <summary>
        /// Admins load sales persons for the department picked in adminService, other roles for
        /// their own department from the authentication state.
        /// </summary>
        public async Task GetSalesPerson()
        {
            string role = await Helper.GetRole(authenticationStateProvider);
			int depId;
            if (role == "Admin")
            {
                depId = Convert.ToInt32(adminService.SelectedDepartMent);
            }
            else
            {
                string Id = await Helper.GetDepartmentIdAsync(authenticationStateProvider);

				// Convert.ToInt32 gives 0 for a null string and throws FormatException for
				// non-numeric text.
				depId = Convert.ToInt32(Id);
            }
            var response = await employeeService.GetSalesPersonsList(depId);


            // A null model clears the existing list instead of keeping stale names, which needs
            // salesPersonsReponses to be already initialised; StateHasChanged is called because
            // this also runs from event handlers after awaits.
            if (response.Model != null)
            {
                salesPersonsReponses = response.Model.ToList();
                StateHasChanged();
            }
            else
            {
                salesPersonsReponses.Clear();
                StateHasChanged();
            }
        }







        /// <summary>
        /// Change handler for the add form's sales-person select; only the option value "0" acts,
        /// and each pick of it flips showMoreSalesPersons.
        /// </summary>
        private async void ToggleShowMore(ChangeEventArgs e)
        {
            var selectedValue = e.Value?.ToString();


            if (selectedValue == "0")
            {
                // The flag is shared with ToggleShowMoreUpd, so toggling in one form changes the
                // state seen by the other.
                showMoreSalesPersons = !showMoreSalesPersons;

                if (showMoreSalesPersons)
                {


                    // With the toggle on, the list is requested with 0 in place of a department
                    // id, and the form's sales person is cleared so a choice from the previous
                    // list does not carry over.
                    var response = await employeeService.GetSalesPersonsList(0);


                    if (response.Model != null)
                    {
                        salesPersonsReponses = response.Model.ToList();
                        projectVM.AddNewProject.SalesPerson = "";
                        // Being async void, this handler is not awaited by the renderer, so each
                        // branch calls StateHasChanged itself after its load.
                        StateHasChanged();
                    }
                    else
                    {
                        salesPersonsReponses.Clear();
                        projectVM.AddNewProject.SalesPerson = "";
                        StateHasChanged();
                    }
				}
				else
                {
                    // Revert to default behavior (fetch only default sales persons)
                    await GetSalesPerson();
                    // Turning the toggle off reloads the role-based list through GetSalesPerson
                    // and again clears the chosen sales person.
                    projectVM.AddNewProject.SalesPerson = "";
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Same toggle logic as ToggleShowMore, but it clears UpdateProject.SalesPerson instead of
        /// the add form's value.
        /// </summary>
        private async void ToggleShowMoreUpd(ChangeEventArgs e)
        {
            var selectedValue = e.Value?.ToString();


            if (selectedValue == "0")
            {
                showMoreSalesPersons = !showMoreSalesPersons;

                if (showMoreSalesPersons)
                {


                    var response = await employeeService.GetSalesPersonsList(0);


                    if (response.Model != null)
                    {
                        salesPersonsReponses = response.Model.ToList();
						projectVM.UpdateProject.SalesPerson = "";
						StateHasChanged();
                    }
                    else
                    {
                        salesPersonsReponses.Clear();
						projectVM.UpdateProject.SalesPerson = "";
						StateHasChanged();
                    }
                }
                else
                {
                    // Revert to default behavior (fetch only default sales persons)
                    await GetSalesPerson();
					projectVM.UpdateProject.SalesPerson = "";
					StateHasChanged();
                }
            }
        }

        #endregion
        #region Add Or Update Select member

        /// <summary>
        /// Technology search for the add form: the exclusion is applied only when _selectedtechlist
        /// is non-null and then compares against _selectedtech by Name, followed by a
        /// case-insensitive substring match on Name.
        /// </summary>
        private async Task<IEnumerable<SelectList>> GetSelectedTech(string searchText)
        {
            try
            {
                var techList = userProfileVM.Technologies;
                var filteredList = techList.Where(x => _selectedtechlist == null || !_selectedtech.Any(sp => sp.Name == x.Name))
               .Where(x => x.Name != null && x.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);
                IList<SelectList> selectedTechList = projectVM.AddNewProject.Selectedtech ?? new List<SelectList>();

                // With three or more technologies selected the flag is cleared and with one or two
                // it is set; with none, neither branch runs and IsErrorClass keeps its previous
                // value.
                if (selectedTechList.Count > 0 && selectedTechList.Count > 2)
                {
                    IsErrorClass = false;
                }
                if (selectedTechList.Count > 0 && selectedTechList.Count < 3)
                {
                    IsErrorClass = true;
                }

                // Only the first technology with a given Name is kept, so repeated names appear
                // once in the dropdown.
                System.Collections.Generic.HashSet<string> uniqueList = new HashSet<string>();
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
        /// Domain search for the add form: substring match on domainType, first entry kept per
        /// domainType, and selected domains are not hidden from the results.
        /// </summary>
        private async Task<IEnumerable<ProjectApplicationDomain>> GetSelectedDomain(string searchText)
        {
            try
            {
                var domains = projectVM.DomainType;
                var filteredList = domains.Where(x => x.domainType != null && x.domainType.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);

                HashSet<string> uniqueList = new HashSet<string>();
                List<ProjectApplicationDomain> distinctResult = new List<ProjectApplicationDomain>();
                IList<ProjectApplicationDomain> selectedTechList = _selectedDomain ?? new List<ProjectApplicationDomain>();

                // Any selected domain clears the error flag; an empty or null selection sets it.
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

                if (_selectedDomain != null)
                {
                    // The selection is stored as one comma-separated string, e.g. Health and
                    // Retail become "Health, Retail"; with a null selection the field keeps its
                    // old value.
                    projectVM.AddNewProject.applicationDomains = string.Join(", ", _selectedDomain.Select(i => i.domainType));
                }

                return await Task.FromResult(distinctResult);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Update-form twin of GetSelectedTech with the same exclusion and de-duplication, but the
        /// error flag is driven by UpdateProject.Selectedtech.
        /// </summary>
        private async Task<IEnumerable<SelectList>> GetSelectedTechUpd(string searchText)
        {
            try
            {
                var teamLeadAndBAList = userProfileVM.Technologies;
                var filteredList = teamLeadAndBAList.Where(x => _selectedtechlist == null || !_selectedtech.Any(sp => sp.Name == x.Name))
               .Where(x => x.Name != null && x.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);

                IList<SelectList> selectedTechList = projectVM.UpdateProject.Selectedtech ?? new List<SelectList>();

                // The same thresholds apply: three or more clears IsErrorClass, one or two sets
                // it, zero leaves it unchanged.
                if (selectedTechList.Count > 0 && selectedTechList.Count > 2)
                {
                    IsErrorClass = false;
                }
                if (selectedTechList.Count > 0 && selectedTechList.Count < 3)
                {
                    IsErrorClass = true;
                }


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
        /// Update-form twin of GetSelectedDomain, reading _selectedUpdDomain for the flag and
        /// writing UpdateProject.applicationDomains.
        /// </summary>
        private async Task<IEnumerable<ProjectApplicationDomain>> GetSelectedDomainUpd(string searchText)
        {
            try
            {
                var domains = projectVM.DomainType;
                var filteredList = domains.Where(x => x.domainType != null && x.domainType.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);

                HashSet<string> uniqueList = new HashSet<string>();
                List<ProjectApplicationDomain> distinctResult = new List<ProjectApplicationDomain>();
                IList<ProjectApplicationDomain> selectedTechList = _selectedUpdDomain ?? new List<ProjectApplicationDomain>();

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

                if (_selectedUpdDomain != null)
                {
                    // The joined string is refreshed on every search, so it matches the selection
                    // as of the last keystroke.
                    projectVM.UpdateProject.applicationDomains = string.Join(", ", _selectedUpdDomain.Select(i => i.domainType));
                }

                return await Task.FromResult(distinctResult);
            }
            catch (Exception)
            {

                throw;
            }
        }

        #endregion
    }
}
