/*
 * Holds a lead's summary fields (id, title, client, sales person, status, description, hiring
 * platform and assignee). Each field is mapped to a camelCase JSON name through Newtonsoft.Json
 * attributes.
 */
#pragma warning disable
namespace RenbeNor.Domain.Models.Lead
{
    using Newtonsoft.Json;

    public class LeadBasicDetails
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("leadTitle")]
        public string LeadTitle { get; set; }

        [JsonProperty("clientName")]
        public string ClientName { get; set; }

        [JsonProperty("salesPersonName")]
        public string SalesPersonName { get; set; }

        /// <summary>
        /// Status and platform are plain integers, so the JSON carries numeric codes rather than
        /// names.
        /// </summary>
        [JsonProperty("leadStatus")]
        public int LeadStatus { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("hiringPlatform")]
        public int HiringPlatform { get; set; }

        [JsonProperty("assignedTo")]
        public string AssignedTo { get; set; }
    }
}
