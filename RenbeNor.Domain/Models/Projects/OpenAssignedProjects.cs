/*
 * Defines id-and-name project entries with their message-list wrapper. It also defines a
 * validation attribute that requires a string property only when another integer property holds
 * one of a listed set of values.
 */
namespace RenbeNor.Domain.Models.Projects
{
    using System.ComponentModel.DataAnnotations;

    public class OpenAssignedProjects
    {
        public int id { get; set; }
        public string name { get; set; }
    }


    public class OpenAssignedProjectsResponse
    {
        public List<object> message { get; set; }
        public List<OpenAssignedProjects> model { get; set; }
    }
    public class RequiredIfHiringStatusAttribute : ValidationAttribute
    {
        private readonly string _dependentProperty;
        private readonly int[] _requiredStatuses;

        public RequiredIfHiringStatusAttribute(string dependentProperty, int[] requiredStatuses)
        {
            _dependentProperty = dependentProperty;
            _requiredStatuses = requiredStatuses;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // The named property is looked up on the runtime type of the validated object, and a
            // wrong name returns a "not found" error instead of throwing.
            var property = validationContext.ObjectType.GetProperty(_dependentProperty);
            var memberName = validationContext.MemberName;

            if (property == null)
                return new ValidationResult($"Property '{_dependentProperty}' not found.", new[] { memberName! });

            var dependentValue = property.GetValue(validationContext.ObjectInstance);

            // A null dependent value passes, and an int property can never be null here.
            if (dependentValue == null)
                return ValidationResult.Success;

            // The dependent value must box an int, or this cast throws. For example, with statuses
            // {1, 2}, a value of 2 and whitespace-only text fails, while a value of 3 passes
            // whatever the text is.
            if (_requiredStatuses.Contains((int)dependentValue) && string.IsNullOrWhiteSpace(value as string))
            {
                return new ValidationResult(
                    ErrorMessage ?? $"{validationContext.DisplayName} is required.",
                    new[] { memberName! });
            }

            return ValidationResult.Success;
        }
    }
}
