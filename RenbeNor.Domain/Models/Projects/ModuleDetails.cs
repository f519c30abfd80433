/*
 * Defines a full project module record with DataAnnotations checks on its editable fields, and a
 * small update shape that carries a module id with new module and payment statuses.
 */
namespace RenbeNor.Domain.Models.Projects
{
    using System.ComponentModel.DataAnnotations;

    public class ModuleDetails
    {
        public string Id { get; set; }

        [Required(ErrorMessage = "Name is required")]
        public string Name { get; set; }

        public int ProjectId { get; set; }

        public decimal NonBillableHours { get; set; }

        /// <summary>
        /// This range runs inclusively from 0 to 200, so 0 passes here, unlike the 1 to 200 range
        /// in AddProjectModule.
        /// </summary>
        [Required(ErrorMessage = "Approved Hours is required")]
        [Range(0, 200, ErrorMessage = "Must be non-zero and value must be less then 200")]
        public int EstimatedHours { get; set; }

        public decimal BilledHours { get; set; }

        [Required(ErrorMessage = "Approval Date is required")]
        public DateTime ApprovalDate { get; set; }

        [Required(ErrorMessage = "Payment Status is required")]
        public string PaymentStatus { get; set; }

        [Required(ErrorMessage = "Module Status is required")]
        public string ModuleStatus { get; set; }

        public string ApprovedBy { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// CreatedOn and UpdatedOn are nullable here, so a record without those timestamps keeps
        /// null instead of DateTime.MinValue.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        public DateTime? UpdatedOn { get; set; }

        public string UpdatedBy { get; set; }

        public string CreatedBy { get; set; }

        [Required(ErrorMessage = "DeadLine is required")]
        public DateTime Deadline { get; set; }

        /// <summary>
        /// ModuleNotes has no validation, so it may be null or empty.
        /// </summary>
        public string ModuleNotes { get; set; }
    }

    public class ModuleStatusUpdate
    {
        public string ModuleId { get; set; }
    
        public string ModuleStatus { get; set; }
    
        public string PaymentStatus { get; set; }

    }
   
}
