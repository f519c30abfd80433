/*
 * Defines the input for adding a project module, validated by DataAnnotations, and a smaller shape
 * holding a module's id, its two statuses and a date range.
 */
namespace RenbeNor.Domain.Models.Projects
{
    using System.ComponentModel.DataAnnotations;

    public class AddProjectModule
    {
        public string Id { get; set; }
        
        [Required(ErrorMessage = "Module name is required")]
        public string Name { get; set; }

        public int ProjectId { get; set; }

        public bool IsActive { get; set; }

        public DateTime CreatedOn { get; set; }

        public DateTime UpdatedOn { get; set; }

        public string UpdatedBy { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// Range is inclusive: 1 and 200 pass, while 0 or 201 fail with this message.
        /// </summary>
        [Required(ErrorMessage = "Approved Hours is required")]
        [Range(1, 200, ErrorMessage = "Must be non-zero and value must be less then 200")]
        public int EstimatedHours { get; set; }

        /// <summary>
        /// Deadline and ApprovalDate default to today's date at midnight, taken when the object is
        /// constructed.
        /// </summary>
        [Required(ErrorMessage = "Deadline is required")]
        public DateTime Deadline { get; set; } = DateTime.Today;

        [Required(ErrorMessage = "ApprovalDate is required")]
        public DateTime ApprovalDate { get; set; } = DateTime.Today;

        [Required(ErrorMessage = "PaymentStatus is required")]
        public string PaymentStatus { get; set; }

        public string ApprovedBy { get; set; }

        [Required(ErrorMessage = "ModuleStatus is required")]
        public string ModuleStatus { get; set; }

        /// <summary>
        /// ModuleNotes is the only nullable-annotated field and has no validation, so notes may be
        /// left out.
        /// </summary>
        public string? ModuleNotes { get; set; }
    }
    public class GetProjectModule
    {
        public string Id { get; set; }

        public string ModuleStatus { get; set; }

        public string PaymentStatus { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
