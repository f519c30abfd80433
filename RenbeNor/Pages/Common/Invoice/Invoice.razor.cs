/*
 * Code-behind for a Blazor invoice page where users build, edit, lock and download client
 * invoices. Project rows are checked per row index into error dictionaries. The whole row list is
 * then wrapped with currency and GST, serialized to JSON, encrypted through Crypto and sent to
 * invoiceService, and the invoice list is reloaded after each successful save or update. A change
 * raised by adminService runs an authorization check against the IsAdminPMHOD policy before the
 * invoice and client lists reload. Computed properties give running totals that also count the row
 * still being typed.
 */
using Blazor.SubtleCrypto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using RenbeNor.Domain.Models.Invoice;
using RenbeNor.Domain.Models.Member;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.StaticData;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using System.Collections.Generic;
using System.Text.Json;

namespace RenbeNor.Pages.Common.Invoice
{

    public partial class Invoice : ComponentBase, IDisposable
    {
        #region Parameter
        /// <summary>
        /// Supplies SelectedDepartMent, which is converted to the departmentId sent with every
        /// create, update and lock request, and raises the OnChange event this page listens to.
        /// </summary>
        [Inject]
        private global::RenbeNor.Infrastructure.Services.Admin.AdminService adminService { get; set; }

        #endregion Parameter
        
        [Inject]
        private IAuthorizationService AuthorizationService { get; set; }
        
        [CascadingParameter(Name = "ManagerId")]
        public string managerId { get; set; }

        /// <summary>
        /// Attaches OnAdminChange to adminService.OnChange. It must be paired with Dispose, which
        /// removes the same handler; otherwise the service keeps calling into a disposed component.
        /// Each extra call adds another subscription, so one change would reload the lists once per
        /// subscription.
        /// </summary>
        private async Task ChangeEventAsync()
        {
            adminService.OnChange += OnAdminChange;
        }

        /// <summary>
        /// The event delegate returns void, so this adapter starts HandleOnChange without the
        /// raiser awaiting it.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();

        /// <summary>
        /// Removes the handler added in ChangeEventAsync so the service drops its reference to this
        /// component.
        /// </summary>
        public void Dispose()
        {
            adminService.OnChange -= OnAdminChange;
        }

        /// <summary>
        /// Rendering is gated by the shouldRender field. While it is false, the StateHasChanged
        /// calls in this class do not refresh the UI.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }

        /// <summary>
        /// Re-reads the current user on every change and reloads invoices and clients only if the
        /// IsAdminPMHOD policy succeeds. A user who fails the check keeps the stale lists and gets
        /// no re-render.
        /// </summary>
        private async Task HandleOnChange()
        {
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded)
            {

                await GetAllInvoice();
                await GetClientListByDepartment();
                // OnChange can be raised outside the renderer's synchronization context, so
                // StateHasChanged is marshalled through InvokeAsync.
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
            }

        }

        /// <summary>
        /// Errors are keyed by field name plus row index, so a missing projectName on row 2 is
        /// stored under "projectName_2". The dictionary is not cleared here; SaveInvoice clears it
        /// before looping over the rows.
        /// </summary>
        private void SaveInvoiceValidateNewProjectDetail(ProjectsDetail projectsDetail, int index)
        {


            if (string.IsNullOrWhiteSpace(projectsDetail.monthYear))
            {
                CreateInvoicefieldErrors[$"monthYear_{index}"] = "MonthYear is required.";
                
            }

            if (string.IsNullOrWhiteSpace(projectsDetail.projectName))
            {
                CreateInvoicefieldErrors[$"projectName_{index}"] = "ProjectName is required.";
               
            }

           

            // Zero passes this check; only values below zero are reported.
            if (projectsDetail.AmountInUsd < 0)
            {
                CreateInvoicefieldErrors[$"AmountInUsd_{index}"] = "must be non negative.";
               
            }
            if (projectsDetail.hourBilled < 0)
            {
                CreateInvoicefieldErrors[$"HoursBilled_{index}"] = "must be non negative.";

            }
            if (projectsDetail.hourlyRate < 0)
            {
                CreateInvoicefieldErrors[$"HourlyRate_{index}"] = "must be non negative.";

            }

            // Trim the values
            projectsDetail.monthYear = projectsDetail.monthYear?.Trim();
            projectsDetail.projectName = projectsDetail.projectName?.Trim();
            if (!string.IsNullOrEmpty(projectsDetail.module))
            {
                projectsDetail.module = projectsDetail.module.Trim();
            }
        }

