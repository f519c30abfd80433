/*
 * Carries a lead id and its new description under the JSON names id and description.
 */
namespace RenbeNor.Domain.Models.Lead
{
    using Newtonsoft.Json;

    public class LeadUpdateBasicDetails
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }
}
