/*
 * Two custom validators for RegisterModel that read the whole model through the ValidationContext,
 * so each rule can depend on other fields. ValidateEmployeeNumber picks its format from
 * Designation, and ValidateEmailAddress checks the email suffix. Each failure names
 * context.MemberName, so the error attaches to the property being validated.
 */
using System.ComponentModel.DataAnnotations;
using RenbeNor.Domain.Models.Account;

public static class ValidationHelpers
{
    public static ValidationResult? ValidateEmployeeNumber(object? value, ValidationContext context)
    {
        // Precondition: the validated object must be a RegisterModel, otherwise this cast throws
        // InvalidCastException.
        var model = (RegisterModel)context.ObjectInstance;
        string? employeeNumber = value as string;

        var propertyName = context.MemberName;

        // The Designation match is exact and case-sensitive, so "trainee" falls through to the
        // EMP-prefixed rules.
        if (model.Designation == "Trainee" || model.Designation == "Stipend")
        {
            if (string.IsNullOrEmpty(employeeNumber))
            {
                return new ValidationResult("Employee Number is required for Trainee/Stipend.", new[] { propertyName });
            }

            // int.TryParse checks the value, not the character count, so "00123" parses to 123 and
            // passes, while "0099" gives 99 and fails.
            if (
                !int.TryParse(employeeNumber, out int traineeNumber) || 
                traineeNumber < 100 || 
                traineeNumber > 99999
            )
            {
                return new ValidationResult("For Trainee/Stipend, the Employee Number must be a number between 3 and 5 digits.", new[] { propertyName });
            }
        }
        else
        {
            if (string.IsNullOrEmpty(employeeNumber))
            {
                return new ValidationResult("Employee Number is required.", new[] { propertyName });
            }

            if (!employeeNumber.StartsWith("EMP"))
            {
                return new ValidationResult("Employee Number must start with 'EMP'.", new[] { propertyName });
            }

            // The three-character prefix is stripped before parsing, so for "EMP1234567" the code
            // parses 1234567, which is in range. "EMP000123" parses to 123 and is rejected even
            // though it has nine digits.
            if (
                !int.TryParse(employeeNumber.Substring(3), out int employeeNumberValue) || 
                employeeNumberValue < 100000 || 
                employeeNumberValue > 999999999
            )
            {
                return new ValidationResult("For other designations, Employee Number must start with 'EMP' followed by a number between 6 and 9 digits.", new[] { propertyName });
            }
        }

        return ValidationResult.Success;
    }

    public static ValidationResult? ValidateEmailAddress(object? value, ValidationContext context)
    {
        var model = (RegisterModel)context.ObjectInstance;

        var propertyName = context.MemberName;

        // Reads model.Email rather than value, so a null Email throws; the domain must appear
        // as the suffix.
        if (!model.Email.EndsWith("@staffmail.example", System.StringComparison.Ordinal))
        {
            return new ValidationResult("Domain must be @staffmail.example", new[] { propertyName });
        }

        return ValidationResult.Success;
    }
}
