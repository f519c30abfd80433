/*
 * Builds the body of the project edit modal as a render tree, binding nearly every input two-way
 * to projectVm.editProject and a few to component fields (_selectedUpdDomain, _selectedMember,
 * uploadFiles). Selections and clicks go to the component's own handlers, such as
 * HandleClientSelection, ToggleShowMore, IsInterdepartmentChange, ToggleSelectAll,
 * OnCheckboxChange, RemoveDepartment, HandleFileSelection, DeleteFiles and CreateDuplicateProject.
 * Flags such as IsErrorClass, IsErrorClassDomain, IsInterDepartment, showMoreSalesPersons and
 * isSubmitting are only read here. Each is read when the fragment renders, so a handler must
 * change the flag and let the component re-render before the form reflects it.
 */
using AutoMapper;
using BlazorApp1.Auth;
using BlazorBootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Security.Claims;
using RenbeNor.Application.Features.Common;
using RenbeNor.Application.Features.ProjectManager.Data;
using RenbeNor.Application.Features.Reports.Data;
using RenbeNor.Components.CKEditor;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Entities.Projects;
using RenbeNor.Domain.Models;
using RenbeNor.Domain.Models.Company;
using RenbeNor.Domain.Models.Client;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.File;
using RenbeNor.Domain.Models.FileUpload;
using RenbeNor.Domain.Models.Notification;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Timesheet;
using RenbeNor.Domain.Requests;
using RenbeNor.Domain.Response;
using RenbeNor.Handlers.Interface;
using RenbeNor.Layout.Manager;
using RenbeNor.Models;
using RenbeNor.Pages.Admin.Timesheets;
using RenbeNor.Services;
using RenbeNor.Services.Contracts;
using RenbeNor.Services.Edit.EmpEvaluation;
using RenbeNor.Services.MemoryCaching;
using RenbeNor.Services.Shared;

namespace RenbeNor.Pages.Common.Project
{
    public partial class ProjectDetail : ComponentBase
    {

