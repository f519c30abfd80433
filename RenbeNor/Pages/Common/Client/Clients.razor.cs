/*
 * A Blazor page, built directly with RenderTreeBuilder, that shows one page of clients from
 * IClientService both as cards and as a table. It offers server-side search, sorting by name, a
 * page-size choice and paging, and it adds, edits and deletes clients through off-canvas forms and
 * a confirmation popup. Every list change goes through GetClients, which sends the paging, search
 * and sort state to the service along with the manager and department selected in AdminService. It
 * then fills each client's department name from the departments loaded earlier. The add and edit
 * forms bind to the CreateClient and UpdateClient objects of one ClientVM. The page subscribes to
 * AdminService.OnChange at start-up so it can reload, drops that subscription in Dispose, and can
 * export the current page to an Excel file downloaded through JS interop.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using OfficeOpenXml;
using System.Drawing;
using System.Linq.Expressions;
using RenbeNor.Application.Constants.Application;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Constant;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Client;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using RenbeNor.Pages.EmployeeStatus.ValidationHelpers;
namespace RenbeNor.Pages.Common.Client
{
    /// <summary>
    /// Both attributes apply: the user must be signed in and must also satisfy the IsAdminBDMPMHOD
    /// policy. HandleOnChange checks a separate policy, IsAdminPMHOD, before it reloads data.
    /// </summary>
    [Authorize]
    [Authorize(Policy = "IsAdminBDMPMHOD")]
    [Layout(typeof(_managerLayout))]
    [Route("/Client/Clients")]
    public class Clients : ComponentBase, IDisposable
    {
        [Inject]
        protected IClientService clientService { get; set; }
        [Inject]
        protected IDepartmentService departmentService { get; set; }
        [Inject] protected IJSRuntime JSRuntime { get; set; }
        [Inject]
        private ToastService ToastService { get; set; }
        [Inject]
        private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        /// <summary>
        /// Supplies the selected manager and department that every client query sends, and raises
        /// OnChange, which this page handles until Dispose removes the handler.
        /// </summary>
        [Inject]
        private AdminService adminService { get; set; }
        [Inject]
        private IAuthorizationService AuthorizationService { get; set; }
        [CascadingParameter(Name = "ManagerId")]
        public string managerId { get; set; }
        /// <summary>
        /// Captured only from the add-client form; OnAfterRenderAsync uses it to attach the custom
        /// field CSS provider to that form's EditContext.
        /// </summary>
        public EditForm _EditForm { get; set; }
        /// <summary>
        /// Shared by the forms and the list: CreateClient is bound to the add form, UpdateClient to
        /// the edit form, and Departments feeds both department dropdowns and the department names
        /// shown in the list.
        /// </summary>
        private ClientVM Client = new ClientVM();
        /// <summary>
        /// Created on the first render in OnAfterRenderAsync. Closing the off-canvas panels, the
        /// Excel download and the view call all go through it, so they rely on that render having
        /// happened.
        /// </summary>
        private JSInterop jsInterop;
        private JSInterop JsInterop { get; set; }
        /// <summary>
        /// Feeds the popup's ShowConfirmation parameter; ConfirmClients sets it, DeleteClientAsync
        /// clears it and OnCloseClick toggles it.
        /// </summary>
        private bool ShowDeleteConfirmationModal { get; set; } = false;
        /// <summary>
        /// Sent as PageSize and used for all page arithmetic; the default of 50 matches the option
        /// marked selected in the Show entries list.
        /// </summary>
        private int pageSize = 50;
        /// <summary>
        /// One-based page number; a new search, a page-size change and an admin change all set it
        /// back to 1.
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// Id waiting for delete confirmation: ConfirmClients sets it, DeleteClientAsync reads it,
        /// and a successful delete resets it to 0.
        /// </summary>
        private int clientId { get; set; }
        /// <summary>
        /// GetClients sets this to the ceiling of totalRecords divided by pageSize, or to 0 when
        /// the service returns no model.
        /// </summary>
        private int totalPages { get; set; }
        private int totalRecords { get; set; }
        private int departmentId { get; set; }
        /// <summary>
        /// Holds only the page the service returned, not every client; the cards, the table rows
        /// and the Excel export all read this list.
        /// </summary>
        private List<RenbeNor.Domain.Models.Clients.ClientModel> clients = new List<RenbeNor.Domain.Models.Clients.ClientModel>();
        private RenbeNor.Domain.Models.Clients.ClientModel client = new();
        private List<RenbeNor.Domain.Models.Department.DepartmentModel> departments { get; set; } = new();
        /// <summary>
        /// While true, BuildRenderTree replaces the toolbar, lists and panels with the loader
        /// image.
        /// </summary>
        private bool IsLoading { get; set; } = false;
        /// <summary>
        /// Sent as SearchValue; both the input's ValueChanged binding and OnSearchTermChanged write
        /// to it.
        /// </summary>
        private string searchTerm { get; set; } = string.Empty;
        /// <summary>
        /// Captured from the add and edit off-canvas divs, so that AddClient and UpdateClientAsync
        /// can ask the browser to close the right panel after a successful save.
        /// </summary>
        private ElementReference addClientCanvasRef;
        private ElementReference updateClientCanvasRef;
        /// <summary>
        /// Last value chosen in the Show entries list; ChangeShowEntries copies it into pageSize.
        /// </summary>
        protected int selectedShowEntries { get; set; }
        /// <summary>
        /// Departments must load before clients, because GetClients looks up each client's
        /// department name in Client.Departments. The OnChange subscription comes last, after the
        /// first data load. Any exception here becomes an error toast and turns the loader off, so
        /// the page is not left showing it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                IsLoading = true;
                await GetDepartments();
                await GetClients("Name", "asc");
                await ChangeEventAsync();
                IsLoading = false;
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message ?? "", ToastType.Error); IsLoading = false;
            }
        }
        private List<RenbeNor.Domain.Models.Clients.ClientModel> filteredClients = new();
        /// <summary>
        /// Sort state: currentSortColumn is the column sent to the service and isAscending is its
        /// direction; SortByColumn updates both.
        /// </summary>
        private bool isAscending = true;
        private string currentSortColumn = "Name";
        /// <summary>
        /// Starts empty and only SortByColumn sets it. Until the first sort click, paging, search
        /// and reload calls send an empty SortOrder, while the first load sent "asc".
        /// </summary>
        private string sortOrder = string.Empty;
        /// <summary>
        /// Server-side errors from a failed add, keyed Name, Email or PhoneNumber; GetFieldClass
        /// and AddErrorText read it while rendering the add form.
        /// </summary>
        private Dictionary<string, string> validationErrors = new();
        /// <summary>
        /// Holds the result of the IsAdminPMHOD check in HandleOnChange and is read only inside
        /// that method.
        /// </summary>
        private AuthorizationResult _AuthorizationResult;
        /// <summary>
        /// JS interop is created on the first render, once calls to the browser are possible. On
        /// every render the CSS class provider is attached again to the add form's EditContext.
        /// This is needed because EditForm builds a new EditContext whenever its Model object
        /// changes, as it does after AddClientModal or a successful add.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                jsInterop = new JSInterop(JSRuntime);
            }
            // _EditForm is null until the add form has rendered and whenever the loader replaced
            // it, which is why the chain uses null-conditional access.
            _EditForm?.EditContext?.SetFieldCssClassProvider(new ClientCustomFieldCSSProvider());
            await jsInterop.GridOrListView();
        }
        /// <summary>
        /// Loads the departments into Client.Departments, which both dropdowns and the name lookup
        /// in GetClients read. When the response has no model, Client.Departments takes that null,
        /// and AddDepartmentSelect then lists only its placeholder option.
        /// </summary>
        private async Task GetDepartments()
        {
            var response = await departmentService.GetDepartmentsAsync();
            if (response.Model == null)
                departments = new List<RenbeNor.Domain.Models.Department.DepartmentModel>();
            this.Client.Departments = response.Model;
        }
        /// <summary>
        /// Builds a PaginationModel from the paging, search and sort state plus the manager and
        /// department selected in AdminService, queries the service, and replaces clients with the
        /// returned page. totalPages comes from the total count: 120 records at page size 50 give
        /// ceil(2.4) = 3. Each client's DepartmentName is then filled in from the loaded
        /// departments. An exception becomes a toast and leaves the previous list and counts in
        /// place.
        /// </summary>
        private async Task GetClients(string sortColumn = "Name", string sortOrder = "asc")
        {
            try
            {
                // departmentId takes Utility.DepartmentId when that is above zero, otherwise the
                // id parsed from the helper's value. If that value is not a number, the field
                // keeps its earlier value. The query below takes its department from adminService
                // instead.
                var depId = await RenbeNor.Application.Helpers.CurrentUser.Helper.GetDepartmentIdAsync(AuthenticationStateProvider);
                var storedDepartmentId = Utility.DepartmentId;
                int parsedDepartmentId;
                if (int.TryParse(depId, out parsedDepartmentId))
                {
                    departmentId = storedDepartmentId > 0 ? storedDepartmentId : parsedDepartmentId;
                }
                var pagination = new PaginationModel
                {
                    TeamAdminId = adminService.SelectedManager,
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
                    PageNumber = currentPage,
                    SearchValue = searchTerm,
                    PageSize = pageSize,
                    SortColumn = sortColumn,
                    SortOrder = sortOrder
                };
                var response = await clientService.GetAllClients(pagination);
                // A null model counts as an empty result: the list is cleared and both counts
                // become 0, so the footer reads "Showing 0 to 0 of 0".
                if (response.Model is not null)
                {
                    clients = response.Model.Results;
                    totalRecords = response.Model.TotalCount;
                    totalPages = (int)Math.Ceiling((double)totalRecords / pageSize);
                    foreach (var client in clients)
                    {
                        // The ids are compared as text, so department 7 matches a client whose
                        // DepartmentId is "7". When nothing matches, DepartmentName is null and
                        // the department cell is blank.
                        var depName = this.Client.Departments.FirstOrDefault(n => n.Id.ToString() == client.DepartmentId)?.Name;
                        client.DepartmentName = depName;
                    }
                }
                else
                {
                    clients = new List<RenbeNor.Domain.Models.Clients.ClientModel>();
                    totalRecords = 0;
                    totalPages = 0;
                }
                // An explicit re-render is needed because several callers are async void handlers
                // or the admin change event. The framework renders after those handlers only up to
                // their first await, so it never sees the loaded data.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message ?? "", ToastType.Error);
            }
        }
        /// <summary>
        /// Runs on every input event. Going back to page 1 keeps a narrower result from being asked
        /// for at a page past its end. Because this method is async void, the event callback treats
        /// it as done at its first await, so the new list appears through the StateHasChanged in
        /// GetClients.
        /// </summary>
        private async void OnSearchTermChanged(ChangeEventArgs e)
        {
            currentPage = 1;
            searchTerm = e.Value.ToString();
            await GetClients(currentSortColumn, sortOrder);
        }
        /// <summary>
        /// Reloads with the current search text only when the reported key is Backspace; other
        /// edits are handled by the input event.
        /// </summary>
        private async void OnKeyPress(KeyboardEventArgs args)
        {
            if (args.Key == "Backspace")
            {
                await GetClients(currentSortColumn, sortOrder);
            }
        }
        /// <summary>
        /// The add form calls this only after DataAnnotationsValidator passes. The server can still
        /// reject the client, and AddClient handles that case; anything thrown becomes a toast.
        /// </summary>
        private async Task HandleValidSubmit()
        {
            try
            {
                await AddClient(this.Client.CreateClient);
            }
            catch (Exception ex)
            {
                HandleException(ex, "Error while adding client");
            }
        }
        /// <summary>
        /// Runs when Add Client opens the panel. It clears server errors left from an earlier
        /// attempt and binds the form to a fresh ClientModel, so EditForm starts a new EditContext
        /// with no old validation state.
        /// </summary>
        private async Task AddClientModal()
        {
            validationErrors.Clear();
            this.Client.CreateClient = new RenbeNor.Domain.Models.Clients.ClientModel();
        }
        /// <summary>
        /// On success the panel closes, a success toast shows, the form model is reset and the list
        /// reloads with the current sort. On rejection, any server messages are sorted into
        /// validationErrors so they show under their fields, and a generic error toast appears. The
        /// panel then stays open with the entered values.
        /// </summary>
        private async Task AddClient(RenbeNor.Domain.Models.Clients.ClientModel client)
        {
            var response = await clientService.AddClientAsync(client);
            // Model is compared with 0, so any nonzero value counts as success here.
            if (response.Model != 0)
            {
                await jsInterop.CloseOffCanvas(addClientCanvasRef);
                ToastService.ShowToast(response.Message, ToastType.Success);
                this.Client.CreateClient = new RenbeNor.Domain.Models.Clients.ClientModel();
                await GetClients(currentSortColumn, sortOrder);
            }
            else
            {
                if (response.Message != null && response.Message.Count() > 0)
                {
                    MapErrorsToFields(response.Message, client);
                }
                ToastService.ShowToast("Validation errors occurred!", ToastType.Error);
            }
            StateHasChanged();
        }
        /// <summary>
        /// Files each message by substring, testing Name, then Email, then PhoneNumber, and stops
        /// at the first match. A message matching none of them stays out of the field map. For
        /// example, "Email already exists" goes under Email, while a message that mentions both
        /// Name and Email goes under Name. A later message for the same field replaces the earlier
        /// one.
        /// </summary>
        private void MapErrorsToFields(IEnumerable<string> errors, RenbeNor.Domain.Models.Clients.ClientModel clientModel)
        {
            validationErrors.Clear();
            foreach (var error in errors)
            {
                if (error.Contains("Name")) validationErrors["Name"] = error;
                else if (error.Contains("Email")) validationErrors["Email"] = error;
                else if (error.Contains("PhoneNumber")) validationErrors["PhoneNumber"] = error;
            }
        }
        /// <summary>
        /// The edit button's data attributes open the panel in the browser, while this fetch fills
        /// UpdateClient and re-renders. When the model is null, UpdateClient keeps whatever it held
        /// before.
        /// </summary>
        private async Task GetClientByIdAsync(int clientId)
        {
            var response = await clientService.GetClientByIdAsync(clientId);
            if (response.Model is not null)
            {
                this.Client.UpdateClient = response.Model;
            }
            StateHasChanged();
        }
        /// <summary>
        /// Only a Model above zero counts as success. Then the edit panel closes, UpdateClient is
        /// replaced by an empty model and the list reloads. Otherwise the server message shows as
        /// an error toast and the panel keeps the entered values.
        /// </summary>
        private async Task UpdateClientAsync()
        {
            var response = await clientService.UpdateClientAsync(this.Client.UpdateClient);
            if (response.Model > 0)
            {
                await jsInterop.CloseOffCanvas(updateClientCanvasRef);
                this.Client.UpdateClient = new RenbeNor.Domain.Models.Clients.ClientModel();
                ToastService.ShowToast(response.Message, ToastType.Success);
                await GetClients(currentSortColumn, sortOrder);
                StateHasChanged();
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Only stores the id and opens the popup; the delete itself waits for the popup's confirm
        /// callback. An id of zero or less gives an error toast instead.
        /// </summary>
        private async Task ConfirmClients(int clientId)
        {
            try
            {
                if (clientId > 0)
                {
                    this.clientId = clientId;
                    ShowDeleteConfirmationModal = true;
                }
                else
                {
                    ToastService.ShowToast($"Invalid clientId {clientId}.", ToastType.Error);
                }
            }
            catch (Exception ex)
            {
                HandleException(ex, ex.Message ?? "");
            }
        }
        /// <summary>
        /// Called by the popup's OnConfirmationDelete callback. On success the client is removed
        /// from the in-memory page instead of reloading, so totalRecords, totalPages and the footer
        /// range keep their old values until the next GetClients call. The popup closes on either
        /// outcome. The finally block re-renders because this method is async void and the callback
        /// does not wait for it.
        /// </summary>
        private async void DeleteClientAsync()
        {
            try
            {
                if (clientId > 0)
                {
                    var response = await clientService.DeleteClientAsync(clientId);
                    if (response.Model)
                    {
                        // Searches only the current page; if the client is not in it, the list is
                        // left as it is.
                        var clientToRemove = clients.FirstOrDefault(c => c.Id == clientId);
                        if (clientToRemove != null)
                        {
                            clients.Remove(clientToRemove);
                        }
                        ShowDeleteConfirmationModal = false;
                        ToastService.ShowToast(response.Message, ToastType.Success);
                        clientId = 0;
                    }
                    else
                    {
                        ShowDeleteConfirmationModal = false;
                        ToastService.ShowToast(response.Message, ToastType.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast("An error occurred: " + ex.Message, ToastType.Error);
            }
            finally
            {
                StateHasChanged();
            }
        }
        /// <summary>
        /// Toggles the flag instead of setting it, so a call while the popup is open closes it.
        /// </summary>
        private void OnCloseClick()
        {
            ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
            StateHasChanged();
        }
        /// <summary>
        /// These give the one-based range shown in the footer. Page 3 at size 50 starts at
        /// (3-1)*50+1 = 101, and with 120 records it ends at min(150, 120) = 120.
        /// </summary>
        private int GetStartIndex() => (currentPage - 1) * pageSize + 1;
        private int GetEndIndex() => Math.Min(currentPage * pageSize, totalRecords);
        /// <summary>
        /// The chosen option becomes the page size, and paging restarts at page 1 because the old
        /// page may not exist at the new size. For example, with 230 records, page 5 at size 50 is
        /// past the end once the size is 100 (3 pages). A value that Convert.ToInt32 cannot read
        /// throws and shows as a toast.
        /// </summary>
        private async void ChangeShowEntries(ChangeEventArgs args)
        {
            try
            {
                currentPage = 1;
                selectedShowEntries = Convert.ToInt32(args.Value);
                pageSize = selectedShowEntries;
                await GetClients(currentSortColumn, sortOrder);
                StateHasChanged();
            }
            catch (Exception e)
            {
                ToastService.ShowToast(e.Message ?? "", ToastType.Error);
            }
        }
        /// <summary>
        /// Does nothing on page 1, so the page number never drops below 1.
        /// </summary>
        private async Task PrevPage()
        {
            if (currentPage > 1)
            {
                currentPage--;
                await GetClients(currentSortColumn, sortOrder);
            }
        }
        /// <summary>
        /// Stops at totalPages; with zero pages the test fails and nothing is loaded.
        /// </summary>
        private async Task NextPage()
        {
            if (currentPage < totalPages)
            {
                currentPage++;
                await GetClients(currentSortColumn, sortOrder);
            }
        }
        /// <summary>
        /// Has no range check of its own; the footer buttons and dropdown only offer pages from 1
        /// to totalPages.
        /// </summary>
        private async Task GotoPage(int page)
        {
            currentPage = page;
            await GetClients(currentSortColumn, sortOrder);
        }
        /// <summary>
        /// Used by the footer to grey out and disable Prev and Next.
        /// </summary>
        private bool IsFirstPage() => currentPage == 1;
        private bool IsLastPage() => currentPage == totalPages;
        /// <summary>
        /// Writes the clients held now, which is one page, into a worksheet named Clients. A bold
        /// grey header row comes first, then one row per client with name, email, billing address,
        /// SkypeId and department name. The package is saved into memory, turned into base64 and
        /// handed to SaveAsFileAsync for the browser download. Any failure, including in the
        /// interop call, becomes an error toast.
        /// </summary>
        private async Task ExportToExcelAsync()
        {
            try
            {
                ExcelPackage.LicenseContext = LicenseContext.Commercial;
                using var package = new ExcelPackage();
                var worksheet = package.Workbook.Worksheets.Add("Clients");
                var headerRow = new List<string[]>()
                {
                    new string[] { "Client Name", "Client Email", "Client Billing Address", "Client Skype Id", "Client Department" }
                };
                // LoadFromArrays writes each array as one row starting at the range's first cell,
                // so the five titles fill A1 to E1.
                worksheet.Cells["A1:F1"].LoadFromArrays(headerRow);
                worksheet.Cells["A1:F1"].Style.Font.Bold = true;
                worksheet.Cells["A1:F1"].Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                worksheet.Cells["A1:F1"].Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.LightGray);
                // Data starts under the header. After the loop, row is one past the last data row,
                // and the width loop below reads up to that row.
                int row = 2;
                foreach (var client in clients)
                {
                    worksheet.Cells[row, 1].Value = client.Name;
                    worksheet.Cells[row, 2].Value = client.Email;
                    worksheet.Cells[row, 3].Value = client.BillingAddress;
                    worksheet.Cells[row, 4].Value = client.SkypeId;
                    worksheet.Cells[row, 5].Value = client.DepartmentName;
                    row++;
                }
                // AutoFitColumns measures text with System.Drawing, which EPPlus 4.5 cannot reach in
                // the browser; each column takes the width of its longest text instead.
                for (int column = 1; column <= 5; column++) worksheet.Column(column).Width = 2 + worksheet.Cells[1, column, row, column].Max(c => c.Text.Length);
                using var stream = new MemoryStream();
                package.SaveAs(stream);
                // ToArray copies all of the stream's bytes whatever its position, so no rewind is
                // needed after SaveAs.
                var buffer = stream.ToArray();
                // The name carries the local date as day-month-year.
                string fileName = $"Clients_{DateTime.Now:dd-MM-yyyy}.xlsx";
                await jsInterop.SaveAsFileAsync(fileName, Convert.ToBase64String(buffer));
            }
            catch (Exception ex)
            {
                HandleException(ex, $"Error exporting to Excel: {ex.Message}");
            }
        }
        /// <summary>
        /// Clicking the current sort column flips its direction, while a different column starts
        /// ascending. Starting from Name ascending, two clicks on Name give desc and then asc. The
        /// order is kept in sortOrder so that later paging and search calls keep it. The current
        /// page number is not reset.
        /// </summary>
        private async Task SortByColumn(string column)
        {
            if (currentSortColumn == column)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = column;
                isAscending = true;
            }
            var SortOrder = isAscending ? "asc" : "desc";
            sortOrder = SortOrder;
            await GetClients(currentSortColumn, sortOrder);
        }
        /// <summary>
        /// Shows only the given message as an error toast; the exception is not logged or shown
        /// here.
        /// </summary>
        private void HandleException(Exception ex, string errorMessage)
        {
            ToastService.ShowToast(errorMessage, ToastType.Error);
        }
        /// <summary>
        /// Adds OnAdminChange to adminService.OnChange once per page instance; Dispose removes the
        /// same handler.
        /// </summary>
        private async Task ChangeEventAsync()
        {
            adminService.OnChange += OnAdminChange;
        }
        /// <summary>
        /// Connects the service's parameterless event to the async reload; the event does not wait
        /// for the reload to finish.
        /// </summary>
        private async void OnAdminChange() => await HandleOnChange();
        /// <summary>
        /// Removing the handler stops the admin service from calling back into this component after
        /// it has left the page.
        /// </summary>
        public void Dispose()
        {
            adminService.OnChange -= OnAdminChange;
        }
        /// <summary>
        /// Returns shouldRender, which nothing in this class sets to false, so this override never
        /// holds back a render.
        /// </summary>
        protected override bool ShouldRender()
        {
            return shouldRender;
        }
        /// <summary>
        /// Runs when the admin selection changes. It shows the loader, goes back to page 1, and
        /// reloads departments and clients only if the user meets IsAdminPMHOD; other users keep
        /// the old list. InvokeAsync puts each StateHasChanged on the component's dispatcher,
        /// because the event can fire outside it. The loader is turned off on both paths.
        /// </summary>
        private async Task HandleOnChange()
        {
            IsLoading = true;
            StateHasChanged();
            currentPage = 1;
            var authState = await AuthenticationStateProvider.GetAuthenticationStateAsync();
            var user = authState.User;
            _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
            if (_AuthorizationResult.Succeeded)
            {
                await GetDepartments();
                await GetClients(currentSortColumn, sortOrder);
                IsLoading = false;
                await InvokeAsync(() =>
                {
                    StateHasChanged();
                });
            }
            IsLoading = false;
            await InvokeAsync(StateHasChanged);
        }
        /// <summary>
        /// Backs ShouldRender and starts as true.
        /// </summary>
        private bool shouldRender = true;
        /// <summary>
        /// Returns the invalid class, which the style block in BuildRenderTree draws with a red
        /// border, when the server reported an error for that field. For example, a stored Email
        /// error gives the email input "form-control invalid".
        /// </summary>
        private string GetFieldClass(string fieldName)
        {
            return validationErrors.ContainsKey(fieldName) ? "form-control invalid" : "form-control valid";
        }
        /// <summary>
        /// The tree is built by hand, so every sequence number is fixed at its call site to let the
        /// diff match elements between renders. Each helper is wrapped in OpenRegion, so its own
        /// numbering can start again at 0 without clashing. While loading, only the title, the
        /// style block, the loader and the popup render. The delete popup sits outside the loading
        /// branch, so it stays mounted in both cases.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(title => title.AddContent(0, "Clients")));
            builder.CloseComponent();
            builder.AddMarkupContent(2, "<style>\r\n    .text-danger {\r\n        color: red;\r\n        font-size: 0.875em;\r\n    }\r\n\r\n    .form-control.invalid {\r\n        border: 1px solid red;\r\n    }\r\n\r\n</style>");
            if (IsLoading)
            {
                builder.AddMarkupContent(3, "<div id=\"global-load\"><img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\"></div>");
            }
            else
            {
                builder.OpenRegion(4);
                RenderToolbar(builder);
                builder.CloseRegion();
                builder.OpenRegion(5);
                RenderClientLists(builder);
                builder.CloseRegion();
                builder.OpenRegion(6);
                RenderAddClientCanvas(builder);
                builder.CloseRegion();
                builder.OpenRegion(7);
                RenderEditClientCanvas(builder);
                builder.CloseRegion();
            }
            builder.OpenComponent<RenbeNor.Components.Notification.DeleteConfirmationPopup>(8);
            builder.AddComponentParameter(9, "ShowConfirmation", ShowDeleteConfirmationModal);
            // The popup's callbacks are typed bool, while DeleteClientAsync and OnCloseClick take
            // no argument. EventCallback.Factory.Create accepts a parameterless delegate and
            // ignores the value.
            builder.AddComponentParameter(10, "OnConfirmationDelete", EventCallback.Factory.Create<bool>(this, DeleteClientAsync));
            builder.AddComponentParameter(11, "OnConfirmationClosed", EventCallback.Factory.Create<bool>(this, OnCloseClick));
            builder.CloseComponent();
        }
        /// <summary>
        /// The grid and list buttons are plain markup with no Blazor handler. The search box binds
        /// to searchTerm and also calls OnSearchTermChanged on each input and OnKeyPress on key
        /// presses. Add Client opens the AddClientModal panel through Bootstrap data attributes and
        /// resets the add form through onclick.
        /// </summary>
        private void RenderToolbar(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm-12 col-xl-12");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "btn-list btn-list-right mb-4 d-flex align-items-center justify-content-end gap-x-2");
            builder.AddMarkupContent(6, "<button class=\"btn\" id=\"GridBtn\"><i class=\"ri-grid-fill fs-17\"></i></button>");
            builder.AddMarkupContent(7, "<button class=\"btn\" id=\"listBtn\"><i class=\"ri-list-check fs-17\"></i></button>");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "search_box");
            builder.AddMarkupContent(10, "<i class=\"ri-search-line\"></i>");
            AddTextInput(builder, 11, new()
            {
                ["class"] = "form-control",
                ["oninput"] = EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchTermChanged),
                ["onkeypress"] = EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyPress),
                ["placeholder"] = "Search Here"
            }, searchTerm, value => searchTerm = value, () => searchTerm);
            builder.CloseElement();
            builder.OpenElement(12, "button");
            builder.AddAttribute(13, "type", "button");
            builder.AddAttribute(14, "class", "btn btn-primary btn-wave");
            builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ExportToExcelAsync));
            // Export is disabled while the current page holds no clients, so an export always has
            // at least one data row.
            builder.AddAttribute(16, "disabled", clients == null || !clients.Any());
            builder.AddMarkupContent(17, "<i class=\"ri-file-excel-2-line me-2 align-middle\"></i>Export to Excel");
            builder.CloseElement();
            builder.OpenElement(18, "button");
            builder.AddAttribute(19, "type", "button");
            builder.AddAttribute(20, "class", "btn btn-primary btn-wave");
            builder.AddAttribute(21, "data-bs-toggle", "offcanvas");
            builder.AddAttribute(22, "data-bs-target", "#AddClientModal");
            builder.AddAttribute(23, "aria-controls", "AddClientModal");
            builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddClientModal));
            builder.AddMarkupContent(25, "<i class=\"bx bx-briefcase-alt-2 me-2 align-middle fs-16\"></i>Add Client");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// Renders the same clients twice: as cards in the listContent box, and as table rows in
        /// the GridContent box with the Show entries selector above the table and the pager below
        /// it. Each item gets its own region at a fixed sequence, so the numbers inside repeated
        /// items do not collide.
        /// </summary>
        private void RenderClientLists(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm-12 col-xl-12");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "clients_layout d-flex justify-content-between");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "clientList_box card custom-card clientRight_Box bg-transparent");
            builder.AddAttribute(8, "id", "listContent");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "clientList_Content");
            // The cards and the table each check the list themselves, so an empty page shows No
            // data found in both views.
            if (clients != null && clients.Any())
            {
                foreach (var data in clients)
                {
                    builder.OpenRegion(11);
                    RenderClientCard(builder, data);
                    builder.CloseRegion();
                }
            }
            else
            {
                builder.AddMarkupContent(12, "<tr><td colspan=\"6\"><div class=\"no-data-found\">No data found</div></td></tr>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "clientGrid_box card custom-card clientRight_Box");
            builder.AddAttribute(15, "id", "GridContent");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "card-body");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "table-responsive theme_table");
            builder.OpenRegion(20);
            RenderShowEntries(builder);
            builder.CloseRegion();
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "table-responsive theme_table");
            builder.OpenElement(23, "table");
            builder.AddAttribute(24, "class", "table text-nowrap table-hover border table-bordered");
            builder.OpenRegion(25);
            RenderTableHeader(builder);
            builder.CloseRegion();
            if (clients != null && clients.Any())
            {
                foreach (var client in clients)
                {
                    builder.OpenRegion(26);
                    RenderClientRow(builder, client);
                    builder.CloseRegion();
                }
            }
            else
            {
                builder.AddMarkupContent(27, "<tr><td colspan=\"8\"><div class=\"no-data-found\">No data found</div></td></tr>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenRegion(28);
            RenderFooter(builder);
            builder.CloseRegion();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// One card per client with the name, six detail lines and edit and delete buttons. Edit
        /// loads the client by id and opens EditClientModal through data attributes, while delete
        /// goes through ConfirmClients. The lambdas capture data, the item passed in, so each
        /// button acts on its own client.
        /// </summary>
        private void RenderClientCard(RenderTreeBuilder builder, RenbeNor.Domain.Models.Clients.ClientModel data)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card custom-card status-card");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex justify-content-between gap-2");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "fs-12");
            builder.OpenElement(8, "p");
            builder.AddAttribute(9, "class", "fw-semibold mb-1 d-flex align-items-center fs-13 gap-x-2");
            builder.AddContent(10, data.Name);
            builder.CloseElement();
            AddDetailLine(builder, 11, "Email : ", data.Email);
            AddDetailLine(builder, 12, "Billing Address : ", data.BillingAddress);
            AddDetailLine(builder, 13, "Skype Id : ", data.SkypeId);
            AddDetailLine(builder, 14, "Country : ", data.Country);
            AddDetailLine(builder, 15, "Company Name : ", data.ClientCompanyName);
            AddDetailLine(builder, 16, "Department : ", data.DepartmentName);
            builder.CloseElement();
            builder.OpenElement(17, "div");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "btn-list d-flex align-items-start");
            builder.OpenElement(20, "a");
            builder.AddAttribute(21, "aria-label", "anchor");
            builder.AddAttribute(22, "href", "javascript:void(0);");
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetClientByIdAsync(data.Id)));
            builder.AddAttribute(24, "data-bs-toggle", "offcanvas");
            builder.AddAttribute(25, "data-bs-target", "#EditClientModal");
            builder.AddAttribute(26, "aria-controls", "EditClientModal");
            builder.AddAttribute(27, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light");
            builder.AddMarkupContent(28, "<i class=\"ri-edit-line\"></i>");
            builder.CloseElement();
            builder.OpenElement(29, "button");
            builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmClients(data.Id)));
            builder.AddAttribute(31, "class", "btn btn-sm btn-icon btn-wave btn-danger-light me-0");
            builder.AddMarkupContent(32, "<i class=\"ri-delete-bin-line\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// Renders the label and then the value in a muted span inside one paragraph; a null value
        /// leaves the span empty. The region lets callers place it at any sequence.
        /// </summary>
        private static void AddDetailLine(RenderTreeBuilder builder, int sequence, string label, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "p");
            builder.AddAttribute(1, "class", "mb-1");
            builder.AddContent(2, label);
            builder.OpenElement(3, "span");
            builder.AddAttribute(4, "class", "mb-1 text-muted");
            builder.AddContent(5, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }
        /// <summary>
        /// Page-size selector offering 10, 25, 50 and 100. Option 50 carries the selected attribute
        /// to match the default pageSize, and changes go to ChangeShowEntries.
        /// </summary>
        private void RenderShowEntries(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-wrap justify-content-between dataTable_filterBox");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "d-flex gap-x-2 align-items-center mb-4");
            builder.AddContent(4, "Show ");
            builder.OpenElement(5, "select");
            builder.AddAttribute(6, "name", "showEntries");
            builder.AddAttribute(7, "class", "form-control w70");
            builder.AddAttribute(8, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangeShowEntries));
            foreach (var entries in new[] { 10, 25, 50, 100 })
            {
                builder.OpenElement(9, "option");
                if (entries == 50)
                {
                    builder.AddAttribute(10, "selected");
                }
                builder.AddAttribute(11, "value", entries.ToString());
                builder.AddContent(12, entries.ToString());
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddContent(13, " entries");
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// Only the Name header can be clicked. Its click passes currentSortColumn to SortByColumn,
        /// which flips the direction of the current column. The icon points up or down for the
        /// current direction when Name is the sort column, and shows the neutral sort icon
        /// otherwise.
        /// </summary>
        private void RenderTableHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "thead");
            builder.OpenElement(1, "tr");
            builder.OpenElement(2, "th");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn(currentSortColumn)));
            builder.AddAttribute(4, "scope", "col");
            builder.AddContent(5, "Name ");
            if (currentSortColumn == "Name")
            {
                if (isAscending)
                {
                    builder.AddMarkupContent(6, "<i class=\"fa fa-sort-up\" aria-hidden=\"true\"></i>");
                }
                else
                {
                    builder.AddMarkupContent(7, "<i class=\"fa fa-sort-down\" aria-hidden=\"true\"></i>");
                }
            }
            else
            {
                builder.AddMarkupContent(8, "<i class=\"fa fa-sort\" aria-hidden=\"true\"></i>");
            }
            builder.CloseElement();
            builder.AddMarkupContent(9, "<th scope=\"col\">Email</th>");
            builder.AddMarkupContent(10, "<th scope=\"col\">Billing Address</th>");
            builder.AddMarkupContent(11, "<th scope=\"col\">Skype Id</th>");
            builder.AddMarkupContent(12, "<th scope=\"col\">Country</th>");
            builder.AddMarkupContent(13, "<th scope=\"col\">Company Name</th>");
            builder.AddMarkupContent(14, "<th scope=\"col\">Department</th>");
            builder.AddMarkupContent(15, "<th scope=\"col\">Action</th>");
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// Seven text cells followed by an action cell. The delete anchor also carries modal data
        /// attributes that target DeleteModal, while the popup rendered by this page is opened by
        /// ConfirmClients setting ShowDeleteConfirmationModal.
        /// </summary>
        private void RenderClientRow(RenderTreeBuilder builder, RenbeNor.Domain.Models.Clients.ClientModel client)
        {
            builder.OpenElement(0, "tr");
            AddCell(builder, 1, client.Name);
            AddCell(builder, 2, client.Email);
            AddCell(builder, 3, client.BillingAddress);
            AddCell(builder, 4, client.SkypeId);
            AddCell(builder, 5, client.Country);
            AddCell(builder, 6, client.ClientCompanyName);
            AddCell(builder, 7, client.DepartmentName);
            builder.OpenElement(8, "td");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "icon_btn_outer");
            builder.OpenElement(11, "a");
            builder.AddAttribute(12, "aria-label", "anchor");
            builder.AddAttribute(13, "href", "javascript:void(0);");
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetClientByIdAsync(client.Id)));
            builder.AddAttribute(15, "data-bs-toggle", "offcanvas");
            builder.AddAttribute(16, "data-bs-target", "#EditClientModal");
            builder.AddAttribute(17, "aria-controls", "EditClientModal");
            builder.AddAttribute(18, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light");
            builder.AddMarkupContent(19, "<i class=\"ri-edit-line\"></i>");
            builder.CloseElement();
            builder.OpenElement(20, "a");
            builder.AddAttribute(21, "aria-label", "anchor");
            builder.AddAttribute(22, "href", "javascript:void(0);");
            builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmClients(client.Id)));
            builder.AddAttribute(24, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-light");
            builder.AddAttribute(25, "data-bs-target", "#DeleteModal");
            builder.AddAttribute(26, "data-bs-toggle", "modal");
            builder.AddMarkupContent(27, "<i class=\"ri-delete-bin-line\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// The text node uses sequence plus 1000, so its number never equals the td's number or any
        /// other element number in the row. For example, cell 3 gets td 3 and text 1003.
        /// </summary>
        private static void AddCell(RenderTreeBuilder builder, int sequence, string value)
        {
            builder.OpenElement(sequence, "td");
            builder.AddContent(sequence + 1000, value);
            builder.CloseElement();
        }
        /// <summary>
        /// With clients present, shows the "Showing X to Y of N" range, Prev, the page buttons and
        /// Next. Up to five pages get one button each. Above five, buttons 1 to 5 are followed by a
        /// dropdown of all pages: 8 pages show 1 to 5 plus a dropdown labelled with the current
        /// page that lists 1 to 8. With no clients, only "Showing 0 to 0 of" totalRecords is shown.
        /// </summary>
        private void RenderFooter(RenderTreeBuilder builder)
        {
            if (clients != null && clients.Count > 0)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "card-footer");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "d-flex align-items-center");
                builder.OpenElement(4, "div");
                builder.AddContent(5, "Showing ");
                builder.AddContent(6, GetStartIndex());
                builder.AddContent(7, " to ");
                builder.AddContent(8, GetEndIndex());
                builder.AddContent(9, " of ");
                builder.AddContent(10, totalRecords);
                builder.AddMarkupContent(11, " Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
                builder.CloseElement();
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ms-auto");
                builder.OpenElement(14, "nav");
                builder.AddAttribute(15, "aria-label", "Page navigation");
                builder.AddAttribute(16, "class", "pagination-style-4");
                builder.OpenElement(17, "ul");
                builder.AddAttribute(18, "class", "pagination mb-0");
                builder.OpenElement(19, "li");
                // The disabled class styles the item and the disabled attribute blocks the click;
                // PrevPage also guards page 1 itself.
                builder.AddAttribute(20, "class", "page-item " + (IsFirstPage() ? "disabled" : ""));
                builder.OpenElement(21, "button");
                builder.AddAttribute(22, "class", "page-link");
                builder.AddAttribute(23, "disabled", IsFirstPage());
                builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
                builder.AddContent(25, "Prev");
                builder.CloseElement();
                builder.CloseElement();
                if (totalPages <= 5)
                {
                    for (int page = 1; page <= totalPages; page++)
                    {
                        builder.OpenRegion(26);
                        RenderPageItem(builder, page);
                        builder.CloseRegion();
                    }
                }
                else
                {
                    for (int page = 1; page <= Math.Min(totalPages, 5); page++)
                    {
                        builder.OpenRegion(27);
                        RenderPageItem(builder, page);
                        builder.CloseRegion();
                    }
                    builder.OpenRegion(28);
                    RenderPageDropdown(builder);
                    builder.CloseRegion();
                }
                builder.OpenElement(29, "li");
                builder.AddAttribute(30, "class", "page-item " + (IsLastPage() ? "disabled" : ""));
                builder.OpenElement(31, "button");
                builder.AddAttribute(32, "class", "page-link");
                builder.AddAttribute(33, "disabled", IsLastPage());
                builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextPage));
                builder.AddContent(35, "Next");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "card-footer");
                builder.OpenElement(38, "div");
                builder.AddAttribute(39, "class", "d-flex align-items-center");
                builder.OpenElement(40, "div");
                builder.AddContent(41, "Showing 0 to 0 of ");
                builder.AddContent(42, totalRecords);
                builder.AddMarkupContent(43, " Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        /// <summary>
        /// pageNumber is a parameter, so each button's lambda keeps its own page; the current page
        /// gets the active class.
        /// </summary>
        private void RenderPageItem(RenderTreeBuilder builder, int pageNumber)
        {
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "class", "page-link");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
            builder.AddContent(5, pageNumber);
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// A dropup that lists every page from 1 to totalPages and scrolls past 150 px. The toggle
        /// shows the current page number, and the current entry carries a visually hidden (current)
        /// label.
        /// </summary>
        private void RenderPageDropdown(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "btn-group dropup");
            builder.OpenElement(2, "button");
            builder.AddAttribute(3, "type", "button");
            builder.AddAttribute(4, "class", "page-link dropdown-toggle");
            builder.AddAttribute(5, "data-bs-toggle", "dropdown");
            builder.AddAttribute(6, "aria-expanded", "false");
            builder.AddContent(7, currentPage);
            builder.CloseElement();
            builder.OpenElement(8, "ul");
            builder.AddAttribute(9, "class", "dropdown-menu scrollable-dropdown");
            builder.AddAttribute(10, "style", "max-height: 150px; overflow-y: auto;");
            for (int page = 1; page <= totalPages; page++)
            {
                // Copies the loop variable. A for loop has a single page variable for all
                // iterations, so lambdas that captured page directly would all see totalPages + 1
                // when clicked.
                int pageNumber = page;
                builder.OpenElement(11, "li");
                builder.OpenElement(12, "button");
                builder.AddAttribute(13, "class", "dropdown-item " + (currentPage == pageNumber ? "active" : ""));
                builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                builder.AddContent(15, pageNumber);
                if (currentPage == pageNumber)
                {
                    builder.AddMarkupContent(16, "<span class=\"visually-hidden\">(current)</span>");
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// The off-canvas panel's element reference is kept so the panel can be closed after a
        /// successful add. The EditForm binds to Client.CreateClient and calls HandleValidSubmit
        /// only when validation passes. Its ChildContent ignores the EditContext argument and
        /// returns RenderAddClientFields, which converts to a RenderFragment and renders inside the
        /// form's cascaded context. The form component is captured into _EditForm.
        /// </summary>
        private void RenderAddClientCanvas(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "offcanvas offcanvas-end ModalW500");
            builder.AddAttribute(2, "tabindex", "-1");
            builder.AddAttribute(3, "id", "AddClientModal");
            builder.AddAttribute(4, "aria-labelledby", "AddClientModalLabel");
            builder.AddAttribute(5, "aria-modal", "true");
            builder.AddAttribute(6, "role", "dialog");
            builder.AddElementReferenceCapture(7, value => addClientCanvasRef = value);
            builder.AddMarkupContent(8, "<div class=\"offcanvas-header\"><h5>Add Client</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "offcanvas-body");
            builder.OpenComponent<EditForm>(11);
            builder.AddComponentParameter(12, "Model", this.Client.CreateClient);
            builder.AddComponentParameter(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleValidSubmit));
            builder.AddComponentParameter(14, "class", "status-repeat-box row m-0");
            builder.AddComponentParameter(15, "ChildContent", (RenderFragment<EditContext>)(context => RenderAddClientFields));
            builder.AddComponentReferenceCapture(16, value => _EditForm = (EditForm)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// Each field pairs an InputText bound to CreateClient with a ValidationMessage for
        /// annotation errors. Name, Email and PhoneNumber also take their CSS class from
        /// GetFieldClass and show server errors through AddErrorText, while billing address has
        /// neither. The department select binds DepartmentId as a string.
        /// </summary>
        private void RenderAddClientFields(RenderTreeBuilder form)
        {
            form.OpenComponent<DataAnnotationsValidator>(0);
            form.CloseComponent();

            form.OpenElement(1, "div");
            form.AddAttribute(2, "class", "col-md-12 form-group ");
            form.AddMarkupContent(3, "<label for=\"ProjectName\">Client Name <span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 4, new() { ["id"] = "ProjectName", ["class"] = GetFieldClass("Name") },
                this.Client.CreateClient.Name, value => this.Client.CreateClient.Name = value, () => this.Client.CreateClient.Name);
            AddValidationMessage(form, 5, () => this.Client.CreateClient.Name);
            AddErrorText(form, 6, "Name");
            form.CloseElement();

            form.OpenElement(7, "div");
            form.AddAttribute(8, "class", "col-md-12 form-group");
            form.AddMarkupContent(9, "<label for=\"emailInput\">Email Id <span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 10, new() { ["id"] = "emailInput", ["type"] = "email", ["class"] = GetFieldClass("Email") },
                this.Client.CreateClient.Email, value => this.Client.CreateClient.Email = value, () => this.Client.CreateClient.Email);
            AddValidationMessage(form, 11, () => this.Client.CreateClient.Email);
            AddErrorText(form, 12, "Email");
            form.CloseElement();

            form.OpenElement(13, "div");
            form.AddAttribute(14, "class", "col-md-12 form-group");
            form.AddMarkupContent(15, "<label for=\"BillingAddress\">Billing Address </label>");
            AddTextInput(form, 16, new() { ["id"] = "BillingAddress", ["class"] = "form-control" },
                this.Client.CreateClient.BillingAddress, value => this.Client.CreateClient.BillingAddress = value, () => this.Client.CreateClient.BillingAddress);
            form.CloseElement();

            form.OpenElement(17, "div");
            form.AddAttribute(18, "class", "col-md-12 form-group");
            form.AddMarkupContent(19, "<label for=\"skypeInput\">Skype Id </label>");
            AddTextInput(form, 20, new() { ["id"] = "skypeInput", ["type"] = "text", ["class"] = "form-control" },
                this.Client.CreateClient.SkypeId, value => this.Client.CreateClient.SkypeId = value, () => this.Client.CreateClient.SkypeId);
            AddValidationMessage(form, 21, () => this.Client.CreateClient.SkypeId);
            form.CloseElement();

            form.OpenElement(22, "div");
            form.AddAttribute(23, "class", "col-md-12 form-group");
            form.AddMarkupContent(24, "<label for=\"phoneInput\">Phone No <span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 25, new() { ["id"] = "phoneInput", ["type"] = "tel", ["class"] = GetFieldClass("PhoneNumber"), ["maxlength"] = "13" },
                this.Client.CreateClient.PhoneNumber, value => this.Client.CreateClient.PhoneNumber = value, () => this.Client.CreateClient.PhoneNumber);
            AddValidationMessage(form, 26, () => this.Client.CreateClient.PhoneNumber);
            AddErrorText(form, 27, "PhoneNumber");
            form.CloseElement();

            form.OpenElement(28, "div");
            form.AddAttribute(29, "class", "col-md-12 form-group");
            form.AddMarkupContent(30, "<label for=\"Department\">Select Department </label>");
            AddDepartmentSelect(form, 31, "Department",
                this.Client.CreateClient.DepartmentId, value => this.Client.CreateClient.DepartmentId = value, () => this.Client.CreateClient.DepartmentId);
            AddValidationMessage(form, 32, () => this.Client.CreateClient.DepartmentId);
            form.CloseElement();

            form.OpenElement(33, "div");
            form.AddAttribute(34, "class", "col-md-12 form-group");
            form.AddMarkupContent(35, "<label for=\"CompanyName\">Country <span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 36, new() { ["id"] = "CompanyName", ["class"] = "form-control" },
                this.Client.CreateClient.Country, value => this.Client.CreateClient.Country = value, () => this.Client.CreateClient.Country);
            AddValidationMessage(form, 37, () => this.Client.CreateClient.Country);
            form.CloseElement();

            form.OpenElement(38, "div");
            form.AddAttribute(39, "class", "col-md-12 form-group");
            form.AddMarkupContent(40, "<label for=\"CompanyName\">Client Company Name<span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 41, new() { ["id"] = "CompanyName", ["class"] = "form-control" },
                this.Client.CreateClient.ClientCompanyName, value => this.Client.CreateClient.ClientCompanyName = value, () => this.Client.CreateClient.ClientCompanyName);
            AddValidationMessage(form, 42, () => this.Client.CreateClient.ClientCompanyName);
            form.CloseElement();

            form.AddMarkupContent(43, "<div class=\"card-footer text-right\"><button type=\"submit\" class=\"btn btn-primary btn-wave\">Add Client</button></div>");
        }
        /// <summary>
        /// Built like the add panel but bound to Client.UpdateClient and submitting through
        /// UpdateClientAsync. No form reference is captured here, so the CSS provider set in
        /// OnAfterRenderAsync reaches only the add form.
        /// </summary>
        private void RenderEditClientCanvas(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "offcanvas offcanvas-end ModalW500");
            builder.AddAttribute(2, "tabindex", "-1");
            builder.AddAttribute(3, "id", "EditClientModal");
            builder.AddAttribute(4, "aria-labelledby", "EditClientModalLabel");
            builder.AddAttribute(5, "aria-modal", "true");
            builder.AddAttribute(6, "role", "dialog");
            builder.AddElementReferenceCapture(7, value => updateClientCanvasRef = value);
            builder.AddMarkupContent(8, "<div class=\"offcanvas-header\"><h5>Edit Client</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "offcanvas-body");
            builder.OpenComponent<EditForm>(11);
            builder.AddComponentParameter(12, "Model", this.Client.UpdateClient);
            builder.AddComponentParameter(13, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateClientAsync));
            builder.AddComponentParameter(14, "class", "status-repeat-box row m-0");
            builder.AddComponentParameter(15, "ChildContent", (RenderFragment<EditContext>)(context => RenderEditClientFields));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
        }
        /// <summary>
        /// Unlike the add fields, these inputs use the plain form-control class and show no server
        /// error text; a failed update shows only as a toast. Some inputs carry inline script
        /// attributes (onkeypress, onkeydown) as strings, passed straight through to the input
        /// element.
        /// </summary>
        private void RenderEditClientFields(RenderTreeBuilder form)
        {
            form.OpenComponent<DataAnnotationsValidator>(0);
            form.CloseComponent();

            form.OpenElement(1, "div");
            form.AddAttribute(2, "class", "col-md-12 form-group");
            form.AddMarkupContent(3, "<label for=\"projectName\">Client Name <span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 4, new() { ["id"] = "projectName", ["onkeypress"] = "return validateInput(event)", ["class"] = "form-control" },
                this.Client.UpdateClient.Name, value => this.Client.UpdateClient.Name = value, () => this.Client.UpdateClient.Name);
            AddValidationMessage(form, 5, () => this.Client.UpdateClient.Name);
            form.CloseElement();

            form.OpenElement(6, "div");
            form.AddAttribute(7, "class", "col-md-12 form-group");
            form.AddMarkupContent(8, "<label for=\"emailInput\">Email Id <span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 9, new() { ["id"] = "emailInput", ["type"] = "email", ["class"] = "form-control" },
                this.Client.UpdateClient.Email, value => this.Client.UpdateClient.Email = value, () => this.Client.UpdateClient.Email);
            AddValidationMessage(form, 10, () => this.Client.UpdateClient.Email);
            form.CloseElement();

            form.OpenElement(11, "div");
            form.AddAttribute(12, "class", "col-md-12 form-group");
            form.AddMarkupContent(13, "<label for=\"inputCity\">Billing Address</label>");
            AddTextInput(form, 14, new() { ["class"] = "form-control" },
                this.Client.UpdateClient.BillingAddress, value => this.Client.UpdateClient.BillingAddress = value, () => this.Client.UpdateClient.BillingAddress);
            form.CloseElement();

            form.OpenElement(15, "div");
            form.AddAttribute(16, "class", "col-md-12 form-group");
            form.AddMarkupContent(17, "<label for=\"skypeInput\">Skype Id</label>");
            AddTextInput(form, 18, new() { ["id"] = "skypeInput", ["type"] = "text", ["class"] = "form-control" },
                this.Client.UpdateClient.SkypeId, value => this.Client.UpdateClient.SkypeId = value, () => this.Client.UpdateClient.SkypeId);
            // Empty spans with ids skypeError and phoneError; nothing in this class writes into
            // them.
            form.AddMarkupContent(19, "<span id=\"skypeError\" class=\"text-danger\"></span>");
            AddValidationMessage(form, 20, () => this.Client.UpdateClient.SkypeId);
            form.CloseElement();

            form.OpenElement(21, "div");
            form.AddAttribute(22, "class", "col-md-12 form-group");
            form.AddMarkupContent(23, "<label for=\"phoneInput\">Phone No <span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 24, new() { ["onkeydown"] = "allowOnlyDigits(event)", ["id"] = "phoneInput", ["type"] = "tel", ["class"] = "form-control", ["maxlength"] = "13" },
                this.Client.UpdateClient.PhoneNumber, value => this.Client.UpdateClient.PhoneNumber = value, () => this.Client.UpdateClient.PhoneNumber);
            form.AddMarkupContent(25, "<span id=\"phoneError\" class=\"text-danger\"></span>");
            AddValidationMessage(form, 26, () => this.Client.UpdateClient.PhoneNumber);
            form.CloseElement();

            form.OpenElement(27, "div");
            form.AddAttribute(28, "class", "col-md-12 form-group");
            form.AddMarkupContent(29, "<label for=\"inputCity\">Select Department <span class=\"astrisk\">*</span></label>");
            AddDepartmentSelect(form, 30, "inputState",
                this.Client.UpdateClient.DepartmentId, value => this.Client.UpdateClient.DepartmentId = value, () => this.Client.UpdateClient.DepartmentId);
            AddValidationMessage(form, 31, () => this.Client.UpdateClient.DepartmentId);
            form.CloseElement();

            form.OpenElement(32, "div");
            form.AddAttribute(33, "class", "col-md-12 form-group");
            form.AddMarkupContent(34, "<label for=\"inputCity\">Country<span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 35, new() { ["class"] = "form-control" },
                this.Client.UpdateClient.Country, value => this.Client.UpdateClient.Country = value, () => this.Client.UpdateClient.Country);
            AddValidationMessage(form, 36, () => this.Client.UpdateClient.Country);
            form.CloseElement();

            form.OpenElement(37, "div");
            form.AddAttribute(38, "class", "col-md-12 form-group");
            form.AddMarkupContent(39, "<label for=\"inputCity\">Client Company Name <span class=\"astrisk\">*</span></label>");
            AddTextInput(form, 40, new() { ["class"] = "form-control" },
                this.Client.UpdateClient.ClientCompanyName, value => this.Client.UpdateClient.ClientCompanyName = value, () => this.Client.UpdateClient.ClientCompanyName);
            AddValidationMessage(form, 41, () => this.Client.UpdateClient.ClientCompanyName);
            form.CloseElement();

            form.AddMarkupContent(42, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Submit</button></div>");
        }
        private void AddTextInput(RenderTreeBuilder builder, int sequence, Dictionary<string, object> attributes, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<InputText>(0);
            builder.AddMultipleAttributes(1, attributes);
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(4, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }
        /// <summary>
        /// InputSelect&lt;string&gt; bound to a DepartmentId string. The first option has an empty
        /// value and stands for no choice. Each department follows with its Id as the option value,
        /// so choosing department 4 sets DepartmentId to "4". With Departments null, only the
        /// placeholder is listed. id and class are given as component parameters, which InputSelect
        /// passes on to the select element as extra attributes.
        /// </summary>
        private void AddDepartmentSelect(RenderTreeBuilder builder, int sequence, string id, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<InputSelect<string>>(0);
            builder.AddComponentParameter(1, "id", id);
            builder.AddComponentParameter(2, "class", "form-control");
            builder.AddComponentParameter(3, "Value", value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddComponentParameter(5, "ValueExpression", valueExpression);
            builder.AddComponentParameter(6, "ChildContent", (RenderFragment)(options =>
            {
                options.AddMarkupContent(0, "<option value>Select Department</option>");
                if (this.Client.Departments != null)
                {
                    foreach (var department in this.Client.Departments)
                    {
                        options.OpenElement(1, "option");
                        options.AddAttribute(2, "value", department.Id);
                        options.AddContent(3, department.Name);
                        options.CloseElement();
                    }
                }
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
        /// <summary>
        /// Shows the EditContext's messages for the field named by the expression. It must point at
        /// the same property as the input's ValueExpression for its messages to appear.
        /// </summary>
        private static void AddValidationMessage(RenderTreeBuilder builder, int sequence, Expression<Func<string>> field)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ValidationMessage<string>>(0);
            builder.AddComponentParameter(1, "For", field);
            builder.CloseComponent();
            builder.CloseRegion();
        }
        /// <summary>
        /// Prints the server error stored for fieldName. When there is none, GetValueOrDefault
        /// returns null and the span stays empty.
        /// </summary>
        private void AddErrorText(RenderTreeBuilder builder, int sequence, string fieldName)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "text-danger");
            builder.AddContent(2, validationErrors.GetValueOrDefault(fieldName));
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
