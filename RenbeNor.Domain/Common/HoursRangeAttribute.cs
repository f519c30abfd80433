/*
 * Checks that a value reads as hours between 0 and 24 inclusive; 24 passes, while 24.5 and -1 fail
 * with ErrorMessage or the default text.
 */
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Common
{
    public class HoursRangeAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {

            double hours;
            // The value is parsed through its text form with the current culture, so numbers and
            // numeric strings both work, and null or non-numeric input always gets the fixed
            // message.
            if (value == null || !double.TryParse(value.ToString(), out hours))
            {
                return new ValidationResult("Invalid input.");
            }

            if (hours < 0 || hours > 24)
            {
                return new ValidationResult(ErrorMessage ?? "Hours must be between 0 and 24.");
            }

            return ValidationResult.Success;
        }
    }
}
