/*
 * Holds a module's name, approved hours as an integer, billed and offline hours as doubles, its
 * approval date and its status text.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class ProjectModule
    {
        public string Id { get; set; }

        public string ModuleName { get; set; }

        public int ApprovedHours { get; set; }

        public double BilledHours { get; set; }
        public double OfflineHours { get; set; }

        public DateTime ApprovalDate { get; set; }

        public string Status { get; set; }
    }
}
