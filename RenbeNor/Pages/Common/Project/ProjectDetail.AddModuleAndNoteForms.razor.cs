/*
 * Builds the markup for two modal forms on the project detail page with the low-level render tree
 * API instead of Razor syntax. AddProjectModule lays out the fields of a new project module, with
 * validation, and ModuleNoteModal lays out a rich-text notes editor. Both read and write fields of
 * the shared projectVm view model directly, so the values typed by the user are already in
 * projectVm when the surrounding form submits. They also read the component flags isSubmitting and
 * loadCKeditor, which control the submit button state and whether the notes editor appears.
 * Neither fragment reads its EditContext parameter. Validation and submission depend on an
 * EditContext and a form handler cascaded from the caller.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using RenbeNor.Components.CKEditor;
using RenbeNor.Domain.Common;

namespace RenbeNor.Pages.Common.Project
{
    public partial class ProjectDetail : ComponentBase
    {
        #region Fragments
        /// <summary>
        /// Produces the body and footer of the add-module form. Every input is bound two-way to a
        /// member of projectVm.addProjectModule, and a re-render picks up the current values
        /// because the lambda reads projectVm each time it runs.
        /// </summary>
        RenderFragment AddProjectModule(EditContext context) => builder =>
        {
            // Hooks the data-annotation attributes of the cascaded model into its EditContext.
            // Without it, the ValidationMessage components below would never show rule errors.
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "modal-body");
            builder.OpenElement(3, "form");
            builder.AddAttribute(4, "class", "status-repeat-box row m-0");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-md-6 form-group");
            builder.AddMarkupContent(7, "<label>Name <span class=\"text-danger\">*</span></label>");
            // Setting Value, ValueChanged and ValueExpression together is what a Razor bind-Value
            // produces. ValueExpression tells the input which field it edits, so validation state
            // and messages match the right member.
            builder.OpenComponent<InputText>(8);
            builder.AddAttribute(9, "class", "form-control");
            builder.AddAttribute(10, "placeholder", "");
            builder.AddAttribute(11, "Value", projectVm.addProjectModule.Name);
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => projectVm.addProjectModule.Name = value));
            builder.AddAttribute(13, "ValueExpression", (Expression<Func<string>>)(() => projectVm.addProjectModule.Name));
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<string>>(14);
            builder.AddAttribute(15, "For", (Expression<Func<string>>)(() => projectVm.addProjectModule.Name));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-md-3 form-group");
            builder.AddMarkupContent(18, "<label>Approved Hours <span class=\"text-danger\">*</span></label>");
            builder.OpenComponent<InputNumber<int>>(19);
            // This browser-side handler cuts the typed text to three characters, so the field
            // accepts at most 999. For example, typing 1234 leaves 123. The step of 200 only
            // affects the spinner arrows.
            builder.AddAttribute(20, "oninput", "this.value = this.value.slice(0, 3)");
            builder.AddAttribute(21, "class", "form-control");
            builder.AddAttribute(22, "placeholder", "");
            builder.AddAttribute(23, "step", "200");
            builder.AddAttribute(24, "Value", projectVm.addProjectModule.EstimatedHours);
            builder.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => projectVm.addProjectModule.EstimatedHours = value));
            builder.AddAttribute(26, "ValueExpression", (Expression<Func<int>>)(() => projectVm.addProjectModule.EstimatedHours));
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<int>>(27);
            builder.AddAttribute(28, "For", (Expression<Func<int>>)(() => projectVm.addProjectModule.EstimatedHours));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "col-md-3 form-group");
            builder.AddMarkupContent(31, "<label>Approved Date <span class=\"text-danger\">*</span></label>");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "input-group");
            // A plain date input is used here, so the binding is written by hand. The value is
            // formatted as yyyy-MM-dd with the invariant culture, which is the text format HTML
            // date inputs exchange, and CreateBinder parses the same format back on change.
            builder.OpenElement(34, "input");
            builder.AddAttribute(35, "onclick", "this.showPicker()");
            builder.AddAttribute(36, "id", "approvalDate");
            builder.AddAttribute(37, "type", "date");
            builder.AddAttribute(38, "class", "form-control");
            builder.AddAttribute(39, "value", BindConverter.FormatValue(projectVm.addProjectModule.ApprovalDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AddAttribute(40, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => projectVm.addProjectModule.ApprovalDate = value, projectVm.addProjectModule.ApprovalDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            // Tells the renderer that the browser changes the value attribute itself. Diffing then
            // treats the DOM value as current and does not overwrite what the user just picked.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.OpenComponent<ValidationMessage<DateTime>>(41);
            builder.AddAttribute(42, "For", (Expression<Func<DateTime>>)(() => projectVm.addProjectModule.ApprovalDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "col-md-3 form-group");
            builder.AddMarkupContent(45, "<label>DeadLine <span class=\"text-danger\">*</span></label>");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "input-group");
            builder.OpenElement(48, "input");
            // The minimum comes from the current ApprovalDate and is recomputed on every render.
            // When the approval date changes, the deadline picker stops offering earlier days.
            builder.AddAttribute(49, "min", projectVm.addProjectModule.ApprovalDate.ToString("yyyy-MM-dd"));
            builder.AddAttribute(50, "type", "date");
            builder.AddAttribute(51, "id", "deadline");
            builder.AddAttribute(52, "class", "form-control");
            builder.AddAttribute(53, "onclick", "this.showPicker()");
            builder.AddAttribute(54, "value", BindConverter.FormatValue(projectVm.addProjectModule.Deadline, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.AddAttribute(55, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => projectVm.addProjectModule.Deadline = value, projectVm.addProjectModule.Deadline, "yyyy-MM-dd", CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.OpenComponent<ValidationMessage<DateTime>>(56);
            builder.AddAttribute(57, "For", (Expression<Func<DateTime>>)(() => projectVm.addProjectModule.Deadline));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "col-md-5 form-group");
            builder.AddMarkupContent(60, "<label>Module Status <span class=\"text-danger\">*</span></label>");
            // Each option's value is the list item's Text, so ModuleStatus stores the display text
            // rather than any id.
            builder.OpenComponent<InputSelect<string>>(61);
            builder.AddAttribute(62, "class", "form-control");
            builder.AddAttribute(63, "Value", projectVm.addProjectModule.ModuleStatus);
            builder.AddAttribute(64, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => projectVm.addProjectModule.ModuleStatus = value));
            builder.AddAttribute(65, "ValueExpression", (Expression<Func<string>>)(() => projectVm.addProjectModule.ModuleStatus));
            builder.AddAttribute(66, "ChildContent", (RenderFragment)(options =>
            {
                // Options are emitted only when the status list exists and has items. Otherwise
                // the select renders with no options at all. The leading option has an empty value
                // and acts as a placeholder that carries no status.
                if (projectVm.ModuleStatus != null && projectVm.ModuleStatus.Any())
                {
                    options.AddMarkupContent(0, "<option value>Choose Module Status</option>");
                    foreach (ListItemModel moduleStatus in projectVm.ModuleStatus)
                    {
                        // The same sequence numbers repeat for every item in the loop. The
                        // renderer then matches options by position between renders, since no key
                        // is set.
                        options.OpenElement(1, "option");
                        options.AddAttribute(2, "value", moduleStatus.Text);
                        options.AddContent(3, moduleStatus.Text);
                        options.CloseElement();
                    }
                }
            }));
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<string>>(67);
            builder.AddAttribute(68, "For", (Expression<Func<string>>)(() => projectVm.addProjectModule.ModuleStatus));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "col-md-4 form-group");
            builder.AddMarkupContent(71, "<label>Payment Status <span class=\"text-danger\">*</span></label>");
            builder.OpenComponent<InputSelect<string>>(72);
            builder.AddAttribute(73, "class", "form-control");
            builder.AddAttribute(74, "Value", projectVm.addProjectModule.PaymentStatus);
            builder.AddAttribute(75, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => projectVm.addProjectModule.PaymentStatus = value));
            builder.AddAttribute(76, "ValueExpression", (Expression<Func<string>>)(() => projectVm.addProjectModule.PaymentStatus));
            builder.AddAttribute(77, "ChildContent", (RenderFragment)(options =>
            {
                // Only null is checked here, so an empty payment status list still renders the
                // placeholder option.
                if (projectVm.PaymentStatus != null)
                {
                    options.AddMarkupContent(0, "<option value>Choose Payment Status</option>");
                    foreach (ListItemModel moduleStatus in projectVm.PaymentStatus)
                    {
                        options.OpenElement(1, "option");
                        options.AddAttribute(2, "value", moduleStatus.Text);
                        options.AddContent(3, moduleStatus.Text);
                        options.CloseElement();
                    }
                }
            }));
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<string>>(78);
            builder.AddAttribute(79, "For", (Expression<Func<string>>)(() => projectVm.addProjectModule.PaymentStatus));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", "col-md-12 form-group");
            builder.AddMarkupContent(82, "<label>Notes </label>");
            // The notes use the CKEditorBlazor component with the fixed Id addProjectModule. Its
            // label has no required marker and no ValidationMessage follows it.
            builder.OpenComponent<CKEditorBlazor>(83);
            builder.AddAttribute(84, "Id", "addProjectModule");
            builder.AddAttribute(85, "Value", projectVm.addProjectModule.ModuleNotes);
            builder.AddAttribute(86, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => projectVm.addProjectModule.ModuleNotes = value));
            builder.AddAttribute(87, "ValueExpression", (Expression<Func<string>>)(() => projectVm.addProjectModule.ModuleNotes));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "modal-footer text-right");
            builder.OpenElement(90, "button");
            builder.AddAttribute(91, "type", "submit");
            builder.AddAttribute(92, "class", "btn btn-primary");
            // When isSubmitting is false, the renderer omits the boolean disabled attribute. While
            // isSubmitting is true, the button cannot fire another submit.
            builder.AddAttribute(93, "disabled", isSubmitting);
            builder.AddContent(94, "Submit");
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Produces the notes modal content, bound to projectVm.notesModule.Notes. It has no
        /// validator and no validation messages, so submitting sends whatever text the editor
        /// holds.
        /// </summary>
        RenderFragment ModuleNoteModal(EditContext context) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "content_center");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-md-12 form-group");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class");
            // The editor component is created only while loadCKeditor is true. When it is false,
            // the wrapper div renders empty and the current Notes value is not shown.
            if (loadCKeditor)
            {
                builder.OpenComponent<CKEditorBlazor>(8);
                // The element id combines a fixed prefix with notesModule.projectId. Editors
                // opened for different projects therefore get different ids.
                builder.AddAttribute(9, "Id", "editor-" + projectVm.notesModule.projectId.ToString());
                builder.AddAttribute(10, "Value", projectVm.notesModule.Notes);
                builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => projectVm.notesModule.Notes = value));
                builder.AddAttribute(12, "ValueExpression", (Expression<Func<string>>)(() => projectVm.notesModule.Notes));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The footer is static markup placed after the content_center block rather than inside
            // it. The Close button relies on Bootstrap's data-bs-dismiss attribute to hide the
            // modal and carries the id CloseNoteModal. The Update button submits the surrounding
            // form and, unlike the add-module button, has no disabled binding.
            builder.AddMarkupContent(13, "<div class=\"content_bottom\"><div class=\"offcanvas-footer text-right\"><button type=\"button\" data-bs-dismiss=\"modal\" id=\"CloseNoteModal\" class=\"btn btn-danger m-1\">Close</button>\r\n<button type=\"submit\" class=\"btn btn-primary\">Update</button></div></div>");
        };
        #endregion
    }
}
