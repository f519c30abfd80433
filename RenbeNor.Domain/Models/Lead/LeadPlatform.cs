/*
 * Defines two response shapes: a message paired with an untyped result object, and per-platform
 * lead counts whose JSON names match the property names exactly.
 */
namespace RenbeNor.Domain.Models.Lead
{
    using Newtonsoft.Json;

    /// <summary>
    /// Model is typed object, so consumers must cast or inspect it to use the payload.
    /// </summary>
    public class UpdateLeadStatusModel
    {
        /// <summary>
        /// Gets or sets the message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the model
        /// </summary>
        public object Model { get; set; }
    }

    /// <summary>
    /// Counts are plain ints and stay 0 when a platform's key is absent from the JSON.
    /// </summary>
    public class LeadByPlatform
    {
        [JsonProperty("upworkAgencyCount")]
        public int upworkAgencyCount { get; set; }

        [JsonProperty("upworkFreelancerCount")]
        public int upworkFreelancerCount { get; set; }

        [JsonProperty("directCount")]
        public int directCount { get; set; }

        [JsonProperty("linkedInCount")]
        public int linkedInCount { get; set; }

        [JsonProperty("companyWebsiteCount")]
        public int companyWebsiteCount { get; set; }

        [JsonProperty("otherPlatformCount")]
        public int otherPlatformCount { get; set; }
    }
}
