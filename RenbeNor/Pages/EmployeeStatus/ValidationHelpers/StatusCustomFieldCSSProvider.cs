/*
 * Gives a field the CSS class "invalid" when it has validation messages and passes one of the name
 * checks below; otherwise the class is empty.
 */
using Microsoft.AspNetCore.Components.Forms;
using RenbeNor.Domain.Models.EmployeeStatus;

namespace RenbeNor.Pages.EmployeeStatus.ValidationHelpers
{
    public class StatusCustomFieldCSSProvider : FieldCssClassProvider
    {
        public override string GetFieldCssClass(EditContext editContext, in FieldIdentifier fieldIdentifier)
        {
            // Property names come from a new EmployeeStatusModel on each call, not from the edited
            // model.
            EmployeeStatusModel obj = new EmployeeStatusModel();
            var properties = obj.GetType().GetProperties();


            string propertyName = fieldIdentifier.FieldName;
            if (properties.Any(p => p.Name == propertyName))
            {
                bool isValid = editContext.IsValid(in fieldIdentifier);
                return isValid == false ? "invalid" : "";
            }
            else if (properties.Any(p => p.Name == "offlineHours"))
            {
                bool isValid = editContext.IsValid(in fieldIdentifier);
                return isValid == false ? "invalid" : "";
            }
            else
                return "";

        }
    }
}
