/*
 * Holds a project's display fields: ids, name, description, client, people, skills, departments,
 * URLs, notes and integer status codes. Only the sales person and the contract URL are validated.
 */
namespace RenbeNor.Domain.Models.Projects
{
    using System.ComponentModel.DataAnnotations;
    public class ProjectViewModel
    {
        public int Id { get; set; }

        public int ClientId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string ClientName { get; set; }

        public string CreatedBy { get; set; }

        public List<string> EmployeeList { get; set; }

        [Required(ErrorMessage = "Sales Person is required")]
        public string SalesPerson { get; set; }

        public string Skills { get; set; }

        public bool InterDepartment { get; set; }

        public string applicationDomains { get; set; }

        /// <summary>
        /// Starts as an empty list, so it is never null unless it is explicitly set to null.
        /// </summary>
        public List<int> departmentIds { get; set; } = new List<int>();

        public string Notes { get; set; }

        public string ProductionUrl { get; set; }
        
        public string CreatedTime { get; set; }

        public string UpdatedBy { get; set; }
        
        public string StageUrl { get; set; }

        public int IsBilling { get; set; }

        public int HiringStatus { get; set; }

        public int IsActive { get; set; }
        
        public int ProjectStatus { get; set; }
        public string InvoiceProjectID { get; set; }

        /// <summary>
        /// The pattern requires http or https, a host of letters, digits, dots or hyphens, an
        /// optional port and an optional slash path without spaces. A null or empty value passes.
        /// </summary>
        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid Contract Url")]
        public string? ContractUrl { get; set; }
    }
}
