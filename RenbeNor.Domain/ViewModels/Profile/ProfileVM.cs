/*
 * Holds the editable profile fields with data-annotation rules, and ValidationHelpers supplies the
 * one custom rule: a Skype ID, if given, must start with "live:".
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Components.Forms;

namespace RenbeNor.Domain.ViewModels.Profile
{
    public class ProfileVM
    {
        public string Id { get; set; }

        [Required(ErrorMessage = "First name is required")]
        [StringLength(50, ErrorMessage = "First name length can't exceed 50 characters")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Last name is required")]
        [StringLength(50, ErrorMessage = "Last name length can't exceed 50 characters")]
        public string LastName { get; set; }

        /// <summary>
        /// EmailAddress is the attribute that checks the format here, and StringLength caps the
        /// address at 254 characters.
        /// </summary>
        [Required(ErrorMessage = "Email is required")]
        [DataType(DataType.EmailAddress, ErrorMessage = "Invalid email format")]
        [EmailAddress(ErrorMessage = "Invalid email address")]
        [StringLength(254, ErrorMessage = "Email length can't exceed 254 characters")]
        public string Email { get; set; }

        [CustomValidation(typeof(ValidationHelpers), nameof(ValidationHelpers.ValidateSkypeID))]
        public string SkypeMail { get; set; }

        public string DepartmentId { get; set; }
        
        public string ProfileImage { get; set; }
        public string DepartmentName { get; set; }

        [StringLength(100, ErrorMessage = "Designation length can't exceed 100 characters")]
        public string Designation { get; set; }

        public string Skills { get; set; }

        /// <summary>
        /// Required rejects null, empty or whitespace text, but the value stays a string, so
        /// turning it into a date is left to whoever reads it.
        /// </summary>
        [Required(ErrorMessage = "Joining date is required")]
        [DataType(DataType.Date, ErrorMessage = "Invalid date format")]
        public string joiningDate { get; set; }
        
        // PhoneNumber with required validation
        [RegularExpression(@"^\d{10,13}$", ErrorMessage = "Please enter a valid phone number")]
        [Required(ErrorMessage = "The phone number is required")]
        public string PhoneNumber { get; set; }

        [StringLength(20, ErrorMessage = "Employee number length can't exceed 20 characters")]
        public string EmployeeNumber { get; set; }

        public string Address { get; set; }
        public IBrowserFile? ProfileImageBytes { get; set; }

        public int? ExperienceOnJoining { get; set; }
    }

    public static class ValidationHelpers
    {
        /// <summary>
        /// Ignores value and reads SkypeMail from the model through context.ObjectInstance, so the
        /// cast throws unless the validated object is a ProfileVM. Null or empty passes and
        /// "live:abc" passes, but "abc" fails, and so does "Live:abc" because StartsWith is
        /// case-sensitive.
        /// </summary>
        public static ValidationResult ValidateSkypeID(object value, ValidationContext context)
        {
            var model = (ProfileVM)context.ObjectInstance;
            var memberName = context.MemberName;

            if (!string.IsNullOrEmpty(model.SkypeMail) && !model.SkypeMail.StartsWith("live:"))
            {
                // Naming the member ties the message to the SkypeMail field, so the form shows it
                // beside that input.
                return new ValidationResult("Invalid Skype ID. A valid Skype ID must start with 'live:'", new[] { memberName });
            }

            return ValidationResult.Success;
        }
    }
}
