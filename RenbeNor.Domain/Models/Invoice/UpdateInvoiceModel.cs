/*
 * Invoice update inputs: a full replacement carrying id, content, status, payment status and due
 * date, and a narrower payment-status change.
 */
using Newtonsoft.Json;
using System;

namespace RenbeNor.Domain.Models.Invoice
{
    public class UpdateInvoiceModel
    {
        public int id { get; set; }
        public string month { get; set; }
        public int clientId { get; set; }
        public string invoiceHtml { get; set; }
        public int departmentId { get; set; }
        public bool status { get; set; }
        public string paymentStatus { get; set; }
        public DateTime dueDate { get; set; }
    }

    /// <summary>
    /// Carries only the id, department and paymentStatus, without the invoice HTML or other fields.
    /// </summary>
    public class UpdateInvoicePaymentStatus
    {
        public int id { get; set; }
        public string paymentStatus { get; set; }
        public int departmentId { get; set; }
    }
}
