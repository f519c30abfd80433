/*
 * Shows a paged, sortable, searchable table of Upwork profiles for one department, and lets the
 * user create, edit, delete and toggle the active status of profiles. Page, sort, search and
 * department changes all go through LoadUpworkProfilesAsync, which builds a PaginationModel from
 * the shared fields currentPage, pageSize, depId, _searchTerm and adminService.SelectedManager,
 * then replaces the visible list and the page counts. Initialization loads profile types,
 * departments and the first page, then subscribes to adminService.OnChange; Dispose removes that
 * subscription. Results of service calls are reported through toasts. JsInterop is created in
 * OnAfterRender, so closing the offcanvas in an update needs at least one render to have happened.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using OfficeOpenXml;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IUpworkProfile;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Common.Enum;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.UpworkProfile;
using RenbeNor.Domain.ViewModels.Upwork;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace RenbeNor.Pages.Common.Upwork
{
    [Microsoft.AspNetCore.Authorization.Authorize()]
    [Microsoft.AspNetCore.Authorization.Authorize(Policy = "IsAdminBDMPMHOD")]
    [Microsoft.AspNetCore.Components.Layout(typeof(_managerLayout))]
    [Microsoft.AspNetCore.Components.Route("/Upwork/UpworkProfile")]
    public partial class UpworkProfile : Microsoft.AspNetCore.Components.ComponentBase, IDisposable
    {
        /// <summary>
        /// Holds the current page of profiles, the departments, the profile types, and the separate
        /// Profile (create) and EditProfile (update) objects sent to the service.
        /// </summary>
        private UpworkProfileVM _upworkProfileData = new UpworkProfileVM();
        /// <summary>
        /// One-based page number; GetStartIndex and the delete step-back logic both assume page 1
        /// is the first.
        /// </summary>
        private int currentPage = 1;
        private int pageSize = 10;
        /// <summary>
        /// Set only around profile loads and updates; IsLoading below is a separate flag used by
        /// initialization and HandleOnChange.
        /// </summary>
        private bool isLoading = false;
        private string _searchTerm = "";
        /// <summary>
        /// Sent as DepartmentId on every load; stays 1 until a department change or HandleOnChange
        /// replaces it.
        /// </summary>
        private int depId { get; set; } = 1;
        private bool IsLoading { get; set; } = false;
        private bool isAscending = true;
        private string currentSortColumn = "Name";
        /// <summary>
        /// Starts empty, so paging or searching before any column sort passes an empty sort order
        /// to the service.
        /// </summary>
        private string sortOrder = string.Empty;
        /// <summary>
        /// Offcanvas element that UpdateUpworkProfileAsync closes through JsInterop after the
        /// service answers.
        /// </summary>
        Microsoft.AspNetCore.Components.ElementReference _addProjectCanvasRef;
        /// <summary>
        /// Nothing here sets this to false, so ShouldRender returns true throughout.
        /// </summary>
        private bool shouldRender = true;
        /// <summary>
        /// Both totals come from the last successful load; totalPages is derived from totalRecord
        /// and pageSize.
        /// </summary>
        private int totalRecord;
        private int totalPages;
        /// <summary>
        /// Set by ConfirmDeleteUpworkProfileAsync and read later by DeleteUpworkProfileAsync, so a
        /// confirm must come before the delete.
        /// </summary>
        private int upworkProfileId;
        /// <summary>
        /// Result of the IsAdminPMHOD policy check made in HandleOnChange.
        /// </summary>
        private AuthorizationResult _AuthorizationResult;
        [Microsoft.AspNetCore.Components.Inject]
        protected IDepartmentService DepartmentService { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        protected IUpworkProfileService UpworkProfileService { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        /// <summary>
        /// Not injected; built from JSRuntime in OnAfterRender, so it is null before the first
        /// render.
        /// </summary>
        private JSInterop JsInterop { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        protected IJSRuntime JSRuntime { get; set; }
        [Microsoft.AspNetCore.Components.Inject]
        private ToastService ToastService { get; set; }
        private int departmentId { get; set; }
        /// <summary>
        /// Profile types and departments load before the first page, and the admin subscription
        /// comes last. If a step throws past its own handler, the later steps, including the
        /// subscription, are skipped.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                IsLoading = true;
                await GetUpworkProfileTypes();
                await GetDepartmentsAsync();
                await LoadUpworkProfilesAsync(); // Initial load with default sorting
                await ChangeEventAsync();
                IsLoading = false;
            }
            catch (Exception ex)
            {
                IsLoading = false;
                Console.WriteLine("Error during initialization: " + ex.Message);
            }
        }
        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            { }
            // A new wrapper around the injected runtime is created on every render, not only the
            // first.
            JsInterop = new JSInterop(JSRuntime);
            base.OnAfterRender(firstRender);
        }
        private async Task GetDepartmentsAsync()
        {
            try
            {
                var response = await DepartmentService.GetDepartmentsAsync();
                // A null model becomes an empty list, so the FirstOrDefault lookup in
                // HandleOnChange has a list to search.
                if (response.Model == null)
                    _upworkProfileData.Departments = new List<DepartmentModel>();
                else
                    _upworkProfileData.Departments = response.Model;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error getting departments: " + ex.Message);
            }
        }
        /// <summary>
        /// Clicking the current column flips direction; clicking another column switches to it
        /// ascending. For example, with "Name" ascending, clicking "Name" gives desc, and clicking
        /// a different column gives asc on that column. The current page is kept.
        /// </summary>
        private async Task SortByColumn(string column)
        {
            if (currentSortColumn == column)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = column;
                isAscending = true;
            }
            string SortOrder = isAscending ? "asc" : "desc";
            sortOrder = SortOrder;
            await LoadUpworkProfilesAsync(currentSortColumn, sortOrder);
        }
        /// <summary>
        /// Resets to page 1 and loads with Name ascending; currentSortColumn and isAscending are
        /// left as they were.
        /// </summary>
        private async Task OnDepartmentChangeAsync(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            depId = Convert.ToInt32(e.Value);
            currentPage = 1;
            await LoadUpworkProfilesAsync("Name", "asc");
        }

        /// <summary>
        /// The defaults give Name ascending; callers that pass currentSortColumn and sortOrder keep
        /// the user's sort.
        /// </summary>
        private async Task LoadUpworkProfilesAsync(string sortColumn = "Name", string sortOrder = "asc")
        {
            try
            {
                isLoading = true;

                var request = new PaginationModel
                {
                    DepartmentId = depId,
                    TeamAdminId = adminService.SelectedManager,
                    PageNumber = currentPage,
                    PageSize = pageSize,
                    SortColumn = sortColumn,
                    SortOrder = Convert.ToString(sortOrder),
                    SearchValue = _searchTerm
                };
                var response = await UpworkProfileService.GetUpworkProfile(request);
                // Only the response itself is checked for null; response.Model is dereferenced
                // directly.
                if (response != null)
                {
                    _upworkProfileData.UpworkProfiles = response.Model.Results;
                    totalRecord = response.Model.TotalCount;
                    // The ceiling rounds up a partial last page: 23 records with pageSize 10 gives
                    // 2.3, so 3 pages; 0 records gives 0 pages.
                    totalPages = (int)Math.Ceiling((double)totalRecord / (double)pageSize);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error loading Upwork profiles: " + ex.Message);
            }
            finally
            {
                isLoading = false;
            }
        }
        private async Task GetUpworkProfileByIdAsync(int upworkProfileId)
        {
            try
            {
                var response = await UpworkProfileService.GetUpworkProfileById(upworkProfileId);
                // The loaded profile becomes EditProfile, the object UpdateUpworkProfileAsync
                // later sends.
                _upworkProfileData.EditProfile = response.Model;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error getting Upwork profile by ID: " + ex.Message);
            }
        }
        private async Task UpdateUpworkProfileAsync()
        {
            try
            {
                isLoading = true;
                var response = await UpworkProfileService.UpdateUpworkProfile(_upworkProfileData.EditProfile);
                string user = _upworkProfileData.EditProfile.name.ToString();
                // A nonzero model counts as success, a zero as failure.
                if (response.Model != 0)
                {
                    // Success patches the matching row in place instead of reloading, so the page,
                    // sort and search stay as they were.
                    var updatedProfile = _upworkProfileData.UpworkProfiles
                        .FirstOrDefault(p => p.id == _upworkProfileData.EditProfile.id);
                    if (updatedProfile != null)
                    {
                        updatedProfile.name = _upworkProfileData.EditProfile.name;
                        updatedProfile.id = _upworkProfileData.EditProfile.id;
                        updatedProfile.id = _upworkProfileData.EditProfile.id;
                        updatedProfile.profileType = _upworkProfileData.EditProfile.profileType;
                    }
                    // Clears the edit object so the next edit starts from an empty profile.
                    _upworkProfileData.EditProfile = new UpWorkProfile();
                    await JsInterop.CloseOffCanvas(_addProjectCanvasRef);
                    ToastService.ShowToast(response.Message, ToastType.Success);

                }
                else
                {                  
                    // The panel is closed on failure too, and only the toast tells the two
                    // outcomes apart.
                    await JsInterop.CloseOffCanvas(_addProjectCanvasRef);
                    ToastService.ShowToast(response.Message, ToastType.Danger);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error updating Upwork profile: " + ex.Message);
            }
            finally
            {
                isLoading = false;
            }
        }


        /// <summary>
        /// Only records the id for DeleteUpworkProfileAsync. A non-positive id is logged, and the
        /// earlier stored id stays.
        /// </summary>
        private async Task ConfirmDeleteUpworkProfileAsync(int upworkProfileId)
        {
            try
            {
                if (upworkProfileId > 0)
                {
                    this.upworkProfileId = upworkProfileId;
                }
                else
                {
                    Console.WriteLine("Invalid UpworkProfileId.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error confirming delete: " + ex.Message);
            }
        }
        private async Task DeleteUpworkProfileAsync()
        {
            try
            {
                if (upworkProfileId > 0)
                {
                    var user = _upworkProfileData.UpworkProfiles.FirstOrDefault(u => u.id == upworkProfileId);
                    if (user != null)
                    {
                        string username = user.name;
                        // The row is removed locally before the service call; both the failure
                        // branch and the catch reload the page to bring it back.
                        _upworkProfileData.UpworkProfiles.RemoveAll(u => u.id == upworkProfileId);
                        var response = await UpworkProfileService.DeleteUpworkProfile(upworkProfileId);
                        var result = response.Model;
                        if (response.Model)
                        {
                            // totalRecord is the count from before the delete. With 21 records,
                            // pageSize 10 and totalPages 3, page 3 holds one row; 21 % 10 == 1, so
                            // after deleting it the page steps back to 2.
                            if (totalRecord % pageSize == 1 && currentPage == totalPages)
                                currentPage--;
                            // The reload uses Name ascending rather than the user's current sort.
                            await LoadUpworkProfilesAsync("Name", "asc"); // Reload profiles after deletion
                            ToastService.ShowToast(response.Message, ToastType.Success);
                        }
                        else
                        {
                            ToastService.ShowToast(response.Message, ToastType.Danger);
                            await LoadUpworkProfilesAsync("Name", "asc");
                        }
                    }
                }
                else
                {
                    Console.WriteLine("Invalid UpworkProfileId.");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error deleting Upwork profile: " + ex.Message);
                // Service exceptions here are shown to the user as well as logged, and the list is
                // reloaded.
                ToastService.ShowToast(ex.Message, ToastType.Danger);
                await LoadUpworkProfilesAsync("Name", "asc");
            }
        }
        [Microsoft.AspNetCore.Components.Inject]
        private AdminService adminService { get; set; }
        private async Task CreateUpworkProfileAsync()
        {
            try
            {
                var response = await UpworkProfileService.AddUpworkProfile(_upworkProfileData.Profile);
                // A nonzero model means the profile was created. On failure, Profile keeps its
                // values so the form can be resubmitted.
                if (response.Model != 0)
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    _upworkProfileData.Profile = new UpWorkProfile();
                    await LoadUpworkProfilesAsync("Name", "asc"); // Reload profiles after creation
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Danger);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error creating Upwork profile: " + ex.Message);
            }
        }
        private async Task GetUpworkProfileTypes()
        {
            try
            {
                var response = await UpworkProfileService.GetUpworkProfileTypes();
                // A null model leaves any previously loaded type list unchanged.
                if (response.Model != null)
                {
                    _upworkProfileData.UpworkProfileTypes = response.Model;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Danger);
            }
        }
        /// <summary>
        /// Maps a numeric profile type to its display text. It returns "Unknown" when the types are
        /// not loaded or no option has that value; for example, 5 with no option of value 5 gives
        /// "Unknown".
        /// </summary>
        public string GetProfileTypeStatusText(int value)
        {
            var options = _upworkProfileData.UpworkProfileTypes;
            if (options == null)
            {
                return "Unknown";
            }
            var status = options.FirstOrDefault(status => status.Value == value);
            if (status != null)
            {
                return status.Text;
            }
            else
            {
                return "Unknown";
            }
        }
        /// <summary>
        /// The depId parameter is a string and shadows the field. args.Value is converted to bool
        /// for isActive. The list is not reloaded, so only the toast reflects the result.
        /// </summary>
        private async Task ChangeProfileStatus(int profileId, string depId, Microsoft.AspNetCore.Components.ChangeEventArgs args)
        {
            var IsActive = (object)args.Value;
            UpworkProfileStatus model = new UpworkProfileStatus
            {
                profileId = profileId,
                departmentId = Convert.ToInt32(depId),
                isActive = Convert.ToBoolean(IsActive)
            };
            var response= await UpworkProfileService.UpdateUpworkProfileStatus(model);
            var result = response.Model;
            if (result != 0)
            {
                ToastService.ShowToast(response.Message, ToastType.Success);
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.Danger);
            }

        }
        public string GetProfileStatus(bool profile)
        {
            if (profile == true)
            {
                return "Active";
            }
            return "Inactive";
        }
        /// <summary>
        /// A new search always restarts at page 1 but keeps the current sort column and order.
        /// </summary>
        private async Task OnSearchTextChanged(Microsoft.AspNetCore.Components.ChangeEventArgs e)
        {
            currentPage = 1;
            _searchTerm = e.Value.ToString();
            await LoadUpworkProfilesAsync(currentSortColumn, sortOrder);
        }

        private int GetStartIndex()
        {
            // For page 3 with pageSize 10 this gives 21.
            return ((currentPage - 1) * pageSize) + 1;
        }

        private int GetEndIndex()
        {
            // Capped at totalRecord: page 3 with 23 records gives min(30, 23) = 23, so the range
            // reads 21 to 23.
            return Math.Min(currentPage * pageSize, totalRecord);
        }
        private async Task PrevPageAsync()
        {
            // Guards keep the page within 1..totalPages for the step buttons.
            if (currentPage > 1)
            {
                currentPage--;
                await LoadUpworkProfilesAsync(currentSortColumn, sortOrder);
            }
        }
        private async Task NextPageAsync()
        {
            if (currentPage < totalPages)
            {
                currentPage++;
                await LoadUpworkProfilesAsync(currentSortColumn, sortOrder);
            }
        }

        private async Task GotoPageAsync(int page)
        {
            // The page is taken as given and loaded with the current sort.
            currentPage = page;
            await LoadUpworkProfilesAsync(currentSortColumn, sortOrder);
        }

        private bool IsFirstPage() => currentPage == 1;

        /// <summary>
        /// With no records totalPages is 0, so this returns false on page 1.
        /// </summary>
        private bool IsLastPage() => currentPage == totalPages;
        private async Task HandleValidSubmitAsync()
        {
            try
            {
                // CreateUpworkProfileAsync catches its own exceptions, so this handler mostly sees
                // those thrown by the toast or the reload.
                await CreateUpworkProfileAsync();
            
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error handling valid submit: " + ex.Message);
            }
        }

        [Microsoft.AspNetCore.Components.Inject]
        private IAuthorizationService AuthorizationService { get; set; }
        [Microsoft.AspNetCore.Components.CascadingParameter(Name = "ManagerId")]
        public string managerId { get; set; }
        /// <summary>
        /// Subscribes a handler to adminService that Dispose removes when the page goes.
        /// </summary>
        private async Task ChangeEventAsync()
        {
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// The event delegate returns nothing, so this async void bridge starts HandleOnChange
        /// without the raiser waiting for it.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();

        public void Dispose()
        {
            // Unsubscribes so the admin service no longer calls back into this component after it
            // is removed.
            adminService.OnChange -= OnAdminChange;
        }

        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// Runs when the admin selection changes: it resets to page 1 and adopts the selected
        /// department if it exists in the loaded list. Data reloads only when the user also
        /// satisfies IsAdminPMHOD, a policy separate from the page's IsAdminBDMPMHOD.
        /// </summary>
        private async Task HandleOnChange()
        {
            IsLoading = true;
            StateHasChanged();
            currentPage = 1;
            // SelectedDepartMent is converted to int; an id not found among the departments leaves
            // depId unchanged.
            var selectedDep = _upworkProfileData.Departments.FirstOrDefault(d => d.Id == Convert.ToInt32(adminService.SelectedDepartMent));
            if (selectedDep != null)
            {
                depId = selectedDep.Id;
            }
            AuthenticationState authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded)
            {
                await GetUpworkProfileTypes();
                await GetDepartmentsAsync();
                await LoadUpworkProfilesAsync(currentSortColumn, sortOrder);
                IsLoading = false;
                // InvokeAsync is used because this method can run from the admin service's event
                // rather than from the renderer.
                await InvokeAsync(() => { StateHasChanged(); });
            }
            // Clears the loading flag also when authorization fails and nothing is reloaded.
            IsLoading = false;
        }
    }
}
