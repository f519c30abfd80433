/*
 * Admin page that shows an Allow and a Deny button. Each button sends a can-edit-status flag to
 * the setting service for the department and team admin currently selected in the shared
 * AdminService, then reports the service's reply in a toast. A handler can also be attached to
 * AdminService.OnChange. After that, each change re-checks the IsAdminPMHOD policy and re-renders
 * the page only when the check passes.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Components.DatePicker;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.ISetting;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Setting;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.Settings
{
	[Route("/Setting/AllowStatus")]
	[Authorize(Policy = "IsAdminPMHOD")]
	[Layout(typeof(_managerLayout))]
	public class AllowStatus : ComponentBase
	{
		[Inject] private AuthenticationStateProvider _authenticationStateProvider { get; set; } = null!;
		private AuthorizationResult _AuthorizationResult;
		[Inject] public ISettingService settingService { get; set; }
		[Inject] private ToastService toastService { get; set; } = default!;
		[Inject] private AdminService adminService { get; set; } = default!;
		[CascadingParameter(Name = "ManagerId")] public string managerId { get; set; } = default!;


		[Inject] private IAuthorizationService AuthorizationService { get; set; } = null!;

		/// <summary>
		/// ShouldRender returns this flag, so while it is true every StateHasChanged call produces
		/// a re-render.
		/// </summary>
		private bool shouldRender = true;
		/// <summary>
		/// Adds a new handler to adminService.OnChange on every call, so after n calls each change
		/// event runs HandleOnChange n times.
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
		/// Re-reads the signed-in user and evaluates the IsAdminPMHOD policy again; the page
		/// redraws only if the user still satisfies it, otherwise the screen is left as it was.
		/// </summary>
		private async Task HandleOnChange()
		{
			var authState = await _authenticationStateProvider.GetAuthenticationStateAsync();
			var user = authState.User;
			_AuthorizationResult = await AuthorizationService.AuthorizeAsync(user, "IsAdminPMHOD");
			if (_AuthorizationResult.Succeeded)
			{
				// OnChange is a plain event rather than a Blazor event callback, so the redraw is
				// routed through InvokeAsync onto the component's dispatcher.
				await InvokeAsync(() =>
				{
					StateHasChanged();
				});
			}
		}
		/// <summary>
		/// data becomes the CanEditStatus flag: Allow passes true and Deny passes false.
		/// </summary>
		private async Task UpdateAllowStatus(bool data)
		{
			string depId = await Helper.GetDepartmentIdAsync(_authenticationStateProvider);
			var loggedInUser = await Helper.GetUserIdAsync(_authenticationStateProvider);
			// Department and team admin come from adminService's current selection, not from the
			// signed-in user; Convert.ToInt32 turns a null department into 0 and throws on
			// non-numeric text before any request is made.
			var allowEditStatus=new AllowEditStatusModel
			{
				DepartmentId = Convert.ToInt32(adminService.SelectedDepartMent),
				TeamAdminId= adminService.SelectedManager,
				CanEditStatus = data
			};
			var response = await settingService.UpdateCanEditStatus(allowEditStatus);
			// Model is the service's success flag; in both cases the toast shows the service's own
			// Message, as Success when true and as Error when false.
			if (response.Model)
			{
                toastService.ShowToast(response.Message, ToastType.Success);               
            }
			else
			{
				toastService.ShowToast(response.Message, ToastType.Error);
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
			builder.AddMarkupContent(10, "<div class=\"card-title mb-0\">Allow back date Status</div>\n");
			builder.OpenElement(11, "div");
			builder.AddAttribute(12, "class", "filter-right d-flex gap-x-2");

			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "btn-list mt-md-0 mt-2");
			builder.OpenElement(15, "button");
			builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateAllowStatus(true)));
			builder.AddAttribute(17, "type", "button");
			builder.AddAttribute(18, "class", "btn btn-primary btn-wave");
			builder.AddContent(19, "Allow");
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(20, "\n");

			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "btn-list mt-md-0 mt-2");
			builder.OpenElement(23, "button");
			builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateAllowStatus(false)));
			builder.AddAttribute(25, "type", "button");
			builder.AddAttribute(26, "class", "btn btn-danger btn-wave");
			builder.AddContent(27, "Deny");
			builder.CloseElement();
			builder.CloseElement();

			// These six closes end, innermost first, the filter, layout, card-body, card, column
			// and row divs opened above; any new wrapper needs a matching close here.
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		}
	}
}
