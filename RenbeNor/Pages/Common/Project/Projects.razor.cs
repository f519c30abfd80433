/*
 * Code-behind for the project page, covering the add and update forms, department selection,
 * notes, status lookups, search and paging, and project documents. The AddOrEdit flag decides
 * whether department handlers act on projectVM.AddNewProject or on projectVM.UpdateProject. Every
 * list reload first cancels and replaces projectsListCancellationToken, so an older request can be
 * dropped when a newer one starts. A selected file waits in uploadFiles until a save or an
 * explicit upload sends it for a project id. When adding a project, the project is saved first and
 * the file is uploaded afterwards under the id the save returns.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.ComponentModel.DataAnnotations;
using RenbeNor.Application.Helpers;
using RenbeNor.Application.Interfaces.IServices.ICommon;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.FileUpload;
using RenbeNor.Domain.Models.Location;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Common.Project;

public partial class Project
{
    /// <summary>
    /// Builds the add-form model from the page's selections, saves it, and optionally uploads a
    /// file. The finally block re-enables the button whether the save succeeds, fails or throws.
    /// </summary>
    private async Task AddNewProject()
    {
        try
        {
            isUpdateButtonDisable = true;
            // Joins the names of the selected technologies with ", ", so C# and SQL become "C#,
            // SQL".
            projectVM.AddNewProject.Skills = string.Join(", ", projectVM.AddNewProject.Selectedtech.Select(i => i.Name));
            var userId = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetUserIdAsync(authenticationStateProvider);
            projectVM.AddNewProject.CreatedBy = userId.ToString();
            // ClientName is only assigned when the lookup returns a value, so a null lookup leaves
            // the model's existing ClientName untouched.
            var ClientName = GetClientName(projectVM.AddNewProject.ClientId);
            if (_selectedDomain is not null)
            {
                projectVM.AddNewProject.applicationDomains =
                    string.Join(", ", _selectedDomain.Select(i => i.domainType));
            }

            if (ClientName is not null)
            {
                projectVM.AddNewProject.ClientName = ClientName;
            }

            if (_selectedAddMember is not null)
            {
                // EmployeeList receives the Value of each selected member, in selection order.
                projectVM.AddNewProject.EmployeeList = _selectedAddMember.Select(u => u.Value).ToList();
            }

            var response = await projectService.AddNewProject(projectVM.AddNewProject);
            // A nonzero Model counts as success and is used as the new project's id for the
            // document upload below. Zero shows the service message as an error, and the form is
            // kept so the user can retry.
            if (response.Model is not 0)
            {
                // The file can only be uploaded after the project exists, because UploadDocument
                // needs its id. A failed upload shows an error but the project stays saved, and
                // uploadFiles is cleared in both branches.
                if (uploadFiles is not null)
                {
                    var docResponse = await commonService.UploadDocument(response.Model, uploadFiles);
                    if (docResponse.Model > 0)
                    {
                        uploadFiles = null;

                    }
                    else
                    {
                        ToastService.ShowToast(docResponse.Message, ToastType.Error);
                        uploadFiles = null;

                    }
                    StateHasChanged();
                    await ResetFileInput();

                }
                // Reloads the list newest first, then replaces the form model and clears the
                // selections, so the next opening of the add panel starts empty.
                await GetProjectsList("createdTime", "desc");
                projectVM.AddNewProject = new UpdateProjectVM();
                ToastService.ShowToast(response.Message, ToastType.Success);
                await jsInterop.CloseModal(addProjectCanvasRef);
                _selectedtech.Clear();
                _selectedAddMember?.Clear();
                _selectedDomain.Clear();
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.Error);
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
        finally
        {
            isUpdateButtonDisable = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Adds or removes one department from the active form model. The Contains checks keep the list
    /// free of duplicates. After each change, the sales-person and team-lead/BDM lists are reloaded
    /// because their contents depend on the selected departments.
    /// </summary>
    private async void OnCheckboxChange(ChangeEventArgs e, int departmentId)
    {
        if (e.Value is bool isChecked)
        {
            var project = AddOrEdit ? projectVM.AddNewProject : projectVM.UpdateProject;
            if (project?.departmentIds is not null)
            {
                if (isChecked && !project.departmentIds.Contains(departmentId))
                {
                    project.departmentIds.Add(departmentId);
                }
                else if (!isChecked && project.departmentIds.Contains(departmentId))
                {
                    project.departmentIds.Remove(departmentId);
                }
                await GetSalesPerson();
                await GetTeamLeadAndBDMListByDepartment();
                StateHasChanged();
            }
        }
    }

    /// <summary>
    /// When checked, replaces the active model's departmentIds with the ids of every loaded
    /// department and reloads the dependent lists. When unchecked, it only clears the ids. A null
    /// departmentIds list is left null when checked.
    /// </summary>
    private async void ToggleSelectAll(ChangeEventArgs e)
    {
        if (e.Value is bool isChecked)
        {
            var project = AddOrEdit ? projectVM.AddNewProject : projectVM.UpdateProject;
            if (isChecked)
            {
                if (project?.departmentIds is not null)
                {
                    project.departmentIds = departments.Select(d => d.Id).ToList();
                    await GetSalesPerson();
                    await GetTeamLeadAndBDMListByDepartment();
                }
            }
            else
            {
                project?.departmentIds?.Clear();
            }
        }
    }

    /// <summary>
    /// Returns false when the active model has no department list. Otherwise it returns true only
    /// if every loaded department's id is in it; for example, departments 1, 2 and 3 with ids [1,
    /// 3] give false. An empty departments collection yields true.
    /// </summary>
    private bool AllSelected()
    {
        var project = AddOrEdit ? projectVM.AddNewProject : projectVM.UpdateProject;
        if (project?.departmentIds is null) return false;
        return departments.All(d => project.departmentIds.Contains(d.Id));
    }

    /// <summary>
    /// Returns a lazy filter over departments, so the result follows the order of departments
    /// rather than the order in which ids were selected. It is re-evaluated on every enumeration.
    /// </summary>
    private IEnumerable<DepartmentModel> GetSelectedDepartments()
    {
        var project = AddOrEdit ? projectVM.AddNewProject : projectVM.UpdateProject;
        if (project?.departmentIds is not null)
        {
            return departments.Where(d => project.departmentIds.Contains(d.Id));
        }
        return Enumerable.Empty<DepartmentModel>();
    }
    /// <summary>
    /// Removes a department chip and refreshes the dependent person lists. Nothing happens if the
    /// id is not currently selected.
    /// </summary>
    private async void RemoveDepartment(int departmentId)
    {
        var project = AddOrEdit ? projectVM.AddNewProject : projectVM.UpdateProject;
        if (project?.departmentIds is not null && project.departmentIds.Contains(departmentId))
        {
            project.departmentIds.Remove(departmentId);
            await GetSalesPerson();
            await GetTeamLeadAndBDMListByDepartment();
        }
    }

    /// <summary>
    /// Prepares the add panel: switches to add mode, creates a fresh model and clears validation
    /// and display flags. The admin's selected department is converted with Convert.ToInt32 for the
    /// sales-person query; a null value converts to 0.
    /// </summary>
    private async Task AddProjectModal()
    {
        AddOrEdit = true;
        projectVM.AddNewProject = new UpdateProjectVM();
        IsInterDepartment = false;
        IsErrorClass = false;
        IsErrorClassDomain = false;
        IsErrorClassMember = false;
        showMoreSalesPersons = false;
        var project = projectVM.AddNewProject;
        var sale = await employeeService.GetSalesPersonsList(Convert.ToInt32(adminService.SelectedDepartMent));
        if (sale.Model != null)
        {
            salesPersonsReponses = sale.Model.ToList();
            StateHasChanged();
        }
        // Preselects the admin's current department only when one is set, so a new project starts
        // belonging to it.
        if (adminService.SelectedDepartMent != null)
        {
            project.departmentIds.Add(Convert.ToInt32(adminService.SelectedDepartMent));
        }

        _selectedAddMember?.Clear();
        _selectedtech.Clear();
        _selectedDomain?.Clear();
        await GetTeamLeadAndBDMListByDepartment();
    }
    /// <summary>
    /// Sets loadCKeditor to false and renders first, so the editor is torn down and rebuilt with
    /// the fetched note. A null or empty note opens an empty editor. A null response leaves the
    /// editor hidden.
    /// </summary>
    private async Task OnNotesClick(ProjectModel project)
    {
        try
        {
            loadCKeditor = false;
            StateHasChanged();
            var response = await projectService.GetProjectNoteByIdAsync(project.Id);
            if (response is not null)
            {
                if (String.IsNullOrEmpty(response.Model))
                {
                    projectVM.notesModule.projectId = project.Id;
                    projectVM.notesModule.Notes = String.Empty;
                    loadCKeditor = true;
                    StateHasChanged();
                }
                else
                {
                    projectVM.notesModule.projectId = project.Id;
                    projectVM.notesModule.Notes = response.Model;
                    loadCKeditor = true;
                    StateHasChanged();
                }
            }
            StateHasChanged();

        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }
    /// <summary>
    /// Saves the update form. Any pending file is uploaded first, using projectId set earlier by
    /// SetProjectId or GetUploadedDocuments. A failed upload returns before the project is saved,
    /// and the finally block still re-enables the button.
    /// </summary>
    async Task UpdateProject()
    {
        try
        {
            isUpdateButtonDisable = true;
            if (uploadFiles is not null)
            {
                var docResponse = await commonService.UploadDocument(projectId, uploadFiles);
                if (docResponse.Model > 0)
                {
                    uploadFiles = null;

                }
                else
                {
                    ToastService.ShowToast(docResponse.Message, ToastType.Error);
                    uploadFiles = null;
                    return;
                }
                StateHasChanged();
                await ResetFileInput();

            }
            if (projectVM.UpdateProject.Selectedtech is not null)
            {
                projectVM.UpdateProject.Skills = string.Join(", ", projectVM.UpdateProject.Selectedtech.Select(i => i.Name));
            }
            // Falls back to the current user's department when the model has no department list,
            // so the update never sends a null list.
            if (projectVM.UpdateProject.departmentIds is null) { projectVM.UpdateProject.departmentIds = new List<int> { Convert.ToInt32(await RenbeNor.Application.Helpers.CurrentUser.Helper.GetDepartmentIdAsync(authenticationStateProvider)) }; }
            projectVM.UpdateProject.UpdatedBy = string.Empty;
            // EmployeeList is only replaced when members are selected; otherwise the model keeps
            // whatever list it already had.
            if (_selectedMember is not null && _selectedMember.Any())
            {
                projectVM.UpdateProject.EmployeeList = _selectedMember.Select(u => u.Value).ToList();
            }
            var response = await projectService.UpdateProjectAsync(projectVM.UpdateProject);
            // A positive Model means the update succeeded. The form, selections and both cached
            // project lists are reset before the list is fetched again, newest first.
            if (response.Model > 0)
            {
                _selectedtech?.Clear();
                _selectedUpdDomain?.Clear();
                _selectedMember?.Clear();
                projectVM.UpdateProject = new UpdateProjectVM();
                projectVM.ProjectsList = new List<ProjectModel>();
                projectVM.FilteredProjectsList = new List<ProjectModel>();
                await jsInterop.CloseModal(updateProjectCanvasRef);
                ToastService.ShowToast(response.Message, ToastType.Success);
                await GetProjectsList("createdTime", "desc");
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.Error);
            }
        }
        catch (Exception e)
        {
            isUpdateButtonDisable = false;
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
        finally
        {
            isUpdateButtonDisable = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Copies the editor's project id and text into a new UpdateProjectNotes model and saves it.
    /// The finally block reloads the project list whether the save succeeded, failed or threw.
    /// </summary>
    private async Task UpdateProjectNote()
    {
        try
        {
            var model = new UpdateProjectNotes()
            {
                projectId = projectVM.notesModule.projectId,
                Notes = projectVM.notesModule.Notes
            };
            var response = await projectService.UpdateProjectNoteAsync(model);
            // A non-null Model is treated as success and closes the notes off-canvas; otherwise
            // the service message is shown as an error.
            if (response.Model is not null)
            {
                ToastService.ShowToast(response.Message, ToastType.Success);
                await jsInterop.CloseOffCanvas(notesProjectCanvasRef);
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.Error);
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
        finally
        {
            await GetProjectsList("createdTime", "desc");
            StateHasChanged();
        }

    }

    /// <summary>
    /// Fetches two status lookups in sequence and assigns each one only when its Model is non-null.
    /// If the first call throws, the second is never made.
    /// </summary>
    private async Task GetProjectStatus()
    {
        try
        {
            var response = await projectService.GetProjectStatus();
            var projectStatuses = await projectService.GetProjectStatuses();
            if (response.Model is not null)
            {
                projectVM.ProjectStatus = response.Model;
            }
            if (projectStatuses.Model is not null)
            {
                projectVM.ProjectStatuses = projectStatuses.Model;
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }

    private async Task GetHiringStatuses()
    {
        try
        {
            var response = await projectService.GetHiringStatuses();
            if (response.Model is not null)
            {
                projectVM.HiringStatuses = response.Model;
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }

    private async Task GetBilingStatus()
    {
        try
        {
            var response = await projectService.GetBilingStatuses();
            // The pattern match accepts only a List<ListItemModel>. Unless IsFilteredProject is
            // set, the entry whose Value is "3" is removed from the options.
            if (response.Model is List<ListItemModel> billingStatuses)
            {
                projectVM.BilingStatuses = IsFilteredProject
                    ? billingStatuses
                    : billingStatuses.Where(b => b.Value != "3").ToList();
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }
    private async Task GetDomainType()
    {
        try
        {
            var list = await projectService.GetApplicationDomain();
            if (list.Model is not null)
            {
                projectVM.DomainType = list.Model;
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }
    /// <summary>
    /// Resets to page 1 and cancels any in-flight list request by cancelling and replacing the
    /// token before reloading. The two branches differ only in that a non-blank search also sets
    /// isLoading.
    /// </summary>
    private async void OnSearch(ChangeEventArgs e)
    {
        currentPage = 1;
        searchText = e.Value.ToString();
        if (!string.IsNullOrEmpty(searchText) && !string.IsNullOrWhiteSpace(searchText))
        {
           
            projectsListCancellationToken.Cancel();
            projectsListCancellationToken = new();
            isLoading = true;
            await GetProjectsList("createdTime", "desc");

        }
        else
        {
            projectsListCancellationToken.Cancel();
            projectsListCancellationToken = new();
            await GetProjectsList("createdTime", "desc");
        }
    }


    /// <summary>
    /// Applies the page size chosen in the dropdown and returns to page 1; choosing 25 sets
    /// pageSize to 25. The reload keeps the current sort column and order.
    /// </summary>
    private async void ChangeShowEntries(ChangeEventArgs args)
    {
        try
        {
            currentPage = 1;
            selectedShowEntries = Convert.ToInt32(args.Value);
            pageSize = selectedShowEntries;
            projectsListCancellationToken.Cancel();
            projectsListCancellationToken = new();
            isLoading = true;
            await GetProjectsList(currentSortColumn!, sortOrder);
            StateHasChanged();
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }

    /// <summary>
    /// Keeps only the single selected file. Nothing is sent until UpdateProject, AddNewProject or
    /// UploadSelectedFiles runs.
    /// </summary>
    void HandleFileSelection(InputFileChangeEventArgs e)
    {
        uploadFiles = e.File;
    }

    /// <summary>
    /// Uploads the pending file for projectId, reports the outcome, clears the selection and input,
    /// then refreshes the document list for the same project.
    /// </summary>
    async Task UploadSelectedFiles()
    {

        var response = await commonService.UploadDocument(projectId, uploadFiles);
        if (response.Model > 0)
        {
            ToastService.ShowToast(response.Message, ToastType.Success);
            uploadFiles = null;
        }
        else
        {
            ToastService.ShowToast(response.Message, ToastType.Error);
        }
        uploadFiles = null;
        ResetFileInput();
        await GetUploadedDocuments(projectId);
        StateHasChanged();
    }
    /// <summary>
    /// Calls the page's JavaScript resetFileInput function on the element with id "file-upload1" so
    /// the browser input no longer shows the old file.
    /// </summary>
    private async Task ResetFileInput()
    {
        await jsRuntime.InvokeVoidAsync("resetFileInput", "file-upload1");
    }

    /// <summary>
    /// Records which project a later upload targets and discards any previously chosen file.
    /// </summary>
    private void SetProjectId(int id)
    {
        ResetFileInput();
        uploadFiles = null;
        projectId = id;
        StateHasChanged();
    }

    /// <summary>
    /// Loads a project's documents, treating a null Model as an empty list. DocumentProjectID is
    /// only updated for a nonzero id, so DeleteFiles keeps using the last real project.
    /// </summary>
    async Task GetUploadedDocuments(int id)
    {
        var response = await commonService.GetUploadedDocument(id);

        uploadedDocuments = response.Model ?? new List<FileUpload>();
        projectId = id;
        if (id != 0)
        {
            DocumentProjectID = id;
        }
        StateHasChanged();
    }
    /// <summary>
    /// Builds the file URL from the FilesBaseUrl setting plus "Documents/" plus the file name,
    /// downloads the bytes, and hands them to the browser. An empty name shows an error toast
    /// instead.
    /// </summary>
    async Task DownloadFiles(string file)
    {
        try
        {
            if (!string.IsNullOrEmpty(file))
            {
                var fileContent = await DownloadFileAsBrowserFileAsync(Configuration["FilesBaseUrl"] + "Documents/" + file);
                await DownloadFileAsync(file, fileContent);
            }
            else
            {
                ToastService.ShowToast("No file found", ToastType.Error);
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }
    /// <summary>
    /// Deletes a document within DocumentProjectID. On success (a true Model), the document list
    /// for that project is reloaded.
    /// </summary>
    async Task DeleteFiles(int fileID)
    {
        try
        {
            var response = await projectService.DeleteDocumentByIdAsync(fileID, DocumentProjectID);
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
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }
    /// <summary>
    /// Encodes the bytes as Base64 so they can pass as a string through JS interop to the
    /// DownloadFile function.
    /// </summary>
    async Task DownloadFileAsync(string fileName, byte[] fileContent)
    {
        var base64Content = Convert.ToBase64String(fileContent);
        await jsRuntime.InvokeVoidAsync("DownloadFile", fileName, base64Content);
    }

    /// <summary>
    /// Creates and disposes an HttpClient for each call and returns the whole response body as a
    /// byte array. A non-success status throws, and DownloadFiles shows that as a toast.
    /// </summary>
    public async Task<byte[]> DownloadFileAsBrowserFileAsync(string fileUrl)
    {
        using (var httpClient = new HttpClient())
        {
            return await httpClient.GetByteArrayAsync(fileUrl);
        }
    }

    /// <summary>
    /// Each filter handler stores the chosen value, returns to page 1 and reloads with the current
    /// sort. An unparsable value is caught and shown as an error.
    /// </summary>
    private async void OnChangeProjectStatus(ChangeEventArgs args)
    {
        try
        {
            currentPage = 1;
            int status = Convert.ToInt32(args.Value);
            projectStatus = status;
            await ApplyFilters();
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message, ToastType.Error);
        }
    }

    private async void OnChangeHiringStatus(ChangeEventArgs args)
    {
        try
        {
            currentPage = 1;
            int status = Convert.ToInt32(args.Value);
            HiringStatus = status;
            await ApplyFilters();
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message, ToastType.Error);
        }
    }
    private async void OnChangeBilingStatus(ChangeEventArgs args)
    {
        try
        {
            currentPage = 1;
            int status = Convert.ToInt32(args.Value);
            Bilingstatus = status;
            await ApplyFilters();
        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message, ToastType.Error);
        }
    }
    /// <summary>
    /// Reloads the list with the current sort and filter fields, then re-renders.
    /// </summary>
    private async Task ApplyFilters()
    {
        await GetProjectsList(currentSortColumn, sortOrder);
        StateHasChanged();
    }

    #region DeleteConfirmationModal

    /// <summary>
    /// Both this method and OnCloseClick toggle the same flag, so each call flips the modal between
    /// shown and hidden.
    /// </summary>
    private void DeleteProject()
    {
        ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
    }

    private void OnCloseClick()
    {
        ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
    }
    private async Task GetHiringStatus()
    {
        try
        {
            var response = await projectService.GetHiringStatus();
            if (response.Model is not null)
            {
                projectVM.HiringStatus = response.Model;
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }

    #endregion

    private async Task GetBilingType()
    {
        try
        {
            var response = await projectService.GetBillingType();
            if (response.Model is not null)
            {
                projectVM.BilingTypes = response.Model;
            }
        }
        catch (Exception e)
        {
            ToastService.ShowToast(e.Message, ToastType.Error);
        }
    }
    /// <summary>
    /// For currentPage 3 and pageSize 10, the start index is (3 - 1) * 10 + 1 = 21.
    /// </summary>
    private int GetStartIndex()
    {
        return (currentPage - 1) * pageSize + 1;
    }

    /// <summary>
    /// The end index is capped at totalRecords: page 3 of size 10 with 25 records gives min(30, 25)
    /// = 25. With no records, start is 1 and end is 0.
    /// </summary>
    private int GetEndIndex()
    {
        return Math.Min(currentPage * pageSize, totalRecords);
    }

    /// <summary>
    /// Stays on page 1 rather than moving to page 0.
    /// </summary>
    private async Task PrevPage()
    {
        if (currentPage > 1)
        {
            currentPage--;
            await UpdateProjectsList();
        }
    }

    /// <summary>
    /// Does not move past totalPages.
    /// </summary>
    private async Task NextPage()
    {
        if (currentPage < totalPages)
        {
            currentPage++;
            await UpdateProjectsList();
        }
    }

    /// <summary>
    /// Uses the requested page as given, with no range check.
    /// </summary>
    private async Task GotoPage(int page)
    {
        currentPage = page;
        await UpdateProjectsList();
    }

    /// <summary>
    /// Cancels the previous list request and starts a new token, then reloads the current page with
    /// the existing sort.
    /// </summary>
    private async Task UpdateProjectsList()
    {
        projectsListCancellationToken.Cancel();
        projectsListCancellationToken = new();
        isLoading = true;
        await GetProjectsList(currentSortColumn, sortOrder);
    }

    /// <summary>
    /// Flips the inter-department flag. Turning it off resets the active model's departments to
    /// just the admin's selected department; turning it on keeps the current list so more
    /// departments can be added. Either way, the dependent person lists are reloaded.
    /// </summary>
    async void IsInterdepartmentChange()
    {
        IsInterDepartment = !IsInterDepartment;
        if (!IsInterDepartment)
        {
            int depId = Convert.ToInt32(adminService.SelectedDepartMent);
            var project = AddOrEdit ? projectVM.AddNewProject : projectVM.UpdateProject;
            project.departmentIds.Clear();
            project.departmentIds.Add(depId);
        }
        await GetSalesPerson();
        await GetTeamLeadAndBDMListByDepartment();
        StateHasChanged();
    }
}
