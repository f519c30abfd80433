/*
 * Builds the edit-module form for the project detail page as a hand-written render fragment rather
 * than Razor markup. UpdateModuleFormContent writes each field in turn and binds it both ways to
 * projectVm.editModule, so edits go straight into that shared view model. The payment status field
 * is produced by AddPaymentStatusField under two policy-gated AuthorizeView blocks, editable in
 * one and disabled in the other. AddRequiredLabel supplies the starred label used by every
 * required field, and the two Capture methods store element references in fields the rest of the
 * partial class can reach.
 */
using BlazorBootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Http;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using RenbeNor.Application;
using RenbeNor.Application.ManagerService;
using RenbeNor.Components.CKEditor;
using RenbeNor.Components.Common;
using RenbeNor.Domain.APIRequest;
using RenbeNor.Domain.APIResponseMessage;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Enum;
using RenbeNor.Domain.HelperModels;
using RenbeNor.Domain.Models.Compnay;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Domain.ViewModels.Common;
using RenbeNor.Domain.ViewModels.ManagerModule;
using RenbeNor.Domain.ViewModels.ProjectModule;
using RenbeNor.Pages.AdminManager;
using static RenbeNor.Domain.Common.Constants;
namespace RenbeNor.Pages.Common.Project
{
	[Authorize]
	[Authorize(Policy = "IsAdminBDMTLHODPM")]
	public partial class ProjectDetail : ComponentBase
	{

		/// <summary>
		/// Has the shape of a reference-capture callback: it keeps the rendered element's reference
		/// in a class field, which is only meaningful after that element has rendered.
		/// </summary>
		private void CaptureUpdateProjectCanvasRef(ElementReference value)
		{
			updateProjectCanvasRef = value;
		}

		/// <summary>
		/// Same pattern as above, for a second element reference.
		/// </summary>
		private void CaptureAddProjectCanvasRefs(ElementReference value)
		{
			AddProjectCanvasRefs = value;
		}

