/*
 * Defines the validated input for editing a project, plus an attribute that enforces a minimum
 * selection count. DataAnnotations validation runs every attribute on each property, so the model
 * passes only when all of them succeed.
 */
namespace RenbeNor.Domain.Models.Projects
{
    using System.ComponentModel.DataAnnotations;
    using System.Collections.Generic;
    using RenbeNor.Domain.Models.Technology;

    public class UpdateProjectVM
    {
        public int Id { get; set; }
    
        [Required(ErrorMessage = "Project name is required")]
        public string Name { get; set; }

        [Required(ErrorMessage = "Description is required")]
        public string Description { get; set; }

        public string? CreatedTime {  get; set; }

        [Required(ErrorMessage = "EmployeeList is required")]
        public List<string> EmployeeList { get; set; }

        public string CreatedBy { get; set; }

        [Required(ErrorMessage = "Sales Person is required")]
        public string SalesPerson { get; set; }

        public string Skills { get; set; }

        public string UpdatedBy { get; set; }

        public string ClientName { get; set; }

        public string? Notes { get; set; }

        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid Production Url")]
        public string? ProductionUrl { get; set; }

        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid Stage Url")]
        public string? StageUrl { get; set; }

        public bool InterDepartment { get; set; }

        /// <summary>
        /// Required only rejects a null list; the AtLeastSelectThree check also rejects a list with
        /// fewer than three entries.
        /// </summary>
        [Required(ErrorMessage = "Technology field is required")]
        [AtLeastSelectThree(ErrorMessage = "At least 3 technologies must be selected.")]
        public IList<SelectList> Selectedtech { get; set; }

        /// <summary>
        /// These ranges reject 0, the int default when nothing is chosen, while any positive value
        /// passes.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Project status must be Hold, Open, or Complete.")]
        public int ProjectStatus { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "Select a valid billing type.")]
        public int IsBilling { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Select a valid hiring status.")]
        public int HiringStatus { get; set; }

        /// <summary>
        /// When HiringStatus is 1 or 2, a null, empty or whitespace URL fails with this message.
        /// For other statuses the URL may be empty, but any value given must still match the
        /// pattern.
        /// </summary>
        [RequiredIfHiringStatus(nameof(HiringStatus), new[] { 1, 2 }, ErrorMessage = "Contract URL is required.")]
        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid Contract Url.")]
        public string? ContractUrl { get; set; }
        [Range(1, int.MaxValue, ErrorMessage = "Please select a client.")]
        public int ClientId  { get; set; }

        public int IsActive { get; set; }
        
        public string InvoiceProjectID { get; set; }

        [Required(ErrorMessage = "Domain name is required")]
        public string applicationDomains { get; set; }

        public List<int> departmentIds { get; set; } = new List<int>();
    }
    public class AtLeastSelectThreeAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A value that is not an IList<SelectList> becomes null and fails like a missing list.
            // Exactly three items pass, while two fail.
            var selectedTech = value as IList<SelectList>;
            if (selectedTech == null || selectedTech.Count < 3)
            {
                return new ValidationResult(ErrorMessage ?? "At least 3 technologies must be selected.");
            }
            return ValidationResult.Success;
        }
    }
}
