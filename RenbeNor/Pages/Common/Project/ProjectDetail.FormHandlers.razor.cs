/*
 * Code-behind handlers for the project detail page that fill the team lead, business analyst and
 * manager pick lists and submit the page's forms: add module, assign members, edit module, edit
 * project, and the status, client and sales-person dropdowns. Each handler reads or writes the
 * shared projectVm view model and then calls a project-detail, setting or employee service. After
 * a service call, a handler shows a toast and, on success, closes the modal or off-canvas and
 * reloads the page data so the view shows the change. Submit handlers raise isSubmitting before
 * their first await and drop it in finally, so it is cleared even when the handler throws.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.ISetting;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using static RenbeNor.Domain.ViewModels.SettingVM;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.Project
{
    public partial class ProjectDetail : ComponentBase
    {
        /// <summary>
        /// get Team lead , BDM,Manager by department 
        /// </summary>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        private async Task GetTeamLeadAndBDMListByDepartment()
        {
            // Any exception, including the invalid department one below, is rethrown to the caller
            // rather than shown as a toast.
            try
            {
                string depId = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetDepartmentIdAsync(authenticationStateProvider);
                // The department id comes back as a string and must parse as an int, or loading
                // the lists stops here.
                if (!int.TryParse(depId, out var departmentId))
                {
                    throw new InvalidOperationException("Invalid department ID");
                }

                // Fetch edit project or add project id
                UpdateProjectVM? project = AddOrEdit ? projectVm.AddNewProject : projectVm.UpdateProject;

                // In add mode the list comes from AddNewProject, otherwise from UpdateProject; a
                // null project gives a null list.
                List<int> DepIds = project?.departmentIds;

                // The user's own department is appended to the project's list in place, so the
                // project model keeps it afterwards. For example, [3, 5] with user department 7
                // becomes [3, 5, 7].
                if (DepIds != null && !DepIds.Contains(departmentId))
                {
                    DepIds.Add(departmentId);
                }

                // Because the user's department was just added to any non-null list, this branch
                // is skipped only when the project or its departmentIds is null.
                if (DepIds != null && DepIds.Any())
                {
                    var response = await projectdetailService.GetTeamLeadAndBDMListByDepartments(DepIds);
                    if (response.Model != null)
                    {
                        // Each entry in the multi-department response holds its own teamLead, bdm
                        // and manager collections.
                        projectVm.allDepartmentAssignedPersons = response.Model;
                        // The people from all departments are flattened into one list and null
                        // entries are dropped. No de-duplication is done, so a person returned
                        // under two departments appears twice. Every item starts unselected.
                        projectVm.TeamLeadersLists = projectVm.allDepartmentAssignedPersons
                            .SelectMany(dep => dep.teamLead)
                            .Where(tl => tl != null)
                            .Select(tl => new ListItemModel
                            {
                                Text = tl.name,
                                Value = tl.id,
                                Selected = false
                            })
                            .ToList();

                        projectVm.BusinessAnalystesLists = projectVm.allDepartmentAssignedPersons
                            .SelectMany(dep => dep.bdm)
                            .Where(bdm => bdm != null)
                            .Select(bdm => new ListItemModel
                            {
                                Text = bdm.name,
                                Value = bdm.id,
                                Selected = false
                            })
                            .ToList();

                        projectVm.ManagerList = projectVm.allDepartmentAssignedPersons
                                                 .SelectMany(dep => dep.manager)
                                                                                   .Where(tl => tl != null)
                                                 .Select(tl => new ListItemModel
                                                 {
                                                     Text = tl.name,
                                                     Value = tl.id,
                                                     Selected = false
                                                 })
                                                 .ToList();
                    }
                }
                else
                {
                    // The fallback asks for a single department, adminService.SelectedDepartMent,
                    // and gets one collection back rather than a list of departments.
                    var response = await projectdetailService.GetTeamLeadAndBDMListByDepartment(adminService.SelectedDepartMent);
                    if (response.Model != null)
                    {
                        projectVm.employeeCollection = response.Model;
                        // This response type exposes Name and Id, while the multi-department one
                        // above exposes name and id.
                        projectVm.TeamLeadersLists = projectVm.employeeCollection.teamLead.Select(tl => new ListItemModel()
                        {
                            Text = tl.Name,
                            Value = tl.Id,
                            Selected = false
                        }).ToList();

                        projectVm.BusinessAnalystesLists = projectVm.employeeCollection.bdm.Select(bdm => new ListItemModel()
                        {
                            Text = bdm.Name,
                            Value = bdm.Id,
                            Selected = false
                        }).ToList();

                        projectVm.ManagerList = projectVm.employeeCollection.manager.Select(tl => new ListItemModel()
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
                throw;
            }
        }
        #region ERROR HANDLING FOR UPDATE PROJECT 
        /// <summary>
        /// Handle Add New Module 
        /// </summary>
        /// <returns></returns>
        private async Task HandleAddProjectModule()
        {
            try
            {

                // Set before the first await, so the flag is already up while the user id and
                // service calls are pending.
                isSubmitting = true;
                string userId = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);
                // The route's ProjectID is a string. If it is not numeric, the ArgumentException
                // below is caught and shown as a toast, and nothing is sent.
                if (int.TryParse(ProjectID, out int projectId))
                {
                    projectVm.addProjectModule.ProjectId = projectId;
                    // The current user is recorded as both approver and creator of the new module.
                    projectVm.addProjectModule.ApprovedBy = userId;
                    projectVm.addProjectModule.CreatedBy = userId;

                }
                else
                {
                    throw new ArgumentException("ProjectID could not be converted to an integer.");
                }
                var responseModel = await projectdetailService.AddProjectModule(projectVm.addProjectModule);
                if (responseModel.Model != null)
                {
                    // The modal closes on both success and failure. Only success refreshes the
                    // data and resets the form.
                    await jsInterop.CloseModal(AddProjectCanvasRefs);
                    ToastService.ShowToast(responseModel.Message, ToastType.Success);
                    StateHasChanged();
                    // The module list is reloaded from the service before OnParametersSet runs, so
                    // that re-run sees the new module.
                    await GetProjectModuleDetailsByProjectId();
                    OnParametersSet();
                    // The form model is replaced only after success, which leaves a fresh empty
                    // form for the next add. On failure, the typed values stay in place.
                    projectVm.addProjectModule = new AddProjectModule();
                }
                else
                {
                    await jsInterop.CloseModal(AddProjectCanvasRefs);

                    Console.WriteLine($"Response Status: {responseModel}, Message: {responseModel.Message}");
                    ToastService.ShowToast(responseModel.Message, ToastType.Fail);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Fail);
            }
            finally
            {
                isSubmitting = false;
            }
        }

        /// <summary>
        /// Add allocation members/teams in project 
        /// </summary>
        /// <param name="AddTeamMembersInProject"></param>
        /// <returns></returns>
        private async Task AddTeamMembersInProject(EditContext AddTeamMembersInProject)
        {
            try
            {
                // Selection state is read from the Selected flags on the three pick lists that
                // GetTeamLeadAndBDMListByDepartment built.
                List<ListItemModel> TLSelected = projectVm.TeamLeadersLists
                    .Where(tl => tl.Selected)
                    .ToList();

                List<ListItemModel> BASelected = projectVm.BusinessAnalystesLists
                   .Where(Ba => Ba.Selected)
                   .ToList();
                List<ListItemModel> ManagerSelected = projectVm.ManagerList
                    .Where(ma => ma.Selected)
                    .ToList();
                // The ids are concatenated in the order team leads, analysts, managers. For
                // example, two team leads, one analyst and no managers selected gives three ids in
                // that order.
                List<ListItemModel> AllSetectedData = TLSelected
                    .Concat(BASelected)
                    .Concat(ManagerSelected)
                    .ToList();
                var employeeIds = AllSetectedData.Select(member => member.Value).ToList();

                // Create an instance of AddTeamMemberInProject and call the service method
                var teamMemberInProject = new AddTeamMemberInProject();
                // ProjectId on the request is a collection, and the page's ProjectID string is
                // added to it as is, without parsing.
                teamMemberInProject.ProjectId.Add(ProjectID); ;  // pass the project's ID
                teamMemberInProject.EmployeeId = employeeIds;

                var response = await settingService.AddMemberToProject(teamMemberInProject);

                // Both outcomes reload the project details. Only success also closes the
                // assign-members off-canvas.
                if (response.Model != null)
                {
                    ToastService.ShowToast(response.Message,
                     ToastType.Success);

                    jsInterop.CloseOffCanvas(AssignMemeberCanvasRefs);
                    await GetProjectDetailsById(ProjectID);
                    StateHasChanged();
                }
                else
                {
                    ToastService.ShowToast(response.Message,
                    ToastType.Fail);
                    await GetProjectDetailsById(ProjectID);
                    StateHasChanged();
                }

            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Fail);
            }

        }
        /// <summary>
        /// Update Module details 
        /// </summary>
        /// <param name="editContext"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        private async Task HandleUpdateModule(EditContext editContext)
        {
            try
            {
                isSubmitting = true;
                // When validation fails, nothing is sent and no toast is shown. The finally block
                // still clears isSubmitting.
                if (editContext.Validate())
                {

                    // The module form must be bound to a ModuleDetails instance. Any other model
                    // throws, and the catch turns that into a toast.
                    ModuleDetails ModuleDetail = editContext.Model as ModuleDetails;
                    if (ModuleDetail == null)
                    {
                        throw new InvalidOperationException("The model is not of type ProjectModel.");
                    }

                    var userId = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);

                    // The user stamps are written only when ProjectID parses. Otherwise UpdatedBy
                    // and ApprovedBy keep whatever the model already held. The parsed number
                    // itself is not used.
                    if (int.TryParse(ProjectID, out int projectId))
                    {
                        ModuleDetail.UpdatedBy = userId;
                        ModuleDetail.ApprovedBy = userId;
                    }
                    var projectModel = _mapper.Map<ModuleDetails>(ModuleDetail);

                    // The module instance bound to the form is sent directly to the service.
                    var response = await projectdetailService.UpdateProjectModule(ModuleDetail);

                    // Success needs both a non-null Model and a non-null Message. In that case the
                    // modal closes, the modules are reloaded and OnParametersSet re-runs.
                    if (response.Model != null)
                    {
                        if (response.Message != null)
                        {
                            await jsInterop.CloseModal(updateProjectCanvasRef);
                            ToastService.ShowToast(response.Message, ToastType.Success);
                            await GetProjectModuleDetailsByProjectId();
                            StateHasChanged();
                            OnParametersSet();
                        }
                        else
                        {
                            ToastService.ShowToast(response.Message, ToastType.Fail);
                            StateHasChanged();
                        }
                    }
                    else
                    {
                        ToastService.ShowToast(response.Message, ToastType.Fail);
                        StateHasChanged();
                    }

                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Fail);
            }
            finally
            {
                isSubmitting = false;
            }
        }


        /// <summary>
        /// validate invalid Form 
        /// </summary>
        /// <param name="editContext"></param>
        /// <returns></returns>
        private async Task HandleInvalidUpdateProject(EditContext? editContext)
        {
            // Initialize validation message store
            ValidationMessageStore validationMessages = new ValidationMessageStore(editContext);

            // Clear existing messages
            validationMessages.Clear();

            // Cast the model to UpdateProjectVM
            UpdateProjectVM? projectDetail = editContext.Model as UpdateProjectVM;

            // Validate Selected Tech for Error
            if (projectDetail.Selectedtech == null || projectDetail.Selectedtech.Count == 0)
            {
                // No technologies selected: the list is set to null and the form is validated
                // again so its messages are refreshed.
                IsErrorClass = true;
                projectDetail.Selectedtech = null;
                editContext.Validate();

            }
            else if (projectDetail.Selectedtech.Count < 3 && projectDetail.Selectedtech.Count > 0)
            {
                // One or two technologies also count as an error. For example, with two selected
                // IsErrorClass becomes true, while three or more clear it at the next branch.
                IsErrorClass = true;
                editContext.Validate();

            }
            else if (projectDetail.Selectedtech.Count >= 3)
            {
                IsErrorClass = false;
            }
            // A domain that is null, empty or only whitespace sets the domain error flag and
            // triggers validation again.
            if (string.IsNullOrEmpty(projectDetail.applicationDomains) || string.IsNullOrWhiteSpace(projectDetail.applicationDomains))
            {
                IsErrorClassDomain = true;
                editContext.Validate();


            }
            else
            {
                IsErrorClassDomain = false;

            }

            // Notify the EditContext of validation changes
            editContext.NotifyValidationStateChanged();
        }

        /// <summary>
        /// Handle Update Project details 
        /// </summary>
        /// <param name="editContext"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        private async Task HandleUpdateProject(EditContext editContext)
        {
            try
            {
                isSubmitting = true;
                // Only a valid form is mapped and sent. Invalid submissions go through
                // HandleInvalidUpdateProject instead.
                if (editContext.Validate())
                {

                    UpdateProjectVM? projectDetail = editContext.Model as UpdateProjectVM;
                    if (projectDetail == null)
                    {
                        ToastService.ShowToast("The model is not of type UpdateProjectVM.", ToastType.Fail);
                    }

                    // Assuming you have the current user ID available
                    var currentUser = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);
                    // The current user's id is stamped as UpdatedBy on the bound model before
                    // mapping, so the mapped ProjectViewModel carries it.
                    projectDetail.UpdatedBy = currentUser;

                    // Member ids are taken from the _selectedMember selection rather than from the
                    // bound model.
                    projectDetail.EmployeeList = _selectedMember.Select(u => u.Value).ToList();
                    // Skills is built from projectVm.editProject's technologies, not from the edit
                    // context's model, as one comma-separated string. For example, C#, SQL and
                    // Azure become "C#, SQL, Azure".
                    projectDetail.Skills = string.Join(", ", projectVm.editProject.Selectedtech.Select(i => i.Name));
                    var projectModel = _mapper.Map<ProjectViewModel>(projectDetail);



                    // The service answers with a numeric Model, where zero marks failure.
                    var response = await projectdetailService.UpdateProject(projectModel);
                    // The upload runs with the mapped project's Id before the response is checked,
                    // so it runs whatever the update returned.
                    await UploadNewFile(projectModel.Id);
                    if (response.Model != 0)
                    {
                        await jsInterop.CloseModal(updateProjectCanvasRef1);
                        ToastService.ShowToast(response.Message, ToastType.Success);
                        await GetProjectDetailsById(ProjectID);
                        // The member selection is cleared only after a successful update, so a
                        // failed attempt keeps it for a retry.
                        _selectedMember.Clear();
                        StateHasChanged();
                    }
                    else
                    {
                        ToastService.ShowToast(response.Message, ToastType.Fail);
                        StateHasChanged();
                    }

                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Fail);
            }
            finally
            {
                isSubmitting = false;
            }
        }
        #endregion

        private async void ToggleShowMore(ChangeEventArgs e)
        {
            var selectedValue = e.Value?.ToString();
            // Only the option with value "0" toggles the extended list. Picking any other option
            // does nothing here.
            if (selectedValue == "0")
            {
                showMoreSalesPersons = !showMoreSalesPersons;
                if (showMoreSalesPersons)
                {
                    // When the toggle turns on, the service is called with 0 and the chosen sales
                    // person is blanked, whether or not the call returns a list.
                    var response = await employeeService.GetSalesPersonsList(0);
                    if (response.Model != null)
                    {
                        salesPersonsReponses = response.Model.ToList();
                        projectVm.editProject.SalesPerson = "";
                        StateHasChanged();
                    }
                    else
                    {
                        salesPersonsReponses.Clear();
                        projectVm.editProject.SalesPerson = "";
                        StateHasChanged();
                    }
                }
                else
                {
                    // When the toggle turns off, GetSalesPerson reloads the sales-person list.
                    await GetSalesPerson();
                    StateHasChanged();
                }
            }

        }

        /// <summary>
        /// customer selection 
        /// </summary>
        /// <param name="e"></param>
        private void HandleClientSelection(ChangeEventArgs e)
        {
            try
            {
                // Convert.ToInt32 returns 0 for a null value and throws FormatException for a
                // non-numeric string. That exception is caught below and shown as a toast.
                int id = Convert.ToInt32(e.Value);

                // The name is looked up from the id so that the id and the display name are stored
                // together on the edited project.
                var name = GetClientName(id);

                // Update the model with the selected client's ID and name
                projectVm.editProject.ClientId = id;
                projectVm.editProject.ClientName = name;
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Fail);
            }
        }
        private async void HandleModuleStatusChange(string moduleId, ChangeEventArgs e)
        {
            // A missing module id or event value ends the handler with no toast and no service
            // call.
            if (string.IsNullOrEmpty(moduleId) || e?.Value == null) return;

            try
            {
                string moduleStatus = e.Value.ToString();

                // Ensure we update the module being edited
                if (projectVm.editModule != null)
                {
                    // The status is written to the module being edited before the service call, so
                    // the local value changes even if the update fails.
                    projectVm.editModule.ModuleStatus = moduleStatus;

                    // Create request model for updating module status
                    var moduleStatusPost = new ModuleStatusUpdate
                    {
                        ModuleId = moduleId, // the module of the row whose select changed
                        ModuleStatus = moduleStatus
                    };

                    // Only the module id and the new status are sent. The row's own module id is
                    // used, not the id of editModule.
                    var responseModel = await projectdetailService.UpdateProjectModuleStatus(moduleStatusPost);

                    // Success needs a non-null Model and a non-empty Message. Any other response
                    // shows the failure toast.
                    if (responseModel.Model != null && responseModel.Message != null && responseModel.Message.Any())
                    {
                        ToastService.ShowToast(responseModel.Message, ToastType.Success);
                        StateHasChanged(); // Refresh UI with new status
                    }
                    else
                    {
                        ToastService.ShowToast(responseModel.Message, ToastType.Fail);
                    }
                }
                else
                {
                    ToastService.ShowToast("", ToastType.Fail);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Fail);
            }
        }
        /// <summary>
        /// A payment change saves the whole module under edit through UpdateProjectModule, not
        /// through a payment-specific call.
        /// </summary>
        private async void HandlePaymentStatusChange(string PaymentID, ChangeEventArgs e)
        {
            if (string.IsNullOrEmpty(PaymentID) || e?.Value == null)
            {
                ToastService.ShowToast("responseModel.Message", ToastType.Success);
                return;
            }
            try
            {
                // The payment id is used only by the guard above. The module that gets updated is
                // always projectVm.editModule.
                string PaymentStatus = e.Value.ToString();
                string MID = PaymentID.ToString();
                if (PaymentStatus != null && PaymentID != null)
                {

                    // The new payment status goes onto editModule before the save, so it stays on
                    // the local model even when the save fails.
                    projectVm.editModule.PaymentStatus = PaymentStatus;
                }
                var responseModel = await projectdetailService.UpdateProjectModule(projectVm.editModule);

                // Only Model decides the outcome here, and Message is shown in both cases.
                if (responseModel.Model != null)
                {
                    ToastService.ShowToast(responseModel.Message, ToastType.Success);
                }
                else
                {
                    ToastService.ShowToast(responseModel.Message, ToastType.Fail);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Fail);
            }
        }

    }
}
