/*
 * Pairs a sales person's id with the name shown for it.
 */
namespace RenbeNor.Domain.Models.Lead
{
    public class LeadSalesPerson
    {
        public string SalePersonId { get; set; }

        public string SalePersonName { get; set; }
    }
}
