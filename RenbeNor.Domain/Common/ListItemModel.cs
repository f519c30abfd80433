/*
 * A settable value and text pair for option lists, with an optional group, selection flag, project
 * value and employee number; the two-argument constructor fills only Value and Text.
 */
namespace RenbeNor.Domain.Common
{
    public class ListItemModel
    {
        public string Value { get; set; }
        public string Text { get; set; }
        public string GroupName { get; set; }
        public bool Selected { get; set; } = false;
        public string ProjectValue { get; set; } = null;
        public string? employeeNumber { get; set; }
        public ListItemModel(string value, string text)
        {
            Value = value;
            Text = text;
        }
        public ListItemModel()
        {

        }

    }
}
