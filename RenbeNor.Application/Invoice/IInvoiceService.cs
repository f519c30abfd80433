/*
 * Declares invoice operations: filter lists, querying, create, update, lookup, delete, payment
 * status changes and locking. Each returns a ResponseModel asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.Invoice;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.Invoice;

public interface IInvoiceService
{
    Task<ResponseModel<List<InvoiceSelectItemModel>>> GetPaymentStatusInvoiceStatusFilter();
    /// <summary>
    /// Status is a nullable bool, so it can be passed as null. The client, date range and
    /// department are all required.
    /// </summary>
    Task<ResponseModel<List<GetInvoiceModel>>> GetInvoice(string paymentStatus, bool? Status, int ClientID, DateTime fromDate,DateTime toDate, int depID);
    Task<ResponseModel<bool>> CreateInvoice(CreateInvoiceModel createInvoice);
    Task<ResponseModel<bool>> UpdateInvoice(UpdateInvoiceModel createInvoice);
    /// <summary>
    /// Lookup and deletion both need the department id along with the invoice id.
    /// </summary>
    Task<ResponseModel<InvoiceByIdResponseModel>> GetInvoiceById(int InvoiceId,int DepartmentId);
    Task<ResponseModel<InvoiceProjectsDetailsModel>> GetInvoiceProjectsDetails(int ClientId, DateTime fromDate, DateTime toDate, int deptId);
    Task<ResponseModel<List<InvoiceSelectItemModel>>> GetPaymentStatusInvoiceStatus();
    Task<ResponseModel<bool>> DeleteInvoiceById(int InvoiceId,int DepartmentId);
    Task<ResponseModel<bool>> UpdateInvoicePaymentStatus(UpdateInvoicePaymentStatus updatePaymentStatus);
    Task<ResponseModel<bool>> LockInvoice(LockInvoiceModel lockInvoiceModel);
}
