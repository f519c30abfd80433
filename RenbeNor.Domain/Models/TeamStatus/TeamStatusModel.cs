/*
 * Represents one person's status line for a dashboard. It holds project, client, module and
 * profile names with their ids, a memo, hours split by bucket, attendance text, and a plain
 * IsSelected flag.
 */
namespace RenbeNor.Domain.Models.TeamStatus
{
    public class TeamStatusModel
    {
        //for Admin Dashboard
        public string Email { get; set; }
        public string Id { get; set; }
        public string ProjectName { get; set; }
        public string ClientName { get; set; }
        public string ModuleName { get; set; }
        public string ProfileName { get; set; }
        public string Memo { get; set; }
        public double UpworkHours { get; set; }
        public double FixedHours { get; set; }
        /// <summary>
        /// BillingHours is stored on its own. Nothing here derives it from UpworkHours and
        /// FixedHours.
        /// </summary>
        public double BillingHours { get; set; }
        public double NonBillableHours { get; set; }
        public string Attendance { get; set; }
        //for admin Dashboard
        public int ClientId { get; set; }
        public int ProjectId { get; set; }
        public string ModuleId { get; set; }
        public int ProfileId { get; set; }
        public string Name { get; set; }
        public bool IsSelected { get; set; }
    }

}
