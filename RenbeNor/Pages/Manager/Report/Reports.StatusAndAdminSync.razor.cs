/*
 * Filters the manager's module list by project, hiring and billing status, loads the hiring and
 * billing status lists, and turns stored status values into display text. It also reloads the
 * reports when the admin service raises OnChange. ChangeEventAsync attaches OnAdminChange to that
 * event and Dispose detaches it. HandleOnChange resets the report collections, checks the
 * "IsAdminPMHOD" policy and then loads the report named by currentTab. Re-rendering is gated by
 * the shouldRender field through ShouldRender.
 */
#nullable disable

using BlazorBootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IReports;
using static RenbeNor.Components.Attendance.MultipleUserAttendanceViewComponent;
using RenbeNor.Components.Charts;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Request;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Reports;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Manager.Report;

public partial class Reports : IDisposable
{
    #region Properties
    [Inject] AdminService adminService { get; set; }
    [CascadingParameter(Name = "ManagerId")] public string managerId { get; set; }
    #endregion

    #region Methods

    private async Task FilterModules()
    {
        try
        {
            // This is awaited before the filter, so the filter below reads modulesLists only after
            // that call has finished.
            await GetPaymenetPendingList();
            // Step 1: Get distinct modules
            employeeReportForManagerVM.modulesLists = employeeReportForManagerVM.modulesLists
                .Select(u => new
                {
                    u,
                    DistinctModules = u.modulesList
                        .Where(i => currentProjectStatus == "ALL" || currentProjectStatus == null ||
                                   (currentProjectStatus == "Complete" && i.moduleStatus == "Done") || 
                                   i.moduleStatus == currentProjectStatus)
                        .Distinct() // Remove duplicates
                        .ToList()
                })
                .Where(x =>
                    x.DistinctModules.Any() && // Ensure the original user has some distinct modules
                    (currentHiringStatus == 0 || !currentHiringStatus.HasValue ||
                     x.u.modulesList.Any(i => i.hiringStatus == currentHiringStatus)) &&
                    (currentBillingStatus == 0 || !currentBillingStatus.HasValue ||
                     x.u.modulesList.Any(i => i.billingType == currentBillingStatus))
                )
                .Select(x =>
                {
                    // Each user's modulesList is overwritten with only the modules that matched,
                    // so the unmatched modules are gone from that object afterwards. The hiring
                    // and billing checks above still saw the full list. For example, with
                    // currentProjectStatus "Complete", modules whose status is "Done" or
                    // "Complete" are kept, and a user whose modules are all in other states is
                    // dropped from the list.
                    x.u.modulesList = x.DistinctModules; // Assign distinct modules
                    return x.u;
                })
                .ToList();
            // Call StateHasChanged to refresh the UI
            StateHasChanged();

        }
        catch (Exception ex)
        {
            // modulesLists is assigned only after ToList completes, so if anything above throws,
            // the list keeps its previous value and only the toast appears.
            ToastService.ShowToast(ex.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
            StateHasChanged();
        }
    }

    private async Task GetHiringStatuses()
    {
        try
        {
            ResponseModel<List<ListItemModel>> response = await projectService.GetHiringStatuses();
            if (response?.Model != null)
            {
                // New items are built with the same Value, and only the two Upwork labels are
                // shortened. For example, "Upwork Agency" becomes "Upwork (A)" and every other
                // text is kept.
                projectVm.HiringStatuses = response.Model
                    .Cast<ListItemModel>()
                    .Select(item => new ListItemModel
                    {
                        Value = item.Value,
                        Text = item.Text switch
                        {
                             "Upwork Agency" => "Upwork (A)",
                              "Upwork Freelancer" => "Upwork (F)",  
                              _ => item.Text // Default to the original text if no match

                        }
                    })
                    .ToList();


            }
            else
            {
                // A null response or a null Model leaves HiringStatuses as it was.
                ToastService.ShowToast("No hiring statuses found.", RenbeNor.Domain.Models.Toastr.ToastType.Warning);
            }
        }
        catch (HttpRequestException httpEx)
        {
            // Handle network-related errors
            ToastService.ShowToast($"Network error: {httpEx.Message}", RenbeNor.Domain.Models.Toastr.ToastType.Error);
        }
        catch (Exception ex)
        {
            // Handle any other exceptions
            ToastService.ShowToast($"An unexpected error occurred: {ex.Message}", RenbeNor.Domain.Models.Toastr.ToastType.Error);
        }
    }


    private async Task GetBilingStatus()
    {
        try
        {
            ResponseModel<List<ListItemModel>> response = await projectService.GetBilingStatuses();

            // A null Model leaves BilingStatuses unchanged and raises no warning, unlike the
            // hiring status load.
            if (response.Model != null)
            {

                projectVm.BilingStatuses = response.Model;

            }



        }
        catch (Exception ex)
        {
            ToastService.ShowToast(ex.Message, RenbeNor.Domain.Models.Toastr.ToastType.Error);
        }

    }


    /// <summary>
    /// The int is matched against the string Value, so 3 matches an item whose Value is "3". "All"
    /// is shown as an empty string and a value with no match is shown as "Unknown".
    /// </summary>
    public string GetHiringStatusText(int value)
    {
        var statuses = projectVm.HiringStatuses.ToList();
        // Find the status with the matching value
        var status = statuses.FirstOrDefault(s => s.Value == value.ToString());

        // If a matching status is found, return its text; otherwise, return a default value
        if(status != null)
        {
            if (status.Text == "All") return "";
            return status.Text;
        }
        else
        {
            return "Unknown"; // Default value for unknown status
        }
    }

    /// <summary>
    /// Same lookup as for hiring statuses, but over BilingStatuses: "All" gives an empty string and
    /// no match gives "Unknown".
    /// </summary>
    public string GetBilingStatusText(int value)
    {
        var statuses = projectVm.BilingStatuses.ToList();
        // Find the status with the matching value
        var status = statuses.FirstOrDefault(s => s.Value == value.ToString());

        // If a matching status is found, return its text; otherwise, return a default value
        if (status != null)
        {
            if (status.Text == "All") return "";
            return status.Text;
        }
        else
        {
            return "Unknown"; // Default value for unknown status
        }
    }

    public string GetProfileText(string value)
    {
        var statuses = _upworkProfileData.UpworkProfileTypes.ToList();

        // Convert.ToInt32 turns a null string into 0 and throws FormatException on text that is
        // not a number.
        var profiletype = Convert.ToInt32(value);

        var status = statuses.FirstOrDefault(b => b.Value == profiletype);

        if (status != null)
        {
            return status.Text == "All" ? string.Empty : status.Text;
        }

        // Any number with no matching profile type falls through to this text.
        return "No Profile"; // Default value for unknown status
    }
    protected override bool ShouldRender()
    {
        // The component re-renders only while shouldRender is true.
        return shouldRender;
    }
    

    public bool changedepartment { get; set; }

    /// <summary>
    /// The async void wrapper lets the handler be attached to OnChange. It returns to the event at
    /// its first await, and the reload goes on without the event waiting for it.
    /// </summary>
    private async void OnAdminChange() => await HandleOnChange();

    private async Task ChangeEventAsync()
    {
        // The handler is removed before it is added, so it is registered only once however often
        // this is called.
        adminService.OnChange -= OnAdminChange;
        adminService.OnChange += OnAdminChange;
    }

    public void Dispose()
    {
        // Detaching here stops the admin service from calling back into this component after it is
        // disposed.
        adminService.OnChange -= OnAdminChange;
    }

    async Task HandleOnChange()
    {
        // changedepartment stays true until the reload below finishes. If authorization fails, it
        // is never reset.
        changedepartment = true;
        currentTab = "Project";
        // This renders the switch to the Project tab before the collections are emptied and
        // reloaded.
        StateHasChanged();

        // Clear existing reports
        multipleUserAttendanceReports = new List<MultipleUserAttendanceReport>();
        bioMatricAttendanceLogsResponses = new List<GetBioMatricAttendanceLogsResponse>();
        employeeReportForManagerVM.clientReportResponse = new List<ClientReportResponse>();
        barChart.ClientReportBarChartData = new List<ClientReportChartComponent.ClientReportBarChart>();
        employeeReportForManagerVM.employeeReport = new List<EmployeeReport>();
        employeeReportForManagerVM.originalEmployeeReport = new List<EmployeeReport>();
        projectReportsVM.projectReportList = new List<ProjectReport>();
        employeeReportForManagerVM.developerReport = new List<DeveloperReport>();
        employeeReportForManagerVM.workInhand = new List<GetWorkInHandReportResponse>();
        var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
        employeeReportForManagerVM.modulesLists = new List<ModulesListResponse>();
        fullreport = new List<ReportResponse>();
        employeeReportForManagerVM.ProfileReports = new ProfileReportResponse();
        var user = authState.User;
        // If the policy check fails, every collection reset above stays empty.
        _AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");

        if (_AuthorizationResult.Succeeded)
        {
            // currentTab was set to "Project" at the start of this method, and the switch
            // dispatches on whatever value it holds here.
            switch (currentTab)
            {
                case "Attendence":
                    await AttendanceReport();
                    break;
                case "Client":
                    await GetClientReport();
                    break;
                case "Employee":
                    await GetEmployeesReport();
                    break;
                case "Project":
                    await GetProjectReports();
                    break;
                case "Developer":
                    await GetDevelopersReport();

                    break;
                case "WorkInHand":
                    await GetWorkInHandReport();
                    break;
                case "Payment":
                    await GetPaymenetPendingList();
                    break;
                case "Full":
                    await FullReport();
                    break;
                case "ProfileReport":
                    await GetProfileReport();
                    break;
                default:
                    break;
            }

            changedepartment = false;
            // InvokeAsync runs the render on the component's dispatcher, because this method can
            // be reached from the admin service's event.
            await InvokeAsync(() =>
            {
                StateHasChanged();

            });
        }
    }


    /// <summary>
    /// This is async void, so callers cannot await the attendance reload. The search value is
    /// cleared and rendered before AttendanceReport runs.
    /// </summary>
    public async void ResetAttendance()
    {
        searchValue = string.Empty;  // Clear the search value

        // Force a re-render first
        await InvokeAsync(() => StateHasChanged());

        // Then call the AttendanceReport method
        await AttendanceReport();
    }


    #endregion
}
