/*
 * Renders the team-assignment form for a project as a Blazor render fragment built by hand. For
 * each department in the project view model, it writes a heading, then one checkbox per team lead
 * and one per BDM, then a placeholder line for any role with no one assigned. Each checkbox is
 * two-way bound to the matching selectable item in the project's team-lead or business-analyst
 * list. The selection therefore lives in `projectVm` and not in the markup. A single submit button
 * closes the form, and it is styled as disabled until at least one item in either list is
 * selected.
 */
namespace RenbeNor.Pages.Common.Project
{
    using Blazored.LocalStorage;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.JSInterop;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Web;
    using RenbeNor.Domain.Common;
    using RenbeNor.Domain.Models.Department;
    using RenbeNor.Domain.Models.Employee;
    using RenbeNor.Domain.Models.FileUpload;
    using RenbeNor.Domain.Models.Institution;
    using RenbeNor.Domain.Models.Lead;
    using RenbeNor.Domain.Models.Projects;
    using RenbeNor.Domain.Models.Referral;
    using RenbeNor.Domain.RequestModel;
    using RenbeNor.Domain.ViewModels.MyProfile;
    using RenbeNor.Domain.ViewModels.Project;
    using RenbeNor.Domain.ViewModels.Referral;
    using RenbeNor.Infrastructure.Enums;
    using RenbeNor.Infrastructure.Utility;
    using RenbeNor.Layout.Manager;

    public partial class ProjectDetail
    {
        #region  Variables 
        protected int currentPage { get; set; } = 1;
        protected int pageSize { get; set; } = 50;
        /// <summary>
        /// This is the state the render fragment reads. It starts as an empty instance, so only its
        /// list properties need the null checks made below.
        /// </summary>
        private ProjectVm projectVm { get; set; } = new ProjectVm { };
        private UserProfileVM userProfileVM { get; set; } = new UserProfileVM();
        private bool IsLoading { get; set; } = false;
        private string interDeptInput = string.Empty;
        private bool AddOrEdit = false;
        private string searchValue { get; set; } = string.Empty;
        private List<DepartmentModel> departments { get; set; } = new List<DepartmentModel>();
        private List<SalesPersonsReponse> salesPersonsReponses { get; set; } = new List<SalesPersonsReponse>();
        private bool showFullDescription = false;
        private bool IsErrorClass = false;
        private bool IsErrorClassDomain = false;
        private bool IsInterDepartment = false;
        private bool showMoreSalesPersons = false;
        private IBrowserFile uploadFiles { get; set; } = null;
        List<string> selectedValues = new List<string>();
        public bool loadCKeditor { get; set; } = false;
        private bool shouldRender = true;
        private List<FileUpload?> uploadedDocuments = new List<FileUpload?>();
        private bool ShowDeleteConfirmationModal { get; set; } = false;
        private bool IsErrorClassMember = false;
        #endregion Variables

