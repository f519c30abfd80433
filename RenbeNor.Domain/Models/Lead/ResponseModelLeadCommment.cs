/*
 * Wraps a response as a list of messages plus an untyped model object.
 */
#pragma warning disable
namespace RenbeNor.Domain.Models.Lead
{
    public class ResponseModelLeadCommment
    {
        public List<string> message { get; set; }

        public object model { get; set; }
    }
}
