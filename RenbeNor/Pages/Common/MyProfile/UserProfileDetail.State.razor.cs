/*
 * Holds the state of the UserProfileDetail component: fields and properties for profile, project,
 * award, feedback, password-reset and UI-toggle data, plus one helper that picks a display initial
 * from a name. Most of them start as empty instances, so they are non-null from construction.
 */
using Microsoft.AspNetCore.Components;
using System;
using System.Collections.Generic;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.ViewModels.MyProfile;
using RenbeNor.Domain.ViewModels.Project;
using RenbeNor.Domain.ViewModels.Trainee;

namespace RenbeNor.Pages.Common.MyProfile
{
    public partial class UserProfileDetail : ComponentBase
    {
        #region "SentimentAnalysisIcon"
        /// <summary>
        /// Returns the first letter in name, not the last. The loop skips leading non-letters, so "
        /// 3ab" yields 'a', and a name with no letters, including an empty one, yields a space.
        /// </summary>
        private char GetLastInitial(string name)
        {
            int firstLetterIndex = 0;
            while (firstLetterIndex < name.Length && !Char.IsLetter(name[firstLetterIndex]))
            {
                firstLetterIndex++;
            }

            if (firstLetterIndex < name.Length)
            {
                return name[firstLetterIndex];
            }
            return ' ';
        }
        #endregion

        #region "Property"
        /// <summary>
        /// Defaults to the current date and time of day, unlike currentMonth, which takes today at
        /// midnight.
        /// </summary>
        [Parameter]
        public DateTime selectedDate { get; set; } = DateTime.Now;
        private List<ListItemModel> employeeStatusintable = new List<ListItemModel>();

        private EmployeeProfileDto getuserProfile { get; set; } = new();
        private TraineeFeedbackVM traineeFeedbackVM = new TraineeFeedbackVM();
        private EmployeeProfileDto userProfile { get; set; } = new();
        private AssignAwardViewModel assignAwardViewModel { get; set; } = new();
        private ProjectVm ProjectVm { get; set; } = new();
        protected UserProfileVM Model { get; set; } = new();
        private UserDetails UserDetailsResponse { get; set; } = new();
        private bool ShowDeleteConfirmationModal { get; set; } = false;
        public DateTime currentMonth { get; set; } = DateTime.Today;
        private EmployeeResetPassword resetPassword { get; set; } = new();
        private bool ShowPassword { get; set; } = false;
        #endregion



        public UserProfileDetail()
        {

        }
        private bool showFullDescription = false;

        public readonly Random _random = new Random();
        /// <summary>
        /// Holds one flag per string key, separate from the single showFullDescription flag above.
        /// </summary>
        private Dictionary<string, bool> showFullDescriptions = new Dictionary<string, bool>();
        private bool shouldRender = true;
    }
}