        #region Project Edit Form Section 
        /// <summary>
        /// Returns a fragment that builds markup lazily: nothing is read from projectVm when bud is
        /// called, only each time the fragment renders. The integer passed to each builder call is
        /// a sequence number the renderer uses to match old and new output. It must stay fixed for
        /// its source position, which is why numbers inside loops repeat on every iteration.
        /// </summary>
        private RenderFragment bud(EditContext context) => builder =>
        {
            // Makes the surrounding EditContext run data-annotation checks on the model. Every
            // ValidationMessage below depends on it, and the enclosing form must cascade that
            // EditContext for it to work.
            builder.OpenComponent<DataAnnotationsValidator>(1078);
            builder.CloseComponent();
            builder.AddMarkupContent(1079, "\r\n                        ");
            builder.OpenElement(1080, "div");
            builder.AddAttribute(1081, "class", "modal-body text-center p-4 pb-5");
            builder.OpenElement(1082, "div");
            builder.AddAttribute(1083, "class", "status-repeat-box row m-0");
            builder.OpenElement(1084, "div");
            builder.AddAttribute(1085, "class", "col-sm-6");
            builder.OpenElement(1086, "div");
            builder.AddAttribute(1087, "class", "form-group");
            builder.AddMarkupContent(1088, "<label>Project Name <span class=\"text-danger\">*</span></label>\r\n                                        ");
            builder.OpenComponent<InputText>(1089);
            builder.AddComponentParameter(1090, "id", "projectName");
            // InputText passes this unmatched parameter through as a plain HTML attribute. The
            // browser runs validateInput on each keypress, and a false return cancels that key
            // before any value reaches Name.
            builder.AddComponentParameter(1091, "onkeypress", "return validateInput(event)");
            builder.AddComponentParameter(1092, "type", "text");
            builder.AddComponentParameter(1093, "class", "form-control");
            builder.AddComponentParameter(1094, "placeholder", "");
            // Value shows the current Name and ValueChanged writes the edit back. ValueExpression
            // identifies the Name field to the EditContext, so validation state and the message
            // below attach to it.
            builder.AddComponentParameter(1095, nameof(InputText.Value), BindConverter.FormatValue(projectVm.editProject.Name));
            builder.AddComponentParameter(1096, nameof(InputText.ValueChanged), EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.Name = __value, projectVm.editProject.Name));
            builder.AddComponentParameter(1097, nameof(InputText.ValueExpression), (System.Linq.Expressions.Expression<Func<string>>)(() => projectVm.editProject.Name));
            builder.CloseComponent();
            builder.AddMarkupContent(1098, "\r\n                                        ");
            // Shows any validation errors that the EditContext holds for Name, matched through the
            // same expression as the input.
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_19<string>(builder, 1099, 1100, (System.Linq.Expressions.Expression<System.Func<string>>)(() => projectVm.editProject.Name));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1101, "\r\n                                ");
            builder.OpenElement(1102, "div");
            builder.AddAttribute(1103, "class", "col-sm-6");
            builder.OpenElement(1104, "div");
            builder.AddAttribute(1105, "class", "form-group");
            builder.AddMarkupContent(1106, "<label>Client Name <span class=\"text-danger\">*</span></label>\r\n                                        ");
            // A plain select, not InputSelect, so ClientName is not bound. HandleClientSelection
            // receives the change and its Value, which is the chosen option's value attribute.
            builder.OpenElement(1107, "select");
            builder.AddAttribute(1108, "id", "inputState");
            builder.AddAttribute(1109, "class", "form-control");
            builder.AddAttribute<ChangeEventArgs>(1110, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, new Action<ChangeEventArgs>(this.HandleClientSelection)));
            // The first option shows the current ClientName and has no value attribute. By HTML
            // rules its value is its text, so selecting it sends the name rather than an Id.
            builder.OpenElement(1111, "option");
            builder.AddContent(1112, projectVm.editProject.ClientName);
            builder.CloseElement();
            // When ClientList is null or empty, only the current-name option renders and the user
            // cannot pick another client.
            if (ClientList != null && ClientList.Any())
            {
                foreach (SelectModel c in ClientList)
                {
                    builder.OpenElement(1113, "option");
                    builder.AddAttribute(1114, "value", c.Id);
                    // ChangeEventArgs carries only the option's value, the Id, and not this
                    // attribute.
                    builder.AddAttribute(1115, "data-clientname", c.Name);
                    builder.AddContent(1116, c.Name);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.AddMarkupContent(1117, "\r\n                                        ");
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_20<string>(builder, 1118, 1119, (System.Linq.Expressions.Expression<System.Func<string>>)(() => projectVm.editProject.ClientName));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1120, "\r\n                                ");
            builder.OpenElement(1121, "div");
            builder.AddAttribute(1122, "class", "col-sm-6");
            builder.OpenElement(1123, "div");
            builder.AddAttribute(1124, "class", "form-group");
            builder.AddMarkupContent(1125, "<label>Hiring Platform <span class=\"text-danger\">*</span></label>\r\n                                        ");
            // InputSelect<int> bound to HiringStatus. The if at the Contract Url field reads this
            // value, so changing the selection shows or hides that field on the next render.
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateInputSelect_21<int>(builder, 1126, 1127, "form-control", 1128, projectVm.editProject.HiringStatus, 1129, EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.HiringStatus = __value, projectVm.editProject.HiringStatus), 1130, (System.Linq.Expressions.Expression<System.Func<int>>)(() => projectVm.editProject.HiringStatus), 1131, new RenderFragment((__builder3) => {
                int _ = projectVm.editProject.HiringStatus;
                // Unlike the project-status loop, this one has no null guard, so
                // projectVm.HiringStatus must be non-null whenever the form renders.
                foreach (ListItemModel f in projectVm.HiringStatus)
                {
                    __builder3.OpenElement(1132, "option");
                    // A list item with Value "0" renders with an empty value and acts as a
                    // placeholder. InputSelect<int> cannot parse "" into an int, so picking it
                    // leaves HiringStatus as it was and records a parse error for the field
                    // instead. Any other item, for example Value "2", parses to 2.
                    __builder3.AddAttribute(1133, "value", f.Value == "0" ? "" : f.Value);
                    __builder3.AddContent(1134, f.Text);
                    __builder3.CloseElement();
                }
            }
            ));
            builder.AddMarkupContent(1135, "\r\n                                        ");
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_22<int>(builder, 1136, 1137, (System.Linq.Expressions.Expression<System.Func<int>>)(() => projectVm.editProject.HiringStatus));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1138, "\r\n\r\n                                ");
            builder.OpenElement(1139, "div");
            builder.AddAttribute(1140, "class", "col-sm-6");
            builder.OpenElement(1141, "div");
            builder.AddAttribute(1142, "class", "form-group");
            builder.AddMarkupContent(1143, "<label>Project Status <span class=\"text-danger\">*</span></label>\r\n                                        ");
            // Same pattern as hiring status, bound to ProjectStatus, with the same empty-value
            // placeholder for a "0" item.
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateInputSelect_23<int>(builder, 1144, 1145, "form-control", 1146, projectVm.editProject.ProjectStatus, 1147, EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.ProjectStatus = __value, projectVm.editProject.ProjectStatus), 1148, (System.Linq.Expressions.Expression<System.Func<int>>)(() => projectVm.editProject.ProjectStatus), 1149, new RenderFragment((__builder3) => {
                // A null or empty ProjectStatus list gives a select with no options at all.
                if (projectVm.ProjectStatus != null && projectVm.ProjectStatus.Any())
                {
                    foreach (ListItemModel m in projectVm.ProjectStatus)
                    {
                        __builder3.OpenElement(1150, "option");
                        __builder3.AddAttribute(1151, "value", m.Value == "0" ? "" : m.Value);
                        __builder3.AddContent(1152, m.Text);
                        __builder3.CloseElement();
                    }
                }
            }
            ));
            builder.AddMarkupContent(1153, "\r\n                                        ");
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_24<int>(builder, 1154, 1155, (System.Linq.Expressions.Expression<System.Func<int>>)(() => projectVm.editProject.ProjectStatus));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1156, "\r\n                                ");
            builder.OpenElement(1157, "div");
            builder.AddAttribute(1158, "class", "col-sm-6");
            builder.OpenElement(1159, "div");
            builder.AddAttribute(1160, "class", "form-group");
            builder.AddMarkupContent(1161, "<label>Billing Type <span class=\"text-danger\">*</span></label>\r\n                                        ");
            // Billing type is held as an int in IsBilling and bound the same way as the two
            // selects above.
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateInputSelect_25<int>(builder, 1162, 1163, "form-control", 1164, projectVm.editProject.IsBilling, 1165, EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.IsBilling = __value, projectVm.editProject.IsBilling), 1166, (System.Linq.Expressions.Expression<System.Func<int>>)(() => projectVm.editProject.IsBilling), 1167, new RenderFragment((__builder3) => {
                // Only editProject is checked here; projectVm.BilingTypes itself is iterated
                // directly and must be non-null.
                if (projectVm.editProject != null)
                {
                    foreach (ListItemModel r in projectVm.BilingTypes)
                    {
                        __builder3.OpenElement(1168, "option");
                        __builder3.AddAttribute(1169, "value", r.Value == "0" ? "" : r.Value);
                        __builder3.AddContent(1170, r.Text);
                        __builder3.CloseElement();
                    }
                }
            }
            ));
            builder.AddMarkupContent(1171, "\r\n                                        ");
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_26<int>(builder, 1172, 1173, (System.Linq.Expressions.Expression<System.Func<int>>)(() => projectVm.editProject.IsBilling));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1174, "\r\n                                ");
            builder.OpenElement(1175, "div");
            builder.AddAttribute(1176, "class", "col-sm-6");
            builder.OpenElement(1177, "div");
            builder.AddAttribute(1178, "class", "form-group");
            builder.AddMarkupContent(1179, "<label>Production Url</label>\r\n                                        ");
            // Production Url has no required marker, but it still gets a ValidationMessage, so any
            // annotation on ProductionUrl will show its error here.
            builder.OpenComponent<InputText>(1180);
            builder.AddComponentParameter(1181, "class", "form-control");
            builder.AddComponentParameter(1182, "placeholder", "ProductionUrl");
            builder.AddComponentParameter(1183, nameof(InputText.Value), BindConverter.FormatValue(projectVm.editProject.ProductionUrl));
            builder.AddComponentParameter(1184, nameof(InputText.ValueChanged), EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.ProductionUrl = __value, projectVm.editProject.ProductionUrl));
            builder.AddComponentParameter(1185, nameof(InputText.ValueExpression), (System.Linq.Expressions.Expression<Func<string>>)(() => projectVm.editProject.ProductionUrl));
            builder.CloseComponent();
            builder.AddMarkupContent(1186, "\r\n                                        ");
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_27<string>(builder, 1187, 1188, (System.Linq.Expressions.Expression<System.Func<string>>)(() => projectVm.editProject.ProductionUrl));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1189, "\r\n                                ");
            builder.OpenElement(1190, "div");
            builder.AddAttribute(1191, "class", "col-sm-6");
            builder.OpenElement(1192, "div");
            builder.AddAttribute(1193, "class", "form-group");
            builder.AddMarkupContent(1194, "<label>Dev/Stage Url</label>\r\n                                        ");
            // Stage Url mirrors Production Url: optional by its label, bound two-way, with its own
            // validation message.
            builder.OpenComponent<InputText>(1195);
            builder.AddComponentParameter(1196, "class", "form-control");
            builder.AddComponentParameter(1197, "placeholder", "StageUrl");
            builder.AddComponentParameter(1198, nameof(InputText.Value), BindConverter.FormatValue(projectVm.editProject.StageUrl));
            builder.AddComponentParameter(1199, nameof(InputText.ValueChanged), EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.StageUrl = __value, projectVm.editProject.StageUrl));
            builder.AddComponentParameter(1200, nameof(InputText.ValueExpression), (System.Linq.Expressions.Expression<Func<string>>)(() => projectVm.editProject.StageUrl));
            builder.CloseComponent();
            builder.AddMarkupContent(1201, "\r\n                                        ");
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_28<string>(builder, 1202, 1203, (System.Linq.Expressions.Expression<System.Func<string>>)(() => projectVm.editProject.StageUrl));
            builder.CloseElement();
            builder.CloseElement();
            // Contract Url exists only for hiring statuses 1 and 2. For example, switching
            // HiringStatus from 2 to 3 removes the field on re-render. Hiding it does not change
            // what DataAnnotationsValidator checks on submit, because that validator works on the
            // model object, not on the rendered inputs.
            if (projectVm.editProject.HiringStatus == 1 || projectVm.editProject.HiringStatus == 2)
            {
                builder.OpenElement(1204, "div");
                builder.AddAttribute(1205, "class", "col-sm-6");
                builder.OpenElement(1206, "div");
                builder.AddAttribute(1207, "class", "form-group");
                builder.AddMarkupContent(1208, "<label>Contract Url <span class=\"text-danger\">*</span></label>\r\n                                            ");
                builder.OpenComponent<InputText>(1209);
                builder.AddComponentParameter(1210, "class", "form-control");
                builder.AddComponentParameter(1211, "placeholder", "");
                builder.AddComponentParameter(1212, nameof(InputText.Value), BindConverter.FormatValue(projectVm.editProject.ContractUrl));
                builder.AddComponentParameter(1213, nameof(InputText.ValueChanged), EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.ContractUrl = __value, projectVm.editProject.ContractUrl));
                builder.AddComponentParameter(1214, nameof(InputText.ValueExpression), (System.Linq.Expressions.Expression<Func<string>>)(() => projectVm.editProject.ContractUrl));
                builder.CloseComponent();
                builder.AddMarkupContent(1215, "\r\n                                            ");
                __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_29<string>(builder, 1216, 1217, (System.Linq.Expressions.Expression<System.Func<string>>)(() => projectVm.editProject.ContractUrl));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(1218, "div");
            builder.AddAttribute(1219, "class", "col-sm-6");
            builder.OpenElement(1220, "div");
            builder.AddAttribute(1221, "class", "form-group");
            builder.AddMarkupContent(1222, "<label>Assign Sale Person <span class=\"text-danger\">*</span></label>");
            // With no sales-person data, only the label renders inside this group: no select and
            // no validation message.
            if (salesPersonsReponses != null && salesPersonsReponses.Any())
            {
                // Besides the two-way binding on SalesPerson, ToggleShowMore receives each change
                // from ValueChanged. The trailing "0" option below relies on this handler.
                __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateInputSelect_30<string>(builder, 1223, 1224, "form-control", null, null, 1226, projectVm.editProject.SalesPerson, 1227, EventCallback.Factory.CreateInferred(this, __value => { projectVm.editProject.SalesPerson = __value; ToggleShowMore(new ChangeEventArgs { Value = __value }); }, projectVm.editProject.SalesPerson), 1228, (System.Linq.Expressions.Expression<System.Func<string>>)(() => projectVm.editProject.SalesPerson), 1229, new RenderFragment((__builder3) => {
                    // This prompt option has an empty value. Because the select's type is string,
                    // choosing it sets SalesPerson to an empty string rather than leaving it
                    // unchanged.
                    __builder3.AddMarkupContent(1230, "<option value>Select a Sale Person</option>");
                    foreach (SalesPersonsReponse t in salesPersonsReponses)
                    {
                        // Each department becomes an optgroup headed by its name, with its sales
                        // people listed under it.
                        __builder3.OpenElement(1231, "optgroup");
                        __builder3.AddAttribute(1232, "label", t.departmentName);
                        foreach (SalesPerson d in t.salesPersons)
                        {
                            __builder3.OpenElement(1233, "option");
                            __builder3.AddAttribute(1234, "value", d.id);
                            __builder3.AddAttribute(1235, "selected", d.id + " == projectVm.editProject.SalesPerson");
                            __builder3.AddContent(1236, d.name);
                            __builder3.CloseElement();
                        }
                        __builder3.CloseElement();
                    }
                    // When the user picks this option, the binding lambda first assigns "0" to
                    // SalesPerson and only then calls ToggleShowMore with "0". Its label reads
                    // "Show Less" or "Show More" from showMoreSalesPersons at render time.
                    __builder3.OpenElement(1237, "option");
                    __builder3.AddAttribute(1238, "value", "0");
                    __builder3.AddContent(1239, showMoreSalesPersons ? "Show Less" : "Show More");
                    __builder3.CloseElement();
                }
                ));
                builder.AddMarkupContent(1240, "\r\n                                                ");
                __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_31<string>(builder, 1241, 1242, (System.Linq.Expressions.Expression<System.Func<string>>)(() => projectVm.editProject.SalesPerson));
            }
            // These closes end the column and form-group divs whether or not the select above was
            // rendered.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1243, "\r\n                                ");
            builder.OpenElement(1244, "div");
            builder.AddAttribute(1245, "class", "col-sm-6");
            builder.OpenElement(1246, "div");
            builder.AddAttribute(1247, "class", "form-group projectNo_width");
            builder.AddMarkupContent(1248, "<label>Project Number</label>\r\n                                        ");
            // Project number is display-only. The disabled input raises no input events, so
            // although ValueChanged is wired, the user never changes InvoiceProjectID from here.
            builder.OpenComponent<InputText>(1249);
            builder.AddComponentParameter(1250, "type", "text");
            builder.AddComponentParameter(1251, "class", "form-control");
            builder.AddComponentParameter(1252, "disabled", true);
            builder.AddComponentParameter(1253, nameof(InputText.Value), BindConverter.FormatValue(projectVm.editProject.InvoiceProjectID));
            builder.AddComponentParameter(1254, nameof(InputText.ValueChanged), EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.InvoiceProjectID = __value, projectVm.editProject.InvoiceProjectID));
            builder.AddComponentParameter(1255, nameof(InputText.ValueExpression), (System.Linq.Expressions.Expression<Func<string>>)(() => projectVm.editProject.InvoiceProjectID));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1256, "\r\n                                ");
            builder.OpenElement(1257, "div");
            builder.AddAttribute(1258, "class", "col-sm-6");
            builder.OpenElement(1259, "div");
            builder.AddAttribute(1260, "class", "form-group");
            builder.AddMarkupContent(1261, "<label>Technology Set <span class=\"text-danger\">*</span></label>\r\n                                        ");
            // Technology autocomplete: GetSelectedTech maps the typed text to matching SelectList
            // items, and SkillAddedMethod maps a text to a single SelectList. The chosen list is
            // bound to Selectedtech. The literal 1 pairs with the "minimum of 1 characters" prompt
            // further on, and IsErrorClass adds the "invalid" class.
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateAutocomplete_32<SelectList, SelectList>(builder, 1262, 1263, new Func<string, Task<IEnumerable<SelectList>>>(this.GetSelectedTech), 1264, true, 1265, new bool?(true), 1266, 1, 1267, IsErrorClass ? "invalid" : "", 1268, new Func<string, Task<Domain.Models.Technology.SelectList>>(this.SkillAddedMethod), 1269, "Search by first name...", 1270, projectVm.editProject.Selectedtech, 1271, EventCallback.Factory.Create<IList<SelectList>>(this, EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.Selectedtech = __value, projectVm.editProject.Selectedtech)), 1272, (System.Linq.Expressions.Expression<System.Func<IList<SelectList>>>)(() => projectVm.editProject.Selectedtech), 1273, (RenderFragment<SelectList>)((SelectList) => new RenderFragment((__builder3) => {
                // Both SelectList item templates of this autocomplete print only the item's Name.
                __builder3.AddContent(1274, SelectList.Name);
            }
            )), 1275, new RenderFragment((__builder3) => {
                __builder3.AddMarkupContent(1276, "\r\n                                                Please enter a minimum of 1 characters to perform a search.\r\n                                            ");
            }
            ), 1277, (RenderFragment<string>)((searchText) => new RenderFragment((__builder3) => {
                // This template receives the typed search text and echoes it inside the add
                // prompt.
                __builder3.AddMarkupContent(1278, "\r\n                                                Add \"");
                __builder3.AddContent(1279, searchText);
                __builder3.AddMarkupContent(1280, "\" as a new user <br>\r\n                                                The newly added skill will be selected after being added.\r\n                                            ");
            }
            )), 1281, (RenderFragment<SelectList>)((SelectList) => new RenderFragment((__builder3) => {
                __builder3.AddContent(1282, SelectList.Name);
            }
            )));
            builder.AddMarkupContent(1283, "\r\n                                        ");
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_33<IList<SelectList>>(builder, 1284, 1285, (System.Linq.Expressions.Expression<System.Func<IList<SelectList>>>)(() => projectVm.editProject.Selectedtech));
            // The "at least 3" text is only displayed here, driven by IsErrorClass. Nothing in
            // this render counts Selectedtech; the flag must be set by the component's own checks.
            if (IsErrorClass)
            {
                builder.AddMarkupContent(1286, "<p class=\"text-danger\">At least 3 technologies must be selected.</p>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1287, "\r\n                                ");
            builder.OpenElement(1288, "div");
            builder.AddAttribute(1289, "class", "col-sm-6");
            builder.OpenElement(1290, "div");
            builder.AddAttribute(1291, "class", "theme-flex-inline");
            builder.OpenElement(1292, "div");
            builder.AddAttribute(1293, "class", "form-group application_width");
            builder.AddMarkupContent(1294, "<label>Application Domains <span class=\"text-danger\">*</span></label>\r\n                                            ");
            // Domain autocomplete, built like the technology one but using GetSelectedDomainUpd
            // and DomainUpdAddedMethod. The selection lands in the component field
            // _selectedUpdDomain, not on editProject. It has no ValidationMessage, so its only
            // error display is the IsErrorClassDomain paragraph below.
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateAutocomplete_34<ProjectApplicationDomain, ProjectApplicationDomain>(builder, 1295, 1296, new Func<string, Task<IEnumerable<ProjectApplicationDomain>>>(this.GetSelectedDomainUpd), 1297, true, 1298, new bool?(true), 1299, 1, 1300, IsErrorClassDomain ? "invalid" : "", 1301, new Func<string, Task<Domain.Models.Projects.ProjectApplicationDomain>>(this.DomainUpdAddedMethod), 1302, "Search by first name...", 1303, _selectedUpdDomain, 1304, EventCallback.Factory.Create<IList<ProjectApplicationDomain>>(this, EventCallback.Factory.CreateInferred(this, __value => _selectedUpdDomain = __value, _selectedUpdDomain)), 1305, (System.Linq.Expressions.Expression<System.Func<IList<ProjectApplicationDomain>>>)(() => _selectedUpdDomain), 1306, (RenderFragment<ProjectApplicationDomain>)((SelectList) => new RenderFragment((__builder3) => {
                // Domain entries, both in results and among selected items, display their
                // domainType.
                __builder3.AddContent(1307, SelectList.domainType);
            }
            )), 1308, new RenderFragment((__builder3) => {
                __builder3.AddMarkupContent(1309, "\r\n                                                    Please enter a minimum of 1 characters to perform a search.\r\n                                                ");
            }
            ), 1310, (RenderFragment<string>)((searchText) => new RenderFragment((__builder3) => {
                __builder3.AddMarkupContent(1311, "\r\n                                                    Add \"");
                __builder3.AddContent(1312, searchText);
                __builder3.AddMarkupContent(1313, "\" as a new user <br>\r\n                                                    The newly added skill will be selected after being added.\r\n                                                ");
            }
            )), 1314, (RenderFragment<ProjectApplicationDomain>)((SelectList) => new RenderFragment((__builder3) => {
                __builder3.AddContent(1315, SelectList.domainType);
            }
            )));
            // The domain error is driven only by IsErrorClassDomain, the same flag that adds
            // "invalid" to the autocomplete.
            if (IsErrorClassDomain)
            {
                builder.AddMarkupContent(1316, "<p class=\"text-danger\">Domain Name is required</p>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1317, "\r\n                                ");
            builder.OpenElement(1318, "div");
            builder.AddAttribute(1319, "class", "col-sm-6");
            builder.OpenElement(1320, "div");
            builder.AddAttribute(1321, "class", "form-group");
            builder.AddMarkupContent(1322, "<label>Project Assign List <span class=\"text-danger\">*</span></label>\r\n                                        ");
            // Member autocomplete bound to the component field _selectedMember, searched through
            // GetSelectedMember. Its arguments include no class parameter, no add callback and no
            // prompt templates, only the two item templates.
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateAutocomplete_35<Domain.Common.ListItemModel, Domain.Common.ListItemModel>(builder, 1323, 1324, new Func<string, Task<IEnumerable<ListItemModel>>>(this.GetSelectedMember), 1325, true, 1326, new bool?(true), 1327, 1, 1328, "Search by first name...", 1329, _selectedMember, 1330, EventCallback.Factory.Create<IList<ListItemModel>>(this, EventCallback.Factory.CreateInferred(this, __value => _selectedMember = __value, _selectedMember)), 1331, (System.Linq.Expressions.Expression<System.Func<IList<ListItemModel>>>)(() => _selectedMember), 1332, (RenderFragment<ListItemModel>)((ListItemModel) => new RenderFragment((__builder3) => {
                // Member results and selections display the ListItemModel Text.
                __builder3.AddContent(1333, ListItemModel.Text);
            }
            )), 1334, (RenderFragment<ListItemModel>)((ListItemModel) => new RenderFragment((__builder3) => {
                __builder3.AddContent(1335, ListItemModel.Text);
            }
            )));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1336, "\r\n                                ");
            builder.OpenElement(1337, "div");
            builder.AddAttribute(1338, "class", "col-sm-6");
            builder.OpenElement(1339, "div");
            builder.AddAttribute(1340, "class", "col-md-12 form-group");
            builder.OpenElement(1341, "label");
            builder.AddAttribute(1342, "class", "custom-control custom-checkbox mb-0");
            builder.OpenElement(1343, "input");
            builder.AddAttribute(1344, "type", "checkbox");
            builder.AddAttribute(1345, "class", "custom-control-input");
            // The checkbox has both this click handler and a binder on change. The browser raises
            // click before change, so IsInterdepartmentChange is dispatched before the binder
            // writes the new InterDepartment value. The picker below is shown by
            // IsInterDepartment, a separate field, not by editProject.InterDepartment.
            builder.AddAttribute<MouseEventArgs>(1346, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (Action)(() => this.IsInterdepartmentChange())));
            builder.AddAttribute(1347, "checked", BindConverter.FormatValue(projectVm.editProject.InterDepartment));
            builder.AddAttribute<ChangeEventArgs>(1348, "onchange", EventCallback.Factory.CreateBinder(this, __value => projectVm.editProject.InterDepartment = __value, projectVm.editProject.InterDepartment));
            // Tells the renderer that the bound change handler updates "checked", so later diffs
            // compare against the value the user set in the browser.
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.AddMarkupContent(1349, "\r\n                                            ");
            builder.AddMarkupContent(1350, "<span class=\"custom-control-label\">Inter Departmental</span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1351, "\r\n                                    ");
            builder.OpenElement(1352, "div");
            builder.AddAttribute(1353, "class", "col-md-12 form-group");
            // The department picker, its badges and its validation message render only while
            // IsInterDepartment is true.
            if (IsInterDepartment)
            {
                builder.OpenElement(1354, "div");
                builder.AddAttribute(1355, "class", "dropdown w-100");
                builder.OpenElement(1356, "div");
                builder.AddAttribute(1357, "class", "form-control d-flex flex-wrap align-items-center position-relative");
                // Bootstrap's dropdown script opens the .dropdown-menu that follows this toggle.
                // The menu built below must stay a sibling of it inside the same dropdown div.
                builder.AddAttribute(1358, "data-bs-toggle", "dropdown");
                builder.AddAttribute(1359, "aria-expanded", "false");
                builder.AddAttribute(1360, "style", "cursor: pointer; gap: 10px; min-height: 50px; padding: 10px; max-width: 100%; overflow: auto;");
                builder.AddAttribute(1361, "disabled", !IsInterDepartment);

                // Display selected departments as badges
                if (projectVm.editProject.departmentIds.Any())
                {
                    // Badges follow the order of the departments list, and only for ids found in
                    // it. An id in departmentIds with no matching department gets no badge.
                    // departmentIds must be non-null here.
                    foreach (var department in departments.Where(d => projectVm.editProject.departmentIds.Contains(d.Id)))
                    {
                        builder.OpenElement(1362, "span");
                        builder.AddAttribute(1363, "class", "badge bg-primary text-white d-flex align-items-center me-1");
                        builder.AddAttribute(1364, "style", "padding: 5px 10px; position: relative; display: flex; align-items: center;");

                        builder.AddContent(1365, department.Name);
                        builder.AddMarkupContent(1366, "\r\n                                                                    ");

                        // Remove Button in Badge
                        builder.OpenElement(1367, "button");
                        builder.AddAttribute(1368, "type", "button");
                        builder.AddAttribute(1369, "disabled", !IsInterDepartment);
                        builder.AddAttribute(1370, "class", "btn-close btn-close-white ms-2 remove-button");
                        builder.AddAttribute(1371, "style", "background: transparent; border: none; cursor: pointer;");
                        builder.AddAttribute(1372, "aria-label", "Remove");
                        // The foreach variable is new on each iteration, so each lambda captures
                        // its own department. The close button on a "Sales" badge removes only the
                        // Sales id.
                        builder.AddAttribute(1373, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveDepartment(department.Id)));
                        builder.AddMarkupContent(1374, "<span aria-hidden=\"true\">&times;</span>");
                        builder.CloseElement(); // End of button

                        builder.CloseElement(); // End of badge
                    }
                }
                else
                {
                    // Shown in place of badges when no department id is selected.
                    builder.AddMarkupContent(1375, "<span class=\"text-muted\">Select Departments</span>");
                }

                builder.CloseElement(); // End of dropdown input

                // Dropdown Menu for Selection
                builder.AddMarkupContent(1376, "\r\n                                                ");
                builder.OpenElement(1377, "div");
                builder.AddAttribute(1378, "class", "dropdown-menu p-3 w-100");
                builder.AddAttribute(1379, "style", "min-width: 250px;");

                // Select All Checkbox
                builder.OpenElement(1380, "div");
                builder.AddAttribute(1381, "class", "form-check mb-2");
                builder.OpenElement(1382, "input");
                builder.AddAttribute(1383, "class", "form-check-input");
                builder.AddAttribute(1384, "type", "checkbox");
                builder.AddAttribute(1385, "id", "selectAll");
                // Select All is not bound. Its checked state is recomputed from AllSelected() on
                // every render, and ToggleSelectAll handles the change.
                builder.AddAttribute(1386, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ToggleSelectAll));
                builder.AddAttribute(1387, "checked", AllSelected());
                builder.CloseElement(); // End of checkbox input
                builder.AddMarkupContent(1388, "\r\n                                                            ");
                builder.AddMarkupContent(1389, "<label class=\"form-check-label\" for=\"selectAll\">\r\n                                                                Select All\r\n                                                            </label>");
                builder.CloseElement(); // End of form-check div

                builder.AddMarkupContent(1390, "\r\n\r\n                                                        ");
                builder.OpenElement(1391, "div");
                builder.AddAttribute(1392, "style", "max-height: 250px; overflow-y: auto;");

                // One checkbox per department. Its checked state is read from departmentIds on
                // each render, and OnCheckboxChange receives both the event and that department's
                // Id.
                foreach (var status in departments)
                {
                    builder.OpenElement(1393, "div");
                    builder.AddAttribute(1394, "class", "form-check mb-1");
                    builder.OpenElement(1395, "input");
                    builder.AddAttribute(1396, "class", "form-check-input");
                    builder.AddAttribute(1397, "type", "checkbox");
                    // The id and the label's for attribute match, so clicking the label toggles
                    // the box. For example, Id 7 gives "dept_7" on both.
                    builder.AddAttribute(1398, "id", "dept_" + status.Id);
                    builder.AddAttribute(1399, "value", status.Id);
                    builder.AddAttribute(1400, "checked", projectVm.editProject.departmentIds.Contains(status.Id));
                    builder.AddAttribute(1401, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, (e) => OnCheckboxChange(e, status.Id)));
                    builder.CloseElement(); // End of checkbox input
                    builder.AddMarkupContent(1402, "\r\n                                                            ");
                    builder.OpenElement(1403, "label");
                    builder.AddAttribute(1404, "class", "form-check-label");
                    builder.AddAttribute(1405, "for", "dept_" + status.Id);
                    builder.AddContent(1406, status.Name);
                    builder.CloseElement(); // End of label
                    builder.CloseElement(); // End of form-check div
                }

                builder.CloseElement(); // End of scrollable div
                builder.CloseElement(); // End of dropdown menu
                builder.CloseElement(); // End of dropdown div

                builder.AddMarkupContent(1407, "\r\n                                            ");
                // Errors for departmentIds appear only while the picker is visible; the message is
                // absent when inter-department is off.
                __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_36<List<int>>(builder, 1408, 1409, (System.Linq.Expressions.Expression<System.Func<List<int>>>)(() => projectVm.editProject.departmentIds));
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1410, "\r\n                                ");
            builder.OpenElement(1411, "div");
            builder.AddAttribute(1412, "class", "col-sm-6");
            builder.OpenElement(1413, "div");
            builder.AddAttribute(1414, "class", "form-group");
            builder.OpenElement(1415, "div");
            builder.AddAttribute(1416, "class", "row");
            builder.AddMarkupContent(1417, "<label>Upload Any Imp. Docs</label>\r\n                                            ");
            builder.OpenElement(1418, "div");
            builder.AddAttribute(1419, "class", "upload_docs_content");
            builder.OpenComponent<InputFile>(1420);
            builder.AddComponentParameter(1421, "id", "file-upload");
            // HandleFileSelection receives the files the user picked. uploadFiles is passed in as
            // Value and written back through ValueChanged.
            builder.AddComponentParameter(1422, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleFileSelection));
            builder.AddComponentParameter(1423, "Value", uploadFiles);
            builder.AddComponentParameter(1424, "ValueChanged", EventCallback.Factory.CreateInferred(this, __value => uploadFiles = __value, uploadFiles));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1425, "\r\n                                        ");
            builder.OpenElement(1426, "div");
            builder.AddAttribute(1427, "class", "row");
            builder.OpenElement(1428, "ul");
            builder.AddAttribute(1429, "class", "list-group");
            builder.AddAttribute(1430, "style", " max-height: 100px; overflow: scroll;");
            // Lists the documents already in uploadedDocuments, which must be non-null. The list
            // is capped at 100px of height and scrolls beyond that.
            foreach (var document in uploadedDocuments)
            {
                builder.OpenElement(1431, "li");
                builder.AddAttribute(1432, "class", "list-group-item d-flex justify-content-between align-items-center");
                builder.OpenElement(1433, "span");
                builder.AddAttribute(1434, "class", "text-primary text-truncate d-inline-block");
                builder.AddContent(1435, document.FileName);
                builder.CloseElement();
                builder.AddMarkupContent(1436, "\r\n                                                    ");
                builder.OpenElement(1437, "a");
                builder.AddAttribute(1438, "class", "text-danger");
                // Each delete link captures its own document and passes only its fileId to
                // DeleteFiles.
                builder.AddAttribute(1439, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteFiles(document.fileId)));
                builder.AddAttribute(1440, "title", "Delete");
                builder.AddMarkupContent(1441, "<i class=\"ri-delete-bin-line\"></i>");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1442, "\r\n\r\n                                ");
            builder.OpenElement(1443, "div");
            builder.AddAttribute(1444, "class", "col-sm-12");
            builder.OpenElement(1445, "div");
            builder.AddAttribute(1446, "class", "form-group mb-0");
            builder.AddMarkupContent(1447, "<label>Description</label>\r\n                                        ");
            // Rich-text editor for Description, bound with the same Value, ValueChanged and
            // ValueExpression trio as the text inputs, so the ValidationMessage below tracks
            // Description.
            builder.OpenComponent<CKEditorBlazor>(1448);
            builder.AddComponentParameter(1449, "Id", "updatedis");
            builder.AddComponentParameter(1450, nameof(CKEditorBlazor.Value), BindConverter.FormatValue(projectVm.editProject.Description));
            builder.AddComponentParameter(1451, nameof(CKEditorBlazor.ValueChanged), EventCallback.Factory.CreateInferred(this, __value => projectVm.editProject.Description = __value, projectVm.editProject.Description));
            builder.AddComponentParameter(1452, nameof(CKEditorBlazor.ValueExpression), (System.Linq.Expressions.Expression<Func<string>>)(() => projectVm.editProject.Description));
            builder.CloseComponent();
            builder.AddMarkupContent(1453, "\r\n                                        ");
            __Blazor.RenbeNor.Pages.Common.Project.ProjectDetail.TypeInference.CreateValidationMessage_37<string>(builder, 1454, 1455, (System.Linq.Expressions.Expression<System.Func<string>>)(() => projectVm.editProject.Description));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1456, "\r\n                        ");
            builder.OpenElement(1457, "div");
            builder.AddAttribute(1458, "class", "modal-footer text-right");
            builder.OpenElement(1459, "button");
            // A plain button, so it does not submit the form. It passes the current, possibly
            // unsaved, editProject to CreateDuplicateProject. Its data-bs attributes ask Bootstrap
            // to close this modal and open #AddProjectModal.
            builder.AddAttribute<MouseEventArgs>(1460, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CreateDuplicateProject(projectVm.editProject)));
            builder.AddAttribute(1461, "data-bs-dismiss", "modal");
            builder.AddAttribute(1462, "type", "button");
            builder.AddAttribute(1463, "data-bs-toggle", "modal");
            builder.AddAttribute(1464, "data-bs-target", "#AddProjectModal");
            builder.AddAttribute(1465, "aria-controls", "AddProjectModal");
            builder.AddAttribute(1466, "class", "btn btn-warning m-1");
            builder.AddMarkupContent(1467, "\r\n                            Create Duplicate Project\r\n                        ");
            builder.CloseElement();
            builder.AddMarkupContent(1468, "\r\n                        ");
            // Close only dismisses the modal. It has no C# handler, so edits in editProject are
            // neither saved nor reset.
            builder.AddMarkupContent(1469, "<button aria-label=\"Close\" data-bs-dismiss=\"modal\" type=\"button\" class=\"btn btn-danger\">Close</button>\r\n                        ");
            builder.OpenElement(1470, "button");
            // The only submit button; it submits the enclosing form, which runs validation. It is
            // disabled while isSubmitting is true, so a second click cannot start another submit
            // until the flag is cleared.
            builder.AddAttribute(1471, "type", "submit");
            builder.AddAttribute(1472, "class", "btn btn-primary");
            builder.AddAttribute(1473, "disabled", isSubmitting);
            builder.AddContent(1474, "Update");
            builder.CloseElement();
            builder.CloseElement();
        };
    #endregion
    }
}
