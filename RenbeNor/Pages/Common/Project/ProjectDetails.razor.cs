/*
 * Code-behind for the project detail page. It loads a project for editing, manages its documents,
 * filters module and billing data by date range, status and search text, edits department and
 * member selections, and formats logged time for display. Project edits run in order: documents
 * first, then the project, then the member lists, then the matching of saved ids against those
 * lists. Most handlers share state on projectVm, and after changing it they call StateHasChanged
 * and sometimes OnParametersSet so the page re-renders with the new data.
 */
using AutoMapper;
using BlazorBootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using RenbeNor.Application.Constants;
using RenbeNor.Application.CQRS.queries;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.ICommon;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Client;
using RenbeNor.Domain.Models.Common;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.FIlter;
using RenbeNor.Domain.Models.FileUpload;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.Version;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using RenbeNor.Pages.Manager;
using System.Text.RegularExpressions;
using static RenbeNor.Pages.Common.Project.ProjectDetail;
using static System.Runtime.InteropServices.JavaScript.JSType;
using System.Net.Http;
using RenbeNor.Application.Services.CurrentUser;
using RenbeNor.Domain.Models.Roles;
using RenbeNor.Domain.Models.Technology;

namespace RenbeNor.Pages.Common.Project
{
    public partial class ProjectDetail : ComponentBase
    {
        /// <summary>
        /// Loads a project into projectVm.editProject for the edit form. It first clears the error
        /// flags, domain selection and add/edit mode left from any earlier edit, then loads the
        /// project's documents, the project itself, the member lists, and the sales persons for its
        /// first department.
        /// </summary>
        private async Task UpdateProjectById(int projectId)
        {
            try
            {
                IsErrorClass = false;
                IsErrorClassDomain = false;
                showMoreSalesPersons = false;
                _selectedUpdDomain?.Clear();
                AddOrEdit = false;

                await GetUploadedDocuments(projectId);


                // When Model is null, nothing below runs and the service message is shown as an
                // error toast.
                ResponseModel1<UpdateProjectVM> response = await projectdetailService.GetProjectById(projectId);
                if (response.Model != null)
                {
                    projectVm.editProject = response.Model;
                    
                    // This must run before the lists are combined, because the combination reads
                    // TeamLeadersLists, BusinessAnalystesLists and ManagerList from projectVm.
                    await GetTeamLeadAndBDMListByDepartment();

                    var combinedTeamLeadersLists = projectVm.TeamLeadersLists
                        .Concat(projectVm.BusinessAnalystesLists)
                        .Concat(projectVm.ManagerList)
                        .ToList();



                    // Skills is stored as one comma-separated string. For example, "C#, SQL"
                    // splits and trims to "C#" and "SQL", and each becomes a SelectList entry for
                    // the technology picker.
                    if (projectVm.editProject.Skills != null && projectVm.editProject.Skills.Any())
                    {
                        var skills = projectVm.editProject.Skills.Split(',', StringSplitOptions.None)
                        .Select(skill => skill.Trim())
                        .ToList();
                        projectVm.editProject.Selectedtech = skills
                        .Select(skill => new SelectList()
                        {
                            Name = skill
                        })
                        .ToList();

                    }
                    // Domains use the same comma format and are rebuilt into _selectedUpdDomain.
                    // When the project has none, _selectedUpdDomain stays as it was after the
                    // Clear above.
                    if (projectVm.editProject.applicationDomains != null && projectVm.editProject.applicationDomains.Any())
                    {
                        List<string> domain = projectVm.editProject.applicationDomains.Split(',', StringSplitOptions.None).Select(s => s.Trim()).ToList();
                        _selectedUpdDomain = domain.Select(s => new ProjectApplicationDomain { domainType = s }).ToList();
                    }
                    // Each saved employee id is matched against the combined lists to find its
                    // display text. Ids with no match get a null Text and are dropped by the
                    // Where, so only employees present in the current lists are preselected.
                    _selectedMember = projectVm.editProject.EmployeeList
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
                    // The cast reads InterDepartment as a plain bool. If it is null, the cast
                    // throws, and the catch below wraps that exception.
                    IsInterDepartment = (bool)(projectVm.editProject.InterDepartment);

                    // Sales persons are loaded for the first department id only. With an empty
                    // departmentIds list, FirstOrDefault passes 0.
                    ResponseModel1<List<SalesPersonsReponse>> sale = await employeeService.GetSalesPersonsList(projectVm.editProject.departmentIds.FirstOrDefault());
                    if (sale.Model != null)
                    { salesPersonsReponses = sale.Model.ToList(); StateHasChanged(); }
                }
                else { ToastService.ShowToast(response.Message, ToastType.Error); }

            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception, and its message is added
                // to the new one, so callers see both.
                throw new Exception("An error occurred while updating the project: " + ex.Message, ex);
            }

        }

