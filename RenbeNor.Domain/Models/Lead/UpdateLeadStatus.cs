/*
 * Carries a lead id, a comment and the new integer status, bound to the JSON names leadId,
 * leadComment and leadStatus.
 */
namespace RenbeNor.Domain.Models.Lead
{
    using Newtonsoft.Json;

    public class UpdateLeadStatus
    {
        [JsonProperty("leadId")]
        public int LeadId { get; set; }

        [JsonProperty("leadComment")]
        public string LeadComment { get; set; }

        [JsonProperty("leadStatus")]
        public int LeadStatus { get; set; }
    }
}
