/*
 * Holds the state for part of a Blazor profile page component: view models for the profile, user
 * details and trainee feedback, flags for loading, the profile photo and the delete modal, plus
 * email editing and password reset fields. Every reference field starts with a non-null default,
 * so bound markup can read it before any data arrives.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.ViewModels.MyProfile;


namespace RenbeNor.Pages.Common.MyProfile
{
    public partial class UserProfile : ComponentBase
    {
        UserProfileVM userProfileVM { get; set; } = new UserProfileVM();
        private RenbeNor.Domain.Models.UserProfile.UserDetails UserDetailsResponse { get; set; } = new();
        RenbeNor.Domain.ViewModels.Trainee.TraineeFeedbackVM traineeFeedbackVM = new();
        private bool ShowDeleteConfirmationModal { get; set; } = false;
        private bool IsLoading { get; set; } = false;
        private bool profilepicLoading { get; set; } = false;
        private bool isPhotoIcon = false;
        /// <summary>
        /// Email editing pairs a mode flag with the pending address, which starts empty rather than
        /// null.
        /// </summary>
        bool isEditingEmail = false;
        string updatedEmail = string.Empty;
        private string profileImage = string.Empty;
        private string loggedinUserId = string.Empty;

        private EmployeeResetPassword resetPassword { get; set; } = new EmployeeResetPassword();
        private bool ShowPassword { get; set; } = false;
        /// <summary>
        /// One Random per component instance, created at construction and never replaced because
        /// the field is readonly.
        /// </summary>
        public readonly Random _random = new Random();
        private bool shouldRender = true;

    }
}
