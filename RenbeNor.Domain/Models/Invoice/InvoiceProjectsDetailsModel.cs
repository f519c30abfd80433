/*
 * Describes invoice line items, one per project and module, each with billed hours, hourly rate
 * and a USD amount. The rows appear both as a list paired with invoice ids and inside the body
 * type, which adds currency and tax rate.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RenbeNor.Domain.Models.Project;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Models.Invoice
{
    public class InvoiceProjectsDetailsModel
    {
        public string invoiceIds { get; set; }
        public List<ProjectsDetail> projectsDetails { get; set; }
    }

    public class ProjectsDetail
    {
        /// <summary>
        /// Required rejects a null or empty monthYear or projectName. The numeric fields carry no
        /// validation.
        /// </summary>
        [Required(ErrorMessage = "requried")]
        public string monthYear { get; set; }
        public int projectId { get; set; }

        [Required(ErrorMessage = "requried")]
        public string projectName { get; set; }
        public string moduleId { get; set; }
        public string module { get; set; }
        public double hourBilled { get; set; }
        public double AmountInUsd { get; set; }
        public double hourlyRate { get; set; }
    }

    /// <summary>
    /// The decrypted invoice body, as the invoice page writes it: SelectedCurrency, GSTValue and
    /// ProjectsDetails.
    /// </summary>
    public class InvoiceDetailResponse
    {
        /// <summary>
        /// These are System.Text.Json attributes, so the key names apply only to that serializer,
        /// which matches them case-sensitively by default. An absent ProjectsDetails key leaves the
        /// initial empty list in place.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyName("ProjectsDetails")]
        public List<ProjectsDetail> EncyptedInvoiceDetails { get; set; } = new List<ProjectsDetail>();
        [System.Text.Json.Serialization.JsonPropertyName("SelectedCurrency")]
        public string Currency { get; set; }
        [System.Text.Json.Serialization.JsonPropertyName("GSTValue")]
        public double GSTRate { get; set; }
    }
}