        /// <summary>
        /// Applies the same rules as the create-side check, but writes into ViewInvoicefieldErrors,
        /// which UpdateInvoice inspects for the edited invoice's rows.
        /// </summary>
        private void ViewInvoiceValidateNewProjectDetail(ProjectsDetail projectsDetail, int index)
        {


            if (string.IsNullOrWhiteSpace(projectsDetail.monthYear))
            {
                ViewInvoicefieldErrors[$"monthYear_{index}"] = "MonthYear is required.";

            }

            if (string.IsNullOrWhiteSpace(projectsDetail.projectName))
            {
                ViewInvoicefieldErrors[$"projectName_{index}"] = "ProjectName is required.";

            }

          

            if (projectsDetail.AmountInUsd < 0)
            {
                ViewInvoicefieldErrors[$"AmountInUsd_{index}"] = "must be non negative.";

            }
            if (projectsDetail.hourBilled < 0)
            {
                ViewInvoicefieldErrors[$"HoursBilled_{index}"] = "must be non negative.";

            }
            if (projectsDetail.hourlyRate < 0)
            {
                ViewInvoicefieldErrors[$"HourlyRate_{index}"] = "must be non negative.";

            }

            // Trim the values
            projectsDetail.monthYear = projectsDetail.monthYear?.Trim();
            projectsDetail.projectName = projectsDetail.projectName?.Trim();
            if (!string.IsNullOrEmpty(projectsDetail.module))
            {
                projectsDetail.module = projectsDetail.module.Trim();
            }
        }

        /// <summary>
        /// Moves the pending row into invoiceHtmlDataList once it passes
        /// ValidateNewProjectDetailFromViewInvoice. If it fails, the errors are shown and nothing
        /// is added.
        /// </summary>
        private void AddNewRowInViewInvoice()
        {
            try
            {
                ValidateNewProjectDetailFromViewInvoice();
                if (validationErrors.Any())
                {
                    // Display error messages
                    StateHasChanged();
                    return;
                }
                if(newProjectDetailViewInvoice.AmountInUsd < 0)
                {
                newProjectDetailViewInvoice.AmountInUsd = newProjectDetailViewInvoice.hourBilled * newProjectDetailViewInvoice.hourlyRate;
                }
                IsViewInvoiceNewRowShow = false;
                invoiceHtmlDataList.Add(newProjectDetailViewInvoice);
                // After this assignment both fields refer to the same list object, so later
                // changes to one are visible through the other.
                invoiceHtmlTempDataStoreList = invoiceHtmlDataList;
                // A fresh instance means the next edit cannot change the row that was just added.
                newProjectDetailViewInvoice = new ProjectsDetail();
                StateHasChanged(); // Optional: Force UI update immediately
            }
            catch (Exception ex)
            {
                throw ex;

            }

        }
        /// <summary>
        /// Only one pending row exists, so keys carry no index. The dictionary is cleared first, so
        /// only errors from this attempt remain.
        /// </summary>
        private void ValidateNewProjectDetailFromViewInvoice()
        {
            validationErrors.Clear();


            if (string.IsNullOrWhiteSpace(newProjectDetailViewInvoice.monthYear))
            {
                validationErrors["monthYear"] = "MonthYear is required.";
            }

            if (string.IsNullOrWhiteSpace(newProjectDetailViewInvoice.projectName))
            {
                validationErrors["projectName"] = "ProjectName is required.";
            }

          
            if (newProjectDetailViewInvoice.AmountInUsd < 0)
            {
                validationErrors["AmountInUsd"] = "must be non negative.";
            }





        }

        /// <summary>
        /// Clears validationErrors and fieldErrors and replaces both pending rows.
        /// CreateInvoicefieldErrors and ViewInvoicefieldErrors are left as they are.
        /// </summary>
        private void ResetModel()
        {

            if (validationErrors.Any())
            {
                validationErrors.Clear();
            }
            if (fieldErrors.Any())
            {
                fieldErrors.Clear();
            }

            newProjectDetail = new ProjectsDetail();
            newProjectDetailViewInvoice = new ProjectsDetail();
            StateHasChanged();
        }

