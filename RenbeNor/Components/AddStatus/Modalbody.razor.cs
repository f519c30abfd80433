/*
 * Lets a user build a queue of dated status entries (project, module, profile, memo, and Upwork,
 * fixed and offline hours) in a modal and save them through IEmployeeStatusService. All working
 * state sits in the cascaded employeeStatusVM: UpdateEmployeeStatus is the entry in the form,
 * while MultipleEmployeeStatuses and ShowMultipleStatus are parallel queued lists of models and
 * display rows. Picking a project or module loads modules or the module's hour budget, and
 * OnTimeChangeUpdate, callable from script, stores edited hours and checks them against that
 * budget. AddMoreStatus queues the form entry, GetStatusinAddByIdAsync pulls one back for editing,
 * and UpdateRecords saves new entries in one batch and existing ones singly.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Enums;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Helpers;
using System.Linq;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Reflection;
using RenbeNor.Domain.Enums.TL;
using RenbeNor.Domain.ViewModels.TL;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Common;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Application.Interfaces.IServices.IInsert;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Manager;
using RenbeNor.Domain.Models.Insert;
using RenbeNor.Utilitys;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Application.Interop.JsInterop;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using AutoMapper.Configuration.Annotations;
using RenbeNor.Application.Helpers;
using RenbeNor.Pages.EmployeeStatus.ValidationHelpers;
namespace RenbeNor.Components.AddStatus;
// Inside RenbeNor the namespace RenbeNor.Helpers would hide the Helpers class of RenbeNor.Utilitys.
using Helpers = RenbeNor.Utilitys.Helpers;

public partial class Modalbody : ComponentBase
{
    /// <summary>
    /// Three results of CheckFormValidation: the whole entry is valid, at least one [Required]
    /// property passes, or none does. AddMoreStatus, GetStatusinAddByIdAsync and OnSaveButtonClick
    /// each branch on these values.
    /// </summary>
    private enum FormState 
    {
        FormHaveAnyData,FormIsHaveNotAnyData,FormIsValid
    }
    /// <summary>
    /// Error markers collected by ProcessMultipleStatusesAsync; any update or add error recorded
    /// there keeps the modal open with the failed entries still queued.
    /// </summary>
    private enum CRUDState 
    {
        IsErrorOnUpdateStatus,IsErrorOnAddStatus,NotAnyError
    }
    private List<EmployeeStatusModel> employeestatus;
    /// <summary>
    /// Created anew in OnAfterRenderAsync after each render; the save and leave paths use it to
    /// hide the modal, so they need at least one finished render first.
    /// </summary>
    private JSInterop jsInterop;
    private ElementReference updateEmployeeStatusCanvasRef;
    /// <summary>
    /// Holds all form, queue and lookup data; the methods here read and change this object in place
    /// rather than keeping their own copies of the lists.
    /// </summary>
    [CascadingParameter(Name = "employeeStatusVM")] public EmployeeStatusVM employeeStatusVM { get; set; }
    /// <summary>
    /// Id passed to jsInterop.HideUpsertStatusModal whenever a save, leave save or successful batch
    /// closes the modal.
    /// </summary>
    [Parameter] public string ModalId { get; set; }
    [Parameter] public string Title { get; set; }
    [Parameter] public List<EmployeeStatusModel> FormInitModelState { get; set; } = new();
    public DateTime DateOfStatus { get; set; }
    [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; }
    [Inject] protected IJSRuntime JSRuntime { get; set; }
    [Inject] private ToastService ToastService { get; set; }
    [Inject] protected IEmployeeStatusService? employeeStatusService { get; set; }
    /// <summary>
    /// Raised after a leave save, after a batch save with no errors, and after a confirmed delete.
    /// </summary>
    [Parameter] public EventCallback OnStatusUpdated { get; set; }
    #region Flags
    [Parameter]public bool ShowUpdateStatus { get; set; }
    private bool ShowDeleteConfirmationModal { get; set; }
    private bool AddStatusModal { get; set; } = false;
    /// <summary>
    /// Turned on whenever an add or save stops on validation and after every batch save; only the
    /// direct save path in OnSaveButtonClick turns it off.
    /// </summary>
    public bool isShowValidation { get; set; } = false;
    /// <summary>
    /// Hours message flag: set by HandleInvalidSubmit when all three hour texts are empty, cleared
    /// when an entry is queued, a leave form is created, hour text appears, or a direct save
    /// starts.
    /// </summary>
    public bool showValidationError { get; set; } = false;
    #endregion
    #region Delete Flags
    /// <summary>
    /// Set by DeleteFromAddStatus and read by YesButtonClick: the id picks the model of a saved
    /// entry, while the index picks the display row and, for id 0, the model at the same position.
    /// </summary>
    public int deletedStatusId { get; set; }
    public int deletedstatusIndex { get; set; }
    private bool IsDatePickerVisible { get; set; } = false;
    #endregion
    private bool ShowTooltip { get; set; } = false;
    private string TooltipContent => "Please enter the date";
    public string DeleteStatusDate { get; set; }
    private int statusId { get; set; }
    private int DepartmentId { get; set; }
    private string UserId { get; set; }
    private bool IsLoading { get; set; } = false;
    private bool IsErrorClass { get; set; } = false;
    /// <summary>
    /// Copied from the chosen project's Isbilling in OnProjectChanged and reset to 0 in
    /// GetStatusinAddByIdAsync; AddMoreStatus accepts an entry without a profile only while this
    /// equals 3.
    /// </summary>
    private int projectBillingStatus { get; set; } = 0;
    protected int currentPage { get; set; } = 1;
    protected int pageSize { get; set; } = 10;
    private int totalRecords { get; set; } = 0;
    private int totalPages { get; set; } = 0;
    private string endDate { get; set; }
    private string startDate { get; set; }
    public bool IsDeleteLoading { get; set; } = false;
    #region LocalStorage
    /// <summary>
    /// Date that new entries take, stored on them as yyyy-MM-dd text; SetDate fills it after the
    /// first render, and the date handlers clamp it to the allowed range and tie it to the first
    /// queued entry's date.
    /// </summary>
    [Parameter] public DateTime currentStatusDate { get; set; }
    public EditForm editForm { get; set; }
    public EditContext AddeditContext { get; set; }
    public EditContext dateEditContext { get; set; }
    #endregion
    public Dictionary<string, double> ChangedmoduleHours { get; set; }

    /// <summary>
    /// Set by OnTimeChangeUpdate when edited Upwork or fixed hours go beyond the module budget;
    /// while either is true, AddMoreStatus and UpdateRecords return without doing anything.
    /// </summary>
    public bool showUpWorkHoursError { get; set; } = false;
    public bool showFixedHoursError { get; set; } = false;
    private ElementReference fixedHoursInput;
    private ElementReference upworkHoursInput;
    private ElementReference nonBillHoursInput;
    private async Task FocusOnInput(ElementReference element)
    {
        await element.FocusAsync();
    }
    /// <summary>
    /// Works out how many hours the selected module can still take and whether the form entry goes
    /// beyond that. It starts from estimatedHours minus existingHours, adjusts for queued entries
    /// on the same module, then for the form entry. Returns (0, ModuleNotSelected) when no module
    /// details are loaded; the hour figure returned is never negative.
    /// </summary>
    public (double, HourseState) ShowPendingHours()
    {
        if (selectedModuleDetails != null && selectedModuleDetails.id != null)
        {
            var Records = employeeStatusVM.MultipleEmployeeStatuses.Where(s => s.ModuleId == selectedModuleDetails.id).ToList();
            double totalNewEnteredHours = 0.0;
            // For example, 40 estimated and 30 existing hours give a remainder of 10.
            double allowingHours = selectedModuleDetails.estimatedHours - selectedModuleDetails.existingHours;
            foreach (var item in Records)
            {
                // Once the remainder reaches 0 or below, later queued entries are no longer
                // applied to it.
                if (allowingHours > 0)
                {
                    double enteredHours = item.BillingHours;
                    double? totalEntered = item.UpworkHours + item.FixedHours;
                    // The difference is Upwork plus fixed hours minus BillingHours. If either hour
                    // value is null, the sum and difference are null, both comparisons below are
                    // false, and the entry leaves the remainder unchanged. With the 10 above, an
                    // entry of 3 Upwork, 2 fixed and 0 billing hours gives 5 and leaves 5.
                    double? differences = totalEntered - enteredHours;
                    if (differences > 0)
                    {
                        allowingHours -= (double)differences;
                    }
                    else if (differences < 0)
                    {
                        allowingHours += Math.Abs((double)differences);
                    }
                }
            }
            // Applies only when the form entry is on the same module. A difference larger than the
            // remainder ends the check early with AddedHoursIsMoreThanAllowHours: with 5 left, 4
            // Upwork plus 3 fixed against 0 billing hours gives 7, and the figure returned is 5
            // plus those billing hours.
            if(employeeStatusVM.UpdateEmployeeStatus.ModuleId== selectedModuleDetails.id)
            {
                double enteredHours = (double)employeeStatusVM.UpdateEmployeeStatus.BillingHours;
                double? totalEntered = employeeStatusVM.UpdateEmployeeStatus.UpworkHours + employeeStatusVM.UpdateEmployeeStatus.FixedHours;
                double? differences = totalEntered - enteredHours;
                if (differences > allowingHours)
                {
                    allowingHours += enteredHours;

                    return (allowingHours < 0 ? 0 : allowingHours, HourseState.AddedHoursIsMoreThanAllowHours);
                }
                else if (differences > 0)
                {
                    allowingHours -= (double)differences;
                }
                else if (differences < 0)
                {
                    allowingHours += Math.Abs((double)differences);
                }
                else if (differences == null)
                {
                    // A null difference means Upwork or fixed hours are missing; the entry's
                    // billing hours are then handed back to the remainder.
                    allowingHours += Math.Abs(enteredHours);
                }
    

            }
            // Clearing both flags here means any passing check, even one run after an
            // offline-hours edit, lifts an earlier Upwork or fixed hours error.
            showFixedHoursError = false;
            showUpWorkHoursError = false;
            return (allowingHours < 0 ? 0 : allowingHours, HourseState.AllowToAddMoreHourse);
        }
        else
        {
            return (0, HourseState.ModuleNotSelected);
        }
    }
    #region Upsert StatusCRUD
    /// <summary>
    /// Checks the form entry and moves it into both queued lists, then clears the form for the next
    /// entry. It returns silently on an hour-budget error, and with a toast or validation display
    /// for an existing leave entry on the date, a leave form, invalid form data, more than 24 hours
    /// on a date, missing required fields, or an unknown project or profile.
    /// </summary>
    private async Task AddMoreStatus()
    {
        try
        {
            if (showFixedHoursError || showUpWorkHoursError)
            {
                return;
            }
            // Only one leave entry per date is allowed; dates are compared as yyyy-MM-dd text, the
            // form every entry here stores.
            bool hasLeaveStatusForToday = employeeStatusVM.MultipleEmployeeStatuses
            .Any(status =>
                status.MarkAsLeave &&
                status.Date == currentStatusDate.ToString("yyyy-MM-dd")
            );
            if (hasLeaveStatusForToday)
            {
                ToastService.ShowToast("A leave status for today has already been added", ToastType.Warning);
                return;
            }
            // A leave form is not queued here; UpdateRecords saves it through HandleMarkAsLeave.
            if (employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave)
            {
                ToastService.ShowToast("Unable to add more statuses because you are marked as on leave for today.", ToastType.Warning);
                return;
            }
            // The date is stamped before the checks so the per-date sum below can match the form
            // entry to its date group.
            employeeStatusVM.UpdateEmployeeStatus.Date = currentStatusDate.ToString("yyyy-MM-dd");
            // Anything short of fully valid shows the validation messages and calls the script
            // function triggerClick instead of queueing.
            FormState isformValid = CheckFormValidation();
            if (FormState.FormIsValid != isformValid)
            {
                isShowValidation = true;

                StateHasChanged();
                await JSRuntime.InvokeVoidAsync("triggerClick");
                return;
            }
            // Sums Upwork, Fixed and Offline hours for each date in the queue, plus the entry in
            // the form on its own date, with null counted as 0. Any date over 24 hours blocks
            // adding more. For example, 10 + 8 + 7 on one date gives 25.
            bool hasMoreThan24HoursAdded = employeeStatusVM.MultipleEmployeeStatuses
            .GroupBy(status => status.Date)
            .Any(group => group.Sum(status => (status.UpworkHours ?? 0) + (status.FixedHours ?? 0)+ (status.OfflineHours ?? 0))
                + (group.Key == employeeStatusVM.UpdateEmployeeStatus.Date ? (employeeStatusVM.UpdateEmployeeStatus.UpworkHours ?? 0) + (employeeStatusVM.UpdateEmployeeStatus.FixedHours ?? 0) + (employeeStatusVM.UpdateEmployeeStatus.OfflineHours ?? 0) : 0) > 24);
            if (hasMoreThan24HoursAdded)
            {
                ToastService.ShowToast("Total hours must not exceed 24 hours.", ToastType.Warning);
                return;
            }
            // The grouped check counts the form entry only inside an existing date group, so this
            // separate check covers a queue with no entry on the form's date, including an empty
            // queue. For example, 12 Upwork and 13 fixed hours give 25 and are refused.
            bool hasMoreThan24Hours = (employeeStatusVM.UpdateEmployeeStatus.UpworkHours ?? 0) + (employeeStatusVM.UpdateEmployeeStatus.FixedHours ?? 0) + (employeeStatusVM.UpdateEmployeeStatus.OfflineHours ?? 0) > 24;
            if (hasMoreThan24Hours)
            {
                ToastService.ShowToast("Total hours must not exceed 24 hours.", ToastType.Warning);
                return;
            }
            if (employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave)
            {
                int mId = 0;
                employeeStatusVM.MultipleEmployeeStatuses.Add(new EmployeeStatusModel
                {
                    Id = mId,
                    ProjectId = 0,
                    ModuleId = "0",
                    ModuleName = "Leave",
                    ProfileName = employeeStatusVM.UpworkProfiles
                        .FirstOrDefault(p => p.Id == employeeStatusVM.UpdateEmployeeStatus.ProfileId)
                        ?.Name ?? "Unknown",
                    ProfileId = employeeStatusVM.UpdateEmployeeStatus.ProfileId,
                    Memo = employeeStatusVM.UpdateEmployeeStatus.Memo,
                    UpworkHours = 0,
                    FixedHours = 0,
                    OfflineHours = 0,
                    Date = currentStatusDate.ToString("yyyy-MM-dd"),
                    UpdatedClient = employeeStatusVM.UpdateEmployeeStatus.UpdatedClient,
                    IsSVNUpdated = employeeStatusVM.UpdateEmployeeStatus.IsSVNUpdated,
                    MarkAsLeave = true
                });
                employeeStatusVM.ShowMultipleStatus.Add(new MyStatusModel
                {
                    Id = mId,
                    ProjectName = "Leave",
                    ModuleId = "0",
                    ModuleName = "Leave",
                    ProfileName = employeeStatusVM.UpworkProfiles
                       .FirstOrDefault(p => p.Id == employeeStatusVM.UpdateEmployeeStatus.ProfileId)
                       ?.Name ?? "Unknown",
                    Memo = employeeStatusVM.UpdateEmployeeStatus.Memo,
                    UpworkHours = 0,
                    FixedHours = 0,
                    OfflineHours =0,
                    Date = currentStatusDate.ToString("yyyy-MM-dd")
                });
                employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
                employeeStatusVM.DisplayHours = new();
                StateHasChanged();
                return;
            }
            // With nullable arithmetic the hour sum equals 0 only when all three hours are set and
            // add up to 0; if any of them is null the sum is null and this part does not refuse
            // the entry.
            if (employeeStatusVM.UpdateEmployeeStatus.ProjectId == 0 ||
            employeeStatusVM.UpdateEmployeeStatus.Memo == null ||
            employeeStatusVM.UpdateEmployeeStatus.ModuleId == "0" ||
            employeeStatusVM.UpdateEmployeeStatus.UpworkHours + employeeStatusVM.UpdateEmployeeStatus.FixedHours + employeeStatusVM.UpdateEmployeeStatus.OfflineHours == 0)
            {
                ToastService.ShowToast("Fill all the required details", ToastType.Warning);
                return;
            }
            var project = employeeStatusVM.Projects.FirstOrDefault(s => s.Id == employeeStatusVM.UpdateEmployeeStatus.ProjectId);
            if (project is null)
            {
                ToastService.ShowToast("Project not available", ToastType.Warning);
                return;
            }
            string projectName = project.Name;
            var profile = employeeStatusVM.UpworkProfiles.FirstOrDefault(s => s.Id == employeeStatusVM.UpdateEmployeeStatus.ProfileId);
            // A missing profile is accepted only when projectBillingStatus is 3; the queued rows
            // then get an empty profile name.
            if (profile is null && projectBillingStatus != 3)
            {
                ToastService.ShowToast("Profile not available", ToastType.Warning);
                return;
            }
            var selectedModule = employeeStatusVM.ProjectModules
            .FirstOrDefault(m => m.Id == employeeStatusVM.UpdateEmployeeStatus.ModuleId);
            // The module name is copied from the loaded module list when found; otherwise the name
            // already on the form entry is kept.
            if (selectedModule is not null)
            {
                employeeStatusVM.UpdateEmployeeStatus.ModuleName = selectedModule.Name;
            }

            if (employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave && employeeStatusVM.UpdateEmployeeStatus.ProjectId == 0)
            {
                return;
            }
            else if (!employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave && employeeStatusVM.UpdateEmployeeStatus.ProjectId == 0 && string.IsNullOrEmpty(employeeStatusVM.UpdateEmployeeStatus.Memo))
            {
                return;
            }
            // A positive id marks an entry that UpdateRecords will send as an update rather than
            // an add; such entries reach the form through GetStatusinAddByIdAsync. The form object
            // itself is requeued, and its display row reuses the hour text already in
            // DisplayHours.
            if (employeeStatusVM.UpdateEmployeeStatus.Id > 0)
            {
                employeeStatusVM.MultipleEmployeeStatuses.Add(employeeStatusVM.UpdateEmployeeStatus);
                employeeStatusVM.ShowMultipleStatus.Add(new MyStatusModel
                {
                    Id = employeeStatusVM.UpdateEmployeeStatus.Id,
                    ApplicationUsersId = employeeStatusVM.UpdateEmployeeStatus.ApplicationUsersId,
                    ProjectName = projectName,
                    ProfileId = employeeStatusVM.UpdateEmployeeStatus.ProfileId,
                    ProjectId = employeeStatusVM.UpdateEmployeeStatus.ProjectId,
                    ModuleId = employeeStatusVM.UpdateEmployeeStatus.ModuleId,
                    ModuleName = employeeStatusVM.UpdateEmployeeStatus.ModuleName,
                    ProfileName = profile is null ? "" : profile.Name,
                    Memo = employeeStatusVM.UpdateEmployeeStatus.Memo,
                    UpworkHours = (double)employeeStatusVM.UpdateEmployeeStatus.UpworkHours,
                    FixedHours = (double)employeeStatusVM.UpdateEmployeeStatus.FixedHours,
                    OfflineHours = (double)employeeStatusVM.UpdateEmployeeStatus.OfflineHours,
                    BillingHours = employeeStatusVM.UpdateEmployeeStatus.BillingHours,
                    Date = employeeStatusVM.UpdateEmployeeStatus.Date,
                    displayFixedHours = employeeStatusVM.DisplayHours.fixedHours,
                    displayOfflineHours = employeeStatusVM.DisplayHours.offlineHours,
                    displayUpworkHours = employeeStatusVM.DisplayHours.upworkHours
                }
                );
                // A fresh form object and hour text let the next entry start empty; the requeued
                // object is no longer reachable from the form.
                employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
                employeeStatusVM.DisplayHours = new();
                showValidationError = false;

                StateHasChanged();
                return;
            }
            else if (!employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave && employeeStatusVM.UpdateEmployeeStatus.ProjectId != 0 && !string.IsNullOrEmpty(employeeStatusVM.UpdateEmployeeStatus.Memo))
            {
                int mId = 0;
                employeeStatusVM.MultipleEmployeeStatuses.Add(new EmployeeStatusModel
                {
                    Id = mId,
                    ApplicationUsersId = employeeStatusVM.UpdateEmployeeStatus.ApplicationUsersId,
                    ProjectId = employeeStatusVM.UpdateEmployeeStatus.ProjectId,
                    ModuleId = employeeStatusVM.UpdateEmployeeStatus.ModuleId,
                    ModuleName = employeeStatusVM.UpdateEmployeeStatus.ModuleName,
                    ProfileName = profile is null ? "" : profile.Name,
                    ProfileId = employeeStatusVM.UpdateEmployeeStatus.ProfileId,
                    Memo = employeeStatusVM.UpdateEmployeeStatus.Memo,
                    UpworkHours = Helpers.ParseTimeString(employeeStatusVM.DisplayHours.upworkHours),
                    FixedHours = Helpers.ParseTimeString(employeeStatusVM.DisplayHours.fixedHours),
                    OfflineHours = Helpers.ParseTimeString(employeeStatusVM.DisplayHours.offlineHours),
                    BillingHours = employeeStatusVM.UpdateEmployeeStatus.BillingHours,
                    Date = employeeStatusVM.UpdateEmployeeStatus.Date,
                    UpdatedClient = employeeStatusVM.UpdateEmployeeStatus.UpdatedClient,
                    IsSVNUpdated = employeeStatusVM.UpdateEmployeeStatus.IsSVNUpdated,
                    MarkAsLeave = employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave,
                });
                employeeStatusVM.ShowMultipleStatus.Add(new MyStatusModel
                {
                    Id = mId,
                    ApplicationUsersId = employeeStatusVM.UpdateEmployeeStatus.ApplicationUsersId,
                    ProjectId = employeeStatusVM.UpdateEmployeeStatus.ProjectId,
                    ProjectName = projectName,
                    ModuleId = employeeStatusVM.UpdateEmployeeStatus.ModuleId,
                    ModuleName = employeeStatusVM.UpdateEmployeeStatus.ModuleName,
                    ProfileName = profile is null ? "" : profile.Name,
                    ProfileId = employeeStatusVM.UpdateEmployeeStatus.ProfileId,
                    Memo = employeeStatusVM.UpdateEmployeeStatus.Memo,
                    UpworkHours = Helpers.ParseTimeString(employeeStatusVM.DisplayHours.upworkHours),
                    FixedHours = Helpers.ParseTimeString(employeeStatusVM.DisplayHours.fixedHours),
                    OfflineHours = Helpers.ParseTimeString(employeeStatusVM.DisplayHours.offlineHours),
                    displayFixedHours = Helpers.FormatTime(employeeStatusVM.UpdateEmployeeStatus.FixedHours ?? 0),
                    displayOfflineHours = Helpers.FormatTime(employeeStatusVM.UpdateEmployeeStatus.OfflineHours ?? 0),
                    displayUpworkHours = Helpers.FormatTime(employeeStatusVM.UpdateEmployeeStatus.UpworkHours ?? 0),
                    BillingHours = employeeStatusVM.UpdateEmployeeStatus.BillingHours,
                    Date = employeeStatusVM.UpdateEmployeeStatus.Date
                }
                );
                employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
                employeeStatusVM.DisplayHours = new();
                showValidationError = false;

                StateHasChanged();
            }
            // Clearing the module list after a new entry is queued leaves the module choice empty
            // until a project is picked again; the positive-id path above returns before reaching
            // this.
            employeeStatusVM.ProjectModules = new();
        }  catch (Exception ex)
        {
            HandleException(ex, "Error in AddMoreStatus");
        }
        // Renders after every path that does not return early, including after an exception has
        // been shown.
        StateHasChanged();
    }
    /// <summary>
    /// Moves a queued entry back into the form for editing. A valid form entry is queued first, so
    /// it goes back into the queue instead of being overwritten; a partly filled form is refused.
    /// Saved entries (statusId not 0) are found by id and removed with StatusToRemove; unsaved ones
    /// are found by Index in ShowMultipleStatus. Finally the entry's module details are fetched so
    /// ShowPendingHours can check its hours.
    /// </summary>
    private async Task GetStatusinAddByIdAsync(int statusId, int Index)
    {
        try
        {
            // Resets the profile exemption; it is set again only when OnProjectChanged runs.
            projectBillingStatus = 0;

            bool hasMoreThan24Hours = (employeeStatusVM.UpdateEmployeeStatus.UpworkHours ?? 0) + (employeeStatusVM.UpdateEmployeeStatus.FixedHours ?? 0) + (employeeStatusVM.UpdateEmployeeStatus.OfflineHours ?? 0) > 24;
            if (hasMoreThan24Hours)
            {
                ToastService.ShowToast("Total hours must not exceed 24 hours.", ToastType.Warning);
                return;
            }

            // Only a partly filled form stops here; an empty form (FormIsHaveNotAnyData) or a
            // fully valid one goes on.
            FormState isformvalid = CheckFormValidation();
            if (isformvalid == FormState.FormHaveAnyData)
            {
                ToastService.ShowToast("Fill all the required details", ToastType.Warning);
                return;
            }
            EditContext updateFormContext = new EditContext(employeeStatusVM.UpdateEmployeeStatus);
            updateFormContext.AddDataAnnotationsValidation();
            updateFormContext.EnableDataAnnotationsValidation();
            updateFormContext.EnableDataAnnotationsValidation();
            bool ifvalid = updateFormContext.Validate();
            if (ifvalid)
            {
                
                // The project must be in Projects, or reading its name throws and the catch shows
                // an error toast.
                var project = employeeStatusVM.Projects.FirstOrDefault(s => s.Id == employeeStatusVM.UpdateEmployeeStatus.ProjectId);
                string projectName = project.Name;
                employeeStatusVM.ShowMultipleStatus.Add(new MyStatusModel
                {
                    Id = employeeStatusVM.UpdateEmployeeStatus.Id,
                    ApplicationUsersId = employeeStatusVM.UpdateEmployeeStatus.ApplicationUsersId,
                    ProjectId = project.Id,
                    ProjectName = projectName,
                    ModuleId = employeeStatusVM.UpdateEmployeeStatus.ModuleId,
                    ModuleName = employeeStatusVM.UpdateEmployeeStatus.ModuleName,
                    ProfileName = employeeStatusVM.UpdateEmployeeStatus.ProfileName,
                    ProfileId = employeeStatusVM.UpdateEmployeeStatus.ProfileId,
                    Memo = employeeStatusVM.UpdateEmployeeStatus.Memo,
                    UpworkHours = employeeStatusVM.UpdateEmployeeStatus.UpworkHours ?? 0,
                    OfflineHours = employeeStatusVM.UpdateEmployeeStatus.OfflineHours ?? 0,
                    FixedHours = employeeStatusVM.UpdateEmployeeStatus.FixedHours ?? 0,
                    BillingHours = employeeStatusVM.UpdateEmployeeStatus.BillingHours,
                    Date = employeeStatusVM.UpdateEmployeeStatus.Date,
                    UpdatedClient = employeeStatusVM.UpdateEmployeeStatus.UpdatedClient,
                    IsSVNUpdated = employeeStatusVM.UpdateEmployeeStatus.IsSVNUpdated,
                    MarkAsLeave = employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave,
                    displayFixedHours = Helpers.FormatTime(employeeStatusVM.UpdateEmployeeStatus.FixedHours ?? 0),
                    displayOfflineHours = Helpers.FormatTime(employeeStatusVM.UpdateEmployeeStatus.OfflineHours ?? 0),
                    displayUpworkHours = Helpers.FormatTime(employeeStatusVM.UpdateEmployeeStatus.UpworkHours ?? 0)
                }
                );
                employeeStatusVM.MultipleEmployeeStatuses.Add(new EmployeeStatusModel
                {
                    Id = employeeStatusVM.UpdateEmployeeStatus.Id,
                    ApplicationUsersId = employeeStatusVM.UpdateEmployeeStatus.ApplicationUsersId,
                    ProjectId = project.Id,
                    ModuleId = employeeStatusVM.UpdateEmployeeStatus.ModuleId,
                    ModuleName = employeeStatusVM.UpdateEmployeeStatus.ModuleName,
                    ProfileName = employeeStatusVM.UpdateEmployeeStatus.ProfileName,
                    ProfileId = employeeStatusVM.UpdateEmployeeStatus.ProfileId,
                    Memo = employeeStatusVM.UpdateEmployeeStatus.Memo,
                    UpworkHours = employeeStatusVM.UpdateEmployeeStatus.UpworkHours ?? 0,
                    OfflineHours = employeeStatusVM.UpdateEmployeeStatus.OfflineHours ?? 0,
                    FixedHours = employeeStatusVM.UpdateEmployeeStatus.FixedHours ?? 0,
                    BillingHours = employeeStatusVM.UpdateEmployeeStatus.BillingHours,
                    Date = employeeStatusVM.UpdateEmployeeStatus.Date,
                    UpdatedClient = employeeStatusVM.UpdateEmployeeStatus.UpdatedClient,
                    IsSVNUpdated = employeeStatusVM.UpdateEmployeeStatus.IsSVNUpdated,
                    MarkAsLeave = employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave
                }
                );
            }
            // Both this branch and the next find the entry by id, point the form at that queued
            // object, load its project's modules and then take it out of the queues. This one,
            // taken when the previous form entry had an id, keeps the current date and refreshes
            // the hours through a FormatTime and ParseTimeString round trip.
            if (statusId != 0 && employeeStatusVM.UpdateEmployeeStatus.Id != 0)
            {
                var data = employeeStatusVM.MultipleEmployeeStatuses.FirstOrDefault(s => s.Id == statusId);
                employeeStatusVM.UpdateEmployeeStatus = data;
                string formattedOfflineHoursFirst = Helpers.FormatTime((double)employeeStatusVM.UpdateEmployeeStatus.OfflineHours);
                double timeDecimalFormattedOfflineHours = Helpers.ParseTimeString(formattedOfflineHoursFirst);
                employeeStatusVM.UpdateEmployeeStatus.OfflineHours = timeDecimalFormattedOfflineHours;
                employeeStatusVM.DisplayHours.offlineHours = formattedOfflineHoursFirst.ToString();


                string formattedUpworkHoursFirst = Helpers.FormatTime((double)employeeStatusVM.UpdateEmployeeStatus.UpworkHours);
                double timeDecimalFormattedUpworkHours = Helpers.ParseTimeString(formattedUpworkHoursFirst);
                employeeStatusVM.UpdateEmployeeStatus.UpworkHours = timeDecimalFormattedUpworkHours;
                employeeStatusVM.DisplayHours.upworkHours = formattedUpworkHoursFirst.ToString();
                employeeStatusVM.UpdateEmployeeStatus.BillingHours = data.BillingHours;
                string formattedFixedHoursFirst = Helpers.FormatTime((double)employeeStatusVM.UpdateEmployeeStatus.FixedHours);
                double timeDecimalFormattedFixedHours = Helpers.ParseTimeString(formattedFixedHoursFirst);
                employeeStatusVM.UpdateEmployeeStatus.FixedHours = timeDecimalFormattedFixedHours;
                employeeStatusVM.DisplayHours.fixedHours = formattedFixedHoursFirst.ToString();


                await GetProjectModuleById((int)data.ProjectId);
                // Removal is by id from both lists; the form still holds the same object, so the
                // entry stays in the form after leaving the queues.
                await StatusToRemove(statusId);

            }
            else if (statusId != 0)
            {
                // Taken when the previous form entry had no id: the date is taken from the entry
                // and the hour text is formatted fresh without changing the stored numbers.
                var data = employeeStatusVM.MultipleEmployeeStatuses.FirstOrDefault(s => s.Id == statusId);

                employeeStatusVM.UpdateEmployeeStatus = data;
                currentStatusDate = DateTime.Parse(data.Date);

                employeeStatusVM.DisplayHours = new DisplayHours();
                employeeStatusVM.DisplayHours.fixedHours = Helpers.FormatTime(data.FixedHours ?? 0);
                employeeStatusVM.DisplayHours.upworkHours = Helpers.FormatTime(data.UpworkHours ?? 0);
                employeeStatusVM.DisplayHours.offlineHours = Helpers.FormatTime(data.OfflineHours ?? 0);
                await GetProjectModuleById((int)data.ProjectId);
                await StatusToRemove(statusId);
            }
            else
            {
                // Unsaved entries all have id 0, so they are picked by position. The display row
                // is removed by Index and the model list is rebuilt from the remaining display
                // rows, keeping both lists in the same order for later index lookups such as the
                // one in YesButtonClick.
                var recordforAdd = employeeStatusVM.ShowMultipleStatus[Index];
                var record = new EmployeeStatusModel
                {
                    Id = recordforAdd.Id,
                    ApplicationUsersId = recordforAdd.ApplicationUsersId,
                    ProjectId = recordforAdd.ProjectId,
                    ModuleId = recordforAdd.ModuleId,
                    ModuleName = recordforAdd.ModuleName,
                    ProfileName = recordforAdd.ProfileName,
                    ProfileId = recordforAdd.ProfileId,
                    Memo = recordforAdd.Memo,
                    UpworkHours = recordforAdd.UpworkHours,
                    FixedHours = recordforAdd.FixedHours,
                    OfflineHours = recordforAdd.OfflineHours,
                    BillingHours = recordforAdd.BillingHours,
                    Date = recordforAdd.Date,
                    UpdatedClient = recordforAdd.UpdatedClient,
                    IsSVNUpdated = recordforAdd.IsSVNUpdated,
                    MarkAsLeave = recordforAdd.MarkAsLeave
                }; employeeStatusVM.MultipleEmployeeStatuses = new List<EmployeeStatusModel>();
                employeeStatusVM.ShowMultipleStatus.RemoveAt(Index);
                employeeStatusVM.ShowMultipleStatus.ForEach(s =>
                {
                    var Record = new EmployeeStatusModel
                    {
                        Id = s.Id,
                        ApplicationUsersId = s.ApplicationUsersId,
                        ProjectId = s.ProjectId,
                        ModuleId = s.ModuleId,
                        ModuleName = s.ModuleName,
                        ProfileName = s.ProfileName,
                        ProfileId = s.ProfileId,
                        Memo = s.Memo,
                        UpworkHours = s.UpworkHours,
                        FixedHours = s.FixedHours,
                        OfflineHours = s.OfflineHours,
                        BillingHours = s.BillingHours,
                        Date = s.Date,
                        UpdatedClient = s.UpdatedClient,
                        IsSVNUpdated = s.IsSVNUpdated,
                        MarkAsLeave = s.MarkAsLeave
                    };
                    employeeStatusVM.MultipleEmployeeStatuses.Add(Record);
                });
                employeeStatusVM.UpdateEmployeeStatus = record;
                // Each hour is normalized the same way as in the first branch; the casts need all
                // three hours to be set.
                string formattedOfflineHoursFirst = Helpers.FormatTime((double)employeeStatusVM.UpdateEmployeeStatus.OfflineHours);
                double timeDecimalFormattedOfflineHours = Helpers.ParseTimeString(formattedOfflineHoursFirst);
                employeeStatusVM.UpdateEmployeeStatus.OfflineHours = timeDecimalFormattedOfflineHours;
                employeeStatusVM.DisplayHours.offlineHours = formattedOfflineHoursFirst.ToString();


                string formattedUpworkHoursFirst = Helpers.FormatTime((double)employeeStatusVM.UpdateEmployeeStatus.UpworkHours);
                double timeDecimalFormattedUpworkHours = Helpers.ParseTimeString(formattedUpworkHoursFirst);
                employeeStatusVM.UpdateEmployeeStatus.UpworkHours = timeDecimalFormattedUpworkHours;
                employeeStatusVM.DisplayHours.upworkHours = formattedUpworkHoursFirst.ToString();

                string formattedFixedHoursFirst = Helpers.FormatTime((double)employeeStatusVM.UpdateEmployeeStatus.FixedHours);
                double timeDecimalFormattedFixedHours = Helpers.ParseTimeString(formattedFixedHoursFirst);
                employeeStatusVM.UpdateEmployeeStatus.FixedHours = timeDecimalFormattedFixedHours;
                employeeStatusVM.DisplayHours.fixedHours = formattedFixedHoursFirst.ToString();


                // The date comes from the entry, so editing an entry from another date moves the
                // form to that date.
                await GetProjectModuleById((int)recordforAdd.ProjectId);
                currentStatusDate = DateTime.Parse(recordforAdd.Date);

                // The hour text is written again from the display row's numbers, replacing the
                // text set from the normalized values above.
                employeeStatusVM.DisplayHours.fixedHours = Helpers.FormatTime((double)recordforAdd.FixedHours);
                employeeStatusVM.DisplayHours.upworkHours = Helpers.FormatTime((double)recordforAdd.UpworkHours);
                employeeStatusVM.DisplayHours.offlineHours = Helpers.FormatTime((double)recordforAdd.OfflineHours);
            }
            // Module details for the entry's module are loaded last so ShowPendingHours checks
            // edited hours against that module; a missing response leaves the empty model in
            // place.
            selectedModuleDetails = new ModuleDetailsModel();
            var response = await employeeStatusService.GetProjectModuleDetails(employeeStatusVM.UpdateEmployeeStatus.ModuleId);
            if (response != null && response.Model != null)
            {
                selectedModuleDetails = response.Model;
            }
            StateHasChanged();

        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in GetStatusinAddByIdAsync");
        }
    }
    #endregion
    #region Upsert StatusRepeat
    /// <summary>
    /// Loads the project's modules into employeeStatusVM.ProjectModules. A null model clears the
    /// list and the form entry's module, marks the field with IsErrorClass, tells the user, and
    /// notifies the form's EditContext that ModuleId changed so its field state updates; editForm
    /// must already be bound for that call.
    /// </summary>
    public async Task GetProjectModuleById(int projectID)
    {
        try
        {
            Console.WriteLine($"{projectID}");
            var response = await employeeStatusService.GetProjectModuleByProject(projectID);
            if (response.Model != null)
            {
                employeeStatusVM.ProjectModules = response.Model;
            }
            else
            {
                employeeStatusVM.ProjectModules = new();
                employeeStatusVM.UpdateEmployeeStatus.ModuleId = null;
                employeeStatusVM.UpdateEmployeeStatus.ModuleName = null;
                IsErrorClass = true;
                ToastService.ShowToast("No project Modules found. Please Ask Your TL to create a module", ToastType.Info);
                editForm.EditContext.NotifyFieldChanged(editForm.EditContext.Field("ModuleId"));
            }
            // Renders through InvokeAsync, which dispatches onto the component's synchronization
            // context after the awaited service call.
            await InvokeAsync(() => StateHasChanged());
        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in GetProjectModuleById");
        }
    }
    /// <summary>
    /// Only the given message reaches the error toast; the exception itself is neither shown nor
    /// logged.
    /// </summary>
    private void HandleException(Exception ex, string errorMessage)
    {
        ToastService.ShowToast(errorMessage, ToastType.Error);
    }
    /// <summary>
    /// Classifies the form entry against its data annotations on a fresh EditContext, so messages
    /// in the page's own form are not touched. For example, with three [Required] properties of
    /// which only one passes, the result is FormHaveAnyData; with none passing it is
    /// FormIsHaveNotAnyData.
    /// </summary>
    private FormState CheckFormValidation()
    {
        EditContext formContext = new EditContext(employeeStatusVM.UpdateEmployeeStatus);
        formContext.AddDataAnnotationsValidation();
        formContext.EnableDataAnnotationsValidation();
        bool isFormValid = formContext.Validate();
        bool hasAnyData = false;
        if (!isFormValid)
        {
            // Iterate over properties to check validation state and data
            var properties = formContext.Model.GetType().GetProperties();

            foreach (var prop in properties)
            {
                // Get the RequiredAttribute if it exists
                var requiredAttribute = prop.GetCustomAttributes(typeof(RequiredAttribute), false).FirstOrDefault();
                if (requiredAttribute != null)
                {
                    // Check if the property has any data
                    FieldIdentifier fieldIdentifier = new FieldIdentifier(formContext.Model, prop.Name);
                    // A required property counts as filled when this context holds no message for
                    // it after Validate.
                    bool isPropertyValid = formContext.IsValid(fieldIdentifier);
                    if (isPropertyValid)
                    {
                        hasAnyData = true;
                    }
                }
            }
            return !hasAnyData ? FormState.FormIsHaveNotAnyData : FormState.FormHaveAnyData;
        }
        return FormState.FormIsValid;
    }
    /// <summary>
    /// Removes a saved entry from both queued lists by id. The display row is removed only when the
    /// model is found. Ids of 0 or below only raise an error toast, so unsaved entries need the
    /// index-based removal used elsewhere.
    /// </summary>
    private async Task StatusToRemove(int statusId)
    {
        try
        {
            if (statusId > 0)
            {
                var itemToRemove = employeeStatusVM.MultipleEmployeeStatuses.FirstOrDefault(es => es.Id == statusId);
                var statusToRemove = employeeStatusVM.ShowMultipleStatus.FirstOrDefault(es => es.Id == statusId);
                if (itemToRemove != null)
                {
                    employeeStatusVM.MultipleEmployeeStatuses.Remove(itemToRemove);
                    employeeStatusVM.ShowMultipleStatus.Remove(statusToRemove);
                }
            }
            else
            {
                ToastService.ShowToast($"Error in Delete From AddStatus {statusId}.", ToastType.Error);
            }
        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in DeleteFromAddStatus");
        }
    }
    #endregion
    #region LifeCycle
    /// <summary>
    /// On the first render it loads profiles and projects, reads the user id and sets the form
    /// date, then renders again. After every render it creates a new JSInterop and a fresh
    /// DotNetObjectReference, hands that reference to the script functions loadTriggers and
    /// loadTriggersAlignRight for MyStatusUpSertModal, and sets the custom field CSS provider on
    /// the form's EditContext.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        try
        {
            if (firstRender)
            {
                await LoadData();
                UserId = await Helper.GetUserIdAsync(authenticationStateProvider);
                await SetDate();
                StateHasChanged();
            }
            jsInterop = new JSInterop(JSRuntime);
            // This reference is how script can reach OnTimeChangeUpdate, the [JSInvokable] method
            // below.
            var dotNetReference = DotNetObjectReference.Create(this);
            await JSRuntime.InvokeVoidAsync("loadTriggers", "MyStatusUpSertModal", dotNetReference);
            await JSRuntime.InvokeVoidAsync("loadTriggersAlignRight", "MyStatusUpSertModal", dotNetReference);
            editForm.EditContext?.SetFieldCssClassProvider(new StatusCustomFieldCSSProvider());
        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in OnAfterRenderAsync");
        }
    }
    /// <summary>
    /// Profiles load before projects; each loader catches its own errors, so a failure in one does
    /// not stop the other.
    /// </summary>
    public async Task LoadData()
    {
        try
        {
            await GetUpworkProfilesAsync();
            await GetProjectsList();
        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in LoadData");
        }
    }

    #endregion
    #region GetLists
    public async Task GetProjectsList()
    {
        try
        {
            // Projects are cached in the shared view model and fetched only while the list is
            // empty.
            if (employeeStatusVM.Projects.Count == 0)
            {
                var response = await employeeStatusService.GetProjectList();
                if (response.Model != null)
                {
                    employeeStatusVM.Projects = response.Model;
                }
                else
                {
                    ToastService.ShowToast("Error in project list", ToastType.Error);
                }
            }

        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in GetProjectsList");
        }
    }
    public async Task GetUpworkProfilesAsync()
    {
        try
        {
            // Unlike projects, profiles are fetched on every call; any non-null response replaces
            // the list with its model.
            var response = await employeeStatusService.GetUpworkProfileList();
            if (response is not null)
            {
                employeeStatusVM.UpworkProfiles = response.Model;
            }
            else
            {
                ToastService.ShowToast("Upwork Profiles are not loaded", ToastType.Error);
            }
        }
        catch (Exception ex)
        {
            IsLoading = false;
            HandleException(ex, "Error in LoadUpworkProfilesAsync");

        }
    }
    #endregion
    #region SetDate
    /// <summary>
    /// Sets currentStatusDate from the form entry's stored date: today when there is none,
    /// DateTime.MinValue when it cannot be parsed. A parsed date also replays the project choice
    /// through OnProjectChanged to load its modules, which clears the form entry except its project
    /// and memo.
    /// </summary>
    private async Task SetDate()
    {
        if (employeeStatusVM.UpdateEmployeeStatus.Date != null)
        {
            var dateString = employeeStatusVM.UpdateEmployeeStatus.Date;
            DateTime parsedDate;
            if (DateTime.TryParse(dateString, out parsedDate))
            {
                currentStatusDate = parsedDate;
                await OnProjectChanged(new() { Value = employeeStatusVM.UpdateEmployeeStatus.ProjectId });
            }
            else
            {
                currentStatusDate = DateTime.MinValue;
            }
        }
        else
        {
            currentStatusDate = DateTime.Today;
        }
    }

    /// <summary>
    /// Toggles the form between a leave entry and an empty entry. If a leave entry for the current
    /// date is already queued, the form is cleared and a warning shown instead. The leave entry
    /// uses 0 for profile, project and all hours, "0" for the module and the text "null" as memo,
    /// not a null reference.
    /// </summary>
    public async Task MarkAsLeave()
    {
        try
        {
            var StatusForToday = employeeStatusVM.MultipleEmployeeStatuses.Where(status => status.Date == currentStatusDate.ToString("yyyy-MM-dd")).ToList();
            bool hasLeaveStatusForToday = StatusForToday.Any(status => status.MarkAsLeave);
            if (hasLeaveStatusForToday)
            {
                employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
                ToastService.ShowToast("A leave status for today has already been added", ToastType.Warning);
                return;
            }
            
            // Flipped on every call that gets past the duplicate check, whichever way the form
            // goes.
            onLeave = !onLeave;
            if (employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave)
            {
                employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
            }
            else
            {
                employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel()
                {
                    ApplicationUsersId = UserId,
                    Date = currentStatusDate.ToString("yyyy-MM-dd"),
                    MarkAsLeave = true,
                    ProfileId = 0,
                    ProjectId = 0,
                    ModuleId = "0",
                    UpworkHours = 0,
                    FixedHours = 0,
                    OfflineHours = 0,
                    Memo = "null"
                };
                showValidationError = false;
            }
            StateHasChanged();
        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in MarkAsLeave");
        }
    }
    #endregion
    #region Update Status
    bool onLeave = false;
    /// <summary>
    /// Shows the hours message only when all three hour texts are empty, and clears isSubmitting so
    /// the component leaves the submitting state.
    /// </summary>
    private void HandleInvalidSubmit()
    {
        if (string.IsNullOrEmpty(employeeStatusVM.DisplayHours.upworkHours) && string.IsNullOrEmpty(employeeStatusVM.DisplayHours.fixedHours) && string.IsNullOrEmpty(employeeStatusVM.DisplayHours.offlineHours))
        {
            showValidationError = true;
        }
        isSubmitting = false;
        StateHasChanged();
    }

    /// <summary>
    /// True while a save runs; UpdateRecords, ProcessMultipleStatusesAsync, HandleInvalidSubmit and
    /// the error paths clear it again.
    /// </summary>
    bool isSubmitting = false;
    /// <summary>
    /// Renders once with isSubmitting set before the save starts, then runs the same save as the
    /// direct path in OnSaveButtonClick.
    /// </summary>
    private async Task HandleUpdateSubmit()
    {
        isSubmitting = true;
        StateHasChanged();
        await UpdateRecords();
    }

    /// <summary>
    /// Field-by-field copy from a display row to a model; a null IsDeleted becomes false, and
    /// BillingHours is not carried over.
    /// </summary>
    public EmployeeStatusModel ConvertToEmployeeStatusModel(MyStatusModel status)
    {
        return new EmployeeStatusModel
        {
            Id = status.Id,
            ApplicationUsersId = status.ApplicationUsersId,
            attendanceStatus = status.attendanceStatus,
            ProjectId = status.ProjectId,
            ProfileId = status.ProfileId,
            Date = status.Date,
            ModuleId = status.ModuleId,
            ModuleName = status.ModuleName,
            ProfileName = status.ProfileName,
            Memo = status.Memo,
            UpworkHours = status.UpworkHours,
            FixedHours = status.FixedHours,
            OfflineHours = status.OfflineHours,
            IsSVNUpdated = status.IsSVNUpdated,
            UpdatedClient = status.UpdatedClient,
            MarkAsLeave = status.MarkAsLeave,
            IsDelete = status.IsDeleted ?? false
        };
    }
    /// <summary>
    /// Saves a leave entry on its own. MarkAsLeave runs first and replaces the form entry, but
    /// singleStatus still refers to the original object, so that is what the service receives. A
    /// Model of 0 in the response is shown as a warning, anything else as success; either way the
    /// form is cleared, OnStatusUpdated is raised and the modal hidden.
    /// </summary>
    private async Task HandleMarkAsLeave(EmployeeStatusModel singleStatus)
    {
        await MarkAsLeave();
        var response = await employeeStatusService.UpdateEmployeeStatus(singleStatus);
        if (response.Model == 0)
        {
            ToastService.ShowToast(response.Message, ToastType.Warning);
        }
        else {
            ToastService.ShowToast(response.Message, ToastType.Success);
        }

        employeeStatusVM.UpdateEmployeeStatus = new EmployeeStatusModel();
        await OnStatusUpdated.InvokeAsync();
        await jsInterop.HideUpsertStatusModal(ModalId);
        StateHasChanged();
    }
    /// <summary>
    /// Saves the batch: updateRecords (entries with ids) one by one through UpdateEmployeeStatus,
    /// then multipleStatus (new entries) in one AddMultipleEmployeeStatusAsync call. Entries whose
    /// update or add returned, saved or failed, go into records, and both queued lists are rebuilt
    /// from them, so failures stay queued in the modal. The modal closes only when no update and no
    /// add reported an error.
    /// </summary>
    private async Task ProcessMultipleStatusesAsync(List<EmployeeStatusModel> multipleStatus, List<EmployeeStatusModel>? updateRecords)
    {
        try
        {
            List<CRUDState> cRUDStates = new List<CRUDState>();
            List<MyStatusModel> records = new List<MyStatusModel>();
            foreach (var item in updateRecords)
            {
                try
                {
                    var updatedResponse = await UpdateEmployeeStatus(item);

                    // A Model of 0 marks a failed update: the entry is kept in StatusNotUpdated
                    // and records, a warning names its project and date, and IsErrorOnUpdateStatus
                    // later keeps the modal open.
                    if (updatedResponse.Model == 0)
                    {
                        var showStatus = MapToMyStatusModel(item);
                        employeeStatusVM.StatusNotUpdated.Add(showStatus);
                        records.Add(showStatus);
                        ToastService.ShowToast(updatedResponse.Message.First() + " For Project " + showStatus.ProjectName + " And Date " + showStatus.Date, ToastType.Warning);
                        cRUDStates.Add(CRUDState.IsErrorOnUpdateStatus);
                    }
                    else
                    {
                        var showStatus = MapToMyStatusModel(item);
                        records.Add(showStatus);
                    }


                }
                catch (Exception ex)
                {

                    // An exception ends only this entry's update; the entry is not added to
                    // records, so it is not requeued below.
                    ToastService.ShowToast($"Error updating status for {item.Memo}: {ex.Message}", ToastType.Error);
                }
            }
            if (multipleStatus.Any())
            {
                // Process adding multiple statuses

                var response = await employeeStatusService.AddMultipleEmployeeStatusAsync(multipleStatus);
                if (response.SuccessStatuses.Any())
                {
                    foreach (var item in response.SuccessStatuses)
                    {
                        // Billing hours of added entries are set to Upwork plus fixed hours; both
                        // must have values or .Value throws into the outer catch.
                        item.BillingHours = item.UpworkHours.Value + item.FixedHours.Value;
                        var showStatus = MapToMyStatusModel(item);
                        records.Add(showStatus);
                    }
                }
                if (response.FailureStatuses.Any())
                {
                    foreach (var item in response.FailureStatuses)
                    {
                        var showStatus = MapToMyStatusModel(item);
                        records.Add(showStatus);
                    }
                    cRUDStates.Add(CRUDState.IsErrorOnAddStatus);
                }
                // The success toast shows only when no add failed and lists the distinct dates of
                // added entries as yyyy-MM-dd. The modal is closed here only if no update failed
                // either.
                if (response.SuccessMessages.Any() && response.FailureMessages.Count == 0)
                {
                    var successDates = response.SuccessStatuses.Select(status => DateTime.Parse(status.Date).ToString("yyyy-MM-dd")).Distinct();
                    string successDatesString = string.Join(", ", successDates);
                    string? successMessage = response.SuccessMessages.FirstOrDefault() ?? "Added";
                    ToastService.ShowToast( $"{successMessage} For {successDatesString} date(s).", ToastType.Success);
                    if (!cRUDStates.Contains(CRUDState.IsErrorOnUpdateStatus))
                    {
                        await jsInterop.HideUpsertStatusModal(ModalId);
                        await OnStatusUpdated.InvokeAsync();
                    }
                    StateHasChanged();
                }
                else
                {
                    // Failed adds are also stored in employeeStatusVM.FailureStatuses, and the
                    // first failure message, or "Unknown error", is shown with their dates.
                    if (response.FailureStatuses.Any())
                    {
                        employeeStatusVM.FailureStatuses = response.FailureStatuses;
                        var failureDates = response.FailureStatuses.Select(status => DateTime.Parse(status.Date).ToString("yyyy-MM-dd")).Distinct();
                        string failureDatesString = string.Join(", ", failureDates);
                        string? failureMessage = response.FailureMessages.FirstOrDefault() ?? "Unknown error";
                        ToastService.ShowToast($"{failureMessage} For {failureDatesString} date(s).", ToastType.Error);
                    }
                }
            }
            // The queue, the form and the hour text are all reset before the lists are rebuilt
            // from records.
            employeeStatusVM.ShowMultipleStatus = new List<MyStatusModel>();
            employeeStatusVM.MultipleEmployeeStatuses = new List<EmployeeStatusModel>();
            employeeStatusVM.UpdateEmployeeStatus = new();
            employeeStatusVM.DisplayHours.upworkHours = null;
            employeeStatusVM.DisplayHours.offlineHours = null;
            employeeStatusVM.DisplayHours.fixedHours = null;
            isShowValidation = true;
            // The entries returned by the backend are rebuilt into both queued lists. Their hours
            // are already h.mm numbers, so Helpers.FormatTime shows 1.30 as "01:30" and
            // Helpers.ParseTimeString keeps it 1.30.
            foreach (var status in records)
            {
                string formattedOfflineHours = Helpers.FormatTime(status.OfflineHours);
                double timeFormattedOfflineHours = Helpers.ParseTimeString(formattedOfflineHours);
                string formattedUpworkHours = Helpers.FormatTime(status.UpworkHours);
                double timeFormattedUpworkHours = Helpers.ParseTimeString(formattedUpworkHours);
                string formattedFixedHours = Helpers.FormatTime(status.FixedHours);
                double timeFormattedFixedHours = Helpers.ParseTimeString(formattedFixedHours);
                // Profile and module names are refreshed from the loaded lists when found;
                // otherwise the names returned with the entry are kept. A project missing from
                // Projects is shown as "Not Selected".
                var profile = employeeStatusVM.UpworkProfiles.FirstOrDefault(p => p.Id == status.ProfileId);
                var module = employeeStatusVM.ProjectModules.FirstOrDefault(p => p.Id == status.ModuleId);
                if (profile is not null)
                {
                    status.ProfileName = profile.Name;
                }
                if (module is not null)
                {
                    status.ModuleName = module.Name;
                }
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
                    Date = status.Date,
                    OfflineHours = timeFormattedOfflineHours,
                    UpdatedClient = status.UpdatedClient,
                    IsSVNUpdated = status.IsSVNUpdated,
                    MarkAsLeave = status.MarkAsLeave
                });
                var project = employeeStatusVM.Projects.FirstOrDefault(s => s.Id == status.ProjectId);
                string projectName = "Not Selected";
                if (project is not null)
                {
                    projectName = project.Name;
                }
                employeeStatusVM.ShowMultipleStatus.Add(new MyStatusModel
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
                    OfflineHours = timeFormattedOfflineHours,
                    Date = status.Date,
                    displayFixedHours = formattedFixedHours.ToString(),
                    displayOfflineHours = formattedOfflineHours.ToString(),
                    displayUpworkHours = formattedUpworkHours.ToString()
                });
            }

            // Any error keeps the modal open with the rebuilt queue; otherwise OnStatusUpdated is
            // raised and the modal hidden. The finally block renders and clears isSubmitting on
            // every path, including an exception.
            if (cRUDStates.Any(s => s == CRUDState.IsErrorOnAddStatus || s == CRUDState.IsErrorOnUpdateStatus))
            {
                StateHasChanged();
                isSubmitting = false;
            }
            else
            {
                await OnStatusUpdated.InvokeAsync();
                await jsInterop.HideUpsertStatusModal(ModalId);
                StateHasChanged();
                isSubmitting = false;
            }

        }
        catch (Exception ex)
        {
            ToastService.ShowToast("An error occurred: " + ex.Message, ToastType.Error);
        }
        finally
        {
            StateHasChanged();
            isSubmitting = false;
        }


    }


    /// <summary>
    /// Sends one entry to employeeStatusService.UpdateEmployeeStatus. An entry with no user id or
    /// with id 0 has its id forced to 0 first, and module and profile names are looked up from the
    /// loaded lists; those names are written to employeeStatusVM.UpdateEmployeeStatus, not to the
    /// entry being sent. On an exception an error toast is shown and a new ResponseModel is
    /// returned.
    /// </summary>
    private async Task<ResponseModel<int?>> UpdateEmployeeStatus(EmployeeStatusModel employeeStatusModel)
    {
        try
        {
            if (employeeStatusModel.ApplicationUsersId == null || employeeStatusModel.Id == 0)
            {
                //Get the module by ID and set the module name
                employeeStatusModel.Id = 0;
                var selectedModule = employeeStatusVM.ProjectModules.FirstOrDefault(m => m.Id == employeeStatusModel.ModuleId);
                employeeStatusVM.UpdateEmployeeStatus.ModuleName = selectedModule?.Name ?? string.Empty;
                var profile = employeeStatusVM.UpworkProfiles.FirstOrDefault(s => s.Id == employeeStatusModel.ProfileId);
                employeeStatusVM.UpdateEmployeeStatus.ProfileName = profile?.Name ?? string.Empty;
                return await employeeStatusService.UpdateEmployeeStatus(employeeStatusModel);

            }
            else
            {

                var showStatus = MapToMyStatusModel(employeeStatusModel);
                return await employeeStatusService.UpdateEmployeeStatus(employeeStatusModel);

            }
        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in UpdateEmployeeStatus");
            return new ResponseModel<int?>();
        }
    }
    /// <summary>
    /// Builds a display row from a model, adding the project name. The project must be in Projects,
    /// and the casts need ProjectId, ProfileId and all three hours to be present; otherwise it
    /// throws into the caller's catch.
    /// </summary>
    private MyStatusModel MapToMyStatusModel(EmployeeStatusModel status)
    {
        var project = employeeStatusVM.Projects.FirstOrDefault(s => s.Id == status.ProjectId);
        string projectName = project.Name;
        return new MyStatusModel
        {
            Id = status.Id,
            ApplicationUsersId = status.ApplicationUsersId,
            attendanceStatus = status.attendanceStatus,
            ProjectId = (int)status.ProjectId,
            ProfileId = (int)status.ProfileId,
            Date = status.Date,
            ModuleId = status.ModuleId,
            ModuleName = status.ModuleName,
            ProfileName = status.ProfileName,
            Memo = status.Memo,
            UpworkHours = (double)status.UpworkHours,
            FixedHours = (double)status.FixedHours,
            BillingHours = status.BillingHours,
            OfflineHours = (double)status.OfflineHours,
            IsSVNUpdated = status.IsSVNUpdated,
            UpdatedClient = status.UpdatedClient,
            MarkAsLeave = status.MarkAsLeave,
            ProjectName = projectName
        };
    }
    /// <summary>
    /// Collects what to save: the form entry if it passes its data annotations, plus every queued
    /// entry. Entries with id 0 are added and entries with a positive id are updated. A leave form
    /// goes to HandleMarkAsLeave instead, which saves only that entry and leaves the queued ones
    /// unsent.
    /// </summary>
    private async Task UpdateRecords()
    {
        isSubmitting = true;
        if (showFixedHoursError || showUpWorkHoursError)
        {
            isSubmitting = false;
            return;
        }
        StateHasChanged();
        // Emptied at the start of each save and refilled only with entries whose update returned a
        // Model of 0.
        employeeStatusVM.StatusNotUpdated = new List<MyStatusModel>();
        List<EmployeeStatusModel> employeeStatus = new List<EmployeeStatusModel>();

        EditContext updateFormContext = new EditContext(employeeStatusVM.UpdateEmployeeStatus);
        updateFormContext.AddDataAnnotationsValidation();
        updateFormContext.EnableDataAnnotationsValidation();
        updateFormContext.EnableDataAnnotationsValidation();
        bool ifvalid = updateFormContext.Validate();
        if (ifvalid)
        {
            employeeStatus.Add(employeeStatusVM.UpdateEmployeeStatus);
        }

        employeeStatus.AddRange(employeeStatusVM.MultipleEmployeeStatuses);

        // The form entry was added by reference, so stamping its date here still reaches the entry
        // being saved; the validation above ran before this.
        employeeStatusVM.UpdateEmployeeStatus.Date = currentStatusDate.ToString("yyyy-MM-dd");

        // Negative ids fall into neither list and are not sent.
        var newRecords = employeeStatus.Where(s => s.Id == 0).ToList();
        var recordsForUpdate = employeeStatus.Where(s => s.Id > 0).ToList();
        if (employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave)
        {
            await HandleMarkAsLeave(employeeStatusVM.UpdateEmployeeStatus);
        }
        else
        {
            await ProcessMultipleStatusesAsync(newRecords, recordsForUpdate);
        }
        isSubmitting = false;
    }
    /// <summary>
    /// With a queue, saves directly only when no [Required] property of the form passes; a partly
    /// filled or fully valid form instead shows validation and calls the script function
    /// triggerClick. With an empty queue it always takes the triggerClick way. Each call subscribes
    /// EditContext_OnFieldChanged to the form's EditContext, which re-renders on every field
    /// change.
    /// </summary>
    private async Task OnSaveButtonClick()
    {
        try
        {
            isSubmitting = true;
            editForm.EditContext.OnFieldChanged += EditContext_OnFieldChanged;
            
            if (employeeStatusVM.MultipleEmployeeStatuses.Any())
            {
                FormState isformValid = CheckFormValidation();
                if (FormState.FormIsHaveNotAnyData == isformValid)
                {
                    // Replaces AddeditContext with a context over a new blank object and hides
                    // validation before the save.
                    AddeditContext = new EditContext(new());
                    isShowValidation = false;
                    showValidationError = false;
                    StateHasChanged();
                    await UpdateRecords();
                }
                else
                {
                    isShowValidation = true;
                    StateHasChanged();
                    await JSRuntime.InvokeVoidAsync("triggerClick");
                }
            }
            else
            {
                isShowValidation = true;
                StateHasChanged();
                await JSRuntime.InvokeVoidAsync("triggerClick");
            }

        }
        catch (Exception ex)
        {
            isSubmitting = false;
            HandleException(ex, "Error in HandleUpdateSubmit");
        }
    }
    #region OnFieldChanged
    private void EditContext_OnFieldChanged(object sender, FieldChangedEventArgs e)
    {
        StateHasChanged();
    }
    #endregion
    #endregion
    #region Input Changes
    /// <summary>
    /// The hour inputs delegate formatting to the script functions formatTimeOnInput,
    /// formatTimeOnBlur and handleBackspace, each given the input id.
    /// </summary>
    private async Task FormatTimeOnInput(string inputId)
    {
        await JSRuntime.InvokeVoidAsync("formatTimeOnInput", inputId);
    }
    private async Task FormatTimeOnBlur(string inputId)
    {
        await JSRuntime.InvokeVoidAsync("formatTimeOnBlur", inputId);
    }
    private async Task HandleKeyDown(KeyboardEventArgs e, string inputId)
    {
        await JSRuntime.InvokeVoidAsync("handleBackspace", e, inputId);
    }
    #endregion
    #region Dropdown For Project
    /// <summary>
    /// Starts a new entry for the chosen project: module details, module list, form entry, hour
    /// text and hour errors are reset, keeping only the memo. A null value returns before the memo
    /// is put back, leaving the form blank. An id that parses and matches a project sets the
    /// entry's project, stores its Isbilling in projectBillingStatus and loads its modules;
    /// otherwise the project stays unset.
    /// </summary>
    private async Task OnProjectChanged(ChangeEventArgs e)
    {
        try
        {

            selectedModuleDetails = new ModuleDetailsModel();
            IsErrorClass = false;
            employeeStatusVM.ProjectModules = new();
            var memo = employeeStatusVM.UpdateEmployeeStatus.Memo;
            employeeStatusVM.UpdateEmployeeStatus = new();
            employeeStatusVM.DisplayHours = new();
            showFixedHoursError = false;
            showUpWorkHoursError = false;
            if (e?.Value == null)
            {
                return;
            }
            if (int.TryParse(e.Value.ToString(), out int projectId))
            {

                var selectedProject = employeeStatusVM.Projects.Find(p => p.Id == projectId);
                if (selectedProject != null)
                {
                    projectBillingStatus = (int)selectedProject.Isbilling;
                    employeeStatusVM.UpdateEmployeeStatus.ProjectId = selectedProject.Id;

                    await GetProjectModuleById(projectId);
                }
            }
            employeeStatusVM.UpdateEmployeeStatus.Memo = memo;
            StateHasChanged();

        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in OnProjectChanged");
        }
    }
    /// <summary>
    /// Loads budget details for the chosen module for ShowPendingHours. When details are found,
    /// Upwork and fixed hours and their text are cleared so they are checked again against the new
    /// module; offline hours are kept. Without details, selectedModuleDetails stays an empty model.
    /// </summary>
    private async Task OnModuleChanged(ChangeEventArgs e)
    {
        try
        {
            selectedModuleDetails = new ModuleDetailsModel();
            var response = await employeeStatusService.GetProjectModuleDetails(e.Value.ToString());
            if (response != null && response.Model != null)
            {
                selectedModuleDetails = response.Model;
                employeeStatusVM.UpdateEmployeeStatus.UpworkHours = 0;
                employeeStatusVM.UpdateEmployeeStatus.FixedHours = 0;
                employeeStatusVM.DisplayHours.upworkHours = null;
                employeeStatusVM.DisplayHours.fixedHours = null;
            }
            StateHasChanged();

        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in OnProjectChanged");
        }
    }
    #endregion
    /// <summary>
    /// Budget of the module in the form, read by ShowPendingHours, which treats a null object or a
    /// null id as no module selected.
    /// </summary>
    public ModuleDetailsModel? selectedModuleDetails { get; set; }
    /// <summary>
    /// Keeps IsDatePickerVisible in step with the script functions showDatePicker and
    /// hideDatePicker.
    /// </summary>
    private async Task ToggleDatePicker()
    {
        IsDatePickerVisible = !IsDatePickerVisible;
        if (IsDatePickerVisible)
        {
            await JSRuntime.InvokeVoidAsync("showDatePicker");
        }
        else
        {
            await JSRuntime.InvokeVoidAsync("hideDatePicker");
        }
    }
    private async Task HideDatePicker(FocusEventArgs e)
    {
        IsDatePickerVisible = false;
        await JSRuntime.InvokeVoidAsync("hideDatePicker");
    }
    /// <summary>
    /// Applies a picked date: one outside IsDateValid's range falls back to today, and an
    /// unparsable value leaves the date as it was. IsFormDateValid then runs in every case and,
    /// with entries queued, replaces the date with the first queued entry's date. For example, with
    /// entries queued on one day, picking another day leaves the form on the queued day.
    /// </summary>
    private async void OnDateChanged(ChangeEventArgs changeEventArgs)
    {
        if (DateTime.TryParse(changeEventArgs.Value?.ToString(), out var newDate))
        {
            if (!IsDateValid(newDate))
            {
                currentStatusDate = DateTime.Today;

                employeeStatusVM.UpdateEmployeeStatus.Date = currentStatusDate.ToString("yyyy-MM-dd");
            }
            else
            {

                currentStatusDate = newDate;
                employeeStatusVM.UpdateEmployeeStatus.Date = currentStatusDate.ToString("yyyy-MM-dd");
            }
        }
        IsFormDateValid();

        // Explicitly call StateHasChanged on the main component
        await InvokeAsync(() => StateHasChanged());
    }

    /// <summary>
    /// Any date passes when Helper.canEditStatus is true; otherwise the range is the last seven
    /// days up to today, inclusive. With today at midnight as D, D-7 and D pass while D-8 and D+1
    /// fail; a time later than midnight on D also fails.
    /// </summary>
    private bool IsDateValid(DateTime selectedDate)
    {
        if (Helper.canEditStatus)
        {
            return true;
        }
        DateTime minDate = DateTime.Today.AddDays(-7);
        DateTime maxDate = DateTime.Today;
        return selectedDate >= minDate && selectedDate <= maxDate;
    }
    /// <summary>
    /// Ties the form date to the first queued entry's date; nothing changes when the queue is empty
    /// or that date does not parse.
    /// </summary>
    private void IsFormDateValid()
    {
        if (employeeStatusVM.MultipleEmployeeStatuses != null && employeeStatusVM.MultipleEmployeeStatuses.Any())
        {
            var firstStatus = employeeStatusVM.MultipleEmployeeStatuses.FirstOrDefault();
            if (DateTime.TryParse(firstStatus.Date, out var date))
            {
                if (currentStatusDate != date)
                {
                    currentStatusDate = date;
                    employeeStatusVM.UpdateEmployeeStatus.Date = currentStatusDate.ToString("yyyy-MM-dd");
                }

            }
        }
    }
    /// <summary>
    /// Re-applies the date rules to currentStatusDate and stamps the form entry, then reports
    /// whether any display rows are queued.
    /// </summary>
    private bool ShowDateChange()
    {
        if (!IsDateValid(currentStatusDate))
        {
            currentStatusDate = DateTime.Today;
            employeeStatusVM.UpdateEmployeeStatus.Date = currentStatusDate.ToString("yyyy-MM-dd");
        }
        else
        {
            currentStatusDate = currentStatusDate;
            employeeStatusVM.UpdateEmployeeStatus.Date = currentStatusDate.ToString("yyyy-MM-dd");
        }
        IsFormDateValid();
        return employeeStatusVM.ShowMultipleStatus.Count > 0;
    }
    #region Delete In StatusCRUD
    /// <summary>
    /// Nothing is removed until YesButtonClick; the index must still match the row's position in
    /// ShowMultipleStatus at that time.
    /// </summary>
    private async Task DeleteFromAddStatus(int statusid, int statusIndex)
    {
        try
        {
            // Store the ID of the status to delete and show the confirmation dialog
            deletedStatusId = statusid;
            deletedstatusIndex = statusIndex;
            ShowDeleteConfirmationModal = true;
        }
        catch (Exception ex)
        {
            HandleException(ex, "Error in DeleteFromAddStatus");
        }
    }

    /// <summary>
    /// Removes the confirmed row from the display list by index, then finds its model by position
    /// for id 0 or by id otherwise, flags it IsDelete and removes it from the model list. The
    /// service delete is then called with the stored id, and on success StatusToRemove runs for
    /// that id. OnStatusUpdated is raised and the dialog closed either way.
    /// </summary>
    private async void YesButtonClick()
    {
        try
        {
            IsDeleteLoading = true;
            employeeStatusVM.ShowMultipleStatus.RemoveAt(deletedstatusIndex);

            // The position lookup relies on ShowMultipleStatus and MultipleEmployeeStatuses having
            // been in the same order; only the display row is gone yet, so the index still points
            // into the full model list.
            var status = deletedStatusId == 0
                ? employeeStatusVM.MultipleEmployeeStatuses.ElementAtOrDefault(deletedstatusIndex)
                : employeeStatusVM.MultipleEmployeeStatuses.Where(s => s.Id == deletedStatusId).FirstOrDefault();

            if (status != null)
            {
                status.IsDelete = true;
                int indexToUpdate = employeeStatusVM.MultipleEmployeeStatuses.IndexOf(status);
                if (indexToUpdate != -1)
                {
                    employeeStatusVM.MultipleEmployeeStatuses.RemoveAt(indexToUpdate);
                }
            }

            var response = await employeeStatusService.DeleteEmployeeStatusById(deletedStatusId);
            if (response.Model)
            {
                await StatusToRemove(deletedStatusId);
            }
            else
            {
                ShowDeleteConfirmationModal = false;
            }

            // Call OnStatusUpdated to refresh the status list on the main page
            await OnStatusUpdated.InvokeAsync();
            IsDeleteLoading = false;
            ShowDeleteConfirmationModal = false;
            StateHasChanged();
        }
        catch (Exception ex)
        {
            StateHasChanged();
            HandleException(ex, "Error in YesButtonClick");
        }
    }

    /// <summary>
    /// Toggles the dialog flag; from the open dialog this closes it.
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
            HandleException(ex, "Error in OnCloseClick");
        }
    }
    #endregion
    #region JsInterop
    /// <summary>
    /// Receives hour text from script for one of three inputs named by fieldName. The colon becomes
    /// a dot and the text is parsed as a number, so "02:45" is stored as 2.45 and its text comes
    /// from Helpers.FormatTime. Unparsable text clears that field and its error flag; an unknown
    /// field name shows an error toast.
    /// </summary>
    [JSInvokable]
    public void OnTimeChangeUpdate(string fieldName, string newValue)
    {
        if (!double.TryParse(newValue.Replace(':', '.'), out double timeDecimal))
        {
            Console.WriteLine("Failed to parse time. New Value: " + newValue);
            switch (fieldName)
            {
                case "upworkHoursupdate":
                    employeeStatusVM.DisplayHours.upworkHours = string.Empty;
                    employeeStatusVM.UpdateEmployeeStatus.UpworkHours = null;
                    showUpWorkHoursError = false;
                    break;
                case "fixedHoursupdate":
                    employeeStatusVM.DisplayHours.fixedHours = string.Empty;
                    employeeStatusVM.UpdateEmployeeStatus.FixedHours = null;
                    showFixedHoursError = false;
                    break;
                case "offlineHoursupdate":
                    employeeStatusVM.DisplayHours.offlineHours = string.Empty;
                    employeeStatusVM.UpdateEmployeeStatus.OfflineHours = null;
                    break;
                default:
                    ToastService.ShowToast("Unknown field: " + fieldName, ToastType.Error);
                    break;
            }
            return;
        }
        double? parsedTime = timeDecimal;
        string formattedTime = Helpers.FormatTime(timeDecimal);
        switch (fieldName)
        {
            case "upworkHoursupdate":
                employeeStatusVM.DisplayHours.upworkHours = formattedTime;
                employeeStatusVM.UpdateEmployeeStatus.UpworkHours = parsedTime;
                // Setting one hour fills the other two with 0 when Helpers.CheckNullOrZero reports
                // them, so later sums see numbers rather than null.
                employeeStatusVM.UpdateEmployeeStatus.FixedHours = Helpers.CheckNullOrZero(employeeStatusVM.UpdateEmployeeStatus.FixedHours) ? 0 : employeeStatusVM.UpdateEmployeeStatus.FixedHours;
                employeeStatusVM.UpdateEmployeeStatus.OfflineHours = Helpers.CheckNullOrZero(employeeStatusVM.UpdateEmployeeStatus.OfflineHours) ? 0 : employeeStatusVM.UpdateEmployeeStatus.OfflineHours;
                break;
            case "fixedHoursupdate":
                employeeStatusVM.DisplayHours.fixedHours = formattedTime;
                employeeStatusVM.UpdateEmployeeStatus.FixedHours = parsedTime;
                employeeStatusVM.UpdateEmployeeStatus.UpworkHours = Helpers.CheckNullOrZero(employeeStatusVM.UpdateEmployeeStatus.UpworkHours) ? 0 : employeeStatusVM.UpdateEmployeeStatus.UpworkHours;
                employeeStatusVM.UpdateEmployeeStatus.OfflineHours = Helpers.CheckNullOrZero(employeeStatusVM.UpdateEmployeeStatus.OfflineHours) ? 0 : employeeStatusVM.UpdateEmployeeStatus.OfflineHours;

                break;
            case "offlineHoursupdate":

                employeeStatusVM.DisplayHours.offlineHours = formattedTime;
                employeeStatusVM.UpdateEmployeeStatus.OfflineHours = parsedTime;
                employeeStatusVM.UpdateEmployeeStatus.FixedHours = Helpers.CheckNullOrZero(employeeStatusVM.UpdateEmployeeStatus.FixedHours) ? 0 : employeeStatusVM.UpdateEmployeeStatus.FixedHours;
                employeeStatusVM.UpdateEmployeeStatus.UpworkHours = Helpers.CheckNullOrZero(employeeStatusVM.UpdateEmployeeStatus.UpworkHours) ? 0 : employeeStatusVM.UpdateEmployeeStatus.UpworkHours;
                break;
            default:
                ToastService.ShowToast("Unknown field: " + fieldName, ToastType.Error);
                break;
        }
        // All three at zero or null resets all three to null, so an entry with no hours looks the
        // same as an untouched one.
        if ((employeeStatusVM.UpdateEmployeeStatus.OfflineHours == 0 || employeeStatusVM.UpdateEmployeeStatus.OfflineHours is null)
            && (employeeStatusVM.UpdateEmployeeStatus.FixedHours == 0 || employeeStatusVM.UpdateEmployeeStatus.FixedHours is null)
            && (employeeStatusVM.UpdateEmployeeStatus.UpworkHours == 0 || employeeStatusVM.UpdateEmployeeStatus.UpworkHours is null))
        {
            employeeStatusVM.UpdateEmployeeStatus.OfflineHours = null;
            employeeStatusVM.UpdateEmployeeStatus.FixedHours = null;
            employeeStatusVM.UpdateEmployeeStatus.UpworkHours = null;
        }
        // Only the edited field gets its error flag from the budget check: true for
        // AddedHoursIsMoreThanAllowHours, false otherwise. Offline edits set no flag here, though
        // ShowPendingHours itself clears both flags when the check passes.
        var settingValues = ShowPendingHours();
        if (fieldName == "upworkHoursupdate")
        {
            if (settingValues.Item2 == HourseState.AddedHoursIsMoreThanAllowHours)
            {
                showUpWorkHoursError = true;
            }
            else if (settingValues.Item2 == HourseState.AllowToAddMoreHourse)
            {
                showUpWorkHoursError = false;
            }
            else
            {
                showUpWorkHoursError = false;
            }
        }
        else if (fieldName == "fixedHoursupdate")
        {
            if(settingValues.Item2 == HourseState.AddedHoursIsMoreThanAllowHours)
            {
                showFixedHoursError = true;
            }
            else if(settingValues.Item2 == HourseState.AllowToAddMoreHourse)
            {
                showFixedHoursError = false;
            }
            else
            {
                showFixedHoursError = false;
            }
            
        }
        StateHasChanged();
    }

    /// <summary>
    /// Tag returned with the hour figure from ShowPendingHours and read by OnTimeChangeUpdate to
    /// set the error flags.
    /// </summary>
    public enum HourseState
    {
        NotAllowToAddMoreHours,
        AllowToAddMoreHourse,
        AddedHoursIsMoreThanAllowHours,
        ModuleNotSelected
    }

    #endregion
    /// <summary>
    /// Always returns false; its effect is clearing showValidationError once any hour text is
    /// present.
    /// </summary>
    private bool ShouldShowValidationMessage()
    {
        // Check if UpworkHours, FixedHours, and NonBillingHours have a value
        if (!string.IsNullOrEmpty(employeeStatusVM.DisplayHours.upworkHours) ||
            !string.IsNullOrEmpty(employeeStatusVM.DisplayHours.fixedHours) ||
            !string.IsNullOrEmpty(employeeStatusVM.DisplayHours.offlineHours))
        {
            // Hide the validation message if at least one of them has a value
            showValidationError = false;
        }
        return false;
    }
    /// <summary>
    /// Returns the given state unchanged for the three named values and NotAnyError for any other
    /// number cast to CRUDState.
    /// </summary>
    private CRUDState CheckSaveState(CRUDState cRUDState)
    {
        switch (cRUDState)
        {
            case CRUDState.IsErrorOnUpdateStatus:
                return CRUDState.IsErrorOnUpdateStatus;
            case CRUDState.IsErrorOnAddStatus:
                return CRUDState.IsErrorOnAddStatus;
            case CRUDState.NotAnyError:
                return CRUDState.NotAnyError;
            default:
                return CRUDState.NotAnyError;
        }
    }
}
