/*
 * Backs the lead tracker page's pickers, edit modal and grid. The search callbacks filter the
 * member and application-domain lists and copy the current picker selections into either
 * `leadVM.LeadModel` (add) or `leadVM.UpdateLeadModel` (update). They also set the `IsErrorClass*`
 * flags that `HandleInvalidAddLead` also sets. `OpenEditModal` fetches one lead and reshapes its
 * stored strings into picker selections, an offer amount plus period tag, a filtered status list
 * and an edit-disabled flag. The grid handlers for paging, page size, search, date range and
 * delete change `currentPage`, `pageSize`, `searchText` or the date fields first and then call
 * `GetLeadData`.
 */
using RenbeNor.Domain.CommonConstants;
using RenbeNor.Domain.Enum;
using RenbeNor.Domain.Helpers;
using RenbeNor.Domain.Models.Client;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.User;
using RenbeNor.Infrastructure.Services.UserInfo;
using RenbeNor.Layout.Manager;
using RenbeNor.Application.Interfaces.IServices.ILead;
using RenbeNor.Application.Interfaces.IServices.ITechnology;
using RenbeNor.Infrastructure.Services.ToastService;
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using RenbeNor.Application.Interfaces.IServices.IMember;
using RenbeNor.Application.Interfaces.IServices.IClient;
using RenbeNor.Application.Interfaces.IServices.ICommon;
using Microsoft.AspNetCore.Components.Forms;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Projects;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using ToastType = RenbeNor.Domain.Models.Toastr.ToastType;

namespace RenbeNor.Pages.Manager.LeadTracker
{
    public partial class LeadsTracker
    {
        /// <summary>
        /// Runs on an invalid add-lead submit. For hiring platforms 1 and 2 a missing profile stops
        /// the method early, so the skill, member and domain flags keep their earlier values.
        /// Otherwise each of the three selections is checked in turn.
        /// </summary>
        private async Task HandleInvalidAddLead(EditContext editContext)
        {
            var validationMessages = new ValidationMessageStore(editContext);
            validationMessages.Clear();

            LeadModel leadDetail = editContext.Model as LeadModel;

            if (leadDetail.HiringPlatform == 1 || leadDetail.HiringPlatform == 2)
            {
                if (leadDetail.ProfileId == 0)
                {
                    ErrorMessage = "Profile is Required";
                    IsInvalid = true;
                    return;
                }
            }
            // An empty skill list is replaced by null before `editContext.Validate()`, so
            // validation sees no value rather than an empty list. `IsErrorClass` records that no
            // skill is selected.
            if (leadDetail.SelectedSkills == null || leadDetail.SelectedSkills.Count == 0)
            {
                IsErrorClass = true;
                leadDetail.SelectedSkills = null;
                editContext.Validate();

            }
            else if (leadDetail.SelectedSkills.Count > 0)
            {
                IsErrorClass = false;
            }

            if (leadDetail.AssignedEmployeeId == null || leadDetail.AssignedEmployeeId.Count == 0)
            {
                IsErrorClassMember = true;
                leadDetail.AssignedEmployeeId = null;
                editContext.Validate();

            }
            else if (leadDetail.AssignedEmployeeId.Count > 0)
            {
                IsErrorClassMember = false;
            }

            // `ApplicationDomains` holds a comma-separated string, so `Count()` counts characters
            // and an empty string counts as no domains.
            if (leadDetail.ApplicationDomains == null || leadDetail.ApplicationDomains.Count() == 0)
            {
                IsErrorClassDomain = true;
                leadDetail.ApplicationDomains = null;
                editContext.Validate();

            }
            else if (leadDetail.ApplicationDomains.Count() > 0)
            {
                IsErrorClassDomain = false;
            }
            // Raises the edit context's validation-state event so components bound to it re-read
            // their messages after the checks above.
            editContext.NotifyValidationStateChanged();

        }