        /// <summary>
        /// Creates an invoice from projectsDetails. An empty list only shows a toast. Any row error
        /// stops the save before anything is encrypted or sent.
        /// </summary>
        private async Task SaveInvoice()
        {
            CreateInvoicefieldErrors.Clear();
            if (projectsDetails.Count > 0)
            {
                // Loop through all projectsDetails
                for (int index = 0; index < projectsDetails.Count; index++)
                {
                    var projectDetail = projectsDetails[index];
                    SaveInvoiceValidateNewProjectDetail(projectDetail, index);
                }
                if (CreateInvoicefieldErrors.Any())
                {
                    // Display error messages
                    StateHasChanged();
                    return;
                }
                // The GST value is taken from StoredGSTValue. It is stored alongside the rows in
                // the encrypted payload, not as a separate field of the request.
                decimal gstRate = StoredGSTValue;
                var invoiceData = new
                {
                    SelectedCurrency = selectedCurrency, // Pass the selected currency
                    GSTValue = gstRate, // Include the GST value
                    ProjectsDetails = projectsDetails // The list of project details
                };

                // Serialize the new structured object to a JSON string
                string invoiceHtmlData = JsonSerializer.Serialize(invoiceData);

                // Encrypt the new JSON-format string
                string encryptData = await EncryptInvoiceHtml(invoiceHtmlData);
                // month is the current month name from DateTime.Now, formatted in the current
                // culture. clientId and dueDate come from the page's selection fields.
                var createInvoiceModel = new CreateInvoiceModel
                {
                    month = DateTime.Now.ToString("MMMM"),
                    clientId = SelectedClientId,
                    invoiceHtml = encryptData,
                    departmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                    dueDate = DueDate
                };
                var response = await invoiceService.CreateInvoice(createInvoiceModel);
                // The invoice is created only when the response is non-null and Model is true. In
                // the else branch a null response shows a generic failure message.
                if (response != null && response.Model)
                {
                    CreateInvoicefieldErrors.Clear();
                    // The row lists are reset only on success, so a failed request leaves the
                    // user's rows in place for a retry.
                    tempDataprojectsDetails = new List<ProjectsDetail>();
                    projectsDetails = new List<ProjectsDetail>();
                    await GetAllInvoice();
                    isInvoiceCreate = false;
                    IsNewRowShow = false;
                    // Closes the modal through a JavaScript function that receives the modal
                    // element id.
                    await jsRuntime.InvokeVoidAsync("HideCreateInvoiceModal", "CreateInvoiceModal");
                    ToastService.ShowToast(response.Message, ToastType.Success);
                }
                else
                {
                    ToastService.ShowToast(response?.Message ?? new List<string> { "Failed to create invoice." }, ToastType.Failed);
                    return;
                }
                StateHasChanged();

            }
            else
            {
                ToastService.ShowToast("Please Add Record", ToastType.Failed);
            }



        }

        /// <summary>
        /// Validates every row of the opened invoice, then re-encrypts the edited rows with
        /// ViewInvoiceSelectedCurrency and ViewInvoiceGSTRate and sends them as an update.
        /// </summary>
        private async Task UpdateInvoice()
        {
            ViewInvoicefieldErrors.Clear();
            // Use a for loop to access the index
            for (int index = 0; index < invoiceHtmlDataList.Count; index++)
            {
                var projectDetail = invoiceHtmlDataList[index];
                ViewInvoiceValidateNewProjectDetail(projectDetail, index);
            }

            // validationErrors is also checked so that a pending invalid new row blocks the
            // update. ViewInvoicefieldErrors is cleared before the loop, so only errors from this
            // attempt are reported.
            if (ViewInvoicefieldErrors.Any() || validationErrors.Any())
            {
                StateHasChanged();
                return;
            }
            // Here the GST rate is a double taken from ViewInvoiceGSTRate, whereas the create path
            // uses a decimal. Both are written to the JSON as numbers.
            double gstRate = ViewInvoiceGSTRate;
            var invoiceData = new
            {
                SelectedCurrency = ViewInvoiceSelectedCurrency, // Pass the selected currency
                GSTValue = gstRate, // Include the GST value
                ProjectsDetails = invoiceHtmlDataList // The list of project details
            };

            // Serialize the new structured object to a JSON string
            string invoiceHtmlData = JsonSerializer.Serialize(invoiceData);
            string encryptData = await EncryptInvoiceHtml(invoiceHtmlData);
            // id, clientId and dueDate come from invoiceById, so the invoice being edited must
            // already be loaded into it; month is recomputed from the current date.
            UpdateInvoiceModel updateInvoice = new UpdateInvoiceModel
            {
                id = invoiceById.id,
                month = DateTime.Now.ToString("MMMM"),
                clientId = invoiceById.clientId,
                invoiceHtml = encryptData,
                departmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                dueDate = invoiceById.dueDate
            };
            var response = await invoiceService.UpdateInvoice(updateInvoice);
            if (response != null && response.Model)
            {
                await GetAllInvoice();
                await jsRuntime.InvokeVoidAsync("HideInvoiceViewModal", "InvoiceViewModal");
                ToastService.ShowToast(response.Message, ToastType.Success);
                ViewInvoicefieldErrors.Clear();
            }
            else
            {
                // The list is reloaded even on failure, so the grid shows what the server holds.
                await GetAllInvoice();
                ToastService.ShowToast(response?.Message ?? new List<string> { "Failed to update invoice." }, ToastType.Failed);
            }

            StateHasChanged();

        }