        /// <summary>
        /// Replaces uploadedDocuments with the project's files, using an empty list when Model is
        /// null. It also records the id for later upload and delete calls.
        /// </summary>
        private async Task GetUploadedDocuments(int id)
        {
            ResponseModel1<List<FileUpload>> response = await commonService.GetUploadedDocument(id);
            uploadedDocuments = response.Model ?? new List<FileUpload>();

            projectId = id;

            // An id of 0 leaves DocumentProjectID unchanged, so a later DeleteFiles still refers
            // to the last real project.
            if (id != 0)
            {
                DocumentProjectID = id;
            }

            StateHasChanged();

        }

        /// <summary>
        /// Holds only the single file from the change event. UploadNewFile reads it.
        /// </summary>
        private void HandleFileSelection(InputFileChangeEventArgs e)
        {
            uploadFiles = e.File;
        }

        /// <summary>
        /// Deletes one file for DocumentProjectID. On success it reloads the document list from the
        /// server instead of removing the item locally.
        /// </summary>
        private async Task DeleteFiles(int fileID)
        {
            try
            {
                // Call service to delete the document
                var response = await projectService.DeleteDocumentByIdAsync(fileID, DocumentProjectID);

                // Model is a success flag here, and Message is shown in either case.
                if (response.Model)
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    await GetUploadedDocuments(DocumentProjectID);
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Error);
                }


