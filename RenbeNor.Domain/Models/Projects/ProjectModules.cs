/*
 * Mirrors the module record with camelCase property names, covering estimated hours, dates and
 * statuses but no billed or non-billable hour fields.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class ProjectModules
    {
        public string id { get; set; }

        public string name { get; set; }

        public int projectId { get; set; }

        public bool isActive { get; set; }

        public DateTime createdOn { get; set; }

        public DateTime updatedOn { get; set; }

        public string updatedBy { get; set; }

        public string createdBy { get; set; }

        public int estimatedHours { get; set; }

        /// <summary>
        /// deadline and approvalDate are non-nullable, so when no value is set they stay at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime deadline { get; set; }

        public DateTime approvalDate { get; set; }

        public string paymentStatus { get; set; }

        public string approvedBy { get; set; }

        public string moduleStatus { get; set; }

        public string moduleNotes { get; set; }

    }
}
