/*
 * Shows the signed-in user's daily status entries for a chosen date range as a paged table grouped
 * by day, and lets the user add, edit or delete a day's entries. GetStatus is the single loader:
 * the date pickers, the pager, a confirmed delete and the modal's save callback all set the filter
 * or currentPage and then call it, and BuildRenderTree draws whatever mystatus, totalPages and the
 * modal flags hold afterwards. The project and profile lists that GetStatus fetches stay on
 * employeeStatusVM, and OpenUpdateModal reads them to name a day's entries. The add/edit form is a
 * child component that gets employeeStatusVM and a JSON-cloned snapshot of the day's entries
 * through named cascading values.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Globalization;
using System.Linq.Expressions;
using System.Text.Json;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Components.AddStatus;
using RenbeNor.Components.Notification;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.EmployeeStatus
{
    /// <summary>
    /// Only an authenticated user can open the page. That user's id is read from the authentication
    /// state on first render and sent with every later load and delete request.
    /// </summary>
    [Authorize]
    [Route("/Status/MyStatus")]
    [Layout(typeof(_managerLayout))]
    public class MyStatus : ComponentBase
    {
        #region Declarations 

        /// <summary>
        /// Wrapper around the injected IJSRuntime, created on the first render in
        /// OnAfterRenderAsync; it is null before that.
        /// </summary>
        private JSInterop jsInterop;
        /// <summary>
        /// Shared view model. It holds the date filter that GetStatus reads, the project and
        /// profile lists it fetches, and the collections OpenUpdateModal fills for the add/edit
        /// form, which receives this same instance as a cascading value.
        /// </summary>
        private EmployeeStatusVM employeeStatusVM = new EmployeeStatusVM();
        private ElementReference employeeStatusCanvasRef;
        private ElementReference updateEmployeeStatusCanvasRef;
        /// <summary>
        /// Bound to the delete popup's ShowConfirmation parameter. ConfirmDeleteStatus sets it, a
        /// delete attempt clears it, and OnCloseClick toggles it.
        /// </summary>
        private bool ShowDeleteConfirmationModal { get; set; } = false;
        private bool AddStatusModal { get; set; } = false;
        private bool UpdateStatusModal { get; set; } = false;
        /// <summary>
        /// Date string of the day to delete. ConfirmDeleteStatus sets it and YesButtonClick sends
        /// it as ToDate.
        /// </summary>
        public string? DeleteStatusDate { get; set; }
        private int statusId { get; set; }
        private List<EmployeeStatusModel> multipleEmployeeStatuses = new List<EmployeeStatusModel>();
        /// <summary>
        /// Raw entries for a single day, fetched by OpenUpdateModal and reset to an empty list each
        /// time a modal opens.
        /// </summary>
        private List<EmployeeStatusModel> employeestatus = new List<EmployeeStatusModel>();
        /// <summary>
        /// Rows of the current page as the table shows them: sorted by date descending, with
        /// billing hours and project and profile names filled in by GetStatus. It stays null until
        /// the first load returns, and the render checks for that.
        /// </summary>
        private List<RenbeNor.Domain.ViewModels.EmployeeStatus.MyStatusModel> mystatus;
        private string UserId { get; set; }
        private bool IsLoading { get; set; } = false;
        /// <summary>
        /// 1-based page number sent to the service; reset to 1 whenever either date filter changes.
        /// </summary>
        protected int currentPage { get; set; } = 1;
        protected int pageSize { get; set; } = 20;
        /// <summary>
        /// Taken from the service's totalCount on each successful load; totalPages is derived from
        /// it and pageSize.
        /// </summary>
        private int totalRecords { get; set; }
        private int totalPages { get; set; }
        private string endDate { get; set; }
        private string startDate { get; set; }
        private DateTime currentDate { get; set; }
        private bool onLeave; 
        #endregion

        #region Inject 

        /// <summary>
        /// Service behind every read and the delete; the page uses only the Model and Message of
        /// its responses.
        /// </summary>
        [Inject] protected IEmployeeStatusService employeeStatusService { get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }
        [Inject] protected IJSRuntime JSRuntime { get; set; }
        [Inject] private ToastService ToastService { get; set; }
        #endregion

        #region Get Status

        /// <summary>
        /// Loads once before the first render. UserId has not been read yet at this point, so this
        /// request carries whatever UserId holds, which is null on a fresh component.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await GetStatus();
        }
        /// <summary>
        /// Reading the user and building the JS interop wait for the first render. A second
        /// GetStatus then repeats the load with the real user id, and StateHasChanged pushes the
        /// result, because Blazor does not re-render on its own after OnAfterRenderAsync.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                if (firstRender)
                {
                    // Every later load and delete request uses this user id.
                    UserId = await Helper.GetUserIdAsync(authenticationStateProvider);
                    jsInterop = new JSInterop(JSRuntime);
                    await GetStatus();
                    // Turns off the spinner branch of the table body, which BuildRenderTree shows
                    // while IsDataLoaded is true.
                    IsDataLoaded = false;
                    StateHasChanged();
                }
            }
            catch (Exception ex)
            {
                // A failure here, such as the user lookup, is only shown as a toast; the page
                // keeps the data from the earlier load.
                ToastService.ShowToast(ex.Message);
            }
        }

        /// <summary>
        /// Fetches one page of the user's entries for the filter range and prepares them for the
        /// table. The steps run in order: fix the range, request the page, compute totals, then
        /// load the project and profile lists so each row can get names. An exception is caught and
        /// shown as a toast, and anything already assigned before it stays.
        /// </summary>
        private async Task GetStatus()
        {
            try
            {
                DateTime fromMyStatusDate = employeeStatusVM.FilterStatusByDate.FromDateMyStatus;
                DateTime toMyStatusDate = employeeStatusVM.FilterStatusByDate.ToDateMyStatus;
                // A reversed range is swapped only for this request; the filter values stay as the
                // user picked them. For example, a From date later than To is sent as ToDate, and
                // To as FromDate.
                if (fromMyStatusDate > toMyStatusDate)
                {
                    DateTime tempDate = fromMyStatusDate;
                    fromMyStatusDate = toMyStatusDate;
                    toMyStatusDate = tempDate;
                }
                // Dates go to the service as yyyy-MM-dd strings.
                endDate = toMyStatusDate.ToString("yyyy-MM-dd");
                startDate = fromMyStatusDate.ToString("yyyy-MM-dd");

                var requestStatusForDays = new RequestStatusForDays
                {
                    FromDate = startDate,
                    PageNumber = currentPage,
                    PageSize = pageSize,
                    UserProfileID = UserId,
                    ToDate = endDate
                };

                // The response's Model carries this page's results together with the totalCount
                // for the whole range.
                var responseforstatus = await employeeStatusService.GetEmployeeStatus(requestStatusForDays);

                // A null Model empties both lists and returns early, so totalRecords and
                // totalPages keep their values from the previous load.
                if (responseforstatus.Model == null)
                {
                    employeestatus = new List<EmployeeStatusModel>();
                    mystatus = new List<RenbeNor.Domain.ViewModels.EmployeeStatus.MyStatusModel>();
                    return;
                }

                totalRecords = responseforstatus.Model.totalCount;
                // Rounds up so a partial last page counts. With 45 records and pageSize 20, 45/20
                // = 2.25 gives 3 pages; 0 records give 0 pages.
                totalPages = (int)Math.Ceiling((double)totalRecords / pageSize);
                // Both lists are fetched again on every load and stored on the view model, where
                // OpenUpdateModal also reads them.
                var projectlist = await employeeStatusService.GetProjectList();
                var profilelist = await employeeStatusService.GetUpworkProfileList();
                employeeStatusVM.UpworkProfiles = profilelist.Model;
                employeeStatusVM.Projects = projectlist.Model;

                if (!string.IsNullOrEmpty(responseforstatus.Model.ToString()))
                {
                    mystatus = responseforstatus.Model.results;
                    // Sorts by the Date value, newest first. The table's date headers depend on
                    // rows of the same date sitting next to each other.
                    mystatus = mystatus.OrderByDescending(e => e.Date).ToList();
                    foreach (var status in mystatus)
                    {
                        // Billing hours are computed here as FixedHours plus UpworkHours; offline
                        // hours are not included.
                        status.BillingHours = status.FixedHours + status.UpworkHours;

                        // Profile and project names are looked up in memory by id, and an id with
                        // no match shows as "--".
                        var profile = employeeStatusVM.UpworkProfiles.FirstOrDefault(p => p.Id == status.ProfileId);
                        if (profile != null)
                        {
                            status.ProfileName = profile.Name;
                        }
                        else
                        {
                            status.ProfileName = "--";
                        }

                        var project = employeeStatusVM.Projects.FirstOrDefault(p => p.Id == status.ProjectId);
                        if (project != null)
                        {
                            status.ProjectName = project.Name;
                        }
                        else
                        {
                            status.ProjectName = "--";
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Clears the loading flag so a failed load does not leave it set, then reports the
                // error.
                IsLoading = false;
                ToastService.ShowToast(ex.Message);
            }
        }

        #endregion

        #region Employee Status open Add Modal

        /// <summary>
        /// Prepares the form for a new entry: shows the loader and clears the per-day list. If no
        /// project is chosen yet, it defaults the project to the one in the user's latest entry
        /// from the last two months. Bootstrap opens the modal itself through the button's data
        /// attributes; this method does not.
        /// </summary>
        private async Task OpenAddModal(string date, string PageTitle)
        {
            try
            {
                loadData = true;
                Title = PageTitle;
                employeestatus = new List<EmployeeStatusModel>();

                if (employeeStatusVM.UpdateEmployeeStatus.ProjectId == null)
                {
                    var requestStatusForDays = new RequestStatusForDays();
                    // The window runs from two calendar months ago up to today. These dates use
                    // the current culture's short date pattern, unlike the yyyy-MM-dd strings
                    // GetStatus sends.
                    requestStatusForDays.FromDate = DateTime.Now.AddMonths(-2).ToShortDateString();
                    requestStatusForDays.ToDate = DateTime.Now.ToShortDateString();
                    // This request is keyed by the user name from Helper.GetUserNameAsync, not by
                    // the UserId the other requests use.
                    var userId = await Helper.GetUserNameAsync(authenticationStateProvider);
                    requestStatusForDays.UserProfileID = userId;

                    var EmployeNextStatus = await employeeStatusService.GetEmployeeStatusList(requestStatusForDays);

                    // Entries with an empty Date are skipped, the rest are ordered by their parsed
                    // date, and the latest one wins. A null anywhere along the response chain
                    // gives a null project id.
                    var LastStatus = EmployeNextStatus?.Model?.results?.Where(r => !string.IsNullOrEmpty(r.Date))
                        .OrderByDescending(r => DateTime.Parse(r.Date)).FirstOrDefault();

                    // A null result leaves the project unset in the form.
                    employeeStatusVM.UpdateEmployeeStatus.ProjectId = LastStatus?.ProjectId;
                }

                // The delay is zero when the passed string equals the current time text, as the
                // Add button's value does if the clock has not moved to the next second. Otherwise
                // the method waits 20 ms before re-rendering.
                int delayTime = date == DateTime.Now.ToString() ? 0 : 20;
                await Task.Delay(delayTime);
                StateHasChanged();
                // This is cleared after StateHasChanged, so the re-render that follows the
                // completed event callback is the one that swaps the loader for the form.
                loadData = false;
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Heading passed to the modal body, set from the PageTitle argument of the open methods.
        /// </summary>
        public string? Title { get; set; }
        /// <summary>
        /// While true, the modal body shows a loader instead of the form. Each open method sets it
        /// at the start and clears it at the end.
        /// </summary>
        private bool loadData;
        #region update model 

        /// <summary>
        /// Loads one day's entries and rebuilds the view-model collections the edit form works
        /// from. Only the title "Update Status" triggers a fetch; any other title leaves the
        /// per-day list empty, so the form opens with no rows. Names come from the lists GetStatus
        /// stored, so this relies on an earlier successful load.
        /// </summary>
        private async Task OpenUpdateModal(string date, string PageTitle)
        {
         
                loadData = true;
                Title = PageTitle;
                employeestatus = new List<EmployeeStatusModel>();

                DateTime DateOfStatus = DateTime.Parse(date).Date;

                if (PageTitle == "Update Status")
                {
                    // Both bounds are the same date and the page size is 1000, so the whole day
                    // comes back in one page.
                    var requestStatusForDays = new RequestStatusForDays
                    {
                        FromDate = date,
                        PageNumber = 1,
                        PageSize = 1000,
                        UserProfileID = UserId,
                        ToDate = date
                    };

                    var response = await employeeStatusService.GetEmployeeStatusList(requestStatusForDays);
                    if (response.Model != null)
                    {
                        employeestatus = response.Model.results;
                    }
                }
                // The else branch below runs only when the service left the list null. Otherwise
                // the collections are reset, even when the day has no entries.
                if (employeestatus != null)
                {
                    // New instances replace the previous modal's data so rows from another day do
                    // not carry over; the earlier UpdateEmployeeStatus object is discarded too.
                    employeeStatusVM.ShowMultipleStatus = new List<RenbeNor.Domain.ViewModels.EmployeeStatus.MyStatusModel>();
                    employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
                    employeeStatusVM.MultipleEmployeeStatuses = new List<EmployeeStatusModel>();
                    employeeStatusVM.ProjectModules = new List<SelectListWithString>();
                    employeeStatusVM.DisplayHours = new DisplayHours();
                
                
                // Matches the entry Date strings exactly against the date passed in, so both must
                // be written the same way.
                var data = employeestatus.FindAll(d => d.Date == date);
                foreach (var status in data.ToList())
                {
                    // Each hour value goes through FormatTime and then back through
                    // ParseTimeString, which rounds it to two decimals: 7.456 becomes "07:46",
                    // then 7.46. The string form is kept for display and the number for editing.
                    string formattedOfflineHours = FormatTime((double)(status.OfflineHours!));
                    double timeFormattedOfflineHours = ParseTimeString(formattedOfflineHours);

                    string formattedUpworkHours = FormatTime((double)status.UpworkHours);
                    double timeFormattedUpworkHours = ParseTimeString(formattedUpworkHours);

                    string formattedFixedHours = FormatTime((double)status.FixedHours);
                    double timeFormattedFixedHours = ParseTimeString(formattedFixedHours);

                  
                    // Unlike in GetStatus, a profile id with no match leaves ProfileName as the
                    // service sent it.
                    var profile = employeeStatusVM.UpworkProfiles.FirstOrDefault(p => p.Id == status.ProfileId);
                    if (profile != null)
                    {
                        status.ProfileName = profile.Name;
                    }

                    // All entries are from the same day, so UpdateEmployeeStatus ends up with that
                    // day's date whichever entry comes last.
                    employeeStatusVM.UpdateEmployeeStatus.Date = status.Date;
                    // Editable copy. Its hours are the rounded values, but BillingHours is summed
                    // from the unrounded FixedHours and UpworkHours.
                    employeeStatusVM.MultipleEmployeeStatuses.Add(new EmployeeStatusModel
                    {
                        Id = status.Id,
                        ApplicationUsersId = status.ApplicationUsersId,
                        ProjectId = status.ProjectId,
                        ModuleId = status.ModuleId,
                        ModuleName = status.ModuleName,
                        ProfileName = status.ProfileName,
                        ProfileId = status.ProfileId,
                        Memo = status.Memo,
                        UpworkHours = timeFormattedUpworkHours,
                        FixedHours = timeFormattedFixedHours,
                        BillingHours = (double)status.FixedHours + (double)status.UpworkHours,
                        Date = status.Date,
                        OfflineHours = timeFormattedOfflineHours,
                        UpdatedClient = status.UpdatedClient,
                        IsSVNUpdated = status.IsSVNUpdated,
                        MarkAsLeave = status.MarkAsLeave,
                    });

                    // In the display copy, an entry whose project id is not in the stored list
                    // shows "Not Selected".
                    var project = employeeStatusVM.Projects.FirstOrDefault(s => s.Id == status.ProjectId);
                    var projectName = "Not Selected";

                    if (project != null)
                    {
                        projectName = project.Name;
                    }

                    // Display copy for the modal, which adds the HH:mm strings next to the rounded
                    // numbers.
                    employeeStatusVM.ShowMultipleStatus.Add(new RenbeNor.Domain.ViewModels.EmployeeStatus.MyStatusModel
                    {
                        Id = status.Id,
                        ApplicationUsersId = status.ApplicationUsersId,
                        ProjectId = status.ProjectId,
                        ProjectName = projectName,
                        ModuleId = status.ModuleId,
                        ModuleName = status.ModuleName,
                        ProfileName = status.ProfileName,
                        ProfileId = (int)status.ProfileId,
                        Memo = status.Memo,
                        UpworkHours = timeFormattedUpworkHours,
                        FixedHours = timeFormattedFixedHours,
                        BillingHours = (double)status.FixedHours! + (double)status.UpworkHours,
                        Date = status.Date,
                        OfflineHours = timeFormattedOfflineHours,
                        displayFixedHours = formattedFixedHours.ToString(),
                        displayOfflineHours = formattedOfflineHours.ToString(),
                        displayUpworkHours = formattedUpworkHours.ToString(),
                    });
                }
      

                // The modal flag is set and the loader cleared only after every row is built, then
                // the page re-renders.
                UpdateStatusModal = true;
                loadData = false;
                StateHasChanged();
            }
            else
            {
                // Reached only when the day's list came back null.
                ToastService.ShowToast("Error while getting status to update", Domain.Models.Toastr.ToastType.Error);
            }
        }
        


        #region Parse Methods

        /// <summary>
        /// Reverses FormatTime's layout: the colon becomes a decimal point and the text is parsed
        /// as a number, so "07:46" gives 7.46, with the minute field read as hundredths. A null
        /// string shows an error toast and returns 0; text that does not parse makes double.Parse
        /// throw.
        /// </summary>
        private double ParseTimeString(string timeString)
        {
            if (timeString != null)
            {
                string formattedString = timeString.Replace(':', '.'); // Replace colon with decimal point
                return double.Parse(formattedString);
            }
            else
            {
                ToastService.ShowToast("The input string was not in a correct format.", Domain.Models.Toastr.ToastType.Error);
                return 0;
            }
        }

        #endregion

        #endregion

        #region Open RefreshList

        /// <summary>
        /// Callback the modal body raises after a save. It reloads the current page with the
        /// current filter and shows a success toast.
        /// </summary>
        private async Task RefreshEmployeeStatusList()
        {
            await GetStatus();
            ToastService.ShowToast("Status update successfully!", Domain.Models.Toastr.ToastType.Success);
            StateHasChanged();
        }

        #endregion

        #region Delete Status

        /// <summary>
        /// Only records which day to delete and opens the confirmation popup; the delete itself
        /// waits for YesButtonClick.
        /// </summary>
        private void ConfirmDeleteStatus(string statusDate)
        {
            try
            {

                if (statusDate != null)
                {
                   
                    DeleteStatusDate = statusDate;
                    ShowDeleteConfirmationModal = true;
                }
                else
                {
                    ToastService.ShowToast($"Invalid clientId {statusId}.");
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message);
            }
        }

        /// <summary>
        /// Sends a delete by date for DeleteStatusDate and the user, and reloads on success. The
        /// method is async void, so the event callback does not wait for it; the StateHasChanged in
        /// finally is what renders the result once the awaits finish.
        /// </summary>
        private async void YesButtonClick()
        {
            try
            {
                var DeleteRequest = new DeleteRequest
                {
                    UserProfileId = UserId,
                    ToDate = DeleteStatusDate
                };

                var response = await employeeStatusService.DeleteEmployeeStatusByDate(DeleteRequest);

                // Model is a success flag. The popup closes whether it is true or false, but only
                // success reloads the list and shows the service message.
                if (response != null && response.Model)
                {
                    await GetStatus();

                    ShowDeleteConfirmationModal = false;
                    ToastService.ShowToast(response.Message!, Domain.Models.Toastr.ToastType.Success);
                }
                else
                {
                    ShowDeleteConfirmationModal = false;
                }
            }
            catch (Exception ex)
            {
                StateHasChanged();
                ToastService.ShowToast(ex.Message);
            }
            finally
            {
                // Runs after both the success and the failure path.
                StateHasChanged();
            }
        }

        #endregion

        #region DatePicker Handle 
        /// <summary>
        /// Handles the To input's oninput event. A value that parses as a date becomes the filter's
        /// To date, resets the page to 1 and reloads. A string that does not parse is ignored with
        /// no message; only a non-string value shows the warning.
        /// </summary>
        private async Task HandleToChange(ChangeEventArgs e)
        {
            if (e.Value is string dateString)
            {
                DateTime newDate;
                if (DateTime.TryParse(e.Value.ToString(), out newDate))
                {
                    employeeStatusVM.FilterStatusByDate.ToDateMyStatus = newDate;
                    // Goes back to page 1 because the old page number may not exist in the new
                    // range.
                    currentPage = 1;
                    await GetStatus();
                }
            }
            else
            {
                ToastService.ShowToast("Please select date", Domain.Models.Toastr.ToastType.Warning);
            }
        }

        /// <summary>
        /// Mirror of HandleToChange for the From date.
        /// </summary>
        private async Task HandleFromChange(ChangeEventArgs e)
        {
            if (e.Value is string dateString)
            {
                DateTime newDate;
                if (DateTime.TryParse(e.Value.ToString(), out newDate))
                {
                    employeeStatusVM.FilterStatusByDate.FromDateMyStatus = newDate;
                    currentPage = 1;
                    await GetStatus();
                }
            }
            else
            {
                ToastService.ShowToast("Please select date", Domain.Models.Toastr.ToastType.Warning);
            }
        }

        #endregion

        #region Pagination Methods

        /// <summary>
        /// Stops at page 1, just as NextPage stops at totalPages, so neither reloads at the edge.
        /// </summary>
        private async Task PrevPage()
        {
            if (currentPage > 1)
            {
                currentPage--;
                await GetStatus();
            }
        }

        private async Task NextPage()
        {
            if (currentPage < totalPages)
            {
                currentPage++;
                await GetStatus();
            }
        }
        /// <summary>
        /// Has no bounds check; the pager only offers page numbers from 1 to totalPages.
        /// </summary>
        private async Task GotoPage(int page)
        {
            currentPage = page;
            await GetStatus();
        }

        /// <summary>
        /// Disables Prev on page 1.
        /// </summary>
        private bool IsFirstPage() => currentPage == 1;

        /// <summary>
        /// With 0 total pages, currentPage cannot equal totalPages, but the footer with these
        /// buttons is shown only when the page has rows.
        /// </summary>
        private bool IsLastPage() => currentPage == totalPages;

        #endregion

        #region Render

        /// <summary>
        /// Hand-written render tree. Each sequence number is a constant for its position in the
        /// source, which lets Blazor's diff match elements between renders, and loop bodies reuse
        /// the same numbers on each pass. Keep any new numbers unique and in source order. Every
        /// Open call must pair with a Close call, because the nesting below depends on their count.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddComponentParameter(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "My Status")));
            builder.CloseComponent();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "main-container container-fluid");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-xl-12");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "card custom-card employee_status");

            // Header with date filters and add button
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card-header justify-content-between align-items-center d-flex");
            builder.AddMarkupContent(14, "<h5 class=\"card-title mb-0\">My Status</h5>");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "filter-right d-flex gap-3");

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "d-flex align-items-center");
            builder.AddMarkupContent(19, "<label class=\"fw-semibold me-2 mb-0\">From</label>");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "input-group");
            builder.OpenElement(22, "input");
            // The picker cannot go past today.
            builder.AddAttribute(23, "max", DateTime.Now.ToString("yyyy-MM-dd"));
            builder.AddAttribute(24, "id", "fromdatemystatus");
            builder.AddAttribute(25, "type", "date");
            builder.AddAttribute(26, "class", "form-control");
            // Opens the browser's native date picker on click through inline JavaScript, not a
            // .NET handler.
            builder.AddAttribute(27, "onclick", "document.getElementById('fromdatemystatus').showPicker()");
            // Two handlers share this input: oninput reloads through HandleFromChange, and the
            // onchange binder below writes the same field, so the value stays bound even when no
            // reload happens.
            builder.AddAttribute(28, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleFromChange));
            builder.AddAttribute(29, "value", BindConverter.FormatValue(employeeStatusVM.FilterStatusByDate.FromDateMyStatus, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AddAttribute(30, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => employeeStatusVM.FilterStatusByDate.FromDateMyStatus = value, employeeStatusVM.FilterStatusByDate.FromDateMyStatus, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            // Marks value as the attribute the onchange binder keeps in sync, the same pairing the
            // @bind directive produces.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "d-flex align-items-center");
            builder.AddMarkupContent(34, "<label class=\"fw-semibold me-2 mb-0\">To</label>");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "input-group");
            builder.OpenElement(37, "input");
            // The picker will not let To be set earlier than From; GetStatus still swaps a
            // reversed range that arrives another way.
            builder.AddAttribute(38, "min", employeeStatusVM.FilterStatusByDate.FromDateMyStatus.ToString("yyyy-MM-dd"));
            builder.AddAttribute(39, "max", DateTime.Now.ToString("yyyy-MM-dd"));
            builder.AddAttribute(40, "id", "todatemystatus");
            builder.AddAttribute(41, "type", "date");
            builder.AddAttribute(42, "class", "form-control");
            builder.AddAttribute(43, "onclick", "document.getElementById('todatemystatus').showPicker()");
            builder.AddAttribute(44, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleToChange));
            builder.AddAttribute(45, "value", BindConverter.FormatValue(employeeStatusVM.FilterStatusByDate.ToDateMyStatus, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AddAttribute(46, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => employeeStatusVM.FilterStatusByDate.ToDateMyStatus = value, employeeStatusVM.FilterStatusByDate.ToDateMyStatus, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(48, "button");
            builder.AddAttribute(49, "type", "button");
            // Passes the current time text, which OpenAddModal compares with the time when it
            // finishes to choose its delay. The Bootstrap data attributes open the modal in the
            // browser while the handler runs.
            builder.AddAttribute(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenAddModal(DateTime.Now.ToString(), "Add Status")));
            builder.AddAttribute(51, "class", "btn btn-primary btn-wave");
            builder.AddAttribute(52, "data-bs-toggle", "modal");
            builder.AddAttribute(53, "data-bs-target", "#AddStatusModal");
            builder.AddAttribute(54, "aria-controls", "AddStatusModal");
            builder.AddMarkupContent(55, "<i class=\"ri-add-circle-fill me-2 align-middle\"></i>Add Status Daily");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Status table
            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "card-body Upwork_table employee_table");
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "table-responsive theme_table theme_table_sm");
            builder.OpenElement(61, "table");
            builder.AddAttribute(62, "class", "table text-nowrap table-hover border table-bordered");
            builder.AddMarkupContent(63, "<thead><tr><th class=\"project-width\">Project Name</th>"
                + "<th scope=\"col\">Client Name</th>"
                + "<th scope=\"col\" class=\"module-width\">Module</th>"
                + "<th scope=\"col\" class=\"profile-width\">Profile</th>"
                + "<th scope=\"col\" class=\"memo-width\">Memo</th>"
                + "<th scope=\"col\">Upwork Hours</th>"
                + "<th scope=\"col\">Fixed Billing Hours</th>"
                + "<th scope=\"col\">Billing Hours</th>"
                + "<th scope=\"col\">Non Billable Hours</th></tr></thead>");
            builder.OpenElement(64, "tbody");

            // Shows a spinner row while IsDataLoaded is true; otherwise it shows the rows, or the
            // empty message when mystatus is null or empty.
            if (IsDataLoaded)
            {
                builder.AddMarkupContent(65, "<tr><td class=\"text-center\" colspan=\"9\"><div class=\"d-flex justify-content-center\"><div class=\"spinner-border\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div></div></td></tr>");
            }
            else if (mystatus != null && mystatus.Any())
            {
                // Date of the last header written. A new header row appears only when an entry's
                // date differs from it, which groups the sorted rows by day.
                DateTime? previousDate = null;
                foreach (var status in mystatus)
                {
                    // The row colour comes from attendanceStatus when the service sets it. When it
                    // is null, CheckPresent works out a label from the hours, and only "Absent"
                    // and "Half Day" get a class.
                    string rowClass = status.attendanceStatus switch
                    {
                        "A" => "table-danger",
                        "L" => "table-warning",
                        "HA" => "table-info",
                        "HL" => "table-secondary",
                        null => CheckPresent(status) switch
                        {
                            "Absent" => "table-danger",
                            "Half Day" => "table-info",
                            _ => ""
                        },
                        _ => ""
                    };

                    // A leave entry renders its date header with no edit or delete links, plus a
                    // single Leave row. It does not update previousDate, so a following non-leave
                    // entry for the same day still gets its own header.
                    if (status.MarkAsLeave)
                    {
                        builder.OpenElement(66, "tr");
                        builder.AddAttribute(67, "scope", "mainusers");
                        builder.OpenElement(68, "td");
                        builder.AddAttribute(69, "colspan", "10");
                        builder.AddAttribute(70, "class", "maindate");
                        builder.OpenElement(71, "div");
                        builder.AddAttribute(72, "class", "badge d-flex justify-content-between");
                        builder.OpenElement(73, "span");
                        builder.AddContent(74, FormatDate(status.Date));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(76, "<tr><td colspan=\"10\" class=\"text-center text-success\">Leave</td></tr>");
                    }
                    else
                    {
                        // Convert.ToDateTime parses the Date string with the current culture;
                        // consecutive rows with equal dates share one header.
                        if (previousDate != Convert.ToDateTime(status.Date))
                        {
                            builder.OpenElement(77, "tr");
                            builder.AddAttribute(78, "scope", "mainusers");
                            builder.OpenElement(79, "td");
                            builder.AddAttribute(80, "colspan", "10");
                            builder.AddAttribute(81, "class", "maindate");
                            builder.OpenElement(82, "div");
                            builder.AddAttribute(83, "class", "badge d-flex justify-content-between");
                            builder.OpenElement(84, "span");
                            builder.AddContent(85, FormatDate(status.Date));
                            builder.CloseElement();
                            builder.OpenElement(87, "span");
                            builder.AddAttribute(88, "class", "d-flex gap-x-1 align-items-center");

                            // Start of the edit window. When Helper.canEditStatus is true, any day
                            // from the filter's From date onward can be edited; otherwise only the
                            // last seven days can. For example, without that flag, today minus 7
                            // days gets the links and today minus 8 does not.
                            DateTime editableFrom = Helper.canEditStatus
                                ? employeeStatusVM.FilterStatusByDate.FromDateMyStatus
                                : DateTime.Today.AddDays(-7);
                            if (editableFrom <= Convert.ToDateTime(status.Date))
                            {
                                builder.OpenElement(89, "a");
                                builder.AddAttribute(90, "aria-label", "anchor");
                                builder.AddAttribute(91, "href", "javascript:void(0);");
                                // The lambda captures this loop pass's status, so each link opens
                                // its own day. Its Bootstrap attributes target the same
                                // AddStatusModal as the Add button.
                                builder.AddAttribute(92, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenUpdateModal(status.Date, "Update Status")));
                                builder.AddAttribute(93, "class", "");
                                builder.AddAttribute(94, "data-bs-toggle", "modal");
                                builder.AddAttribute(95, "data-bs-target", "#AddStatusModal");
                                builder.AddAttribute(96, "aria-controls", "AddStatusModal");
                                builder.AddMarkupContent(97, "<i class=\"ri-edit-line fs-15 icon-edit\"></i>");
                                builder.CloseElement();

                                builder.OpenElement(98, "a");
                                builder.AddAttribute(99, "aria-label", "anchor");
                                builder.AddAttribute(100, "class", "");
                                builder.AddAttribute(101, "href", "javascript:void(0);");
                                // The delete covers the whole day: it passes the date, not the
                                // entry id.
                                builder.AddAttribute(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDeleteStatus(status.Date)));
                                builder.AddMarkupContent(103, "<i class=\"ri-delete-bin-line fs-15 icon-delete\"></i>");
                                builder.CloseElement();
                            }

                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();
                            // Updated only after a header is written.
                            previousDate = Convert.ToDateTime(status.Date);
                        }

                        // One row per entry, under the day header written above.
                        builder.OpenElement(104, "tr");
                        builder.AddAttribute(105, "class", rowClass);
                        builder.OpenElement(106, "td");
                        builder.AddContent(107, status.ProjectName ?? "--");
                        builder.CloseElement();
                        builder.OpenElement(109, "td");
                        builder.AddContent(110, status.ClientName ?? "--");
                        builder.CloseElement();
                        builder.OpenElement(112, "td");
                        builder.AddContent(113, status.ModuleName ?? "--");
                        builder.CloseElement();
                        builder.OpenElement(115, "td");
                        builder.AddContent(116, status.ProfileName ?? "--");
                        builder.CloseElement();
                        builder.OpenElement(118, "td");
                        builder.OpenElement(119, "a");
                        builder.AddAttribute(120, "class", "badge bg-primary-transparent fs-12 fw-normal hover-effect");
                        builder.AddAttribute(121, "data-bs-toggle", "modal");
                        // Each row's Memo badge opens its own modal, linked by the entry Id in the
                        // element id below.
                        builder.AddAttribute(122, "data-bs-target", $"#employeeModal_{status.Id}");
                        builder.AddContent(123, "Memo");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.OpenElement(125, "td");
                        builder.AddContent(126, FormatTime(status.UpworkHours));
                        builder.CloseElement();
                        builder.OpenElement(128, "td");
                        builder.AddContent(129, FormatTime(status.FixedHours));
                        builder.CloseElement();
                        builder.OpenElement(131, "td");
                        builder.AddAttribute(132, "class", "text-success text-bold");
                        builder.OpenElement(133, "b");
                        builder.AddContent(134, FormatTime(status.BillingHours));
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.OpenElement(136, "td");
                        builder.AddAttribute(137, "class", "text-danger");
                        builder.AddContent(138, FormatTime(status.OfflineHours));
                        builder.CloseElement();

                        // Memo modal
                        builder.OpenElement(140, "div");
                        // A memo modal is rendered inline after each row and stays hidden until
                        // Bootstrap shows it; its ids include status.Id so they are unique on the
                        // page.
                        builder.AddAttribute(141, "class", "modal fade");
                        builder.AddAttribute(142, "id", $"employeeModal_{status.Id}");
                        builder.AddAttribute(143, "tabindex", "-1");
                        builder.AddAttribute(144, "aria-labelledby", $"employeeModalLabel_{status.Id}");
                        builder.AddAttribute(145, "aria-hidden", "true");
                        builder.OpenElement(146, "div");
                        builder.AddAttribute(147, "class", "modal-dialog");
                        builder.OpenElement(148, "div");
                        builder.AddAttribute(149, "class", "modal-content");
                        builder.OpenElement(150, "div");
                        builder.AddAttribute(151, "class", "modal-header");
                        builder.OpenElement(152, "h5");
                        builder.AddAttribute(153, "class", "modal-title");
                        builder.AddAttribute(154, "id", $"employeeModalLabel_{status.Id}");
                        builder.AddContent(155, "Memo");
                        builder.CloseElement();
                        builder.AddMarkupContent(157, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">×</span></button>");
                        builder.CloseElement();
                        builder.OpenElement(159, "div");
                        builder.AddAttribute(160, "class", "modal-body");
                        builder.AddAttribute(161, "style", "max-height: 500px; overflow-y: auto;");
                        builder.OpenElement(162, "ul");
                        builder.AddAttribute(163, "class", "list-group");
                        // Read-only text area. The ValueChanged lambda writes back into the row's
                        // Memo, and ValueExpression names that field for the input component.
                        builder.OpenComponent<InputTextArea>(164);
                        builder.AddComponentParameter(165, "readonly", true);
                        builder.AddComponentParameter(166, "style", "height: 200px;");
                        builder.AddComponentParameter(167, "class", "list-group-item");
                        builder.AddComponentParameter(168, "Value", status.Memo);
                        builder.AddComponentParameter(169, "ValueChanged", EventCallback.Factory.Create<string>(this, value => status.Memo = value));
                        builder.AddComponentParameter(170, "ValueExpression", (Expression<Func<string>>)(() => status.Memo));
                        builder.CloseComponent();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(172, "<div class=\"modal-footer\"><button type=\"button\" class=\"btn btn-primary btn-wave\" data-bs-dismiss=\"modal\">Close</button></div>");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
            }
            else
            {
                builder.AddMarkupContent(173, "<tr><td class=\"text-center\" colspan=\"9\"><h5>No data found.</h5></td></tr>");
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Footer with pagination
            if (mystatus != null && mystatus.Any())
            {
                builder.OpenElement(174, "div");
                builder.AddAttribute(175, "class", "card-footer d-flex justify-content-between align-items-center");
                builder.OpenElement(176, "div");
                builder.AddMarkupContent(177, "Showing ");
                // Counts the rows on the current page only, not totalRecords.
                builder.AddContent(178, mystatus.Count);
                builder.AddMarkupContent(179, " Entries <i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
                builder.CloseElement();

                builder.OpenElement(181, "nav");
                builder.AddAttribute(182, "aria-label", "Page navigation");
                builder.OpenElement(183, "ul");
                builder.AddAttribute(184, "class", "pagination mb-0");

                builder.OpenElement(185, "li");
                // The li gets the disabled class and the button gets the disabled attribute, so
                // the button cannot be clicked on the first page.
                builder.AddAttribute(186, "class", "page-item " + (IsFirstPage() ? "disabled" : ""));
                builder.OpenElement(187, "button");
                builder.AddAttribute(188, "class", "page-link");
                builder.AddAttribute(189, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
                builder.AddAttribute(190, "disabled", IsFirstPage());
                builder.AddContent(191, "Prev");
                builder.CloseElement();
                builder.CloseElement();

                // Five pages or fewer get one button each. More than five show buttons for pages 1
                // to 5, then a dropdown listing every page and labelled with the current page.
                // With 12 pages, buttons 1 to 5 appear and the dropdown holds 1 to 12.
                if (totalPages <= 5)
                {
                    for (int page = 1; page <= totalPages; page++)
                    {
                        // The page number is copied into a local so each click lambda captures its
                        // own number, not the for loop's shared variable.
                        int pageNo = page;
                        builder.OpenElement(192, "li");
                        builder.AddAttribute(193, "class", "page-item " + (currentPage == pageNo ? "active" : ""));
                        builder.OpenElement(194, "button");
                        builder.AddAttribute(195, "class", "page-link");
                        builder.AddAttribute(196, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNo)));
                        builder.AddContent(197, pageNo);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
                else
                {
                    for (int page = 1; page <= Math.Min(totalPages, 5); page++)
                    {
                        int pageNo = page;
                        builder.OpenElement(198, "li");
                        builder.AddAttribute(199, "class", "page-item " + (currentPage == pageNo ? "active" : ""));
                        builder.OpenElement(200, "button");
                        builder.AddAttribute(201, "class", "page-link");
                        builder.AddAttribute(202, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNo)));
                        builder.AddContent(203, pageNo);
                        builder.CloseElement();
                        builder.CloseElement();
                    }

                    builder.OpenElement(204, "li");
                    builder.AddAttribute(205, "class", "page-item dropdown");
                    builder.OpenElement(206, "button");
                    builder.AddAttribute(207, "class", "page-link dropdown-toggle");
                    builder.AddAttribute(208, "id", "dropdownMenuLink");
                    builder.AddAttribute(209, "data-bs-toggle", "dropdown");
                    builder.AddAttribute(210, "aria-expanded", "false");
                    builder.AddContent(211, currentPage);
                    builder.CloseElement();
                    builder.OpenElement(213, "ul");
                    builder.AddAttribute(214, "class", "dropdown-menu scrollable-dropdown");
                    builder.AddAttribute(215, "style", "max-height: 150px; overflow-y: auto;");
                    for (int page = 1; page <= totalPages; page++)
                    {
                        int pageNo = page;
                        builder.OpenElement(216, "li");
                        builder.OpenElement(217, "button");
                        builder.AddAttribute(218, "class", "dropdown-item " + (currentPage == pageNo ? "active" : ""));
                        builder.AddAttribute(219, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNo)));
                        builder.AddContent(220, pageNo);
                        if (currentPage == pageNo)
                        {
                            builder.AddMarkupContent(221, "<span class=\"visually-hidden\">(current)</span>");
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(222, "li");
                builder.AddAttribute(223, "class", "page-item " + (IsLastPage() ? "disabled" : ""));
                builder.OpenElement(224, "button");
                builder.AddAttribute(225, "class", "page-link");
                builder.AddAttribute(226, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextPage));
                builder.AddAttribute(227, "disabled", IsLastPage());
                builder.AddContent(228, "Next");
                builder.CloseElement();
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // Footer for an empty result; no pager is rendered.
                builder.AddMarkupContent(229, "<div class=\"card-footer\"><div class=\"d-flex align-items-center\"><div>Showing 0 to 0 of 0 Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i></div></div></div>");
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // ShowDeleteConfirmationModal drives the popup; confirming calls YesButtonClick and
            // closing calls OnCloseClick.
            builder.OpenComponent<DeleteConfirmationPopup>(231);
            builder.AddComponentParameter(232, "ShowConfirmation", ShowDeleteConfirmationModal);
            builder.AddComponentParameter(233, "OnConfirmationDelete", EventCallback.Factory.Create<bool>(this, YesButtonClick));
            builder.AddComponentParameter(234, "OnConfirmationClosed", EventCallback.Factory.Create<bool>(this, OnCloseClick));
            builder.CloseComponent();

            // The add/edit form receives the view model and a snapshot of its entries as named
            // cascading values, so the names "employeeStatusVM" and "FormInitModelState" must
            // match the names the consumers ask for.
            builder.OpenComponent<CascadingValue<EmployeeStatusVM>>(236);
            builder.AddComponentParameter(237, "Value", employeeStatusVM);
            builder.AddComponentParameter(238, "Name", "employeeStatusVM");
            builder.AddComponentParameter(239, "ChildContent", (RenderFragment)(vmBuilder =>
            {
                // DeepClone runs on every render of this fragment. It gives the form its own copy
                // of the entries as they were at that moment, so later edits to the view model's
                // list do not change the copy.
                var formInitModelState = DeepClone(employeeStatusVM.MultipleEmployeeStatuses);
                vmBuilder.OpenComponent<CascadingValue<List<EmployeeStatusModel>>>(240);
                vmBuilder.AddComponentParameter(241, "Value", formInitModelState);
                vmBuilder.AddComponentParameter(242, "Name", "FormInitModelState");
                vmBuilder.AddComponentParameter(243, "ChildContent", (RenderFragment)(stateBuilder =>
                {
                    stateBuilder.OpenComponent<MyStatusUpSertModal>(244);
                    stateBuilder.AddComponentParameter(245, "body", (RenderFragment)(bodyBuilder =>
                    {
                        // Shows loader markup while an open method is still fetching.
                        if (loadData)
                        {
                            bodyBuilder.AddMarkupContent(246, "<div class=\"modal-dialog modal-dialog-centered text-center\" role=\"document\"><div class=\"modal-content tx-size-sm\"><div class=\"modal-body-overlay d-block\"><div class=\"loader sidemodal-loader\" role=\"status\"></div></div></div></div>");
                        }
                        else
                        {
                            bodyBuilder.OpenComponent<Modalbody>(247);
                            bodyBuilder.AddComponentParameter(248, "ModalId", "AddStatusModal");
                            bodyBuilder.AddComponentParameter(249, "Title", Title);
                            bodyBuilder.AddComponentParameter(250, "FormInitModelState", formInitModelState);
                            // After a save, the modal body calls back into
                            // RefreshEmployeeStatusList.
                            bodyBuilder.AddComponentParameter(251, "OnStatusUpdated", EventCallback.Factory.Create(this, RefreshEmployeeStatusList));
                            bodyBuilder.CloseComponent();
                        }
                    }));
                    stateBuilder.CloseComponent();
                }));
                vmBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        #endregion

        #region Close DeleteConfimation Modal

        /// <summary>
        /// Toggles the flag rather than clearing it; runs when the popup closes without deleting.
        /// </summary>
        private void OnCloseClick()
        {

            try
            {
                ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message);
            }
        }

        #endregion

        private bool ShowTooltip { get; set; } = false;
        private string TooltipContent => "Please enter the date";

        #region Format Date
        /// <summary>
        /// Parses the Date string with the current culture and writes it as day/month/year for the
        /// header badge; a string that does not parse throws during rendering.
        /// </summary>
        private string FormatDate(string date)
        {
            return Convert.ToDateTime(date).ToString("dd/MM/yyy");
        }
        /// <summary>
        /// Fallback label for row colour when attendanceStatus is null, based on the total of
        /// UpworkHours, FixedHours and OfflineHours. A total above 0 and up to 4 is Half Day, and 8
        /// or more is Present. Anything else falls to Absent, including 0 and totals between 4 and
        /// 8, such as 6.
        /// </summary>
        private string CheckPresent(RenbeNor.Domain.ViewModels.EmployeeStatus.MyStatusModel status)
        {
            double totalHours = (double)status.UpworkHours + (double)status.FixedHours + (double)status.OfflineHours;

            return totalHours switch
            {
                > 0 and <= 4 => "Half Day",

                >=8 => "Present",

                _ => "Absent"
            };
        }



        #endregion

        #region Format Method

        /// <summary>
        /// Formats hours as HH:mm text, reading the two-decimal fraction as the minute field: 7.5
        /// becomes "7.50" and then "07:50", and 1.256 rounds to "1.26" and then "01:26". Hours
        /// under 10 get a leading zero and larger values stay as they are, so 12.5 gives "12:50".
        /// The invariant culture ensures the '.' that the split depends on.
        /// </summary>
        private string FormatTime(double time)
        {
            string formattedTime = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            string[] parts = formattedTime.Split('.');

            // Parse hours and ensure it is always two digits
            string hours = parts[0];
            // Parsing the whole part as an int and writing it back out is what makes room for the
            // single-digit padding below.
            int val = int.Parse(hours);
            var HH = val < 10 ? $"0{val}" : val.ToString();

            // Format minutes to always be two digits (from the decimal point of the time)
            string minutes = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";

            // Combine hours and minutes into "HH:mm" format
            return HH + ":" + minutes;
        }



        private double FormatTimeForDouble(double time)
        {
            string formattedTime = FormatTime(time);

            return Convert.ToDouble(formattedTime.Replace(':', '.'));
        }
        #endregion

        #region Deep Clone 
        /// <summary>
        /// While true, the table body shows a spinner; OnAfterRenderAsync sets it to false after
        /// the first-render load.
        /// </summary>
        public bool IsDataLoaded { get; set; } = false;
        /// <summary>
        /// Copies a value by serialising it to JSON and reading it back with System.Text.Json, so
        /// only what that serializer writes and reads survives in the copy. A failure is logged to
        /// the console and rethrown to the caller, which here is the render of the modal.
        /// </summary>
        public T DeepClone<T>(T obj)
        {
            try
            {
                // Serialize and deserialize the object to perform a deep clone
                var json = System.Text.Json.JsonSerializer.Serialize(obj);
                return System.Text.Json.JsonSerializer.Deserialize<T>(json);
            }
            catch (Exception ex)
            {
                Console.WriteLine("DeepClone failed: " + ex.Message);
                throw; // Re-throwing the exception so the caller can handle it
            }
        }

        #endregion

    }

}
