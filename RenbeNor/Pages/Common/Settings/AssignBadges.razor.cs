/*
 * Admin page with a month picker and an "Assign badge" button. The button sends the picked month
 * and year, together with the department currently selected in the shared AdminService, to the
 * setting service and shows the reply as a toast. The picker reports each new date through
 * HandleDateChanged, which stores it in SelectedDate and redraws so the picker receives it back as
 * CurrentMonth. As on the other settings pages, a handler can be attached to
 * AdminService.OnChange; it re-checks the IsAdminPMHOD policy before redrawing.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using RenbeNor.Components.DatePicker;
using static RenbeNor.Domain.ViewModels.SettingVM;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Layout.Manager;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.ISetting;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Department;
using RenbeNor.Infrastructure.Services.ToastService;

namespace RenbeNor.Pages.Common.Settings
{
    [Route("/Setting/AssignBadges")]
    [Authorize(Policy = "IsAdminPMHOD")]
    [Layout(typeof(_managerLayout))]
    public class AssignBadges : ComponentBase
    {
        [Inject] private ISettingService settingService {  get; set; }
        [Inject] private AuthenticationStateProvider authenticationStateProvider { get; set; } = null!;
        [Inject] private ToastService ToastService { get; set; } = default!;
		[Inject] private AdminService adminService { get; set; } = default!;
		[Inject] private IAuthorizationService AuthorizationService { get; set; } = null!;
		private AuthorizationResult _AuthorizationResult;
		[CascadingParameter(Name = "ManagerId")] public string managerId { get; set; } = default!;
		private int DeptId { get; set; }
		/// <summary>
		/// Starts at the current local time, so until the user picks something the badge request
		/// targets the current month and year.
		/// </summary>
		private DateTime SelectedDate = DateTime.Now;
		private bool shouldRender = true;
        /// <summary>
        /// Being async void, this is wrapped as a plain Action, so the click callback cannot await
        /// it or observe its exceptions; the try/catch is what turns any failure into an error
        /// toast.
        /// </summary>
        private async void AssignBadge()
        {                        
            try
            {
                string DeptId = await Helper.GetDepartmentIdAsync(authenticationStateProvider);
                // Only Month and Year are copied from SelectedDate, so any two days in the same
                // month produce the same request; the department comes from adminService, and
                // Convert.ToInt32 maps a null selection to 0.
                AssignBadge assignBadgerequest = new AssignBadge
                {
                    Month = SelectedDate.Month,
                    Year = SelectedDate.Year,
                    DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent)
                };
                var response = await settingService.AssignBadge(assignBadgerequest);
                // A null Model means the assignment failed; the service's Message is then shown as
                // an error and the method stops.
                if (response.Model == null)
                {
                    ToastService.ShowToast(response.Message, ToastType.Error);
                    return;
                }
                else
                {
                    ToastService.ShowToast(response.Message, ToastType.Success);
                }
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
		/// <summary>
		/// Stores the picked date and redraws so MonthYearPicker is given the new value as
		/// CurrentMonth on the next render.
		/// </summary>
		private async Task HandleDateChanged(DateTime newDate)
		{
			SelectedDate = newDate;
			await InvokeAsync(StateHasChanged);

		}
		/// <summary>
		/// Each call subscribes one more handler to adminService.OnChange, so repeated calls make
		/// every change event run HandleOnChange repeatedly.
		/// </summary>
		private async Task ChangeEventAsync()
		{
			adminService.OnChange += async () => await HandleOnChange();
		}

		protected override bool ShouldRender()
		{
			return shouldRender;
		}

		/// <summary>
		/// The page is redrawn only when the current user still passes IsAdminPMHOD; InvokeAsync
		/// moves the redraw onto the component's dispatcher because the event does not come from
		/// Blazor.
		/// </summary>
		private async Task HandleOnChange()
		{
			var authState = await authenticationStateProvider.GetAuthenticationStateAsync();
			var user = authState.User;
			_AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
			if (_AuthorizationResult.Succeeded)
			{
				await InvokeAsync(() =>
				{
					StateHasChanged();
				});
			}
		}
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "row");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "col-xl-12");
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "card custom-card");
			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "card-body");
			builder.OpenElement(8, "div");
			builder.AddAttribute(9, "class", "assign_badge_layout d-flex align-items-center justify-content-between");
			builder.AddMarkupContent(10, "<div class=\"card-title mb-0\">Assign Badges For Employee's</div>\n");
			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "filter-right d-flex gap-x-2");

			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "selectbox");
			builder.OpenComponent<MonthYearPicker>(15);
			builder.AddComponentParameter(16, "CurrentMonth", SelectedDate);
			builder.AddComponentParameter(17, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, HandleDateChanged));
			builder.CloseComponent();
			builder.CloseElement();
			builder.AddMarkupContent(18, "\n");

			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "class", "btn-list mt-md-0 mt-2");
			builder.OpenElement(21, "button");
			// The button's only job is to trigger AssignBadge, which reads the month and year from
			// SelectedDate at click time rather than when this tree is built.
			builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AssignBadge));
			builder.AddAttribute(23, "type", "button");
			builder.AddAttribute(24, "class", "btn btn-primary btn-wave");
			builder.AddContent(25, "Assign badge");
			builder.CloseElement();
			builder.CloseElement();

			// Six closes for the filter, layout, card-body, card, column and row divs, innermost
			// first.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
