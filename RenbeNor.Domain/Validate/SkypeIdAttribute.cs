/*
 * Validates an optional Skype id against one fixed format.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;

namespace RenbeNor.Domain.Validate
{
    public class SkypeIdAttribute : ValidationAttribute
    {
        /// <summary>
        /// Requires the literal prefix live:.cid. followed by exactly 16 hex digits of either case
        /// and nothing after them; for example, live:.cid.00ab00ab00ab00ab passes.
        /// </summary>
        private const string SkypeIdPattern = @"^live:\.cid\.[0-9a-fA-F]{16}$";

       

        protected override ValidationResult IsValid(
            object value, ValidationContext validationContext)
        {
            // Null counts as valid, which keeps the field optional. An empty string is not null,
            // so it fails the pattern.
            if (value == null)
                return ValidationResult.Success;

            if (Regex.IsMatch(value.ToString(), SkypeIdPattern))
                return ValidationResult.Success;

            return new ValidationResult("Invalid Skype ID. A valid Skype ID must start with 'live:'");
        }
    }
}
