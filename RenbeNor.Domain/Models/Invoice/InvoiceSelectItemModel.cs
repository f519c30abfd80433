/*
 * Holds a value and display text pair, and the only constructor requires both.
 */
namespace RenbeNor.Domain.Models.Invoice
{
    public class InvoiceSelectItemModel
    {
        public string Value { get; set; }
        public string Text { get; set; }

        public InvoiceSelectItemModel(string value, string text)
        {
            Value = value;
            Text = text;
        }
    }
}
