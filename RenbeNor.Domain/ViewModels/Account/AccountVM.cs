/*
 * Payloads of the account pages: a new user's registration and a password change.
 */
using Microsoft.AspNetCore.Components.Forms;

namespace RenbeNor.Domain.ViewModels.Account
{
    /// <summary>
    /// What Account/Register receives, mapped from RegisterModel.
    /// </summary>
    public class RegisterVM
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string Password { get; set; }
        public string Designation { get; set; }
        /// <summary>
        /// An integer id here, not the department's name.
        /// </summary>
        public int DepartmentId { get; set; }
        /// <summary>
        /// Held as text, not a DateTime, so its format is whatever the sender writes.
        /// </summary>
        public string JoiningDate { get; set; }
        public string EmployeeNumber { get; set; }
        public string Address { get; set; }
        public int TotalExperience { get; set; }
        /// <summary>
        /// Kept as the browser file the form picked, not as bytes or a URL.
        /// </summary>
        public IBrowserFile ProfileImage { get; set; }
    }

    /// <summary>
    /// The body IAccountService.ChangePassword sends: the account and its old and new passwords.
    /// </summary>
    public class ChangePasswordVM
    {
        public string Id { get; set; }
        public string Email { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
    }
}
