/*
 * Holds the UI state of the project page: filter, paging and sort settings, client, department and
 * sales-person lists, upload fields and modal flags. Deleting a document runs as a short sequence.
 * showDocDeletePopUp records the file id in fileID and opens the confirmation modal.
 * DocDeleteYesButtonClick then passes that stored id to DeleteFiles and clears the flag, or
 * OnDocDeleteCloseClick dismisses the modal. fileID must therefore be set before the yes handler
 * runs.
 */
using Blazored.LocalStorage;
using RenbeNor.Domain.Models.Jobs;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.FileUpload;
using RenbeNor.Domain.Models.Project_Campaign;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.ViewModels.Project;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.ViewModels.MyProfile;
using Microsoft.AspNetCore.Components;
using RenbeNor.Layout.Manager;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Authorization;
using RenbeNor.Domain.Models.Project;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.ViewModels.Employees;
using BlazorBootstrap;
using Microsoft.AspNetCore.Components.Web;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Http.Features;
using RenbeNor.Application.Interface.Services;
using RenbeNor.Domain.ViewModels.TimeSheet.NewModels;
using RenbeNor.Domain.Models.Timesheet;
using RenbeNor.Domain.Entities.ApplicationCountries;
using System.Collections.Generic;
using RenbeNor.Domain.Models;

namespace RenbeNor.Pages.Common.Project;

[Authorize]
[Authorize(Policy = "IsAll")]

public partial class Project
{
    /// <summary>
    /// Flag set by showDocDeletePopUp and cleared by the two button handlers.
    /// </summary>
    public bool ShowDeleteConfirmationModalforProfileReport { get; set; } //Variable to store the delete option status
    /// <summary>
    /// Id of the document awaiting deletion. It keeps its last value after the modal closes and is
    /// overwritten by the next showDocDeletePopUp call.
    /// </summary>
    public int fileID { get; set; }

    private void showDocDeletePopUp(int value)
    {
        // Logic to display the delete confirmation modal
        fileID = value;
        ShowDeleteConfirmationModalforProfileReport = true;
        // Requests a re-render so the markup picks up the new flag.
        StateHasChanged();
    }
    /// <summary>
    /// Returning Task lets the caller await this handler and observe any exception from
    /// DeleteFiles; the modal flag is cleared only after the deletion completes.
    /// </summary>
    private async Task DocDeleteYesButtonClick()
    {
        await DeleteFiles(fileID);
        ShowDeleteConfirmationModalforProfileReport = false; // Hide the modal after deletion
    }

    private void OnDocDeleteCloseClick()
    {
        // Inverts the flag rather than assigning false. While the modal is open the flag is true,
        // so this closes it.
        ShowDeleteConfirmationModalforProfileReport = !ShowDeleteConfirmationModalforProfileReport; // Hide the modal when "No" is clicked
        StateHasChanged();
    }

    //get/set method for projectvm
    private ProjectVm projectVM { get; set; } = new ProjectVm();
    private UserProfileVM userProfileVM { get; set; } = new UserProfileVM();
    private string searchText { get; set; } = string.Empty;
    private bool IsLoading { get; set; } = false;
    private bool IsStatusUpdating { get; set; } = false;
    private bool ShowDeleteConfirmationModal { get; set; } = false;
    private int projectStatus { get; set; } = 2;
    private int HiringStatus { get; set; } = 0;
    private int Bilingstatus { get; set; } = 0;

    /// <summary>
    /// Paging starts at page 1 with 50 rows per page.
    /// </summary>
    protected int currentPage { get; set; } = 1;

    protected int pageSize { get; set; } = 50;

    /// <summary>
    /// The start date begins empty, while EndDate defaults to today's date.
    /// </summary>
    private DateTime? startDate = default(DateTime?);
    private DateTime? EndDate { get; set; } = DateTime.Today;
    /// <summary>
    /// Two separate client lists differ only in the case of their names: Clients holds SelectModel
    /// entries and clients holds ClientModel entries.
    /// </summary>
    private List<SelectModel> Clients = new List<SelectModel>();
    private List<ClientModel> clients = new List<ClientModel>();
    private List<FileUpload> uploadedDocuments = new List<FileUpload>();
    private string interDeptInput = string.Empty;
    private IBrowserFile uploadFiles { get; set; } = null;
    private List<DepartmentModel> departments { get; set; } = new List<DepartmentModel>();
    private List<SalesPersonsReponse> salesPersonsReponses { get; set; } = new List<SalesPersonsReponse>();
    /// <summary>
    /// The end date input starts out disabled.
    /// </summary>
    private bool disableEndDate = true;
    private DateInput<DateTime?> endDateInput = null;
    private bool isAscending = true;
    private bool IsErrorClass = false;
    private bool IsErrorClassDomain = false;
    private bool IsErrorClassMember = false;
    /// <summary>
    /// currentSortColumn and sortColumn both start at createdTime, and sortOrder starts as desc.
    /// </summary>
    private string currentSortColumn = "createdTime";  // Initial sort column
    private string sortColumn = "createdTime";  // Initial sort column
    private string sortOrder = "desc";
    private string ErrorMessage { get; set; } = string.Empty;
    public CancellationTokenSource projectsListCancellationToken = new CancellationTokenSource();
    string role = string.Empty;
    private bool IsInterDepartment = false;
    public bool loadCKeditor { get; set; } = false;
    bool AddOrEdit = false;
    bool showMoreSalesPersons = false;
    public readonly Random _random = new Random();
    bool isLoading = false;
    private int? selectedId = default(int?);
    bool shouldRender = true;

}