        /// <summary>
        /// The returned delegate runs at each render, so it always shows the current `projectVm`
        /// state. The sequence numbers 640–686 are fixed constants. They repeat on every loop pass,
        /// so the renderer's diff can line up frames between renders.
        /// </summary>
        private RenderFragment RenderAssignmemberTeam(EditContext context)
        {
            return builder =>
            {
                // With no departments, nothing is emitted, not even the submit button.
                if (projectVm.allDepartmentAssignedPersons != null && projectVm.allDepartmentAssignedPersons.Any())
                {
                    foreach (var department in projectVm.allDepartmentAssignedPersons)
                    {
                        // Department Card
                        builder.OpenElement(640, "h6");
                        builder.AddAttribute(641, "class", "text-semi-bold text-underline");
                        builder.AddContent(642, department.department);
                        builder.CloseElement();
                        builder.AddMarkupContent(643, @"
							<hr>
							");
                        builder.AddMarkupContent(644, @"<h6 class=""text-semi-bold text-underline"">Teamlead</h6>
							<hr>");
                        // A department with a null or empty team-lead list gets the "No TeamLead
                        // Assigned" line instead of checkboxes.
                        if (department.teamLead != null && department.teamLead.Any())
                        {
                            // TeamLead Card
                            foreach (var teamLead in department.teamLead)
                            {
                                // If the project has no team-lead list, the department's team
                                // leads produce no output at all, not even the placeholder.
                                if (projectVm.TeamLeadersLists != null && projectVm.TeamLeadersLists.Any())
                                {
                                    // Links the assigned person to a selectable item by comparing
                                    // the item's `Value` with the person's `id`. For example, a
                                    // team lead with id "7" binds to the item whose `Value` is
                                    // "7".
                                    var teamLeadItem = projectVm.TeamLeadersLists.FirstOrDefault(tl => tl.Value == teamLead.id);
                                    builder.OpenElement(645, "div");
                                    builder.AddAttribute(646, "class", "col-md-6 form-group");
                                    builder.OpenElement(647, "label");
                                    builder.AddAttribute(648, "class", "custom-control custom-checkbox");
                                    builder.OpenComponent<InputCheckbox>(649);
                                    builder.AddComponentParameter(650, "type", "checkbox");
                                    builder.AddComponentParameter(651, "class", "custom-control-input");
                                    builder.AddComponentParameter(652, "name", "example-checkbox2");
                                    // Sets the initial checked state from the item's `Selected`
                                    // flag.
                                    builder.AddComponentParameter(653, "checked", teamLeadItem.Selected);
                                    // `Value`, `ValueChanged` and `ValueExpression` are the three
                                    // parameters `InputCheckbox` needs for two-way binding. The
                                    // expression lets the enclosing `EditContext` identify the
                                    // field.
                                    builder.AddComponentParameter(654, "Value", teamLeadItem.Selected);
                                    // The lambda captures this loop pass's own `teamLeadItem`.
                                    // Ticking a box therefore sets `Selected` on that one list
                                    // item only, which the submit button's state then reads.
                                    builder.AddComponentParameter(655, "ValueChanged", EventCallback.Factory.Create<bool>(this, __value => teamLeadItem.Selected = __value));
                                    builder.AddComponentParameter(656, "ValueExpression", (Expression<Func<bool>>)(() => teamLeadItem.Selected));
                                    builder.CloseComponent();
                                    builder.AddMarkupContent(657, @"
											");
                                    builder.OpenElement(658, "span");
                                    builder.AddAttribute(659, "class", "custom-control-label");
                                    builder.AddContent(660, teamLead.name);
                                    builder.CloseElement();
                                    builder.CloseElement();
                                    // Closes the label first, then the form-group div, in reverse
                                    // order of opening, so the builder's element stack stays
                                    // balanced.
                                    builder.CloseElement();
                                }
                            }
                        }
                        else
                        {
                            builder.AddMarkupContent(661, "<p>No TeamLead Assigned</p>");
                        }
                        builder.AddMarkupContent(662, "<hr>");
                        builder.AddMarkupContent(663, @"<h6 class=""text-semi-bold text-underline"">Bdm</h6>
							<hr>");
                        // Same layout as the team leads, but for BDMs. Null or empty gives the "No
                        // Bdm Assigned" line.
                        if (department.bdm != null && department.bdm.Any())
                        {
                            // Bdm Card
                            foreach (var bdm in department.bdm)
                            {
                                // BDMs are matched against `BusinessAnalystesLists`, not the
                                // team-lead list. If that list is null or empty, the BDMs are
                                // skipped without a placeholder.
                                if (projectVm.BusinessAnalystesLists != null && projectVm.BusinessAnalystesLists.Any())
                                {
                                    var bdmItem = projectVm.BusinessAnalystesLists.FirstOrDefault(tl => tl.Value == bdm.id);
                                    // BusinessAnalyst Card
                                    builder.OpenElement(664, "div");
                                    builder.AddAttribute(665, "class", "col-md-6 form-group");
                                    builder.OpenElement(666, "label");
                                    builder.AddAttribute(667, "class", "custom-control custom-checkbox");
                                    builder.OpenComponent<InputCheckbox>(668);
                                    builder.AddComponentParameter(669, "type", "checkbox");
                                    builder.AddComponentParameter(670, "class", "custom-control-input");
                                    builder.AddComponentParameter(671, "name", "example-checkbox2");
                                    builder.AddComponentParameter(672, "checked", bdmItem.Selected);
                                    builder.AddComponentParameter(673, "Value", bdmItem.Selected);
                                    // As with the team leads, the callback writes straight into
                                    // the matched item, so selections survive re-renders.
                                    builder.AddComponentParameter(674, "ValueChanged", EventCallback.Factory.Create<bool>(this, __value => bdmItem.Selected = __value));
                                    builder.AddComponentParameter(675, "ValueExpression", (Expression<Func<bool>>)(() => bdmItem.Selected));
                                    builder.CloseComponent();
                                    builder.AddMarkupContent(676, @"
											");
                                    builder.OpenElement(677, "span");
                                    builder.AddAttribute(678, "class", "custom-control-label");
                                    builder.AddContent(679, bdm.name);
                                    builder.CloseElement();
                                    builder.CloseElement();
                                    builder.CloseElement();
                                }
                            }
                        }
                        else
                        {
                            builder.AddMarkupContent(680, "<p>No Bdm Assigned</p>");
                        }
                    }
                    // The footer is emitted once, after all departments, and only when at least
                    // one department exists.
                    builder.OpenElement(681, "div");
                    builder.AddAttribute(682, "class", "offcanvas-footer text-right");
                    builder.OpenElement(683, "button");
                    builder.AddAttribute(684, "type", "submit");
                    // "disabled" is appended only when neither list has a selected item, and a
                    // null list counts as having none through `?? false`. For example, one team
                    // lead ticked and no BDM gives just "btn btn-primary ", so the button looks
                    // enabled.
                    builder.AddAttribute(685, "class", "btn btn-primary " + (!(projectVm.TeamLeadersLists?.Any(t1 => t1.Selected) ?? false) && !(projectVm.BusinessAnalystesLists?.Any(b1 => b1.Selected) ?? false) ? "disabled" : ""));
                    // The `\r\n\t` runs are literal whitespace around the "Update Team" label and
                    // become part of the button's text content.
                    builder.AddMarkupContent(686, "\r\n\t\t\t\t\t\t\t\tUpdate Team\r\n\t\t\t\t\t\t\t");
                    builder.CloseElement();
                    builder.CloseElement();
                }
            };
        }
    }
}
