/*
 * Builds the add-project modal form as a hand-written render tree. AddProjectFormContent adds a
 * DataAnnotationsValidator and then calls one Build*Field helper per input. Each helper wraps its
 * output in its own region, so its inner sequence numbers can restart without clashing with
 * sibling fields. Most inputs bind two-way to projectVm.AddNewProject through a Value, a
 * ValueChanged callback that writes back into the model, and a ValueExpression that identifies the
 * field for validation. The domain and member autocompletes instead bind to _selectedDomain and
 * _selectedAddMember, and the department picker only reads departmentIds while its event handlers
 * change it. OpenField and CloseField must be called in pairs, because each opens or closes two
 * nested divs.
 */
using Microsoft.AspNetCore.Authorization;
using RenbeNor.Layout.Manager;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using RenbeNor.Application.Common.AutoCompleteService;
using RenbeNor.Application.Common.DepartmentService;
using RenbeNor.Layout.Manager;
using RenbeNor.State;
using RenbeNor.Application.Common.MasterService;
using RenbeNor.Application.Common.ProjectService;
using RenbeNor.Application.Common.TechnologyService;
using RenbeNor.Application.Services.Project;
using RenbeNor.Components;
using RenbeNor.Components.Autocomplete;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Cases;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.State;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Components.CKEditor;

namespace RenbeNor.Pages.Common.Project
{
	[Authorize]
	[Authorize(Policy = "IsAdminBDMTLHODPM")]
	public partial class ProjectDetail : ComponentBase
	{
		/// <summary>
		/// Returns the form's child content. The context argument is not read, because the
		/// validator picks up the cascaded EditContext itself and every field reads projectVm
		/// directly.
		/// </summary>
		private RenderFragment AddProjectFormContent(EditContext context) => builder =>
		{
			// The validator connects DataAnnotations attributes on the model to the cascaded
			// EditContext. Without it, the ValidationMessage components below would have no
			// messages to show.
			builder.OpenComponent<DataAnnotationsValidator>(0);
			builder.CloseComponent();

			builder.OpenElement(1, "div");
			builder.AddAttribute(2, "class", "modal-body text-center p-4 pb-5");
			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "status-repeat-box row m-0");

			// Each helper receives one fixed sequence number and opens a region with it. Inner
			// numbers can then repeat across helpers while the diff still matches frames to the
			// right field.
			BuildProjectNameField(builder, 5);
			BuildClientField(builder, 6);
			// These selects are bound as int, and their option lists come from the ChildContent
			// lambda through AddOptions.
			BuildOptionSelectField(builder, 7, "Hiring Platform",
				projectVm.AddNewProject.HiringStatus,
				value => projectVm.AddNewProject.HiringStatus = value,
				() => projectVm.AddNewProject.HiringStatus,
				options => AddOptions(options, projectVm.HiringStatus));
			BuildOptionSelectField(builder, 8, "Project Status",
				projectVm.AddNewProject.ProjectStatus,
				value => projectVm.AddNewProject.ProjectStatus = value,
				() => projectVm.AddNewProject.ProjectStatus,
				options =>
				{
					// Status options are emitted only when the list is non-null and non-empty.
					// Until it is filled, the select renders with no options.
					if (projectVm.ProjectStatus != null && projectVm.ProjectStatus.Any())
					{
						AddOptions(options, projectVm.ProjectStatus);
					}
				});
			BuildOptionSelectField(builder, 9, "Billing Type",
				projectVm.AddNewProject.IsBilling,
				value => projectVm.AddNewProject.IsBilling = value,
				() => projectVm.AddNewProject.IsBilling,
				options =>
				{
					if (projectVm.AddNewProject != null)
					{
						AddOptions(options, projectVm.BilingTypes);
					}
				});
			// URL fields are optional, so they get no asterisk. The second argument becomes the
			// input's placeholder text.
			BuildUrlField(builder, 10, "Production Url", "ProductionUrl",
				projectVm.AddNewProject.ProductionUrl,
				value => projectVm.AddNewProject.ProductionUrl = value,
				() => projectVm.AddNewProject.ProductionUrl);
			BuildUrlField(builder, 11, "Dev/Stage Url", "StageUrl",
				projectVm.AddNewProject.StageUrl,
				value => projectVm.AddNewProject.StageUrl = value,
				() => projectVm.AddNewProject.StageUrl);
			// The contract URL input exists only while HiringStatus is 1 or 2. Choosing one of
			// those values in the Hiring Platform select writes HiringStatus through ValueChanged,
			// and the re-render that follows makes this field appear.
			if (projectVm.AddNewProject.HiringStatus == 1 || projectVm.AddNewProject.HiringStatus == 2)
			{
				BuildUrlField(builder, 12, "Contract Url", "",
					projectVm.AddNewProject.ContractUrl,
					value => projectVm.AddNewProject.ContractUrl = value,
					() => projectVm.AddNewProject.ContractUrl);
			}
			BuildSalesPersonField(builder, 13);
			BuildTechnologyField(builder, 14);
			BuildApplicationDomainField(builder, 15);
			BuildAssignMemberField(builder, 16);
			BuildInterDepartmentField(builder, 17);
			BuildDocumentUploadField(builder, 18);
			BuildDescriptionField(builder, 19);

