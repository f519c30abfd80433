/*
 * Drives the profile page's actions: deleting a project or tool after a confirmation modal,
 * turning a technology id string into its name, loading monthly trainee feedback, changing the
 * password, and re-rendering when the admin service raises its change event. Deletion is a
 * two-step flow that relies on shared fields. ConfirmDeleteProjectOrTool stores the id and a kind
 * tag, then opens the modal. YesButtonClick reads the tag, and DeleteConfirmationYesClick deletes
 * by the stored id and prunes the local list. Most handlers catch exceptions and show the message
 * as an error toast.
 */
using AutoMapper;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using RenbeNor.Application.Constants;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Helpers.StateManagement;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.MyProfile.Interview;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.ViewModels.Trainee;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.MyProfile.InterviewProcess;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Pages.InductionProgram.Platform;
using RenbeNor.Layout.Manager;
using RenbeNor.Application.Interfaces.IServices.ITrainee;
using System.Linq;
using Blazor.SubtleCrypto;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Domain.Models.Trainee;
using Newtonsoft.Json;
using RenbeNor.Application.Models.Employee;

namespace RenbeNor.Pages.Common.MyProfile
{
    public partial class UserProfile
    {
        /// <summary>
        /// The OnChange event of this service is what HandleOnChange listens to once
        /// ChangeEventAsync has run.
        /// </summary>
        [Inject] private AdminService adminService { get; set; }
        /// <summary>
        /// Filled from an ancestor that cascades a value named "ManagerId". It stays null when no
        /// such value is supplied.
        /// </summary>
        [CascadingParameter(Name = "ManagerId")] public string? managerId { get; set; }
        /// <summary>
        /// isProject is a tag string that YesButtonClick compares against "DeleteProject" or
        /// "DeleteTool". An id of zero or less does nothing. An empty tag re-renders but leaves the
        /// modal closed and the stored id unchanged.
        /// </summary>
        private void ConfirmDeleteProjectOrTool(int id, string isProject)
        {
            try
            {
                if (id > 0)
                {
                    if (!string.IsNullOrEmpty(isProject))
                    {
                        ShowDeleteConfirmationModal = true;
                        IsProjectOrTool = isProject;
                        projectOrToolId = id;

                    }
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Any tag other than the two known values deletes nothing and only re-renders.
        /// </summary>
        private async void YesButtonClick()
        {
            if (IsProjectOrTool == "DeleteProject")
                await DeleteConfirmationYesClick(true);
            else if (IsProjectOrTool == "DeleteTool")
                await DeleteConfirmationYesClick(false);
            StateHasChanged();
        }
        private void OnCloseClick()
        {
            // This toggles the modal rather than forcing it shut, so it relies on the modal being
            // open when close is clicked.
            ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
            StateHasChanged();
        }
        /// <summary>
        /// Uses the projectOrToolId stored by ConfirmDeleteProjectOrTool, not an argument. The
        /// modal closes and the local list is pruned only when the service returns a non-null
        /// response. This keeps the page in step without reloading the profile. A null response
        /// leaves the modal open and the list untouched.
        /// </summary>
        private async Task DeleteConfirmationYesClick(bool isProject = true)
        {
            try
            {
                if (projectOrToolId > 0)
                {
                    if (isProject == true)
                    {
                        ResponseModel<bool> response = await userProfileService.DeleteUserProjectAsync(projectOrToolId);
                        if (response != null)
                        {
                            ShowDeleteConfirmationModal = false;
                            // RemoveAll drops every entry whose Id matches, so duplicates in the
                            // list also disappear.
                            userProfileVM.UserWorked.RemoveAll(u => u.Id == projectOrToolId);
                            ToastService.ShowToast(response.Message, ToastType.Success);
                            StateHasChanged();
                        }
                    }
                    else
                    {
                        ResponseModel<bool> response = await userProfileService.DeleteToolAsync(projectOrToolId);
                        if (response != null)
                        {
                            ShowDeleteConfirmationModal = false;
                            userProfileVM.UserTools.RemoveAll(u => u.Id == projectOrToolId);
                            ToastService.ShowToast(response.Message, ToastType.Success);
                            StateHasChanged();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// The technology is stored as a numeric id in string form. For example, "3" returns the
        /// Name of the Technologies entry with Id 3. Empty, non-numeric or unmatched input returns
        /// an empty string.
        /// </summary>
        private string GetTechnologyById(string technology)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(technology) == false)
            {
                int techId;

                if (int.TryParse(technology, out techId))
                {
                    var item = userProfileVM.Technologies.FirstOrDefault(i => i.Id == techId);
                    if (item is not null)
                        result = item.Name;
                }
            }
            return result;
        }
        
        private async Task GetMonthlyTraineeFeedback()
        {    
            try
            {
                RequestStatusForDays statusRequest = new RequestStatusForDays() { FromDate = "", ToDate = "", UserProfileID = loggedinUserId };
                // A non-convertible department id throws, and the catch below reports it as a
                // toast.
                int DepId = Convert.ToInt32(UserDetailsResponse.UserProfile.DepartmentId);
                var response = await traineeFeedbackService.GetMonthlyTraineeFeedbackAsync(loggedinUserId,DepId);
                // When the service returns no model, the previously loaded list is kept rather
                // than cleared.
                if (response.Model is not null)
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

        /// <summary>
        /// Loads one feedback entry for editing and copies the logged-in user's name, department,
        /// designation and joining date into the view model. A missing joining date becomes
        /// DateTime.MinValue.
        /// </summary>
        private async Task GetMonthlyTraineeFeedbackById(int feedbackId)
        {
            try
            {
                var response = await traineeFeedbackService.GetMonthlyTraineeFeedbackByIdAsync(feedbackId, loggedinUserId);
                traineeFeedbackVM.updateMonthlyFeedback = response.Model ?? new TraineeFeedback();
                traineeFeedbackVM.traineeProfileDetails.FirstName = UserDetailsResponse.UserProfile.FirstName;
                traineeFeedbackVM.traineeProfileDetails.Department = UserDetailsResponse.UserProfile.DepartmentName;
                traineeFeedbackVM.traineeProfileDetails.Designation = UserDetailsResponse.UserProfile.Designation;
                traineeFeedbackVM.traineeProfileDetails.JoiningDate = UserDetailsResponse.UserProfile.JoiningDate != null ? (DateTime)UserDetailsResponse.UserProfile.JoiningDate : DateTime.MinValue;
                traineeFeedbackVM.traineeProfileDetails.FirstName = UserDetailsResponse.UserProfile.FirstName;
                // Marks only the performance option whose Value equals the feedback's Performance.
                // For example, Performance 4 selects the option "4" and unselects the rest.
                // Without a model, existing selections are left as they were.
                foreach (ListItemModel selectListItem in traineeFeedbackVM.performanceList)
                {
                    if (response.Model is not null)
                        selectListItem.Selected = response.Model!.Performance == Convert.ToInt32(selectListItem.Value);
                    else
                        continue;
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }

        /// <summary>
        /// Replaces the bound model so fields typed earlier are cleared before the form is shown
        /// again.
        /// </summary>
        public async Task RestPassword()
        {
            resetPassword = new EmployeeResetPassword();
        }
        /// <summary>
        /// The user id comes from the authentication state and the email from the loaded profile;
        /// only the two typed passwords come from the form. The modal closes on both outcomes, and
        /// a non-null Model decides whether the message is shown as success or error.
        /// </summary>
        private async Task ChangePassword()
        {
            var ResetPassword = new EmployeeResetPassword
            {
                Id = await Helper.GetUserIdAsync(authenticationStateProvider),
                Email = UserDetailsResponse.UserProfile.Email,
                Password = resetPassword.Password,
                ConfirmPassword = resetPassword.ConfirmPassword
            };
            var response = await userProfileService.ResetPassswrord(ResetPassword);
            if (response.Model != null)
            {
                await jsInterop.CloseModal(ChangePasswordClose);
                ToastService.ShowToast(response.Message, ToastType.Success);
            }
            else
            {
                await jsInterop.CloseModal(ChangePasswordClose);
                ToastService.ShowToast(response.Message, ToastType.Error);
            }
        }

        private async Task ChangeEventAsync()
        {
            // Each call attaches another handler to the service's event.
            adminService.OnChange += async () => await HandleOnChange();
        }
        /// <summary>
        /// While shouldRender is false, the StateHasChanged calls in these handlers produce no
        /// re-render.
        /// </summary>
        protected override bool ShouldRender() => shouldRender;
        private async Task HandleOnChange()
        {
            // InvokeAsync moves the re-render onto the component's renderer context, because the
            // event can be raised outside it.
            await InvokeAsync(() => { StateHasChanged(); });
        }
    }
}
