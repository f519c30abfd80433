/*
 * Backs the signed-in user's profile page. On initialization it loads the profile summary, the
 * technology list, designations and departments. Users who fail the "IsHR" policy also get the
 * project list and their own worked projects and tools, and a "Trainee" designation adds the
 * monthly trainee feedback. Each edit panel sends its part of userProfileVM to
 * IUserProfileService; on success it closes the off-canvas panel through jsInterop, shows the
 * service message as a toast and reloads the affected list. Skills are stored as one
 * comma-separated string, split into lists for display and editing and joined back on save.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IDesignation;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.ITrainee;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Skills;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.ViewModels.Profile;
using RenbeNor.Domain.ViewModels.Trainee;
using RenbeNor.Infrastructure.Services;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.MyProfile
{
    [Authorize(Policy = "IsAllIncludeHR")]
    [Layout(typeof(_managerLayout))]
    [Route("/Profile/MyProfile")]
    public partial class UserProfile : ComponentBase
    {
        /// <summary>
        /// Element references for the off-canvas panels; jsInterop.CloseOffCanvas receives the
        /// matching one after a successful add or update so that panel closes.
        /// </summary>
        private ElementReference addProjectCanvasRef;
        private ElementReference updateProjectCanvasRef;
        private ElementReference addToolCanvasRef;
        private ElementReference addUpdateToolCanvasRef;
        private ElementReference updateUserProfileCanvasRef;
        private ElementReference DetailsTraineeFeedbackModel;
        /// <summary>
        /// Skills chosen in the edit form. GetUserProfileById fills it from the saved Skills
        /// string, GetSelectedTech excludes its names from suggestions, and UpdateUserProfile joins
        /// it back into Skills.
        /// </summary>
        private IList<SelectList> _selectedtech;
        /// <summary>
        /// Skill entries typed by the user that matched no known technology; ItemAddedMethod
        /// appends to it.
        /// </summary>
        private IList<SelectList> _selectedtechlist;


        [Inject] protected IUserProfileService userProfileService { get; set; }

        [Inject] protected IProjectService projectService { get; set; }
        [Inject] protected IEmployeeStatusService employeeStatusService { get; set; }
        [Inject] protected IJSRuntime jSRuntime { get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }

        [Inject] private IDesignationService designationService { get; set; }

        [Inject] private IDepartmentService departmentService { get; set; }

        [Inject] private ToastService ToastService { get; set; }

        [Inject] private SyncUserProfileService syncUserProfileService { get; set; }
        [Inject] private IAuthorizationService AuthorizationService { get; set; }

        /// <summary>
        /// Outcome of the "IsHR" check made in OnInitializedAsync. UpdateUserProfile reads it again
        /// to decide whether worked projects need reloading, so initialization must have set it
        /// first.
        /// </summary>
        AuthorizationResult _AuthorizationResult;

        [Inject] protected ITraineeFeedbackService traineeFeedbackService { get; set; }

        private string IsProjectOrTool { get; set; }
        private ElementReference ChangePasswordClose;


        private string errorMessage { get; set; }
        private JSInterop jsInterop { get; set; }

        private int projectOrToolId { get; set; }

        /// <summary>
        /// Editable joining date; GetUserProfileById loads it and UpdateUserProfile writes it back
        /// as an "MM/dd/yyyy" string.
        /// </summary>
        private DateTime joiningDate { get; set; }

        /// <summary>
        /// Remembers which password field was toggled last; it starts as '\0', so the first click
        /// on any field takes the "new field" branch.
        /// </summary>
        private char FieldToToggle { get; set; }
        /// <summary>
        /// Experience on joining, split into years and months for editing; CalculateTotalExperience
        /// fills both from a month count and UpdateUserProfile recombines them.
        /// </summary>
        public int? TotalExperienceYear { get; set; }
        public int? TotalExperienceMonth { get; set; }

        protected async override Task OnInitializedAsync()
        {
            try
            {
                // An existing typed-skill list is kept, while the chosen-skill list is always
                // reset.
                _selectedtechlist ??= new List<SelectList>();
                _selectedtech = new List<SelectList>();


                // The profile summary must load before GetDesignations, which reads the department
                // id from UserDetailsResponse.UserProfile.
                await GetUserProfileData();
                userProfileVM.Technologies = await GetTechnologies();
                var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
                var user = authState.User;

                 // Users who fail "IsHR" also get the project list, their worked projects and
                 // their tools; users who pass skip all three calls.
                 _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsHR");

                if (!_AuthorizationResult.Succeeded)
                {
                    userProfileVM.Projects = await GetProjects();
                   await GetProjectDeatils();
                   await GetToolsDeatils();

                }

                userProfileVM.Designations = await GetDesignations();
                var response = await departmentService.GetDepartmentsAsync();
                // A null department list becomes an empty list so the page binds without null
                // checks.
                if (response.Model == null)
                {
                    userProfileVM.Departments = new List<DepartmentModel>();
                }
                else
                {
                    userProfileVM.Departments = response.Model;
                }

                if (Helper.userProfileDetails.Designation == "Trainee")
                {
                    await GetMonthlyTraineeFeedback();
                }

            }
            catch (Exception ex)
            {
                // A failure at any step skips the remaining loads; whatever loaded before it stays
                // on the page.
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        protected async override Task OnAfterRenderAsync(bool firstRender)
        {
            // This runs only on the first render, because JS calls need a rendered page. Until
            // then jsInterop is null, which the panel-closing methods rely on.
            if (firstRender)
            {
                jsInterop = new JSInterop(jSRuntime);
                // Defaults the monthly feedback form's assessment month to the current time.
                traineeFeedbackVM.addMonthlyFeedback.AssessmentMonth = DateTime.Now;
                // Hands the browser a .NET reference to this component so script can call the
                // [JSInvokable] methods ProcessFile and RemoveImage.
                await jSRuntime.InvokeVoidAsync("dotNetReference", DotNetObjectReference.Create(this));

            }
        }
        /// <summary>
        /// Resets the add-tool form by swapping in a new UserTool.
        /// </summary>
        private void ClearToolModalDetail()
        {
            userProfileVM.UserTool = new UserTool();
        }
        /// <summary>
        /// Loads the summary shown on the page. The user id is read from the authentication state
        /// only to confirm someone is signed in and to store it in loggedinUserId, which the photo
        /// upload later uses. IsLoading is lowered and the page re-rendered in finally on every
        /// path.
        /// </summary>
        private async Task GetUserProfileData()
        {
            try
            {
                IsLoading = true;
                string userId = await Helper.GetUserIdAsync(authenticationStateProvider);
                if (!string.IsNullOrEmpty(userId))
                {
                    loggedinUserId = userId;// Get logged-in user ID from claims

                    var response = await userProfileService.GetUserProfileAsync();
                    if (response.Model != null)
                    {
                        if (response.Model.UserProfile != null)
                        {
                            UserDetailsResponse.UserProfile = response.Model.UserProfile;
                            if (UserDetailsResponse.UserProfile.Skills != null)
                            {
                                // Splits the comma-separated skills, drops empty entries and trims
                                // the rest. For example, "C#, SQL,,Azure " becomes ["C#", "SQL",
                                // "Azure"].
                                userProfileVM.Skills = UserDetailsResponse.UserProfile.Skills
                                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                                    .Select(s => s.Trim())
                                    .ToList();
                            }
                            else
                            {
                                userProfileVM.Skills = new List<string>();
                            }
                        }
                        // Badges are replaced only when the response holds at least one, so a null
                        // or empty list leaves the earlier badges displayed.
                        if (response.Model.UserBadges != null && response.Model.UserBadges.Count > 0)
                        {
                            UserDetailsResponse.UserBadges = response.Model.UserBadges;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                IsLoading = false;
                ToastService.ShowToast(ex.Message ?? "", ToastType.error);
            }
            finally
            {
                IsLoading = false;
                StateHasChanged();
            }
        }
        /// <summary>
        /// Search provider for the skill picker. It starts from the technology list, drops names
        /// already in _selectedtech and those with a null name, keeps names containing searchText
        /// ignoring case, and keeps the first item for each name. For example, the list ["Java",
        /// "JavaScript", "Java"] with "JavaScript" already chosen and search "jav" yields ["Java"].
        /// </summary>
        private async Task<IEnumerable<SelectList>> GetSelectedTech(string searchText)
        {
            try
            {
                var teamLeadAndBAList = userProfileVM.Technologies;
                // Filter the list based on the search text
                var filteredList = teamLeadAndBAList
                    .Where(x => _selectedtechlist == null || !_selectedtech.Any(sp => sp.Name == x.Name))
                     .Where(x => x.Name != null && x.Name.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0);
                // The HashSet uses the default case-sensitive comparer, so "Java" and "java" both
                // pass the dedupe even though the search ignores case.
                HashSet<string> uniqueList = new HashSet<string>();
                List<SelectList> distinctResult = new List<SelectList>();

                // Loop through filtered list to remove duplicates based on name
                foreach (var item in filteredList)
                {
                    if (uniqueList.Add(item.Name))  // Add name to HashSet; if it's a new name, add item to result list
                    {
                        distinctResult.Add(item);
                    }
                }
                // The result is computed synchronously, and Task.FromResult only wraps it to fit
                // the async signature.
                return await Task.FromResult(distinctResult.ToList());
            }
            catch (Exception ex)
            {
                throw;

            }
        }
        /// <summary>
        /// Runs when the user types a skill that is not in the list. The text is trimmed, and blank
        /// input warns and returns null. A name that equals a known technology ignoring case also
        /// warns and returns null. For example, "  docker " becomes "docker" and is rejected if
        /// "Docker" exists.
        /// </summary>
        public Task<SelectList> ItemAddedMethod(string searchText)
        {
            searchText = searchText?.Trim();

            if (string.IsNullOrWhiteSpace(searchText))
            {
                ToastService.ShowToast("Input cannot be empty or whitespace", ToastType.warning);
                return Task.FromResult<SelectList>(null);
            }

            // Check if the skill already exists using LINQ's `Any` instead of `Contains`
            bool skillExists = userProfileVM.Technologies
                .Any(t => t.Name.Equals(searchText, StringComparison.OrdinalIgnoreCase));

            if (!skillExists)
            {
                // A new entry gets Id 0 and the trimmed text as its name, and is returned to the
                // picker after the re-render request.
                var skill = new SelectList { Id = 0, Name = searchText };
                _selectedtechlist.Add(skill);
                StateHasChanged(); // Ensure the UI updates
                return Task.FromResult(skill);
            }
            else
            {
                ToastService.ShowToast("This Skill is Already Added", ToastType.warning);
                return Task.FromResult<SelectList>(null);
            }
        }
        /// <summary>
        /// Reloads the user's worked projects; a null Model leaves the current list as it is.
        /// Exceptions pass up to the caller, and every shown caller catches them inside its own try
        /// block.
        /// </summary>
        private async Task GetProjectDeatils()
        {
            try
            {
                var response = await userProfileService.GetProjects();
                if (response.Model != null)
                {
                    userProfileVM.UserWorked = response.Model;
                }

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// A single ShowPassword flag serves several password fields. Clicking the same field again
        /// flips it, while clicking a different field switches to that field and shows it. For
        /// example, clicking 'a' twice shows then hides, and clicking 'b' next shows again.
        /// </summary>
        private void TogglePasswordVisibility(char field)
        {
            if (FieldToToggle == field)
            {
                // Toggle visibility for the same field
                ShowPassword = !ShowPassword;
            }
            else
            {
                // If a new field is clicked, update field and show password
                FieldToToggle = field;
                ShowPassword = true;
            }
        }
        /// <summary>
        /// Reloads the user's tools the same way GetProjectDeatils reloads projects, with the same
        /// null handling and exception flow.
        /// </summary>
        private async Task GetToolsDeatils()
        {
            try
            {
                var response = await userProfileService.GetTools();
                if (response.Model != null)
                {
                    userProfileVM.UserTools = response.Model;
                }

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        /// <summary>
        /// Clears the add-project form by swapping in a new UserWorkedProject; nothing is awaited,
        /// so it completes synchronously.
        /// </summary>
        private async Task AddProjectModal()
        {
            userProfileVM.UserWorkedProject = new UserWorkedProject();
        }
        /// <summary>
        /// Loads the full editable profile: the email goes to updatedEmail, then the joining date,
        /// the experience split and the chosen skills are prepared for the edit form.
        /// </summary>
        private async Task GetUserProfileById()
        {
            try
            {
                string userId = await Helper.GetUserIdAsync(authenticationStateProvider);

                if (!string.IsNullOrEmpty(userId))
                {
                    var response = await userProfileService.GetUserProfileById(userId);
                    if (response.Model != null)
                    {
                        updatedEmail = response.Model.Email;
                        // Convert.ToDateTime gives DateTime.MinValue for a null string, so a
                        // missing joining date falls back to now; an unparsable string throws and
                        // ends in the error toast.
                        joiningDate = Convert.ToDateTime(response.Model.joiningDate) == DateTime.MinValue ? DateTime.Now : Convert.ToDateTime(response.Model.joiningDate);
                        userProfileVM.UserProfile = response.Model;

                        CalculateTotalExperience(userProfileVM.UserProfile);
                        if (userProfileVM.UserProfile.Skills != null && userProfileVM.UserProfile.Skills.Any())
                        {
                            // Empty entries are kept here, unlike in GetUserProfileData, so
                            // "C#,,SQL" yields three entries, the middle one with an empty name.
                            var skills = userProfileVM.UserProfile.Skills.Split(',')
                         .Select(skill => skill.Trim()).ToList();
                            _selectedtech = skills
                             .Select(skill => new SelectList { Name = skill })
                            .ToList();
                        }
                    }
                    else
                    {
                        ToastService.ShowToast(response.Message, ToastType.error);
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message ?? "", ToastType.error);
            }
        }
        /// <summary>
        /// ExperienceOnJoining is a count of months, and null counts as 0. For example, 30 gives 2
        /// years and 6 months, and 11 gives 0 years and 11 months.
        /// </summary>
        private void CalculateTotalExperience(ProfileVM profile)
        {
            if (profile == null) return;

            int totalExperience = profile.ExperienceOnJoining ?? 0;
            TotalExperienceYear = totalExperience / 12;
            TotalExperienceMonth = totalExperience % 12;
        }
        /// <summary>
        /// Creates an HttpClient for this call only and disposes it when the download finishes.
        /// </summary>
        public async Task<byte[]> DownloadFileAsBrowserFileAsync(string fileUrl)
        {
            using var httpClient = new HttpClient();
            return await httpClient.GetByteArrayAsync(fileUrl);
        }
        /// <summary>
        /// Handles a picked photo in this order: size limit, content type, read into memory,
        /// browser face check, preview, upload. Every path, including early returns, ends in
        /// finally, which reloads the profile summary.
        /// </summary>
        private async Task HandleFileSelected(InputFileChangeEventArgs e)
        {
            try
            {

                // Define allowed content types and size limit
                var allowedContentTypes = new[] { "image/jpeg", "image/png", "image/jpg" };

                // Validate the selected file
                if (e.File.Size > 10 * 1024 * 1024)
                {
                    ToastService.ShowToast("File size exceeds the 10 MB limit.", ToastType.error);
                    return;
                }

                // Compares the content type reported by the browser against the three strings
                // exactly.
                if (!allowedContentTypes.Contains(e.File.ContentType))
                {
                    ToastService.ShowToast("Invalid file type. Only JPEG, PNG, and GIF are allowed.", ToastType.error);
                    return;
                }
                profilepicLoading = true;
                userProfileVM.UserProfile.ProfileImageBytes = e.File;

                #region For Preview Image
                using var memoryStream = new MemoryStream();
                var fileStream = e.File.OpenReadStream(maxAllowedSize: 10 * 1024 * 1024);  // Stream the file (Max size: 10MB)

                // Copies in 1 MB chunks; a 3.5 MB file takes four reads with data before ReadAsync
                // returns 0.
                var buffer = new byte[1024 * 1024]; // Buffer size: 1 MB

                int bytesRead;
                while ((bytesRead = await fileStream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                {
                    await memoryStream.WriteAsync(buffer, 0, bytesRead);

                }
                var bytes = memoryStream.ToArray();
                // Create a base64 string for display
                string base64Image = $"data:{e.File.ContentType};base64,{Convert.ToBase64String(bytes)}";
                // Face detection runs in the browser on the data URL. A false result returns
                // before the preview is set or anything is uploaded.
                bool isHumanFaceDetected = await jSRuntime.InvokeAsync<bool>("detectHumanFace", base64Image);
                if (!isHumanFaceDetected)
                {
                    ToastService.ShowToast("No human face detected. Please upload a valid image.", ToastType.error);
                    return;
                }
                profileImage = base64Image;


                #endregion
                // The upload targets loggedinUserId, so GetUserProfileData must already have run.
                var updateImage = new UpdateProfileImage
                {
                    Id = loggedinUserId!,
                    ProfileImage = e.File
                };
                var response = await userProfileService.UpdateProfileImageAsync(updateImage);
                if (response.Model != null)
                {

                    ToastService.ShowToast(response.Message, ToastType.success);
                    // Profile sync is triggered whether the upload returns a model, returns none,
                    // or throws.
                    syncUserProfileService.SyncProfile();
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.error);
                    syncUserProfileService.SyncProfile();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast("File upload failed. Please try again.", ToastType.error);
                syncUserProfileService.SyncProfile();
            }
            finally
            {
                // Because finally runs after the early returns too, rejected files also lead to a
                // reload and re-render.
                profilepicLoading = false;
                await GetUserProfileData();
                StateHasChanged();
            }
        }
        /// <summary>
        /// Saves the edit form. The joining date goes in as "MM/dd/yyyy", the old email stays when
        /// updatedEmail is empty, Skills is rebuilt from _selectedtech, and experience is
        /// recombined into months.
        /// </summary>
        private async Task UpdateUserProfile()
        {
            try
            {
                userProfileVM.UserProfile.joiningDate = joiningDate.ToString("MM/dd/yyyy");

                userProfileVM.UserProfile.Email = !string.IsNullOrEmpty(updatedEmail) ? updatedEmail : userProfileVM.UserProfile.Email;

                if (_selectedtech != null)
                {
                    // For example, chosen ["C#", "SQL"] is saved as "C#, SQL"; GetUserProfileData
                    // trims the parts, so the display round-trips.
                    userProfileVM.UserProfile.Skills = string.Join(", ", _selectedtech.Select(i => i.Name));
                }

                // Turns years and months back into months: 2 years 6 months gives 30. If either
                // value is null, the lifted arithmetic gives null.
                userProfileVM.UserProfile.ExperienceOnJoining = (TotalExperienceYear * 12) + TotalExperienceMonth;

                var response = await userProfileService.UpdateUserProfileAsync(userProfileVM.UserProfile);
                // Success is judged by the returned model carrying an Id.
                if (response.Model.Id != null)
                {
                    isEditingEmail = false;
                    await jsInterop.CloseOffCanvas(updateUserProfileCanvasRef);
                    ToastService.ShowToast(response.Message, ToastType.success);
                    // Only users who failed "IsHR" had projects loaded at startup, so only they
                    // get a reload here.
                    if (!_AuthorizationResult.Succeeded)
                    {
                        await GetProjectDeatils();
                    }

                    await GetUserProfileData();
                    // After a successful save the edit model is replaced with an empty ProfileVM.
                    userProfileVM.UserProfile = new ProfileVM();

                    syncUserProfileService.SyncProfile();
                    StateHasChanged();
                }
                else
                {
                    isEditingEmail = false;
                    ToastService.ShowToast(response.Message, ToastType.error);
                }
            }
            catch (Exception ex)
            {
                isEditingEmail = false;
                ToastService.ShowToast(ex.Message ?? "", ToastType.error);

            }
        }
        /// <summary>
        /// Asks the browser function "triggerFileInput" to open the file picker. As an async void
        /// method, its callers cannot await it and do not receive its exceptions.
        /// </summary>
        private async void UpdateProfilePhoto()
        {
            try
            {

                await jSRuntime.InvokeVoidAsync("triggerFileInput");
                StateHasChanged();
            }
            catch (Exception)
            {

                throw;
            }
        }
        /// <summary>
        /// Called from script with the chosen file name; it only writes the name to the console and
        /// requests a re-render.
        /// </summary>
        [JSInvokable]
        public async Task ProcessFile(string fileName)
        {
            try
            {
                Console.WriteLine("Processing file: " + fileName);
                StateHasChanged();

            }
            catch (Exception)
            {

                throw;
            }


        }
        /// <summary>
        /// Turns on email editing and loads the full profile, so updatedEmail starts with the
        /// current address.
        /// </summary>
        private async void UpdateEmail()
        {
            try
            {
                isEditingEmail = true;
                await GetUserProfileById();
                StateHasChanged();
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Leaves email editing without saving; updatedEmail keeps whatever was typed.
        /// </summary>
        private void CancelEdit()
        {
            try
            {
                isEditingEmail = false;
                StateHasChanged();
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Sends only updatedEmail. On success it reloads the summary and leaves edit mode;
        /// otherwise it shows the message and keeps edit mode on for another try.
        /// </summary>
        private async void UpdateUserEmail()
        {
            var email = new UpdateEmail
            {
                Email = updatedEmail,
            };
            var response = await userProfileService.UpdateUserEmailAsync(email);
            if (response.Model != null)
            {
                await GetUserProfileData();
                isEditingEmail = false;
                ToastService.ShowToast(response.Message, ToastType.success);
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.error);
            }
            StateHasChanged();
        }
        /// <summary>
        /// Called from script to clear the photo on the edit model, dropping both the pending file
        /// and the stored image string.
        /// </summary>
        [JSInvokable]
        public void RemoveImage()
        {
            userProfileVM.UserProfile.ProfileImageBytes = null;
            userProfileVM.UserProfile.ProfileImage = string.Empty;
            StateHasChanged();
        }
        /// <summary>
        /// On an exception this returns the empty list created up front; otherwise it returns the
        /// service Model as is.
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
                ToastService.ShowToast(ex.Message ?? "", ToastType.error);

            }
            return technologies;
        }
        /// <summary>
        /// The department id comes from the loaded summary, and Convert.ToInt32 turns null into 0.
        /// The conversion sits outside the try, so its failures reach OnInitializedAsync.
        /// </summary>
        private async Task<List<DesignationModel>> GetDesignations()
        {
            int DepId = Convert.ToInt32(UserDetailsResponse.UserProfile.DepartmentId);
            List<DesignationModel> designations = new List<DesignationModel>();
            try
            {
                var response = await designationService.GetAllDesignationAsync(DepId);
                if (response.Model != null)
                {
                    designations = response.Model;
                }
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message ?? "", ToastType.error);
            }
            return designations;

        }

        /// <summary>
        /// The department id comes from the authentication state, and a null Model becomes an empty
        /// list. Without a try block, failures go to OnInitializedAsync.
        /// </summary>
        private async Task<List<ProjectAssignedDetail>> GetProjects()
        {
           
            string depId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
            var projectList = await employeeStatusService.GetProjectList(depId);
            userProfileVM.Projects = projectList.Model ?? new List<ProjectAssignedDetail>();
            return userProfileVM.Projects;
        }

        /// <summary>
        /// Stamps the current user id on the form and posts it. On success it closes the panel,
        /// toasts, resets the form and reloads projects; a null Model shows a warning and keeps the
        /// panel open with its input.
        /// </summary>
        private async Task AddNewProjectAsync()
        {
            try
            {
                string userId = await Helper.GetUserIdAsync(authenticationStateProvider);

                if (!string.IsNullOrEmpty(userId))
                {
                    userProfileVM.UserWorkedProject.ApplicationUsersId = userId;
                    var userProjects = await userProfileService.AddUserProjectAsync(userProfileVM.UserWorkedProject);
                    if (userProjects.Model != null)
                    {
                        await jsInterop.CloseOffCanvas(addProjectCanvasRef);
                        ToastService.ShowToast(userProjects.Message, ToastType.success);
                        userProfileVM.UserWorkedProject = new UserWorkedProject();
                        await GetProjectDeatils();
                        StateHasChanged();


                    }
                    else
                    {

                        ToastService.ShowToast(userProjects.Message, ToastType.warning);
                    }
                }
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message ?? "", ToastType.error);
            }
        }
        /// <summary>
        /// Stamps the user id and current time on the form before posting. A null Model shows
        /// nothing and keeps the panel open, and the catch is empty, so errors show no toast.
        /// </summary>
        private async Task AddToolAsync()
        {
            try
            {
                string userId = await Helper.GetUserIdAsync(authenticationStateProvider);
                if (!string.IsNullOrEmpty(userId))
                {
                    userProfileVM.UserTool.ApplicationUsersId = userId;
                    userProfileVM.UserTool.DateTime = DateTime.Now;

                    var userTools = await userProfileService.AddUserToolAsync(userProfileVM.UserTool);
                    if (userTools.Model != null)
                    {
                        await jsInterop.CloseOffCanvas(addToolCanvasRef);
                        ToastService.ShowToast(userTools.Message, ToastType.success);
                        userProfileVM.UserTool = new UserTool();
                        await GetToolsDeatils();
                        StateHasChanged();
                    }

                }
            }
            catch (Exception)
            {
            }


        }
        /// <summary>
        /// Loads one project into UpdateWorkedProject for the update panel; a null Model leaves the
        /// earlier selection in place.
        /// </summary>
        private async Task GetUserProjectAsync(int projectId)
        {
            try
            {
                var response = await userProfileService.GetUserProjectById(projectId);
                {
                    if (response.Model != null) userProfileVM.UpdateWorkedProject = response.Model;

                }
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        /// <summary>
        /// Loads one tool into UpdateUserTool for the update panel; a null Model leaves the earlier
        /// selection in place.
        /// </summary>
        private async Task GetUserToolAsync(int userToolId)
        {
            try
            {
                var response = await userProfileService.GetUserToolById(userToolId);
                {
                    if (response.Model != null) userProfileVM.UpdateUserTool = response.Model;

                }
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        /// <summary>
        /// Saves the edited project. On success it closes the panel, toasts, reloads the list and
        /// clears the edit model; a null Model shows a warning and keeps the panel open.
        /// </summary>
        private async Task UpdateUserProjectAsync()
        {
            try
            {
                var response = await userProfileService.UpdateUserProjectAsync(userProfileVM.UpdateWorkedProject);
                if (response.Model != null)
                {
                    await jsInterop.CloseOffCanvas(updateProjectCanvasRef);
                    ToastService.ShowToast(response.Message, ToastType.success);
                    await GetProjectDeatils();
                    userProfileVM.UpdateWorkedProject = new UserWorkedProject();
                    StateHasChanged();

                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.warning);
                }
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        /// <summary>
        /// Saves the edited tool; here the list reloads before the success toast, and a null
        /// response shows nothing but still re-renders.
        /// </summary>
        private async Task UpdateUserToolAsync()
        {
            try
            {

                var response = await userProfileService.UpdateUserToolAsync(userProfileVM.UpdateUserTool);
                // Success here depends on the response carrying a Model, as in the project update.
                if (response?.Model != null)
                {
                    await jsInterop.CloseOffCanvas(addUpdateToolCanvasRef);
                    await GetToolsDeatils();
                    ToastService.ShowToast(response.Message, ToastType.success);
                    userProfileVM.UpdateUserTool = new UserTool();
                }
                else if (response != null)
                {
                    ToastService.ShowToast(response.Message, ToastType.warning);
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
    }
}
