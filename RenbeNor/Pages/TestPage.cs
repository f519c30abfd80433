/*
 * Renders a fixed project-detail page at /test. It shows a header with an edit button, a project
 * summary card, a module table with totals, two billing tables and four slide-in panels, all
 * written straight into the render tree. BuildRenderTree walks the page from top to bottom: it
 * opens an element, adds that element's attributes, drops in child elements or large blocks of
 * literal HTML, and then closes elements in the reverse order they were opened. Nothing reads
 * fields, parameters or injected services, so every render produces the same frames. Buttons reach
 * the panels only through Bootstrap data attributes, whose targets must match the panel ids
 * rendered further down.
 */
using Microsoft.AspNetCore.Components;

namespace RenbeNor.Pages;

/// <summary>
/// The Route attribute lets the router map the /test path to this component. Changing the string
/// changes the URL. A second routable component with the same template would make the match
/// ambiguous.
/// </summary>
[Route("/test")]
public class TestPage : ComponentBase
{
    /// <summary>
    /// The first argument of every builder call is a sequence number, which the diff uses to match
    /// frames between renders. Here the numbers rise from 0 to 244 in source order. Because every
    /// number and every value is a constant, a second render matches the first frame for frame, and
    /// the DOM is left unchanged. When editing, keep each number a literal and keep the numbers
    /// increasing through the method.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Opens the single root element. Every later frame is nested inside it, including the four
        // panels, and the final CloseElement of the method closes it. OpenElement and CloseElement
        // calls pair up strictly: an extra or missing close shifts all later content into the
        // wrong parent.
        __builder.OpenElement(0, "div");
        // AddAttribute is accepted only directly after OpenElement or after another attribute.
        // Once markup or a child element has been added to this div, a further AddAttribute call
        // throws InvalidOperationException instead of attaching to it.
        __builder.AddAttribute(1, "class", "main-container container-fluid");
        // Adds the header row as one markup frame. AddMarkupContent inserts the string as raw HTML
        // without encoding, and the diff compares the whole string at once, so a change anywhere
        // inside it replaces the entire block. The Edit Project button's data-bs-target of
        // #EditProjectModal must stay equal to the id set on the edit panel at sequence 96.
        __builder.AddMarkupContent(2, "<div class=\"row\"><div class=\"col-xl-12\"><div class=\"d-flex justify-content-between items-center \"><div class=\"fs-18 text-semibold\">Sample Data Corp</div>\r\n                <div class=\"filter-right d-flex mb-3\"><button type=\"button\" class=\"btn btn-primary btn-wave\" data-bs-toggle=\"offcanvas\" data-bs-target=\"#EditProjectModal\" aria-controls=\"EditProjectModal\"><i class=\"ri-edit-line me-2 align-middle\"></i>Edit Project</button></div></div></div></div>\r\n    ");
        // Opens the content row. It holds the summary cards, the module card and both billing
        // cards, and closes right after the employee billing card.
        __builder.OpenElement(3, "div");
        __builder.AddAttribute(4, "class", "row");
        // Full-width column. Everything from the summary cards through the employee billing table
        // is a child of it.
        __builder.OpenElement(5, "div");
        __builder.AddAttribute(6, "class", "col-xl-12");
        // Adds the summary and billing-history cards as a single markup frame. The second group of
        // detail paragraphs starts hidden through an inline display:none. This component attaches
        // no event handlers to the Show More and Show Less paragraphs, so no render here changes
        // which group is visible. The small edit link targets #ProjectAssignedModal, the
        // assignment panel emitted later as markup. The billing image path is relative and
        // resolves against the document's base URL. With a base of /, the dot-dot segment cannot
        // climb above the root, so it loads /assets/images/media/Project_BillingHistory.png.
        __builder.AddMarkupContent(7, "<div class=\"row\"><div class=\"col-sm-6\"><div class=\"card custom-card card_sm projectdetail_infoContent\"><div class=\"card-body\"><div class=\"row gy-3\"><div class=\"projectdetail_info leftbox\"><div class=\"project-detail-maincard\"><p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Assigned to :</span> Dev Name,\r\n                                            Dev Name,\r\n                                            Dev Name,\r\n                                            Dev Name,\r\n                                            Dev NAme<a href=\"javascript:void(0);\" class=\"btn-xs-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light\" data-bs-toggle=\"offcanvas\" data-bs-target=\"#ProjectAssignedModal\" aria-controls=\"ProjectAssignedModal\"><i class=\"ri-edit-line\"></i></a></p>\r\n                                        <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Creation Date :</span> 29 Dec 2022\r\n                                        </p>\r\n                                        <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Created by :</span> Admin</p>\r\n                                        <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Client Name :</span> John Client</p>\r\n                                        <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Profile Name :</span></p>\r\n                                        <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Status :</span> <span class=\"badge bg-success\">Open</span></p></div></div>\r\n                                <div class=\"projectdetail_graph rightBox\"><img src=\"https://i.imgur.com/uERW8xo.png\">\r\n                                    <div class=\"text-center fs-13 text-bold mt-2\">Project Productivity: 67%</div></div>\r\n\r\n                                <div class=\"projectDetail_show project-detail-maincard\" style=\"display: none;\"><p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Note :</span> No Note</p>\r\n                                    <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Production Url :</span>\r\n                                        <a href=\"javascript:void(0);\">https://project.example</a></p>\r\n                                    <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Dev Url :</span> <a href=\"javascript:void(0);\">https://project.example</a></p>\r\n                                    <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Hiring Platform:</span></p>\r\n                                    <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Billing Hours:</span></p>\r\n                                    <p class=\"align-items-start d-flex gap-1\"><span class=\"fw-semibold text-muted nowrap\">Description :</span><span>\r\n                                            This is\r\n                                            the project description. Lorem Ipsum is simply dummy text of the printing\r\n                                            and typesetting industry. Lorem Ipsum has been the industry's standard\r\n                                            dummy text ever since the 1500s, when an unknown printer took a galley of\r\n                                            type and scrambled it to make a type specimen book.....<a href=\"javascript:void();\" class=\"fs-13\">ReadMore</a></span></p></div>\r\n                                <div><div><p class=\"show_more fw-semibold mb-0\" style>Show More <i class=\"bx bx-chevrons-down fs-18 align-middle\"></i></p>\r\n                                        <p class=\"show_less fw-semibold mb-0\" style=\"display: none;\">Show Less <i class=\"bx bx-chevrons-up fs-18 align-middle\"></i></p></div></div></div></div></div></div>\r\n                <div class=\"col-sm-6 card_sm\"><div class=\"card custom-card\"><div class=\"card-header\"><div class=\"card-title\">Project Billing History</div></div>\r\n                        <div class=\"card-body\"><img src=\"../assets/images/media/Project_BillingHistory.png\" style=\"height: 160px;width: 100%;\"></div></div></div></div>\r\n\r\n\r\n            ");
        // Opens the module card. Its header is one markup frame, while its body, table and rows
        // are built as individual element frames down to each select and option.
        __builder.OpenElement(8, "div");
        __builder.AddAttribute(9, "class", "card custom-card card_sm");
        // Adds the module card header: status filter chips, a search box, the Add Module button
        // and a filter icon. The button targets #AddModuleModal and the icon targets #FilterModal.
        // Both panels are rendered later in this method, so renaming either id means changing the
        // matching data-bs-target here too. The search input has no binding, so typing in it never
        // reaches the component.
        __builder.AddMarkupContent(10, "<div class=\"card-header justify-content-between items-center pb-0\"><div class=\"module-filter filter-left align-items-end d-flex gap-x-4 mb-0\"><div class=\"filter-outer d-flex gap-x-2\"><p class=\"fw-semibold mb-2 nowrap\">Module Status</p>\r\n                            <div class=\"filter-content align-items-end d-flex gap-x-2\"><span class=\"filter-option mb-2\">Approved <i class=\"fa fa-close\"></i></span>\r\n                                <span class=\"filter-option mb-2\">Pending <i class=\"fa fa-close\"></i></span></div></div>\r\n                        <div class=\"filter-outer d-flex gap-x-2\"><p class=\"fw-semibold mb-2 nowrap\">Pending Status</p>\r\n                            <div class=\"filter-content align-items-end d-flex gap-x-2\"><span class=\"filter-option mb-2\">Approved <i class=\"fa fa-close\"></i></span>\r\n                                <span class=\"filter-option mb-2\">Pending <i class=\"fa fa-close\"></i></span></div></div></div>\r\n                    <div class=\"filter-right d-flex gap-x-2\"><div class=\"search_box mb-2\"><i class=\"ri-search-line\"></i>\r\n                            <input class=\"form-control form-control-sm\" type=\"text\" placeholder=\"Search\"></div>\r\n                        <div class=\"btn-list mt-md-0 mt-2\"><button type=\"button\" class=\"btn btn-primary btn-wave\" data-bs-toggle=\"offcanvas\" data-bs-target=\"#AddModuleModal\" aria-controls=\"AddModuleModal\"><i class=\"ri-add-circle-fill me-2 align-middle\"></i>Add Module</button></div>\r\n                        <span class=\"fs-20\" data-bs-toggle=\"offcanvas\" data-bs-target=\"#FilterModal\" aria-controls=\"FilterModal\"><i class=\"ri-filter-line me-2 align-middle\"></i></span>\r\n                        <i class=\"ri-arrow-down-s-line fs-20\"></i></div></div>\r\n                ");
        // Card body. It closes right after the table wrapper, so the pagination footer added later
        // is a sibling of this body inside the card, not part of it.
        __builder.OpenElement(11, "div");
        __builder.AddAttribute(12, "class", "card-body Upwork_table employee_table");
        // The table-responsive wrapper gives a wide table a horizontally scrolling container
        // instead of stretching the card.
        __builder.OpenElement(13, "div");
        __builder.AddAttribute(14, "class", "table-responsive theme_table theme_table_sm");
        // The table's header and footer are markup frames placed on either side of the tbody built
        // below, so the children come out as thead, tbody and tfoot in that order.
        __builder.OpenElement(15, "table");
        __builder.AddAttribute(16, "class", "table text-nowrap table-hover border table-bordered mb-0");
        // Sets up nine header columns. Each body row below must emit exactly nine cells in the
        // same order (serial, name, approved, billed, non-billable, approved-on, module status,
        // payment status, action), or the columns shift under the wrong headings.
        __builder.AddMarkupContent(17, "<thead><tr><th scope=\"col\" style=\"width:70px;\">S.No</th>\r\n                                    <th scope=\"col\" class=\"module-width\">Module Name </th>\r\n                                    <th scope=\"col\">Approved Hours </th>\r\n                                    <th scope=\"col\">Billed Hours </th>\r\n                                    <th scope=\"col\">Non Billable Hours</th>\r\n                                    <th scope=\"col\">Approved on</th>\r\n                                    <th scope=\"col\">Module Status </th>\r\n                                    <th scope=\"col\">Payment Status</th>\r\n                                    <th scope=\"col\">Action</th></tr></thead>\r\n                            ");
        // Opens the table body. Its three rows share one pattern: markup frames for the fixed
        // cells and element frames for the two select cells.
        __builder.OpenElement(18, "tbody");
        // First row. Its frames use sequence numbers 19 through 39, which is 21 numbers; row two
        // uses 41 through 61 and row three 63 through 83. Numbers 40 and 62 hold the whitespace
        // between rows. A row inserted between existing ones needs numbers that keep the ascending
        // order, which usually means renumbering everything after it.
        __builder.OpenElement(19, "tr");
        // Each fixed cell is its own markup frame. The trailing newline and indentation travel
        // inside the frame and end up as whitespace text between the cells.
        __builder.AddMarkupContent(20, "<td class=\"text-center\">1</td>\r\n                                    ");
        __builder.AddMarkupContent(21, "<td>General Module</td>\r\n                                    ");
        __builder.AddMarkupContent(22, "<td class=\"text-success\">780:00</td>\r\n                                    ");
        __builder.AddMarkupContent(23, "<td class=\"text-success text-bold\"><b>200:00</b></td>\r\n                                    ");
        __builder.AddMarkupContent(24, "<td class=\"text-danger\">0:00</td>\r\n                                    ");
        __builder.AddMarkupContent(25, "<td>10-02-2024</td>\r\n                                    ");
        // Module status cell. Three frames are opened here (td, select, option), so three
        // CloseElement calls follow, innermost first.
        __builder.OpenElement(26, "td");
        // The select has only one option and no binding or change handler, so the browser shows
        // Open and any choice stays in the DOM without reaching the component.
        __builder.OpenElement(27, "select");
        __builder.AddAttribute(28, "class", "form-control form-select select2");
        __builder.OpenElement(29, "option");
        // AddContent with a string adds a text frame. The value is inserted as text, not parsed as
        // HTML, so characters such as < appear literally. AddMarkupContent does the opposite.
        __builder.AddContent(30, "Open");
        // Closes option, select and td in the reverse of their opening order, which returns the
        // builder to the row level before the next cell.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        // The whitespace after an element-built cell needs its own markup frame, because an
        // element frame carries no trailing text the way a markup string does.
        __builder.AddMarkupContent(31, "\r\n                                    ");
        // Payment status cell, with the same three-level nesting as the module status cell before
        // it.
        __builder.OpenElement(32, "td");
        __builder.OpenElement(33, "select");
        __builder.AddAttribute(34, "class", "form-control form-select select2");
        __builder.OpenElement(35, "option");
        // The one-argument AddAttribute overload writes a boolean attribute set to true, so the
        // option renders with a bare selected attribute. With a single option the browser would
        // show Pending anyway. The attribute starts to matter only when more options are added: it
        // keeps Pending as the initial choice instead of the first option.
        __builder.AddAttribute(36, "selected");
        __builder.AddContent(37, "Pending");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(38, "\r\n                                    ");
        // The action cell holds two links. The edit link opens the offcanvas with id
        // UpdateClientModal, and the delete link opens a Bootstrap modal with id DeleteModal. The
        // javascript:void(0) href keeps the click from navigating. Every row carries the same
        // targets and no row identifier, so the panel that opens cannot tell which row was
        // clicked.
        __builder.AddMarkupContent(39, "<td class=\"nowrap\"><a aria-label=\"anchor\" href=\"javascript:void(0);\" class=\"btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light\" data-bs-toggle=\"offcanvas\" data-bs-target=\"#UpdateClientModal\" aria-controls=\"UpdateClientModal\"><i class=\"ri-edit-line\"></i></a>\r\n                                        <a aria-label=\"anchor\" href=\"javascript:void(0);\" class=\"btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge\" data-bs-target=\"#DeleteModal\" data-bs-toggle=\"modal\"><i class=\"ri-delete-bin-line\"></i></a></td>");
        // Closes the first row's tr. It stayed open across all nine cells, and this is its only
        // close.
        __builder.CloseElement();
        // Whitespace between rows, kept as its own frame with its own sequence number.
        __builder.AddMarkupContent(40, "\r\n                                ");
        // Second row. Its frames match the first row's, with every sequence number raised by 22:
        // 19 becomes 41, and 39 becomes 61.
        __builder.OpenElement(41, "tr");
        // The serial number in the first cell is literal text, so reordering or inserting rows
        // means editing these values by hand.
        __builder.AddMarkupContent(42, "<td class=\"text-center\">2</td>\r\n                                    ");
        __builder.AddMarkupContent(43, "<td>Design Changes</td>\r\n                                    ");
        __builder.AddMarkupContent(44, "<td class=\"text-success\">310:00</td>\r\n                                    ");
        __builder.AddMarkupContent(45, "<td class=\"text-success text-bold\"><b>100:00</b></td>\r\n                                    ");
        __builder.AddMarkupContent(46, "<td class=\"text-danger\">0:00</td>\r\n                                    ");
        __builder.AddMarkupContent(47, "<td>11-03-2023</td>\r\n                                    ");
        // Module status cell for row two, identical in shape to row one's, with its sequence
        // numbers offset by 22.
        __builder.OpenElement(48, "td");
        __builder.OpenElement(49, "select");
        __builder.AddAttribute(50, "class", "form-control form-select select2");
        __builder.OpenElement(51, "option");
        __builder.AddContent(52, "Open");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(53, "\r\n                                    ");
        __builder.OpenElement(54, "td");
        __builder.OpenElement(55, "select");
        __builder.AddAttribute(56, "class", "form-control form-select select2");
        __builder.OpenElement(57, "option");
        // Same boolean selected attribute as in row one, so Pending stays the initial choice if
        // options are added.
        __builder.AddAttribute(58, "selected");
        __builder.AddContent(59, "Pending");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(60, "\r\n                                    ");
        // Action cell identical to the other rows, including both panel targets.
        __builder.AddMarkupContent(61, "<td class=\"nowrap\"><a aria-label=\"anchor\" href=\"javascript:void(0);\" class=\"btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light\" data-bs-toggle=\"offcanvas\" data-bs-target=\"#UpdateClientModal\" aria-controls=\"UpdateClientModal\"><i class=\"ri-edit-line\"></i></a>\r\n                                        <a aria-label=\"anchor\" href=\"javascript:void(0);\" class=\"btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge\" data-bs-target=\"#DeleteModal\" data-bs-toggle=\"modal\"><i class=\"ri-delete-bin-line\"></i></a></td>");
        __builder.CloseElement();
        __builder.AddMarkupContent(62, "\r\n                                ");
        // Third row, offset by a further 22 from row two (41 becomes 63), ending at sequence 83.
        __builder.OpenElement(63, "tr");
        __builder.AddMarkupContent(64, "<td class=\"text-center\">3</td>\r\n                                    ");
        __builder.AddMarkupContent(65, "<td>New Changes</td>\r\n                                    ");
        __builder.AddMarkupContent(66, "<td class=\"text-success\">780:00</td>\r\n                                    ");
        __builder.AddMarkupContent(67, "<td class=\"text-success text-bold\"><b>200:00</b></td>\r\n                                    ");
        __builder.AddMarkupContent(68, "<td class=\"text-danger\">0:00</td>\r\n                                    ");
        __builder.AddMarkupContent(69, "<td>10-02-2024</td>\r\n                                    ");
        __builder.OpenElement(70, "td");
        __builder.OpenElement(71, "select");
        __builder.AddAttribute(72, "class", "form-control form-select select2");
        __builder.OpenElement(73, "option");
        __builder.AddContent(74, "Open");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(75, "\r\n                                    ");
        __builder.OpenElement(76, "td");
        __builder.OpenElement(77, "select");
        __builder.AddAttribute(78, "class", "form-control form-select select2");
        __builder.OpenElement(79, "option");
        __builder.AddAttribute(80, "selected");
        __builder.AddContent(81, "Pending");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(82, "\r\n                                    ");
        __builder.AddMarkupContent(83, "<td class=\"nowrap\"><a aria-label=\"anchor\" href=\"javascript:void(0);\" class=\"btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light\" data-bs-toggle=\"offcanvas\" data-bs-target=\"#UpdateClientModal\" aria-controls=\"UpdateClientModal\"><i class=\"ri-edit-line\"></i></a>\r\n                                        <a aria-label=\"anchor\" href=\"javascript:void(0);\" class=\"btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge\" data-bs-target=\"#DeleteModal\" data-bs-toggle=\"modal\"><i class=\"ri-delete-bin-line\"></i></a></td>");
        __builder.CloseElement();
        // Closes the tbody. The footer markup must come after this close so it lands in the table
        // and not inside the body.
        __builder.CloseElement();
        __builder.AddMarkupContent(84, "\r\n                            ");
        // The totals row is fixed text in nine cells that line up with the header. None of the
        // figures is derived from the rows above, so editing a row's hours leaves these totals
        // unchanged.
        __builder.AddMarkupContent(85, "<tfoot><tr><td class=\"text-bold\">Total </td>\r\n                                    <td></td>\r\n                                    <td class=\"text-success\">1560:00</td>\r\n                                    <td class=\"text-success text-bold\"><b>1560:00</b></td>\r\n                                    <td class=\"text-danger\">100:00</td>\r\n                                    <td></td>\r\n                                    <td></td>\r\n                                    <td></td>\r\n                                    <td></td></tr></tfoot>");
        // Closes the table, then the responsive wrapper, then the card body. The card itself stays
        // open for the footer below.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(86, "\r\n                ");
        // The card footer shows the entry count and the pagination as fixed markup. "Showing 3
        // Entries" and the single active page are text, not counted from the rows. The page links
        // use javascript:void(0), so clicking them does not navigate.
        __builder.AddMarkupContent(87, "<div class=\"card-footer\"><div class=\"d-flex align-items-center\"><div> Showing 3 Entries <i class=\"bi bi-arrow-right ms-2 fw-semibold\"></i></div>\r\n                        <div class=\"ms-auto\"><nav><ul class=\"pagination mb-0\"><li class=\"page-item disabled\"><a class=\"page-link\" href=\"javascript:void(0);\"> Prev </a></li>\r\n                                    <li class=\"page-item active\"><a class=\"page-link\" href=\"javascript:void(0);\">1</a></li>\r\n                                    <li class=\"page-item\"><a class=\"page-link text-primary\" href=\"javascript:void(0);\"> Next</a></li></ul></nav></div></div></div>");
        // Closes the module card. The two billing cards that follow are its siblings inside the
        // full-width column.
        __builder.CloseElement();
        __builder.AddMarkupContent(88, "\r\n\r\n            ");
        // Adds the Billing Details card as one markup frame with a six-column table. The From and
        // To inputs are plain text inputs with preset values and no binding, so editing them
        // changes neither the table nor the component. The totals in its footer are literal text,
        // like the module table's.
        __builder.AddMarkupContent(89, "<div class=\"card custom-card card_sm\"><div class=\"card-header justify-content-between items-center\"><div class=\"card-title\">Billing Details</div>\r\n                    <div class=\"filter-right d-flex gap-x-2\"><div class=\"align-items-end d-flex gap-x-2 selectbox\"><p class=\"fw-semibold mb-2\">From</p>\r\n                            <div class=\"input-group date-selectbox\"><input type=\"text\" class=\"form-control\" value=\"18 Mar 2024\">\r\n                                <div class=\"input-group-text\"><i class=\"ri-calendar-line\"></i></div></div></div>\r\n                        <div class=\"align-items-end d-flex gap-x-2 selectbox\"><p class=\"fw-semibold mb-2\">To</p>\r\n                            <div class=\"input-group date-selectbox\"><input type=\"text\" class=\"form-control\" value=\"20 Mar 2024\">\r\n                                <div class=\"input-group-text\"><i class=\"ri-calendar-line\"></i></div></div></div>\r\n                        <i class=\"ri-arrow-down-s-line fs-20\"></i></div></div>\r\n                <div class=\"card-body Upwork_table employee_table\"><div class=\"table-responsive\"><table class=\"table text-nowrap table-hover table-sm table_simple mb-0\"><thead><tr><th scope=\"col\">Developer Name</th>\r\n                                    <th scope=\"col\">Module Name </th>\r\n                                    <th scope=\"col\">Upwork Hours</th>\r\n                                    <th scope=\"col\">Fixed Billing Hours</th>\r\n                                    <th scope=\"col\">Total Billed Hours</th>\r\n                                    <th scope=\"col\">Non Billable Hours</th></tr></thead>\r\n                            <tbody><tr><td>Developer One</td>\r\n                                    <td>General Module</td>\r\n                                    <td>780:00</td>\r\n                                    <td>200:00</td>\r\n                                    <td class=\"text-success text-bold\"><b>520:00</b></td>\r\n                                    <td class=\"text-danger\">10:00</td></tr>\r\n                                <tr><td>Developer Two</td>\r\n                                    <td>New Changes</td>\r\n                                    <td>80:00</td>\r\n                                    <td>20:00</td>\r\n                                    <td class=\"text-success text-bold\"><b>120:00</b></td>\r\n                                    <td class=\"text-danger\">10:00</td></tr>\r\n                                <tr><td>Developer Three</td>\r\n                                    <td>General Module</td>\r\n                                    <td>780:00</td>\r\n                                    <td>200:00</td>\r\n                                    <td class=\"text-success text-bold\"><b>320:00</b></td>\r\n                                    <td class=\"text-danger\">10:00</td></tr></tbody>\r\n                            <tfoot><tr><td class=\"text-bold\">Total </td>\r\n                                    <td></td>\r\n                                    <td>1560</td>\r\n                                    <td>1560</td>\r\n                                    <td class=\"text-success text-bold\"><b>1560:00</b></td>\r\n                                    <td class=\"text-danger\">30:00</td></tr></tfoot></table></div></div></div>\r\n            ");
        // Adds the employee billing card as one markup frame. Its body groups entries under header
        // rows, each a single cell spanning the row that shows a day badge, followed by that day's
        // entry rows. Each entry row has nine cells matching the nine headers. The dates and hours
        // are all literal text.
        __builder.AddMarkupContent(90, "<div class=\"card custom-card employee_status card_sm\"><div class=\"card-header justify-content-between items-center\"><div class=\"card-title\">Employee Billing Detail</div>\r\n                    <div class=\"filter-right d-flex gap-x-2\"><div class=\"align-items-end d-flex gap-x-2 selectbox\"><p class=\"fw-semibold mb-2\">From</p>\r\n                            <div class=\"input-group date-selectbox\"><input type=\"text\" class=\"form-control\" value=\"18 Mar 2024\">\r\n                                <div class=\"input-group-text\"><i class=\"ri-calendar-line\"></i></div></div></div>\r\n                        <div class=\"align-items-end d-flex gap-x-2 selectbox\"><p class=\"fw-semibold mb-2\">To</p>\r\n                            <div class=\"input-group date-selectbox\"><input type=\"text\" class=\"form-control\" value=\"20 Mar 2024\">\r\n                                <div class=\"input-group-text\"><i class=\"ri-calendar-line\"></i></div></div></div>\r\n                        <i class=\"ri-arrow-down-s-line fs-20\"></i></div></div>\r\n                <div class=\"card-body Upwork_table employee_table\"><div class=\"table-responsive theme_table theme_table_sm\"><table class=\"table text-nowrap table-hover border table-bordered\"><thead><tr><th scope=\"col\">Name</th>\r\n                                    <th scope=\"col\" class=\"project-width\">Project Name</th>\r\n                                    <th scope=\"col\">Client Name</th>\r\n                                    <th scope=\"col\" class=\"module-width\">Module</th>\r\n                                    <th scope=\"col\" class=\"profile-width\">Profile</th>\r\n                                    <th scope=\"col\" class=\"memo-width\">Memo </th>\r\n                                    <th scope=\"col\">Upwork Hours</th>\r\n                                    <th scope=\"col\">Fixed Billing Hours</th>\r\n                                    <th scope=\"col\">Non Billable Hours</th></tr></thead>\r\n                            <tbody><tr scope=\"mainusers\"><td colspan=\"10\" class=\"maindate\"><span class=\"badge\">22/07/2024</span></td></tr>\r\n                                <tr><td><b>Dev A</b></td>\r\n                                    <td>Sample Data Corp</td>\r\n                                    <td>Sample Client</td>\r\n                                    <td>General Module</td>\r\n                                    <td>No Profile</td>\r\n                                    <td><div class=\"memo_ellipse\">Worked on Admin Dashboard</div></td>\r\n                                    <td>8:00</td>\r\n                                    <td>0:00</td>\r\n                                    <td class=\"text-danger\">0:00</td></tr>\r\n                                <tr><td><b>Dev B</b></td>\r\n                                    <td>Sample Data Corp</td>\r\n                                    <td>Sample Client</td>\r\n                                    <td>New Task</td>\r\n                                    <td>No Profile</td>\r\n                                    <td><div class=\"memo_ellipse\">Worked on New Changes</div></td>\r\n                                    <td>0:00</td>\r\n                                    <td>8:00</td>\r\n                                    <td class=\"text-danger\">0:00</td></tr>\r\n                                <tr><td><b>Dev C</b></td>\r\n                                    <td>Sample Data Corp</td>\r\n                                    <td>Sample Client</td>\r\n                                    <td>New Task</td>\r\n                                    <td>No Profile</td>\r\n                                    <td><div class=\"memo_ellipse\">Worked on New Task</div></td>\r\n                                    <td>0:00</td>\r\n                                    <td>8:00</td>\r\n                                    <td class=\"text-danger\">0:00</td></tr>\r\n                                <tr scope=\"mainusers\"><td colspan=\"10\" class=\"maindate\"><span class=\"badge\">21/07/2024</span></td></tr>\r\n                                <tr><td><b>Dev D</b></td>\r\n                                    <td>Sample Data Corp</td>\r\n                                    <td>Sample Client</td>\r\n                                    <td>New Task</td>\r\n                                    <td>No Profile</td>\r\n                                    <td><div class=\"memo_ellipse\">Worked on Admin Dashboard</div></td>\r\n                                    <td>8:00</td>\r\n                                    <td>0:00</td>\r\n                                    <td class=\"text-danger\">0:00</td></tr>\r\n                                <tr><td><b>Dev B</b></td>\r\n                                    <td>Sample Data Corp</td>\r\n                                    <td>Sample Client</td>\r\n                                    <td>New Task</td>\r\n                                    <td>No Profile</td>\r\n                                    <td><div class=\"memo_ellipse\">Worked on New Changes</div></td>\r\n                                    <td>0:00</td>\r\n                                    <td>8:00</td>\r\n                                    <td class=\"text-danger\">0:00</td></tr>\r\n                                <tr scope=\"mainusers\"><td colspan=\"10\" class=\"maindate\"><span class=\"badge\">20/07/2024</span></td></tr>\r\n                                <tr><td><b>Dev D</b></td>\r\n                                    <td>Sample Data Corp</td>\r\n                                    <td>Sample Client</td>\r\n                                    <td>New Task</td>\r\n                                    <td>No Profile</td>\r\n                                    <td><div class=\"memo_ellipse\">Worked on Admin Dashboard</div></td>\r\n                                    <td>8:00</td>\r\n                                    <td>0:00</td>\r\n                                    <td class=\"text-danger\">0:00</td></tr>\r\n                                <tr><td><b>Dev C</b></td>\r\n                                    <td>Sample Data Corp</td>\r\n                                    <td>Sample Client</td>\r\n                                    <td>New Task</td>\r\n                                    <td>No Profile</td>\r\n                                    <td><div class=\"memo_ellipse\">Worked on New Changes</div></td>\r\n                                    <td>0:00</td>\r\n                                    <td>8:00</td>\r\n                                    <td class=\"text-danger\">0:00</td></tr>\r\n                                <tr><td><b>Dev A</b></td>\r\n                                    <td>Sample Data Corp</td>\r\n                                    <td>Sample Client</td>\r\n                                    <td>General Module</td>\r\n                                    <td>No Profile</td>\r\n                                    <td><div class=\"memo_ellipse\">Worked on New Task</div></td>\r\n                                    <td>0:00</td>\r\n                                    <td>8:00</td>\r\n                                    <td class=\"text-danger\">0:00</td></tr></tbody></table></div></div></div>");
        // Closes the full-width column and then the content row, returning the builder to the root
        // element for the panels.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(91, "\r\n\r\n    \r\n    ");
        // Adds the assignment panel, opened by the edit link in the summary card through its id
        // ProjectAssignedModal. It lists two groups of checkboxes with no binding. tabindex="-1"
        // lets Bootstrap move focus to the panel without adding it to the keyboard tab order.
        __builder.AddMarkupContent(92, "<div class=\"offcanvas offcanvas-end ModalW500\" tabindex=\"-1\" id=\"ProjectAssignedModal\" aria-labelledby=\"ProjectAssignedModalLabel\"><div class=\"offcanvas-header\"><h5>Demo Company B - Sample Client</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\r\n        <div class=\"offcanvas-body\"><div class=\"status-repeat-box Assigned_content m-0 p-0\"><div class=\"card-header\"><div class=\"card-title\">TeamLead</div></div>\r\n                <div class=\"card-body\"><div class=\"row\"><div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 1</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 2</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 3</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 4</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Developer One</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 5</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 6</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 7</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 8</span></label></div></div></div></div>\r\n            <div class=\"status-repeat-box Assigned_content m-0 p-0\"><div class=\"card-header\"><div class=\"card-title\">BA / BD</div></div>\r\n                <div class=\"card-body\"><div class=\"row\"><div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 3</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 9</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 10</span></label></div>\r\n                        <div class=\"col-sm-6 form-group\"><label class=\"custom-control custom-checkbox\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                                <span class=\"custom-control-label\">Team Member 11</span></label></div></div></div></div></div>\r\n        <div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Assign project</button></div></div>\r\n\r\n\r\n    \r\n    ");
        // Opens the edit panel as an element frame. The offcanvas and offcanvas-end classes make
        // Bootstrap slide it in from the right edge when the header button's target finds this id.
        __builder.OpenElement(93, "div");
        __builder.AddAttribute(94, "class", "offcanvas offcanvas-end ModalW500");
        __builder.AddAttribute(95, "tabindex", "-1");
        // This id must equal the data-bs-target on the Edit Project button in the header, or the
        // button opens nothing.
        __builder.AddAttribute(96, "id", "EditProjectModal");
        __builder.AddAttribute(97, "aria-labelledby", "EditProjectModal");
        // The close button's data-bs-dismiss="offcanvas" makes Bootstrap hide the offcanvas that
        // contains it, which is this panel.
        __builder.AddMarkupContent(98, "<div class=\"offcanvas-header\"><h5>Update Project</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\r\n        ");
        // Panel body. The form is its only child. The footer with the Update button is added after
        // this body closes, so the footer is a sibling of the body rather than part of the form.
        __builder.OpenElement(99, "div");
        __builder.AddAttribute(100, "class", "offcanvas-body");
        // The form has no action, method or submit handler set in this method.
        __builder.OpenElement(101, "form");
        __builder.AddAttribute(102, "class", "status-repeat-box row m-0");
        // Each text field is one markup frame holding a label and an input with an empty
        // placeholder attribute. None of the inputs is bound, so their values never reach the
        // component.
        __builder.AddMarkupContent(103, "<div class=\"col-md-6 form-group\"><label>Project Name</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder></div>\r\n                ");
        __builder.OpenElement(104, "div");
        __builder.AddAttribute(105, "class", "col-md-6 form-group");
        __builder.AddMarkupContent(106, "<label>Hiring Platform</label>\r\n                    ");
        // The Hiring Platform options carry explicit values. Value 0 is the prompt and is shown by
        // default because it comes first and nothing is marked selected, while 1 and 2 are the
        // real choices. A read value of 0 therefore means no choice was made.
        __builder.OpenElement(107, "select");
        __builder.AddAttribute(108, "class", "form-control");
        __builder.OpenElement(109, "option");
        __builder.AddAttribute(110, "value", "0");
        __builder.AddContent(111, "Choose Hiring Status");
        __builder.CloseElement();
        __builder.AddMarkupContent(112, "\r\n                        ");
        __builder.OpenElement(113, "option");
        __builder.AddAttribute(114, "value", "1");
        __builder.AddContent(115, "Agency");
        __builder.CloseElement();
        __builder.AddMarkupContent(116, "\r\n                        ");
        __builder.OpenElement(117, "option");
        __builder.AddAttribute(118, "value", "2");
        __builder.AddContent(119, "Freelancer");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(120, "\r\n                ");
        __builder.OpenElement(121, "div");
        __builder.AddAttribute(122, "class", "col-md-6 form-group");
        __builder.AddMarkupContent(123, "<label>Client Name</label>\r\n                    ");
        // These options have no value attribute, so under HTML rules each option's value is its
        // text. Until another option is picked, the select reports "Select Profile".
        __builder.OpenElement(124, "select");
        __builder.AddAttribute(125, "class", "form-control");
        __builder.OpenElement(126, "option");
        __builder.AddContent(127, "Select Profile");
        __builder.CloseElement();
        __builder.AddMarkupContent(128, "\r\n                        ");
        __builder.OpenElement(129, "option");
        __builder.AddContent(130, "...");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(131, "\r\n                ");
        __builder.OpenElement(132, "div");
        __builder.AddAttribute(133, "class", "col-md-6 form-group");
        __builder.AddMarkupContent(134, "<label>Status</label>\r\n                    ");
        // Status select, following the same pattern: a text prompt first and no value attributes.
        __builder.OpenElement(135, "select");
        __builder.AddAttribute(136, "class", "form-control");
        __builder.OpenElement(137, "option");
        __builder.AddContent(138, "Select Status");
        __builder.CloseElement();
        __builder.AddMarkupContent(139, "\r\n                        ");
        __builder.OpenElement(140, "option");
        __builder.AddContent(141, "...");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(142, "\r\n                ");
        __builder.OpenElement(143, "div");
        __builder.AddAttribute(144, "class", "col-md-6 form-group");
        __builder.AddMarkupContent(145, "<label>Billing Type</label>\r\n                    ");
        // Billing Type select, also valued by option text, with the prompt shown first by default.
        __builder.OpenElement(146, "select");
        __builder.AddAttribute(147, "class", "form-control");
        __builder.OpenElement(148, "option");
        __builder.AddContent(149, "Choose Billing Type");
        __builder.CloseElement();
        __builder.AddMarkupContent(150, "\r\n                        ");
        __builder.OpenElement(151, "option");
        __builder.AddContent(152, "...");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(153, "\r\n                ");
        // Further text fields, each a label plus an unbound input in its own markup frame, laid
        // out as half-width columns.
        __builder.AddMarkupContent(154, "<div class=\"col-md-6 form-group\"><label>Project Invoice ID</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder></div>\r\n                ");
        __builder.AddMarkupContent(155, "<div class=\"col-md-6 form-group\"><label>Production Url</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder></div>\r\n                ");
        __builder.AddMarkupContent(156, "<div class=\"col-md-6 form-group\"><label>Dev/Stage Url</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder></div>\r\n                ");
        __builder.AddMarkupContent(157, "<div class=\"col-md-6 form-group\"><label>Project Assign List</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder></div>\r\n                ");
        __builder.AddMarkupContent(158, "<div class=\"col-md-6 form-group\"><label>Technology Set</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder></div>\r\n                ");
        // The checkbox label wraps both the input and its caption text, so clicking the caption
        // toggles the box.
        __builder.AddMarkupContent(159, "<div class=\"col-md-12 form-group\"><label class=\"custom-control custom-checkbox mb-0\"><input type=\"checkbox\" class=\"custom-control-input\" name=\"example-checkbox2\" value=\"option2\">\r\n                        <span class=\"custom-control-label\"></span> Inter Departmental\r\n                    </label></div>\r\n                ");
        // The textareas differ only in their h50 and h100 height classes. Both are unbound.
        __builder.AddMarkupContent(160, "<div class=\"col-md-12 form-group\"><label>Description </label>\r\n                    <textarea class=\"form-control h50\"></textarea></div>\r\n                ");
        __builder.AddMarkupContent(161, "<div class=\"col-md-12 form-group\"><label>Important Notes </label>\r\n                    <textarea class=\"form-control h100\"></textarea></div>");
        // Closes the form and then the panel body. The footer is added next, at the panel level.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(162, "\r\n        ");
        // The footer holds a submit-type Update button. No handler is attached to it in this
        // method.
        __builder.AddMarkupContent(163, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Update</button></div>");
        __builder.CloseElement();
        __builder.AddMarkupContent(164, "\r\n\r\n    \r\n    ");
        // Opens the Add Module panel. Its id of AddModuleModal must match the Add Module button in
        // the module card header.
        __builder.OpenElement(165, "div");
        __builder.AddAttribute(166, "class", "offcanvas offcanvas-end ModalW500");
        __builder.AddAttribute(167, "tabindex", "-1");
        __builder.AddAttribute(168, "id", "AddModuleModal");
        __builder.AddAttribute(169, "aria-labelledby", "AddModuleModal");
        __builder.AddMarkupContent(170, "<div class=\"offcanvas-header\"><h5>Add New Module</h5>\r\n            <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\r\n        ");
        __builder.OpenElement(171, "div");
        __builder.AddAttribute(172, "class", "offcanvas-body");
        __builder.OpenElement(173, "form");
        __builder.AddAttribute(174, "class", "status-repeat-box row m-0");
        __builder.AddMarkupContent(175, "<div class=\"col-md-6 form-group\"><label>Name</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder></div>\r\n                ");
        __builder.AddMarkupContent(176, "<div class=\"col-md-6 form-group\"><label>Approved Hours</label>\r\n                    <input type=\"text\" class=\"form-control\" placeholder></div>\r\n                ");
        // The date fields are text inputs with a preset value. Because the input type is text, the
        // browser offers no date picker, and the calendar icon beside each one is decoration only.
        __builder.AddMarkupContent(177, "<div class=\"col-md-6 form-group\"><label>Approved Date</label>\r\n                    <div class=\"input-group\"><input type=\"text\" class=\"form-control\" value=\"Feb 2024\">\r\n                        <div class=\"input-group-text\"><i class=\"ri-calendar-line\"></i></div></div></div>\r\n                ");
        __builder.AddMarkupContent(178, "<div class=\"col-md-6 form-group\"><label>DeadLine</label>\r\n                    <div class=\"input-group\"><input type=\"text\" class=\"form-control\" value=\"Feb 2024\">\r\n                        <div class=\"input-group-text\"><i class=\"ri-calendar-line\"></i></div></div></div>\r\n                ");
        __builder.OpenElement(179, "div");
        __builder.AddAttribute(180, "class", "col-md-6 form-group");
        __builder.AddMarkupContent(181, "<label>Module Status</label>\r\n                    ");
        // Module Status select. Value 0 is the default prompt and value 1 is the only other
        // option.
        __builder.OpenElement(182, "select");
        __builder.AddAttribute(183, "class", "form-control");
        __builder.OpenElement(184, "option");
        __builder.AddAttribute(185, "value", "0");
        __builder.AddContent(186, "Choose Module Status");
        __builder.CloseElement();
        __builder.AddMarkupContent(187, "\r\n                        ");
        __builder.OpenElement(188, "option");
        __builder.AddAttribute(189, "value", "1");
        __builder.AddContent(190, "..");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(191, "\r\n                ");
        __builder.OpenElement(192, "div");
        __builder.AddAttribute(193, "class", "col-md-6 form-group");
        __builder.AddMarkupContent(194, "<label>Payment Status</label>\r\n                    ");
        // Payment Status select, following the same value 0 prompt and value 1 option pattern as
        // Module Status.
        __builder.OpenElement(195, "select");
        __builder.AddAttribute(196, "class", "form-control");
        __builder.OpenElement(197, "option");
        __builder.AddAttribute(198, "value", "0");
        __builder.AddContent(199, "Choose Payment Status");
        __builder.CloseElement();
        __builder.AddMarkupContent(200, "\r\n                        ");
        __builder.OpenElement(201, "option");
        __builder.AddAttribute(202, "value", "1");
        __builder.AddContent(203, "..");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(204, "\r\n                ");
        // The notes textarea closes the form's content. It ends the markup string without trailing
        // whitespace because the form closes right after.
        __builder.AddMarkupContent(205, "<div class=\"col-md-12 form-group\"><label>Notes </label>\r\n                    <textarea class=\"form-control h100\"></textarea></div>");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(206, "\r\n        ");
        // Footer with a Submit button, added after the body closes, just as in the edit panel.
        __builder.AddMarkupContent(207, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Submit</button></div>");
        __builder.CloseElement();
        __builder.AddMarkupContent(208, "\r\n\r\n    \r\n    ");
        // Opens the filter panel. Its id of FilterModal is the target of the filter icon in the
        // module card header.
        __builder.OpenElement(209, "div");
        __builder.AddAttribute(210, "class", "offcanvas offcanvas-end ModalW500");
        __builder.AddAttribute(211, "tabindex", "-1");
        __builder.AddAttribute(212, "id", "FilterModal");
        __builder.AddAttribute(213, "aria-labelledby", "FilterModal");
        // The header holds a Reset link and a close button. The close button's data-bs-dismiss
        // hides this panel, and the Reset link has no handler here.
        __builder.AddMarkupContent(214, "<div class=\"offcanvas-header\"><h5>Filter</h5>\r\n            <div class=\"d-flex align-items-center gap-x-2\"><span class><a href=\"javascript:void();\" class=\"action-link\">Reset</a></span>\r\n                <button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div></div>\r\n        ");
        __builder.OpenElement(215, "div");
        __builder.AddAttribute(216, "class", "offcanvas-body");
        __builder.OpenElement(217, "div");
        __builder.AddAttribute(218, "class", "sidebar_filter");
        // Accordion root. Its id, accordionExample, is the value that data-bs-parent on the
        // collapse section points to, so Bootstrap closes other open sections of this accordion
        // when one opens.
        __builder.OpenElement(219, "div");
        __builder.AddAttribute(220, "class", "accordion");
        __builder.AddAttribute(221, "id", "accordionExample");
        // The single accordion item. With no sibling items, the parent grouping has nothing else
        // to close.
        __builder.OpenElement(222, "div");
        __builder.AddAttribute(223, "class", "accordion-item mb-2");
        __builder.OpenElement(224, "h2");
        __builder.AddAttribute(225, "class", "accordion-header");
        __builder.AddAttribute(226, "id", "headingOne");
        // The header button toggles the section whose id is in data-bs-target. Its aria-expanded
        // value of true agrees with that section starting with the show class, which means
        // expanded.
        __builder.OpenElement(227, "button");
        __builder.AddAttribute(228, "class", "accordion-button");
        __builder.AddAttribute(229, "type", "button");
        __builder.AddAttribute(230, "data-bs-toggle", "collapse");
        __builder.AddAttribute(231, "data-bs-target", "#collapseOne");
        __builder.AddAttribute(232, "aria-expanded", "true");
        __builder.AddAttribute(233, "aria-controls", "collapseOne");
        // The span places a text label and a small select side by side inside the button.
        __builder.OpenElement(234, "span");
        __builder.AddAttribute(235, "class", "d-flex align-items-center gap-x-2");
        __builder.AddMarkupContent(236, "\r\n                                    Status\r\n                                    ");
        // The nested select has only one option, "Is", so it has no other value to offer.
        __builder.OpenElement(237, "select");
        __builder.AddAttribute(238, "class", "form-control w-80 form-control-sm");
        __builder.OpenElement(239, "option");
        __builder.AddContent(240, "Is");
        __builder.CloseElement();
        __builder.CloseElement();
        // Closes the span, the button and the h2 in that order, leaving the accordion item open
        // for its collapse section.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(241, "\r\n                        ");
        // The collapse section lists four status checkboxes. Its id must stay collapseOne to match
        // the button's target and aria-controls, and its aria-labelledby refers back to headingOne
        // on the h2.
        __builder.AddMarkupContent(242, "<div id=\"collapseOne\" class=\"accordion-collapse collapse show\" aria-labelledby=\"headingOne\" data-bs-parent=\"#accordionExample\"><div class=\"accordion-body\"><div><ul class=\"list-group\"><li><span class><input type=\"checkbox\"> Open</span></li>\r\n                                        <li><span class><input type=\"checkbox\"> Closed</span></li>\r\n                                        <li><span class><input type=\"checkbox\"> In Progress</span></li>\r\n                                        <li><span class><input type=\"checkbox\"> Hold</span></li></ul></div></div></div>");
        // Closes, in order, the accordion item, the accordion, the sidebar wrapper and the panel
        // body.
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(243, "\r\n        ");
        // The footer holds two submit-type buttons, Find and Cancel. Neither has a handler
        // attached in this method.
        __builder.AddMarkupContent(244, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Find</button>\r\n            <button type=\"submit\" class=\"btn btn-danger\">Cancel</button></div>");
        // Closes the filter panel. The CloseElement after it closes the root div opened at the
        // start of the method, which balances the tree.
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
