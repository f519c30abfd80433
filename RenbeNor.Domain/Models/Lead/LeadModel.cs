/*
 * Holds the input for a lead, with DataAnnotations rules that are checked during validation before
 * the values are used. Text fields marked Required fail when null, empty or whitespace only.
 * Integer selections use Range, so the default of 0, which an int keeps when nothing is chosen,
 * fails with the given message.
 */
#pragma warning disable
namespace RenbeNor.Domain.Models.Lead
{
    using System.ComponentModel.DataAnnotations;
    using RenbeNor.Domain.Models.Technology;

    public class LeadModel
    {
        public int LeadId { get; set; }

        [Required(ErrorMessage = "Lead title is required")]
        public string LeadTitle { get; set; }

        [Required(ErrorMessage = "Lead link is required")]
        public string LeadLink { get; set; }

        public string leadUrl { get; set; }

        [Required(ErrorMessage = "Sales person is required")]
        public string SalesPersonId { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Hiring platform is required")]
        public int HiringPlatform { get; set; }

        /// <summary>
        /// Unlike the other stage and status ranges, this one starts at 0, so 0 passes and only
        /// negative values fail.
        /// </summary>
        [Range(0, int.MaxValue, ErrorMessage = "Select sale stage")]
        public int SaleStage { get; set; }

        public int TechStage { get; set; }

        public int CallStage { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "Status is required")]
        public int LeadStatus { get; set; }

        [Required(ErrorMessage = "Client Name is required")]
        public string ClientName { get; set; }

        public string InterViewDoneBy { get; set; }

        public int FinalStage { get; set; }

        public string Skills { get; set; }

        public string ApplicationDomains { get; set; }

        /// <summary>
        /// Starts as an empty list, as does AssignedEmployeeId below, so code can add to it or
        /// enumerate it without a null check.
        /// </summary>
        public List<int> DepartmentIds { get; set; } = new List<int>();

        /// <summary>
        /// The offer is kept as text, and Required only checks that something was entered, not that
        /// it is a number.
        /// </summary>
        [Required(ErrorMessage = "Please enter an amount.")]
        public string FirstOfferValue { get; set; }

        public DateTime? CreatedDate { get; set; }

        public DateTime? UpdatedDate { get; set; }
        
        [Required(ErrorMessage = "Description is required")]
        public string Description { get; set; }

        [Required(ErrorMessage = "Country is required")]
        public string Country { get; set; }

        [Required(ErrorMessage = "Client Company name is required")]
        public string ClientCompanyName { get; set; }

        public int? ProfileId { get; set; }

        public List<string> AssignedEmployeeId { get; set; } = new List<string>();

        public IList<SelectList>? SelectedSkills { get; set; }
    }
}
