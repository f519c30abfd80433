/*
 * Code-behind for a Blazor page that shows a paged, filtered list of leads with summary counts,
 * and that drives the add-lead and update-lead forms. OnInitializedAsync loads the first page of
 * leads, then fills the lookup lists one after another into the shared leadVM and userProfileVM
 * objects. The filter handlers change fields and call GetLeadData again, which rebuilds the whole
 * query from those fields. The stage handlers chain sale, tech and call stage: a later stage may
 * only leave 0 or -1 while the stage before it is 1. The department checkbox handlers edit the
 * DepartmentIds of whichever model AddOrEdit selects, then reload the sales person and team lead
 * lists.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.ComponentModel.DataAnnotations;
using System.Security.Claims;
using System.Text.Json;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.ILead;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.LeadName;
using RenbeNor.Domain.Models.Offers;
using RenbeNor.Domain.Models.Project;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Services;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.UpworkProfile;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.ViewModel.TeamLeadAndBDM;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ListOrders;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.BusinessDevelopment;
using RenbeNor.Layout.Manager;
using RenbeNor.Application.Interfaces.IServices.Lead;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IUpworkProfile;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Infrastructure.Services.FactoryServices;





namespace RenbeNor.Pages.Manager.LeadTracker
{

    public partial class LeadsTracker
    {
        #region Private Members
        [Inject] private ILeadService LeadService { get; set; }
        [Inject] private ToastService ToastService { get; set; }
        [Inject] private IUpworkProfileService UpworkProfileService { get; set; }
        [Inject] protected IEmployeeService employeeService { get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }
        [Inject] private AdminService adminService { get; set; }
        [Inject] protected IDepartmentService departmentService { get; set; }
        /// <summary>
        /// Set by SkillAddedMethod: true while one or two technologies have been added, false once
        /// three or more have.
        /// </summary>
        private bool IsErrorClass = false;
        /// <summary>
        /// Set by GetSelectedMember: true while no update member is selected.
        /// </summary>
        private bool IsErrorClassMember = false;

        /// <summary>
        /// Raised when a tech stage other than 0 or -1 is chosen while SaleStage is not 1. Every
        /// sale stage change clears it.
        /// </summary>
        private bool IsFailedSaleStage = false;

        /// <summary>
        /// Raised when a call stage other than 0 or -1 is chosen while TechStage is not 1.
        /// </summary>
        private bool IsFailedTechStage = false;
        [Inject] private IProjectService projectService { get; set; }
        /// <summary>
        /// Toggled only by GetLeadData. It is separate from the IsLoading member that
        /// OnInitializedAsync sets.
        /// </summary>
        bool isLoading = false;
        private bool IsShowPriofleDropdown { get; set; } = false;
        private IList<ListItemModel>? AssignPersonDropdown { get; set; }
        private IList<ListItemModel>? _selectedAddMember { get; set; }
        private IList<ListItemModel> _selectedUpdateMember { get; set; }


        [Inject] protected IProjectDetailService projectdetailService { get; set; }

        /// <summary>
        /// Starts as an empty list only when OnInitializedAsync finds _selectedtechlist still null,
        /// which it is on the first run.
        /// </summary>
        [Required]
        private IList<SelectList> _selectedtech { get; set; }
        private IList<SelectList> _selectedtechlist { get; set; }


        [Inject] protected IUserProfileService userProfileService { get; set; }

        /// <summary>
        /// Null until the first render, because OnAfterRenderAsync creates it only when firstRender
        /// is true.
        /// </summary>
        private JSInterop jsInterop;
        private ElementReference addLeadCanvasRef;
        private ElementReference updateLeadCanvasRef;
        private IList<ProjectApplicationDomain>? _selectedDomain { get; set; }

        private IList<ProjectApplicationDomain>? _selectedUpdateDomain { get; set; }

        /// <summary>
        /// Defaults to the lowest Value in OfferPeriodTags. Null when that list is empty.
        /// </summary>
        private string OfferPeriodTag { get; set; }

        private bool IsInvalid { get; set; } = false;

        private DateTime? StartDate { get; set; }
        #region Pagination Properties
        private int selectedShowEntries = 2;
        private int totalRecords { get; set; }
        private int totalPages { get; set; }
        /// <summary>
        /// Chooses the model that the department helpers edit: true selects leadVM.LeadModel, false
        /// selects leadVM.UpdateLeadModel.
        /// </summary>
        bool AddOrEdit = false;
        private bool IsFirstPage() => currentPage == 1;
        /// <summary>
        /// With no results totalPages is 0, so currentPage 1 gives false here while IsFirstPage
        /// gives true.
        /// </summary>
        private bool IsLastPage() => currentPage == totalPages;
        #endregion

        private int DeleteLeadMainGridId {get;set;}
        [Inject] protected IJSRuntime jSRuntime { get; set; }

        private string Comment { get; set; }

        private bool IsLeadListEmpty { get; set; }

        /// <summary>
        /// -1 is the starting value. HideStatusDropdown compares it against StatusType values to
        /// decide whether SaveComment runs.
        /// </summary>
        private int SelectedStatus { get; set; } = -1;
        private LeadMainGridModel LeadDetailsOfOpenedCommentModal { get; set; }
        private bool IsAnyStatusDropdownOpen { get; set; } = false; // New field to track dropdown state

        /// <summary>
        /// Filled by GetSalesPerson from the authentication state.
        /// </summary>
        string? userId;
        private string DepId { get; set; }

        private string? validationMessage;

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Any exception from these calls stops the chain at that point, clears the loading flag
        /// and shows the message as an error toast. The lists still unloaded stay as they were.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                IsLoading= true;
                if (_selectedtechlist == null)
                    _selectedtech = new List<SelectList>();
                _selectedtechlist = new List<SelectList>();
                // A null department id converts to 0. A non-numeric one makes Convert.ToInt32
                // throw, which lands in the catch below.
                DepId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                DepartmentId= Convert.ToInt32(DepId);
                // The leads are loaded first, so the grid can fill before the lookup lists arrive.
                await GetLeadData();
                await GetLeadTrackerStageRecords();
                await GetSalesPerson();
                await GetAllDepartment();
                await GetHiringStatus();
                await GetAllProfiles();
                await GetDomainType();
                await GetTeamLeadAndBDMDropdownListByDepartment();
                await GetTeamLeadByDepartmentId();
                // GetTechnologies returns an empty list only when the service call throws.
                // Otherwise it returns whatever the response Model holds.
                userProfileVM.Technologies = await GetTechnologies();
                IsLoading = false;

            }
            catch (Exception e)
            {
                IsLoading = false;
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// The stage defaults are set here, after the first render, so the stage handlers find -1
        /// as their starting value. StateHasChanged re-renders the form with those values.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                leadVM.LeadModel.SaleStage = -1;
                leadVM.LeadModel.TechStage = -1;
                leadVM.LeadModel.CallStage = -1;
                jsInterop = new JSInterop(jSRuntime);
                 StateHasChanged();
            }
        }


        /// <summary>
        /// Declared async void, so callers cannot await it. Failures are only written to the
        /// console.
        /// </summary>
        private async void RedirectToProjectsWithModal()
        {
            try
            {
                // This local shadows the field of the same name and carries the update form's
                // domains, not the add form's.
                var _selectedDomain = _selectedUpdateDomain;
                // Null when no sales person in LeadSalesPersonList matches the id. It then
                // serializes as the JSON literal null.
                string salePersonName = leadVM.LeadSalesPersonList.Where(x => x.SalePersonId == leadVM.UpdateLeadModel.SalesPersonId)?.FirstOrDefault()?.SalePersonName;
                // Convert project data and selected domains to JSON
                string leadModelJson = JsonSerializer.Serialize(leadVM.UpdateLeadModel);
                var domainJson = JsonSerializer.Serialize(_selectedDomain);
                var salePersonNameJson = JsonSerializer.Serialize(salePersonName);

                // All four session keys are awaited before NavigateTo runs, so they are stored by
                // the time navigation begins.
                await jSRuntime.InvokeVoidAsync("sessionStorage.setItem", "leadModel", leadModelJson);
                await jSRuntime.InvokeVoidAsync("sessionStorage.setItem", "selectedDomain", domainJson);
                await jSRuntime.InvokeVoidAsync("sessionStorage.setItem", "salePersonName", salePersonNameJson);
                await jSRuntime.InvokeVoidAsync("sessionStorage.setItem", "openModal", "true");

                NavigationManager.NavigateTo("/Project/Projects", forceLoad: false,replace:false);
            }
            catch (Exception ex)
            {
                // No toast is shown here, so on failure the page simply stays where it is.
                Console.WriteLine("Error redirecting with modal: " + ex.Message);
            }
        }


        /// <summary>
        /// Closes every open status dropdown in the current grid page. It does nothing at all when
        /// none is open.
        /// </summary>
        private void HideStatusDropdown()
        {
            var dropdown = leadVM.LeadDataGet.leadMainGridModel.Where(x => x.IsStatusDropdownOpen);

            if (dropdown.Any())
            {
                foreach (var item in dropdown)
                {
                    item.IsStatusDropdownOpen = false;
                }
                // Check if the selected status needs a comment
                if (!(SelectedStatus != (int)StatusType.Alert && SelectedStatus != (int)StatusType.Remark) || SelectedStatus==(int)StatusType.FollowUp)
                {
                    // The condition holds when SelectedStatus is Alert, Remark or FollowUp. For
                    // example, with the initial -1 no comment is saved.
                    SaveComment();
                }
                StateHasChanged();
            }
        }


        /// <summary>
        /// Builds one query from all the current filter, sort and paging fields, so each filter
        /// handler only has to set its field and call this.
        /// </summary>
        private async Task GetLeadData()
        {
            isLoading = true;
            var depId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
            // A non-zero DepartmentId takes precedence over the department from the authentication
            // state.
            if (DepartmentId != 0)
                depId = DepartmentId.ToString();
            LeadPaginationModel model = new LeadPaginationModel()
            {
                StartDate = StartDate,
                SortOrder = sortOrder,
                SortColumn = sortColumn,
                LeadStatus = LeadStatusId,
                SalePersonId = SalePersonId,
                AssigneeId = TeamLeadId,
                LeadPlatform = HiringPlatformId,
                SearchColumn = searchText,
                EndDate = EndDate,
                LeadDepartmentId = Convert.ToInt32(depId),
                PageSize = pageSize,
                PageNumber = currentPage
            };

            var LeadData = await LeadService.GetAllLeadsAsync(model);
            if (LeadData.Model != null)
            {
                // When Model is null, the counts and grid keep their previous values and only the
                // paging totals reset.
                IsLeadListEmpty = LeadData.Model.totalCount == 0;
                leadVM.LeadDataGetCount = LeadData?.Model.results.leadDataGetCount;
                leadVM.LeadByPlatform = LeadData?.Model.results.leadDataGetCount.leadByPlatform ?? new LeadByPlatform();
                leadVM.LeadByStatus = LeadData?.Model.results.leadDataGetCount.leadByStatus ?? new LeadByStatus();
                leadVM.LeadBySalesPersons = LeadData?.Model?.results.leadDataGetCount.leadBySalesPerson ?? new List<LeadBySalesPerson>();
                leadVM.LeadDataGet = LeadData?.Model.results.leadDataGet ?? new LeadDataGet();
                // Sorts only the rows of the returned page, newest createdDate first. The order
                // across pages is whatever the service applied.
                leadVM.LeadDataGet.leadMainGridModel = LeadData.Model.results.leadDataGet.leadMainGridModel.OrderByDescending(x => x.createdDate).ToList();
                leadVM.TotalLeadCount = LeadData?.Model.results.leadDataGet.totalLeadCount ?? new TotalLeadCount();
                totalRecords = LeadData.Model.totalCount;
                // Rounds up, so a trailing partial page still counts: 25 records with pageSize 10
                // gives 3 pages.
                totalPages = (int)Math.Ceiling((double)totalRecords / pageSize);
            }
            else
            {
                totalRecords = 0;
                totalPages = 0;
            }
            isLoading = false;
            StateHasChanged();
        }

        /// <summary>
        /// An unparseable non-empty value leaves StartDate unchanged, but the data still reloads.
        /// </summary>
        private async Task StartDateChanged(ChangeEventArgs e)
        {
            if (string.IsNullOrEmpty(e.Value?.ToString()))
            {
                StartDate = null;
            }
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime fDate))
            {
                StartDate = fDate;
            }
            await GetLeadData();
        }

        private async Task EndDateChanged(ChangeEventArgs e)
        {
            // An empty input clears the end date. Otherwise only a value that parses changes
            // EndDate.
            if (string.IsNullOrEmpty(e.Value?.ToString()))
            {
                EndDate = null;
            }
            if (DateTime.TryParse(e.Value?.ToString(), out DateTime tDate))
            {
                EndDate = tDate;
            }
            // Reloads even when the value did not parse and EndDate stayed the same.
            await GetLeadData();
            StateHasChanged();
        }

        /// <summary>
        /// int.Parse throws if the select posts a null or non-numeric value.
        /// </summary>
        private void OnSaleStageChanged(ChangeEventArgs e)
        {
            int SaleStage = int.Parse(e.Value.ToString());
            leadVM.LeadModel.SaleStage = SaleStage;

            // For example, moving SaleStage from 1 to 0 sends both later stages back to -1 and
            // clears both failure flags.
            if (SaleStage != 1)
            {
                // If SaleStage is not 1, reset TechStage and CallStage
                leadVM.LeadModel.TechStage = -1;
                leadVM.LeadModel.CallStage = -1;
                IsFailedSaleStage = false;
                IsFailedTechStage = false;
            }
            else
            {
                IsFailedSaleStage = false;
                // Only a tech stage that is still unset moves to 0. A tech stage the user already
                // chose is kept.
                if (leadVM.LeadModel.TechStage == -1)
                {
                    leadVM.LeadModel.TechStage = 0;
                }
            }
            StateHasChanged();
        }

        private void OnTechStageChanged(ChangeEventArgs e)
        {
            int TechStage = int.Parse(e.Value.ToString());
            leadVM.LeadModel.TechStage = TechStage;

            // 0 and -1 are always accepted, whatever the sale stage.
            if (TechStage == 0 || TechStage == -1)
            {
                IsFailedSaleStage = false;
            }
            else if (leadVM.LeadModel.SaleStage != 1)
            {
                // For example, with SaleStage 0 a pick of TechStage 1 is refused: the flag is
                // raised and TechStage goes back to -1.
                IsFailedSaleStage = true;
                leadVM.LeadModel.TechStage = -1;
            }
            else
            {
                IsFailedSaleStage = false;
                // TechStage 1 always sets CallStage to 0, overwriting any earlier call stage.
                if (TechStage == 1)
                {
                    leadVM.LeadModel.CallStage = 0;
                }
            }
            StateHasChanged();
        }

        /// <summary>
        /// Mirrors OnTechStageChanged one level down, gated on TechStage instead of SaleStage.
        /// </summary>
        private void OnCallStageChanged(ChangeEventArgs e)
        {
            int CallStage = int.Parse(e.Value.ToString());
            leadVM.LeadModel.CallStage = CallStage;
            if (CallStage == 0 || CallStage == -1)
            {
                IsFailedTechStage = false;
            }
            else if (leadVM.LeadModel.TechStage != 1)
            {
                // The refused value is replaced by -1, so the select shows the reset value and not
                // the rejected choice.
                IsFailedTechStage = true;
                leadVM.LeadModel.CallStage = -1;
            }
            else
            {
                IsFailedTechStage = false;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Exceptions are turned into an error toast, so OnInitializedAsync does not see them.
        /// </summary>
        private async Task<List<SelectList>> GetTechnologies()
        {
            List<SelectList> technologies = new List<SelectList>();
            try
            {
                var response = await userProfileService.GetTechnologiesAsync();

                technologies = response.Model;
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message ?? "", ToastType.Error);
            }
            return technologies;
        }

        private async Task GetLeadTrackerStageRecords()
        {

            var responseLeadStageList = await LeadService.GetLeadStageListAsync();
            // Each lookup falls back to an empty list, so the dropdowns can render even when the
            // service returns no model.
            leadVM.LeadStageList = responseLeadStageList.Model!= null ? responseLeadStageList.Model : new List<ListItemModel>();
            var responseLeadStatusList = await LeadService.GetLeadStatusListAsync();
            leadVM.LeadStatusList = responseLeadStatusList.Model != null ? responseLeadStatusList.Model : new List<ListItemModel>();
            var responseLeadStatusFilterList = await LeadService.GetLeadStatusFilterAsync();
            leadVM.LeadStatusFilterList = responseLeadStatusFilterList.Model != null ? responseLeadStatusFilterList.Model : new List<ListItemModel>();
            var responseOfferPeriodTagsList = await LeadService.GetOfferPeriodTagsAsync();
            leadVM.OfferPeriodTags = responseOfferPeriodTagsList.Model != null ? responseOfferPeriodTagsList.Model : new List<OfferPeriod>();
            // OrderBy on the string Value uses the default string comparison, so for example "10"
            // sorts before "9".
            OfferPeriodTag = leadVM.OfferPeriodTags.OrderBy(x => x.Value).FirstOrDefault()?.Value; // the option the select shows first
            var responseLeadStatusListForAddLeadList = await LeadService.GetLeadStatusListForAddLeadAsync();
            leadVM.LeadStatusListForAddLead = responseLeadStatusListForAddLeadList.Model != null ? responseLeadStatusListForAddLeadList.Model : new List<ListItemModel>();
        }

        /// <summary>
        /// Uses the department from the authentication state, not the DepartmentIds picked in the
        /// form. Any exception here propagates to the caller.
        /// </summary>
        public async Task GetSalesPerson()
        {
            var depId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
            // Also stores the user id in the userId field as a side effect.
            userId = await Helper.GetUserIdAsync(authenticationStateProvider);
            var responseSalesPersonListForAddLeadList = await LeadService.GetLeadSalePersonAsync(userId, depId);
            // Sorted by name for the dropdown. A null Model throws at this point.
            leadVM.LeadSalesPersonList = responseSalesPersonListForAddLeadList.Model.OrderBy(s => s.SalePersonName).ToList();
        }

        /// <summary>
        /// A null Model leaves the existing departments list untouched.
        /// </summary>
        public async Task GetAllDepartment()
        {
            var Response = await departmentService.GetDepartmentsAsync();
            if (Response.Model != null)
            {
                departments = Response.Model.ToList();
            }
        }

        /// <summary>
        /// Returns an already completed task: the new SelectList on success, or null when the input
        /// is rejected.
        /// </summary>
        public Task<SelectList> SkillAddedMethod(string searchText)
        {

            searchText = searchText?.Trim();
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<SelectList>(null);

            }

            // Check if the input is already present in either collection (case-insensitive)
            bool exists = userProfileVM.Technologies.Any(t => t.Name.Equals(searchText, StringComparison.OrdinalIgnoreCase));


            // The duplicate check, despite the comment above, looks only at
            // userProfileVM.Technologies, ignoring case. "C#" and "c#" count as the same skill.
            if (!exists)
            {
                // New skills get Id 0 and are added both to the selection and to the technology
                // list, so a second attempt with the same text is caught as a duplicate.
                var technology = new SelectList
                {
                    Id = 0,
                    Name = searchText
                };
                _selectedtechlist.Add(technology);
                userProfileVM.Technologies.Add(technology);
                // After the add the count is at least 1. For example, with one or two skills
                // IsErrorClass becomes true, and with three or more it becomes false.
                if (_selectedtechlist.Count > 0 && _selectedtechlist.Count > 2)
                {
                    IsErrorClass = false;
                }
                if (_selectedtechlist.Count > 0 && _selectedtechlist.Count < 3)
                {
                    IsErrorClass = true;
                }
                StateHasChanged();
                return Task.FromResult(technology);
            }
            else
            {
                ToastService.ShowToast("This Skill is Already Added", ToastType.Warning);
                return Task.FromResult<SelectList>(null);
            }

        }

        /// <summary>
        /// Declared async void, so the refresh calls run after the event handler has already
        /// returned.
        /// </summary>
        private async void ToggleSelectAll(ChangeEventArgs e)
        {
            if (e.Value is bool isChecked)
            {
                // The same AddOrEdit choice is used by AllSelected, OnCheckboxChange,
                // GetSelectedDepartments and RemoveDepartment, so they all act on one model at a
                // time.
                var leads = AddOrEdit ? leadVM.LeadModel : leadVM.UpdateLeadModel;

                if (isChecked)
                {
                    if (leads?.DepartmentIds != null)
                    {
                        // Replaces the list with every loaded department id. When DepartmentIds is
                        // null, checking the box does nothing.
                        leads.DepartmentIds = departments.Select(d => d.Id).ToList();
                        await GetSalesPerson();
                        await GetTeamLeadAndBDMListByDepartment();
                    }
                }
                else
                {
                    // Unchecking clears the ids but does not reload the sales person or team lead
                    // lists.
                    leads?.DepartmentIds?.Clear();
                }
            }
        }

        /// <summary>
        /// False when DepartmentIds is null.
        /// </summary>
        private bool AllSelected()
        {
            var leads = AddOrEdit ? leadVM.LeadModel : leadVM.UpdateLeadModel;

            if (leads?.DepartmentIds == null) return false;

            // With an empty departments list, All returns true as soon as DepartmentIds is
            // non-null.
            return departments.All(d => leads.DepartmentIds.Contains(d.Id));
        }

        /// <summary>
        /// Adds or removes a single id without creating duplicates. When DepartmentIds is null
        /// nothing happens, not even the reload.
        /// </summary>
        private async void OnCheckboxChange(ChangeEventArgs e, int departmentId)
        {
            if (e.Value is bool isChecked)
            {
                var leads = AddOrEdit ? leadVM.LeadModel : leadVM.UpdateLeadModel;

                if (leads?.DepartmentIds != null)
                {
                    if (isChecked && !leads.DepartmentIds.Contains(departmentId))
                    {
                        leads.DepartmentIds.Add(departmentId);
                    }
                    else if (!isChecked && leads.DepartmentIds.Contains(departmentId))
                    {
                        leads.DepartmentIds.Remove(departmentId);
                    }
                    // Both lists reload even when the checkbox state already matched the list.
                    await GetSalesPerson();
                    await GetTeamLeadAndBDMListByDepartment();
                    StateHasChanged();
                }
            }
        }

        /// <summary>
        /// Returns a deferred query, so it reflects DepartmentIds as it is when enumerated. The
        /// order follows the departments list.
        /// </summary>
        private IEnumerable<DepartmentModel> GetSelectedDepartments()
        {
            var leads = AddOrEdit ? leadVM.LeadModel : leadVM.UpdateLeadModel;
            if (leads?.DepartmentIds != null)
            {
                return departments.Where(d => leads.DepartmentIds.Contains(d.Id));
            }
            return Enumerable.Empty<DepartmentModel>();
        }


        /// <summary>
        /// The lists reload only when the id was actually present and removed.
        /// </summary>
        private async void RemoveDepartment(int departmentId)
        {
            var leads = AddOrEdit ? leadVM.LeadModel : leadVM.UpdateLeadModel;
            if (leads?.DepartmentIds != null && leads.DepartmentIds.Contains(departmentId))
            {
                leads.DepartmentIds.Remove(departmentId);
                await GetSalesPerson();
                await GetTeamLeadAndBDMListByDepartment();
            }
        }

        #region Upwork
        /// <summary>
        /// A null Model leaves HiringStatusList as it was. Errors become a toast.
        /// </summary>
        private async Task GetHiringStatus()
        {
            try
            {
                var response = await projectService.GetHiringStatus();
                if (response.Model != null)
                {
                    leadVM.HiringStatusList = response.Model;
                }
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Loads profiles for the department from the authentication state, not for DepartmentId.
        /// </summary>
        private async Task GetAllProfiles()
        {
            try
            {
                var depId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                var response = await UpworkProfileService.GetUpworkProfiles(Convert.ToInt32(depId));
                if (response.Model != null)
                {
                    // The as cast yields null when Model is not a List<UpWorkProfile>, which
                    // leaves ProfileList null.
                    leadVM.ProfileList = response.Model as List<UpWorkProfile>;
                }
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// A null Model keeps the previous DomainType list.
        /// </summary>
        private async Task GetDomainType()
        {
            try
            {
                var list = await projectService.GetApplicationDomain();
                if (list.Model != null)
                {
                    leadVM.DomainType = list.Model;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Suggests team leaders, business analysts and managers for the update form, leaving out
        /// anyone already in _selectedUpdateMember.
        /// </summary>
        private async Task<IEnumerable<ListItemModel>> GetSelectedMember(string searchText)
        {
            try
            {
                var TeamLeadAndBAList = leadVM.TeamLeadersLists.Concat(leadVM.BusinessAnalystesLists).Concat(leadVM.ManagerList);
                // Concat keeps duplicates, so a person in two lists can appear twice. The query is
                // deferred, so the exclusion uses the selection as it is when the suggestions are
                // enumerated. A null searchText makes IndexOf throw.
                var result = TeamLeadAndBAList.Where(x => _selectedUpdateMember == null || !_selectedUpdateMember.Any(sp => sp.Value == x.Value)).Where(x => x.Text is not null && x.Text.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(x => x.Text);

                IList<ListItemModel> selectedMember = _selectedUpdateMember ?? new List<ListItemModel>();
                // Marks the member field as invalid while nothing is selected. This runs on each
                // search, so the flag tracks the selection as it stands.
                if (selectedMember.Count() > 0)
                {
                    IsErrorClassMember = false;
                }
                else
                {
                    IsErrorClassMember = true;
                }

                return await Task.FromResult(result);
            }
            catch (Exception)
            {
                // Rethrows unchanged, so errors reach the caller instead of becoming a toast.
                throw;
            }

        }
        #endregion

        #endregion
    }   
}
