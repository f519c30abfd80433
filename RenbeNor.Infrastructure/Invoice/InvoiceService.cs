/*
 * Wraps the back end's Invoice endpoints for the UI. Each public method builds a relative endpoint
 * string, with ids and the department in the path or query, and hands it, with any body, to the
 * inherited GetAsync, PostAsync, PutAsync or DeleteAsync helper, returning that helper's
 * ResponseModel as it comes back. GetInvoice and GetInvoiceProjectsDetails both format their dates
 * through FormatQueryDate, so both send the same encoded form. No method reads or writes a field,
 * so calls need no particular order.
 */
using Microsoft.AspNetCore.Components.Forms;
using System.Globalization;
using System.Net.Http;
using System.Text.Json;
using RenbeNor.Application.Interfaces.IServices.Invoice;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Invoice;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels;
namespace RenbeNor.Infrastructure.Services.Invoice
{
    /// <summary>
    /// Client for the Invoice endpoints. Unlike LeadService, nothing here catches exceptions, so
    /// HTTP and parsing errors reach the caller.
    /// </summary>
    public class InvoiceService : ApiService, IInvoiceService
    {
        /// <summary>
        /// Holds the same factory instance that is also passed to the base constructor.
        /// </summary>
        public readonly IHttpClientFactory _httpClientFactory;
		public InvoiceService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
		{
			_httpClientFactory = httpClientFactory;
		}

		/// <summary>
		/// Reads a different endpoint from GetPaymentStatusInvoiceStatus, though both return
		/// InvoiceSelectItemModel lists.
		/// </summary>
		public async Task<ResponseModel<List<InvoiceSelectItemModel>>> GetPaymentStatusInvoiceStatusFilter()
        {
			string endpoint = "Invoice/GetInvoicePaymentStatusFilter";
			return await GetAsync<List<InvoiceSelectItemModel>>(endpoint.ToString());

        }

        /// <summary>
        /// Status is omitted from the query when null, so the server receives no status filter at
        /// all rather than an empty one.
        /// </summary>
        public async Task<ResponseModel<List<GetInvoiceModel>>> GetInvoice(string paymentStatus, bool? Status, int ClientID, DateTime fromDate, DateTime toDate,int depID)
        {
            if (Status == null)
            {
                // The dates are sent in the culture-invariant sortable format, and the values are
                // URL encoded.
                var endpoint = "Invoice?PaymentStatus=" + Uri.EscapeDataString(paymentStatus ?? string.Empty) + "&ClientId=" + ClientID + "&FromDate="+ FormatQueryDate(fromDate) + "&ToDate=" +  FormatQueryDate(toDate)+ "&DepartmentId=" + depID;
                return await GetAsync<List<GetInvoiceModel>>(endpoint);
            }
            else
            {
                // A non-null bool? concatenates as its value's text, so the query carries
                // "&Status=True" or "&Status=False".
                var endpoint = "Invoice?PaymentStatus=" + Uri.EscapeDataString(paymentStatus ?? string.Empty) + "&Status=" + Status + "&ClientId=" + ClientID + "&FromDate=" + FormatQueryDate(fromDate) + "&ToDate=" + FormatQueryDate(toDate) + "&DepartmentId=" + depID;
                return await GetAsync<List<GetInvoiceModel>>(endpoint);
            }
        }

        /// <summary>
        /// Create and update share the "Invoice" path and differ only by HTTP method: POST here,
        /// PUT in UpdateInvoice.
        /// </summary>
        public async Task<ResponseModel<bool>> CreateInvoice(CreateInvoiceModel createInvoice)
        {
            string endpoint = "Invoice";
            return await PostAsync<CreateInvoiceModel, bool>(endpoint, createInvoice);
        }

        public async Task<ResponseModel<bool>> UpdateInvoice(UpdateInvoiceModel updateInvoice)
        {
            string endpoint = "Invoice";
            return await PutAsync<UpdateInvoiceModel, bool>(endpoint, updateInvoice);
        }

        public async Task<ResponseModel<InvoiceByIdResponseModel>> GetInvoiceById(int InvoiceId,int DepartmentId)
        {
            // Example: InvoiceId 12 and DepartmentId 3 give "Invoice/12?departmentId=3", with the
            // id in the route path.
            string endpoint = "Invoice/"+InvoiceId+ "?departmentId=" + DepartmentId;
            return await GetAsync<InvoiceByIdResponseModel>(endpoint);
        }

        public async Task<ResponseModel<InvoiceProjectsDetailsModel>> GetInvoiceProjectsDetails(int ClientId, DateTime fromDate, DateTime toDate,int deptId)
        {
            // Unlike GetInvoice, this sends no payment status or status, and all four parameters
            // are always present.
            var endpoint= "Invoice/GetInvoiceProjectsDetails?ClientId="+ ClientId + "&FromDate="+FormatQueryDate(fromDate)+"&ToDate="+FormatQueryDate(toDate)+"&DepartmentId="+deptId;
            return await GetAsync<InvoiceProjectsDetailsModel>(endpoint);
        }

        private static string FormatQueryDate(DateTime date)
        {
            // Example: 5 March 2024 14:30 formats as 2024-03-05T14:30:00, with no time zone
            // offset, and escaping turns each colon into %3A, giving 2024-03-05T14%3A30%3A00.
            return Uri.EscapeDataString(date.ToString("s", CultureInfo.InvariantCulture));
        }

        public async Task<ResponseModel<List<InvoiceSelectItemModel>>> GetPaymentStatusInvoiceStatus()
        {
			string endpoint = "Invoice/GetPaymentStatuses";
			return await GetAsync<List<InvoiceSelectItemModel>>(endpoint);

		}

        public async Task<ResponseModel<bool>> DeleteInvoiceById(int InvoiceId, int DepartmentId)
        {
			// Unlike GetInvoiceById, the id goes in the query, e.g.
			// "Invoice/DeleteInvoiceById?id=12&departmentId=3".
			string endpoint = "Invoice/DeleteInvoiceById?id=" + InvoiceId + "&departmentId=" + DepartmentId;
			return await DeleteAsync<bool>(endpoint);
		}

        public async Task<ResponseModel<bool>> UpdateInvoicePaymentStatus(UpdateInvoicePaymentStatus updatePaymentStatus)
        {


			// Both this and LockInvoice call the same endpoint; the server decides what to change
			// from the body type sent.
			string endpoint = "Invoice/UpdatePaymentStatusOrLockStatus";
			return await PutAsync<UpdateInvoicePaymentStatus, bool>(endpoint, updatePaymentStatus);
		}

        public async Task<ResponseModel<bool>> LockInvoice(LockInvoiceModel lockInvoiceModel)
        {
			// This endpoint is shared with UpdateInvoicePaymentStatus, so a change to the URL in
			// one method has to be made in the other as well.
			string endpoint = "Invoice/UpdatePaymentStatusOrLockStatus";
			return await PutAsync<LockInvoiceModel, bool>(endpoint, lockInvoiceModel);
		}
    }
}