			// Closes the status-repeat-box row and then the modal-body div, in reverse of the
			// order they were opened.
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(20, "div");
			builder.AddAttribute(21, "class", "modal-footer text-right");
			// The Close button is static markup of type button, so it never submits the form.
			// Dismissing the modal relies on the data-bs-dismiss attribute, which client script
			// handles.
			builder.AddMarkupContent(22, "<button aria-label=\"Close\" data-bs-dismiss=\"modal\" type=\"button\" class=\"btn btn-danger\">Close</button>\n");
			builder.OpenElement(23, "button");
			builder.AddAttribute(24, "type", "submit");
			builder.AddAttribute(25, "class", "btn btn-primary");
			// isSubmitting disables the submit button. When the value is false, the renderer
			// leaves the disabled attribute out entirely.
			builder.AddAttribute(26, "disabled", isSubmitting);
			builder.AddContent(27, "Add");
			builder.CloseElement();
			builder.CloseElement();
		};

		/// <summary>
		/// Opens the grid column div and the form-group div, then writes the label, adding a red
		/// asterisk when required is true. The label is inserted as a raw markup string, and
		/// callers pass literal text. Both divs stay open. Because this uses sequence numbers 0 to
		/// 4, callers start their own frames at 10 inside the same region.
		/// </summary>
		private static void OpenField(RenderTreeBuilder builder, string label, bool required, string columnClass = "col-sm-6", string groupClass = "form-group")
		{
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", columnClass);
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", groupClass);
			builder.AddMarkupContent(4, required
				? $"<label>{label} <span class=\"text-danger\">*</span></label>"
				: $"<label>{label}</label>");
		}

		/// <summary>
		/// Closes the form-group div and then the column div opened by OpenField. Calling it
		/// without a matching OpenField would close an enclosing element instead.
		/// </summary>
		private static void CloseField(RenderTreeBuilder builder)
		{
			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Adds a ValidationMessage for the property named by the expression, wrapped in a region
		/// so its fixed inner numbers cannot collide with the caller's. TValue is inferred from the
		/// expression, for example int for the option selects and IList&lt;SelectList&gt; for
		/// technologies.
		/// </summary>
		private static void AddValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> field)
		{
			builder.OpenRegion(sequence);
			builder.OpenComponent<ValidationMessage<TValue>>(0);
			builder.AddComponentParameter(1, "For", field);
			builder.CloseComponent();
			builder.CloseRegion();
		}

		/// <summary>
		/// Writes one option per item into the caller's select. An item whose Value is "0" gets an
		/// empty value attribute. For an int-bound select that empty string does not parse, so the
		/// EditContext records a parse error for the field rather than storing 0.
		/// </summary>
		private static void AddOptions(RenderTreeBuilder builder, IEnumerable<ListItemModel> items)
		{
			foreach (var item in items)
			{
				builder.OpenElement(0, "option");
				builder.AddAttribute(1, "value", item.Value == "0" ? "" : item.Value);
				builder.AddContent(2, item.Text);
				builder.CloseElement();
			}
		}

