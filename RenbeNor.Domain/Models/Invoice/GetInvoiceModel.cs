/*
 * Invoice read shapes: a list row, and the full single-invoice record that adds the invoice HTML,
 * creator, approver and department id.
 */
using Newtonsoft.Json;
using System;

namespace RenbeNor.Domain.Models.Invoice
{
    /// <summary>
    /// status (a bool) and paymentStatus (a string) are independent fields, so setting one does not
    /// change the other.
    /// </summary>
    public class GetInvoiceModel
    {
        public int id { get; set; }
        public int clientId { get; set; }
        public string clientName { get; set; }
        public string month { get; set; }
        public string departmentName { get; set; }
        public DateTime generatedDate { get; set; }
        public DateTime dueDate { get; set; }
        public string paymentStatus { get; set; }
        public bool status { get; set; }
    }

    /// <summary>
    /// Carries every UpdateInvoiceModel field, plus generatedDate, clientName, createdBy and
    /// approvedBy.
    /// </summary>
    public class InvoiceByIdResponseModel
    {
        public int id { get; set; }
        public string month { get; set; }
        public DateTime generatedDate { get; set; }
        public int clientId { get; set; }
        public string clientName { get; set; }
        public string invoiceHtml { get; set; }
        public int departmentId { get; set; }
        public string createdBy { get; set; }
        public bool status { get; set; }
        public string paymentStatus { get; set; }
        public DateTime dueDate { get; set; }
        public string approvedBy { get; set; }
    }
}
