/*
 * Holds a tag id and its text value, both as strings.
 */
namespace RenbeNor.Domain.Models.Lead
{
    public class OfferPeriod
    {
        public string TagId { get; set; }

        public string Value { get; set; }
    }
}
