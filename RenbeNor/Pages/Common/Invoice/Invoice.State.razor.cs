/*
 * Holds the invoice page component's state as fields and properties with their starting values.
 * The state covers client and payment-status select lists, invoice and project detail lists,
 * selected ids and dates, separate error dictionaries for each form, two currency-code-to-symbol
 * maps, and flags for column display, saving and rendering. Each component instance gets its own
 * fresh copies of these defaults.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using System.Net.Http;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Invoice;
using RenbeNor.Domain.Resources;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.Invoice
{
    public partial class Invoice : ComponentBase
    {
        public List<SelectModel> clientList { get; set; } = new List<SelectModel>();
        public bool isInvoiceCreate { get; set; } = false;
        /// <summary>
        /// DateTime.Now is read when the instance is constructed, in local time, so both end dates
        /// start at that moment rather than at midnight.
        /// </summary>
        public DateTime createInvoiceEndDate { get; set; } = DateTime.Now;
        public DateTime searchInvoiceEndDate { get; set; } = DateTime.Now;
        /// <summary>
        /// Both client selections start at 0 and, being int, can never be null.
        /// </summary>
        private int SelectedClientId { get; set; } = 0;
        private int SearchSelectedClient { get; set; } = 0;
        private bool IsNewRowShow = false;
        private bool IsViewInvoiceNewRowShow = false;
        /// <summary>
        /// GSTAmount is decimal while ViewInvoiceGSTRate is double, so any arithmetic combining
        /// them needs an explicit cast.
        /// </summary>
        private decimal GSTAmount = 0;
        private double ViewInvoiceGSTRate { get; set; } = 0;
        public List<InvoiceSelectItemModel> invoicePaymentStatusFilterList { get; set; } = new();
        public List<InvoiceSelectItemModel> invoicePaymentStatusList { get; set; } = new();
        public List<GetInvoiceModel> invoiceList { get; set; } = new();
        public List<ProjectsDetail> projectsDetails { get; set; } = new List<ProjectsDetail>();
        public List<ProjectsDetail> tempDataprojectsDetails { get; set; } = new List<ProjectsDetail>();
        public List<ProjectsDetail> invoiceHtmlDataList { get; set; } = new List<ProjectsDetail>();
        public List<ProjectsDetail> invoiceHtmlTempDataStoreList { get; set; } = new List<ProjectsDetail>();
        public ProjectsDetail newProjectDetail { get; set; } = new ProjectsDetail();
        public ProjectsDetail newProjectDetailViewInvoice { get; set; } = new ProjectsDetail();
        /// <summary>
        /// The default "USD" is a key in both symbol maps, so looking it up yields "$".
        /// </summary>
        private string selectedCurrency = "USD";
        public ClientModel clientDetail { get; set; } = new ClientModel();
        public ClientModel viewInvoiceClientDetail { get; set; } = new ClientModel();
        public InvoiceByIdResponseModel invoiceById { get; set; } = new InvoiceByIdResponseModel();
        public double newHourlyRate { get; set; } = 0;
        public DateTime DateIssued { get; set; } = DateTime.Now;
        /// <summary>
        /// DueDate reads DateTime.Now separately from DateIssued, so it falls 15 days and a few
        /// ticks later. For example, if the instance is created at 10:00 on the 1st, DueDate is
        /// about 10:00 on the 16th.
        /// </summary>
        public DateTime DueDate { get; set; } = DateTime.Now.AddDays(15);
        /// <summary>
        /// The payment-status filter is a string, starting at "0".
        /// </summary>
        private string FilterPaymentStatus { get; set; } = "0";
        private Dictionary<string, string> fieldErrors = new Dictionary<string, string>();
        private Dictionary<string, string> CreateInvoicefieldErrors = new Dictionary<string, string>();
        private Dictionary<string, string> ViewInvoicefieldErrors = new Dictionary<string, string>();
        private Dictionary<string, string> ViewInvoicenewfieldErrors = new Dictionary<string, string>();
        private Dictionary<string, string> validationErrors = new Dictionary<string, string>();

        // Dictionary to map currency codes to symbols
        private Dictionary<string, string> currencySymbols = new Dictionary<string, string>
        {
            { "USD", "$" },
            { "INR", "₹" },
            { "ASD", "A$" },
            { "EURO", "€" }
        };

        /// <summary>
        /// This map has the same entries as currencySymbols but is a separate instance, so editing
        /// one leaves the other unchanged. Both use the default case-sensitive comparer, so "usd"
        /// is not found. Indexing a missing code throws KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> viewInvoiceCurrencySymbols = new Dictionary<string, string>
        {
            { "USD", "$" },
            { "INR", "₹" },
            { "ASD", "A$" },
            { "EURO", "€" }
        };

        private string _invoiceIds = string.Empty;
        private bool showModuleColumn = false; // Controls the display of the Module column
        private bool showHourlyColumns = false; // Controls the display of the Hourly-related columns

        private bool ViewInvoiceShowModuleColumn = false; // Controls the display of the Module column
        private bool ViewInvoiceShowHourlyColumns = false; // Controls the display of the Hourly-related columns
        private bool isSaveBtnDisable = false;
        private bool clientListValidation = false;
        private bool shouldRender = true;
    }
}