        /// <summary>
        /// Sends the requested lock status for the invoice. On success it reloads that invoice
        /// using invoiceById.clientId, so invoiceById must already hold the same invoice.
        /// Exceptions are turned into a failure toast.
        /// </summary>
        private async Task LockInvoice(int invoiceID, bool status)
        {
            try
            {

                LockInvoiceModel updateInvoice = new LockInvoiceModel
                {
                    id = invoiceID,
                    status = status,
                    departmentId = Convert.ToInt32(adminService.SelectedDepartMent)
                };
                var response = await invoiceService.LockInvoice(updateInvoice);
                if (response != null && response.Model)
                {
                    await GetInvoiceById(invoiceID, invoiceById.clientId);
                    await GetAllInvoice();
                    // Assigned after the reload, so the local copy shows the requested status
                    // whatever the reload returned.
                    invoiceById.status = status;


                    ToastService.ShowToast(response.Message, ToastType.Success);
                }

                StateHasChanged();
            }
            catch (Exception ex)
            {

                ToastService.ShowToast(ex.Message, ToastType.Failed);
            }
            finally
            {
                StateHasChanged();
            }
        }
        /// <summary>
        /// Passes the element id "InvoiceHtml" and the client name to the JavaScript function
        /// captureElementScreenshot. A JavaScript error arrives here as an exception and is shown
        /// as a toast.
        /// </summary>
        private async Task DownloadInvoice(string ClientName)
        {
            try
            {
                await jsRuntime.InvokeVoidAsync("captureElementScreenshot", "InvoiceHtml", ClientName);
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Failed);
            }

        }

        /// <summary>
        /// Encrypts the serialized invoice JSON through Blazor.SubtleCrypto and returns only the
        /// Value of the result, which is what gets stored as invoiceHtml.
        /// </summary>
        private async Task<string> EncryptInvoiceHtml(string InvoiceHtml)
        {
           

            var encrypted = await Crypto.EncryptAsync(InvoiceHtml);
            return encrypted.Value;
        }
        /// <summary>
        /// Reverses EncryptInvoiceHtml, turning a stored invoiceHtml value back into the JSON
        /// string.
        /// </summary>
        private async Task<string> DecryptInvoiceHtml(string InvoiceHtml)
        {


            return await Crypto.DecryptAsync(InvoiceHtml);
        }

        /// <summary>
        /// If the picked date parses and is later than searchInvoiceEndDate, the end date is moved
        /// up to it, so the search range is never inverted. Input that does not parse is ignored.
        /// </summary>
        private void ChangeHandle(ChangeEventArgs e)
        {
            if (DateTime.TryParse(e.Value.ToString(), out var ChangeEventArgsDate))
                if (searchInvoiceEndDate < ChangeEventArgsDate)
                   searchInvoiceEndDate = ChangeEventArgsDate;
          
        }

        // Total hours billed
        private double TotalHoursBilled => projectsDetails.Sum(r => r.hourBilled) + newProjectDetail.hourBilled;

        // Total amount in USD
        private double TotalAmountInUSD =>
            Math.Round(projectsDetails.Sum(r => r.AmountInUsd) + newProjectDetail.AmountInUsd, 2);

        // Grand total including GST
        private decimal GrandTotal =>
            Math.Round(projectsDetails.Sum(r => (decimal)r.AmountInUsd) + (decimal)newProjectDetail.AmountInUsd + GSTAmount, 2);

        /// <summary>
        /// Adds the pending row newProjectDetailViewInvoice to the saved rows, so the total updates
        /// while the user is still typing.
        /// </summary>
        private double TotalHoursBilledInViewInvoice =>
    invoiceHtmlDataList.Sum(r => r.hourBilled) + newProjectDetailViewInvoice.hourBilled;

        // Total amount in USD
        private double TotalAmountInUSDInViewInvoice =>
            Math.Round(invoiceHtmlDataList.Sum(r => r.AmountInUsd) + newProjectDetailViewInvoice.AmountInUsd, 2);

        /// <summary>
        /// ViewInvoiceGSTRate is a percentage: a total of 1000 at rate 18 gives 1000 * 18 / 100 =
        /// 180.
        /// </summary>
        private double CalculatedGST =>
    TotalAmountInUSDInViewInvoice * ViewInvoiceGSTRate / 100;

        /// <summary>
        /// Each amount is converted to decimal before summing and the result is rounded to 2
        /// places. With the example above, 1000 plus 180 GST gives 1180.00.
        /// </summary>
        private decimal ViewInvoiceGrandTotal =>
    Math.Round(invoiceHtmlDataList.Sum(r => (decimal)r.AmountInUsd) + (decimal)newProjectDetailViewInvoice.AmountInUsd + (decimal)CalculatedGST, 2);


    }
}
