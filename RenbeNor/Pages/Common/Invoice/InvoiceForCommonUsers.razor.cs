/*
 * Backs an invoice page. On load it reads the user's department and roles, loads clients, filter
 * options and the invoice list, and hooks up two date pickers through JavaScript. To create an
 * invoice it fetches the chosen client's project rows for a date range, and lets the user edit
 * rows, add rows and pick a GST rate. To view an invoice it runs the stored invoice HTML through
 * DecryptInvoiceHtml and reads the result as JSON rows. Every amount edit calls CalculateGST with
 * the remembered StoredGSTValue, so GSTAmount follows the rows. Field errors sit in dictionaries,
 * keyed by field name and, for existing rows, by row index.
 */
using Blazor.SubtleCrypto;

using Blazored.LocalStorage;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;

using System.Security.Claims;
using System.Text.Json;

using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Application.Interfaces.IServices.Invoice;
using RenbeNor.Application.Interfaces.IServices.Payments;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Invoice;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Common;
using RenbeNor.Infrastructure.Services.Accounts;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.Invoice
{

    public partial class Invoice
    {
        /// <summary>
        /// Set by SetSelectedInvoiceId and read by DeleteInvoice. 0 means no invoice is chosen, and
        /// DeleteInvoice then does nothing. A successful delete does not reset it.
        /// </summary>
        private int selectedInvoiceId;
        /// <summary>
        /// The last GST percentage that CalculateGST parsed. Every recalculation passes it back as
        /// a string, so GSTAmount is updated without the rate being entered again. ResetGrandTotal
        /// sets it back to 0.
        /// </summary>
        private decimal StoredGSTValue;

        private AuthorizationResult _AuthorizationResult;

        /// <summary>
        /// Filled once in OnInitializedAsync from Helper.GetDepartmentIdAsync. The service calls
        /// below take the department from adminService.SelectedDepartMent instead.
        /// </summary>
        private string DepartmentId { get; set; }
        /// <summary>
        /// null means no invoice-status filter ("All"). true or false comes from
        /// OnInvoiceStatusChange, and GetInvoice passes the value on as is.
        /// </summary>
        private bool? FilterInvoiceStatus
        {
            get { return ccg; }
            set { ccg = value; }
        }
        /// <summary>
        /// Start of the range OnCreate uses to collect project rows. intializeDates sets it to the
        /// first day of the previous month.
        /// </summary>
        public DateTime createInvoiceStartDate { get; set; }
        /// <summary>
        /// Lower bound of the invoice search in GetInvoice. It starts on the same date as
        /// createInvoiceStartDate.
        /// </summary>
        public DateTime searchInvoiceStartDate { get; set; }
        [Inject]
        public ICryptoService Crypto { get; set; }
        /// <summary>
        /// Currency of the invoice being viewed. GetInvoiceById sets it from the JSON it reads, and
        /// OnViewInvoiceCurrencyChanged overwrites it with the user's choice.
        /// </summary>
        private string ViewInvoiceSelectedCurrency { get; set; }

        [Inject]
        public IClientService clientService { get; set; }
        [Inject]
        public ToastService ToastService { get; set; }

        [Inject]
        public IJSRuntime jsRuntime { get; set; }

        [Inject]
        public IInvoiceService invoiceService { get; set; }

        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject]
        private AuthenticationStateProvider _authenticationStateProvider { get; set; }

        /// <summary>
        /// The values of all role claims, joined with ", ". For example, two role claims A and B
        /// give "A, B". It stays null when the identity is not a ClaimsIdentity.
        /// </summary>
        private string userRole { get; set; }
        /// <summary>
        /// Order matters here. intializeDates must run before GetInvoice, which reads
        /// searchInvoiceStartDate, and the client list and filter options are loaded before the
        /// invoices.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            string DeptId = await Helper.GetDepartmentIdAsync(_authenticationStateProvider);
            DepartmentId = DeptId;
            var authState = await _authenticationStateProvider.GetAuthenticationStateAsync();
            ClaimsPrincipal user = authState.User;

            if (user.Identity is ClaimsIdentity claimsIdentity)
            {
                // Retrieve roles from the claims identity
                var roles = claimsIdentity.FindAll(ClaimTypes.Role)
                                           .Select(role => role.Value)
                                           .ToList();

                // Set the user role
                userRole = string.Join(", ", roles);
            }

            // Sets the default search start date before the first invoice query.
            intializeDates();
            await GetClientListByDepartment();
            await GetPaymentStatusInvoiceStatusFilter();
            await GetInvoice();
            await GetPaymentStatus();

            await ChangeEventAsync();
        }
        /// <summary>
        /// Each JavaScript setup call gets a DotNetObjectReference, so the script can call back
        /// into this component. The firstRender guard makes each call run only once per component
        /// instance, after the markup exists.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                await jsRuntime.InvokeVoidAsync("CreateInvoiceDateIssuedDatePicker", DotNetObjectReference.Create(this));
                await jsRuntime.InvokeVoidAsync("CreateInvoiceDueDateDatePicker", DotNetObjectReference.Create(this));
            }
        }
        /// <summary>
        /// Any day in month M gives the first day of month M-1. In January, AddMonths(-1) rolls
        /// back to December of the previous year. DateTime.Now means local server or browser time.
        /// </summary>
        private void intializeDates()
        {
            var currentDate = DateTime.Now;
            var firstDayOfCurrentMonth = new DateTime(currentDate.Year, currentDate.Month, 1);
            createInvoiceStartDate = firstDayOfCurrentMonth.AddMonths(-1);
            searchInvoiceStartDate = firstDayOfCurrentMonth.AddMonths(-1);
        }
        /// <summary>
        /// Returns the create form to its starting state. The due date goes to 15 days from now and
        /// the client list is emptied, then fetched again. StateHasChanged comes after the await so
        /// that the reloaded list is shown.
        /// </summary>
        private async void ClearForm()
        {
            intializeDates();
            CreateInvoicefieldErrors.Clear();
            SelectedClientId = 0;
            clientListValidation = false;
            GSTAmount = 0;
            showModuleColumn = false;
            showHourlyColumns = false;
            DueDate = DateTime.Now.AddDays(15);
            clientList = new List<SelectModel>();
            clientDetail = new ClientModel();
            projectsDetails = new List<ProjectsDetail>();
            await GetClientListByDepartment();
            isSaveBtnDisable = false;
            StateHasChanged();

        }

        /// <summary>
        /// Stored comma-separated in _invoiceIds and shown space-separated. Setting "1 2 3" stores
        /// "1,2,3", and reading gives back "1 2 3". The value set must not be null, because Replace
        /// is called on it.
        /// </summary>
        private string InvoiceIds
        {
            get { return _invoiceIds.Replace(",", " "); }
            set { _invoiceIds = value.Replace(" ", ","); }
        }

        /// <summary>
        /// Stores the raw dropdown value as the currency for the invoice being created.
        /// </summary>
        private void OnCurrencyChanged(ChangeEventArgs e)
        {
            selectedCurrency = e.Value.ToString();
        }

        /// <summary>
        /// Convert.ToInt32 throws FormatException on a non-numeric value. A positive id clears the
        /// previous client's details, project rows and invoice ids. Client details are not loaded
        /// here; OnCreate does that. Zero or a negative id only raises the client validation flag.
        /// </summary>
        private async void OnClientChange(ChangeEventArgs e)
        {
            string clientID = e.Value.ToString();
            SelectedClientId = Convert.ToInt32(clientID);
            if (SelectedClientId > 0)
            {
                clientDetail = new ClientModel();
                projectsDetails = new List<ProjectsDetail>();
                InvoiceIds = string.Empty;
                isSaveBtnDisable = false;
                clientListValidation = false;
            }
            else
            {
                clientListValidation = true;
            }
        }

        /// <summary>
        /// A null response or null Model gives an empty list, so the client dropdown never binds to
        /// null.
        /// </summary>
        public async Task GetClientListByDepartment()
        {
            var clientListResponse = await clientService.GetClientsByDepartmentAsync(adminService.SelectedDepartMent);
            if (clientListResponse != null && clientListResponse.Model != null)
            {
                clientList = clientListResponse.Model;
            }
            else
            {
                clientList = new List<SelectModel>();
            }
        }

        /// <summary>
        /// A null response leaves clientDetail as it was. A response whose Model is null sets
        /// clientDetail to null.
        /// </summary>
        public async Task GetClientDetailById(int ClientId)
        {
            ResponseModel1<ClientModel> client = await clientService.GetClientByIdAsync(ClientId);
            if (client != null)
            {
                clientDetail = client.Model;
            }
        }

        private void OnViewInvoiceCurrencyChanged(ChangeEventArgs e)
        {
            ViewInvoiceSelectedCurrency = e.Value.ToString();
        }
        private void ViewInvoiceAddNewRow()
        {
            IsViewInvoiceNewRowShow = true;
        }
        /// <summary>
        /// Returns an empty ClientModel instead of null when the response or its Model is missing.
        /// </summary>
        public async Task<ClientModel> ViewInvoiceGetClientDetailById(int ClientId)
        {
            ResponseModel1<ClientModel> client = await clientService.GetClientByIdAsync(ClientId);
            if (client != null && client.Model != null)
            {
                return client.Model;
            }
            return new ClientModel();
        }
        /// <summary>
        /// Queries with the current payment status, invoice status, client, date range and
        /// department filters. A null response leaves invoiceList as it was.
        /// </summary>
        public async Task GetInvoice()
        {
            var invoiceListResponse = await invoiceService.GetInvoice(FilterPaymentStatus, FilterInvoiceStatus, SearchSelectedClient, searchInvoiceStartDate, searchInvoiceEndDate, Convert.ToInt32(adminService.SelectedDepartMent));
            if (invoiceListResponse != null)
            {
                invoiceList = invoiceListResponse.Model;
            }
        }
        /// <summary>
        /// Reloads with whatever filters are set right now, not with the filters cleared.
        /// </summary>
        private async Task GetAllInvoice()
        {
            await GetInvoice();
        }
        private void SetSelectedInvoiceId(int id)
        {
            selectedInvoiceId = id;
        }
        /// <summary>
        /// On success it reloads the list first, so the toast appears over the updated table. A
        /// null or unsuccessful response shows no toast, but the page still re-renders.
        /// </summary>
        private async Task DeleteInvoice()
        {
            if (selectedInvoiceId != 0)
            {
                var response = await invoiceService.DeleteInvoiceById(selectedInvoiceId, Convert.ToInt32(adminService.SelectedDepartMent));

                if (response != null && response.Model)
                {
                    await GetAllInvoice();

                    ToastService.ShowToast(response.Message, ToastType.Success);
                }
                StateHasChanged();
            }
        }
        /// <summary>
        /// After the row is removed, GSTAmount is recomputed from TotalAmountInUSD at the stored
        /// rate. The same row is then removed from tempDataprojectsDetails, where it is found with
        /// Equals.
        /// </summary>
        private async void DeleteRowFromList(ProjectsDetail projects)
        {
            projectsDetails.Remove(projects);
            CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
            var tempRecord = tempDataprojectsDetails.FirstOrDefault(pd => pd.Equals(projects));
            if (tempRecord != null)
            {
                tempDataprojectsDetails.Remove(tempRecord);
            }
            StateHasChanged();
        }
        /// <summary>
        /// GetInvoiceById gives invoiceHtmlTempDataStoreList the same list object, so the row
        /// disappears through both names.
        /// </summary>
        private void DeleteRowFromViewInvoice(ProjectsDetail projects)
        {
            invoiceHtmlDataList.Remove(projects);
            StateHasChanged();
        }
        /// <summary>
        /// Only stores the choice. The list refreshes the next time GetInvoice runs.
        /// </summary>
        private void OnPaymentStatusFilterChange(ChangeEventArgs e)
        {
            string newValue = e.Value?.ToString();
            FilterPaymentStatus = newValue;
        }
        /// <summary>
        /// "All" clears the filter. Any other value must read as a boolean: "true" and "false" are
        /// accepted in any case, other text throws FormatException, and a null value gives false.
        /// </summary>
        private void OnInvoiceStatusChange(ChangeEventArgs e)
        {
            string newValue = e.Value?.ToString();
            if (newValue == "All") FilterInvoiceStatus = null;
            else
            {
                FilterInvoiceStatus = Convert.ToBoolean(newValue);
            }
        }
        /// <summary>
        /// Model is the success flag of the update. Success reloads the list and shows the server's
        /// message as a success toast. Failure shows the same message as an error.
        /// </summary>
        private async void OnPaymentStatusChange(GetInvoiceModel invoice, ChangeEventArgs e)
        {
            string paymentStatus = e.Value.ToString();
            var dataToUpdate = new UpdateInvoicePaymentStatus { id = invoice.id, paymentStatus = paymentStatus, departmentId = Convert.ToInt32(adminService.SelectedDepartMent) };
            var paymentStatusChangeresponse = await invoiceService.UpdateInvoicePaymentStatus(dataToUpdate);
            if (paymentStatusChangeresponse.Model)
            {
                await GetAllInvoice();
                ToastService.ShowToast(paymentStatusChangeresponse.Message, ToastType.Success);
            }
            else
            {
                ToastService.ShowToast(paymentStatusChangeresponse.Message, ToastType.Error);
            }
            StateHasChanged();
        }

        /// <summary>
        /// Stores the parsed client id for the next GetInvoice call. Non-numeric input throws
        /// FormatException.
        /// </summary>
        private void OnSerachClientChange(ChangeEventArgs e)
        {
            string ClientID = e.Value.ToString();
            SearchSelectedClient = Convert.ToInt32(ClientID);
        }

        /// <summary>
        /// Options for the payment and invoice status filter. A missing response or Model gives an
        /// empty list.
        /// </summary>
        public async Task GetPaymentStatusInvoiceStatusFilter()
        {
            var invoiceStatusResponse = await invoiceService.GetPaymentStatusInvoiceStatusFilter();
            if (invoiceStatusResponse != null && invoiceStatusResponse.Model != null)
            {
                invoicePaymentStatusFilterList = invoiceStatusResponse.Model;
            }
            else
            {
                invoicePaymentStatusFilterList = new List<InvoiceSelectItemModel>();
            }
        }
        /// <summary>
        /// Options for the status selector on each invoice row. OnPaymentStatusChange sends the
        /// selected option's value to the server.
        /// </summary>
        public async Task GetPaymentStatus()
        {
            var PaymentInvoiceStatus = await invoiceService.GetPaymentStatusInvoiceStatus();
            invoicePaymentStatusList = PaymentInvoiceStatus.Model;
        }
        /// <summary>
        /// Needs a client to be selected. It fetches that client's project rows between
        /// createInvoiceStartDate and createInvoiceEndDate for the current department. Client
        /// details are loaded only after rows arrive; the warning path returns early and skips
        /// them. With no client selected, the create form is cleared and an error toast is shown.
        /// </summary>
        private async Task OnCreate()
        {
            if (SelectedClientId > 0)
            {
                clientListValidation = false;
                var resp = await invoiceService.GetInvoiceProjectsDetails(SelectedClientId, createInvoiceStartDate, createInvoiceEndDate, Convert.ToInt32(adminService.SelectedDepartMent));

                // A missing response, Model or project list shows the warning instead.
                if (resp != null && resp.Model != null && resp.Model.projectsDetails != null)
                {
                    projectsDetails = resp.Model.projectsDetails;
                    // The setter turns any spaces in the returned ids into commas.
                    InvoiceIds = resp.Model.invoiceIds;
                    isSaveBtnDisable = true;
                }
                else
                {
                    // With a null response, the toast gets a null message.
                    ToastService.ShowToast(resp?.Message, ToastType.Warning);
                    return;
                }

                await GetClientDetailById(SelectedClientId);
            }
            else
            {
                clientListValidation = true;
                isSaveBtnDisable = false;
                clientDetail = new ClientModel();
                projectsDetails = new List<ProjectsDetail>();
                ToastService.ShowToast("Please select client", ToastType.Error);
            }
        }
        /// <summary>
        /// Clears the view form's errors, draft row and column toggles first, so nothing from a
        /// previously viewed invoice carries over. The modal opens only after the JSON has been
        /// read into rows, GST rate and currency. Any exception, from the services,
        /// DecryptInvoiceHtml or JSON parsing, ends as an error toast, and the modal is not opened.
        /// </summary>
        public async Task GetInvoiceById(int InvoiceId, int clientId)
        {
            validationErrors.Clear();
            ViewInvoicefieldErrors.Clear();
            newProjectDetailViewInvoice = new ProjectsDetail();
            IsViewInvoiceNewRowShow = false;
            ViewInvoiceShowHourlyColumns = false;
            ViewInvoiceShowModuleColumn = false;
            try
            {
                var invoiceResponse = await invoiceService.GetInvoiceById(InvoiceId, Convert.ToInt32(adminService.SelectedDepartMent));
                // This local variable hides the clientDetail field. Only viewInvoiceClientDetail
                // is set; the create form's client detail is left alone.
                var clientDetail = await ViewInvoiceGetClientDetailById(clientId);
                if (clientDetail != null)
                {
                    viewInvoiceClientDetail = clientDetail;
                    StateHasChanged();
                }
                if (invoiceResponse != null && invoiceResponse.Model != null)
                {
                    invoiceById = invoiceResponse.Model;
                    var decryptData = await DecryptInvoiceHtml(invoiceById.invoiceHtml);
                    if (decryptData != null)
                    {
                        // System.Text.Json matches property names case-sensitively by default.
                        // Malformed JSON throws JsonException, which the catch below turns into a
                        // toast.
                        InvoiceDetailResponse dataJson = JsonSerializer.Deserialize<InvoiceDetailResponse>(decryptData);
                        invoiceHtmlDataList = dataJson.EncyptedInvoiceDetails;
                        ViewInvoiceGSTRate = dataJson.GSTRate;
                        ViewInvoiceSelectedCurrency = dataJson.Currency;
                        // Both names now refer to the same list object, so edits made through one
                        // are seen through the other.
                        invoiceHtmlTempDataStoreList = invoiceHtmlDataList;
                        await jsRuntime.InvokeVoidAsync("showInvoiceModal", "#InvoiceModal");
                    }
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// projectsDetails is replaced with an empty list before ResetGrandTotal runs. The loop
        /// there therefore zeroes no rows, and only the stored rate, the draft row's amount and
        /// GSTAmount are reset.
        /// </summary>
        private async void OnHideCreateInvoice()
        {
            isSaveBtnDisable = false;
            GSTAmount = 0;
            clientDetail = new ClientModel();
            tempDataprojectsDetails = new List<ProjectsDetail>();
            fieldErrors.Clear();
            projectsDetails = new List<ProjectsDetail>();
            isInvoiceCreate = false;
            IsNewRowShow = false;
            newProjectDetail = new ProjectsDetail();
            ResetGrandTotal();
        }
        /// <summary>
        /// Zeroes every current row's amount and the draft row's amount. It also clears the stored
        /// GST rate, so later recalculations give 0 GST until a new rate is entered.
        /// </summary>
        private void ResetGrandTotal()
        {
            foreach (var detail in projectsDetails)
            {
                detail.AmountInUsd = 0;
            }
            StoredGSTValue = 0;
            newProjectDetail.AmountInUsd = 0;
            GSTAmount = 0;
            StateHasChanged();
        }
        /// <summary>
        /// Handles an edit to one row's amount. The error key includes the row index, for example
        /// "AmountInUsd_2", and is written to both the create and view error dictionaries. Input
        /// starting with "-" is rejected before parsing and the amount is kept. Parsable input sets
        /// the amount and recalculates GST. Blank input only clears errors. Other text, such as
        /// "abc", sets the amount to 0. double.TryParse uses the current culture.
        /// </summary>
        private void CalculateAmountToUsd(ProjectsDetail projectDetail, object value, int index)
        {
            string blur = $"AmountInUsd_{index}";

            if (value.ToString().StartsWith("-"))
            {
                CreateInvoicefieldErrors[blur] = $"must be non negative.";
                ViewInvoicefieldErrors[blur] = $"must be non negative.";
            }
            else
            {
                double amountInUSD = 0;
                bool result = double.TryParse(value.ToString(), out amountInUSD);
                if (result)
                {
                    if (amountInUSD >= 0)
                    {
                        if (CreateInvoicefieldErrors.ContainsKey(blur))
                        {
                            CreateInvoicefieldErrors.Remove(blur);
                        }
                        if (ViewInvoicefieldErrors.ContainsKey(blur))
                        {
                            ViewInvoicefieldErrors.Remove(blur);
                        }
                    }
                    projectDetail.AmountInUsd = amountInUSD;
                    CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
                    StateHasChanged();
                }
                else if (string.IsNullOrWhiteSpace(value.ToString()))
                {
                    if (CreateInvoicefieldErrors.ContainsKey(blur))
                    {
                        CreateInvoicefieldErrors.Remove(blur);
                    }
                    if (ViewInvoicefieldErrors.ContainsKey(blur))
                    {
                        ViewInvoicefieldErrors.Remove(blur);
                    }
                }
                else
                {
                    projectDetail.AmountInUsd = 0;
                    CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
                    StateHasChanged();
                }
                StateHasChanged();
            }
        }
        /// <summary>
        /// Hourly rate edit for one row; the key looks like "HourlyRate_3". Blank input clears
        /// errors and then fails to parse, so the amount becomes 0. A valid rate sets amount = rate
        /// × hours; for example, rate 25 with 8 hours gives 200. Non-numeric input sets the amount
        /// to 0 but keeps the old hourlyRate.
        /// </summary>
        private void CalculateHourlyRateAmountToUsd(ProjectsDetail projectDetail, object value, int index)
        {
            var blur = $"HourlyRate_{index}";
            if (value.ToString().StartsWith("-"))
            {
                CreateInvoicefieldErrors[blur] = $"must be non negative.";
                ViewInvoicefieldErrors[blur] = $"must be non negative.";
            }
            else
            {
                if (string.IsNullOrWhiteSpace(value.ToString()))
                {
                    if (CreateInvoicefieldErrors.ContainsKey(blur))
                    {
                        CreateInvoicefieldErrors.Remove(blur);
                    }
                    if (ViewInvoicefieldErrors.ContainsKey(blur))
                    {
                        ViewInvoicefieldErrors.Remove(blur);
                    }
                }

                double hourlyRate = 0;
                bool result = double.TryParse(value.ToString(), out hourlyRate);
                if (result)
                {
                    if (hourlyRate >= 0)
                    {
                        if (CreateInvoicefieldErrors.ContainsKey(blur))
                        {
                            CreateInvoicefieldErrors.Remove(blur);
                        }
                        if (ViewInvoicefieldErrors.ContainsKey(blur))
                        {
                            ViewInvoicefieldErrors.Remove(blur);
                        }
                        projectDetail.hourlyRate = hourlyRate;
                        projectDetail.AmountInUsd = hourlyRate * projectDetail.hourBilled;
                        CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
                        StateHasChanged();
                    }
                }
                else
                {
                    projectDetail.AmountInUsd = 0;
                    CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
                    StateHasChanged();
                }
            }
        }
        /// <summary>
        /// Hours edit for one row; the key looks like "HoursBilled_1". The amount is always
        /// recomputed from the stored hourBilled and hourlyRate. Unparsable input keeps the old
        /// hours, so with 8 hours and rate 25 typing "x" still gives 200. Blank input clears the
        /// error but also keeps the old hours.
        /// </summary>
        private void CalculateHoursBilledAmountToUsd(ProjectsDetail projectDetail, object value, int index)
        {
            var blur = $"HoursBilled_{index}";
            if (value.ToString().StartsWith("-"))
            {
                CreateInvoicefieldErrors[blur] = $"must be non negative.";
                ViewInvoicefieldErrors[blur] = $"must be non negative.";
            }
            else
            {
                double hoursBilled = 0;
                bool result = double.TryParse(value.ToString(), out hoursBilled);
                if (result)
                {
                    if (hoursBilled >= 0)
                    {
                        if (CreateInvoicefieldErrors.ContainsKey(blur))
                        {
                            CreateInvoicefieldErrors.Remove(blur);
                        }
                        if (ViewInvoicefieldErrors.ContainsKey(blur))
                        {
                            ViewInvoicefieldErrors.Remove(blur);
                        }
                        projectDetail.hourBilled = hoursBilled;
                    }
                }
                if (string.IsNullOrWhiteSpace(value.ToString()))
                {
                    if (CreateInvoicefieldErrors.ContainsKey(blur))
                    {
                        CreateInvoicefieldErrors.Remove(blur);
                    }
                    if (ViewInvoicefieldErrors.ContainsKey(blur))
                    {
                        ViewInvoicefieldErrors.Remove(blur);
                    }
                }

                projectDetail.AmountInUsd = projectDetail.hourBilled * projectDetail.hourlyRate;
                CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
                StateHasChanged();
            }
        }
        /// <summary>
        /// The rate is a percentage. For example, a total of 200 with "18" gives 200 × 18 / 100 =
        /// 36. A rate that fails to parse sets GSTAmount to 0 and keeps the previous
        /// StoredGSTValue.
        /// </summary>
        private void CalculateGST(ChangeEventArgs e)
        {
            decimal gstPercent;
            if (decimal.TryParse(e.Value?.ToString(), out gstPercent))
            {
                StoredGSTValue = gstPercent;
                GSTAmount = Convert.ToDecimal(TotalAmountInUSD) * gstPercent / 100;
            }
            else
            {
                GSTAmount = 0;
            }
        }
        /// <summary>
        /// Hours edit for a single draft row. Errors use the fixed key "HourBilled", with no row
        /// index, in fieldErrors and validationErrors. As with existing rows, the amount is
        /// recomputed from the stored hours × rate, so input that fails to parse keeps the previous
        /// hours.
        /// </summary>
        private void CalculateNewRecordHoursBilledAmountToUsd(ProjectsDetail newProjectDetail, object value)
        {
            if (value.ToString().StartsWith("-"))
            {
                fieldErrors["HourBilled"] = $"must be non negative.";
                validationErrors["HourBilled"] = $"must be non negative.";
            }
            else
            {
                double hoursBilled = 0;
                bool result = double.TryParse(value.ToString(), out hoursBilled);
                if (result)
                {
                    if (hoursBilled >= 0)
                    {
                        if (fieldErrors.ContainsKey("HourBilled"))
                        {
                            fieldErrors.Remove("HourBilled");
                        }
                        if (validationErrors.ContainsKey("HourBilled"))
                        {
                            validationErrors.Remove("HourBilled");
                        }
                        newProjectDetail.hourBilled = hoursBilled;
                    }
                }
                if (string.IsNullOrWhiteSpace(value.ToString()))
                {
                    if (fieldErrors.ContainsKey("HourBilled"))
                    {
                        fieldErrors.Remove("HourBilled");
                    }
                    if (validationErrors.ContainsKey("HourBilled"))
                    {
                        validationErrors.Remove("HourBilled");
                    }
                }

                newProjectDetail.AmountInUsd = newProjectDetail.hourBilled * newProjectDetail.hourlyRate;
                CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
                StateHasChanged();
            }
        }
        /// <summary>
        /// Rate edit for the draft row. Input that fails to parse, blank included, clears the
        /// "HourlyRate" errors and keeps the old rate. The amount is then recomputed from the
        /// stored hours and rate.
        /// </summary>
        private void CalculateNewRecordHourlyRateAmountToUsd(ProjectsDetail newProjectDetail, object value)
        {
            if (value.ToString().StartsWith("-"))
            {
                fieldErrors["HourlyRate"] = $"must be non negative.";
                validationErrors["HourlyRate"] = $"must be non negative.";
            }
            else
            {
                double hourlyRate = 0;
                bool result = double.TryParse(value.ToString(), out hourlyRate);
                if (result)
                {
                    if (hourlyRate >= 0)
                    {
                        if (fieldErrors.ContainsKey("HourlyRate"))
                        {
                            fieldErrors.Remove("HourlyRate");
                        }
                        if (validationErrors.ContainsKey("HourlyRate"))
                        {
                            validationErrors.Remove("HourlyRate");
                        }
                    }
                    newProjectDetail.hourlyRate = hourlyRate;
                }
                else
                {
                    if (fieldErrors.ContainsKey("HourlyRate"))
                    {
                        fieldErrors.Remove("HourlyRate");
                    }
                    if (validationErrors.ContainsKey("HourlyRate"))
                    {
                        validationErrors.Remove("HourlyRate");
                    }
                }

                newProjectDetail.AmountInUsd = newProjectDetail.hourBilled * newProjectDetail.hourlyRate;
                CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
                StateHasChanged();
            }
        }
        /// <summary>
        /// Amount edit for the draft row. Input that fails to parse clears the "AmountInUsd" errors
        /// and keeps the previous amount. GST is recalculated either way.
        /// </summary>
        private void CalculateNewRecordAmountToUsd(ProjectsDetail newProjectDetail, object value)
        {
            if (value.ToString().StartsWith("-"))
            {
                fieldErrors["AmountInUsd"] = $"must be non negative.";
                validationErrors["AmountInUsd"] = $"must be non negative.";
            }
            else
            {
                double amountInUSD = 0;
                bool result = double.TryParse(value.ToString(), out amountInUSD);
                if (result)
                {
                    newProjectDetail.AmountInUsd = amountInUSD;
                    if (amountInUSD >= 0)
                    {
                        if (fieldErrors.ContainsKey("AmountInUsd"))
                        {
                            fieldErrors.Remove("AmountInUsd");
                        }
                        if (validationErrors.ContainsKey("AmountInUsd"))
                        {
                            validationErrors.Remove("AmountInUsd");
                        }
                    }
                }
                else
                {
                    if (fieldErrors.ContainsKey("AmountInUsd"))
                    {
                        fieldErrors.Remove("AmountInUsd");
                    }
                    if (validationErrors.ContainsKey("AmountInUsd"))
                    {
                        validationErrors.Remove("AmountInUsd");
                    }
                }
                newProjectDetail.AmountInUsd = newProjectDetail.AmountInUsd;
                CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
                StateHasChanged();
            }
        }
        /// <summary>
        /// Toggles the hourly columns. Whether they are being shown or hidden, every row's amount
        /// is overwritten with hours × rate, so a row typed as 500 with 0 hours becomes 0.
        /// </summary>
        private void OnShowHourlyColumnsChanged()
        {
            showHourlyColumns = !showHourlyColumns;
            foreach (var projectDetail in projectsDetails)
            {
                projectDetail.AmountInUsd = projectDetail.hourBilled * projectDetail.hourlyRate;
            }
            CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
        }
        /// <summary>
        /// The same overwrite for the rows of the invoice being viewed. GST is recalculated with
        /// StoredGSTValue, not with ViewInvoiceGSTRate.
        /// </summary>
        private void CalculateTotalAmount()
        {
            ViewInvoiceShowHourlyColumns = !ViewInvoiceShowHourlyColumns; // Toggle visibility
            foreach (var projectDetail in invoiceHtmlDataList)
            {
                projectDetail.AmountInUsd = projectDetail.hourBilled * projectDetail.hourlyRate;
            }
            CalculateGST(new ChangeEventArgs { Value = StoredGSTValue.ToString() });
        }
        /// <summary>
        /// A draft row can be opened only once a client id is set; 0 gives an error toast.
        /// </summary>
        private void InsertNewRow()
        {
            if(SelectedClientId == 0)
            {
                ToastService.ShowToast("Please select client", ToastType.Error);
            }
            else
                IsNewRowShow = true;
        }
        /// <summary>
        /// Clears the "projectName_{index}" error for a create-table row once its name is not
        /// blank. A blank name keeps the error.
        /// </summary>
        private void ClearValidationError(string projectName, int index)
        {
            if (!string.IsNullOrWhiteSpace(projectName))
            {
                string blur = $"projectName_{index}";
                if (CreateInvoicefieldErrors.ContainsKey(blur))
                {
                    CreateInvoicefieldErrors.Remove(blur);
                }
            }
        }
        /// <summary>
        /// The same clearing for the view table's errors, keyed the same way.
        /// </summary>
        private void ClearViewInvoiceValidationError(string projectName, int index)
        {
            if (!string.IsNullOrWhiteSpace(projectName))
            {
                string blur = $"projectName_{index}";
                if (ViewInvoicefieldErrors.ContainsKey(blur))
                {
                    ViewInvoicefieldErrors.Remove(blur);
                }
            }
        }
        /// <summary>
        /// Clears the draft row's "monthYear" error once the month is not blank.
        /// </summary>
        private void ClearNewValidationErrorForMonth(string month)
        {
            if (!string.IsNullOrWhiteSpace(month))
            {
                if (fieldErrors.ContainsKey("monthYear"))
                {
                    fieldErrors.Remove("monthYear");
                }
            }
        }
        /// <summary>
        /// Clears the draft row's "projectName" error once the given text is not blank.
        /// </summary>
        private void ClearNewValidationErrorForProject(string month)
        {
            if (!string.IsNullOrWhiteSpace(month))
            {
                if (fieldErrors.ContainsKey("projectName"))
                {
                    fieldErrors.Remove("projectName");
                }
            }
        }
        /// <summary>
        /// Clears the "monthYear" error for the view table's draft row.
        /// </summary>
        private void ClearNewViewInvoiceValidationErrorForMonth(string month)
        {
            if (!string.IsNullOrWhiteSpace(month))
            {
                if (validationErrors.ContainsKey("monthYear"))
                {
                    validationErrors.Remove("monthYear");
                }
            }
        }
        /// <summary>
        /// Clears the "projectName" error for the view table's draft row.
        /// </summary>
        private void ClearNewViewInvoiceValidationErrorForProject(string month)
        {
            if (!string.IsNullOrWhiteSpace(month))
            {
                if (validationErrors.ContainsKey("projectName"))
                {
                    validationErrors.Remove("projectName");
                }
            }
        }
        /// <summary>
        /// Validation runs first, and any error stops the add. Trimming month and project is safe
        /// because validation has already rejected null and blank values. If hours or rate is
        /// positive, the typed amount is replaced by hours × rate; for example, 4 hours at rate 0
        /// gives 0. The same object goes into both lists. A new draft object is then created, so
        /// later edits do not change the row just added.
        /// </summary>
        private void AddNewRow()
        {
            try
            {
                ValidateNewProjectDetail();
                if (fieldErrors.Any())
                {
                    StateHasChanged();
                    return;
                }
                newProjectDetail.monthYear = newProjectDetail.monthYear.Trim();
                newProjectDetail.projectName = newProjectDetail.projectName.Trim();
                if (!string.IsNullOrEmpty(newProjectDetail.module))
                {
                    newProjectDetail.module = newProjectDetail.module.Trim();
                }
                if (newProjectDetail.hourBilled > 0 || newProjectDetail.hourlyRate > 0)
                {
                    newProjectDetail.AmountInUsd = newProjectDetail.hourBilled * newProjectDetail.hourlyRate;
                }


                IsNewRowShow = false;
                projectsDetails.Add(newProjectDetail);
                tempDataprojectsDetails.Add(newProjectDetail);
                newProjectDetail = new ProjectsDetail();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// fieldErrors is cleared first, so errors from an earlier draft go away. It checks the
        /// required month and project name and that amount, hours and rate are not negative. Only
        /// the create draft and fieldErrors are covered here.
        /// </summary>
        private void ValidateNewProjectDetail()
        {
            fieldErrors.Clear();
            if (string.IsNullOrWhiteSpace(newProjectDetail.monthYear))
            {
                fieldErrors["monthYear"] = "MonthYear is required.";
            }
            if (string.IsNullOrWhiteSpace(newProjectDetail.projectName))
            {
                fieldErrors["projectName"] = "ProjectName is required.";
            }
            if (newProjectDetail.AmountInUsd < 0)
            {
                fieldErrors["AmountInUsd"] = "must be non negative.";
            }
            if (newProjectDetail.hourBilled < 0)
            {
                fieldErrors["HourBilled"] = "must be non negative.";
            }
            if (newProjectDetail.hourlyRate < 0)
            {
                fieldErrors["HourlyRate"] = "must be non negative.";
            }
        }
    }
}
