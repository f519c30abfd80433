/*
 * Defines two id-and-name shapes that differ only in casing; the first can only be constructed
 * with a ListItemModel argument.
 */
namespace RenbeNor.Domain.Models.Projects
{
    using RenbeNor.Domain.Common;

    public class TeamLeadAndBA
    {
        public TeamLeadAndBA(ListItemModel listItem)
        {
        }

        public string id { get; set; }

        public string name { get; set; }
    }
    public class TeamleadAndBA 
    {
        public string id { get; set; }

        public string name { get; set; }
    }
}
