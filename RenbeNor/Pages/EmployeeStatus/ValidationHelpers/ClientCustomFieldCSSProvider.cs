/*
 * Gives a field the CSS class "invalid" only when its model property has [Required] and the edit
 * context holds validation messages for it; otherwise the class is empty.
 */
using Microsoft.AspNetCore.Components.Forms;
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Pages.EmployeeStatus.ValidationHelpers
{
    public class ClientCustomFieldCSSProvider : FieldCssClassProvider
    {
        public override string GetFieldCssClass(EditContext editContext, in FieldIdentifier fieldIdentifier)
        {
            string propertyName = fieldIdentifier.FieldName;
            Type modelType = fieldIdentifier.Model.GetType();
            // Null when the field name isn't a public property of the model's runtime type, which
            // yields the empty class.
            System.Reflection.PropertyInfo? propertyInfo = modelType.GetProperty(propertyName);
            if (propertyInfo != null)
            {
                bool isRequired = Attribute.IsDefined(propertyInfo, typeof(RequiredAttribute));
                bool isValid = editContext.IsValid(in fieldIdentifier);
                if (isRequired && !isValid)
                {
                    return "invalid";
                }
            }
            return "";
        }
    }
}
