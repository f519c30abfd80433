/*
 * Rejects any value that does not convert to a number greater than zero.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Validate.CustomValidationAttribute
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ConditionalRequiredAttribute : ValidationAttribute
    {
        public ConditionalRequiredAttribute()
        {
            
        }
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            var isRedmined = Convert.ToDouble(value) > 0;
            if (isRedmined)
                return ValidationResult.Success;

            return new ValidationResult(this.ErrorMessage = "Rediured");
        }
    }
}
