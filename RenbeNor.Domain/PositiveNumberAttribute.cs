/*
 * Validation attribute that rejects an int of zero or less and ties the error to the validated
 * member; null and any non-int value pass unchecked.
 */
using System.ComponentModel.DataAnnotations;

public class PositiveNumberAttribute : ValidationAttribute
{
    protected override ValidationResult? IsValid(object? value, ValidationContext validationContext)
    {
        var propertyName = validationContext.MemberName;
        if (value is int intValue)
        {
            if (intValue <= 0)
            {
                return new ValidationResult("Please select a valid department", new[] { propertyName });
            }
        }

        return ValidationResult.Success;
    }
}
