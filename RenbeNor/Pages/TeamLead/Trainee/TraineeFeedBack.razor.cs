/*
 * Blazor page where a team lead works on one trainee, identified by the route Id, and everything
 * it loads or edits lives in the shared traineeFeedbackVM. On initialization it resolves the
 * lead's user and department ids, then loads the trainee's monthly feedback and status list, the
 * profile and technology list, and the salary and performance option lists. Add, update and delete
 * feedback handlers call the feedback service and reload the feedback list after a success. The
 * award handler relies on BadgeId having been set first by GetUserBadgeId. The add and update
 * handlers close their off-canvas panels through jsInterop, which exists only after the first
 * render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.JSInterop;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.ITrainee;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interop.JsInterop;
using RenbeNor.Domain.Models.Tooltip;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Domain.ViewModels.Trainee;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Common;

namespace RenbeNor.Pages.TeamLead.Trainee
{
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route($"/Traineefeedback/Profile/{{Id}}")]
    public partial class TraineeFeedBack : ComponentBase
    {
        #region Inject
        [Inject]
        private IJSRuntime jSRuntime { get; set; }
        [Inject]
        private AuthenticationStateProvider authenticationStateProvider { get; set; }
        [Inject]
        protected ITraineeFeedbackService traineeFeedbackService { get; set; }
        [Inject]
        private IUserProfileService userProfileService { get; set; }
        [Inject]
        private IEmployeeStatusService employeeStatusService { get; set; }
        [Inject]
        private ToastService ToastService { get; set; }
        #endregion

        #region Declaration
        /// <summary>
        /// Route value holding the trainee's user id; every service call sends it as
        /// ApplicationUserId, UserId or UserProfileID.
        /// </summary>
        [Parameter]
        public string Id { get; set; }
        /// <summary>
        /// Set by GetUserBadgeId and read by AddAssignAward when it builds the award request.
        /// </summary>
        public int BadgeId { get; set; }
        /// <summary>
        /// Today's date as a yyyy-MM-dd string, fixed when the component is constructed.
        /// </summary>
        public string assessmentMonth { get; set; } = DateTime.Now.ToString("yyyy-MM-dd");
        public int SelectedValue { get; set; }
        private string teamLeadId { get; set; }
        private int departmentId { get; set; }
        private string? technologyName { get; set; }
        ElementReference addTraineeFeedbackModelRef;
        ElementReference updateTraineeFeedbackModelRef;
        /// <summary>
        /// Switched by OnFeedBackTypeChange.
        /// </summary>
        private bool ShowPerformaceFeedbackForm { get; set; }  = false;
        private TraineeFeedbackVM traineeFeedbackVM = new TraineeFeedbackVM();
        /// <summary>
        /// Null until the first render completes.
        /// </summary>
        private JSInterop jsInterop { get; set; }
        #endregion

        #region Override

        /// <summary>
        /// The JS wrapper is built here and not in OnInitializedAsync because JS interop is only
        /// reliably available once the component has rendered.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            try
            {
                if (firstRender)
                {
                    jsInterop = new JSInterop(jSRuntime);
                    // Runs after the initial loads have begun, so the add form's month defaults to
                    // the current moment.
                    traineeFeedbackVM.addMonthlyFeedback.AssessmentMonth = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        protected override async Task OnInitializedAsync()
        {
            // The user and department lookups run first because the feedback and profile requests
            // below need departmentId.
            teamLeadId = await Helper.GetUserIdAsync(authenticationStateProvider);
            string DepartmentId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);

            // Convert.ToInt32 gives 0 for a null string and throws for non-numeric text; nothing
            // in this method catches that.
            this.departmentId = Convert.ToInt32(DepartmentId);

            // The four loads are awaited one after another, each calling StateHasChanged so the
            // page fills in step by step.
            await GetMonthlyTraineeFeedback();
            await GetTraineeDetailsById();
            await GetSalaryList();
            await GetPerformanceList();
        }
        #endregion

        #region Method
		/// <summary>
		/// Stamps the trainee id on the add model and saves it; a returned Model above 0 counts as
		/// success. On failure the form data is kept so the lead can correct it and resubmit.
		/// </summary>
		public async Task AddTraineeFeedbackByTL()
		{
			traineeFeedbackVM.addMonthlyFeedback.ApplicationUserId = Id;
			var response = await traineeFeedbackService.AddMonthlyFeedbackAsync(traineeFeedbackVM.addMonthlyFeedback);

			// Check if the model has a valid ID (greater than 0) to indicate success
			if (response.Model > 0)
			{
				// Close the Offcanvas modal
				await jsInterop.CloseOffCanvas(addTraineeFeedbackModelRef);

				// display a success message
				ToastService.ShowToast(response.Message, ToastType.Success);

				// Reload the trainee feedback
				await GetMonthlyTraineeFeedback();

				// Reset the form model
				traineeFeedbackVM.addMonthlyFeedback = new();
			}
			else
			{
				// Show an error message if the response model is not valid
				ToastService.ShowToast(response.Message, ToastType.error);
			}
			// Re-renders in both branches so the toast and any form reset show at once.
			StateHasChanged();
		}

		/// <summary>
		/// Loads one feedback record into the update model, or an empty model if none comes back,
		/// then marks the performance option that matches it. For example, a record with
		/// Performance 3 selects the item whose Value is "3" and clears every other item.
		/// </summary>
		private async Task GetMonthlyTraineeFeedbackById(int feedbackId)
        {
            try
            {
                
                var response = await traineeFeedbackService.GetMonthlyTraineeFeedbackByIdAsync(feedbackId, Id);
                traineeFeedbackVM.updateMonthlyFeedback = response.Model ?? new();

                // Set the selected performance value
                foreach (var item in traineeFeedbackVM.performanceList)
                {
                    // When no record is returned, the selection flags stay as they were.
                    if (response.Model != null)
                        item.Selected = response.Model.Performance == Convert.ToInt32(item.Value);
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        /// <summary>
        /// Same flow as the add handler, but the update model is kept after success rather than
        /// replaced.
        /// </summary>
        public async Task UpdateMonthlyFeedbackByTL()
        {
            traineeFeedbackVM.updateMonthlyFeedback.ApplicationUserId = Id;
            var response = await traineeFeedbackService.UpdateTraineeMonthlyFeedbackAsync(traineeFeedbackVM.updateMonthlyFeedback);
            if (response.Model>0)
            {
                // Close the Offcanvas
                await jsInterop.CloseOffCanvas(updateTraineeFeedbackModelRef);
                ToastService.ShowToast(response.Message, ToastType.Success);

                //Reload the feedback
                await GetMonthlyTraineeFeedback();
            }
            else
            {
                ToastService.ShowToast(response.Message, ToastType.error);
            }
            StateHasChanged();
        }

        /// Method is used to Get employee status list by id
        private async Task GetMonthlyTraineeFeedback()
        {
            try
            {
                // The status request filters only by the trainee's profile id; both date bounds
                // are sent as empty strings.
                var statusRequest = new RequestStatusForDays()
                {
                    FromDate = "",
                    ToDate = "",
                    UserProfileID = Id
                };
                var response = await traineeFeedbackService.GetMonthlyTraineeFeedbackAsync(Id, departmentId);
                var traineeStatusList = await employeeStatusService.GetEmployeeStatusList(statusRequest);

                // A null Model leaves the previously loaded statuses in place; the feedback list
                // below follows the same rule.
                if (traineeStatusList.Model != null)
                {
                    traineeFeedbackVM.employeeStatuses = traineeStatusList.Model.results ?? new List<EmployeeStatusModel>();
                }

                if (response.Model != null)
                { 
                        traineeFeedbackVM.monthlyTraineeFeedbacks = response.Model ?? new List<Domain.Models.Trainee.TraineeFeedback>();
                    
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        /// <summary>
        /// A null Model becomes an empty list, so the markup can always loop over performanceList;
        /// GetSalaryList does the same for salaryList.
        /// </summary>
        public async Task GetPerformanceList()
        {
            var response = await traineeFeedbackService.GetPerformanceListAsync();
            traineeFeedbackVM.performanceList = response.Model ?? new List<Domain.Common.ListItemModel>();
            StateHasChanged();
        }
        public async Task GetSalaryList()
        {
            var response = await traineeFeedbackService.GetSalaryListAsync();
            traineeFeedbackVM.salaryList = response.Model ?? new List<Domain.Common.ListItemModel>();
            StateHasChanged();
            
        }
        /// <summary>
        /// Also loads the technology list that GetTechnologyById searches.
        /// </summary>
        private async Task GetTraineeDetailsById()
        {
            try
            {
                var response = await userProfileService.GetEmployeeProfileById(Id, departmentId);
                traineeFeedbackVM.traineeProfileDetails = response.Model ?? new EmployeeProfileDto();
                var technologies = await userProfileService.GetTechnologiesAsync();
                traineeFeedbackVM.Technologies = technologies.Model ?? new List<Domain.Models.Technology.SelectList>();
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        /// <summary>
        /// Turns a numeric technology id stored as text into its name. For example, "4" returns the
        /// Name of the entry with Id 4, while an empty, non-numeric or unknown value returns an
        /// empty string.
        /// </summary>
        private string GetTechnologyById(string technology)
        {
            // This local hides the field of the same name, so the field is never changed here.
            string technologyName = string.Empty;
            if (!string.IsNullOrEmpty(technology))
            {
                int techId;
                if (int.TryParse(technology, out techId))
                {
                    var tech = traineeFeedbackVM.Technologies.FirstOrDefault(i => i.Id == techId);
                    if (tech != null)
                    {
                        technologyName = tech.Name; // Use the Name property
                    }
                }
            }

            return technologyName;
        }
        /// <summary>
        /// Has no awaits, so it finishes synchronously and only records the chosen badge.
        /// </summary>
        private async Task GetUserBadgeId(int id)
        {
            BadgeId = id;
            StateHasChanged();
        }

        /// <summary>
        /// Ids of 0 or below are rejected before any service call. Only a Model of true produces
        /// the success toast and the list reload.
        /// </summary>
        private async Task DeleteFeedbackByFeedBackId(int feedBackId)
        {
            if (feedBackId > 0)
            {
                var response = await traineeFeedbackService.DeleteFeedbackFormAsync(feedBackId);
                if (response.Model == true)
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    await GetMonthlyTraineeFeedback();
                }
            }
            else
                ToastService.ShowToast($"Invalid feedBackId {feedBackId}.", ToastType.error);
            StateHasChanged();
        }
        /// <summary>
        /// Sends the trainee id and the BadgeId chosen earlier; a non-null Model counts as success.
        /// The profile is then fetched again so the page shows the new award, and the award form
        /// model is replaced.
        /// </summary>
        private async Task AddAssignAward()
        {
            try
            {
                traineeFeedbackVM.assignAwardModel.UserId = Id;
                traineeFeedbackVM.assignAwardModel.BadgeId = BadgeId;
                var response = await userProfileService.AddAssignAwardAsync(traineeFeedbackVM.assignAwardModel);
                if (response.Model != null)
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                    await GetTraineeDetailsById();
                    traineeFeedbackVM.assignAwardModel = new();
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.error);
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }

        }
       
        /// <summary>
        /// Makes the performance checkboxes act as one choice. addOrUpdate picks the target model:
        /// true writes the add form, false writes the update form. For example, checking the item
        /// with Value "2" sets Performance to 2 and clears every other item.
        /// </summary>
        private async Task OnCheckboxChanged(ChangeEventArgs e, ListItemModel changedModel, Boolean addOrUpdate = true)
        {
            try
            {
                // The cast throws if the event value is not a bool; the catch below turns that
                // into an error toast.
                changedModel.Selected = (bool)e.Value;

                // Set the corresponding performance property based on the flag
                if (addOrUpdate)
                    traineeFeedbackVM.addMonthlyFeedback.Performance = Convert.ToInt32(changedModel.Value);
                else if (!addOrUpdate)
                    traineeFeedbackVM.updateMonthlyFeedback.Performance = Convert.ToInt32(changedModel.Value);

                // Deselect other checkboxes
                foreach (var item in traineeFeedbackVM.performanceList)
                {
                    // Compares references, so only the exact list item that raised the event keeps
                    // its state.
                    if (item != changedModel)
                    {
                        item.Selected = false;
                    }
                }

                // Ensure Blazor re-renders the component after state change
                await InvokeAsync(StateHasChanged);
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }

        /// <summary>
        /// Value 1 hides the performance form and 2 shows it; any other number leaves it unchanged,
        /// and non-numeric input throws and is shown as a toast.
        /// </summary>
        private async Task OnFeedBackTypeChange(ChangeEventArgs e)
        {
            try
            {
                var feedback = Convert.ToInt32(e.Value);
                if (feedback == 1)
                {
                    ShowPerformaceFeedbackForm = false;
                }
                else if (feedback == 2)
                {
                    ShowPerformaceFeedbackForm = true;
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.error);
            }
        }
        #endregion
    }
}
