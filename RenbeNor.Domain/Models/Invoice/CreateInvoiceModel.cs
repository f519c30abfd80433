/*
 * Input for creating an invoice: the month as text, client and department ids, the invoice HTML
 * and a due date, with no id.
 */
using System;

using RenbeNor.Domain.Common;

namespace RenbeNor.Domain.Models.Invoice
{
    public class CreateInvoiceModel
    {
        public string month { get; set; }
        public int clientId { get; set; }
        public string invoiceHtml { get; set; }
        public int departmentId { get; set; }
        public DateTime dueDate { get; set; }
    }
}