                StateHasChanged();
            }
            catch (Exception ex)
            {

                // Service exceptions are shown as a toast rather than passed up to the caller.
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        private async Task ResetFileInput()
        {
            // Calls the page's JavaScript function resetFileInput with the element id
            // "file-upload", so the browser input no longer shows the uploaded file.
            await jsRuntime.InvokeVoidAsync("resetFileInput", "file-upload");
        }
        /// <summary>
        /// Uploads the pending file to projectId. It does nothing when no file was selected.
        /// </summary>
        private async Task UploadNewFile(int projectId)
        {
            if (uploadFiles != null)
            {
                // Upload the document using the provided method
                var response = await commonService.UploadDocument(projectId, uploadFiles);
                // A Model greater than 0 is treated as success. The only failure feedback is the
                // error toast.
                if (response.Model > 0)
                {
                    uploadFiles = null;
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Error);
                }
                // The pending file is cleared after either outcome, so a failed upload has to be
                // selected again.
                uploadFiles = null;
                StateHasChanged();
                await ResetFileInput();
            }
        }
        /// <summary>
        /// Shared handler for both date inputs. Because it is async void, its callers cannot await
        /// it. That is why every exception is caught here and shown as a toast. Values that are not
        /// strings are ignored without feedback.
        /// </summary>
        private async void UpdateSelectedDate(ChangeEventArgs e, bool isFromDate)
        {
            try
            {
                object? dateValue = e.Value;

                if (dateValue is string dateString)
                {
                    if (DateTime.TryParse(dateString, out var parsedDate))
                    {
                        if (isFromDate)
                        {
                            projectVm.SelectedBillingDetailsDateTime.FromDate.dateTime = parsedDate;
                            projectVm.SelectedBillingDetailsDateTime.FromDate.SelectedDate = parsedDate;
                            // Keeps the range ordered. If the new From is later than the current
                            // To, To is moved to equal From, so the billing and employee-status
                            // queries never get an inverted range. Setting To does not adjust
                            // From.
                            if (projectVm.SelectedBillingDetailsDateTime.ToDate.dateTime < projectVm.SelectedBillingDetailsDateTime.FromDate.dateTime)
                            {
                                projectVm.SelectedBillingDetailsDateTime.ToDate.dateTime = projectVm.SelectedBillingDetailsDateTime.FromDate.dateTime;
                                projectVm.SelectedBillingDetailsDateTime.ToDate.SelectedDate = projectVm.SelectedBillingDetailsDateTime.FromDate.SelectedDate;
                            }
                            // Billing details and employee status are reloaded for the new range,
                            // then OnParametersSet and StateHasChanged refresh the page.
                            await GetProjectBillingDetailsByProjectId();
                            await GetProjectEmployeeStatusByProjectId();
                            OnParametersSet();
                            StateHasChanged();
                        }
                        else
                        {
                            projectVm.SelectedBillingDetailsDateTime.ToDate.dateTime = parsedDate;
                            projectVm.SelectedBillingDetailsDateTime.ToDate.SelectedDate = parsedDate;
                            await GetProjectBillingDetailsByProjectId();
                            await GetProjectEmployeeStatusByProjectId();
                            OnParametersSet();
                            StateHasChanged();
                        }
                        StateHasChanged();
                    }
                    else
                    {
                        ToastService.ShowToast("Invalid date format", ToastType.Error);
                    }
                }
            }
            catch (HttpRequestException httpEx)
            {

                ToastService.ShowToast(httpEx.Message, ToastType.Error);
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        private async Task GetBillingHistory(int ProjectID)
        {
            // A null response leaves BillingHistoryResponse unchanged. A non-null response with a
            // null Model replaces it with null.
            var response = await projectdetailService.GetBillingHistory(ProjectID);
            if (response != null)
            {
                projectVm.BillingHistoryResponse = response.Model;
            }
        }

        /// <summary>
        /// These wrappers start UpdateSelectedDate without awaiting it, so they return before the
        /// reloads finish.
        /// </summary>
        private void UpdateSelectedDateTo(ChangeEventArgs e)
        {
            UpdateSelectedDate(e, false);
        }

        private void UpdateSelectedDateFrom(ChangeEventArgs e)
        {
            UpdateSelectedDate(e, true);
        }
        /// <summary>
        /// Unchecks one module-status chip and re-runs the filter. If no status has that value,
        /// FirstOrDefault returns null and the assignment throws, which the catch shows as a toast.
        /// </summary>
        private async Task RemoveModuleFilter(string value)
        {
            try
            {
                projectVm.ModuleStatus.FirstOrDefault(a => a.Value == value).Selected = false;
                await ModuleFilter();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        private async Task ModuleFilterCheckbox()
        {
            // The short delay yields before ModuleFilter reads the Selected flags, so the checkbox
            // change that triggered this call is seen by the read.
            await Task.Delay(2);
            await ModuleFilter();
        }

        /// <summary>
        /// Rebuilds the module list from every active filter: project, the user's department, the
        /// billing date range, the selected module and payment statuses, and the search text. It
        /// always starts again at page 1.
        /// </summary>
        private async Task ModuleFilter()
        {
            try
            {

                currentPage = 1;
                int depId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));
                int ProID = Convert.ToInt32(ProjectID);
                // Collect selected status values
                var selectedModuleStatuses = projectVm.ModuleStatus
                    .Where(s => s.Selected)
                    .Select(s => s.Value)
                    .ToList();
                var selectedPaymentStatuses = projectVm.PaymentStatus
                .Where(s => s.Selected)
                .Select(s => s.Value)
                .ToList();
                // Create the filter object

                PaginationModel filter = new PaginationModel
                {
                    ProjectId = ProID,
                    DepartmentId = depId,
                    StartDate = projectVm.SelectedBillingDetailsDateTime.FromDate.dateTime,
                    EndDate = projectVm.SelectedBillingDetailsDateTime.ToDate.dateTime,
                    ModuleStatus = selectedModuleStatuses,
                    PaymentStatus = selectedPaymentStatuses,
                    PageNumber = currentPage,
                    PageSize = pageSize,
                    SearchValue = searchValue

                };

                // Call the service with the filter object
                ResponseModel1<ModuleDetailsResponse> response = await projectdetailService.GetProjectModuleByFilter(filter);
                if (response.Model != null)
                {
                    projectVm.moduleDetails = response.Model;
                    totalRecords = response.Model.totalCount;
                    // Page count rounds up. For example, 45 records with pageSize 10 gives
                    // Ceiling(4.5) = 5 pages.
                    totalPages = (int)Math.Ceiling((double)totalRecords / pageSize);
                    StateHasChanged();
                    OnParametersSet();
                }
                else
                {
                    // With no Model, results is set to an empty list so the table shows no rows.
                    // totalRecords and totalPages keep their previous values.
                    projectVm.moduleDetails.results = new List<ModuleDetails>();
                    OnParametersSet();
                    StateHasChanged();
                }

            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);


            }

        }

        private async Task RemovePaymentFilter(string value)
        {
            try
            {
                // Same as RemoveModuleFilter but for payment statuses. Exceptions here are
                // rethrown to the caller instead of shown as a toast.
                projectVm.PaymentStatus.FirstOrDefault(a => a.Value == value).Selected = false;
                await ModuleFilter();
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Loads productivity for the project under the admin-selected department. Only if that
        /// returns no Model does it retry with the logged-in user's department. If both return
        /// nothing, getProjectProductivities keeps its old value.
        /// </summary>
        private async Task GetProjectProductivity()
        {
            try
            {
                // Retrieve the department ID from AdminService
                var selectedDepartmentId = Convert.ToInt32(adminService.SelectedDepartMent);

                // Create a PaginationModel with the ProjectId and selected DepartmentId
                var paginationParams = new PaginationModel
                {
                    ProjectId = Convert.ToInt32(ProjectID),
                    DepartmentId = selectedDepartmentId
                };

                // Invoke the service method to get project productivity data
                var productivityResponse = await projectdetailService.GetProjectProductivity(paginationParams);

                // Check if data is returned
                if (productivityResponse.Model != null)
                {
                    projectVm.getProjectProductivities = productivityResponse.Model;
                }
                else
                {
                    // If no data found with the selected department ID, try with the current user's department ID
                    var currentDepartmentId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(authenticationStateProvider));

                    var fallbackPaginationParams = new PaginationModel
                    {
                        ProjectId = Convert.ToInt32(ProjectID),
                        DepartmentId = currentDepartmentId
                    };

                    var fallbackProductivityResponse = await projectdetailService.GetProjectProductivity(fallbackPaginationParams);

                    // Check if fallback data is returned
                    if (fallbackProductivityResponse.Model != null)
                    {
                        projectVm.getProjectProductivities = fallbackProductivityResponse.Model;
                    }
                }
            }
            catch (Exception ex)
            {
                // Log the exception for debugging purposes
                Console.Error.WriteLine("Error occurred in LoadProjectProductivityAsync: " + ex.Message);
                // The error is written to the console and then rethrown, so the caller still sees
                // the failure.
                throw;
            }
        }

        /// <summary>
        /// Adds or removes one department from the edit model and then reloads the sales persons
        /// and member lists. The Contains check keeps a department from being added twice when it
        /// is checked again.
        /// </summary>
        private async void OnCheckboxChange(ChangeEventArgs e, int departmentId)
        {
            if (e.Value is bool isChecked)
            {
                if (isChecked)
                {
                    if (!projectVm.editProject.departmentIds.Contains(departmentId))
                    {
                        projectVm.editProject.departmentIds.Add(departmentId);
                        await GetSalesPerson();
                        await GetTeamLeadAndBDMListByDepartment();
                    }
                }
                else
                {
                    projectVm.editProject.departmentIds.Remove(departmentId);
                    await GetSalesPerson();
                    await GetTeamLeadAndBDMListByDepartment();
                }
            }
        }

        /// <summary>
        /// Checking replaces departmentIds with every loaded department's id and reloads the
        /// dependent lists. Unchecking only clears the ids, and the sales person and member lists
        /// are not reloaded.
        /// </summary>
        private async void ToggleSelectAll(ChangeEventArgs e)
        {
            if (e.Value is bool isChecked)
            {
                if (isChecked)
                {
                    projectVm.editProject.departmentIds = departments.Select(d => d.Id).ToList();
                    await GetSalesPerson();
                    await GetTeamLeadAndBDMListByDepartment();
                }
                else
                {
                    projectVm.editProject.departmentIds.Clear();
                }
            }
        }

        /// <summary>
        /// Returns true when departments is empty, because All is true for an empty sequence.
        /// </summary>
        private bool AllSelected()
        {
            return departments.All(d => projectVm.editProject.departmentIds.Contains(d.Id));
        }

        /// <summary>
        /// Results follow the order of departments, not the order in which the ids were selected.
        /// </summary>
        private IEnumerable<DepartmentModel> GetSelectedDepartments()
        {
            return departments.Where(d => projectVm.editProject.departmentIds.Contains(d.Id));
        }

        /// <summary>
        /// Removing a department that is not selected leaves the list unchanged, but the dependent
        /// lists are still reloaded.
        /// </summary>
        private async void RemoveDepartment(int departmentId)
        {
            projectVm.editProject.departmentIds.Remove(departmentId);
            await GetSalesPerson();
            await GetTeamLeadAndBDMListByDepartment();
        }

        /// <summary>
        /// Reloads the three member lists, then marks each entry Selected when its id appears among
        /// the project's assigned employees, so the assign dialog opens with the current team
        /// checked.
        /// </summary>
        private async void ShowAssignEmployees()
        {
            await GetTeamLeadAndBDMListByDepartment();

            projectVm.BusinessAnalystesLists.ForEach(e => e.Selected = projectVm.assignedEmployeeLists.Any(f => f.employeeId == e.Value));
            projectVm.TeamLeadersLists.ForEach(e => e.Selected = projectVm.assignedEmployeeLists.Any(f => f.employeeId == e.Value));
            projectVm.ManagerList.ForEach(e => e.Selected = projectVm.assignedEmployeeLists.Any(f => f.employeeId == e.Value));

            StateHasChanged();

        }

        /// <summary>
        /// Gives the add-module form a fresh model, so values typed earlier do not carry over.
        /// </summary>
        private void ResetModel()
        {
            try
            {
                projectVm.addProjectModule = new AddProjectModule();
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Toggles the confirmation modal rather than always closing it, so the result depends on
        /// its current state.
        /// </summary>
        private void OnCloseClick()
        {
            ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
            StateHasChanged();
        }
        /// <summary>
        /// First step of a module delete. It stores the id in the ModuleID field, which
        /// DeleteModuleAsync reads, and opens the confirmation modal. A null id only writes to the
        /// console.
        /// </summary>
        private void ConfirmeDeleteModuleAsync(string ModuleID)
        {
            try
            {
                if (ModuleID != null)
                {
                    this.ModuleID = ModuleID;
                    ShowDeleteConfirmationModal = true;

                }
                else
                {
                    Console.WriteLine($"Invalid clientId {ModuleID}.");
                }
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Formats an hours.minutes value as "HH:MM" by reading the two decimal digits as minutes,
        /// not as a fraction of an hour. For example, 7.5 becomes "7.50", which gives "07:50", and
        /// 12.05 gives "12:05".
        /// </summary>
        private string FormatTime(double time)
        {
            try
            {
                // Use a custom format to ensure consistent two-digit output
                string[] parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
                string hours = parts[0];
                int hrs = int.Parse(hours);
                string hourPart = hrs < 10 ? $"0{hrs}" : hrs.ToString();
                string minutesPart = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";
                return hourPart + ":" + minutesPart;
            }
            catch (Exception ex) when (ex is OverflowException)
            {
                // A value whose whole-number part does not fit in an int, such as 1e10, makes
                // int.Parse throw. In that case this text is returned instead of a time.
                return "Time value is too large.";
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Adds times written as hours.minutes, where the fractional part counts minutes. For
        /// example, 1.45 and 2.30 give 105 + 150 = 255 minutes, which is "04:15". An empty sequence
        /// gives "00:00".
        /// </summary>
        private string SumDecimalTimes(IEnumerable<double> times)
        {
            int totalMinutes = 0;

            foreach (var time in times)
            {
                // Convert each time to total minutes
                int hours = (int)time;
                // Rounding turns a slightly-off difference such as 0.4499 into 45 minutes rather
                // than truncating it to 44.
                int minutes = (int)Math.Round((time - hours) * 100); // Round to handle potential floating-point issues
                totalMinutes += (hours * 60) + minutes;
            }

            // Convert total minutes back to hours and minutes
            int totalHours = totalMinutes / 60;
            int remainingMinutes = totalMinutes % 60;

            // Format the output
            return $"{totalHours:D2}:{remainingMinutes:D2}";
        }
        /// <summary>
        /// Second step of a module delete, run after confirmation. It uses the ModuleID stored by
        /// ConfirmeDeleteModuleAsync. On success it removes the module locally and then reloads the
        /// module list from the server. The finally block re-renders on every path, because this
        /// method is async void and is not awaited.
        /// </summary>
        private async void DeleteModuleAsync()
        {
            try
            {
                if (ModuleID != null)
                {
                    var response = await projectdetailService.DeleteModuleAsync(ModuleID);
                    if (response.Model != null)
                    {
                        ShowDeleteConfirmationModal = false;
                        ToastService.ShowToast(response.Message, ToastType.Success);
                        projectVm.ProjectResponseModel.ModuleDetails.RemoveAll(i => i.Id == ModuleID);
                        await GetProjectModuleDetailsByProjectId();

                        StateHasChanged();
                        OnParametersSet();
                    }
                    else
                    {
                        ToastService.ShowToast(response.Message, ToastType.Error);
                        ShowDeleteConfirmationModal = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
            finally
            {
                StateHasChanged();
            }
        }


        /// <summary>
        /// Stores the trimmed search text and reloads the modules from page 1. A null value leaves
        /// searchValue null.
        /// </summary>
        private async void OnSearchInput(ChangeEventArgs e)
        {
            currentPage = 1;
            var search = e.Value?.ToString()?.Trim();
            searchValue = search;
            await GetProjectModuleDetailsByProjectId();
        }

        /// <summary>
        /// Copies the returned departments into a new list. A null Model leaves the previous list
        /// in place.
        /// </summary>
        public async Task GetAllDepartment()
        {
            ResponseModel1<List<DepartmentModel>> Response = await departmentService.GetDepartmentsAsync();
            if (Response.Model != null)
            {
                departments = [.. Response.Model];
            }
        }
        /// <summary>
        /// An Admin's list follows the department chosen in adminService. Any other role uses their
        /// own department id from the authentication state. A null Model clears the list so entries
        /// from another department are not left showing.
        /// </summary>
        public async Task GetSalesPerson()
        {
            var role = await Helper.GetRole(authenticationStateProvider);
            var depId = 0;
            if (role == "Admin")
            { depId = Convert.ToInt32(adminService.SelectedDepartMent); }
            else
            {
                string? Id = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                depId = Convert.ToInt32(Id);
            }
            ResponseModel1<List<SalesPersonsReponse>> response = await employeeService.GetSalesPersonsList(depId);
            if (response.Model != null)
            { salesPersonsReponses = response.Model.ToList(); StateHasChanged(); }
            else
            {
                salesPersonsReponses.Clear();
                StateHasChanged();
            }
        }

        #region Methods

        /// <summary>
        /// Returns the HTML description, with a target attribute added to links, either in full or
        /// cut to its first 20 words. Tags are kept but not counted.
        /// </summary>
        private string GetTruncatedDescription(string description)
        {
            if (string.IsNullOrWhiteSpace(description))
                return string.Empty;

            // Ensure all existing links with target="_blank" are preserved
            description = Regex.Replace(description, @"<a\s+(?![^>]*\btarget=)[^>]*>", match =>
            {
                // Inserts the attribute just before the first ">" of the opening tag. For example,
                // <a href="x"> becomes <a href="x" target="_blank">. Tags that already contain
                // target= are not matched by the pattern.
                return match.Value.Insert(match.Value.IndexOf(">"), " target=\"_blank\"");
            }, RegexOptions.IgnoreCase);

            if (showFullDescription)
                return description; // Show the full description

            // The zero-width split breaks the text before each "<" and after each ">", so "<p>Hi
            // there</p>" becomes "<p>", "Hi there" and "</p>". Whitespace-only pieces are removed.
            var wordsAndTags = Regex.Split(description, @"(?<=>)|(?=<)").Where(w => !string.IsNullOrWhiteSpace(w)).ToList();
            var wordCount = 0;
            var truncatedWords = new List<string>();

            foreach (var wordOrTag in wordsAndTags)
            {
                if (wordOrTag.StartsWith("<"))
                {
                    // This is an HTML tag, so add it to the result without counting it
                    truncatedWords.Add(wordOrTag);
                }
                else
                {
                    // This is text, so split it into words and count them
                    var words = wordOrTag.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    foreach (var word in words)
                    {
                        // Word counting stops at 20. The outer loop then stops too, so tags that
                        // come after that point are not added to the result.
                        if (wordCount >= 20)
                            break;

                        truncatedWords.Add(word);
                        wordCount++;
                    }
                }

                if (wordCount >= 20)
                    break;
            }

            // Tags and words are joined with single spaces, so the original spacing between them
            // is not kept.
            var truncatedDescription = string.Join(" ", truncatedWords);

            // Add ellipsis if the description was truncated
            if (wordCount >= 20)
            {
                // The ellipsis is added whenever 20 words were counted, including when the text
                // had exactly 20.
                truncatedDescription += "...";
            }

            return truncatedDescription;
        }

        #endregion


        private async Task UpdateProjectNote()
        {
            try
            {
                // Sends only the project id and note text from notesModule.
                var model = new UpdateProjectNotes
                {
                    projectId = projectVm.notesModule.projectId,
                    Notes = projectVm.notesModule.Notes
                };

                var response = await projectService.UpdateProjectNoteAsync(model);

                if (response.Model != null)
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    // The notes panel closes only on success. After a failure it stays open with
                    // the text still in it.
                    await jsInterop.CloseModal(notesProjectCanvasRef);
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

    }
}