		/// <summary>
		/// The onkeypress entry is not an InputText parameter. InputText therefore forwards it as
		/// an HTML attribute, and the browser runs the inline validateInput call on each key.
		/// </summary>
		private void BuildProjectNameField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, "Project Name", true);
			builder.OpenComponent<InputText>(10);
			builder.AddComponentParameter(11, "id", "projectName");
			builder.AddComponentParameter(12, "onkeypress", "return validateInput(event)");
			builder.AddComponentParameter(13, "type", "text");
			builder.AddComponentParameter(14, "class", "form-control");
			builder.AddComponentParameter(15, "placeholder", "");
			builder.AddComponentParameter(16, "Value", projectVm.AddNewProject.Name);
			// InputText raises ValueChanged on the change event, not on every keystroke, so Name
			// updates when the input loses focus after editing.
			builder.AddComponentParameter(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVm.AddNewProject.Name = value));
			builder.AddComponentParameter(18, "ValueExpression", (Expression<Func<string>>)(() => projectVm.AddNewProject.Name));
			builder.CloseComponent();
			AddValidationMessage(builder, 19, () => projectVm.AddNewProject.Name);
			CloseField(builder);
			builder.CloseRegion();
		}

		/// <summary>
		/// The client list is a plain select element, not an InputSelect, so nothing is bound.
		/// Selection goes through HandleClientSelection, and the ValidationMessage keys only on
		/// AddNewProject.ClientName.
		/// </summary>
		private void BuildClientField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, "Client Name", true);
			builder.OpenElement(10, "select");
			builder.AddAttribute(11, "id", "inputState");
			builder.AddAttribute(12, "class", "form-control");
			builder.AddAttribute(13, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, HandleClientSelection));
			// The leading option shows the current ClientName and has no value attribute. While it
			// is selected, the browser uses its text as the select's value.
			builder.OpenElement(14, "option");
			builder.AddContent(15, projectVm.AddNewProject.ClientName);
			builder.CloseElement();
			if (ClientList != null && ClientList.Any())
			{
				foreach (var client in ClientList)
				{
					builder.OpenElement(16, "option");
					// Each client option carries the Id as its value and the name in
					// data-clientname. The change event delivers only the value to
					// HandleClientSelection.
					builder.AddAttribute(17, "value", client.Id);
					builder.AddAttribute(18, "data-clientname", client.Name);
					builder.AddContent(19, client.Name);
					builder.CloseElement();
				}
			}
			builder.CloseElement();
			AddValidationMessage(builder, 20, () => projectVm.AddNewProject.ClientName);
			CloseField(builder);
			builder.CloseRegion();
		}

		/// <summary>
		/// Shared builder for the required int selects. The same valueExpression drives both the
		/// binding and the ValidationMessage, so errors for the bound property appear directly
		/// under its select.
		/// </summary>
		private void BuildOptionSelectField(RenderTreeBuilder builder, int sequence, string label, int value, Action<int> setValue, Expression<Func<int>> valueExpression, RenderFragment options)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, label, true);
			builder.OpenComponent<InputSelect<int>>(10);
			builder.AddComponentParameter(11, "class", "form-control");
			builder.AddComponentParameter(12, "Value", value);
			builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
			builder.AddComponentParameter(14, "ValueExpression", valueExpression);
			builder.AddComponentParameter(15, "ChildContent", options);
			builder.CloseComponent();
			AddValidationMessage(builder, 16, valueExpression);
			CloseField(builder);
			builder.CloseRegion();
		}

		/// <summary>
		/// Shared builder for optional text inputs. It has the same shape as BuildOptionSelectField
		/// but binds a string through InputText.
		/// </summary>
		private void BuildUrlField(RenderTreeBuilder builder, int sequence, string label, string placeholder, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, label, false);
			builder.OpenComponent<InputText>(10);
			builder.AddComponentParameter(11, "class", "form-control");
			builder.AddComponentParameter(12, "placeholder", placeholder);
			builder.AddComponentParameter(13, "Value", value);
			builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
			builder.AddComponentParameter(15, "ValueExpression", valueExpression);
			builder.CloseComponent();
			AddValidationMessage(builder, 16, valueExpression);
			CloseField(builder);
			builder.CloseRegion();
		}

		/// <summary>
		/// When salesPersonsReponses is null or empty, only the label is rendered. CloseField still
		/// runs, so the wrapper divs stay balanced.
		/// </summary>
		private void BuildSalesPersonField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, "Assign Sale Person", true);
			if (salesPersonsReponses != null && salesPersonsReponses.Any())
			{
				builder.OpenComponent<InputSelect<string>>(10);
				builder.AddComponentParameter(11, "class", "form-control");
				// ValueChanged also passes the selection on to ToggleShowMore so it can react
				// to the selection.
				builder.AddComponentParameter(13, "Value", projectVm.AddNewProject.SalesPerson);
				builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value =>
				{
					projectVm.AddNewProject.SalesPerson = value;
					// A ChangeEventArgs is built by hand so ToggleShowMore receives the chosen
					// value. It runs only after SalesPerson has already been updated.
					ToggleShowMore(new ChangeEventArgs { Value = value });
				}));
				builder.AddComponentParameter(15, "ValueExpression", (Expression<Func<string>>)(() => projectVm.AddNewProject.SalesPerson));
				builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(options =>
				{
					// This first option has an empty value attribute, so choosing it sets the
					// string-bound SalesPerson to an empty string.
					options.AddMarkupContent(0, "<option value>Select a Sale Person</option>");
					foreach (var group in salesPersonsReponses)
					{
						// Sales persons are grouped under one optgroup per department, labelled
						// with that group's departmentName.
						options.OpenElement(1, "optgroup");
						options.AddAttribute(2, "label", group.departmentName);
						foreach (var person in group.salesPersons)
						{
							options.OpenElement(3, "option");
							options.AddAttribute(4, "value", person.id);
							options.AddAttribute(5, "selected", person.id + " == projectVm.AddNewProject.SalesPerson");
							options.AddContent(6, person.name);
							options.CloseElement();
						}
						options.CloseElement();
					}
					// The trailing option with value "0" is the Show More / Show Less entry, and
					// its text follows showMoreSalesPersons. Picking it sets SalesPerson to "0"
					// and reaches ToggleShowMore through the ValueChanged callback above.
					options.OpenElement(7, "option");
					options.AddAttribute(8, "value", "0");
					options.AddContent(9, showMoreSalesPersons ? "Show Less" : "Show More");
					options.CloseElement();
				}));
				builder.CloseComponent();
				AddValidationMessage(builder, 17, () => projectVm.AddNewProject.SalesPerson);
			}
			CloseField(builder);
			builder.CloseRegion();
		}

		/// <summary>
		/// Generic wrapper around the Autocomplete component for multi-value fields. itemText
		/// converts an item to display text and is used both for selected chips and for each result
		/// row. A null cssClass leaves out the class parameter. A null addItemMethod leaves out
		/// adding on empty results and the help and not-found templates, so only existing results
		/// can be picked.
		/// </summary>
		private void AddAutocomplete<TItem>(RenderTreeBuilder builder, int sequence,
			Func<string, Task<IEnumerable<TItem>>> searchMethod,
			string cssClass,
			Func<string, Task<TItem>> addItemMethod,
			IList<TItem> values,
			Action<IList<TItem>> setValues,
			Expression<Func<IList<TItem>>> valuesExpression,
			Func<TItem, object> itemText)
		{
			RenderFragment<TItem> itemTemplate = item => content => content.AddContent(0, itemText(item));

			builder.OpenRegion(sequence);
			builder.OpenComponent<Autocomplete<TItem, TItem>>(0);
			builder.AddComponentParameter(1, "SearchMethod", searchMethod);
			builder.AddComponentParameter(2, "EnableDropDown", true);
			builder.AddComponentParameter(3, "ShowDropDownOnFocus", (bool?)true);
			builder.AddComponentParameter(4, "MinimumLength", 1);
			// An empty string is not null, so a class parameter is still passed. The technology
			// and domain fields pass "invalid" while their error flags are set.
			if (cssClass != null)
			{
				builder.AddComponentParameter(5, "class", cssClass);
			}
			if (addItemMethod != null)
			{
				builder.AddComponentParameter(6, "AddItemOnEmptyResultMethod", addItemMethod);
			}
			builder.AddComponentParameter(7, "Placeholder", "Search by first name...");
			builder.AddComponentParameter(8, "Values", values);
			builder.AddComponentParameter(9, "ValuesChanged", EventCallback.Factory.Create<IList<TItem>>(this, setValues));
			builder.AddComponentParameter(10, "ValuesExpression", valuesExpression);
			builder.AddComponentParameter(11, "SelectedTemplate", itemTemplate);
			// The help and not-found templates are tied to addItemMethod, because the not-found
			// text offers to add the typed search text.
			if (addItemMethod != null)
			{
				builder.AddComponentParameter(12, "HelpTemplate", (RenderFragment)(help =>
					help.AddContent(0, "Please enter a minimum of 1 characters to perform a search.")));
				builder.AddComponentParameter(13, "NotFoundTemplate", (RenderFragment<string>)(searchText => notFound =>
				{
					notFound.AddContent(0, "Add \"");
					notFound.AddContent(1, searchText);
					notFound.AddMarkupContent(2, "\" as a new user <br>The newly added skill will be selected after being added.");
				}));
			}
			builder.AddComponentParameter(14, "ResultTemplate", itemTemplate);
			builder.CloseComponent();
			builder.CloseRegion();
		}

		/// <summary>
		/// Technology selections bind to AddNewProject.Selectedtech and are shown by Name, and
		/// unmatched text can be added through SkillAddedMethod. IsErrorClass both marks the
		/// autocomplete invalid and shows the three-technology message. This method only reads that
		/// flag.
		/// </summary>
		private void BuildTechnologyField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, "Technology Set", true);
			AddAutocomplete<SelectList>(builder, 10,
				GetSelectedTech,
				IsErrorClass ? "invalid" : "",
				SkillAddedMethod,
				projectVm.AddNewProject.Selectedtech,
				value => projectVm.AddNewProject.Selectedtech = value,
				() => projectVm.AddNewProject.Selectedtech,
				item => item.Name);
			AddValidationMessage(builder, 11, () => projectVm.AddNewProject.Selectedtech);
			if (IsErrorClass)
			{
				builder.AddMarkupContent(12, "<p class=\"text-danger\">At least 3 technologies must be selected.</p>");
			}
			CloseField(builder);
			builder.CloseRegion();
		}

		/// <summary>
		/// This field writes its own three wrapper divs instead of using OpenField, because it
		/// needs the extra theme-flex-inline div; that is why three CloseElement calls follow. The
		/// selection lives in _selectedDomain rather than the model, so no ValidationMessage is
		/// added. IsErrorClassDomain drives both the invalid class and the required text instead.
		/// </summary>
		private void BuildApplicationDomainField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "col-sm-6");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "theme-flex-inline");
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "form-group application_width");
			builder.AddMarkupContent(6, "<label>Application Domains <span class=\"text-danger\">*</span></label>");
			AddAutocomplete<ProjectApplicationDomain>(builder, 7,
				GetSelectedDomainUpd,
				IsErrorClassDomain ? "invalid" : "",
				DomainUpdAddedMethod,
				_selectedDomain,
				value => _selectedDomain = value,
				() => _selectedDomain,
				item => item.domainType);
			if (IsErrorClassDomain)
			{
				builder.AddMarkupContent(8, "<p class=\"text-danger\">Domain Name is required</p>");
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// Passing null for cssClass and addItemMethod gives the member autocomplete no class and
		/// no add-new behaviour. Selections are stored in _selectedAddMember.
		/// </summary>
		private void BuildAssignMemberField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, "Project Assign List", true);
			AddAutocomplete<ListItemModel>(builder, 10,
				GetSelectedMember,
				null,
				null,
				_selectedAddMember,
				value => _selectedAddMember = value,
				() => _selectedAddMember,
				item => item.Text);
			CloseField(builder);
			builder.CloseRegion();
		}

		/// <summary>
		/// The checkbox carries two handlers. onclick calls IsInterdepartmentChange, and onchange
		/// is a binder that stores the checked state in AddNewProject.InterDepartment.
		/// </summary>
		private void BuildInterDepartmentField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "col-sm-6");
			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "col-md-12 form-group");
			builder.OpenElement(4, "label");
			builder.AddAttribute(5, "class", "custom-control custom-checkbox mb-0");
			builder.OpenElement(6, "input");
			builder.AddAttribute(7, "type", "checkbox");
			builder.AddAttribute(8, "class", "custom-control-input");
			builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsInterdepartmentChange()));
			builder.AddAttribute(10, "checked", BindConverter.FormatValue(projectVm.AddNewProject.InterDepartment));
			builder.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => projectVm.AddNewProject.InterDepartment = value, projectVm.AddNewProject.InterDepartment));
			// This tells the renderer that the browser changes the checked attribute itself. The
			// bound state is then treated as the current DOM value, in the same way the bind
			// directive handles checkboxes.
			builder.SetUpdatesAttributeName("checked");
			builder.CloseElement();
			builder.AddMarkupContent(12, "<span class=\"custom-control-label\">Inter Departmental</span>");
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "col-md-12 form-group");
			// Whether the picker appears depends on IsInterDepartment, not on the InterDepartment
			// value bound to the checkbox.
			if (IsInterDepartment)
			{
				BuildDepartmentPicker(builder, 15);
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseRegion();
		}

		/// <summary>
		/// Multi-select department dropdown. The toggle box shows a removable badge for each
		/// selected department, and the menu lists every department with a checkbox, plus a Select
		/// All box. This method only reads AddNewProject.departmentIds, while RemoveDepartment,
		/// OnCheckboxChange and ToggleSelectAll change it.
		/// </summary>
		private void BuildDepartmentPicker(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "dropdown w-100");

			builder.OpenElement(2, "div");
			builder.AddAttribute(3, "class", "form-control d-flex flex-wrap align-items-center position-relative");
			builder.AddAttribute(4, "data-bs-toggle", "dropdown");
			builder.AddAttribute(5, "aria-expanded", "false");
			builder.AddAttribute(6, "style", "cursor: pointer; gap: 10px; min-height: 50px; padding: 10px; max-width: 100%; overflow: auto;");
			builder.AddAttribute(7, "disabled", !IsInterDepartment);
			// Badges follow the order of departments, filtered by departmentIds, so an id with no
			// matching department produces no badge. An empty id list shows the placeholder text
			// instead.
			if (projectVm.AddNewProject.departmentIds.Any())
			{
				foreach (var department in departments.Where(d => projectVm.AddNewProject.departmentIds.Contains(d.Id)))
				{
					builder.OpenElement(8, "span");
					builder.AddAttribute(9, "class", "badge bg-primary text-white d-flex align-items-center me-1");
					builder.AddAttribute(10, "style", "padding: 5px 10px; position: relative; display: flex; align-items: center;");
					builder.AddContent(11, department.Name);
					builder.OpenElement(12, "button");
					builder.AddAttribute(13, "type", "button");
					builder.AddAttribute(14, "disabled", !IsInterDepartment);
					builder.AddAttribute(15, "class", "btn-close btn-close-white ms-2 remove-button");
					builder.AddAttribute(16, "style", "background: transparent; border: none; cursor: pointer;");
					builder.AddAttribute(17, "aria-label", "Remove");
					// The lambda captures the foreach variable, and each iteration gets its own
					// copy, so every remove button removes its own department.
					builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveDepartment(department.Id)));
					builder.AddMarkupContent(19, "<span aria-hidden=\"true\">&times;</span>");
					builder.CloseElement();
					builder.CloseElement();
				}
			}
			else
			{
				builder.AddMarkupContent(20, "<span class=\"text-muted\">Select Departments</span>");
			}
			builder.CloseElement();

			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "dropdown-menu p-3 w-100");
			builder.AddAttribute(23, "style", "min-width: 250px;");
			builder.OpenElement(24, "div");
			builder.AddAttribute(25, "class", "form-check mb-2");
			builder.OpenElement(26, "input");
			builder.AddAttribute(27, "class", "form-check-input");
			builder.AddAttribute(28, "type", "checkbox");
			builder.AddAttribute(29, "id", "selectAll");
			builder.AddAttribute(30, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ToggleSelectAll));
			// AllSelected recomputes the Select All state on every render, so it follows changes
			// made by the individual checkboxes.
			builder.AddAttribute(31, "checked", AllSelected());
			builder.CloseElement();
			builder.AddMarkupContent(32, "<label class=\"form-check-label\" for=\"selectAll\">Select All</label>");
			builder.CloseElement();

			builder.OpenElement(33, "div");
			builder.AddAttribute(34, "style", "max-height: 250px; overflow-y: auto;");
			foreach (var department in departments)
			{
				// Building the id from the department Id keeps each label's for attribute on its
				// own checkbox. For example, Id 7 gives dept_7.
				var checkboxId = "dept_" + department.Id.ToString();
				builder.OpenElement(35, "div");
				builder.AddAttribute(36, "class", "form-check mb-1");
				builder.OpenElement(37, "input");
				builder.AddAttribute(38, "class", "form-check-input");
				builder.AddAttribute(39, "type", "checkbox");
				builder.AddAttribute(40, "id", checkboxId);
				builder.AddAttribute(41, "value", department.Id);
				builder.AddAttribute(42, "checked", projectVm.AddNewProject.departmentIds.Contains(department.Id));
				// Each handler passes its own department Id along with the event, so
				// OnCheckboxChange knows which entry changed.
				builder.AddAttribute(43, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCheckboxChange(e, department.Id)));
				builder.CloseElement();
				builder.OpenElement(44, "label");
				builder.AddAttribute(45, "class", "form-check-label");
				builder.AddAttribute(46, "for", checkboxId);
				builder.AddContent(47, department.Name);
				builder.CloseElement();
				builder.CloseElement();
			}
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();
			// This validation message sits after the dropdown and exists only while the picker is
			// rendered, which means while IsInterDepartment is true.
			AddValidationMessage(builder, 48, () => projectVm.AddNewProject.departmentIds);
			builder.CloseRegion();
		}

		/// <summary>
		/// Chosen files reach HandleFileSelection through OnChange. The field is optional and gets
		/// no ValidationMessage.
		/// </summary>
		private void BuildDocumentUploadField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, "Upload Any Imp. Docs", false);
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "upload_docs_content");
			builder.OpenComponent<InputFile>(12);
			builder.AddComponentParameter(13, "id", "file-upload");
			builder.AddComponentParameter(14, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleFileSelection));
			builder.AddComponentParameter(15, "Value", uploadFiles);
			builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<IBrowserFile>(this, value => uploadFiles = value));
			builder.CloseComponent();
			builder.CloseElement();
			CloseField(builder);
			builder.CloseRegion();
		}

		/// <summary>
		/// The description spans the full row with no bottom margin and is the last field in the
		/// body. The editor component uses the fixed Id addDescription and writes its text back
		/// into AddNewProject.Description, which the ValidationMessage then checks.
		/// </summary>
		private void BuildDescriptionField(RenderTreeBuilder builder, int sequence)
		{
			builder.OpenRegion(sequence);
			OpenField(builder, "Description", true, "col-sm-12", "form-group mb-0");
			builder.OpenComponent<CKEditorBlazor>(10);
			builder.AddComponentParameter(11, "Id", "addDescription");
			builder.AddComponentParameter(12, "Value", projectVm.AddNewProject.Description);
			builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVm.AddNewProject.Description = value));
			builder.AddComponentParameter(14, "ValueExpression", (Expression<Func<string>>)(() => projectVm.AddNewProject.Description));
			builder.CloseComponent();
			AddValidationMessage(builder, 15, () => projectVm.AddNewProject.Description);
			CloseField(builder);
			builder.CloseRegion();
		}
	}
}