        /// <summary>
        /// Search callback for the add-lead member picker. It searches team leads, business
        /// analysts and managers together with a case-insensitive substring match, ordered by
        /// `Text`. For example "an" matches both "Anand" and "Joanna". Each call also copies the
        /// selected values into `AssignedEmployeeId`; when `_selectedAddMember` is null that list
        /// is left unchanged but the error flag is still set.
        /// </summary>
        private async Task<IEnumerable<ListItemModel>> AddSelectedMember(string searchText)
        {
            try
            {
                var TeamLeadAndBAList = leadVM.TeamLeadersLists.Concat(leadVM.BusinessAnalystesLists).Concat(leadVM.ManagerList);
                var result = TeamLeadAndBAList.Where(x => x.Text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(x => x.Text);
                var selectedMember = _selectedAddMember ?? new List<ListItemModel>();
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
                    leadVM.LeadModel.AssignedEmployeeId = _selectedAddMember.Select(u => u.Value).ToList();
                }
                // The result is a deferred LINQ query, so the filtering runs when the caller
                // enumerates it.
                return await Task.FromResult(result);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Search callback for the add-lead domain picker. Entries with a null `domainType` are
        /// skipped, and matching is a case-insensitive substring. The selected domains are written
        /// back as one string, for example "Health, Retail".
        /// </summary>
        private async Task<IEnumerable<ProjectApplicationDomain>> GetSelectedDomain(string searchText)
        {
            try
            {
                var domains = leadVM.DomainType;
                var filteredList = domains.Where(x => x.domainType != null && x.domainType.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);
                var uniqueList = new HashSet<string>();
                var distinctResult = new List<ProjectApplicationDomain>();
                var selectedTechList = _selectedDomain ?? new List<ProjectApplicationDomain>();
                if (selectedTechList.Count == 0)
                {
                    IsErrorClassDomain = true;
                }
                else
                {
                    IsErrorClassDomain = false;
                }
                // Duplicates are dropped by exact name with the default case-sensitive string
                // comparer, keeping the first occurrence. Two "Health" entries give one result,
                // but "Health" and "health" both remain.
                foreach (var item in filteredList)
                {
                    if (uniqueList.Add(item.domainType))
                    {
                        distinctResult.Add(item);
                    }
                }
                if (_selectedDomain != null)
                {
                    leadVM.LeadModel.ApplicationDomains = String.Join(", ", ((_selectedDomain).Select(i => i.domainType)));
                }

                return await Task.FromResult(distinctResult);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Same filtering and de-duplication as `GetSelectedDomain`, but it reads
        /// `_selectedUpdateDomain` and writes the joined names into `UpdateLeadModel`.
        /// </summary>
        private async Task<IEnumerable<ProjectApplicationDomain>> GetSelectedDomainUpd(string searchText)
        {
            try
            {
                var domains = leadVM.DomainType;
                var filteredList = domains.Where(x => x.domainType != null && x.domainType.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);
                var uniqueList = new HashSet<string>();
                var distinctResult = new List<ProjectApplicationDomain>();
                var selectedTechList = _selectedUpdateDomain ?? new List<ProjectApplicationDomain>();
                if (selectedTechList.Count > 0)
                {
                    IsErrorClassDomain = false;
                }
                else { IsErrorClassDomain = true; }
                foreach (var item in filteredList)
                {
                    if (uniqueList.Add(item.domainType))
                    {
                        distinctResult.Add(item);
                    }
                }
                if (_selectedUpdateDomain != null)
                {
                    leadVM.UpdateLeadModel.ApplicationDomains = String.Join(", ", ((_selectedUpdateDomain).Select(i => i.domainType)));
                }
                return await Task.FromResult(distinctResult);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a domain from text typed into the add-lead picker. Input is trimmed first, so "
        /// health " is compared as "health". Empty input or a case-insensitive match against any
        /// existing `DomainType` name shows a warning and returns null.
        /// </summary>
        public Task<ProjectApplicationDomain> DomainAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();

            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<ProjectApplicationDomain>(null);
            }

            var isDuplicate = leadVM.DomainType.Any(t => t.domainType.Equals(searchText, StringComparison.OrdinalIgnoreCase));

            if (!isDuplicate)
            {
                // New domains carry id 0. Adding the domain to `leadVM.DomainType` makes it appear
                // in later searches, and adding it to `_selectedDomain` selects it immediately.
                var domain = new ProjectApplicationDomain
                {
                    id = 0,
                    domainType = searchText
                };
                leadVM.DomainType.Add(domain);
                _selectedDomain.Add(domain);
                // After the `Add` above the count is at least one, so this branch always clears
                // the domain error flag.
                if (_selectedDomain.Count > 0)
                {
                    IsErrorClassDomain = false;
                }
                this.StateHasChanged();
                return Task.FromResult(domain);
            }
            else
            {
                ToastService.ShowToast("This domain is already added", ToastType.Warning);
                return Task.FromResult<ProjectApplicationDomain>(null);
            }
        }

        /// <summary>
        /// Same as `DomainAddedMethod`, but the new domain goes into `_selectedUpdateDomain` for
        /// the update form.
        /// </summary>
        public Task<ProjectApplicationDomain> DomainUpdAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<ProjectApplicationDomain>(null);
            }
            var isDuplicate = leadVM.DomainType.Any(t => t.domainType.Equals(searchText, StringComparison.OrdinalIgnoreCase));
            if (!isDuplicate)
            {
                var domain = new ProjectApplicationDomain
                {
                    id = 0,
                    domainType = searchText
                };
                leadVM.DomainType.Add(domain);
                _selectedUpdateDomain.Add(domain);
                if (_selectedUpdateDomain.Count > 0)
                {
                    IsErrorClassDomain = false;
                }
                this.StateHasChanged();
                return Task.FromResult(domain);
            }
            else
            {
                ToastService.ShowToast("This domain is already added", ToastType.Warning);
                return Task.FromResult<ProjectApplicationDomain>(null);
            }
        }
        /// <summary>
        /// Converts the row's numeric status to a string and matches it against `Value` in
        /// `LeadStatusList`. For example status 2 looks up "2" and returns that item's `Text`. With
        /// no match it returns "Select Status", and on an exception it returns an empty string.
        /// </summary>
        private string GetLeadStatus(LeadMainGridModel leadMainGridModel)
        {
            try
            {
                string leadstatus = leadMainGridModel.leadStatus.ToString();
                var LeadnewStatus = leadVM.LeadStatusList.FirstOrDefault(x => x.Value == leadstatus);
                return LeadnewStatus?.Text ?? "Select Status";
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }
        private string GetLeadStatusColor(LeadMainGridModel leadMainGridModel)
        {
            try
            {
                // Maps codes 1 to 4 to their CSS class names and sends every other code to
                // "bg_deadstatus". The class is also stored on the row.
                leadMainGridModel.LeadStatusColor = leadMainGridModel.leadStatus switch
                {
                    1 => "bg_coldstatus",
                    2 => "bg_hotstatus",
                    3 => "bg_wonstatus",
                    4 => "bg_warmstatus",
                    _ => "bg_deadstatus"
                };
                return leadMainGridModel.LeadStatusColor;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Loads a lead into the update form. Error flags and the previous domain selection are
        /// reset before the fetch by id. When no model comes back, the service message is shown as
        /// an error toast and the form is left unchanged.
        /// </summary>
        private async void OpenEditModal(LeadMainGridModel leadModel)
        {
            IsErrorClass = false;
            IsErrorClassDomain = false;
            IsErrorClassMember = false;
            AddOrEdit = false;
            _selectedUpdateDomain?.Clear();
            ResponseModel<LeadModel> lead = await LeadService.GetLeadDataByIdAsync(leadModel.leadId.ToString());
            if (lead.Model != null)
            {
                leadVM.UpdateLeadModel = lead.Model;
               
                // Splits the offer on '/'. For "$1,500.50/hour", the first part keeps only digits
                // and dots ("1500.50", parsed to 1500.50) and the tag becomes "/hour". With no
                // '/', as in "2000", the tag is "fixed". An unparseable amount becomes 0.
                var input = lead.Model.FirstOfferValue;
                var parts = input.Split('/');

                string firstPart = new string(parts[0].Where(c => char.IsDigit(c) || c == '.').ToArray());
                decimal firstPartValue = decimal.TryParse(firstPart, out decimal result) ? result : 0;

                leadVM.UpdateLeadModel.FirstOfferValue = firstPartValue.ToString();
                OfferPeriodTag = parts.Length > 1 ? "/" + parts[1].Trim() : "fixed";

                // Awaited before the combined member lists are built further down.
                await GetTeamLeadAndBDMListByDepartment();
                // Skills come from the clicked grid row, not the fetched lead. "C#, SQL" becomes
                // two `SelectList` entries named "C#" and "SQL".
                leadVM.UpdateLeadModel.Skills = leadModel.skillNames;
                
                if (leadVM.UpdateLeadModel.Skills != null && leadVM.UpdateLeadModel.Skills.Any())
                {
                    var skills = leadVM.UpdateLeadModel.Skills.Split(',').Select(skill => skill.Trim()).ToList();
                    leadVM.UpdateLeadModel.SelectedSkills = skills.Select(skill => new SelectList { Name = skill }).ToList();
                }

                
                // The fetched domains are comma-separated ids that are turned into names through
                // `DomainType`. For "3, 7", ids "3" and "7" become "Health, Retail", in
                // `DomainType` order. Ids with no match are dropped. Each name then becomes a
                // picker entry with only `domainType` set.
                if (leadVM.UpdateLeadModel.ApplicationDomains != null && leadVM.UpdateLeadModel.ApplicationDomains.Any())
                {
                    var domainIds = leadVM.UpdateLeadModel.ApplicationDomains.Split(',').Select(id => id.Trim()).ToList();
                    var domainNames = leadVM.DomainType.Where(d => domainIds.Contains(d.id.ToString())).Select(i => i.domainType).ToList();

                    leadVM.UpdateLeadModel.ApplicationDomains = string.Join(", ", domainNames);

                    var domain = leadVM.UpdateLeadModel.ApplicationDomains.Split(',').Select(s => s.Trim()).ToList();
                    _selectedUpdateDomain = domain.Select(s => new ProjectApplicationDomain { domainType = s }).ToList();
                }
                
                // Each assigned employee id is resolved to a display name from the combined lead,
                // analyst and manager lists. Ids with no match get an empty `Text` and are
                // removed, so `_selectedUpdateMember` holds only known people.
                var combinedTeamLeadersLists = leadVM.TeamLeadersLists.Concat(leadVM.BusinessAnalystesLists).Concat(leadVM.ManagerList).ToList();
                _selectedUpdateMember = leadVM.UpdateLeadModel.AssignedEmployeeId
                    .Select(employeeId => new ListItemModel
                    {
                        Value = employeeId,
                        Text = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == employeeId)?.Text
                    }).ToList()
                     .Where(people => !string.IsNullOrEmpty(people.Text))
                     .ToList();

                // For each kept person, `Value` and `Text` are re-read from the first matching
                // entry in the combined list.
                foreach (var people in _selectedUpdateMember)
                {
                    if (combinedTeamLeadersLists.Any(f => f.Value == people.Value))
                    {
                        people.Value = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == people.Value).Value;
                        people.Text = combinedTeamLeadersLists.FirstOrDefault(f => f.Value == people.Value).Text;
                    }
                }

                // Any negative stage becomes -1, and zero or positive stages stay as they are. For
                // example -5 becomes -1.
                leadVM.UpdateLeadModel.SaleStage = leadVM.UpdateLeadModel.SaleStage < 0 ? -1 : leadVM.UpdateLeadModel.SaleStage;
                leadVM.UpdateLeadModel.TechStage = leadVM.UpdateLeadModel.TechStage < 0 ? -1 : leadVM.UpdateLeadModel.TechStage;
                leadVM.UpdateLeadModel.CallStage = leadVM.UpdateLeadModel.CallStage < 0 ? -1 : leadVM.UpdateLeadModel.CallStage;
                leadVM.UpdateLeadModel.FinalStage = leadVM.UpdateLeadModel.FinalStage < 0 ? -1 : leadVM.UpdateLeadModel.FinalStage;


                // When the lead's status is one of these codes and the current user lacks the
                // Admin role, `IsDisabled` is set; otherwise it is cleared.
                int[] validStatuses = { 3, 5, 6, 7, 8, 9, 10, 11 };

                // Must run after `UpdateLeadModel` is assigned, because `GetLeadStatus` filters by
                // that model's `LeadStatus`.
                LeadStatusList = await GetLeadStatus();

                var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
                var user = authState.User;

                if (validStatuses.Contains(leadVM.UpdateLeadModel.LeadStatus) && !user.IsInRole("Admin"))
                {
                    IsDisabled = true;
                }
                else
                {
                    IsDisabled = false;
                }
                // Requests a render once all the awaited loads above have finished.
                this.StateHasChanged();
            }
            else
            {
                ToastService.ShowToast(lead.Message, ToastType.Error);
            }
        }
       
        /// <summary>
        /// Fetches the status list, using an empty list when the model is null. If the lead being
        /// edited has status 1, 2 or 4, entries whose `Value` is one of the codes in
        /// `validStatuses` are removed. For example, with values "1" to "11" only 1, 2 and 4
        /// remain. `int.Parse` throws on a non-numeric `Value`.
        /// </summary>
        public async Task<List<ListItemModel>> GetLeadStatus()
        {
            ResponseModel<List<ListItemModel>> responseLeadStatusListForAddLeadList = await LeadService.GetLeadStatusListAsync();

            List<ListItemModel> LeadStatus = responseLeadStatusListForAddLeadList.Model != null ? responseLeadStatusListForAddLeadList.Model : new List<ListItemModel>();

            int[] validStatuses = { 3, 5, 6, 7, 8, 9, 10, 11 };
            int[] validMainStatuses = { 1, 2, 4 };
            if (validMainStatuses.Contains(leadVM.UpdateLeadModel.LeadStatus))
            {
                LeadStatus.RemoveAll(x => validStatuses.Contains(int.Parse(x.Value)));
            }
     
            return LeadStatus;
        }
        /// <summary>
        /// Returns to page 1 and uses the chosen entry count as the page size. A conversion or load
        /// failure is shown as an error toast.
        /// </summary>
        private async void ChangeShowEntries(ChangeEventArgs args)
        {
            try
            {
                currentPage = 1;
                selectedShowEntries = Convert.ToInt32(args.Value);
                pageSize = selectedShowEntries;
                await GetLeadData();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }

        }

        /// <summary>
        /// Gives the 1-based index of the first row shown. Page 3 with size 10 gives 21.
        /// </summary>
        private int GetStartIndex()
        {
            return ((currentPage - 1) * pageSize) + 1;
        }

        /// <summary>
        /// Gives the last row shown, capped at the total. Page 3 with size 10 and 25 records gives
        /// 25.
        /// </summary>
        private int GetEndIndex()
        {
            return Math.Min(currentPage * pageSize, totalRecords);
        }

        /// <summary>
        /// Does nothing on page 1; otherwise it moves back one page and reloads.
        /// </summary>
        private async Task PrevPage()
        {
            if (currentPage > 1)
            {
                currentPage--;
                await GetLeadData();
            }
        }

        /// <summary>
        /// Moves forward only while `currentPage` is below `totalPages`, then reloads.
        /// </summary>
        private async Task NextPage()
        {
            if (currentPage < totalPages)
            {
                currentPage++;
                await GetLeadData();
            }
        }

        private async Task GotoPage(int page)
        {
            currentPage = page;
            await GetLeadData();
        }


        /// <summary>
        /// Closes every open status dropdown in the grid before toggling the clicked row, so at
        /// most one stays open.
        /// </summary>
        private void ShowStatusDropdown(LeadMainGridModel leadModel)
        {
            try
            {
                foreach (var lead in leadVM.LeadDataGet.leadMainGridModel.Where(x => x.IsStatusDropdownOpen))
                {
                    lead.IsStatusDropdownOpen = false;
                }
                leadModel.IsStatusDropdownOpen = !leadModel.IsStatusDropdownOpen;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Only records which lead to delete. `DeleteSelectedLead` reads this id, so this must be
        /// called before it.
        /// </summary>
        private void DeleteLead(int id)
        {
            DeleteLeadMainGridId = id;
            StateHasChanged();
        }
        /// <summary>
        /// Deletes the recorded lead and reloads the grid. A failure from either call is shown as
        /// an error toast.
        /// </summary>
        private async void DeleteSelectedLead()
        {
            try
            {
                await LeadService.DeleteLeadAsync(DeleteLeadMainGridId.ToString());
                await GetLeadData();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Resets to page 1 and stores the search text. Both branches reload, so clearing the box
        /// also refreshes the grid.
        /// </summary>
        private async void OnSearch(ChangeEventArgs e)
        {
            currentPage = 1;
            searchText = e.Value.ToString();
            if (!string.IsNullOrEmpty(searchText) && !string.IsNullOrWhiteSpace(searchText))
            {
                await GetLeadData();
            }
            else
            {
                await GetLeadData();
            }
        }
        /// <summary>
        /// Clearing the start date also clears the end date, disables the end picker and reloads.
        /// Setting a start date enables the end picker and goes through `HandleFromChange`.
        /// </summary>
        private async void StartDateChanged(DateTime? startDate)
        {
            currentPage = 1;
            if (startDate == null || !startDate.HasValue)
            {
                StartDate = null;
                EndDate = null;
                disableEndDate = true;
                await GetLeadData();
            }
            else
            {
                StartDate = startDate;
                disableEndDate = false;
                if (StartDate != null)
                {
                    await HandleFromChange(StartDate.Value);
                }
            }
        }
        /// <summary>
        /// Resets to page 1 and stores the end date. A set date reloads through `HandleToChange`; a
        /// cleared one reloads directly.
        /// </summary>
        private async void EndDateChanged(DateTime? endDate)
        {
            currentPage = 1;
            EndDate = endDate;
            disableEndDate = false;

            if (EndDate != null)
            {
                await HandleToChange(EndDate);
            }
            else
            {
                await GetLeadData();
            }
        }
        /// <summary>
        /// If the end date falls before the new start, the end is moved to the start. For example,
        /// an end on the 1st with a start on the 5th makes the end the 5th. A null end compares as
        /// false and stays null.
        /// </summary>
        private async Task HandleFromChange(DateTime e)
        {
            StartDate = e;
            if (EndDate < StartDate) EndDate = StartDate;
            await GetLeadData();
        }
        /// <summary>
        /// Stores the end date and reloads, without checking it against the start date.
        /// </summary>
        private async Task HandleToChange(DateTime? e)
        {
            EndDate = e;
            await GetLeadData();
        }
    }
}
