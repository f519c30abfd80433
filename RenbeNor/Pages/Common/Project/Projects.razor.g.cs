#pragma warning disable 1591

namespace RenbeNor.Pages.Common.Project
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using RenbeNor.Domain.Common;
    using RenbeNor.Domain.Models.Projects;
    using RenbeNor.Domain.Models.Technology;
    using RenbeNor.Components.Modal;
    using RenbeNor.Components.Notification;
    using RenbeNor.Components.CKEditor;
    using TypeInference = global::__Blazor.RenbeNor.Pages.Common.Project.Project.TypeInference;

    public partial class Project : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<PageTitle>(0);
            __builder.AddAttribute(1, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(2, "Projects");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n");
            __builder.AddMarkupContent(4, "<style>\r\n    .validation-message {\r\n        color: red;\r\n        text-align: start;\r\n    }\r\n</style>");
            if (IsLoading)
            {
                __builder.AddMarkupContent(5, "<div id=\"global-load\"><img src=\"../assets/images/loader.svg\" class=\"loader-img\" alt=\"Loader\"></div>");
            }
            else
            {
                __builder.OpenElement(6, "div");
                __builder.AddAttribute(7, "class", "main-container container-fluid");
                __builder.OpenElement(8, "div");
                __builder.AddAttribute(9, "class", "row");
                __builder.OpenElement(10, "div");
                __builder.AddAttribute(11, "class", "col-xl-12");
                __builder.OpenElement(12, "div");
                __builder.AddAttribute(13, "class", "card custom-card");
                __builder.OpenElement(14, "div");
                __builder.AddAttribute(15, "class", "card-header justify-content-between");
                __builder.OpenElement(16, "div");
                __builder.AddAttribute(17, "class", "filter-left d-flex gap-x-2 project_leftBox");
                __builder.OpenElement(18, "div");
                __builder.AddAttribute(19, "class", "selectbox");
                __builder.AddMarkupContent(20, "<p class=\"fw-semibold\">Start Date</p>\r\n                                ");
                __builder.OpenElement(21, "div");
                __builder.AddAttribute(22, "class", "input-group date-selectbox");
                __builder.OpenComponent<BlazorBootstrap.DateInput<DateTime?>>(23);
                __builder.AddComponentParameter(24, "EnableMinMax", true);
                __builder.AddComponentParameter(25, "Value", StartDate);
                __builder.AddComponentParameter(26, "ValueExpression", (Expression<Func<DateTime?>>)(() => StartDate));
                __builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => StartDateChanged(value)));
                __builder.AddComponentParameter(28, "Max", (DateTime?)DateTime.Now);
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(29, "\r\n                            ");
                __builder.OpenElement(30, "div");
                __builder.AddAttribute(31, "class", "selectbox");
                __builder.AddMarkupContent(32, "<p class=\"fw-semibold mb-2\">End Date</p>\r\n                                ");
                __builder.OpenElement(33, "div");
                __builder.AddAttribute(34, "class", "input-group date-selectbox");
                __builder.OpenComponent<BlazorBootstrap.DateInput<DateTime?>>(35);
                __builder.AddComponentParameter(36, "Value", EndDate);
                __builder.AddComponentParameter(37, "EnableMinMax", true);
                __builder.AddComponentParameter(38, "Min", StartDate);
                __builder.AddComponentParameter(39, "ValueExpression", (Expression<Func<DateTime?>>)(() => EndDate));
                __builder.AddComponentParameter(40, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => EndDateChanged(value)));
                __builder.AddComponentParameter(41, "Disabled", disableEndDate);
                __builder.AddComponentParameter(42, "Max", (DateTime?)DateTime.Now);
                __builder.AddComponentReferenceCapture(43, value => endDateInput = (BlazorBootstrap.DateInput<DateTime?>)value);
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(44, "\r\n                        ");
                __builder.OpenElement(45, "div");
                __builder.AddAttribute(46, "class", "filter-right d-flex gap-x-2 project_leftBox");
                __builder.OpenElement(47, "div");
                __builder.AddAttribute(48, "class", "selectbox");
                __builder.OpenComponent<InputCheckbox>(49);
                __builder.AddComponentParameter(50, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetFilteredProjects));
                __builder.AddComponentParameter(51, "Value", IsFilteredProject);
                __builder.AddComponentParameter(52, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => IsFilteredProject = value));
                __builder.AddComponentParameter(53, "ValueExpression", (Expression<Func<bool>>)(() => IsFilteredProject));
                __builder.CloseComponent();
                __builder.AddMarkupContent(54, "\r\n                                ");
                __builder.AddMarkupContent(55, "<p class=\"fw-semibold\">Include Non-Billable</p>");
                __builder.CloseElement();
                __builder.AddMarkupContent(56, "\r\n                            ");
                __builder.OpenElement(57, "div");
                __builder.AddAttribute(58, "class", "selectbox");
                __builder.AddMarkupContent(59, "<p class=\"fw-semibold\">Billing Type</p>\r\n                                ");
                __builder.OpenElement(60, "select");
                __builder.AddAttribute(61, "class", "form-control");
                __builder.AddAttribute(62, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeBilingStatus));
                foreach (var billingStatus in projectVM.BilingStatuses)
                {
                    __builder.OpenElement(63, "option");
                    __builder.AddAttribute(64, "value", billingStatus.Value);
                    __builder.AddContent(65, billingStatus.Text);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(66, "\r\n                            ");
                __builder.OpenElement(67, "div");
                __builder.AddAttribute(68, "class", "selectbox");
                __builder.AddMarkupContent(69, "<p class=\"fw-semibold\">Hiring Status</p>\r\n                                ");
                __builder.OpenElement(70, "select");
                __builder.AddAttribute(71, "class", "form-control");
                __builder.AddAttribute(72, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeHiringStatus));
                foreach (var hiringStatus in projectVM.HiringStatuses)
                {
                    __builder.OpenElement(73, "option");
                    __builder.AddAttribute(74, "value", hiringStatus.Value);
                    __builder.AddContent(75, hiringStatus.Text);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(76, "\r\n                            ");
                __builder.OpenElement(77, "div");
                __builder.AddAttribute(78, "class", "selectbox");
                __builder.AddMarkupContent(79, "<p class=\"fw-semibold\">Project Status</p>\r\n                                ");
                __builder.OpenElement(80, "select");
                __builder.AddAttribute(81, "class", "form-control");
                __builder.AddAttribute(82, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeProjectStatus));
                foreach (var projectStatus in projectVM.ProjectStatuses)
                {
                    __builder.OpenElement(83, "option");
                    __builder.AddAttribute(84, "value", projectStatus.Value);
                    __builder.AddAttribute(85, "selected", projectStatus.Value == "2" ? "selected" : null);
                    __builder.AddContent(86, projectStatus.Text);
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(87, "\r\n                            ");
                __builder.OpenElement(88, "div");
                __builder.AddAttribute(89, "class", "search_box");
                __builder.AddMarkupContent(90, "<i class=\"ri-search-line\"></i>\r\n                                ");
                __builder.OpenComponent<InputText>(91);
                __builder.AddComponentParameter(92, "class", "form-control");
                __builder.AddComponentParameter(93, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearch));
                __builder.AddComponentParameter(94, "placeholder", "Search Here");
                __builder.AddComponentParameter(95, "Value", this.searchText);
                __builder.AddComponentParameter(96, "ValueChanged", EventCallback.Factory.Create<string>(this, value => this.searchText = value));
                __builder.AddComponentParameter(97, "ValueExpression", (Expression<Func<string>>)(() => this.searchText));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(98, "\r\n                            ");
                __builder.OpenComponent<AuthorizeView>(99);
                __builder.AddComponentParameter(100, "Policy", "IsAll");
                __builder.AddAttribute(101, "ChildContent", (RenderFragment<AuthenticationState>)(context => __builder2 =>
                {
                    __builder2.OpenElement(102, "div");
                    __builder2.AddAttribute(103, "class", "btn-list mt-md-0 mt-2");
                    __builder2.OpenElement(104, "button");
                    __builder2.AddAttribute(105, "type", "button");
                    __builder2.AddAttribute(106, "class", "btn btn-primary btn-wave");
                    __builder2.AddAttribute(107, "data-bs-toggle", "modal");
                    __builder2.AddAttribute(108, "data-bs-target", "#AddNewProjectModal");
                    __builder2.AddAttribute(109, "aria-controls", "AddNewProjectModal");
                    __builder2.AddAttribute(110, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddProjectModal));
                    __builder2.AddMarkupContent(111, "<i class=\"bx bx-briefcase-alt-2 me-2 align-middle fs-16\"></i>Add\r\n                                        Projects\r\n                                    ");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(112, "\r\n                            ");
                __builder.AddMarkupContent(113, "<div id=\"table-right-label\" class=\"notes_content\">* Last 15 days billed hours.</div>");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(114, "\r\n                    ");
                __builder.OpenElement(115, "div");
                __builder.AddAttribute(116, "class", "card-body");
                __builder.OpenElement(117, "div");
                __builder.AddAttribute(118, "class", "table-responsive theme_table");
                __builder.OpenElement(119, "table");
                __builder.AddAttribute(120, "class", "table text-nowrap table-hover border table-bordered");
                __builder.OpenElement(121, "thead");
                __builder.OpenElement(122, "tr");
                __builder.OpenComponent<AuthorizeView>(123);
                __builder.AddComponentParameter(124, "Policy", "IsAdminPMHODTLBDM");
                __builder.AddAttribute(125, "ChildContent", (RenderFragment<AuthenticationState>)(ProjectNumberContext => __builder2 =>
                {
                    __builder2.OpenElement(126, "th");
                    __builder2.AddAttribute(127, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn('i')));
                    __builder2.AddAttribute(128, "scope", "col");
                    __builder2.AddMarkupContent(129, "\r\n                                                Project No\r\n                                                ");
                    __builder2.OpenElement(130, "i");
                    __builder2.AddAttribute(131, "class", "fa " + (currentSortColumn == "invoiceProjectID" ? (isAscending ? "fa-sort-up" : "fa-sort-down") : "fa-sort-up"));
                    __builder2.AddAttribute(132, "aria-hidden", "true");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(133, "\r\n                                        ");
                __builder.OpenElement(134, "th");
                __builder.AddAttribute(135, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn('n')));
                __builder.AddAttribute(136, "scope", "col");
                __builder.AddMarkupContent(137, "\r\n                                            Project Name\r\n                                            ");
                __builder.OpenElement(138, "i");
                __builder.AddAttribute(139, "class", "fa " + (currentSortColumn == "name" ? (isAscending ? "fa-sort-up" : "fa-sort-down") : "fa-sort-up"));
                __builder.AddAttribute(140, "aria-hidden", "true");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(141, "\r\n                                        ");
                __builder.AddMarkupContent(142, "<th scope=\"col\" class=\"w120\">\r\n                                            Assigned To\r\n                                        </th>\r\n                                        ");
                __builder.OpenElement(143, "th");
                __builder.AddAttribute(144, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn('c')));
                __builder.AddAttribute(145, "scope", "col");
                __builder.AddMarkupContent(146, "\r\n                                            Client Name\r\n                                            ");
                __builder.OpenElement(147, "i");
                __builder.AddAttribute(148, "class", "fa " + (currentSortColumn == "clientName" ? (isAscending ? "fa-sort-up" : "fa-sort-down") : "fa-sort-up"));
                __builder.AddAttribute(149, "aria-hidden", "true");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(150, "\r\n                                        ");
                __builder.OpenElement(151, "th");
                __builder.AddAttribute(152, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn('b')));
                __builder.AddAttribute(153, "scope", "col");
                __builder.AddMarkupContent(154, "\r\n                                            15D");
                __builder.AddMarkupContent(155, "<span style=\"font-size: smaller; vertical-align: super;\">*</span>\r\n                                            ");
                __builder.OpenElement(156, "i");
                __builder.AddAttribute(157, "class", "fa " + (currentSortColumn == "15D" ? (isAscending ? "fa-sort-up" : "fa-sort-down") : "fa-sort-up"));
                __builder.AddAttribute(158, "aria-hidden", "true");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(159, "\r\n                                        ");
                __builder.OpenElement(160, "th");
                __builder.AddAttribute(161, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn('p')));
                __builder.AddAttribute(162, "scope", "col");
                __builder.AddMarkupContent(163, "\r\n                                            Profile Name\r\n                                            ");
                __builder.OpenElement(164, "i");
                __builder.AddAttribute(165, "class", "fa " + (currentSortColumn == "profilename" ? (isAscending ? "fa-sort-up" : "fa-sort-down") : "fa-sort-up"));
                __builder.AddAttribute(166, "aria-hidden", "true");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(167, "\r\n                                        ");
                __builder.OpenComponent<AuthorizeView>(168);
                __builder.AddComponentParameter(169, "Policy", "IsAdminPMHODTLBDM");
                __builder.AddAttribute(170, "ChildContent", (RenderFragment<AuthenticationState>)(context => __builder2 =>
                {
                    __builder2.OpenElement(171, "th");
                    __builder2.AddAttribute(172, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn('t')));
                    __builder2.AddAttribute(173, "scope", "col");
                    __builder2.AddMarkupContent(174, "\r\n                                                Billing Type\r\n                                                ");
                    __builder2.OpenElement(175, "i");
                    __builder2.AddAttribute(176, "class", "fa " + (currentSortColumn == "isBilling" ? (isAscending ? "fa-sort-up" : "fa-sort-down") : "fa-sort-up"));
                    __builder2.AddAttribute(177, "aria-hidden", "true");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(178, "\r\n                                            ");
                    __builder2.OpenElement(179, "th");
                    __builder2.AddAttribute(180, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn('h')));
                    __builder2.AddAttribute(181, "scope", "col");
                    __builder2.AddMarkupContent(182, "\r\n                                                Hiring Platform\r\n                                                ");
                    __builder2.OpenElement(183, "i");
                    __builder2.AddAttribute(184, "class", "fa " + (currentSortColumn == "hiringStatus" ? (isAscending ? "fa-sort-up" : "fa-sort-down") : "fa-sort-up"));
                    __builder2.AddAttribute(185, "aria-hidden", "true");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(186, "\r\n                                        ");
                __builder.AddMarkupContent(187, "<th scope=\"col\">Actions</th>\r\n                                        ");
                __builder.OpenComponent<AuthorizeView>(188);
                __builder.AddComponentParameter(189, "Policy", "IsAdminPMHODTLBDM");
                __builder.AddAttribute(190, "ChildContent", (RenderFragment<AuthenticationState>)(context => __builder2 =>
                {
                    __builder2.AddMarkupContent(191, "<th scope=\"col\" class=\"w20\">Status</th>");
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                if (isLoading)
                {
                    __builder.AddMarkupContent(192, "<tbody><tr><td colspan=\"11\"><div class=\"d-flex justify-content-center\"><div class=\"spinner-border\" role=\"status\"><span class=\"visually-hidden\">Loading...</span></div></div></td></tr></tbody>");
                }
                else if (projectVM.ProjectsList != null && projectVM.ProjectsList.Any())
                {
                    foreach (var project in projectVM.ProjectsList)
                    {
                        __builder.OpenElement(193, "tbody");
                        __builder.OpenElement(194, "tr");
                        __builder.OpenComponent<AuthorizeView>(195);
                        __builder.AddComponentParameter(196, "Policy", "IsAdminPMHODTLBDM");
                        __builder.AddAttribute(197, "ChildContent", (RenderFragment<AuthenticationState>)(adminContext2 => __builder2 =>
                        {
                            __builder2.OpenElement(198, "td");
                            __builder2.AddContent(199, project.InvoiceProjectID);
                            __builder2.CloseElement();
                        }));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(200, "\r\n                                                ");
                        __builder.OpenElement(201, "td");
                        __builder.OpenElement(202, "a");
                        __builder.AddAttribute(203, "href", "/Project/ProjectDetails/" + project.Id.ToString());
                        __builder.AddAttribute(204, "class", "btn-link text-normal");
                        __builder.AddContent(205, project.Name);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(206, "\r\n                                                ");
                        __builder.OpenElement(207, "td");
                        __builder.OpenElement(208, "a");
                        __builder.AddAttribute(209, "class", "badge bg-primary-transparent fs-12 fw-normal hover-effect");
                        __builder.AddAttribute(210, "style", "cursor: pointer;");
                        __builder.AddAttribute(211, "data-bs-toggle", "modal");
                        __builder.AddAttribute(212, "data-bs-target", "#employeeModal_" + project.Id.ToString());
                        __builder.AddContent(213, project.employeeList.FirstOrDefault()?.employeeName.Length > 11
                            ? project.employeeList.FirstOrDefault()?.employeeName.Substring(0, 11) + "..."
                            : project.employeeList.FirstOrDefault()?.employeeName);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(214, "\r\n                                                ");
                        __builder.OpenElement(215, "td");
                        __builder.AddContent(216, project.ClientName);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(217, "\r\n                                                ");
                        __builder.OpenElement(218, "td");
                        __builder.AddContent(219, FormatTime(project.last15DaysBilling));
                        __builder.CloseElement();
                        __builder.AddMarkupContent(220, "\r\n                                                ");
                        __builder.OpenElement(221, "td");
                        if (project.profiles != null && project.profiles.Any())
                        {
                            __builder.OpenElement(222, "a");
                            __builder.AddAttribute(223, "class", "badge bg-primary-transparent fs-12 fw-normal hover-effect");
                            __builder.AddAttribute(224, "style", "cursor: pointer;");
                            __builder.AddAttribute(225, "data-bs-toggle", "modal");
                            __builder.AddAttribute(226, "data-bs-target", "#" + $"ProfileModal_{project.Id}");
                            __builder.AddMarkupContent(227, "\r\n                                                            profiles...\r\n                                                        ");
                            __builder.CloseElement();
                        }
                        __builder.CloseElement();
                        __builder.AddMarkupContent(228, "\r\n                                                ");
                        __builder.OpenComponent<AuthorizeView>(229);
                        __builder.AddComponentParameter(230, "Policy", "IsAdminPMHODTLBDM");
                        __builder.AddAttribute(231, "ChildContent", (RenderFragment<AuthenticationState>)(createdTimeContext => __builder2 =>
                        {
                            __builder2.OpenElement(232, "td");
                            __builder2.AddContent(233, GetBilingStatusText(project.IsBilling));
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(234, "\r\n                                                    ");
                            __builder2.OpenElement(235, "td");
                            __builder2.AddContent(236, GetHiringStatusText(project.HiringStatus));
                            __builder2.CloseElement();
                        }));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(237, "\r\n                                                ");
                        __builder.OpenElement(238, "td");
                        __builder.OpenElement(239, "div");
                        __builder.AddAttribute(240, "class", "align-items-start d-flex fs-15 gap-2");
                        __builder.OpenElement(241, "a");
                        __builder.AddAttribute(242, "aria-label", "anchor");
                        __builder.AddAttribute(243, "href", "javascript:void(0);");
                        __builder.AddAttribute(244, "onclick", new Func<Task>(() => GetUploadedDocuments(project.Id)));
                        __builder.AddAttribute(245, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-light");
                        __builder.AddAttribute(246, "data-bs-toggle", "modal");
                        __builder.AddAttribute(247, "data-bs-target", "#DownloadModal");
                        __builder.AddAttribute(248, "aria-controls", "DownloadModal");
                        __builder.AddMarkupContent(249, "<i class=\"ri-eye-line\"></i>");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(250, "\r\n                                                        ");
                        __builder.OpenComponent<AuthorizeView>(251);
                        __builder.AddComponentParameter(252, "Policy", "IsAdminPMHODTLBDM");
                        __builder.AddAttribute(253, "ChildContent", (RenderFragment<AuthenticationState>)(editContext2 => __builder2 =>
                        {
                            __builder2.OpenElement(254, "a");
                            __builder2.AddAttribute(255, "aria-label", "anchor");
                            __builder2.AddAttribute(256, "href", "javascript:void(0);");
                            __builder2.AddAttribute(257, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light");
                            __builder2.AddAttribute(258, "data-bs-toggle", "modal");
                            __builder2.AddAttribute(259, "data-bs-target", "#UpdateProjectModal");
                            __builder2.AddAttribute(260, "aria-controls", "UpdateProjectModal");
                            __builder2.AddAttribute(261, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditProject(project.Id)));
                            __builder2.AddMarkupContent(262, "<i class=\"ri-edit-line\"></i>");
                            __builder2.CloseElement();
                        }));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(263, "\r\n                                                        ");
                        __builder.OpenComponent<AuthorizeView>(264);
                        __builder.AddComponentParameter(265, "Policy", "IsAdminPMHODTL");
                        __builder.AddAttribute(266, "ChildContent", (RenderFragment<AuthenticationState>)(deleteContext2 => __builder2 =>
                        {
                            __builder2.OpenElement(267, "a");
                            __builder2.AddAttribute(268, "aria-label", "anchor");
                            __builder2.AddAttribute(269, "href", "javascript:void(0);");
                            __builder2.AddAttribute(270, "class", "btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge");
                            __builder2.AddAttribute(271, "data-bs-target", "#DeleteModal");
                            __builder2.AddAttribute(272, "data-bs-toggle", "modal");
                            __builder2.AddAttribute(273, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDeleteUserProject(project.Id)));
                            __builder2.AddMarkupContent(274, "<i class=\"ri-delete-bin-line\"></i>");
                            __builder2.CloseElement();
                        }));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(275, "\r\n                                                ");
                        __builder.OpenComponent<AuthorizeView>(276);
                        __builder.AddComponentParameter(277, "Policy", "IsAdminBDMTLHODPM");
                        __builder.AddAttribute(278, "ChildContent", (RenderFragment<AuthenticationState>)(statusContext2 => __builder2 =>
                        {
                            if (UpdatingProjectId == project.Id && IsStatusUpdating)
                            {
                                __builder2.AddMarkupContent(279, "<td class=\"d-flex justify-content-center p-2\"><span class=\"d-flex justify-content-center spinner-border spinner-border-sm\" role=\"status\" aria-hidden=\"true\"></span></td>");
                            }
                            else
                            {
                                __builder2.OpenElement(280, "td");
                                __builder2.OpenElement(281, "select");
                                __builder2.AddAttribute(282, "class", "form-control");
                                __builder2.AddAttribute(283, "value", project.ProjectStatus);
                                __builder2.AddAttribute(284, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => HandleProjectStatusChange(project.Id, e)));
                                foreach (var statusOption in projectVM.ProjectStatus)
                                {
                                    __builder2.OpenElement(285, "option");
                                    __builder2.AddAttribute(286, "value", statusOption.Value);
                                    __builder2.AddContent(287, statusOption.Text);
                                    __builder2.CloseElement();
                                }
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }
                        }));
                        __builder.CloseComponent();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(288, "\r\n                                            \r\n                                            ");
                        __builder.OpenElement(289, "div");
                        __builder.AddAttribute(290, "class", "modal fade");
                        __builder.AddAttribute(291, "id", "employeeModal_" + project.Id.ToString());
                        __builder.AddAttribute(292, "tabindex", "-1");
                        __builder.AddAttribute(293, "aria-labelledby", "employeeModalLabel_" + project.Id.ToString());
                        __builder.AddAttribute(294, "aria-hidden", "true");
                        __builder.OpenElement(295, "div");
                        __builder.AddAttribute(296, "class", "modal-dialog");
                        __builder.OpenElement(297, "div");
                        __builder.AddAttribute(298, "class", "modal-content");
                        __builder.OpenElement(299, "div");
                        __builder.AddAttribute(300, "class", "modal-header");
                        __builder.OpenElement(301, "h5");
                        __builder.AddAttribute(302, "class", "modal-title");
                        __builder.AddAttribute(303, "id", "employeeModalLabel_" + project.Id.ToString());
                        __builder.AddMarkupContent(304, "\r\n                                                                Assigned To\r\n                                                            ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(305, "\r\n                                                            ");
                        __builder.AddMarkupContent(306, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">×</span></button>");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(307, "\r\n                                                        ");
                        __builder.OpenElement(308, "div");
                        __builder.AddAttribute(309, "class", "modal-body");
                        __builder.AddAttribute(310, "style", "max-height: 300px; overflow-y: auto;");
                        __builder.OpenElement(311, "ul");
                        __builder.AddAttribute(312, "class", "list-group");
                        foreach (var employee in project.employeeList)
                        {
                            __builder.OpenElement(313, "li");
                            __builder.AddAttribute(314, "class", "list-group-item");
                            __builder.AddContent(315, employee.employeeName);
                            __builder.CloseElement();
                        }
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(316, "\r\n                                                        ");
                        __builder.AddMarkupContent(317, "<div class=\"modal-footer\"><button type=\"button\" class=\"btn btn-primary btn-wave\" data-bs-dismiss=\"modal\">Close</button></div>");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(318, "\r\n                                            ");
                        __builder.OpenComponent<ModalPop>(319);
                        __builder.AddComponentParameter(320, "ModalId", $"ProfileModal_{project.Id}");
                        __builder.AddComponentParameter(321, "Title", "Profiles");
                        __builder.AddComponentParameter(322, "Content", project.profiles);
                        __builder.AddComponentParameter(323, "DefaultMessage", "No Profiles");
                        __builder.AddComponentParameter(324, "IsTextArea", true);
                        __builder.CloseComponent();
                        __builder.CloseElement();
                    }
                }
                else
                {
                    __builder.AddMarkupContent(325, "<tr><td colspan=\"13\"><div class=\"no-data-found\">No data found</div></td></tr>");
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                if (projectVM.ProjectsList != null && projectVM.ProjectsList.Any())
                {
                    __builder.OpenElement(326, "div");
                    __builder.AddAttribute(327, "class", "card-footer");
                    __builder.OpenElement(328, "div");
                    __builder.AddAttribute(329, "class", "pagination_layout");
                    __builder.OpenElement(330, "div");
                    __builder.AddMarkupContent(331, "\r\n                                    Showing ");
                    __builder.AddContent(332, GetStartIndex());
                    __builder.AddContent(333, " to ");
                    __builder.AddContent(334, GetEndIndex());
                    __builder.AddContent(335, " of ");
                    __builder.AddContent(336, totalRecords);
                    __builder.AddMarkupContent(337, " Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i>");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(338, "\r\n                                ");
                    __builder.OpenElement(339, "div");
                    __builder.AddAttribute(340, "class", "d-flex flex-wrap justify-content-between dataTable_filterBox");
                    __builder.OpenElement(341, "div");
                    __builder.AddAttribute(342, "class", "d-flex gap-x-2 align-items-center");
                    __builder.AddMarkupContent(343, "\r\n                                        Show\r\n                                        ");
                    __builder.OpenElement(344, "select");
                    __builder.AddAttribute(345, "name", "showEntries");
                    __builder.AddAttribute(346, "class", "form-control w70");
                    __builder.AddAttribute(347, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ChangeShowEntries));
                    __builder.OpenElement(348, "option");
                    __builder.AddAttribute(349, "value", "10");
                    __builder.AddContent(350, "10");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(351, "\r\n                                            ");
                    __builder.OpenElement(352, "option");
                    __builder.AddAttribute(353, "value", "25");
                    __builder.AddContent(354, "25");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(355, "\r\n                                            ");
                    __builder.OpenElement(356, "option");
                    __builder.AddAttribute(357, "selected");
                    __builder.AddAttribute(358, "value", "50");
                    __builder.AddContent(359, "50");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(360, "\r\n                                            ");
                    __builder.OpenElement(361, "option");
                    __builder.AddAttribute(362, "value", "100");
                    __builder.AddContent(363, "100");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(364, " entries\r\n                                    ");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(365, "\r\n                                ");
                    __builder.OpenElement(366, "div");
                    __builder.AddAttribute(367, "class", "pagination_pages");
                    __builder.OpenElement(368, "nav");
                    __builder.OpenElement(369, "ul");
                    __builder.AddAttribute(370, "class", "pagination mb-0");
                    __builder.OpenElement(371, "li");
                    __builder.AddAttribute(372, "class", "page-item " + (IsFirstPage() ? "disabled" : ""));
                    __builder.OpenElement(373, "button");
                    __builder.AddAttribute(374, "class", "page-link");
                    __builder.AddAttribute(375, "disabled", IsFirstPage());
                    __builder.AddAttribute(376, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
                    __builder.AddContent(377, "Prev");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    if (totalPages <= 7)
                    {
                        for (int i = 1; i <= totalPages; i++)
                        {
                            int pageNumber = i;
                            __builder.OpenElement(378, "li");
                            __builder.AddAttribute(379, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
                            __builder.OpenElement(380, "button");
                            __builder.AddAttribute(381, "class", "page-link");
                            __builder.AddAttribute(382, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                            __builder.AddContent(383, pageNumber);
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                    }
                    else if (currentPage <= 4)
                    {
                        for (int i = 1; i <= 5; i++)
                        {
                            int pageNumber = i;
                            __builder.OpenElement(384, "li");
                            __builder.AddAttribute(385, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
                            __builder.OpenElement(386, "button");
                            __builder.AddAttribute(387, "class", "page-link");
                            __builder.AddAttribute(388, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                            __builder.AddContent(389, pageNumber);
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                        __builder.AddMarkupContent(390, "<li class=\"page-item disabled\"><span class=\"page-link\">...</span></li>\r\n                                                    ");
                        __builder.OpenElement(391, "li");
                        __builder.AddAttribute(392, "class", "page-item");
                        __builder.OpenElement(393, "button");
                        __builder.AddAttribute(394, "class", "page-link");
                        __builder.AddAttribute(395, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(totalPages)));
                        __builder.AddContent(396, totalPages);
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else if (currentPage >= totalPages - 3)
                    {
                        __builder.OpenElement(397, "li");
                        __builder.AddAttribute(398, "class", "page-item");
                        __builder.OpenElement(399, "button");
                        __builder.AddAttribute(400, "class", "page-link");
                        __builder.AddAttribute(401, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(1)));
                        __builder.AddContent(402, "1");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(403, "\r\n                                                    ");
                        __builder.AddMarkupContent(404, "<li class=\"page-item disabled\"><span class=\"page-link\">...</span></li>");
                        for (int i = totalPages - 4; i <= totalPages; i++)
                        {
                            int pageNumber = i;
                            __builder.OpenElement(405, "li");
                            __builder.AddAttribute(406, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
                            __builder.OpenElement(407, "button");
                            __builder.AddAttribute(408, "class", "page-link");
                            __builder.AddAttribute(409, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                            __builder.AddContent(410, pageNumber);
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                    }
                    else
                    {
                        __builder.OpenElement(411, "li");
                        __builder.AddAttribute(412, "class", "page-item");
                        __builder.OpenElement(413, "button");
                        __builder.AddAttribute(414, "class", "page-link");
                        __builder.AddAttribute(415, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(1)));
                        __builder.AddContent(416, "1");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(417, "\r\n                                                    ");
                        __builder.AddMarkupContent(418, "<li class=\"page-item disabled\"><span class=\"page-link\">...</span></li>");
                        for (int i = currentPage - 1; i <= currentPage + 1; i++)
                        {
                            int pageNumber = i;
                            __builder.OpenElement(419, "li");
                            __builder.AddAttribute(420, "class", "page-item " + (currentPage == pageNumber ? "active" : ""));
                            __builder.OpenElement(421, "button");
                            __builder.AddAttribute(422, "class", "page-link");
                            __builder.AddAttribute(423, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(pageNumber)));
                            __builder.AddContent(424, pageNumber);
                            __builder.CloseElement();
                            __builder.CloseElement();
                        }
                        __builder.AddMarkupContent(425, "<li class=\"page-item disabled\"><span class=\"page-link\">...</span></li>\r\n                                                    ");
                        __builder.OpenElement(426, "li");
                        __builder.AddAttribute(427, "class", "page-item");
                        __builder.OpenElement(428, "button");
                        __builder.AddAttribute(429, "class", "page-link");
                        __builder.AddAttribute(430, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GotoPage(totalPages)));
                        __builder.AddContent(431, totalPages);
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.OpenElement(432, "li");
                    __builder.AddAttribute(433, "class", "page-item " + (IsLastPage() ? "disabled" : ""));
                    __builder.OpenElement(434, "button");
                    __builder.AddAttribute(435, "class", "page-link");
                    __builder.AddAttribute(436, "disabled", IsLastPage());
                    __builder.AddAttribute(437, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextPage));
                    __builder.AddContent(438, "Next");
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    __builder.AddMarkupContent(439, "<div class=\"card-footer\"><div class=\"d-flex align-items-center\"><div>\r\n                                    Showing 0 to 0 of 0 Entries<i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i></div></div></div>");
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(440, "\r\n        \r\n        \r\n        ");
                __builder.OpenElement(441, "div");
                __builder.AddAttribute(442, "class", "modal fade");
                __builder.AddAttribute(443, "id", "DeleteModal");
                __builder.AddAttribute(444, "data-bs-backdrop", "static");
                __builder.OpenElement(445, "div");
                __builder.AddAttribute(446, "class", "modal-dialog modal-dialog-centered text-center");
                __builder.AddAttribute(447, "role", "document");
                __builder.OpenElement(448, "div");
                __builder.AddAttribute(449, "class", "modal-content tx-size-sm");
                __builder.OpenElement(450, "div");
                __builder.AddAttribute(451, "class", "modal-body text-center p-4 pb-5");
                __builder.AddMarkupContent(452, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button>\r\n                        <i class=\"icon icon-close fs-70 text-danger lh-1 my-5 d-inline-block\"></i>\r\n                        ");
                __builder.AddMarkupContent(453, "<h4 class=\"text-danger\">Are you sure you want to delete?</h4>\r\n                        ");
                __builder.AddMarkupContent(454, "<p class=\"mg-b-20 mg-x-20\">Do you Really want to delete this record?</p>\r\n                        ");
                __builder.OpenElement(455, "button");
                __builder.AddAttribute(456, "aria-label", "Close");
                __builder.AddAttribute(457, "class", "btn btn-danger pd-x-25");
                __builder.AddAttribute(458, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteConfirmationYesClick));
                __builder.AddAttribute(459, "data-bs-dismiss", "modal");
                __builder.AddMarkupContent(460, "\r\n                            Yes\r\n                        ");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(461, "\r\n        \r\n        \r\n        ");
                __builder.OpenElement(462, "div");
                __builder.AddAttribute(463, "class", "modal fade");
                __builder.AddAttribute(464, "id", "DownloadModal");
                __builder.AddElementReferenceCapture(465, value => downloadRef = value);
                __builder.OpenElement(466, "div");
                __builder.AddAttribute(467, "class", "modal-dialog modal-dialog-centered text-center");
                __builder.AddAttribute(468, "role", "document");
                __builder.OpenElement(469, "div");
                __builder.AddAttribute(470, "class", "modal-content tx-size-sm");
                __builder.AddMarkupContent(471, "<div class=\"modal-header\"><h5>Upload or View Documents</h5>\r\n                        <button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button></div>\r\n                    ");
                __builder.OpenElement(472, "div");
                __builder.AddAttribute(473, "class", "modal-body text-center p-4 pb-5");
                __builder.AddMarkupContent(474, "<h5>Upload Documents</h5>\r\n                        ");
                __builder.OpenComponent<InputFile>(475);
                __builder.AddComponentParameter(476, "id", "file-upload1");
                __builder.AddComponentParameter(477, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleFileSelection));
                __builder.AddComponentParameter(478, "Value", uploadFiles);
                __builder.AddComponentParameter(479, "ValueChanged", EventCallback.Factory.Create<IBrowserFile>(this, value => uploadFiles = value));
                __builder.CloseComponent();
                __builder.AddMarkupContent(480, "\r\n                        ");
                __builder.OpenElement(481, "button");
                __builder.AddAttribute(482, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UploadSelectedFiles));
                __builder.AddAttribute(483, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn btn-primary " + (uploadFiles == null ? "disabled" : ""));
                __builder.AddMarkupContent(484, "\r\n                            Upload\r\n                        ");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(485, "\r\n                    ");
                __builder.OpenElement(486, "div");
                __builder.AddAttribute(487, "class", "modal-body text-center p-4 pb-5");
                __builder.AddMarkupContent(488, "<h5>View Documents</h5>\r\n                        ");
                __builder.OpenElement(489, "ul");
                __builder.AddAttribute(490, "class", "list-group");
                if (uploadedDocuments.Any())
                {
                    foreach (var file in uploadedDocuments)
                    {
                        __builder.OpenElement(491, "li");
                        __builder.AddAttribute(492, "class", "list-group-item d-flex flex-column align-items-start");
                        __builder.OpenElement(493, "span");
                        __builder.AddAttribute(494, "class", "text-truncate");
                        __builder.AddAttribute(495, "style", "max-width: 200px;");
                        __builder.AddAttribute(496, "title", file.FileName);
                        __builder.AddContent(497, file.FileName);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(498, "\r\n                                        ");
                        __builder.OpenElement(499, "div");
                        __builder.AddAttribute(500, "class", "d-flex justify-content-end gap-1 w-100 mt-2");
                        __builder.OpenElement(501, "button");
                        __builder.AddAttribute(502, "class", "btn btn-primary btn-sm");
                        __builder.AddAttribute(503, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DownloadFiles(file.FileName)));
                        __builder.AddMarkupContent(504, "\r\n                                                Download\r\n                                            ");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(505, "\r\n                                            ");
                        __builder.OpenElement(506, "button");
                        __builder.AddAttribute(507, "class", "btn btn-danger btn-sm");
                        __builder.AddAttribute(508, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteFiles(file.fileId)));
                        __builder.AddMarkupContent(509, "\r\n                                                Delete\r\n                                            ");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }
                else
                {
                    __builder.AddMarkupContent(510, "<div class=\"no-data-found justify-content-center\">No data found</div>");
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(511, "\r\n                    ");
                __builder.AddMarkupContent(512, "<div class=\"modal-footer\"><button class=\"btn btn-secondary\" data-bs-dismiss=\"modal\">Close</button></div>");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(513, "\r\n\r\n\r\n        \r\n        ");
                __builder.OpenElement(514, "div");
                __builder.AddAttribute(515, "class", "modal fade add_New_project_modal");
                __builder.AddAttribute(516, "style", "display: none; overflow:auto;");
                __builder.AddAttribute(517, "id", "AddNewProjectModal");
                __builder.AddAttribute(518, "data-bs-backdrop", "static");
                __builder.AddElementReferenceCapture(519, value => addProjectCanvasRef = value);
                __builder.OpenElement(520, "div");
                __builder.AddAttribute(521, "class", "modal-dialog modal-dialog-centered text-center");
                __builder.AddAttribute(522, "role", "document");
                __builder.OpenElement(523, "div");
                __builder.AddAttribute(524, "class", "modal-content tx-size-sm");
                __builder.AddMarkupContent(525, "<div class=\"modal-header\"><h5 class=\"mb-0\">Add New Project</h5>\r\n                        <button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\"><i class=\"ri-close-line\"></i></span></button></div>\r\n                    ");
                __builder.OpenComponent<EditForm>(526);
                __builder.AddComponentParameter(527, "Model", projectVM.AddNewProject);
                __builder.AddComponentParameter(528, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInvalidAddProject));
                __builder.AddComponentParameter(529, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddNewProject));
                __builder.AddComponentParameter(530, "class", "status-repeat-box row m-0");
                __builder.AddAttribute(531, "ChildContent", (RenderFragment<EditContext>)(context => __builder2 =>
                {
                    __builder2.OpenComponent<DataAnnotationsValidator>(532);
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(533, "\r\n                        ");
                    __builder2.OpenElement(534, "div");
                    __builder2.AddAttribute(535, "class", "modal-body text-center p-4 pb-5");
                    __builder2.OpenElement(536, "div");
                    __builder2.AddAttribute(537, "class", "status-repeat-box row m-0");
                    __builder2.OpenElement(538, "div");
                    __builder2.AddAttribute(539, "class", "col-sm-6");
                    __builder2.OpenElement(540, "div");
                    __builder2.AddAttribute(541, "class", "form-group");
                    __builder2.AddMarkupContent(542, "<label>Project Name <span class=\"text-danger\">*</span></label>\r\n                                        ");
                    __builder2.OpenComponent<InputText>(543);
                    __builder2.AddComponentParameter(544, "id", "projectName");
                    __builder2.AddComponentParameter(545, "class", "form-control");
                    __builder2.AddComponentParameter(546, "placeholder", "");
                    __builder2.AddComponentParameter(547, "Value", projectVM.AddNewProject.Name);
                    __builder2.AddComponentParameter(548, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.AddNewProject.Name = value));
                    __builder2.AddComponentParameter(549, "ValueExpression", (Expression<Func<string>>)(() => projectVM.AddNewProject.Name));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(550, "\r\n                                        ");
                    TypeInference.CreateValidationMessage_0<string>(__builder2, 551, 552, () => projectVM.AddNewProject.Name);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(553, "\r\n                                ");
                    __builder2.OpenElement(554, "div");
                    __builder2.AddAttribute(555, "class", "col-sm-6");
                    __builder2.OpenElement(556, "div");
                    __builder2.AddAttribute(557, "class", "form-group");
                    __builder2.AddMarkupContent(558, "<label>Client Name <span class=\"text-danger\">*</span></label>\r\n                                        ");
                    TypeInference.CreateInputSelect_1<int>(__builder2, 559, 560, "form-control", 561, projectVM.AddNewProject.ClientId, 562, EventCallback.Factory.Create<int>(this, value => projectVM.AddNewProject.ClientId = value), 563, () => projectVM.AddNewProject.ClientId, 564, __builder3 =>
                    {
                        __builder3.AddMarkupContent(565, "<option value=\"0\">Select Profile</option>");
                        if (Clients.Any() && Clients != null)
                        {
                            foreach (var client in Clients)
                            {
                                __builder3.OpenElement(566, "option");
                                __builder3.AddAttribute(567, "value", client.Id);
                                __builder3.AddContent(568, client.Name);
                                __builder3.CloseElement();
                            }
                        }
                    });
                    __builder2.AddMarkupContent(569, "\r\n                                        ");
                    TypeInference.CreateValidationMessage_2<int>(__builder2, 570, 571, () => projectVM.AddNewProject.ClientId);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(572, "\r\n                                ");
                    __builder2.OpenElement(573, "div");
                    __builder2.AddAttribute(574, "class", "col-sm-6");
                    __builder2.OpenElement(575, "div");
                    __builder2.AddAttribute(576, "class", "form-group");
                    __builder2.AddMarkupContent(577, "<label>Hiring Platform <span class=\"text-danger\">*</span></label>");
                    if (projectVM.HiringStatus.Any())
                    {
                        TypeInference.CreateInputSelect_3<int>(__builder2, 578, 579, "form-control", 580, projectVM.AddNewProject.HiringStatus, 581, EventCallback.Factory.Create<int>(this, value => projectVM.AddNewProject.HiringStatus = value), 582, () => projectVM.AddNewProject.HiringStatus, 583, __builder3 =>
                        {
                            __builder3.AddMarkupContent(584, "<option value=\"0\">Choose Hiring Status</option>");
                            foreach (var hiringOption in projectVM.HiringStatus)
                            {
                                __builder3.OpenElement(585, "option");
                                __builder3.AddAttribute(586, "value", hiringOption.Value);
                                __builder3.AddContent(587, hiringOption.Text);
                                __builder3.CloseElement();
                            }
                        });
                        __builder2.AddMarkupContent(588, "\r\n                                            ");
                        TypeInference.CreateValidationMessage_4<int>(__builder2, 589, 590, () => projectVM.AddNewProject.HiringStatus);
                    }
                    else
                    {
                        __builder2.AddMarkupContent(591, "<select class=\"form-control\"></select>");
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(592, "\r\n                                ");
                    __builder2.OpenElement(593, "div");
                    __builder2.AddAttribute(594, "class", "col-sm-6");
                    __builder2.OpenElement(595, "div");
                    __builder2.AddAttribute(596, "class", "form-group");
                    __builder2.AddMarkupContent(597, "<label>Project Status <span class=\"text-danger\">*</span></label>");
                    if (projectVM.ProjectStatus.Any())
                    {
                        TypeInference.CreateInputSelect_5<int>(__builder2, 598, 599, "form-control", 600, projectVM.AddNewProject.ProjectStatus, 601, EventCallback.Factory.Create<int>(this, value => projectVM.AddNewProject.ProjectStatus = value), 602, () => projectVM.AddNewProject.ProjectStatus, 603, __builder3 =>
                        {
                            __builder3.AddMarkupContent(604, "<option value=\"0\">Choose Project Status</option>");
                            foreach (var statusOption in projectVM.ProjectStatus)
                            {
                                __builder3.OpenElement(605, "option");
                                __builder3.AddAttribute(606, "value", statusOption.Value);
                                __builder3.AddContent(607, statusOption.Text);
                                __builder3.CloseElement();
                            }
                        });
                        __builder2.AddMarkupContent(608, "\r\n                                            ");
                        TypeInference.CreateValidationMessage_6<int>(__builder2, 609, 610, () => projectVM.AddNewProject.ProjectStatus);
                    }
                    else
                    {
                        __builder2.AddMarkupContent(611, "<select class=\"form-control\"></select>");
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(612, "\r\n                                ");
                    __builder2.OpenElement(613, "div");
                    __builder2.AddAttribute(614, "class", "col-sm-6");
                    __builder2.OpenElement(615, "div");
                    __builder2.AddAttribute(616, "class", "form-group");
                    __builder2.AddMarkupContent(617, "<label>Billing Type <span class=\"text-danger\">*</span></label>");
                    if (projectVM.BilingTypes.Any() && projectVM.BilingTypes != null)
                    {
                        TypeInference.CreateInputSelect_7<int>(__builder2, 618, 619, "form-control", 620, projectVM.AddNewProject.IsBilling, 621, EventCallback.Factory.Create<int>(this, value => projectVM.AddNewProject.IsBilling = value), 622, () => projectVM.AddNewProject.IsBilling, 623, __builder3 =>
                        {
                            __builder3.AddMarkupContent(624, "<option value=\"0\">Choose Billing Type</option>");
                            foreach (var billingType in projectVM.BilingTypes)
                            {
                                __builder3.OpenElement(625, "option");
                                __builder3.AddAttribute(626, "value", billingType.Value);
                                __builder3.AddContent(627, billingType.Text);
                                __builder3.CloseElement();
                            }
                        });
                        __builder2.AddMarkupContent(628, "\r\n                                            ");
                        TypeInference.CreateValidationMessage_8<int>(__builder2, 629, 630, () => projectVM.AddNewProject.IsBilling);
                    }
                    else
                    {
                        __builder2.AddMarkupContent(631, "<select class=\"form-control\"></select>");
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(632, "\r\n                                ");
                    __builder2.OpenElement(633, "div");
                    __builder2.AddAttribute(634, "class", "col-sm-6");
                    __builder2.OpenElement(635, "div");
                    __builder2.AddAttribute(636, "class", "form-group");
                    __builder2.AddMarkupContent(637, "<label>Production Url</label>\r\n                                        ");
                    __builder2.OpenComponent<InputText>(638);
                    __builder2.AddComponentParameter(639, "class", "form-control");
                    __builder2.AddComponentParameter(640, "placeholder", "");
                    __builder2.AddComponentParameter(641, "Value", projectVM.AddNewProject.ProductionUrl);
                    __builder2.AddComponentParameter(642, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.AddNewProject.ProductionUrl = value));
                    __builder2.AddComponentParameter(643, "ValueExpression", (Expression<Func<string>>)(() => projectVM.AddNewProject.ProductionUrl));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(644, "\r\n                                        ");
                    TypeInference.CreateValidationMessage_9<string>(__builder2, 645, 646, () => projectVM.AddNewProject.ProductionUrl);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(647, "\r\n                                ");
                    __builder2.OpenElement(648, "div");
                    __builder2.AddAttribute(649, "class", "col-sm-6");
                    __builder2.OpenElement(650, "div");
                    __builder2.AddAttribute(651, "class", "form-group");
                    __builder2.AddMarkupContent(652, "<label>Dev/Stage Url</label>\r\n                                        ");
                    __builder2.OpenComponent<InputText>(653);
                    __builder2.AddComponentParameter(654, "class", "form-control");
                    __builder2.AddComponentParameter(655, "placeholder", "");
                    __builder2.AddComponentParameter(656, "Value", projectVM.AddNewProject.StageUrl);
                    __builder2.AddComponentParameter(657, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.AddNewProject.StageUrl = value));
                    __builder2.AddComponentParameter(658, "ValueExpression", (Expression<Func<string>>)(() => projectVM.AddNewProject.StageUrl));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(659, "\r\n                                        ");
                    TypeInference.CreateValidationMessage_10<string>(__builder2, 660, 661, () => projectVM.AddNewProject.StageUrl);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    if (projectVM.AddNewProject.HiringStatus == 1 || projectVM.AddNewProject.HiringStatus == 2)
                    {
                        __builder2.OpenElement(662, "div");
                        __builder2.AddAttribute(663, "class", "col-sm-6");
                        __builder2.OpenElement(664, "div");
                        __builder2.AddAttribute(665, "class", "form-group");
                        __builder2.AddMarkupContent(666, "<label>Contract Url <span class=\"text-danger\">*</span></label>\r\n                                            ");
                        __builder2.OpenComponent<InputText>(667);
                        __builder2.AddComponentParameter(668, "class", GetClassForContractUrl());
                        __builder2.AddComponentParameter(669, "placeholder", "");
                        __builder2.AddComponentParameter(670, "Value", projectVM.AddNewProject.ContractUrl);
                        __builder2.AddComponentParameter(671, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.AddNewProject.ContractUrl = value));
                        __builder2.AddComponentParameter(672, "ValueExpression", (Expression<Func<string>>)(() => projectVM.AddNewProject.ContractUrl));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(673, "\r\n                                            ");
                        __builder2.OpenElement(674, "span");
                        __builder2.AddAttribute(675, "class", "validation-message");
                        __builder2.AddAttribute(676, "style", "margin-left:-132px;");
                        __builder2.AddContent(677, ErrorMessage);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                    __builder2.OpenElement(678, "div");
                    __builder2.AddAttribute(679, "class", "col-sm-6");
                    __builder2.OpenElement(680, "div");
                    __builder2.AddAttribute(681, "class", "form-group");
                    __builder2.AddMarkupContent(682, "<label>Sale Person <span class=\"text-danger\">*</span></label>");
                    if (salesPersonsReponses != null && salesPersonsReponses.Any())
                    {
                        TypeInference.CreateInputSelect_11<string>(__builder2, 683, 684, "form-control", null, null, 686, projectVM.AddNewProject.SalesPerson, 687, EventCallback.Factory.Create<string>(this, value => { projectVM.AddNewProject.SalesPerson = value; ToggleShowMore(new ChangeEventArgs { Value = value }); }), 688, () => projectVM.AddNewProject.SalesPerson, 689, __builder3 =>
                        {
                            __builder3.AddMarkupContent(690, "<option value>Select a Sale Person</option>");
                            foreach (var salesGroup in salesPersonsReponses)
                            {
                                __builder3.OpenElement(691, "optgroup");
                                __builder3.AddAttribute(692, "label", salesGroup.departmentName);
                                foreach (var salesPerson in salesGroup.salesPersons)
                                {
                                    __builder3.OpenElement(693, "option");
                                    __builder3.AddAttribute(694, "value", salesPerson.id);
                                    __builder3.AddContent(695, salesPerson.name);
                                    __builder3.CloseElement();
                                }
                                __builder3.CloseElement();
                            }
                            __builder3.OpenElement(696, "option");
                            __builder3.AddAttribute(697, "value", "0");
                            __builder3.AddContent(698, showMoreSalesPersons ? "Show Less" : "Show More");
                            __builder3.CloseElement();
                        });
                        __builder2.AddMarkupContent(699, "\r\n                                            ");
                        TypeInference.CreateValidationMessage_12<string>(__builder2, 700, 701, () => projectVM.AddNewProject.SalesPerson);
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(702, "\r\n                                ");
                    __builder2.OpenElement(703, "div");
                    __builder2.AddAttribute(704, "class", "col-sm-6");
                    __builder2.OpenElement(705, "div");
                    __builder2.AddAttribute(706, "class", "form-group");
                    __builder2.AddMarkupContent(707, "<label>Technology Set <span class=\"text-danger\">*</span></label>\r\n                                        ");
                    TypeInference.CreateAutocomplete_13<SelectList, SelectList>(__builder2, 708, 709, GetSelectedTech, 710, true, 711, (bool?)true, 712, 1, 713, IsErrorClass ? "invalid" : "", 714, SkillAddedMethod, 715, "Search by first name...", 716, projectVM.AddNewProject.Selectedtech, 717, EventCallback.Factory.Create<IList<SelectList>>(this, value => projectVM.AddNewProject.Selectedtech = value), 718, () => projectVM.AddNewProject.Selectedtech, 719, item => __builder3 =>
                    {
                        __builder3.AddContent(720, item.Name);
                    }, 721, __builder3 =>
                    {
                        __builder3.AddMarkupContent(722, "\r\n                                                Please enter a minimum of 1 characters to perform a search.\r\n                                            ");
                    }, 723, searchText => __builder3 =>
                    {
                        __builder3.AddMarkupContent(724, "\r\n                                                Add \"");
                        __builder3.AddContent(725, searchText);
                        __builder3.AddMarkupContent(726, "\" as a new user <br>\r\n                                                The newly added skill will be selected after being added.\r\n                                            ");
                    }, 727, item => __builder3 =>
                    {
                        __builder3.AddContent(728, item.Name);
                    });
                    if (IsErrorClass)
                    {
                        __builder2.AddMarkupContent(729, "<p class=\"text-danger validation-message\">At least 3 technologies must be selected.</p>");
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(730, "\r\n                                ");
                    __builder2.OpenElement(731, "div");
                    __builder2.AddAttribute(732, "class", "col-sm-6");
                    __builder2.OpenElement(733, "div");
                    __builder2.AddAttribute(734, "class", "form-group");
                    __builder2.AddMarkupContent(735, "<label>Application Domains <span class=\"text-danger\">*</span></label>\r\n                                        ");
                    TypeInference.CreateAutocomplete_14<ProjectApplicationDomain, ProjectApplicationDomain>(__builder2, 736, 737, GetSelectedDomain, 738, true, 739, (bool?)true, 740, 1, 741, IsErrorClassDomain ? "invalid" : "", 742, DomainAddedMethod, 743, "Search by first name...", 744, _selectedDomain, 745, EventCallback.Factory.Create<IList<ProjectApplicationDomain>>(this, value => _selectedDomain = value), 746, () => _selectedDomain, 747, item => __builder3 =>
                    {
                        __builder3.AddContent(748, item.domainType);
                    }, 749, __builder3 =>
                    {
                        __builder3.AddMarkupContent(750, "\r\n                                                Please enter a minimum of 1 characters to perform a search.\r\n                                            ");
                    }, 751, searchText => __builder3 =>
                    {
                        __builder3.AddMarkupContent(752, "\r\n                                                Add \"");
                        __builder3.AddContent(753, searchText);
                        __builder3.AddMarkupContent(754, "\" as a new user <br>\r\n                                                The newly added skill will be selected after being added.\r\n                                            ");
                    }, 755, item => __builder3 =>
                    {
                        __builder3.AddContent(756, item.domainType);
                    });
                    if (IsErrorClassDomain)
                    {
                        __builder2.AddMarkupContent(757, "<p class=\"text-danger validation-message\">Domain Name is required</p>");
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(758, "\r\n                                ");
                    __builder2.OpenElement(759, "div");
                    __builder2.AddAttribute(760, "class", "col-sm-6");
                    __builder2.OpenElement(761, "div");
                    __builder2.AddAttribute(762, "class", "form-group");
                    __builder2.AddMarkupContent(763, "<label>Project Assign List <span class=\"text-danger\">*</span></label>\r\n                                        ");
                    TypeInference.CreateAutocomplete_15<ListItemModel, ListItemModel>(__builder2, 764, 765, AddSelectedMember, 766, true, 767, (bool?)true, 768, 1, 769, IsErrorClassMember ? "invalid" : "", 770, "Search by first name...", 771, _selectedAddMember, 772, EventCallback.Factory.Create<IList<ListItemModel>>(this, value => _selectedAddMember = value), 773, () => _selectedAddMember, 774, item => __builder3 =>
                    {
                        __builder3.AddContent(775, item.Text);
                    }, 776, __builder3 =>
                    {
                        __builder3.AddContent(777, "  Please enter a minimum of 1 characters to perform a search.");
                    }, 778, searchText => __builder3 =>
                    {
                        __builder3.AddMarkupContent(779, "<p>No member found</p>");
                    }, 780, item => __builder3 =>
                    {
                        __builder3.AddContent(781, item.Text);
                    });
                    if (IsErrorClassMember)
                    {
                        __builder2.AddMarkupContent(782, "<p class=\"text-danger validation-message\">Assign Atleast 1 Member</p>");
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(783, "\r\n                                ");
                    __builder2.OpenElement(784, "div");
                    __builder2.AddAttribute(785, "class", "col-sm-6");
                    __builder2.OpenElement(786, "div");
                    __builder2.AddAttribute(787, "class", "form-group");
                    __builder2.OpenElement(788, "label");
                    __builder2.AddAttribute(789, "class", "custom-control custom-checkbox mb-0");
                    __builder2.OpenElement(790, "input");
                    __builder2.AddAttribute(791, "type", "checkbox");
                    __builder2.AddAttribute(792, "class", "custom-control-input p-4");
                    __builder2.AddAttribute(793, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsInterdepartmentChange()));
                    __builder2.AddAttribute(794, "checked", BindConverter.FormatValue(projectVM.AddNewProject.InterDepartment));
                    __builder2.AddAttribute(795, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => projectVM.AddNewProject.InterDepartment = value, projectVM.AddNewProject.InterDepartment));
                    __builder2.SetUpdatesAttributeName("checked");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(796, "\r\n                                            ");
                    __builder2.AddMarkupContent(797, "<span class=\"custom-control-label\">Inter Departmental</span>");
                    __builder2.CloseElement();
                    if (IsInterDepartment)
                    {
                        __builder2.OpenElement(798, "div");
                        __builder2.AddAttribute(799, "class", "dropdown w-100");
                        __builder2.OpenElement(800, "div");
                        __builder2.AddAttribute(801, "class", "form-control d-flex flex-wrap align-items-center position-relative");
                        __builder2.AddAttribute(802, "data-bs-toggle", "dropdown");
                        __builder2.AddAttribute(803, "aria-expanded", "false");
                        __builder2.AddAttribute(804, "style", "cursor: pointer; gap: 10px; min-height: 50px; padding: 10px; max-width: 100%; overflow: auto;");
                        if (projectVM.AddNewProject.departmentIds.Any())
                        {
                            foreach (var department in GetSelectedDepartments())
                            {
                                __builder2.OpenElement(805, "span");
                                __builder2.AddAttribute(806, "class", "badge bg-primary text-white d-flex align-items-center me-1");
                                __builder2.AddAttribute(807, "style", "padding: 5px 10px; position: relative; display: flex; align-items: center;");
                                __builder2.AddContent(808, department.Name);
                                __builder2.AddMarkupContent(809, "\r\n                                                                ");
                                __builder2.OpenElement(810, "button");
                                __builder2.AddAttribute(811, "type", "button");
                                __builder2.AddAttribute(812, "class", "btn-close btn-close-white ms-2 remove-button");
                                __builder2.AddAttribute(813, "style", "background: transparent; border: none; cursor: pointer;");
                                __builder2.AddAttribute(814, "aria-label", "Remove");
                                __builder2.AddAttribute(815, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveDepartment(department.Id)));
                                __builder2.AddMarkupContent(816, "<span aria-hidden=\"true\">&times;</span>");
                                __builder2.CloseElement();
                                __builder2.CloseElement();
                            }
                        }
                        else
                        {
                            __builder2.AddMarkupContent(817, "<span class=\"text-muted\">Select Departments</span>");
                        }
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(818, "\r\n\r\n                                                ");
                        __builder2.OpenElement(819, "div");
                        __builder2.AddAttribute(820, "class", "dropdown-menu p-3 w-100");
                        __builder2.AddAttribute(821, "style", "min-width: 250px;");
                        __builder2.OpenElement(822, "div");
                        __builder2.AddAttribute(823, "class", "form-check mb-2");
                        __builder2.OpenElement(824, "input");
                        __builder2.AddAttribute(825, "class", "form-check-input");
                        __builder2.AddAttribute(826, "style", "top: -2px; margin-left: -1rem;");
                        __builder2.AddAttribute(827, "type", "checkbox");
                        __builder2.AddAttribute(828, "id", "selectAll");
                        __builder2.AddAttribute(829, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ToggleSelectAll));
                        __builder2.AddAttribute(830, "checked", AllSelected());
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(831, "\r\n                                                        ");
                        __builder2.AddMarkupContent(832, "<label class=\"form-check-label\" for=\"selectAll\">\r\n                                                            Select All\r\n                                                        </label>");
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(833, "\r\n\r\n                                                    ");
                        __builder2.OpenElement(834, "div");
                        __builder2.AddAttribute(835, "style", "max-height: 250px; overflow-y: auto;");
                        foreach (var status in departments)
                        {
                            __builder2.OpenElement(836, "div");
                            __builder2.AddAttribute(837, "class", "form-check mb-1");
                            __builder2.OpenElement(838, "input");
                            __builder2.AddAttribute(839, "class", "form-check-input");
                            __builder2.AddAttribute(840, "style", "top: -2px; margin-left: -1rem;");
                            __builder2.AddAttribute(841, "type", "checkbox");
                            __builder2.AddAttribute(842, "id", "dept_" + status.Id.ToString());
                            __builder2.AddAttribute(843, "value", status.Id);
                            __builder2.AddAttribute(844, "checked", projectVM.AddNewProject.departmentIds.Contains(status.Id));
                            __builder2.AddAttribute(845, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCheckboxChange(e, status.Id)));
                            __builder2.CloseElement();
                            __builder2.AddMarkupContent(846, "\r\n                                                                ");
                            __builder2.OpenElement(847, "label");
                            __builder2.AddAttribute(848, "class", "form-check-label");
                            __builder2.AddAttribute(849, "for", "dept_" + status.Id.ToString());
                            __builder2.AddContent(850, status.Name);
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(851, "\r\n                                            ");
                        TypeInference.CreateValidationMessage_16<List<int>>(__builder2, 852, 853, () => projectVM.AddNewProject.departmentIds);
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(854, "\r\n\r\n                                ");
                    __builder2.OpenElement(855, "div");
                    __builder2.AddAttribute(856, "class", "col-sm-6");
                    __builder2.OpenElement(857, "div");
                    __builder2.AddAttribute(858, "class", "form-group");
                    __builder2.AddMarkupContent(859, "<label>Upload Any Imp. Docs</label>\r\n                                        ");
                    __builder2.OpenElement(860, "div");
                    __builder2.AddAttribute(861, "class", "upload_docs_content");
                    __builder2.OpenComponent<InputFile>(862);
                    __builder2.AddComponentParameter(863, "id", "file-upload");
                    __builder2.AddComponentParameter(864, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleFileSelection));
                    __builder2.AddComponentParameter(865, "Value", uploadFiles);
                    __builder2.AddComponentParameter(866, "ValueChanged", EventCallback.Factory.Create<IBrowserFile>(this, value => uploadFiles = value));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(867, "\r\n                                ");
                    __builder2.OpenElement(868, "div");
                    __builder2.AddAttribute(869, "class", "col-sm-12");
                    __builder2.OpenElement(870, "div");
                    __builder2.AddAttribute(871, "class", "form-group mb-0");
                    __builder2.AddMarkupContent(872, "<label>Description <span class=\"text-danger\">*</span></label>\r\n                                        ");
                    __builder2.OpenComponent<CKEditorBlazor>(873);
                    __builder2.AddComponentParameter(874, "Id", "addDescription");
                    __builder2.AddComponentParameter(875, "Value", projectVM.AddNewProject.Description);
                    __builder2.AddComponentParameter(876, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.AddNewProject.Description = value));
                    __builder2.AddComponentParameter(877, "ValueExpression", (Expression<Func<string>>)(() => projectVM.AddNewProject.Description));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(878, "\r\n                                        ");
                    TypeInference.CreateValidationMessage_17<string>(__builder2, 879, 880, () => projectVM.AddNewProject.Description);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(881, "\r\n                        ");
                    __builder2.OpenElement(882, "div");
                    __builder2.AddAttribute(883, "class", "modal-footer text-right");
                    __builder2.AddMarkupContent(884, "<button type=\"button\" data-bs-dismiss=\"modal\" aria-label=\"Close\" class=\"btn btn-danger\">Close</button>\r\n                            ");
                    __builder2.OpenElement(885, "button");
                    __builder2.AddAttribute(886, "type", "submit");
                    __builder2.AddAttribute(887, "class", "btn btn-primary");
                    __builder2.AddAttribute(888, "disabled", isUpdateButtonDisable);
                    __builder2.AddContent(889, "Add Project");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.OpenComponent<DeleteConfirmationPopup>(890);
            __builder.AddComponentParameter(891, "ShowConfirmation", ShowDeleteConfirmationModal);
            __builder.AddComponentParameter(892, "OnConfirmationDelete", EventCallback.Factory.Create<bool>(this, DeleteProject));
            __builder.AddComponentParameter(893, "OnConfirmationClosed", EventCallback.Factory.Create<bool>(this, OnCloseClick));
            __builder.CloseComponent();
            __builder.AddMarkupContent(894, "\r\n\r\n\r\n\r\n");
            __builder.OpenElement(895, "div");
            __builder.AddAttribute(896, "class", "modal fade add_New_project_modal");
            __builder.AddAttribute(897, "id", "UpdateProjectModal");
            __builder.AddAttribute(898, "data-bs-backdrop", "static");
            __builder.AddElementReferenceCapture(899, value => updateProjectCanvasRef = value);
            __builder.OpenElement(900, "div");
            __builder.AddAttribute(901, "class", "modal-dialog modal-dialog-centered text-center");
            __builder.AddAttribute(902, "role", "document");
            __builder.OpenElement(903, "div");
            __builder.AddAttribute(904, "class", "modal-content tx-size-sm");
            __builder.AddMarkupContent(905, "<div class=\"modal-header\"><h5 class=\"mb-0\">Update Project</h5>\r\n                <button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\"><i class=\"ri-close-line\"></i></span></button></div>\r\n            ");
            __builder.OpenComponent<EditForm>(906);
            __builder.AddComponentParameter(907, "Model", projectVM.UpdateProject);
            __builder.AddComponentParameter(908, "OnInvalidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleInvalidAddProject));
            __builder.AddComponentParameter(909, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateProject));
            __builder.AddComponentParameter(910, "class", "status-repeat-box row m-0");
            __builder.AddAttribute(911, "ChildContent", (RenderFragment<EditContext>)(context => __builder2 =>
            {
                __builder2.OpenComponent<DataAnnotationsValidator>(912);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(913, "\r\n                ");
                __builder2.OpenElement(914, "div");
                __builder2.AddAttribute(915, "class", "modal-body text-center p-4 pb-5");
                __builder2.OpenElement(916, "div");
                __builder2.AddAttribute(917, "class", "status-repeat-box row m-0");
                __builder2.OpenElement(918, "div");
                __builder2.AddAttribute(919, "class", "col-sm-6");
                __builder2.OpenElement(920, "div");
                __builder2.AddAttribute(921, "class", "form-group");
                __builder2.AddMarkupContent(922, "<label>Project Name <span class=\"text-danger\">*</span></label>\r\n                                ");
                __builder2.OpenComponent<InputText>(923);
                __builder2.AddComponentParameter(924, "id", "projectName");
                __builder2.AddComponentParameter(925, "onkeypress", "return validateInput(event)");
                __builder2.AddComponentParameter(926, "type", "text");
                __builder2.AddComponentParameter(927, "class", "form-control");
                __builder2.AddComponentParameter(928, "placeholder", "");
                __builder2.AddComponentParameter(929, "Value", projectVM.UpdateProject.Name);
                __builder2.AddComponentParameter(930, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.UpdateProject.Name = value));
                __builder2.AddComponentParameter(931, "ValueExpression", (Expression<Func<string>>)(() => projectVM.UpdateProject.Name));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(932, "\r\n                                ");
                TypeInference.CreateValidationMessage_18<string>(__builder2, 933, 934, () => projectVM.UpdateProject.Name);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(935, "\r\n                        ");
                __builder2.OpenElement(936, "div");
                __builder2.AddAttribute(937, "class", "col-sm-6");
                __builder2.OpenElement(938, "div");
                __builder2.AddAttribute(939, "class", "form-group");
                __builder2.AddMarkupContent(940, "<label>Client Name<span class=\"text-danger\">*</span></label>\r\n                                ");
                TypeInference.CreateInputSelect_19<int>(__builder2, 941, 942, "form-control", 943, projectVM.UpdateProject.ClientId, 944, EventCallback.Factory.Create<int>(this, value => projectVM.UpdateProject.ClientId = value), 945, () => projectVM.UpdateProject.ClientId, 946, __builder3 =>
                {
                    __builder3.AddMarkupContent(947, "<option value=\"0\">Select Profile</option>");
                    if (Clients.Any() && Clients != null)
                    {
                        foreach (var client in Clients)
                        {
                            __builder3.OpenElement(948, "option");
                            __builder3.AddAttribute(949, "value", client.Id);
                            __builder3.AddContent(950, client.Name);
                            __builder3.CloseElement();
                        }
                    }
                });
                __builder2.AddMarkupContent(951, "\r\n                                ");
                TypeInference.CreateValidationMessage_20<int>(__builder2, 952, 953, () => projectVM.UpdateProject.ClientId);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(954, "\r\n                        ");
                __builder2.OpenElement(955, "div");
                __builder2.AddAttribute(956, "class", "col-sm-6");
                __builder2.OpenElement(957, "div");
                __builder2.AddAttribute(958, "class", "form-group");
                __builder2.AddMarkupContent(959, "<label>Hiring Platform <span class=\"text-danger\">*</span></label>\r\n                                ");
                TypeInference.CreateInputSelect_21<int>(__builder2, 960, 961, "form-control", 962, projectVM.UpdateProject.HiringStatus, 963, EventCallback.Factory.Create<int>(this, value => projectVM.UpdateProject.HiringStatus = value), 964, () => projectVM.UpdateProject.HiringStatus, 965, __builder3 =>
                {
                    foreach (var hiringOption in projectVM.HiringStatus)
                    {
                        __builder3.OpenElement(966, "option");
                        __builder3.AddAttribute(967, "value", hiringOption.Value);
                        __builder3.AddContent(968, hiringOption.Text);
                        __builder3.CloseElement();
                    }
                });
                __builder2.AddMarkupContent(969, "\r\n                                ");
                TypeInference.CreateValidationMessage_22<int>(__builder2, 970, 971, () => projectVM.UpdateProject.HiringStatus);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(972, "\r\n\r\n                        ");
                __builder2.OpenElement(973, "div");
                __builder2.AddAttribute(974, "class", "col-sm-6");
                __builder2.OpenElement(975, "div");
                __builder2.AddAttribute(976, "class", "form-group");
                __builder2.AddMarkupContent(977, "<label>Project Status <span class=\"text-danger\">*</span></label>\r\n                                ");
                TypeInference.CreateInputSelect_23<int>(__builder2, 978, 979, "form-control", 980, projectVM.UpdateProject.ProjectStatus, 981, EventCallback.Factory.Create<int>(this, value => projectVM.UpdateProject.ProjectStatus = value), 982, () => projectVM.UpdateProject.ProjectStatus, 983, __builder3 =>
                {
                    foreach (var statusOption in projectVM.ProjectStatus)
                    {
                        __builder3.OpenElement(984, "option");
                        __builder3.AddAttribute(985, "value", statusOption.Value);
                        __builder3.AddContent(986, statusOption.Text);
                        __builder3.CloseElement();
                    }
                });
                __builder2.AddMarkupContent(987, "\r\n                                ");
                TypeInference.CreateValidationMessage_24<int>(__builder2, 988, 989, () => projectVM.UpdateProject.ProjectStatus);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(990, "\r\n                        ");
                __builder2.OpenElement(991, "div");
                __builder2.AddAttribute(992, "class", "col-sm-6");
                __builder2.OpenElement(993, "div");
                __builder2.AddAttribute(994, "class", "form-group");
                __builder2.AddMarkupContent(995, "<label>Billing Type<span class=\"text-danger\">*</span></label>\r\n                                ");
                TypeInference.CreateInputSelect_25<int>(__builder2, 996, 997, "form-control", 998, projectVM.UpdateProject.IsBilling, 999, EventCallback.Factory.Create<int>(this, value => projectVM.UpdateProject.IsBilling = value), 1000, () => projectVM.UpdateProject.IsBilling, 1001, __builder3 =>
                {
                    foreach (var billingType in projectVM.BilingTypes)
                    {
                        __builder3.OpenElement(1002, "option");
                        __builder3.AddAttribute(1003, "value", billingType.Value);
                        __builder3.AddContent(1004, billingType.Text);
                        __builder3.CloseElement();
                    }
                });
                __builder2.AddMarkupContent(1005, "\r\n                                ");
                TypeInference.CreateValidationMessage_26<int>(__builder2, 1006, 1007, () => projectVM.UpdateProject.IsBilling);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1008, "\r\n                        ");
                __builder2.OpenElement(1009, "div");
                __builder2.AddAttribute(1010, "class", "col-sm-6");
                __builder2.OpenElement(1011, "div");
                __builder2.AddAttribute(1012, "class", "form-group");
                __builder2.AddMarkupContent(1013, "<label>Production Url</label>\r\n                                ");
                __builder2.OpenComponent<InputText>(1014);
                __builder2.AddComponentParameter(1015, "class", "form-control");
                __builder2.AddComponentParameter(1016, "placeholder", "ProductionUrl");
                __builder2.AddComponentParameter(1017, "Value", projectVM.UpdateProject.ProductionUrl);
                __builder2.AddComponentParameter(1018, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.UpdateProject.ProductionUrl = value));
                __builder2.AddComponentParameter(1019, "ValueExpression", (Expression<Func<string>>)(() => projectVM.UpdateProject.ProductionUrl));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(1020, "\r\n                                ");
                TypeInference.CreateValidationMessage_27<string>(__builder2, 1021, 1022, () => projectVM.UpdateProject.ProductionUrl);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1023, "\r\n                        ");
                __builder2.OpenElement(1024, "div");
                __builder2.AddAttribute(1025, "class", "col-sm-6");
                __builder2.OpenElement(1026, "div");
                __builder2.AddAttribute(1027, "class", "form-group");
                __builder2.AddMarkupContent(1028, "<label>Dev/Stage Url</label>\r\n                                ");
                __builder2.OpenComponent<InputText>(1029);
                __builder2.AddComponentParameter(1030, "class", "form-control");
                __builder2.AddComponentParameter(1031, "placeholder", "StageUrl");
                __builder2.AddComponentParameter(1032, "Value", projectVM.UpdateProject.StageUrl);
                __builder2.AddComponentParameter(1033, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.UpdateProject.StageUrl = value));
                __builder2.AddComponentParameter(1034, "ValueExpression", (Expression<Func<string>>)(() => projectVM.UpdateProject.StageUrl));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(1035, "\r\n                                ");
                TypeInference.CreateValidationMessage_28<string>(__builder2, 1036, 1037, () => projectVM.UpdateProject.StageUrl);
                __builder2.CloseElement();
                __builder2.CloseElement();
                if (projectVM.UpdateProject.HiringStatus == 1 || projectVM.UpdateProject.HiringStatus == 2)
                {
                    __builder2.OpenElement(1038, "div");
                    __builder2.AddAttribute(1039, "class", "col-sm-6");
                    __builder2.OpenElement(1040, "div");
                    __builder2.AddAttribute(1041, "class", "form-group");
                    __builder2.AddMarkupContent(1042, "<label>Contract Url <span class=\"text-danger\">*</span></label>\r\n                                    ");
                    __builder2.OpenComponent<InputText>(1043);
                    __builder2.AddComponentParameter(1044, "class", "form-control");
                    __builder2.AddComponentParameter(1045, "placeholder", "");
                    __builder2.AddComponentParameter(1046, "Value", projectVM.UpdateProject.ContractUrl);
                    __builder2.AddComponentParameter(1047, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.UpdateProject.ContractUrl = value));
                    __builder2.AddComponentParameter(1048, "ValueExpression", (Expression<Func<string>>)(() => projectVM.UpdateProject.ContractUrl));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(1049, "\r\n                                    ");
                    TypeInference.CreateValidationMessage_29<string>(__builder2, 1050, 1051, () => projectVM.UpdateProject.ContractUrl);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.OpenElement(1052, "div");
                __builder2.AddAttribute(1053, "class", "col-sm-6");
                __builder2.OpenElement(1054, "div");
                __builder2.AddAttribute(1055, "class", "form-group");
                __builder2.AddMarkupContent(1056, "<label>Assign Sale Person <span class=\"text-danger\">*</span></label>");
                if (salesPersonsReponses != null && salesPersonsReponses.Any())
                {
                    TypeInference.CreateInputSelect_30<string>(__builder2, 1057, 1058, "form-control", null, null, 1060, projectVM.UpdateProject.SalesPerson, 1061, EventCallback.Factory.Create<string>(this, value => { projectVM.UpdateProject.SalesPerson = value; ToggleShowMoreUpd(new ChangeEventArgs { Value = value }); }), 1062, () => projectVM.UpdateProject.SalesPerson, 1063, __builder3 =>
                    {
                        __builder3.AddMarkupContent(1064, "<option value>Select a Sale Person</option>");
                        foreach (var salesGroup in salesPersonsReponses)
                        {
                            __builder3.OpenElement(1065, "optgroup");
                            __builder3.AddAttribute(1066, "label", salesGroup.departmentName);
                            foreach (var salesPerson in salesGroup.salesPersons)
                            {
                                __builder3.OpenElement(1067, "option");
                                __builder3.AddAttribute(1068, "value", salesPerson.id);
                                __builder3.AddContent(1069, salesPerson.name);
                                __builder3.CloseElement();
                            }
                            __builder3.CloseElement();
                        }
                        __builder3.OpenElement(1070, "option");
                        __builder3.AddAttribute(1071, "value", "0");
                        __builder3.AddContent(1072, showMoreSalesPersons ? "Show Less" : "Show More");
                        __builder3.CloseElement();
                    });
                    __builder2.AddMarkupContent(1073, "\r\n                                    ");
                    TypeInference.CreateValidationMessage_31<string>(__builder2, 1074, 1075, () => projectVM.UpdateProject.SalesPerson);
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1076, "\r\n                        ");
                __builder2.OpenElement(1077, "div");
                __builder2.AddAttribute(1078, "class", "col-sm-6");
                __builder2.OpenElement(1079, "div");
                __builder2.AddAttribute(1080, "class", "form-group projectNo_width");
                __builder2.AddMarkupContent(1081, "<label>Project Number</label>\r\n                                ");
                __builder2.OpenComponent<InputText>(1082);
                __builder2.AddComponentParameter(1083, "type", "text");
                __builder2.AddComponentParameter(1084, "class", "form-control");
                __builder2.AddComponentParameter(1085, "disabled", true);
                __builder2.AddComponentParameter(1086, "Value", projectVM.UpdateProject.InvoiceProjectID);
                __builder2.AddComponentParameter(1087, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.UpdateProject.InvoiceProjectID = value));
                __builder2.AddComponentParameter(1088, "ValueExpression", (Expression<Func<string>>)(() => projectVM.UpdateProject.InvoiceProjectID));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1089, "\r\n                        ");
                __builder2.OpenElement(1090, "div");
                __builder2.AddAttribute(1091, "class", "col-sm-6");
                __builder2.OpenElement(1092, "div");
                __builder2.AddAttribute(1093, "class", "form-group");
                __builder2.AddMarkupContent(1094, "<label>Technology Set <span class=\"text-danger\">*</span></label>\r\n                                ");
                TypeInference.CreateAutocomplete_32<SelectList, SelectList>(__builder2, 1095, 1096, GetSelectedTechUpd, 1097, true, 1098, (bool?)true, 1099, 1, 1100, ItemAddedMethod, 1101, "Search by first name...", 1102, projectVM.UpdateProject.Selectedtech, 1103, EventCallback.Factory.Create<IList<SelectList>>(this, value => projectVM.UpdateProject.Selectedtech = value), 1104, () => projectVM.UpdateProject.Selectedtech, 1105, item => __builder3 =>
                {
                    __builder3.AddContent(1106, item.Name);
                }, 1107, __builder3 =>
                {
                    __builder3.AddMarkupContent(1108, "\r\n                                        Please enter a minimum of 1 characters to perform a search.\r\n                                    ");
                }, 1109, searchText => __builder3 =>
                {
                    __builder3.AddMarkupContent(1110, "\r\n                                        Add \"");
                    __builder3.AddContent(1111, searchText);
                    __builder3.AddMarkupContent(1112, "\" as a new user <br>\r\n                                        The newly added skill will be selected after being added.\r\n                                    ");
                }, 1113, item => __builder3 =>
                {
                    __builder3.AddContent(1114, item.Name);
                });
                if (IsErrorClass)
                {
                    __builder2.AddMarkupContent(1115, "<p class=\"text-danger validation-message\">At least 3 technologies must be selected.</p>");
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1116, "\r\n                        ");
                __builder2.OpenElement(1117, "div");
                __builder2.AddAttribute(1118, "class", "col-sm-6");
                __builder2.OpenElement(1119, "div");
                __builder2.AddAttribute(1120, "class", "theme-flex-inline");
                __builder2.OpenElement(1121, "div");
                __builder2.AddAttribute(1122, "class", "form-group application_width");
                __builder2.AddMarkupContent(1123, "<label>Application Domains <span class=\"text-danger\">*</span></label>\r\n                                    ");
                TypeInference.CreateAutocomplete_33<ProjectApplicationDomain, ProjectApplicationDomain>(__builder2, 1124, 1125, GetSelectedDomainUpd, 1126, true, 1127, (bool?)true, 1128, 1, 1129, IsErrorClassDomain ? "invalid" : "", 1130, DomainUpdAddedMethod, 1131, "Search by first name...", 1132, _selectedUpdDomain, 1133, EventCallback.Factory.Create<IList<ProjectApplicationDomain>>(this, value => _selectedUpdDomain = value), 1134, () => _selectedUpdDomain, 1135, item => __builder3 =>
                {
                    __builder3.AddContent(1136, item.domainType);
                }, 1137, __builder3 =>
                {
                    __builder3.AddMarkupContent(1138, "\r\n                                            Please enter a minimum of 1 characters to perform a search.\r\n                                        ");
                }, 1139, searchText => __builder3 =>
                {
                    __builder3.AddMarkupContent(1140, "\r\n                                            Add \"");
                    __builder3.AddContent(1141, searchText);
                    __builder3.AddMarkupContent(1142, "\" as a new user <br>\r\n                                            The newly added skill will be selected after being added.\r\n                                        ");
                }, 1143, item => __builder3 =>
                {
                    __builder3.AddContent(1144, item.domainType);
                });
                if (IsErrorClassDomain)
                {
                    __builder2.AddMarkupContent(1145, "<p class=\"text-danger validation-message\">Domain Name is required</p>");
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1146, "\r\n                        ");
                __builder2.OpenElement(1147, "div");
                __builder2.AddAttribute(1148, "class", "col-sm-6");
                __builder2.OpenElement(1149, "div");
                __builder2.AddAttribute(1150, "class", "form-group");
                __builder2.AddMarkupContent(1151, "<label>Project Assign List <span class=\"text-danger\">*</span></label>\r\n                                ");
                TypeInference.CreateAutocomplete_34<ListItemModel, ListItemModel>(__builder2, 1152, 1153, GetSelectedMember, 1154, true, 1155, (bool?)true, 1156, 1, 1157, IsErrorClassMember ? "invalid" : "", 1158, "Search by first name...", 1159, _selectedMember, 1160, EventCallback.Factory.Create<IList<ListItemModel>>(this, value => _selectedMember = value), 1161, () => _selectedMember, 1162, item => __builder3 =>
                {
                    __builder3.AddContent(1163, item.Text);
                }, 1164, item => __builder3 =>
                {
                    __builder3.AddContent(1165, item.Text);
                });
                if (IsErrorClassMember)
                {
                    __builder2.AddMarkupContent(1166, "<p class=\"text-danger validation-message\">Assign Atleast 1 Member</p>");
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1167, "\r\n                        ");
                __builder2.OpenElement(1168, "div");
                __builder2.AddAttribute(1169, "class", "col-sm-6");
                __builder2.OpenElement(1170, "div");
                __builder2.AddAttribute(1171, "class", "col-md-12 form-group");
                __builder2.OpenElement(1172, "label");
                __builder2.AddAttribute(1173, "class", "custom-control custom-checkbox mb-0");
                __builder2.OpenElement(1174, "input");
                __builder2.AddAttribute(1175, "type", "checkbox");
                __builder2.AddAttribute(1176, "class", "custom-control-input");
                __builder2.AddAttribute(1177, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => IsInterdepartmentChange()));
                __builder2.AddAttribute(1178, "checked", BindConverter.FormatValue(projectVM.UpdateProject.InterDepartment));
                __builder2.AddAttribute(1179, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => projectVM.UpdateProject.InterDepartment = value, projectVM.UpdateProject.InterDepartment));
                __builder2.SetUpdatesAttributeName("checked");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1180, "\r\n                                    ");
                __builder2.AddMarkupContent(1181, "<span class=\"custom-control-label\">Inter Departmental</span>");
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1182, "\r\n                            ");
                __builder2.OpenElement(1183, "div");
                __builder2.AddAttribute(1184, "class", "col-md-12 form-group");
                if (IsInterDepartment)
                {
                    __builder2.OpenElement(1185, "div");
                    __builder2.AddAttribute(1186, "class", "dropdown w-100");
                    __builder2.OpenElement(1187, "div");
                    __builder2.AddAttribute(1188, "class", "form-control d-flex flex-wrap align-items-center position-relative");
                    __builder2.AddAttribute(1189, "id", "dropdownUpd");
                    __builder2.AddAttribute(1190, "data-bs-toggle", "dropdown");
                    __builder2.AddAttribute(1191, "aria-expanded", "false");
                    __builder2.AddAttribute(1192, "style", "cursor: pointer; gap: 10px; min-height: 50px; padding: 10px; max-width: 100%; overflow: auto;");
                    __builder2.AddAttribute(1193, "disabled", !IsInterDepartment);
                    if (projectVM.UpdateProject.departmentIds.Any())
                    {
                        foreach (var department in departments.Where(d => projectVM.UpdateProject.departmentIds.Contains(d.Id)))
                        {
                            __builder2.OpenElement(1194, "span");
                            __builder2.AddAttribute(1195, "class", "badge bg-primary text-white d-flex align-items-center me-1");
                            __builder2.AddAttribute(1196, "style", "padding: 5px 10px; position: relative; display: flex; align-items: center;");
                            __builder2.AddContent(1197, department.Name);
                            __builder2.AddMarkupContent(1198, "\r\n                                                        ");
                            __builder2.OpenElement(1199, "button");
                            __builder2.AddAttribute(1200, "type", "button");
                            __builder2.AddAttribute(1201, "disabled", !IsInterDepartment);
                            __builder2.AddAttribute(1202, "class", "btn-close btn-close-white ms-2 remove-button");
                            __builder2.AddAttribute(1203, "style", "background: transparent; border: none; cursor: pointer;");
                            __builder2.AddAttribute(1204, "aria-label", "Remove");
                            __builder2.AddAttribute(1205, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveDepartment(department.Id)));
                            __builder2.AddMarkupContent(1206, "<span aria-hidden=\"true\">&times;</span>");
                            __builder2.CloseElement();
                            __builder2.CloseElement();
                        }
                    }
                    else
                    {
                        __builder2.AddMarkupContent(1207, "<span class=\"text-muted\">Select Departments</span>");
                    }
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(1208, "\r\n                                        ");
                    __builder2.OpenElement(1209, "div");
                    __builder2.AddAttribute(1210, "class", "dropdown-menu p-3 w-100");
                    __builder2.AddAttribute(1211, "style", "min-width: 250px;");
                    __builder2.OpenElement(1212, "div");
                    __builder2.AddAttribute(1213, "class", "form-check mb-2");
                    __builder2.OpenElement(1214, "input");
                    __builder2.AddAttribute(1215, "class", "form-check-input");
                    __builder2.AddAttribute(1216, "style", "top: -2px; margin-left: -1rem;");
                    __builder2.AddAttribute(1217, "type", "checkbox");
                    __builder2.AddAttribute(1218, "id", "selectAllUpd");
                    __builder2.AddAttribute(1219, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ToggleSelectAll));
                    __builder2.AddAttribute(1220, "checked", AllSelected());
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(1221, "\r\n                                                ");
                    __builder2.AddMarkupContent(1222, "<label class=\"form-check-label\" for=\"selectAllUpd\">\r\n                                                    Select All\r\n                                                </label>");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(1223, "\r\n\r\n                                            ");
                    __builder2.OpenElement(1224, "div");
                    __builder2.AddAttribute(1225, "style", "max-height: 250px; overflow-y: auto;");
                    foreach (var status in departments)
                    {
                        __builder2.OpenElement(1226, "div");
                        __builder2.AddAttribute(1227, "class", "form-check mb-1");
                        __builder2.OpenElement(1228, "input");
                        __builder2.AddAttribute(1229, "class", "form-check-input");
                        __builder2.AddAttribute(1230, "style", "top: -2px; margin-left: -1rem;");
                        __builder2.AddAttribute(1231, "type", "checkbox");
                        __builder2.AddAttribute(1232, "id", "deptUpd_" + status.Id.ToString());
                        __builder2.AddAttribute(1233, "value", status.Id);
                        __builder2.AddAttribute(1234, "checked", projectVM.UpdateProject.departmentIds.Contains(status.Id));
                        __builder2.AddAttribute(1235, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCheckboxChange(e, status.Id)));
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(1236, "\r\n                                                        ");
                        __builder2.OpenElement(1237, "label");
                        __builder2.AddAttribute(1238, "class", "form-check-label");
                        __builder2.AddAttribute(1239, "for", "deptUpd_" + status.Id.ToString());
                        __builder2.AddContent(1240, status.Name);
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(1241, "\r\n                                    ");
                    TypeInference.CreateValidationMessage_35<List<int>>(__builder2, 1242, 1243, () => projectVM.UpdateProject.departmentIds);
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1244, "\r\n                        ");
                __builder2.OpenElement(1245, "div");
                __builder2.AddAttribute(1246, "class", "col-sm-6");
                __builder2.OpenElement(1247, "div");
                __builder2.AddAttribute(1248, "class", "form-group");
                __builder2.OpenElement(1249, "div");
                __builder2.AddAttribute(1250, "class", "row");
                __builder2.AddMarkupContent(1251, "<label>Upload Any Imp. Docs</label>\r\n                                    ");
                __builder2.OpenElement(1252, "div");
                __builder2.AddAttribute(1253, "class", "upload_docs_content");
                __builder2.OpenComponent<InputFile>(1254);
                __builder2.AddComponentParameter(1255, "id", "file-upload");
                __builder2.AddComponentParameter(1256, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleFileSelection));
                __builder2.AddComponentParameter(1257, "Value", uploadFiles);
                __builder2.AddComponentParameter(1258, "ValueChanged", EventCallback.Factory.Create<IBrowserFile>(this, value => uploadFiles = value));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1259, "\r\n                                ");
                __builder2.OpenElement(1260, "div");
                __builder2.AddAttribute(1261, "class", "row");
                __builder2.OpenElement(1262, "ul");
                __builder2.AddAttribute(1263, "class", "list-group");
                __builder2.AddAttribute(1264, "style", " max-height: 100px; overflow: scroll;");
                foreach (var document in uploadedDocuments)
                {
                    __builder2.OpenElement(1265, "li");
                    __builder2.AddAttribute(1266, "class", "list-group-item d-flex justify-content-between align-items-center");
                    __builder2.OpenElement(1267, "span");
                    __builder2.AddAttribute(1268, "class", "text-primary text-truncate d-inline-block");
                    __builder2.AddContent(1269, document.FileName);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(1270, "\r\n                                                ");
                    __builder2.OpenElement(1271, "a");
                    __builder2.AddAttribute(1272, "class", "text-danger");
                    __builder2.AddAttribute(1273, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => showDocDeletePopUp(document.fileId)));
                    __builder2.AddAttribute(1274, "title", "Delete");
                    __builder2.AddMarkupContent(1275, "<i class=\"ri-delete-bin-line\"></i>");
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1276, "\r\n\r\n                        ");
                __builder2.OpenElement(1277, "div");
                __builder2.AddAttribute(1278, "class", "col-sm-12");
                __builder2.OpenElement(1279, "div");
                __builder2.AddAttribute(1280, "class", "form-group mb-0");
                __builder2.AddMarkupContent(1281, "<label>Description <span class=\"text-danger\">*</span></label>\r\n                                ");
                __builder2.OpenComponent<CKEditorBlazor>(1282);
                __builder2.AddComponentParameter(1283, "Id", projectVM.UpdateProject.Id.ToString());
                __builder2.AddComponentParameter(1284, "Value", projectVM.UpdateProject.Description);
                __builder2.AddComponentParameter(1285, "ValueChanged", EventCallback.Factory.Create<string>(this, value => projectVM.UpdateProject.Description = value));
                __builder2.AddComponentParameter(1286, "ValueExpression", (Expression<Func<string>>)(() => projectVM.UpdateProject.Description));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(1287, "\r\n                                ");
                TypeInference.CreateValidationMessage_36<string>(__builder2, 1288, 1289, () => projectVM.UpdateProject.Description);
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1290, "\r\n                ");
                __builder2.OpenElement(1291, "div");
                __builder2.AddAttribute(1292, "class", "modal-footer text-right");
                __builder2.OpenElement(1293, "button");
                __builder2.AddAttribute(1294, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CreateDuplicateProject(projectVM.UpdateProject)));
                __builder2.AddAttribute(1295, "type", "button");
                __builder2.AddAttribute(1296, "data-bs-toggle", "modal");
                __builder2.AddAttribute(1297, "data-bs-target", "#AddNewProjectModal");
                __builder2.AddAttribute(1298, "aria-controls", "AddNewProjectModal");
                __builder2.AddAttribute(1299, "class", "btn btn-warning m-1");
                __builder2.AddMarkupContent(1300, "\r\n                        Create Duplicate Project\r\n                    ");
                __builder2.CloseElement();
                __builder2.AddMarkupContent(1301, "\r\n                    ");
                __builder2.AddMarkupContent(1302, "<button aria-label=\"Close\" data-bs-dismiss=\"modal\" type=\"button\" class=\"btn btn-danger\">Close</button>\r\n                    ");
                __builder2.OpenElement(1303, "button");
                __builder2.AddAttribute(1304, "type", "submit");
                __builder2.AddAttribute(1305, "disabled", isUpdateButtonDisable);
                __builder2.AddAttribute(1306, "class", "btn btn-primary");
                __builder2.AddContent(1307, "Update");
                __builder2.CloseElement();
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1308, "\r\n");
            __builder.OpenComponent<DeleteConfirmationPopup>(1309);
            __builder.AddComponentParameter(1310, "ShowConfirmation", ShowDeleteConfirmationModalforProfileReport);
            __builder.AddComponentParameter(1311, "OnConfirmationDelete", EventCallback.Factory.Create<bool>(this, DocDeleteYesButtonClick));
            __builder.AddComponentParameter(1312, "OnConfirmationClosed", EventCallback.Factory.Create<bool>(this, OnDocDeleteCloseClick));
            __builder.CloseComponent();
        }
        #pragma warning restore 1998
    }
}
#pragma warning restore 1591
