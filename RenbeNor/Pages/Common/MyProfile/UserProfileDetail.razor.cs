/*
 * Backs a Blazor page that shows one employee's profile, chosen by the UserId route value, and
 * lets authorized staff edit it, assign awards, change the manager and active status, and record
 * monthly trainee feedback. OnInitializedAsync loads everything in a fixed order. It resolves the
 * viewer's department and authorization result first, then the profile, because later loaders read
 * getuserProfile.DepartmentId and that authorization result. Event handlers call the profile,
 * trainee-feedback and status services, report each outcome through ToastService, and reload the
 * affected data afterwards. Panels are closed and printing is started through a JS interop wrapper
 * that exists only after the first render.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;
using Microsoft.JSInterop;
using Newtonsoft.Json.Linq;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IDesignation;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.ITrainee;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Applicant;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.RequestStatus;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.Trainee;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.ViewModels.EmployeeProfile;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Domain.ViewModels.ProjectTask;
using RenbeNor.Domain.ViewModels.Trainee;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.StateContainer;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using static System.Formats.Asn1.AsnWriter;
using System.Security.Claims;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Application.Helpers.StringHelper;
using RenbeNor.Application.Interfaces.IServices.IAccount;
using Microsoft.IdentityModel.Tokens;

namespace RenbeNor.Pages.Common.MyProfile
{
    [Authorize]
    [Authorize(Policy = "IsAllIncludeHR")]
    [Layout(typeof(_managerLayout))]
    [Route("/Profile/UserProfileDetails/{UserId}")]
    public partial class UserProfileDetail : ComponentBase
    {
        #region
        [Inject] protected IUserProfileService userProfileService { get; set; } = null!;
        [Inject] private IDesignationService designationService { get; set; } = null!;
        [Inject] private IDepartmentService departmentService { get; set; } = null!;
        /// <summary>
        /// Handles to the off-canvas panels in the markup; after a successful save, the matching
        /// one is passed to jsInterop.CloseOffCanvas so that panel closes.
        /// </summary>
        private ElementReference updateUserProfileRef;
        private ElementReference addTraineeFeedbackModelRef;
        private ElementReference updateTraineeFeedbackModel;
        private ElementReference DetailsTraineeFeedbackModel;
        /// <summary>
        /// Viewer's department, parsed from the authentication state in OnInitializedAsync; it
        /// stays 0 when the value is not a number, and it is sent with every profile lookup.
        /// </summary>
        private int departmentId { get; set; }
        [Inject] protected IJSRuntime jSRuntime { get; set; } = null!;
        [Inject] protected IEmployeeService employeeServices { get; set; } = null!;
        [Inject] private IEmployeeStatusService employeeStatusService { get; set; } = null!;
        [Inject] private ILocalStorageService _localStorage { get; set; } = null!;
        [Inject] protected IMapper _mapper { get; set; } = null!;
        [Inject] private IAuthorizationService AuthorizationService { get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; } = null!;
        [Inject] private ToastService ToastService { get; set; } = null!;
        [Inject] protected ITraineeFeedbackService traineeFeedbackService { get; set; } = null!;
        /// <summary>
        /// Built in OnAfterRenderAsync on the first render, so it is null before that; the handlers
        /// that close panels or print depend on being called after that render.
        /// </summary>
        private JSInterop jsInterop { get; set; } = null!;
        #endregion
        #region Parameters
        /// <summary>
        /// Route value naming the profile on display; it is copied into the award, feedback, status
        /// and manager requests as the target employee.
        /// </summary>
        [Parameter] public string UserId { get; set; } = null!;
        /// <summary>
        /// Badge picked through GetUserBadgeId and later sent by AddAssignAward.
        /// </summary>
        [Parameter] public int BadgeId { get; set; }
        public DateTime assessmentMonth { get; set; }
        /// <summary>
        /// Feedback chosen for deletion; DeleteFeedbackByFeedBackId refuses values of 0 or less.
        /// </summary>
        private int feedBackId { get; set; }
        /// <summary>
        /// Skills attached to the profile being edited; rebuilt from the comma-separated Skills
        /// string on load and joined back into it on save.
        /// </summary>
        private IList<SelectList> _selectedtech;
        /// <summary>
        /// Skills typed in by the user that are not in the technology list; ItemAddedMethod appends
        /// to it with Id 0.
        /// </summary>
        private IList<SelectList> _selectedtechlist;
        private ElementReference ChangePasswordClose;
        #endregion
        #region OnInitializedAsync
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The typed-skill list is kept if it already exists, while the selected skills
                // always start empty on initialization.
                if (_selectedtechlist == null)
                    _selectedtechlist = new List<SelectList>();
                _selectedtech = new List<SelectList>();
                // A department value that does not parse as an int leaves departmentId unchanged,
                // which is 0 on first load.
                string depidString = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                if (int.TryParse(depidString, out int depid))
                {
                    departmentId = depid;
                }

                // Authorization 
                var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
                var user = authState.User;
                // Must be evaluated before the loaders below, because GetEmployeeStatusInTable and
                // GetManagerList fetch data only when this result succeeded.
                _projectManagerAuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminHRPMHOD");
                // Has to come before GetDesignations and GetMonthlyTraineeFeedback, which take
                // their department id from getuserProfile.
                await GetEmployeeProfileById();
                await GetEmployeeStatusInTable();
                // Fills Model.Technologies, which GetSelectedTech, ItemAddedMethod and
                // GetTechnologyById search later.
                Model.Technologies = await GetTechnologies();
                Model.Designations = await GetDesignations();
                await GetManagerList();
                await GetEmployeeStatusByManager();
                await GetMonthlyTraineeFeedback();
                await GetTraineeDetailsById();
                await GetSalaryList();
                await GetPerformanceList();
                await ChangeEventAsync();
                // Get All Departments
                var response = await departmentService.GetDepartmentsAsync();
                // A null department list leaves Model.Departments as it was.
                if (response.Model is not null) Model.Departments = response.Model;

            }
            catch (Exception ex)
            {
                // Most loaders catch their own errors, but an exception that escapes one skips
                // every later step in this sequence and is only shown as an error toast.
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #endregion
        #region OnAfterAsync
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Runs once: the interop wrapper is created and the add-feedback form defaults its
            // assessment month to the current local time.
            if (firstRender)
            {
                jsInterop = new JSInterop(jSRuntime);
                traineeFeedbackVM.addMonthlyFeedback.AssessmentMonth = DateTime.Now;
            }
        }
        #endregion
        #region Error Image Properties  
        bool ImageError;
        private char FieldToToggle { get; set; }  // P Present, A absent, N - Null 
        /// <summary>
        /// Image load error handler; it sets the flag, and nothing here clears it again.
        /// </summary>
        public void Onerror()
        {
            ImageError = true;
        }
        #endregion
        #region Print Funnctionality
        public int TotalExperienceYear { get; set; }
        public int TotalExperienceMonth { get; set; }
        bool ShowPerformaceFeedbackForm;
        AuthorizationResult _projectManagerAuthorizationResult;
        AuthorizationResult _AuthorizationResult;
        public void PrintButtonClicked()
        {
            // Hands the "print_form" identifier to the interop print helper without awaiting the
            // call.
            jsInterop.PrintDocumentAsync("print_form");
        }
        #endregion

        #region GetEmployeeStatusInTable
        private async Task GetEmployeeStatusInTable()
        {
            try
            {
                // Viewers outside the IsAdminHRPMHOD policy get no status table, and
                // employeeStatusintable keeps its previous value.
                if (_projectManagerAuthorizationResult.Succeeded)
                {
                    var response = await employeeServices.GetAllEmployeeStatus();
                    if (response.Model is not null)
                    {
                        employeeStatusintable = response.Model;
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #endregion
        #region Get Technology
        /// <summary>
        /// When the call throws, an error toast is shown and the empty list is returned; otherwise
        /// the service's Model is returned directly.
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
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
            return technologies;
        }
        #endregion
        #region GetUserBadgeId
        private async Task GetUserBadgeId(int id)
        {
            // Only records the chosen badge; the award is sent later by AddAssignAward.
            BadgeId = id;
        }
        #endregion
        #region AssignAward
        private async Task AddAssignAward()
        {
            try
            {
                // The form is stamped with the current UserId and BadgeId before sending. A
                // non-null Model counts as success: the profile is reloaded so the award shows,
                // and the form is replaced with a blank one. Otherwise the service message appears
                // as an error and the form is kept for correction.
                assignAwardViewModel.UserId = UserId;
                assignAwardViewModel.BadgeId = BadgeId;
                var response = await userProfileService.AddAssignAwardAsync(assignAwardViewModel);
                if (response.Model is not null)
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    await GetEmployeeProfileById();
                    assignAwardViewModel = new AssignAwardViewModel();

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
        #endregion

        #region GetDesignations
        private async Task<List<DesignationModel>> GetDesignations()
        {
            // The department comes from the loaded profile, so GetEmployeeProfileById must have
            // run first; a null Model or an exception yields an empty list.
            int DepId = Convert.ToInt32(getuserProfile.DepartmentId);
            List<DesignationModel> designations = new List<DesignationModel>();
            try
            {
                var response = await designationService.GetAllDesignationAsync(DepId);
                if (response.Model is not null)
                {
                    designations = response.Model;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
            return designations;
        }
        #endregion
        #region GetSelectedTech
        private async Task<IEnumerable<SelectList>> GetSelectedTech(string searchText)
        {
            try
            {
                // Serves the skill autocomplete. Entries already in _selectedtech are dropped by
                // name, and then only names containing searchText (case-insensitive) remain. For
                // example, with technologies "C#", "CSS" and "Java", "C#" already selected, and
                // search "c", only "CSS" is returned.
                List<SelectList> teamLeadAndBAList = Model.Technologies;
                // Exclude already selected items and apply search filter

                var filteredList = teamLeadAndBAList
                    .Where(x => _selectedtechlist == null || !_selectedtech.Any(sp => sp.Name == x.Name))
                    .Where(x => x.Name != null && x.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);

                // Use HashSet to ensure uniqueness based on Name

                var uniqueList = new HashSet<string>();

                var distinctResult = new List<SelectList>();

                // The HashSet keeps the first item for each Name, so a name listed twice in the
                // technologies appears once in the suggestions.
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
        #endregion
        #region ItemAddedMethod
        public Task<SelectList> ItemAddedMethod(string searchText)
        {
            // Validate input
            searchText = searchText?.Trim();
            // Handles a typed skill. The input is trimmed, and null or whitespace gets a warning
            // and a null result. The duplicate check ignores case, so "c#" is refused when "C#"
            // exists. A genuinely new skill is created with Id 0, added to _selectedtechlist and
            // returned.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.Warning);
                return Task.FromResult<SelectList>(null);
            }

            // Check if the item already exists
            var exists = Model.Technologies.Any(t => t.Name.Equals(searchText, StringComparison.OrdinalIgnoreCase));
            if (!exists)
            {
                var newItem = new SelectList
                {
                    Id = 0,
                    Name = searchText
                };
                _selectedtechlist.Add(newItem);
                // Re-renders so the new entry shows at once.
                StateHasChanged();

                // Return the newly created item wrapped in a Task
                return Task.FromResult(newItem);
            }
            else
            {
                ToastService.ShowToast("This Skill is Already Added", ToastType.Warning);
                return Task.FromResult<SelectList>(null);
            }
        }
        #endregion
        private async Task GetEmployeeProfileById()
        {
            try
            {
                // Loads the viewed profile into getuserProfile, which most display members read.
                // An empty UserId skips the call. A null Model becomes an empty
                // EmployeeProfileDto, so later reads of its members never meet a null object.
                if (!string.IsNullOrEmpty(UserId))
                {
                    var response = await userProfileService.GetEmployeeProfileById(UserId, departmentId);

                    getuserProfile = response.Model ?? new EmployeeProfileDto();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private void CalculateTotalExperience(EmployeeProfileDto profile)
        {
            if (profile == null) return;



            // Calculate years and months
            int totalMonths = profile.experienceOnJoining.GetValueOrDefault();
            TotalExperienceYear = totalMonths / 12;
            TotalExperienceMonth = totalMonths % 12;

        }
        private async Task GetUserProfileById()
        {
            // Loads the same profile into userProfile for the edit form, separately from
            // getuserProfile. Skills are cleared first, so a failed or empty load leaves none
            // selected. A stored value of "C#, SQL ,Azure" becomes three entries: "C#", "SQL" and
            // "Azure".
            _selectedtech.Clear();
            try
            {
                if (!string.IsNullOrEmpty(UserId))
                {
                    var response = await userProfileService.GetEmployeeProfileById(UserId, departmentId);


                    if (response.Model is not null)
                    {
                        userProfile = response.Model;
                        CalculateTotalExperience(userProfile);

                        // Convert skills string to SelectList and add to _selectedtech
                        if (userProfile.Skills != null && userProfile.Skills.Any())
                        {
                            // Split skills by comma and trim whitespace
                            var skills = userProfile.Skills.Split(',')
                                                           .Select(skill => skill.Trim())
                                                           .ToList();

                            // Create SelectList entries for each skill
                            _selectedtech = skills.Select(skill => new SelectList
                            {
                                Name = skill
                            }).ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private async Task DeleteFeedbackByFeedBackId()
        {
            if (feedBackId > 0)
            {
                var response = await traineeFeedbackService.DeleteFeedbackFormAsync(feedBackId);
                // Model is a success flag. On success the list is reloaded; on false nothing is
                // shown.
                if (response.Model)
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    await GetMonthlyTraineeFeedback();
                }
            }
            else ToastService.ShowToast($"Invalid feedBackId {feedBackId}.", ToastType.Error);

            StateHasChanged();
        }
        public async Task GetSalaryList()
        {
            var response = await traineeFeedbackService.GetSalaryListAsync();
            // A null Model becomes an empty list, so the markup can always iterate over it.
            traineeFeedbackVM.salaryList = response.Model ?? new List<ListItemModel>();
            StateHasChanged();
        }
        public async Task GetPerformanceList()
        {
            var response = await traineeFeedbackService.GetPerformanceListAsync();
            // A null Model becomes an empty list, so the performance checkboxes can always be
            // iterated.
            traineeFeedbackVM.performanceList = response.Model ?? new List<ListItemModel>();
            StateHasChanged();
        }
        private async Task GetTraineeDetailsById()
        {
            try
            {
                // Fetches the profile again, plus the technology list, into traineeFeedbackVM for
                // the feedback forms; null results become empty objects.
                var response = await userProfileService.GetEmployeeProfileById(UserId, departmentId);
                traineeFeedbackVM.traineeProfileDetails = response.Model ?? new EmployeeProfileDto();
                var technologies = await userProfileService.GetTechnologiesAsync();
                traineeFeedbackVM.Technologies = technologies.Model ?? new List<SelectList>();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private async Task GetMonthlyTraineeFeedback()
        {
            try
            {
                var statusRequest = new RequestStatusForDays()
                {
                    FromDate = "",
                    ToDate = "",
                    UserProfileID = UserId
                };
                // The department comes from getuserProfile. A null Model keeps the previously
                // loaded feedback list instead of clearing it.
                int DepId = Convert.ToInt32(getuserProfile.DepartmentId);
                var response = await traineeFeedbackService.GetMonthlyTraineeFeedbackAsync(UserId, DepId);
                if (response.Model != null)
                {
                    traineeFeedbackVM.monthlyTraineeFeedbacks = response.Model ?? new List<TraineeFeedback>();
                }

                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        public async Task AddTraineeFeedbackByTL()
        {
            // Links the new feedback to the viewed employee. A positive Model means success: the
            // panel closes, the list reloads and the form resets. Otherwise an error toast appears
            // and the form keeps its input.
            traineeFeedbackVM.addMonthlyFeedback.ApplicationUserId = UserId;
            var response = await traineeFeedbackService.AddMonthlyFeedbackAsync(traineeFeedbackVM.addMonthlyFeedback);
            if (response.Model > 0)
            {
                await jsInterop.CloseOffCanvas(addTraineeFeedbackModelRef);
                ToastService.ShowToast(response.Message, ToastType.Success);
                await GetMonthlyTraineeFeedback();
                traineeFeedbackVM.addMonthlyFeedback = new TraineeFeedback();
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.Error);
            }
            StateHasChanged();
        }
        public async Task UpdateMonthlyFeedbackByTL()
        {
            // Works like the add handler, except that the update form is not reset after success.
            traineeFeedbackVM.updateMonthlyFeedback.ApplicationUserId = UserId;
            var response = await traineeFeedbackService.UpdateTraineeMonthlyFeedbackAsync(traineeFeedbackVM.updateMonthlyFeedback);
            if (response.Model > 0)
            {
                await jsInterop.CloseOffCanvas(updateTraineeFeedbackModel);
                ToastService.ShowToast(response.Message, ToastType.Success);
                await GetMonthlyTraineeFeedback();
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.Error);
            }
            StateHasChanged();
        }
        private async Task OnFeedBackTypeChange(ChangeEventArgs e)
        {
            try
            {
                // A value of 1 hides the performance form and 2 shows it; other numbers change
                // nothing. A non-numeric value makes Convert.ToInt32 throw, which ends in a toast.
                int feedback = Convert.ToInt32(e.Value);
                if (feedback == 1)
                {
                    ShowPerformaceFeedbackForm = false;
                }
                else if (feedback == 2)
                {
                    ShowPerformaceFeedbackForm = true;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private async Task OnCheckboxChanged(ChangeEventArgs e, ListItemModel changedModel, bool addOrUpdate = true)
        {
            try
            {
                // Makes the performance checkboxes act as one choice. The changed box takes its
                // new checked state, and its Value is written to Performance on the add form when
                // addOrUpdate is true, or on the update form otherwise. Every other box is
                // unchecked. For example, ticking the box valued "3" sets Performance to 3.
                changedModel.Selected = (bool)e.Value;
                if (addOrUpdate) traineeFeedbackVM.addMonthlyFeedback.Performance = Convert.ToInt32(changedModel.Value);
                else if (!addOrUpdate) traineeFeedbackVM.updateMonthlyFeedback.Performance = Convert.ToInt32(changedModel.Value);
                foreach (var model in traineeFeedbackVM.performanceList)
                {
                    if (model != changedModel)
                    {
                        model.Selected = false;
                    }
                }
                // Re-renders through the component's dispatcher after the list state changes.
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        private async Task GetMonthlyTraineeFeedbackById(int feedbackId)
        {
            try
            {
                // Loads one feedback into the update form, copies its month into assessmentMonth,
                // and ticks only the performance item whose Value equals its Performance. A null
                // Model gives an empty form, and the checkboxes keep their state.
                var response = await traineeFeedbackService.GetMonthlyTraineeFeedbackByIdAsync(feedbackId, UserId);
                traineeFeedbackVM.updateMonthlyFeedback = response.Model ?? new TraineeFeedback();
                assessmentMonth = traineeFeedbackVM.updateMonthlyFeedback.AssessmentMonth;
                foreach (var model in traineeFeedbackVM.performanceList)
                {
                    if (response.Model != null) model.Selected = response.Model.Performance == Convert.ToInt32(model!.Value);
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #region Manager List
        private async Task GetManagerList()
        {
            try
            {
                // Runs only for authorized viewers; the department comes from
                // adminService.SelectedDepartMent, not from the viewer's own department.
                if (_projectManagerAuthorizationResult.Succeeded)
                {
                    string deptID = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                    int DepartmentID = Convert.ToInt32(adminService.SelectedDepartMent);
                    var response = await userProfileService.GetManagerList(DepartmentID);
                    if (response.Model is not null)
                    {
                        Model.MangerList = response.Model;
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #endregion
        #region UpdateUserProfile
        private async Task UpdateUserProfile()
        {
            try
            {
                // Skills are joined with ", ", which GetUserProfileById splits back on comma and
                // trims. Experience is recombined, so 2 years and 5 months gives 29. The profile
                // is mapped to UpdateEmployeeByManager through AutoMapper. Both outcomes reload
                // getuserProfile, but only success closes the panel.
                userProfile.Skills = string.Join(", ", _selectedtech.Select(i => i.Name));
                userProfile.experienceOnJoining = TotalExperienceYear * 12 + TotalExperienceMonth;
                var userProfileRequest = _mapper.Map<UpdateEmployeeByManager>(userProfile);
                var response = await userProfileService.UpdateUserByManagerProfileAsync(userProfileRequest);
                if (response.Model is not null)
                {
                    await jsInterop.CloseOffCanvas(updateUserProfileRef);
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    await GetEmployeeProfileById();
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Warning);
                    await GetEmployeeProfileById();
                }
                StateHasChanged();

            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        #endregion
        #region GetTechnologyById
        private string GetTechnologyById(string technology)
        {
            // Looks up a technology name from its numeric id as text, so "3" gives the name of the
            // technology with Id 3; empty, non-numeric or unknown ids give "".
            string technologyName = string.Empty;
            if (!string.IsNullOrEmpty(technology))
            {
                if (int.TryParse(technology, out int techId))
                {
                    var selectedTechnology = Model.Technologies.FirstOrDefault(i => i.Id == techId);
                    if (selectedTechnology != null)
                    {
                        technologyName = selectedTechnology.Name;
                    }
                }
            }
            return technologyName;
        }
        #endregion
        #region Manager Status toggle
        private bool StatusValue
        {
            // Reads CanEditStatus from the loaded profile; GetStatusText renders it as "Yes" or
            // "No".
            get => getuserProfile.CanEditStatus;
        }
        private string GetStatusText()
        {
            return StatusValue ? "Yes" : "No";
        }

        #endregion
        #region Active status toggle
        private int IsActive
        {
            get => getuserProfile.IsActive;
        }
        private string GetActiveStatus(int employestatus)
        {
            // Uses getuserProfile.IsActive: 1 gives "Active", and any other value gives
            // "InActive".
            return IsActive == 1 ? "Active" : "InActive";
        }
        #endregion
        #region Format Effort HH:MM
        /// <summary>
        /// Formats a decimal-hours value as "HH:MM" by splitting its two-decimal text. The fraction
        /// is used as written, not converted from hundredths of an hour, so 7.5 becomes "07:50",
        /// not "07:30". Hours of 10 or more are left unpadded, so 12.25 gives "12:25". The number
        /// is formatted with the invariant culture, so the split on '.' holds in any culture.
        /// </summary>
        private string FormatTime(double time)
        {
            string[] parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');
            string hours = parts[0];
            int hoursInt = int.Parse(hours);
            string formattedHours = hoursInt < 10 ? $"0{hoursInt}" : hoursInt.ToString();
            string minutes = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";
            return formattedHours + ":" + minutes;
        }
        #endregion
        #region GetEmployeeStatusByOnManager GetEmployeeStatusById

        #region GetEmployeeStatusByManager
        private async Task GetEmployeeStatusByManager()
        {
            try
            {
                // The month and year come from selectedDate, and the department from adminService.
                // A null Model sets an empty list, and exceptions are shown as warnings rather
                // than errors.
                var paginationModel = new PaginationModel()
                {
                    Month = selectedDate.Month,
                    Year = selectedDate.Year,
                    EmployeeId = UserId,
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent)
                };
                var response = await userProfileService.GetEmployeeStatusByManager(paginationModel);
                if (response.Model != null)
                {
                    Model.getEmployeeStatus = response.Model;
                }
                else
                {
                    Model.getEmployeeStatus = new List<GetEmployeeStatus>();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Warning);
            }
        }
        #endregion
        #region Change Event
        private async Task HandleFromChange(DateTime newDate)
        {
            // DateTime.MinValue is treated as no date chosen: a warning appears and the current
            // data stays. Any other date reloads the statuses for that month.
            if (newDate != DateTime.MinValue)
            {
                // Handle the date change logic
                selectedDate = newDate;
                await GetEmployeeStatusByManager();
                StateHasChanged();
            }
            else
            {
                ToastService.ShowToast("Please select date", ToastType.Warning);
            }
        }
        #endregion
        #endregion
        public async Task RestPassword()
        {
            // Replaces the reset-password form model with a blank one.
            resetPassword = new EmployeeResetPassword();
        }
        private async Task UpdateManager(string e)
        {
            // A null or empty id does nothing. getuserProfile.TeamAdminId is updated before the
            // call, so the page shows the new manager whatever the service replies; a non-null
            // Model counts as success.
            if (!CollectionUtilities.IsNullOrEmpty(e))
            {
                string teamAdminId = e;
                getuserProfile.TeamAdminId = teamAdminId;
                var employeeStatusUpdateManager = new ActiveStatus
                {
                    employeeId = UserId,
                    teamAdminId = teamAdminId,
                };
                var response = await userProfileService.UpdateEmployeeManager(employeeStatusUpdateManager);
                if (response.Model is not null)
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Error);
                }
            }
        }
        private async Task UpdateEmployeeStatus(ChangeEventArgs e)
        {
            // A null value is ignored, and a value that does not parse as an int gets an error
            // toast. Otherwise a non-null Model counts as success, and anything else is shown as a
            // warning.
            if (e.Value is not null)
            {
                if (int.TryParse(e.Value.ToString(), out int active))
                {
                    var employeeStatusUpdate = new ActiveStatus
                    {
                        employeeId = UserId,
                        isActive = active,
                    };
                    var response = await userProfileService.UpdateEmployeeStatus(employeeStatusUpdate);
                    if (response.Model is not null)
                    {
                        ToastService.ShowToast(response.Message, ToastType.Success);
                    }
                    else
                    {
                        ToastService.ShowToast(response.Message, ToastType.Warning);
                    }
                }
                else
                {
                    ToastService.ShowToast("Invalid value for active status.", ToastType.Error);
                }
            }
        }
    }
}
