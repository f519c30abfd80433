/*
 * Sets an invoice's status flag, identifying the invoice by id and department.
 */
namespace RenbeNor.Domain.Models.Invoice
{
    public class LockInvoiceModel
    {
        public int id { get; set; }
        public bool status { get; set; }
        public int departmentId { get; set; }
    }
}
