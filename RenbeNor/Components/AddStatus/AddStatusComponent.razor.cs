/*
 * Drives a Blazor form, shown in an offcanvas, where an employee enters daily work hours or a
 * leave day, queues several entries and submits them together. The form entry lives in
 * employeeStatusVM.AddEmployeeStatus. Queued entries sit in MultipleEmployeeStatuses, and
 * ShowMultipleStatus mirrors them for display; the two lists are paired by Id. On submit,
 * HandleValidSubmit sends the form entry and the queue as one batch through
 * ProcessMultipleStatusesAsync. Any failed entries come back and are loaded again into the form
 * and the queue for correction. Hours are doubles whose two decimals are minutes, so 7.30 means
 * 07:30; FormatTime and ParseTimeString convert between that form and "HH:mm" text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.JSInterop;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Components.AddStatus
{
	public partial class AddStatusComponent : ComponentBase
	{
		#region Fields	
		/// <summary>
		/// Points at the offcanvas element. It is handed to the script close listener on first
		/// render and to CloseOffCanvas after a submission succeeds.
		/// </summary>
		ElementReference employeeStatusCanvasRef;
		/// <summary>
		/// Holds all form state: the entry being edited, the queue, its display list, the display
		/// strings for the three hours and the project, module and profile lookups.
		/// </summary>
		private EmployeeStatusVM employeeStatusVM = new EmployeeStatusVM();
		private bool ShowDeleteConfirmationModal { get; set; } = false;
		private bool isSubmitting = false;
		private bool IsDatePickerVisible { get; set; } = false;
		/// <summary>
		/// Id chosen in ConfirmDeleteStatus and used by YesButtonClick for the server delete; set
		/// back to 0 after a successful delete.
		/// </summary>
		private int statusId { get; set; } = 1;
		/// <summary>
		/// Static, so the counter is shared by every instance of this component in the process and
		/// keeps rising across instances. Each queued entry takes one value, and its queue and
		/// display records both use it.
		/// </summary>
		private static int idCounter = 1;
		/// <summary>
		/// Reset to 1 by LoadData and replaced by the Isbilling value of the project picked in
		/// OnProjectChanged.
		/// </summary>
		private int projectBillingStatus { get; set; } = 1;
		private bool IsLoading { get; set; } = false;
		protected int currentPage { get; set; } = 1;
		protected int pageSize { get; set; } = 10;
		/// <summary>
		/// Flipped on each MarkAsLeave call that gets past the first leave check, including calls
		/// that the second check then rejects.
		/// </summary>
		private bool onLeave = false;
		/// <summary>
		/// Set by HandleInvalidSubmit when all three hour strings are empty. Cleared by
		/// ResetValidationState, MarkAsLeave, a successful queue add in AddMoreStatus, and a failed
		/// batch whose first failure has hours.
		/// </summary>
		private bool showValidationError = false;
		/// <summary>
		/// Counter behind GetNextId. It belongs to this instance, is never reset, and only numbers
		/// failed entries that came back with Id 0.
		/// </summary>
		private int _lastId = 0;
		public bool isShowValidation { get; set; } = true;

        #endregion

		#region Parameters
		/// <summary>
		/// Used for every script call made by this component, and to build jsInterop.
		/// </summary>
		[Inject]
		private IJSRuntime jSRuntime { get; set; }
		[Inject]
		private Microsoft.AspNetCore.Components.Authorization.AuthenticationStateProvider authenticationStateProvider { get; set; }

		[Inject]
		protected IEmployeeStatusService employeeStatusService { get; set; }

		[Inject]
		private ToastService ToastService { get; set; }

		/// <summary>
		/// Raised after each submission attempt, whether it succeeded or failed, so the parent can
		/// refresh.
		/// </summary>
		[Parameter]
		public EventCallback OnStatusAdded { get; set; }

		/// <summary>
		/// Also set to true from inside by AddStatus when the form is reopened.
		/// </summary>
		[Parameter]
		public bool ShowAddStatus { get; set; }

		#endregion

		#region Private Properities
		private bool IsErrorClass { get; set; } = false;
		/// <summary>
		/// Built again on every render in OnAfterRenderAsync. Code that calls CloseOffCanvas
		/// therefore needs at least one render to have finished first.
		/// </summary>
		private JSInterop jsInterop { get; set; }
		/// <summary>
		/// Created fresh for each valid submit, so validation always runs against the current form
		/// entry object.
		/// </summary>
		public EditContext? AddeditContext { get; set; }
		private bool ShowTooltip { get; set; }
		private string TooltipContent => "Please enter the date";
		/// <summary>
		/// Filled after the first render. It is stamped as ApplicationUsersId by
		/// ProcessSingleStatus, HandleMarkAsLeave, CreateStatusCopyWithZeroId and the leave
		/// template in MarkAsLeave.
		/// </summary>
		private string UserId { get; set; }
		#endregion Private Properities

		#region Public Properities	
		private int totalRecords { get; set; }
		private int totalPages { get; set; }
		/// <summary>
		/// Date picked for the form. Formatted "yyyy-MM-dd", it stamps new entries and is matched
		/// against queued entries when checking for leave and for the 24-hour total.
		/// </summary>
		private DateTime currentDate { get; set; }
		#endregion

		#region Views
		/// <summary>
		/// On the first render, loads the lookups, reads the signed-in user id and attaches the
		/// offcanvas close listener. On every render, it rebuilds jsInterop and registers the two
		/// trigger scripts. A .NET reference goes with each script call so the script can call back
		/// into the [JSInvokable] methods.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			try
			{
				var dotNetReference = DotNetObjectReference.Create(this);

				if (firstRender)
				{
					// LoadData runs before the user id is read, so the lookups are requested even
					// if the id call fails. A failure in either step skips the rest of this block.
					await LoadData();
					UserId = await Helper.GetUserIdAsync(authenticationStateProvider);
					await jSRuntime.InvokeVoidAsync("attachOffcanvasCloseListener", employeeStatusCanvasRef, dotNetReference);
				}
				// Rebuilt on every render, not only the first.
				this.jsInterop = new JSInterop(jSRuntime);
				await jSRuntime.InvokeVoidAsync("loadTriggers", "AddStatusComponent", dotNetReference);
				await jSRuntime.InvokeVoidAsync("loadTriggersAlignRight", "AddStatusComponent", dotNetReference);
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in OnAfterRenderAsync");
			}
		}

		/// <summary>
		/// Sets the error flag only when all three display strings are null or empty. If any one is
		/// filled, the flag is left as it was and not cleared.
		/// </summary>
		private void HandleInvalidSubmit()
		{
			if (string.IsNullOrEmpty(employeeStatusVM.DisplayHours.upworkHours) && string.IsNullOrEmpty(employeeStatusVM.DisplayHours.fixedHours) && string.IsNullOrEmpty(employeeStatusVM.DisplayHours.offlineHours))
			{
				showValidationError = true;
			}
			StateHasChanged();
		}



		/// <summary>
		/// Called from script. It clears the three displayed hour strings and the error flag but
		/// leaves the stored numeric hours alone.
		/// </summary>
		[JSInvokable]
		public Task ResetValidationState()
		{
			employeeStatusVM.DisplayHours.upworkHours = string.Empty;
			employeeStatusVM.DisplayHours.fixedHours = string.Empty;
			employeeStatusVM.DisplayHours.offlineHours = string.Empty;
			showValidationError = false;
			StateHasChanged();
			return Task.CompletedTask;
		}

		private void ValidateTime(KeyboardEventArgs e)
		{
			string inputValue = employeeStatusVM.AddEmployeeStatus.OfflineHours.ToString()?.Trim();

			// Accepts two-digit 24-hour times from 00:00 to 23:59; "7:30" and "24:00" do not
			// match.
			Regex timeFormatRegex = new Regex("^(?:[01][0-9]|2[0-3]):[0-5][0-9]$");

			if (!timeFormatRegex.IsMatch(inputValue))
			{
			}
		}

		/// <summary>
		/// Script helper that reformats the typed text in the input whose element id is passed.
		/// </summary>
		private async Task FormatTimeOnInput(string inputId)
		{
			await jSRuntime.InvokeVoidAsync("formatTimeOnInput", inputId);
		}

		private async Task FormatTimeOnBlur(string inputId)
		{
			await jSRuntime.InvokeVoidAsync("formatTimeOnBlur", inputId);
		}

		/// <summary>
		/// Passes the key event and the input id to the script, which handles backspace for the
		/// time mask.
		/// </summary>
		private async Task HandleKeyDown(KeyboardEventArgs e, string inputId)
		{
			await jSRuntime.InvokeVoidAsync("handleBackspace", e, inputId);
		}

		/// <summary>
		/// Flips the visibility flag first, then shows or hides the picker to match it, so the flag
		/// and the picker stay in step.
		/// </summary>
		private async Task ToggleDatePicker()
		{
			IsDatePickerVisible = !IsDatePickerVisible;

			if (IsDatePickerVisible)
			{
				await jSRuntime.InvokeVoidAsync("showDatePicker");
			}
			else
			{
				await jSRuntime.InvokeVoidAsync("hideDatePicker");
			}
		}
		/// <summary>
		/// Runs on focus loss. It always hides the picker, whatever the flag held before.
		/// </summary>
		private async Task HideDatePicker(FocusEventArgs e)
		{
			IsDatePickerVisible = false;

			await jSRuntime.InvokeVoidAsync("hideDatePicker");
		}

		/// <summary>
		/// A value that does not parse as a date is ignored, and both currentDate and the entry
		/// date keep their previous values.
		/// </summary>
		private void OnDateChanged(ChangeEventArgs changeEventArgs)
		{
			if (DateTime.TryParse(changeEventArgs.Value.ToString(), out DateTime selectedDate))
			{
				currentDate = selectedDate;


				employeeStatusVM.AddEmployeeStatus.Date = currentDate.ToString("yyyy-MM-dd");
			}
		}

		/// <summary>
		/// Returns true only for a non-leave entry with at least one nonzero hour field. When all
		/// three are null or 0, it also sets all three to null as a side effect. For example,
		/// Upwork 0, Fixed null and Offline 0 become three nulls, and the method returns false.
		/// </summary>
		private bool ShouldShowValidationMessage()
		{
			if (!employeeStatusVM.AddEmployeeStatus.MarkAsLeave)
			{
				bool isUpworkHoursZero = employeeStatusVM.AddEmployeeStatus.UpworkHours == 0 || employeeStatusVM.AddEmployeeStatus.UpworkHours == null;
				bool isFixedHoursZero = employeeStatusVM.AddEmployeeStatus.FixedHours == 0 || employeeStatusVM.AddEmployeeStatus.FixedHours == null;
				bool isOfflineHoursZero = employeeStatusVM.AddEmployeeStatus.OfflineHours == 0 || employeeStatusVM.AddEmployeeStatus.OfflineHours == null;

				if (isUpworkHoursZero && isFixedHoursZero && isOfflineHoursZero)
				{
					employeeStatusVM.AddEmployeeStatus.UpworkHours = null;
					employeeStatusVM.AddEmployeeStatus.FixedHours = null;
					employeeStatusVM.AddEmployeeStatus.OfflineHours = null;
					return false;
				}
				else if (!(isUpworkHoursZero && isFixedHoursZero && isOfflineHoursZero))
				{
					return true;
				}
			}

			return false;
		}


		/// <summary>
		/// Opens the picker without changing IsDatePickerVisible, unlike ToggleDatePicker.
		/// </summary>
		private async Task ShowDatePicker()
		{
			await jSRuntime.InvokeVoidAsync("showDatePicker");
		}
		/// <summary>
		/// Reopens the form clean. LoadData resets the date to today and refreshes the lookups. A
		/// form still marked as leave goes through MarkAsLeave once, then the form entry, queue,
		/// display list and hour strings are all replaced.
		/// </summary>
		public async Task AddStatus()
		{
			await LoadData();
			if (employeeStatusVM.AddEmployeeStatus.MarkAsLeave)
			{
				await MarkAsLeave();
				employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
			}
			employeeStatusVM.ShowMultipleStatus = new List<MyStatusModel>();
			employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
			employeeStatusVM.MultipleEmployeeStatuses = new List<EmployeeStatusModel>();
			employeeStatusVM.DisplayHours = new DisplayHours();
			ShowAddStatus = true;
			// Stamped after the reset because the new EmployeeStatusModel carries no date.
			employeeStatusVM.AddEmployeeStatus.Date = currentDate.ToString("yyyy-MM-dd");
			StateHasChanged();
		}

		/// <summary>
		/// Profiles are fetched on every call, but projects only while the list is empty. Any
		/// exception is turned into a failure toast.
		/// </summary>
		public async Task LoadData()
		{
			try
			{
				currentDate = DateTime.Today;
				projectBillingStatus = 1;
				await GetUpworkProfilesAsync();
				await GetProjectsList();
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in LoadData");
			}
		}

		/// <summary>
		/// Runs data-annotation validation again on the form entry. It raises one failure toast per
		/// message containing "must be between 0 and 24"; other validation failures raise no toast
		/// here.
		/// </summary>
		private void ShowValidationErrors()
		{

			List<string> patterns = new List<string>();


			var validationResults = new List<ValidationResult>();
			var validationContext = new ValidationContext(employeeStatusVM.AddEmployeeStatus);
			var isValid = Validator.TryValidateObject(employeeStatusVM.AddEmployeeStatus, validationContext, validationResults, validateAllProperties: true);


			if (!isValid)
			{
				foreach (var validationResult in validationResults)
				{
					if (validationResult.ErrorMessage.Contains("must be between 0 and 24"))
					{
						patterns.Add(validationResult.ErrorMessage);
					}
				}


				foreach (var error in patterns)
				{
					ToastService.ShowToast(error, ToastType.Failure);
				}
			}
		}

		/// <summary>
		/// isSubmitting is true for the whole call and is cleared in finally on every path. The
		/// fresh EditContext validates only the form entry, not the queued ones.
		/// </summary>
		private async Task HandleValidSubmit()
		{
			try
			{
				isSubmitting = true;
				var status = employeeStatusVM.AddEmployeeStatus;
				AddeditContext = new EditContext(employeeStatusVM.AddEmployeeStatus);
				AddeditContext.EnableDataAnnotationsValidation();
				var isvalid = AddeditContext.Validate();

				if (!isvalid)
				{
					// Invalid input stops here, before any service call, and only the hour-range
					// messages are shown.
					ShowValidationErrors();
					StateHasChanged();
					return;
				}


				if (employeeStatusVM.MultipleEmployeeStatuses.Any())
				{
					if (!isvalid && (status.ProfileId == null && string.IsNullOrEmpty(status.ModuleId) && status.ProjectId == null))
					{

						// Takes the last queued entry back into the form before trimming the queue
						// and its display list.
						employeeStatusVM.AddEmployeeStatus = employeeStatusVM.MultipleEmployeeStatuses.LastOrDefault();
						if (employeeStatusVM.MultipleEmployeeStatuses.Count > 1)
						{
							employeeStatusVM.MultipleEmployeeStatuses.RemoveAt(employeeStatusVM.MultipleEmployeeStatuses.Count - 1);
							employeeStatusVM.ShowMultipleStatus.RemoveAt(employeeStatusVM.MultipleEmployeeStatuses.Count - 1);
						}
						else
						{
							employeeStatusVM.MultipleEmployeeStatuses = new List<EmployeeStatusModel>();
							employeeStatusVM.ShowMultipleStatus = new List<MyStatusModel>();
						}
						await HandleStatusSubmission();
						await this.OnStatusAdded.InvokeAsync();
					}

				}

				// Sends when the queue has entries or the form is valid. The form is sent first
				// and then the queue, in one batch.
				if (employeeStatusVM.MultipleEmployeeStatuses.Any() || (employeeStatusVM.AddEmployeeStatus != null && isvalid))
				{

					// Restamps the form date from the picker so the form entry is sent with the
					// date that is shown.
					employeeStatusVM.AddEmployeeStatus.Date = currentDate.ToString("yyyy-MM-dd");
					await HandleStatusSubmission();
					await this.OnStatusAdded.InvokeAsync();
				}
				else
				{
					// The parent is told even when nothing was sent.
					await this.OnStatusAdded.InvokeAsync();
				}
			}
			catch (Exception ex)
			{
				isSubmitting = false;
				HandleException(ex, ex.Message ?? "");
			}
			finally
			{
				isSubmitting = false;
			}

		}

		/// <summary>
		/// Calls MarkAsLeave, which toggles or rebuilds the form, and then forces the result into a
		/// leave for the current user and date. It posts that single entry, not a batch, notifies
		/// the parent and closes the offcanvas whether or not the call succeeded.
		/// </summary>
		private async Task HandleMarkAsLeave(EmployeeStatusModel singleStatus)
		{
			await MarkAsLeave();
			employeeStatusVM.AddEmployeeStatus.ApplicationUsersId = UserId;
			employeeStatusVM.AddEmployeeStatus.Date = currentDate.ToString("yyyy-MM-dd");
			employeeStatusVM.AddEmployeeStatus.MarkAsLeave = true;
			var response = await employeeStatusService.AddEmployeeStatusAsync(employeeStatusVM.AddEmployeeStatus!);
			// A null Model is treated as a failure here, as in ProcessSingleStatus.
			if (response.Model != null)
			{
				ToastService.ShowToast("Leave status updated", ToastType.Success);
			}
			else
			{
				ToastService.ShowToast(response.Message!, ToastType.Warning);
			}
			await OnStatusAdded.InvokeAsync();
			await jsInterop.CloseOffCanvas(employeeStatusCanvasRef);
			StateHasChanged();
		}

		/// <summary>
		/// Puts the form entry first and the queue after it. ProcessMultipleStatusesAsync relies on
		/// this order when it reloads the first failure into the form.
		/// </summary>
		private async Task HandleStatusSubmission()
		{
			List<EmployeeStatusModel> employeeStatus = new List<EmployeeStatusModel>();
			employeeStatus.Add(employeeStatusVM.AddEmployeeStatus);
			employeeStatus.AddRange(employeeStatusVM.MultipleEmployeeStatuses);
			await ProcessMultipleStatusesAsync(employeeStatus);
		}

		/// <summary>
		/// Sends one entry. A null entry throws before anything else. The module name is looked up
		/// from singleStatus.ModuleId but written to the form entry, and an empty name stops with a
		/// warning before the service call. Only success closes the offcanvas; both outcomes notify
		/// the parent.
		/// </summary>
		private async Task ProcessSingleStatus(EmployeeStatusModel singleStatus)
		{
			if (singleStatus == null)
			{
				throw new ArgumentNullException(nameof(singleStatus), "Employee status model cannot be null");
			}

			singleStatus.ApplicationUsersId = UserId;
			var selectedModule = employeeStatusVM.ProjectModules.FirstOrDefault(m => m.Id == singleStatus.ModuleId);
			employeeStatusVM.AddEmployeeStatus.ModuleName = selectedModule?.Name ?? string.Empty;
			if (string.IsNullOrEmpty(employeeStatusVM.AddEmployeeStatus.ModuleName))
			{
				ToastService.ShowToast("Something is wrong with module", ToastType.Warning);
				return;
			}

			try
			{
				ResponseModel1<List<int?>>? response = await employeeStatusService.AddEmployeeStatusAsync(singleStatus);

				if (response.Model == null)
				{
					ToastService.ShowToast(response.Message!, ToastType.Warning);
					await OnStatusAdded.InvokeAsync();
				}
				else
				{
					ToastService.ShowToast(response.Message!, ToastType.Success);
					await OnStatusAdded.InvokeAsync();
					await jsInterop.CloseOffCanvas(employeeStatusCanvasRef);
					StateHasChanged();
				}
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in AddEmployeeStatus");
			}
		}
		/// <summary>
		/// Pre-increment, so the first call returns 1, then 2, and so on.
		/// </summary>
		private int GetNextId()
		{
			return ++_lastId;

		}
		/// <summary>
		/// Success path is taken only when at least one entry succeeded and none failed. If nothing
		/// succeeded and nothing failed, the else branch just clears isSubmitting and notifies the
		/// parent.
		/// </summary>
		private async Task ProcessMultipleStatusesAsync(List<EmployeeStatusModel> multipleStatus)
		{
			CombinedStatusResponseModel response = await employeeStatusService.AddMultipleEmployeeStatusAsync(multipleStatus);

			if (response.SuccessStatuses.Any() && response.FailureStatuses.Count == 0)
			{
				// Dates are parsed and reformatted before Distinct, so two entries on the same day
				// list that day once.
				var successDates = response.SuccessStatuses
					.Select(status => DateTime.Parse(status.Date).ToString("yyyy-MM-dd"))
					.Distinct();

				string successDatesString = string.Join(", ", successDates);
				string successMessage = response.SuccessMessages.FirstOrDefault() ?? "Success";
				// Uses only the first success message, followed by the joined dates, for example
				// "<msg> For d1, d2 date(s).".
				ToastService.ShowToast($"{successMessage} For {successDatesString} date(s).", ToastType.Success);
				// The delete-confirmation modal stays closed; the next line closes the
				// offcanvas.
				ShowDeleteConfirmationModal = false;
				await jsInterop.CloseOffCanvas(employeeStatusCanvasRef);
				isSubmitting = false;
				StateHasChanged();
			}
			else
			{
				// With failures, the offcanvas stays open and the failed entries are loaded back
				// for correction.
				if (response.FailureStatuses.Any())
				{
					var failureDates = response.FailureStatuses
						.Select(status => DateTime.Parse(status.Date).ToString("yyyy-MM-dd"))
						.Distinct();

					string failureDatesString = string.Join(", ", failureDates);
					string failureMessage = response.FailureMessages.FirstOrDefault() ?? "Unknown error";
					ToastService.ShowToast($"{failureMessage} For {failureDatesString} date(s).", ToastType.Failure);
					// Gives each Id-0 failure a unique id before mapping, so the display rows can
					// be told apart.
					foreach (var status in response.FailureStatuses)
					{
						if (status.Id == 0)
						{
							status.Id = GetNextId();
						}
					}
					// MapToMyStatusModel also rewrites each failure's Date and ModuleName in
					// place, so the models reused below already carry formatted values.
					employeeStatusVM.ShowMultipleStatus = response.FailureStatuses.Select(status => MapToMyStatusModel(status))
					.ToList();

					if (employeeStatusVM.ShowMultipleStatus.Any())
					{

						// The first failure goes back into the form and its display row is
						// removed. For failures A, B and C, A is edited in the form while B and C
						// stay queued.
						employeeStatusVM.AddEmployeeStatus = response.FailureStatuses.First();
						if (employeeStatusVM.AddEmployeeStatus.Id == 0)
						{
							employeeStatusVM.AddEmployeeStatus.Id = 1;
						}
						employeeStatusVM.AddEmployeeStatus.Date = FormatDate(employeeStatusVM.AddEmployeeStatus.Date);
						employeeStatusVM.AddEmployeeStatus.ModuleName = employeeStatusVM.ProjectModules.FirstOrDefault(m => m.Id == employeeStatusVM.AddEmployeeStatus.ModuleId)?.Name ?? string.Empty;
						employeeStatusVM.DisplayHours.fixedHours = FormatTime(employeeStatusVM.AddEmployeeStatus.FixedHours.GetValueOrDefault());
						employeeStatusVM.DisplayHours.offlineHours = FormatTime(employeeStatusVM.AddEmployeeStatus.OfflineHours.GetValueOrDefault());
						employeeStatusVM.DisplayHours.upworkHours = FormatTime(employeeStatusVM.AddEmployeeStatus.UpworkHours.GetValueOrDefault());
						employeeStatusVM.ShowMultipleStatus.RemoveAt(0);
						// Moves the picker to the failed entry's day so a new submit restamps the
						// same date.
						currentDate = DateTime.Parse(employeeStatusVM.AddEmployeeStatus.Date);
						if (employeeStatusVM.ShowMultipleStatus.Count > 0)
						{
							// Renumbers the remaining display rows from 1. With B and C left over,
							// they become 1 and 2.
							int GenratingNewID = 1;
							foreach (var ts in employeeStatusVM.ShowMultipleStatus)
							{
								ts.Id = GenratingNewID++;
							}
						}
						// Queue holds the failures after the first one. Its ids are copied by
						// index from the renumbered display rows so the two lists stay paired by
						// Id.
						employeeStatusVM.MultipleEmployeeStatuses = response.FailureStatuses.Skip(1).ToList();
						for (int i = 0; i < employeeStatusVM.MultipleEmployeeStatuses.Count; i++)
						{
							employeeStatusVM.MultipleEmployeeStatuses[i].Id = employeeStatusVM.ShowMultipleStatus[i].Id;
						}

						// Raw sum of the stored values; any positive total clears the
						// missing-hours flag for the reloaded entry.
						double totalHours = (employeeStatusVM.AddEmployeeStatus.UpworkHours ?? 0) + (employeeStatusVM.AddEmployeeStatus.FixedHours ?? 0) + (employeeStatusVM.AddEmployeeStatus.OfflineHours ?? 0);

						if (totalHours > 0)
						{
							showValidationError = false;
						}

					}
				}
				isSubmitting = false;
				await OnStatusAdded.InvokeAsync();

				StateHasChanged();
			}
		}
		/// <summary>
		/// Builds a display row from an entry. The entry's ModuleName and Date are overwritten as a
		/// side effect. Null hours and ids become 0 and null strings become empty. An unknown
		/// project or module gives an empty name.
		/// </summary>
		private MyStatusModel MapToMyStatusModel(EmployeeStatusModel status)
		{
			var project = employeeStatusVM.Projects
				.FirstOrDefault(s => s.Id == status.ProjectId);

			string projectName = project?.Name ?? string.Empty;

			status.ModuleName = employeeStatusVM.ProjectModules.FirstOrDefault(m => m.Id == status.ModuleId)?.Name ?? string.Empty;
			status.Date = FormatDate(status.Date);

			return new MyStatusModel
			{
				Id = status.Id,
				ApplicationUsersId = status.ApplicationUsersId,
				attendanceStatus = status.attendanceStatus,
				ProjectId = status.ProjectId.GetValueOrDefault(),
				ProfileId = status.ProfileId.GetValueOrDefault(),
				Date = status.Date,
				ModuleId = status.ModuleId ?? string.Empty,
				ModuleName = status.ModuleName ?? string.Empty,
				ProfileName = status.ProfileName ?? string.Empty,
				Memo = status.Memo ?? string.Empty,
				UpworkHours = status.UpworkHours.GetValueOrDefault(),
				FixedHours = status.FixedHours.GetValueOrDefault(),
				OfflineHours = status.OfflineHours.GetValueOrDefault(),
				IsSVNUpdated = status.IsSVNUpdated,
				UpdatedClient = status.UpdatedClient,
				MarkAsLeave = status.MarkAsLeave,
				ProjectName = projectName,
				displayFixedHours = FormatTime(status.FixedHours.GetValueOrDefault()),
				displayOfflineHours = FormatTime(status.OfflineHours.GetValueOrDefault()),
				displayUpworkHours = FormatTime(status.UpworkHours.GetValueOrDefault()),
			};
		}



		/// <summary>
		/// Returns a detached copy with Id 0, the current UserId, the module name looked up again
		/// and null hours turned into 0.
		/// </summary>
		private EmployeeStatusModel CreateStatusCopyWithZeroId(EmployeeStatusModel status)
		{
			return new EmployeeStatusModel
			{
				ApplicationUsersId = UserId,
				attendanceStatus = status.attendanceStatus,
				ProjectId = status.ProjectId,
				ProfileId = status.ProfileId,
				Date = status.Date,
				ModuleId = status.ModuleId,
				ModuleName = employeeStatusVM.ProjectModules.FirstOrDefault(m => m.Id == status.ModuleId)?.Name ?? string.Empty,
				ProfileName = status.ProfileName ?? string.Empty,
				Memo = status.Memo ?? string.Empty,
				UpworkHours = status.UpworkHours.GetValueOrDefault(),
				FixedHours = status.FixedHours.GetValueOrDefault(),
				OfflineHours = status.OfflineHours.GetValueOrDefault(),
				IsSVNUpdated = status.IsSVNUpdated,
				UpdatedClient = status.UpdatedClient,
				MarkAsLeave = status.MarkAsLeave,
				Id = 0
			};
		}

		/// <summary>
		/// Called from script when a time input changes. Text such as "08:45" becomes 8.45 by
		/// turning the colon into a point, and is shown again as "08:45" through FormatTime. Empty
		/// text clears the display string and stores 0. Unparseable text only writes to the console
		/// and changes nothing. An unknown field name raises a failure toast.
		/// </summary>
		[JSInvokable]
		public void OnTimeChange(string fieldName, string newValue)
		{
			Console.WriteLine($"Field Name: {fieldName}, New Value: {newValue}");

			if (string.IsNullOrEmpty(newValue))
			{
				// Set to null so the display string ends up null rather than empty.
				newValue = null;

				switch (fieldName)
				{
					case "upworkHours":
						employeeStatusVM.DisplayHours.upworkHours = newValue;
						employeeStatusVM.AddEmployeeStatus.UpworkHours = 0; // Set to 0 if null or empty
						// The other two hour fields are normalised: null becomes 0 and a nonzero
						// value is kept. This way all three hours are non-null once any one has
						// been edited.
						employeeStatusVM.AddEmployeeStatus.FixedHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.FixedHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.FixedHours;
						employeeStatusVM.AddEmployeeStatus.OfflineHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.OfflineHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.OfflineHours;
						break;

					case "fixedHours":
						employeeStatusVM.DisplayHours.fixedHours = newValue;
						employeeStatusVM.AddEmployeeStatus.FixedHours = 0; // Set to 0 if null or empty
						employeeStatusVM.AddEmployeeStatus.UpworkHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.UpworkHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.UpworkHours;
						employeeStatusVM.AddEmployeeStatus.OfflineHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.OfflineHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.OfflineHours;
						break;

					case "offlineHours":
						employeeStatusVM.DisplayHours.offlineHours = newValue;
						employeeStatusVM.AddEmployeeStatus.OfflineHours = 0; // Set to 0 if null or empty
						employeeStatusVM.AddEmployeeStatus.FixedHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.FixedHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.FixedHours;
						employeeStatusVM.AddEmployeeStatus.UpworkHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.UpworkHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.UpworkHours;
						break;

					default:
						ToastService.ShowToast($"Unknown field: {fieldName}", ToastType.Failure);
						return;
				}
			}
			else if (!double.TryParse(newValue.Replace(':', '.'), out double parsedTime))
			{
				Console.WriteLine($"Failed to parse time. New Value: {newValue}");
			}
			else
			{
				double? time = parsedTime;
				string formattedTime = FormatTime(parsedTime);

				// In each case the edited field gets the parsed value and its display string, and
				// the other two go through the same null-to-0 normalisation.
				switch (fieldName)
				{
					case "upworkHours":
						employeeStatusVM.DisplayHours.upworkHours = formattedTime;
						employeeStatusVM.AddEmployeeStatus.UpworkHours = time;
						employeeStatusVM.AddEmployeeStatus.FixedHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.FixedHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.FixedHours;
						employeeStatusVM.AddEmployeeStatus.OfflineHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.OfflineHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.OfflineHours;
						break;

					case "fixedHours":
						employeeStatusVM.DisplayHours.fixedHours = formattedTime;
						employeeStatusVM.AddEmployeeStatus.FixedHours = time;
						employeeStatusVM.AddEmployeeStatus.UpworkHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.UpworkHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.UpworkHours;
						employeeStatusVM.AddEmployeeStatus.OfflineHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.OfflineHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.OfflineHours;
						break;

					case "offlineHours":
						employeeStatusVM.DisplayHours.offlineHours = formattedTime;
						employeeStatusVM.AddEmployeeStatus.OfflineHours = time;
						employeeStatusVM.AddEmployeeStatus.FixedHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.FixedHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.FixedHours;
						employeeStatusVM.AddEmployeeStatus.UpworkHours = CheckNullOrZero(employeeStatusVM.AddEmployeeStatus.UpworkHours)
							? 0
							: employeeStatusVM.AddEmployeeStatus.UpworkHours;
						break;

					default:
						ToastService.ShowToast($"Unknown field: {fieldName}", ToastType.Failure);
						return;
				}
				// Only the parsed branch re-renders here; the empty-value branch relies on the
				// caller's render.
				StateHasChanged();
			}
		}

		/// <summary>
		/// True for null and for exactly 0.
		/// </summary>
		private bool CheckNullOrZero(double? value)
		{
			return value == null || value == 0;
		}


		/// <summary>
		/// The checks run in order: leave already queued for this date, any queued day over 24 h,
		/// the current form entry plus the queued hours of its date over 24 h. Each one stops with
		/// a toast before anything is queued.
		/// </summary>
		private async Task AddMoreStatus()
		{
			try
			{
				// Check if a leave entry for today is already added
				bool hasLeaveStatusForToday = employeeStatusVM.MultipleEmployeeStatuses.Any(status =>
					status.MarkAsLeave && status.Date == currentDate.ToString("yyyy-MM-dd"));

				// Validate total hours (should not exceed 24 hours)
				bool hasMoreThan24HoursAdded = employeeStatusVM.MultipleEmployeeStatuses
					.GroupBy(status => status.Date)
					.Any(group => group.Sum(status =>
						(status.UpworkHours ?? 0) +
						(status.FixedHours ?? 0) +
						(status.OfflineHours ?? 0)) > 24);

				// Both checks are computed above but tested in this order, so the leave warning
				// wins when both apply.
				if (hasLeaveStatusForToday)
				{
					ToastService.ShowToast("A leave status for today has already been added", ToastType.Warning);
					return;
				}

				if (hasMoreThan24HoursAdded)
				{
					ToastService.ShowToast("Total hours must not exceed 24 hours.", ToastType.Warning);
					return;
				}

				// Stored values are added as they are. For example, queued 07:30 and 08:00 are 7.3
				// and 8; with a form entry of 09:00 (9), the total is 24.3 > 24, and the entry is
				// rejected.
				double hoursForDate = employeeStatusVM.MultipleEmployeeStatuses
					.Where(status => status.Date == currentDate.ToString("yyyy-MM-dd"))
					.Sum(status => (status.UpworkHours ?? 0) + (status.FixedHours ?? 0) + (status.OfflineHours ?? 0));

				bool hasMoreThan24Hours = hoursForDate + (employeeStatusVM.AddEmployeeStatus.UpworkHours ?? 0)
										  + (employeeStatusVM.AddEmployeeStatus.FixedHours ?? 0)
										  + (employeeStatusVM.AddEmployeeStatus.OfflineHours ?? 0) > 24;

				if (hasMoreThan24Hours)
				{
					ToastService.ShowToast("Total hours must not exceed 24 hours.", ToastType.Warning);
					return;
				}
				// Handle Leave Status
				if (employeeStatusVM.AddEmployeeStatus.MarkAsLeave)
				{
					// A leave is queued with zero hours, project 0 and module "0" under one new id
					// shared by its queue and display records. Project and module are not looked
					// up for a leave.
					int mId = idCounter++;

					employeeStatusVM.MultipleEmployeeStatuses.Add(new EmployeeStatusModel
					{
						Id = mId,
						ProjectId = 0,
						ModuleId = "0",
						ModuleName = "Leave",
						ProfileName = employeeStatusVM.UpworkProfiles.FirstOrDefault(p => p.Id == employeeStatusVM.AddEmployeeStatus.ProfileId)?.Name ?? "Unknown",
						ProfileId = employeeStatusVM.AddEmployeeStatus.ProfileId,
						Memo = employeeStatusVM.AddEmployeeStatus.Memo,
						UpworkHours = 0,
						FixedHours = 0,
						OfflineHours = 0,
						Date = currentDate.ToString("yyyy-MM-dd"),
						UpdatedClient = employeeStatusVM.AddEmployeeStatus.UpdatedClient,
						IsSVNUpdated = employeeStatusVM.AddEmployeeStatus.IsSVNUpdated,
						MarkAsLeave = true
					});


					employeeStatusVM.ShowMultipleStatus.Add(new MyStatusModel
					{
						Id = mId,
						ProjectName = "Leave",
						ModuleId = "0",
						ModuleName = "Leave",
						ProfileName = employeeStatusVM.UpworkProfiles.FirstOrDefault(p => p.Id == employeeStatusVM.AddEmployeeStatus.ProfileId)?.Name ?? "Unknown",
						Memo = employeeStatusVM.AddEmployeeStatus.Memo,
						UpworkHours = 0,
						FixedHours = 0,
						OfflineHours = 0,
						Date = currentDate.ToString("yyyy-MM-dd"),
					});


					// The form is cleared, but the hour display strings are not reset on this
					// path.
					employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
					// DateTime.Now carries the time of day, but every use formats it as
					// "yyyy-MM-dd".
					currentDate = DateTime.Now;
					StateHasChanged();
					return;
				}
				// Validation for empty fields
				if ((employeeStatusVM.AddEmployeeStatus.ProjectId == 0 ||
					 employeeStatusVM.AddEmployeeStatus.Memo == null ||
					 employeeStatusVM.AddEmployeeStatus.ModuleId == "0" ||
					 ((employeeStatusVM.AddEmployeeStatus.UpworkHours ?? 0) +
					  (employeeStatusVM.AddEmployeeStatus.FixedHours ?? 0) +
					  (employeeStatusVM.AddEmployeeStatus.OfflineHours ?? 0)) == 0))
				{
					// Null hours count as 0, so an entry with no hours entered stops here.
					ToastService.ShowToast("Fill all the required details", ToastType.Warning);
					return;
				}

				// Update the date for the employee status
				employeeStatusVM.AddEmployeeStatus.Date = currentDate.ToString("yyyy-MM-dd");

				// The project must be in the loaded list, or the entry stops with a warning.
				var project = employeeStatusVM.Projects
					   .FirstOrDefault(s => s.Id == employeeStatusVM.AddEmployeeStatus.ProjectId);

				if (project == null)
				{
					ToastService.ShowToast("Project not available", ToastType.Warning);
					return;
				}

				string projectName = project.Name;


				// The profile must also match a loaded profile, so an entry with no profile chosen
				// is not queued.
				var profile = employeeStatusVM.UpworkProfiles
					   .FirstOrDefault(s => s.Id == employeeStatusVM.AddEmployeeStatus.ProfileId);

				if (profile == null)
				{
					ToastService.ShowToast("Profile not available", ToastType.Warning);
					return;
				}

				string profileName = profile.Name;
				var selectedModule = employeeStatusVM.ProjectModules.FirstOrDefault(m => m.Id == employeeStatusVM.AddEmployeeStatus.ModuleId);
				// If the module is not found, the form keeps whatever ModuleName it already had.
				if (selectedModule != null)
				{
					employeeStatusVM.AddEmployeeStatus.ModuleName = selectedModule.Name;
				}

				// Reads UpdateEmployeeStatus, not the form entry, and returns without a toast when
				// that entry is a leave with project 0.
				if (employeeStatusVM.UpdateEmployeeStatus.MarkAsLeave && employeeStatusVM.UpdateEmployeeStatus.ProjectId == 0)
				{
					return;
				}

				if (!employeeStatusVM.AddEmployeeStatus.MarkAsLeave && employeeStatusVM.AddEmployeeStatus.ProjectId == 0 && string.IsNullOrEmpty(employeeStatusVM.AddEmployeeStatus.Memo))
				{
					return;
				}
				// An empty but non-null memo passes the earlier null check but fails here, so the
				// entry is neither queued nor reported.
				if (!employeeStatusVM.AddEmployeeStatus.MarkAsLeave && employeeStatusVM.AddEmployeeStatus.ProjectId != 0 && !string.IsNullOrEmpty(employeeStatusVM.AddEmployeeStatus.Memo))
				{
					// Same id on both records so DeleteFromAddStatus and GetStatusinAddByIdAsync
					// can find the pair.
					var mId = idCounter++;
					employeeStatusVM.MultipleEmployeeStatuses.Add(new EmployeeStatusModel
					{
						Id = mId,
						ProjectId = employeeStatusVM.AddEmployeeStatus.ProjectId,
						ModuleId = employeeStatusVM.AddEmployeeStatus.ModuleId,
						ModuleName = employeeStatusVM.AddEmployeeStatus.ModuleName,
						ProfileName = profileName,
						ProfileId = employeeStatusVM.AddEmployeeStatus.ProfileId,
						Memo = employeeStatusVM.AddEmployeeStatus.Memo,
						UpworkHours = employeeStatusVM.AddEmployeeStatus.UpworkHours,
						FixedHours = employeeStatusVM.AddEmployeeStatus.FixedHours,
						OfflineHours = employeeStatusVM.AddEmployeeStatus.OfflineHours,
						Date = employeeStatusVM.AddEmployeeStatus.Date,
						UpdatedClient = employeeStatusVM.AddEmployeeStatus.UpdatedClient,
						IsSVNUpdated = employeeStatusVM.AddEmployeeStatus.IsSVNUpdated,
						MarkAsLeave = employeeStatusVM.AddEmployeeStatus.MarkAsLeave
					});

					employeeStatusVM.ShowMultipleStatus.Add(new MyStatusModel
					{
						Id = mId,
						ProjectName = projectName,
						ModuleId = employeeStatusVM.AddEmployeeStatus.ModuleId,
						ModuleName = employeeStatusVM.AddEmployeeStatus.ModuleName,
						ProfileName = profileName,
						Memo = employeeStatusVM.AddEmployeeStatus.Memo,
						UpworkHours = employeeStatusVM.AddEmployeeStatus.UpworkHours.Value,
						FixedHours = employeeStatusVM.AddEmployeeStatus.FixedHours.Value,
						OfflineHours = employeeStatusVM.AddEmployeeStatus.OfflineHours.Value,
						Date = employeeStatusVM.AddEmployeeStatus.Date,
						displayFixedHours = FormatTime(employeeStatusVM.AddEmployeeStatus.FixedHours.GetValueOrDefault()),
						displayOfflineHours = FormatTime(employeeStatusVM.AddEmployeeStatus.OfflineHours.GetValueOrDefault()),
						displayUpworkHours = FormatTime(employeeStatusVM.AddEmployeeStatus.UpworkHours.GetValueOrDefault()),
					});
					// After queuing, the form, the hour strings, the date and the error flag are
					// all reset for the next entry.
					employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
					employeeStatusVM.DisplayHours = new DisplayHours();
					currentDate = DateTime.Now;
					showValidationError = false;
					StateHasChanged();
				}
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in AddMoreStatus");
			}
			// Runs after the try block as well, so a caught exception still re-renders.
			StateHasChanged();


		}
		/// <summary>
		/// Copies the given entry into the queue under a new id and clears the form. No display row
		/// is added, so this entry does not appear in ShowMultipleStatus.
		/// </summary>
		private async Task AddToMultipleStatus(EmployeeStatusModel employeeStatusModel)
		{
			try
			{
				if (employeeStatusModel != null)
				{
					employeeStatusVM.MultipleEmployeeStatuses.Add(new EmployeeStatusModel
					{
						Id = idCounter++,
						ProjectId = employeeStatusModel.ProjectId,
						ModuleId = employeeStatusModel.ModuleId,
						ModuleName = employeeStatusModel.ModuleName,
						ProfileName = employeeStatusModel.ProfileName,
						ProfileId = employeeStatusModel.ProfileId,
						Memo = employeeStatusModel.Memo,
						UpworkHours = employeeStatusModel.UpworkHours,
						OfflineHours = employeeStatusModel.OfflineHours,
						FixedHours = employeeStatusModel.FixedHours,
						Date = employeeStatusModel.Date,
						UpdatedClient = employeeStatusModel.UpdatedClient,
						IsSVNUpdated = employeeStatusModel.IsSVNUpdated,
						MarkAsLeave = employeeStatusModel.MarkAsLeave,
					});
					employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
				}
				else
				{
					ToastService.ShowToast("Error in Adding Multiple Status", ToastType.Failure);
				}
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in AddToMultipleStatus");
			}
		}

		/// <summary>
		/// Toggles the form between a leave template and a blank entry. Turning leave on needs the
		/// queue to have nothing for the current date. For example, with one work entry queued for
		/// today, the template is built and then replaced by a blank form, with a warning.
		/// </summary>
		public async Task MarkAsLeave()
		{
			try
			{
				if (showValidationError)
				{
					showValidationError = false;
				}

				// Compared as "yyyy-MM-dd" strings, so queued dates must be in that format to
				// match.
				List<EmployeeStatusModel> StatusForToday = employeeStatusVM.MultipleEmployeeStatuses
			  .Where(status => status.Date == currentDate.ToString("yyyy-MM-dd")).ToList(); ;

				bool hasLeaveStatusForToday = StatusForToday.Any(status => status.MarkAsLeave);

				if (hasLeaveStatusForToday)
				{

					employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
					ToastService.ShowToast("A leave status for today has already been added", ToastType.Warning);
					return;
				}

				// Flipped before the second check, so it also changes when that check rejects the
				// switch.
				onLeave = !onLeave;

				// A form already marked as leave is cleared, which turns leave off.
				if (employeeStatusVM.AddEmployeeStatus.MarkAsLeave)
				{
					employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
				}
				else
				{
					employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel
					{
						ApplicationUsersId = UserId,
						Date = currentDate.ToString("yyyy-MM-dd"),
						MarkAsLeave = true,
						ProfileId = 0,
						ProjectId = 0,
						ModuleId = "0",
						UpworkHours = 0,
						FixedHours = 0,
						OfflineHours = 0,
						Memo = "",
					};
				}

				// Only applies when switching on, because the blank form built when switching off
				// has MarkAsLeave false.
				if (StatusForToday.Any() && employeeStatusVM.AddEmployeeStatus.MarkAsLeave)
				{
					employeeStatusVM.AddEmployeeStatus = new EmployeeStatusModel();
					ToastService.ShowToast("A leave status for today has already been added", ToastType.Warning);
					return;
				}
				StateHasChanged();
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in MarkAsLeave");
			}
		}

		/// <summary>
		/// Loads one queued entry into the form for editing. If the form already holds an entry
		/// with an Id, that entry is first pushed back into both lists before the chosen one is
		/// taken. A fresh form, with Id 0, is replaced without saving its contents. With statusId
		/// 0, the row at Index in the display list is used instead.
		/// </summary>
		private async Task GetStatusinAddByIdAsync(int statusId, int Index)
		{
			try
			{


				if (statusId != 0 && employeeStatusVM.AddEmployeeStatus?.Id != 0)
				{
					// The form's project must be in the loaded list, because its Name is read
					// next; otherwise the exception is caught and shown as a toast.
					var project = employeeStatusVM.Projects
							   .FirstOrDefault(s => s.Id == employeeStatusVM.AddEmployeeStatus.ProjectId);
					string projectName = project.Name;

					employeeStatusVM.AddEmployeeStatus.ModuleName = (employeeStatusVM.ProjectModules
					   .FirstOrDefault(m => m.Id == employeeStatusVM.AddEmployeeStatus.ModuleId)
					   ?.Name ?? string.Empty);


					employeeStatusVM.AddEmployeeStatus.Date = FormatDate(employeeStatusVM.AddEmployeeStatus.Date);
					employeeStatusVM.ShowMultipleStatus.Add(new MyStatusModel
					{
						Id = employeeStatusVM.AddEmployeeStatus.Id,
						ProjectId = employeeStatusVM.AddEmployeeStatus.ProjectId,
						ProjectName = projectName,
						ModuleId = employeeStatusVM.AddEmployeeStatus.ModuleId,
						ModuleName = employeeStatusVM.AddEmployeeStatus.ModuleName,
						ProfileName = employeeStatusVM.AddEmployeeStatus.ProfileName,
						ProfileId = employeeStatusVM.AddEmployeeStatus.ProfileId,
						Memo = employeeStatusVM.AddEmployeeStatus.Memo,
						UpworkHours = employeeStatusVM.AddEmployeeStatus.UpworkHours.GetValueOrDefault(),
						OfflineHours = employeeStatusVM.AddEmployeeStatus.OfflineHours.GetValueOrDefault(),
						FixedHours = employeeStatusVM.AddEmployeeStatus.FixedHours.GetValueOrDefault(),
						Date = employeeStatusVM.AddEmployeeStatus.Date,
						UpdatedClient = employeeStatusVM.AddEmployeeStatus.UpdatedClient,
						IsSVNUpdated = employeeStatusVM.AddEmployeeStatus.IsSVNUpdated,
						MarkAsLeave = employeeStatusVM.AddEmployeeStatus.MarkAsLeave,
						displayFixedHours = FormatTime(employeeStatusVM.AddEmployeeStatus.FixedHours.GetValueOrDefault()),
						displayOfflineHours = FormatTime(employeeStatusVM.AddEmployeeStatus.OfflineHours.GetValueOrDefault()),
						displayUpworkHours = FormatTime(employeeStatusVM.AddEmployeeStatus.UpworkHours.GetValueOrDefault()),
					});
					employeeStatusVM.MultipleEmployeeStatuses.Add(new EmployeeStatusModel
					{
						Id = employeeStatusVM.AddEmployeeStatus.Id,
						ProjectId = employeeStatusVM.AddEmployeeStatus.ProjectId,
						ModuleId = employeeStatusVM.AddEmployeeStatus.ModuleId,
						ModuleName = employeeStatusVM.AddEmployeeStatus.ModuleName,
						ProfileName = employeeStatusVM.AddEmployeeStatus.ProfileName,
						ProfileId = employeeStatusVM.AddEmployeeStatus.ProfileId,
						Memo = employeeStatusVM.AddEmployeeStatus.Memo,
						UpworkHours = employeeStatusVM.AddEmployeeStatus.UpworkHours.GetValueOrDefault(),
						OfflineHours = employeeStatusVM.AddEmployeeStatus.OfflineHours.GetValueOrDefault(),
						FixedHours = employeeStatusVM.AddEmployeeStatus.FixedHours.GetValueOrDefault(),
						Date = employeeStatusVM.AddEmployeeStatus.Date,
						UpdatedClient = employeeStatusVM.AddEmployeeStatus.UpdatedClient,
						IsSVNUpdated = employeeStatusVM.AddEmployeeStatus.IsSVNUpdated,
						MarkAsLeave = employeeStatusVM.AddEmployeeStatus.MarkAsLeave,
					});

					//set default value
					var sss = employeeStatusVM.MultipleEmployeeStatuses.FirstOrDefault(a => a.Id == statusId);
					// The form now holds the same object that was in the queue, and
					// DeleteFromAddStatus then takes it out of both lists.
					employeeStatusVM.AddEmployeeStatus = sss;
					currentDate = DateTime.Parse(sss.Date);
					employeeStatusVM.DisplayHours.fixedHours = FormatTime(sss.FixedHours.GetValueOrDefault());
					employeeStatusVM.DisplayHours.upworkHours = FormatTime(sss.UpworkHours.GetValueOrDefault());
					employeeStatusVM.DisplayHours.offlineHours = FormatTime(sss.OfflineHours.GetValueOrDefault());
					await DeleteFromAddStatus(statusId);

				}
				else if (statusId != 0)
				{
					//get data and set default values 
					var status = employeeStatusVM.MultipleEmployeeStatuses.FirstOrDefault(a => a.Id == statusId);
					// The form's previous contents are dropped and the chosen queued entry takes
					// its place.
					employeeStatusVM.AddEmployeeStatus = status;
					currentDate = DateTime.Parse(status.Date);
					employeeStatusVM.DisplayHours.fixedHours = FormatTime(status.FixedHours.GetValueOrDefault());
					employeeStatusVM.DisplayHours.upworkHours = FormatTime(status.UpworkHours.GetValueOrDefault());
					employeeStatusVM.DisplayHours.offlineHours = FormatTime(status.OfflineHours.GetValueOrDefault());
					await DeleteFromAddStatus(statusId);
				}
				else
				{

					//get data and set default values for mulitple status
					var status = employeeStatusVM.ShowMultipleStatus[Index];
					// Built from the display row because this path has no id to find the queued
					// entry by.
					var sss = new EmployeeStatusModel
					{
						Id = status.Id,
						ApplicationUsersId = status.ApplicationUsersId,
						ProjectId = status.ProjectId,
						ModuleId = status.ModuleId,
						ModuleName = status.ModuleName,
						ProfileName = status.ProfileName,
						ProfileId = status.ProfileId,
						Memo = status.Memo,
						UpworkHours = status.UpworkHours,
						FixedHours = status.FixedHours,
						OfflineHours = status.OfflineHours,
						Date = status.Date,
						UpdatedClient = status.UpdatedClient,
						IsSVNUpdated = status.IsSVNUpdated,
						MarkAsLeave = status.MarkAsLeave,
					};

					//keep every other status apart from the one being edited
					employeeStatusVM.MultipleEmployeeStatuses = new List<EmployeeStatusModel>();
					// The queue is rebuilt from the remaining display rows, so after this both
					// lists hold the same entries.
					employeeStatusVM.ShowMultipleStatus.RemoveAt(Index);
					employeeStatusVM.ShowMultipleStatus.ForEach(s =>
					{
						var ts = new EmployeeStatusModel()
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
							OfflineHours = s.OfflineHours,
							FixedHours = s.FixedHours,
							Date = s.Date,
							UpdatedClient = s.UpdatedClient,
							IsSVNUpdated = s.IsSVNUpdated,
							MarkAsLeave = s.MarkAsLeave
						};
						employeeStatusVM.MultipleEmployeeStatuses.Add(ts);
					});

					//set default values again
					employeeStatusVM.AddEmployeeStatus = sss;

					//convert hour formats
					var time = FormatTime(employeeStatusVM.AddEmployeeStatus.OfflineHours.Value);

					double parselTime = ParseTimeString(time);

					employeeStatusVM.AddEmployeeStatus.OfflineHours = parselTime;
					employeeStatusVM.DisplayHours.offlineHours = time.ToString();


					var time1 = FormatTime(employeeStatusVM.AddEmployeeStatus.UpworkHours.Value);

					double parselTime1 = ParseTimeString(time1);

					employeeStatusVM.AddEmployeeStatus.UpworkHours = parselTime1;
					employeeStatusVM.DisplayHours.upworkHours = time1.ToString();


					var time2 = FormatTime(employeeStatusVM.AddEmployeeStatus.FixedHours.Value);

					double parselTime2 = ParseTimeString(time2);

					employeeStatusVM.AddEmployeeStatus.FixedHours = parselTime2;
					employeeStatusVM.DisplayHours.fixedHours = time2.ToString();


					// Loads the modules of the entry's project so its module can be shown in the
					// module list.
					await GetProjectModuleById((int)status.ProjectId);
					currentDate = DateTime.Parse(status.Date);
					// The display strings are written again from the display row, giving the same
					// text as the round trip above.
					employeeStatusVM.DisplayHours.fixedHours = FormatTime(status.FixedHours);
					employeeStatusVM.DisplayHours.upworkHours = FormatTime(status.UpworkHours);
					employeeStatusVM.DisplayHours.offlineHours = FormatTime(status.OfflineHours);
				}

				StateHasChanged();
			}
			catch (Exception ex)
			{

				HandleException(ex, "Error in GetStatusinAddByIdAsync");
			}
		}

		/// <summary>
		/// Turns "HH:mm" back into the stored form; for example, "07:30" becomes 7.3. Null returns
		/// 0, and any parse error is rethrown as a FormatException with a fixed message.
		/// </summary>
		private double ParseTimeString(string timeString)
		{
			try
			{
				// Replace colon with a dot for proper conversion
				if (timeString != null)
				{
					var convertedTime = timeString.Replace(':', '.');

					// Convert to double
					double parsedTime = double.Parse(convertedTime);

					return parsedTime;
				}
				return 0;
			}
			catch (Exception )
			{
				// Handle any parsing exceptions
				throw new FormatException("The input string was not in a correct format.");
			}
		}


		/// <summary>
		/// Fetches only while the project list is empty, so later calls reuse it. A response with a
		/// null Model leaves the list as it was.
		/// </summary>
		private async Task GetProjectsList()
		{
			try
			{
				if (employeeStatusVM.Projects.Count == 0)
				{
					ResponseModel1<List<ProjectAssignedDetail>> response = await employeeStatusService.GetProjectList();
					if (response.Model != null)
					{
						employeeStatusVM.Projects = response.Model;
					}
				}
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in GetProjectsList");
			}
		}



		/// <summary>
		/// Fetches on every call. A non-null response stores its Model even when that Model is
		/// null; only a null response raises the failure toast.
		/// </summary>
		private async Task GetUpworkProfilesAsync()
		{
			try
			{
				ResponseModel1<List<SelectList>> response = await employeeStatusService.GetUpworkProfileList();
				if (response != null)
				{
					employeeStatusVM.UpworkProfiles = response.Model;
				}
				else
				{
					ToastService.ShowToast("Upwork Profiles are not loaded", ToastType.Failure);
				}
			}
			catch (Exception ex)
			{
				IsLoading = false;
				HandleException(ex, "Error in LoadUpworkProfilesAsync");
			}
		}

		/// <summary>
		/// A non-empty list replaces ProjectModules. An empty or null list sets the error styling,
		/// shows an information toast and clears the modules. A null response only raises a failure
		/// toast and leaves the modules unchanged.
		/// </summary>
		private async Task GetProjectModuleById(int projectID)
		{
			try
			{
				ResponseModel1<List<SelectListWithString>> response = await employeeStatusService.GetProjectModuleByProject(projectID);
				if (response != null)
				{
					if (response.Model != null && response.Model.Any())
					{
						employeeStatusVM.ProjectModules = response.Model;
					}
					else
					{
						IsErrorClass = true;
						StateHasChanged();
						ToastService.ShowToast("No project Modules found. Please Ask Your TL to create a module", ToastType.Information);
						employeeStatusVM.ProjectModules = new List<SelectListWithString>();
					}

				}
				else
				{
					ToastService.ShowToast("Error: Unable to retrieve project modules or unauthorized access", ToastType.Failure);

				}
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in GetProjectModuleById");
			}
		}
		/// <summary>
		/// Parses with the current culture and rewrites the date as "yyyy-MM-dd", so dates compare
		/// the same way everywhere in the component.
		/// </summary>
		private string FormatDate(string date)
		{
			return Convert.ToDateTime(date).ToString("yyyy-MM-dd");
		}

		/// <summary>
		/// Clears the module error styling first. An id that parses but matches no project is
		/// ignored without a toast; text that does not parse raises a failure toast.
		/// </summary>
		private async Task OnProjectChanged(ChangeEventArgs e)
		{
			try
			{
				IsErrorClass = false;
				if (e?.Value != null)
				{

					if (int.TryParse(e.Value.ToString(), out int projectId))
					{
						var selectedProject = employeeStatusVM.Projects.Find(p => p.Id == projectId);
						if (selectedProject != null)
						{
							projectBillingStatus = selectedProject.Isbilling;
							await GetProjectModuleById(projectId);
						}
					}
					else
					{
						ToastService.ShowToast($"Invalid project ID format: {e.Value}", ToastType.Failure);
					}
					StateHasChanged();
				}
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in OnProjectChanged");
			}
		}

		/// <summary>
		/// Removes the matching entry from both lists. The display row is removed only when a queue
		/// entry with that id exists. Ids of 0 or less raise a failure toast.
		/// </summary>
		private async Task DeleteFromAddStatus(int statusId)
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
					ToastService.ShowToast($"Error in Delete From AddStatus {statusId}.", ToastType.Failure);
				}
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in DeleteFromAddStatus");
			}
		}

		/// <summary>
		/// Stores the id and opens the modal. The server delete happens only in YesButtonClick.
		/// </summary>
		private async Task ConfirmDeleteStatus(int statusId)
		{
			try
			{
				if (statusId > 0)
				{
					this.statusId = statusId;
					ShowDeleteConfirmationModal = true;
				}
				else
				{
					ToastService.ShowToast($"Invalid clientId {statusId}", ToastType.Failure);
				}
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error confirming delete: " + ex.Message);
			}
		}
		/// <summary>
		/// async void, so callers do not await it; it renders by itself when the delete finishes.
		/// On success the modal closes and the stored id goes back to 0; on failure the modal
		/// closes and the id is kept.
		/// </summary>
		private async void YesButtonClick()
		{
			try
			{
				var response = await employeeStatusService.DeleteEmployeeStatusById(statusId);
				if (response.Model == true)
				{
					ShowDeleteConfirmationModal = false;
					// The whole response object is passed to ShowToast here, not a message string.
					ToastService.ShowToast(response, ToastType.Warning);
					statusId = 0;
				}
				else
				{
					ShowDeleteConfirmationModal = false;
				}
				StateHasChanged();
			}
			catch (Exception ex)
			{
				StateHasChanged();
				HandleException(ex, "Error in YesButtonClick");
			}
		}

		private void OnCloseClick()
		{
			try
			{
				// Toggles rather than closes; the Close button flips it.
				ShowDeleteConfirmationModal = !ShowDeleteConfirmationModal;
				StateHasChanged();
			}
			catch (Exception ex)
			{
				HandleException(ex, "Error in OnCloseClick");
			}
		}

		/// <summary>
		/// Shows only the given text as a failure toast; the exception object itself is not used.
		/// </summary>
		private void HandleException(Exception ex, string errorMessage)
		{
			ToastService.ShowToast(errorMessage, ToastType.Failure);
		}

		/// <summary>
		/// Renders stored hours as "HH:mm", treating the two digits after the point as minutes,
		/// e.g. 7.05 -&gt; "07:05" and 12.3 -&gt; "12:30". Zero or negative values give "00:00".
		/// The number is formatted with the invariant culture before splitting on '.'.
		/// </summary>
		private string FormatTime(double time)
		{
			if (time > 0)
			{
				// Convert the time to a string with two decimal places
				string[] parts = time.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture).Split('.');

				// Get the hours part and pad with zeros if necessary
				string hoursPart = parts[0];
				// Hours have no upper limit; for example, 25.5 gives "25:50".
				int hoursValue = int.Parse(hoursPart);
				string formattedHours = hoursValue < 10
					? $"0{hoursValue}"
					: hoursValue.ToString();

				// Get the minutes part and pad with zeros if necessary
				string minutesPart = parts.Length > 1 ? parts[1].PadRight(2, '0').Substring(0, 2) : "00";
				string formattedMinutes = minutesPart;

				// Combine the formatted hours and minutes
				string formattedTime = formattedHours + ":" + formattedMinutes;

				return formattedTime;
			}
			else
			{

				return "00:00";
			}
		}
		#endregion
	}
}
