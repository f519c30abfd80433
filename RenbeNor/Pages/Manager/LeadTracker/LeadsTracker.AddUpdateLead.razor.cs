/*
 * Supplies the lead add and update forms of the leads tracker page: loading the people who can be
 * assigned to a lead, filtering technology suggestions, and turning form input into a saved or
 * updated lead. The methods share state across the partial class, chiefly leadVM, whose LeadModel
 * backs the add form and UpdateLeadModel the update form, with the AddOrEdit flag choosing between
 * them. AddLeadModal resets the add form and sets that flag before loading the people lists. On
 * success, both save methods call LeadService, clear the selections, close the modal and reload
 * leads through GetLeadData.
 */
using System.Text;
using BlazorBootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Http;

using RenbeNor.Layout.Manager;
using RenbeNor.Application.Interfaces.IServices.ILead;
using RenbeNor.Application.Interop.JsInterop;
using static RenbeNor.Application.Helpers.CurrentUser.Helper;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.UpworkProfile;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Manager.LeadTracker;

public partial class LeadsTracker
{
    #region Methods */

    /// <summary>
    /// Get TeamLead List By Department
    /// </summary>
    /// <returns></returns>
    private async Task GetTeamLeadAndBDMListByDepartment()
    {
        // Any failure here, including the invalid department ID thrown below, is only written to
        // the console, so the people lists keep whatever they held before.
        try
        {
            string depId = await GetDepartmentIdAsync(authenticationStateProvider);
            if (!int.TryParse(depId, out int departmentId))
            {
                throw new InvalidOperationException("Invalid department ID");
            }
            // AddOrEdit is true after AddLeadModal, so the add form's model is used then;
            // otherwise the update form's model is used.
            LeadModel leads = AddOrEdit ? leadVM.LeadModel : leadVM.UpdateLeadModel;
            var DepIds = leads?.DepartmentIds;
            // The current user's department is added to the model's own list, so it becomes part
            // of the lead and is saved with it. For example, a new lead with selected department
            // 4, opened by a user in department 7, ends up with [4, 7].
            if (DepIds != null && !DepIds.Contains(departmentId))
            {
                DepIds.Add(departmentId);
            }
            // When the list exists it cannot be empty after the add above, so the else branch runs
            // only when the model or its DepartmentIds is null.
            if (DepIds != null && DepIds.Any())
            {
                ResponseModel<List<AllDepartmentAssignedPersons> > response = await projectdetailService.GetTeamLeadAndBDMListByDepartments(DepIds);
                // A null model leaves the earlier dropdown lists in place.
                if (response.Model != null)
                {
                    leadVM.allDepartmentAssignedPersons = response.Model;
                    // Each department's team leads, BDMs and managers are flattened into one list
                    // per role, with null entries dropped; no duplicates are removed, so a person
                    // returned for two departments is listed twice.
                    leadVM.TeamLeadersLists = leadVM.allDepartmentAssignedPersons
                            .SelectMany(dep => dep.teamLead)
                            .Where(tl => tl != null)
                            .Select(tl => new ListItemModel { Text = tl.name, Value = tl.id, Selected = false})
                            .ToList();
                    leadVM.BusinessAnalystesLists = leadVM.allDepartmentAssignedPersons
                            .SelectMany(dep => dep.bdm)
                            .Where(bdm => bdm != null)
                            .Select(bdm => new ListItemModel { Text = bdm.name, Value = bdm.id, Selected = false })
                            .ToList();
                    leadVM.ManagerList = leadVM.allDepartmentAssignedPersons
                            .SelectMany(dep => dep.manager)
                            .Where(tl => tl != null)
                            .Select(tl => new ListItemModel { Text = tl.name, Value = tl.id, Selected = false })
                            .ToList();
                }
            }
            else
            {
                // Asks for the admin's selected department alone, using the single-department
                // response shape with its Name and Id properties.
                ResponseModel<TeamLeadBAAndBD> response = await projectdetailService.GetTeamLeadAndBDMListByDepartment(adminService.SelectedDepartMent);
                if (response.Model != null)
                {
                    leadVM.employeeCollection = response.Model;
                    leadVM.TeamLeadersLists = leadVM.employeeCollection.teamLead.Select(tl => new ListItemModel { Text = tl.Name, Value = tl.Id, Selected = false }).ToList();
                    leadVM.BusinessAnalystesLists = leadVM.employeeCollection.bdm.Select(bdm => new ListItemModel { Text = bdm.Name, Value = bdm.Id, Selected = false }).ToList();
                    leadVM.ManagerList = leadVM.employeeCollection.manager.Select(tl => new ListItemModel { Text = tl.Name, Value = tl.Id, Selected = false }).ToList();
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    /// <summary>
    /// Get TeamLead List By Department
    /// </summary>
    /// <returns></returns>
    private async Task GetTeamLeadAndBDMDropdownListByDepartment()
    {
        try
        {
            // Only the page's DepartmentId is queried here, independent of the departments on
            // either lead model.
            List<int> DepId = new List<int>(1)
            {
               DepartmentId
            };
            ResponseModel<List<AllDepartmentAssignedPersons>> response = await projectdetailService.GetTeamLeadAndBDMListByDepartments(DepId);
            // If no model comes back, the merge below uses the lists left from an earlier load.
            if (response.Model != null)
            {
                leadVM.allDepartmentAssignedPersons = response.Model;
                leadVM.TeamLeadersLists = leadVM.allDepartmentAssignedPersons
                        .SelectMany(dep => dep.teamLead)
                        .Where(tl => tl != null)
                        .Select(tl => new ListItemModel { Text = tl.name, Value = tl.id, Selected = false })
                        .ToList();
                leadVM.BusinessAnalystesLists = leadVM.allDepartmentAssignedPersons
                        .SelectMany(dep => dep.bdm)
                        .Where(bdm => bdm != null)
                        .Select(bdm => new ListItemModel { Text = bdm.name, Value = bdm.id, Selected = false })
                        .ToList();
                leadVM.ManagerList = leadVM.allDepartmentAssignedPersons
                        .SelectMany(dep => dep.manager)
                        .Where(tl => tl != null)
                        .Select(tl => new ListItemModel { Text = tl.name, Value = tl.id, Selected = false })
                        .ToList();
            }
            // The three role lists are merged, then filtered by a case-insensitive substring match
            // on searchText and sorted by name. For example, "an" keeps "Anita" and "Ryan", and an
            // empty searchText keeps everyone. A null searchText makes IndexOf throw, which is
            // only logged.
            var TeamLeadAndBAList = leadVM.TeamLeadersLists
                                    .Concat(leadVM.BusinessAnalystesLists)
                                    .Concat(leadVM.ManagerList);

            AssignPersonDropdown = TeamLeadAndBAList.Where(x => x.Text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0).OrderBy(x => x.Text).ToList();
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
        }
    }

    private async Task<IEnumerable<SelectList>> GetSelectedTech(string searchText)
    {
        try
        {
            var techList = userProfileVM.Technologies;
            // The query is deferred and runs in the loop below. A technology is left out when
            // _selectedtech already holds its name, unless _selectedtechlist is null, and is kept
            // only when its name contains searchText, ignoring case.
            var filteredList = (from x in techList
                                where (_selectedtechlist == null || !_selectedtech.Any(sp => sp.Name == x.Name))
                                where x.Name != null
                                where x.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0
                                select x);
            var selectedTechList = leadVM.LeadModel.SelectedSkills ?? new List<SelectList>();

            // The skills field is flagged as an error while fewer than three skills are chosen:
            // two selected gives true, three gives false.
            if (selectedTechList.Count == 0 || selectedTechList.Count <= 2)
            {
                IsErrorClass = true;
            }
            else if (selectedTechList.Count >= 3)
            {
                IsErrorClass = false;
            }
            // HashSet.Add returns false for a name already seen, so only the first technology with
            // each name is kept, in source order.
            HashSet<string> uniqueList = new HashSet<string>();
            List<SelectList> distinctResult = new List<SelectList>();
            foreach (var item in filteredList)
            {
                if (uniqueList.Add(item.Name))
                {
                    distinctResult.Add(item);
                }
            }
            // The result is already computed; Task.FromResult only wraps it to fit the async
            // signature.
            return await Task.FromResult(distinctResult);
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Works like GetSelectedTech, but checks the three-skill rule against the update form's
    /// selected skills.
    /// </summary>
    private async Task<IEnumerable<SelectList>> GetSelectedTechUpd(string searchText)
    {
        try
        {
            var teamLeadAndBAList = userProfileVM.Technologies;
            var filteredList = (from x in teamLeadAndBAList
                                where (_selectedtechlist == null || !_selectedtech.Any(sp => sp.Name == x.Name))
                                where x.Name != null
                                where x.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0
                                select x);
            var selectedTechList = leadVM.UpdateLeadModel.SelectedSkills ?? new List<SelectList>();

            if (selectedTechList.Count == 0 || selectedTechList.Count <= 2)
            {
                IsErrorClass = true;
            }
            else
            {
                IsErrorClass = false;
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

    private async Task AddLeadModal()
    {
        // This must be set before the people lists load, so that GetTeamLeadAndBDMListByDepartment
        // reads the new LeadModel.
        AddOrEdit = true;
        leadVM.LeadModel = new LeadModel();
        IsErrorClass = false;
        IsErrorClassDomain = false;
        IsErrorClassMember = false;

        var leads = leadVM.LeadModel;
        leadVM.LeadModel.SaleStage = -1;
        leadVM.LeadModel.TechStage = -1;
        leadVM.LeadModel.CallStage = -1;
        leadVM.LeadModel.FinalStage = -1;
        // The admin's selected department becomes the first entry, and the people load below may
        // add the user's own department as a second one.
        leads.DepartmentIds.Add(Convert.ToInt32(adminService.SelectedDepartMent));
        // Clearing the selections keeps picks from a previous form out of the new lead;
        // _selectedtech is cleared without a null check.
        if (_selectedAddMember != null)
        {
            _selectedAddMember.Clear();
        }
        _selectedtech.Clear();
        if (_selectedDomain != null)
        {
            _selectedDomain.Clear();
        }
        await GetTeamLeadAndBDMListByDepartment();
    }

    /// <summary>
    /// ADD NEW LEAD
    /// </summary>
    /// <returns></returns>
    private async Task AddNewLead()
    {
        try
        {
            // Selected skills are stored as joined text, so ["C#", "SQL"] gives "C#, SQL". A null
            // SelectedSkills throws here and ends in the error toast.
            leadVM.LeadModel.Skills = string.Join(", ", leadVM.LeadModel.SelectedSkills.Select(i => i.Name));
            // The stored offer is rebuilt from the bare number. With a tag such as "/hr", an
            // entered "$40/month" becomes "$40/hr", and with "fixed" it becomes "$40". A null
            // offer yields "$" followed by the tag.
            if (OfferPeriodTag != "fixed")
            {
                leadVM.LeadModel.FirstOfferValue = "$" + StripOfferValue(leadVM.LeadModel.FirstOfferValue) + OfferPeriodTag;
            }
            else
            {
                leadVM.LeadModel.FirstOfferValue = "$" + StripOfferValue(leadVM.LeadModel.FirstOfferValue);

            }
            if (_selectedDomain != null)
            {
                leadVM.LeadModel.ApplicationDomains = string.Join(", ", _selectedDomain.Select(i => i.domainType));
            }
            // A missing profile is sent as 0.
            leadVM.LeadModel.ProfileId ??= 0;
            string userId = await GetUserIdAsync(authenticationStateProvider);
            leadVM.LeadModel.CreatedDate = System.DateTime.Now;
                if (_selectedAddMember != null)
                {
                    // Assigned employees are sent as the Value of each selected dropdown item.
                    leadVM.LeadModel.AssignedEmployeeId = _selectedAddMember?.Select(u => u.Value).ToList();
                }
            leadVM.LeadModel.leadUrl = "https://app.example/LeadsTracker/LeadComments";
            ResponseModel<bool> response = await LeadService.SaveLeadAsync(leadVM.LeadModel);
            // The form is reset only when the service returns true; otherwise the message is shown
            // as an error and the entered data stays for another try.
            if (response.Model)
            {
                leadVM.LeadModel = new LeadModel();
                ToastService.ShowToast(response.Message, ToastType.SUCCESS);
                await jsInterop.CloseModal(addLeadCanvasRef);
                _selectedtech.Clear();
                _selectedAddMember?.Clear();
                _selectedDomain?.Clear();
                await GetLeadData();
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.ERROR);
            }
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message, ToastType.ERROR);
        }
        finally
        {
            // This runs on every path, including exceptions, so the page re-renders with the toast
            // and any reset model.
            StateHasChanged();
        }
    }
    /// <summary>
    /// UPDATED LEAD 
    /// </summary>
    /// <returns></returns>
    private async Task UpdateNewLead()
    {
        try
        {
            // While the domain field is flagged as invalid, nothing is saved, though the finally
            // block still re-renders.
            if (!IsErrorClassDomain)
            {
                // Unlike the add path, a null skill selection leaves the existing Skills text
                // unchanged.
                if (leadVM.UpdateLeadModel.SelectedSkills != null)
                {
                    leadVM.UpdateLeadModel.Skills = string.Join(", ", leadVM.UpdateLeadModel.SelectedSkills.Select(i => i.Name));
                }
                // A lead without departments gets the current user's department alone.
                if (leadVM.UpdateLeadModel.DepartmentIds == null)
                {
                    leadVM.UpdateLeadModel.DepartmentIds = new List<int>();
                    leadVM.UpdateLeadModel.DepartmentIds.Add(Convert.ToInt32(await GetDepartmentIdAsync(authenticationStateProvider)));
                }
                // The offer is normalized the same way as in AddNewLead, so a value loaded with
                // its old tag is stripped before the current tag is added.
                if (OfferPeriodTag != "fixed")
                {
                    leadVM.UpdateLeadModel.FirstOfferValue = "$" + StripOfferValue(leadVM.UpdateLeadModel.FirstOfferValue) + OfferPeriodTag;
                }
                else
                {
                    leadVM.UpdateLeadModel.FirstOfferValue = "$" + StripOfferValue(leadVM.UpdateLeadModel.FirstOfferValue);

                }
                leadVM.UpdateLeadModel.ProfileId ??= 0;
                leadVM.UpdateLeadModel.UpdatedDate = System.DateTime.Now;

                if (_selectedUpdateMember != null)
                {
                    leadVM.UpdateLeadModel.AssignedEmployeeId = _selectedUpdateMember?.Select(u => u.Value).ToList();
                }
                if (_selectedUpdateDomain != null)
                {
                    leadVM.UpdateLeadModel.ApplicationDomains = string.Join(", ", _selectedUpdateDomain.Select(i => i.domainType));
                }
                // The lead ID is turned into text, encoded as UTF-32 bytes and then as Base64,
                // which anyone can reverse; for example, LeadId 5 gives "NQAAAA==". The title is
                // appended as the last path segment.
                string encryptedLeadId = Convert.ToBase64String(System.Text.Encoding.UTF32.GetBytes(leadVM.UpdateLeadModel.LeadId.ToString()));
                leadVM.UpdateLeadModel.leadUrl = "https://app.example/LeadsTracker/LeadComments/" + encryptedLeadId + "/" + leadVM.UpdateLeadModel.LeadTitle;
                ResponseModel<bool> response = await LeadService.UpdateLeadAsync(leadVM.UpdateLeadModel);
                if (response.Model)
                {
                    _selectedtech?.Clear();
                    _selectedUpdateDomain?.Clear();
                    _selectedUpdateMember?.Clear();
                    ToastService.ShowToast(response.Message, ToastType.SUCCESS);
                    await jsInterop.CloseModal(updateLeadCanvasRef);
                    // The model is reset so the next opened update form does not show data from
                    // this lead.
                    leadVM.UpdateLeadModel = new LeadModel();
                    // The lead list reloads only after the model is reset, so the page shows the
                    // saved changes.
                    await GetLeadData();
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.ERROR);
                }
            }
            else
            {
                return;
            }

        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message, ToastType.ERROR);
        }
        finally
        {
            StateHasChanged();
        }
    }

    /// <summary>
    /// Returns the offer value without a leading "$" and without a period tag, which starts at the
    /// first "/" as when the edit form loads the offer.
    /// </summary>
    private string StripOfferValue(string value)
    {
        // All leading "$" signs are trimmed and everything from the first "/" is dropped, so
        // "$40/hr" gives "40" and "40" stays "40". Split always returns at least one element, so
        // index 0 exists even without a "/". A null input returns null.
        return value?.TrimStart('$').Split('/')[0];
    }
    #endregion

}
