/*
 * Defines the request and response shapes for the account screens: login, registration, forgotten
 * and reset passwords, password change and token checks. Form checks are declared with
 * DataAnnotations attributes, so each validation rule lives in attribute arguments rather than in
 * code. Root, Root1, CommonResponse, AuthModel and ValidateTokenResponse carry no validation
 * attributes. CommonResponse wraps a status code and message around a nested Root.
 */
using RenbeNor.Domain.Common;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Models.Account
{
    public class LoginModel
    {
        [Required(ErrorMessage = "Please Enter Valid Email")]
        [RegularExpression(@"^[^@\s]+@[^\s]+\.[^\s]+$", ErrorMessage = "Please enter a valid email address")]
        public string Email { get; set; }

        [Required(ErrorMessage = "Please Enter Valid Password")]
        public string Password { get; set; }
    }
    public class Root
    {
        public string? id { get; set; }
        public string? firstName { get; set; }
        public string? lastName { get; set; }
        public string? email { get; set; }
        public string? phoneNumber { get; set; }
        public string? departmentId { get; set; }
        public string? designation { get; set; }
        public string? depName { get; set; }
        public string? employeeNumber { get; set; }
        /// <summary>
        /// Typed as object, so the shape of these values is left open and readers must inspect or
        /// cast them.
        /// </summary>
        public object? address { get; set; }
        public object? experienceOnJoining { get; set; }
        /// <summary>
        /// Non-nullable, so a missing value deserializes as DateTime.MinValue.
        /// </summary>
        public DateTime joiningDate { get; set; }
        public string? Token { get; set; }
    }

    public class Root1
    {
        public List<int>? model { get; set; }
    }

    public class CommonResponse
    {
        public int statusCode { get; set; }
        public string? message { get; set; }
        public Root? model { get; set; }
    }

    public class AuthModel
    {
        public string? message { get; set; }
        public string Token { get; set; }
    }

    public class ForgotPasswordModel
    {
        /// <summary>
        /// Unlike the login pattern, @ is excluded from every part, so exactly one @ is allowed.
        /// </summary>
        [Required(ErrorMessage = "Please enter your email")]
        [RegularExpression(@"^[^@\s]+@[^@\s]+\.[^@\s]+$", ErrorMessage = "Please enter a valid email address")]
        public string Email { get; set; }
        /// <summary>
        /// Has no validation attributes, so an empty or null value passes.
        /// </summary>
        public string DomainName { get; set; }

    }
    public class ResetPassword
    {
        [Required(ErrorMessage = "Reset password is required")]
        public string? Password { get; set; }
        public string? Token { get; set; }

        /// <summary>
        /// There is no Required here, so a null ConfirmPassword fails only because it differs from
        /// the required Password.
        /// </summary>
        [Compare("Password", ErrorMessage = "The passwords don't match.")]
        public string? ConfirmPassword { get; set; }
    }

    public class ValidateToken
    {
        public string? Token { get; set; }

    }
    public class ValidateTokenResponse
    {
        public string Id { get; set; }
        public string Email { get; set; }
    }

    public class ChangePassword
    {
        public string? Id { get; set; }
        public string? Email { get; set; }

        [Required(ErrorMessage = "Old Password is required")]
        public string? OldPassword { get; set; }

        /// <summary>
        /// The lookaheads need one A–Z letter and one non-word character or underscore, with no
        /// minimum length: "Abc!" passes and "abc!" fails. RegularExpression treats null as valid,
        /// so Required is what rejects a missing value.
        /// </summary>
        [Required(ErrorMessage = "The new password is required.")]
        [RegularExpression(@"^(?=.*[A-Z])(?=.*[\W_]).+$", ErrorMessage = "The password must contain at least one uppercase letter and one special character.")]
        public string? NewPassword { get; set; }

        /// <summary>
        /// Compare fails when this does not equal NewPassword; with no Required, leaving both empty
        /// still passes.
        /// </summary>
        [Compare("NewPassword", ErrorMessage = "The passwords don't match.")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string? ConfirmPassword { get; set; }
    }
    public class EmployeeResetPassword
    {
        public string? Id { get; set; }

        public string? Email { get; set; }

        [Required(ErrorMessage = "The password is required.")]
        [RegularExpression(@"^(?=.*[A-Z])(?=.*[\W_]).+$", ErrorMessage = "The password must contain at least one uppercase letter and one special character.")]
        public string? Password { get; set; }

        /// <summary>
        /// Unlike ChangePassword, this confirmation is Required, so leaving it empty fails even
        /// before Compare runs.
        /// </summary>
        [Required(ErrorMessage = "The Compare password field is required.")]
        [Compare("Password", ErrorMessage = "The passwords don't match.")]
        public string? ConfirmPassword { get; set; }
    }

    public class RegisterModel
    {
        public string? Id { get; set; }

        [Required(ErrorMessage = "Please enter your first name")]
        public string FirstName { get; set; }

        [Required(ErrorMessage = "Please enter your last name")]
        public string LastName { get; set; }

        /// <summary>
        /// ValidationHelpers.ValidateEmailAddress runs in addition to the built-in EmailAddress
        /// check, and every attribute must pass.
        /// </summary>
        [Required(ErrorMessage = "Please enter your email")]
        [EmailAddress]
        [CustomValidation(typeof(ValidationHelpers), "ValidateEmailAddress")]
        public string Email { get; set; }

        /// <summary>
        /// Has no validation attribute, so a form with no image still passes.
        /// </summary>
        public IBrowserFile ProfileImage { get; set; }

        /// <summary>
        /// Only 10 to 13 digits pass, so "+441234567890" or a number with spaces fails.
        /// </summary>
        [Required(ErrorMessage = "Please enter your phone number")]
        [RegularExpression(@"^\d{10,13}$", ErrorMessage = "Please enter a valid phone number")]
        public string PhoneNumber { get; set; }

        [Required(ErrorMessage = "Please enter your password")]
        [RegularExpression(@"^(?=.*[A-Z])(?=.*[\W_]).+$", ErrorMessage = "The password must contain at least one uppercase letter and one special character.")]
        public string? Password { get; set; }

        [Required(ErrorMessage = "Please enter confirm password")]
        [Compare("Password", ErrorMessage = "The passwords don't match.")]
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string? ConfirmPassword { get; set; }

        /// <summary>
        /// Required never fails on a non-nullable int, which defaults to 0, so Required alone does
        /// not catch an unselected department.
        /// </summary>
        [Required(ErrorMessage = "Please select Department")]
        [PositiveNumber]
        public int DepartmentId { get; set; }

        [Required(ErrorMessage = "Please select designation")]
        public string Designation { get; set; }

        /// <summary>
        /// Checked only by the custom helper, with no Required attribute.
        /// </summary>
        [CustomValidation(typeof(ValidationHelpers), "ValidateEmployeeNumber")]
        public string EmployeeNumber { get; set; }

        /// <summary>
        /// The range is inclusive and the int defaults to 0, so an untouched field passes both
        /// checks.
        /// </summary>
        [Required(ErrorMessage = "Total Experience is required.")]
        [Range(0, 155, ErrorMessage = "Total Experience must be between 0 and 155 months.")]
        public int TotalExperience { get; set; }

        [Required(ErrorMessage = "Please enter your address")]
        public string Address { get; set; }

        /// <summary>
        /// Starts at the current time when the model is created, so Required fails only if the
        /// value is cleared to null.
        /// </summary>
        [Required(ErrorMessage = "Please enter your joining date")]
        public DateTime? JoiningDate { get; set; } = DateTime.Now;
    }
}