		/// <summary>
		/// Each field gets its own block of sequence numbers (10s, 20s, 40s and so on), so fields
		/// can be added between blocks without renumbering; the numbers must stay fixed across
		/// renders because Blazor's diff matches frames by them.
		/// </summary>
		private RenderFragment UpdateModuleFormContent(EditContext context) => builder =>
		{
			// Runs data-annotation rules against the cascaded EditContext; the validation messages
			// below only show errors once this validator is in the tree.
			builder.OpenComponent<DataAnnotationsValidator>(0);
			builder.CloseComponent();

			builder.OpenElement(1, "div");
			builder.AddAttribute(2, "class", "modal-body");
			builder.OpenElement(3, "form");
			builder.AddAttribute(4, "class", "status-repeat-box row m-0");

			// Module name
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "col-md-6 form-group");
			AddRequiredLabel(builder, 12, "Name");
			builder.OpenComponent<InputText>(13);
			builder.AddComponentParameter(14, "class", "form-control");
			builder.AddComponentParameter(15, "placeholder", "");
			// Value, ValueChanged and ValueExpression form one binding; InputBase needs
			// ValueExpression to build the FieldIdentifier for validation and throws if it is
			// missing.
			builder.AddComponentParameter(16, "Value", projectVm.editModule.Name);
			builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVm.editModule.Name = value));
			builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => projectVm.editModule.Name));
			builder.CloseComponent();
			AddValidationMessage(builder, 19, () => projectVm.editModule.Name);
			builder.CloseElement();

			// Approved hours
			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "col-md-3 form-group");
			AddRequiredLabel(builder, 22, "Approved Hours");
			builder.OpenComponent<InputNumber<int>>(23);
			// These extra parameters are passed through to the HTML input, so the browser cuts
			// typing to three characters (1234 becomes 123) and applies max 200 to its own
			// controls.
			builder.AddComponentParameter(24, "oninput", "this.value = this.value.slice(0, 3)");
			builder.AddComponentParameter(25, "class", "form-control");
			builder.AddComponentParameter(26, "placeholder", "");
			builder.AddComponentParameter(27, "max", "200");
			builder.AddComponentParameter(28, "Value", projectVm.editModule.EstimatedHours);
			builder.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<int>(this, value => projectVm.editModule.EstimatedHours = value));
			builder.AddComponentParameter(30, "ValueExpression", (Expression<Func<int>>)(() => projectVm.editModule.EstimatedHours));
			builder.CloseComponent();
			AddValidationMessage(builder, 31, () => projectVm.editModule.EstimatedHours);
			builder.CloseElement();

			// Approval date
			builder.OpenElement(40, "div");
			builder.AddAttribute(41, "class", "col-md-3 form-group");
			AddRequiredLabel(builder, 42, "Approved Date");
			builder.OpenElement(43, "div");
			builder.AddAttribute(44, "class", "input-group");
			builder.OpenElement(45, "input");
			// Opens the native date picker on a click anywhere in the field, not only on its icon.
			builder.AddAttribute(46, "onclick", "this.showPicker()");
			builder.AddAttribute(47, "id", "approvalDate");
			builder.AddAttribute(48, "type", "date");
			builder.AddAttribute(49, "class", "form-control");
			// A date input only accepts yyyy-MM-dd, so the value is formatted that way with the
			// invariant culture regardless of the user's locale.
			builder.AddAttribute(50, "value", BindConverter.FormatValue(projectVm.editModule.ApprovalDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			// The binder parses the changed string back with the same format and culture, keeping
			// the round trip symmetric.
			builder.AddAttribute(51, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => projectVm.editModule.ApprovalDate = value, projectVm.editModule.ApprovalDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			// Tells the renderer that onchange updates value, so the browser's current value is
			// treated as already in step with the bound field.
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();
			AddValidationMessage(builder, 52, () => projectVm.editModule.ApprovalDate);
			builder.CloseElement();
			builder.CloseElement();

			// Deadline
			builder.OpenElement(60, "div");
			builder.AddAttribute(61, "class", "col-md-3 form-group");
			AddRequiredLabel(builder, 62, "DeadLine");
			builder.OpenElement(63, "div");
			builder.AddAttribute(64, "class", "input-group");
			builder.OpenElement(65, "input");
			// Uses the approval date as the lower bound, so the picker greys out deadlines before
			// it; it follows the approval date on each re-render.
			builder.AddAttribute(66, "min", projectVm.editModule.ApprovalDate.ToString("yyyy-MM-dd"));
			builder.AddAttribute(67, "type", "date");
			builder.AddAttribute(68, "id", "deadline");
			builder.AddAttribute(69, "class", "form-control");
			builder.AddAttribute(70, "onclick", "this.showPicker()");
			builder.AddAttribute(71, "value", BindConverter.FormatValue(projectVm.editModule.Deadline, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			builder.AddAttribute(72, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => projectVm.editModule.Deadline = value, projectVm.editModule.Deadline, "yyyy-MM-dd", CultureInfo.InvariantCulture));
			builder.SetUpdatesAttributeName("value");
			builder.CloseElement();
			AddValidationMessage(builder, 73, () => projectVm.editModule.Deadline);
			builder.CloseElement();
			builder.CloseElement();

			// Module status
			builder.OpenElement(80, "div");
			builder.AddAttribute(81, "class", "col-md-5 form-group");
			AddRequiredLabel(builder, 82, "Module Status");
			builder.OpenComponent<InputSelect<string>>(83);
			builder.AddComponentParameter(84, "class", "form-control");
			builder.AddComponentParameter(85, "Value", projectVm.editModule.ModuleStatus);
			builder.AddComponentParameter(86, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVm.editModule.ModuleStatus = value));
			builder.AddComponentParameter(87, "ValueExpression", (Expression<Func<string>>)(() => projectVm.editModule.ModuleStatus));
			builder.AddComponentParameter(88, "ChildContent", (RenderFragment)(options =>
			{
				// With a null or empty status list no option is written at all, not even the
				// placeholder.
				if (projectVm.ModuleStatus != null && projectVm.ModuleStatus.Any())
				{
					// The placeholder has an empty value, so picking it sets ModuleStatus to an
					// empty string.
					options.AddMarkupContent(0, "<option value>Choose Module Status</option>");
					foreach (ListItemModel item in projectVm.ModuleStatus)
					{
						options.OpenElement(1, "option");
						// Value and label both come from item.Text, so the stored status is the
						// display text itself.
						options.AddAttribute(2, "value", item.Text);
						options.AddContent(3, item.Text);
						options.CloseElement();
					}
				}
			}));
			builder.CloseComponent();
			AddValidationMessage(builder, 89, () => projectVm.editModule.ModuleStatus);
			builder.CloseElement();

			// Payment status, editable
			builder.OpenComponent<AuthorizeView>(90);
			// AuthorizeView renders its content only for users meeting the policy; the
			// authentication state passed in is not used by the content.
			builder.AddComponentParameter(91, "Policy", "IsAdminBDMPMHOD");
			builder.AddAttribute(92, "ChildContent", (RenderFragment<AuthenticationState>)(authState => content => AddPaymentStatusField(content, false)));
			builder.CloseComponent();

			// Payment status, read-only for team leads
			builder.OpenComponent<AuthorizeView>(100);
			// Team leads get the same field in read-only form through the disabled flag.
			builder.AddComponentParameter(101, "Policy", "IsTeamLead");
			builder.AddAttribute(102, "ChildContent", (RenderFragment<AuthenticationState>)(authState => content => AddPaymentStatusField(content, true)));
			builder.CloseComponent();

			// Notes
			builder.OpenElement(110, "div");
			builder.AddAttribute(111, "class", "col-md-12 form-group");
			builder.AddMarkupContent(112, "<label>Notes </label>");
			// Notes is the only field with no required marker and no validation message.
			builder.OpenComponent<CKEditorBlazor>(113);
			builder.AddComponentParameter(114, "Id", "updateProjectModule");
			builder.AddComponentParameter(115, "Value", projectVm.editModule.ModuleNotes);
			builder.AddComponentParameter(116, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVm.editModule.ModuleNotes = value));
			builder.AddComponentParameter(117, "ValueExpression", (Expression<Func<string>>)(() => projectVm.editModule.ModuleNotes));
			builder.CloseComponent();
			builder.CloseElement();

			// Closes the inner form element, then the modal-body div.
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(120, "div");
			builder.AddAttribute(121, "class", "modal-footer text-right");
			builder.OpenElement(122, "button");
			builder.AddAttribute(123, "type", "submit");
			builder.AddAttribute(124, "class", "btn btn-primary");
			// Blazor omits a boolean attribute whose value is false, so the button is disabled
			// only while isSubmitting is true.
			builder.AddAttribute(125, "disabled", isSubmitting);
			builder.AddContent(126, "Submit");
			builder.CloseElement();
			builder.CloseElement();
		};

		/// <summary>
		/// Writes into the AuthorizeView's own child builder, so its sequence numbers start again
		/// at 0 without clashing with the outer form.
		/// </summary>
		private void AddPaymentStatusField(RenderTreeBuilder builder, bool disabled)
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "col-md-4 form-group");
			AddRequiredLabel(builder, 2, "Payment Status");
			builder.OpenComponent<InputSelect<string>>(3);
			if (disabled)
			{
				// A disabled select still shows the current status but sends no changes, so
				// PaymentStatus stays as loaded.
				builder.AddComponentParameter(4, "disabled", true);
			}
			builder.AddComponentParameter(5, "class", "form-control");
			builder.AddComponentParameter(6, "Value", projectVm.editModule.PaymentStatus);
			builder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVm.editModule.PaymentStatus = value));
			builder.AddComponentParameter(8, "ValueExpression", (Expression<Func<string>>)(() => projectVm.editModule.PaymentStatus));
			builder.AddComponentParameter(9, "ChildContent", (RenderFragment)(options =>
			{
				// Unlike the module status list, only null is checked, so an empty list still gets
				// the placeholder option.
				if (projectVm.PaymentStatus != null)
				{
					options.AddMarkupContent(0, "<option value>Choose Payment Status</option>");
					foreach (ListItemModel item in projectVm.PaymentStatus)
					{
						options.OpenElement(1, "option");
						options.AddAttribute(2, "value", item.Text);
						options.AddContent(3, item.Text);
						options.CloseElement();
					}
				}
			}));
			builder.CloseComponent();
			AddValidationMessage(builder, 10, () => projectVm.editModule.PaymentStatus);
			builder.CloseElement();
		}

		/// <summary>
		/// The text is inserted as raw markup without encoding, so callers pass fixed literal
		/// labels only.
		/// </summary>
		private static void AddRequiredLabel(RenderTreeBuilder builder, int sequence, string text)
		{
			builder.AddMarkupContent(sequence, "<label>" + text + " <span class=\"text-danger\">*</span></label>");
		}
	}
}
