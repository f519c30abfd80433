/*
 * Code-behind for a user profile page component: it keeps the manager list current and handles
 * password changes, monthly trainee feedback forms, delete confirmation and expandable project
 * descriptions. ChangeEventAsync subscribes to the admin service's OnChange event, and Dispose
 * removes that same handler. Each notification re-checks the "IsAdminPMHOD" policy for the current
 * user before reloading managers. Rendering depends on the shouldRender field, so the
 * StateHasChanged calls here only redraw while that field is true.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.components.RightModal;
using RenbeNor.Constants;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Constants;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.User;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Domain.ViewModels.Client;
using RenbeNor.Domain.ViewModels.Projects;
using RenbeNor.Domain.ViewModels.TimeSheet;
using RenbeNor.Domain.ViewModels.Trainee;
using RenbeNor.Domain.ViewModels.UserProfile;
using RenbeNor.Infrastructure.Infra;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
namespace RenbeNor.Pages.Common.MyProfile
{

    public partial class UserProfileDetail : IDisposable
    {
        /// <summary>
        /// Its OnChange event triggers a reload of the manager list.
        /// </summary>
        [Inject] private AdminService? adminService { get; set; }

        [CascadingParameter(Name = "ManagerId")] public string managerId { get; set; } = default!;

        /// <summary>
        /// Must run before admin changes can reach this page, and Dispose must later remove the
        /// same handler so the service no longer calls back into a removed component.
        /// </summary>
        private async Task ChangeEventAsync()
        {
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// The event's delegate returns void and takes no arguments, so this wrapper bridges it to
        /// the Task-returning handler.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();

        public void Dispose()
        {
            adminService.OnChange -= OnAdminChange;
        }

        protected override bool ShouldRender() => shouldRender;

        /// <summary>
        /// DateTime.MinValue is the default DateTime, so it is treated as "no date picked" and
        /// rejected with a warning.
        /// </summary>
        private async Task HandleFromChangeAssessment(DateTime newDate)
        {
            if(newDate != DateTime.MinValue)
            {
                this.traineeFeedbackVM.addMonthlyFeedback.AssessmentMonth = newDate;
                StateHasChanged();
            }            
            else
            {
                ToastService.ShowToast("Please select date", ToastType.Warning);
            }
            
        }

        /// <summary>
        /// Same check as the add form, applied to the update feedback model.
        /// </summary>
        private async Task HandleFromChangeAssessmentUpd(DateTime newDate)
        {
            if(newDate != DateTime.MinValue)
            {
                this.traineeFeedbackVM.updateMonthlyFeedback.AssessmentMonth = newDate;
                StateHasChanged();
            }            
            else
            {
                ToastService.ShowToast("Please select date", ToastType.Warning);
            }
            
        }
        /// <summary>
        /// Clears the add-feedback form. Every option in the performance list is deselected so the
        /// selector matches the zeroed Performance value.
        /// </summary>
        private async Task ResetModalofTrainee()
        {
            traineeFeedbackVM.addMonthlyFeedback.MentorName = null;
            traineeFeedbackVM.addMonthlyFeedback.SkillSet = null;
            traineeFeedbackVM.addMonthlyFeedback.Comments = null;
            traineeFeedbackVM.addMonthlyFeedback.Performance = 0;
            foreach (var item in traineeFeedbackVM.performanceList)
            {
                item.Selected = false;
            }
        }
        /// <summary>
        /// Only one password field is revealed at a time. Example: with 'b' shown, clicking 'a'
        /// switches to 'a' and shows it; clicking 'a' again hides it.
        /// </summary>
        private void TogglePasswordVisibility(char field)
        {
            if (FieldToToggle == field)
            {
                ShowPassword = !ShowPassword;
            }
            else
            {
                FieldToToggle = field;
                ShowPassword = true;
            }
        }

        /// <summary>
        /// The manager list is reloaded only if the current user passes the policy. InvokeAsync is
        /// used because the event can fire outside the renderer's synchronization context.
        /// </summary>
        private async Task HandleOnChange()
        {
            var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded)
            {

                await GetManagerList();
                await InvokeAsync(() => { StateHasChanged(); });
            }
        }

        /// <summary>
        /// Builds the request from this user's id, the profile email and the form values. The modal
        /// closes on both paths, and a null Model selects the error toast.
        /// </summary>
        private async Task ChangePassword()
        {
            var ResetPassword = new EmployeeResetPassword
            {
                Id = UserId,
                Email = getuserProfile.Email,
                Password = resetPassword.Password,
                ConfirmPassword = resetPassword.ConfirmPassword,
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
        private async Task ResetModel()
        {
            // A fresh instance discards anything typed into the password form.
            resetPassword = new EmployeeResetPassword();
        }
        private async Task ConfirmDelete(int feedBackId)
        {
            try
            {
                // Ids of zero or below are refused. A valid id is stored for the later delete, and
                // the confirmation modal opens.
                if (feedBackId > 0)
                {
                    this.feedBackId = feedBackId;
                    ShowDeleteConfirmationModal = true;
                }
                else
                {
                    ToastService.ShowToast($"Invalid clientId {feedBackId}.", ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void OnCloseClick()
        {
            // Toggling lets the same handler both close and reopen the modal.
            ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
            StateHasChanged();
        }
        /// <summary>
        /// Descriptions are collapsed to 20 words unless this project has been expanded. Example:
        /// 25 words become the first 20 plus "...". Because empty split entries are dropped,
        /// repeated spaces collapse in the shortened text.
        /// </summary>
        private string GetTruncatedDescription(string description, string projectName)
        {
            if (string.IsNullOrWhiteSpace(description)) return string.Empty;

            var words = description.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length <= 20 || (showFullDescriptions.ContainsKey(projectName) && showFullDescriptions[projectName]))
                return description;

            return string.Join(" ", words.Take(20)) + "...";
        }

        private void ToggleDescription(string projectName)
        {
            // A project with no entry counts as collapsed, so its first toggle sets it to
            // expanded.
            if (showFullDescriptions.ContainsKey(projectName))
                showFullDescriptions[projectName] = !showFullDescriptions[projectName];
            else
                showFullDescriptions[projectName] = true;

            StateHasChanged();
        }

    }
}
