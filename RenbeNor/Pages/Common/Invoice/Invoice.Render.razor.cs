/*
 * Builds the Invoices page's whole render tree by hand: a filterable invoice list, a
 * create-invoice modal, a view and edit modal for one invoice, and a delete confirmation, all
 * inside one Bootstrap row. Every value shown comes from fields of the Invoice component, such as
 * the client and invoice lists, the line-item lists, the entry-row models, the column flags, the
 * currency choices, the totals and the error dictionaries. The render code only reads those fields
 * and wires DOM events back to the component's handlers. BuildRenderTree calls the four section
 * methods in a fixed order, and each section owns its own range of sequence numbers. Role
 * differences come from AddAuthorizeView with the "IsBDM" and "IsAdminPMHOD" policies, plus a few
 * inputs hidden by the userRole string. Bootstrap data attributes open and close the modals, so
 * the click handlers wired to the same buttons only prepare state.
 */
using System.Globalization;
using System.Linq.Expressions;
using BlazorBootstrap;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RenbeNor.Application.Common;
using RenbeNor.Application.Helpers;
using RenbeNor.Application.Models.Project;
using RenbeNor.Common.Constants;
using RenbeNor.Common.Providers;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Entities;
using RenbeNor.Domain.Models.Invoice;
using RenbeNor.Layout.Manager;
namespace RenbeNor.Pages.Common.Invoice
{
    [Authorize(Policy = "IsAdminBDMPMHOD")]
    [Route("/Invoice/Invoices")]
    [Layout(typeof(_managerLayout))]
    public partial class Invoice : ComponentBase
    {
        /// <summary>
        /// Card header shared by the create and view modals. AddMarkupContent inserts the string as
        /// raw HTML in a single frame, so nothing in it is escaped or bound. The image path is
        /// relative, so the browser resolves it against the document's base URL rather than a fixed
        /// root.
        /// </summary>
        private const string LogoMarkup =
            "<div class=\"card-header d-md-flex d-block pb-3\"><div class=\"h5 mb-0 d-sm-flex d-bllock align-items-center\"><div class=\"ms-0 mt-sm-0 mt-2\"><div><img src=\"../assets/images/media/company logo.png\" alt=\"logo\"></div></div></div></div>\n";

        /// <summary>
        /// Sender block shared by both modals. It is a constant rather than a field, so both cards
        /// always show the same sender. Changing the sender means changing this string, because no
        /// handler reads or writes it.
        /// </summary>
        private const string BillingFromMarkup =
            "<div class=\"col-xl-4 col-lg-4 col-md-6 col-sm-6\"><div class=\"invoice_address\">" +
            "<p class=\"invoice_billingFrom\">Billing From:</p>\n" +
            "<p class=\"invoice_billingAddress\">Contoso Technologies</p>\n" +
            "<p class=\"text-muted\">12 Example Street, Business Park,</p>\n" +
            "<p class=\"text-muted\">Sample City, India. 000000</p>\n" +
            "<p class=\"text-muted\">info@contoso.example</p>\n" +
            "<p class=\"text-muted\"> +91-000-0000000 </p></div></div>\n";

        /// <summary>
        /// Bank block placed in the footer of both modals. Its value spans carry contenteditable,
        /// so they can be changed in the browser. The string itself never changes and no code reads
        /// the DOM back, so such an edit exists only in the page.
        /// </summary>
        private const string BankDetailsMarkup =
            "<div class=\"invoiceBank_details\"><div class=\"card-title\"> Bank Details </div>\n" +
            "<div class=\"row gy-1\"><div class=\"col-xl-12\">" +
            "<p><span class=\"fw-semibold \">Bank Name:</span>\n<span contenteditable>Axis Bank</span></p>\n" +
            "<p><span class=\"fw-semibold text-muted\">A/C Name:</span>\n<span class contenteditable>Account Holder</span></p>\n" +
            "<p><span class=\"fw-semibold text-muted \">A/C Number:</span>\n<span class=\"text-success fw-semibold \" contenteditable>1234567890</span></p>\n" +
            "<p><span class=\"fw-semibold text-muted \">IFSC:</span>\n<span class=\"text-success fw-semibold \" contenteditable>XXXX0000000</span></p>" +
            "</div></div></div>\n";

        /// <summary>
        /// The tree is built by hand, so every sequence number is a fixed literal. The list uses 8
        /// to 213, the create modal 214 to 779, the view modal 780 to 1328 and the delete modal
        /// 1329 to 1347. Reusing a number in two places, or computing it at runtime, makes the
        /// renderer diff unrelated frames against each other. It would then patch the wrong DOM
        /// nodes instead of recreating them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle sets the document title when the app renders a HeadOutlet. Its
            // ChildContent is a fragment whose single text frame uses sequence 2 of the page's
            // opening range.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Invoices")));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\n\n");
            // The container and its row wrap all four sections, so the markup of both modals and
            // the delete dialog sits inside this row next to the list.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "main-container container-fluid");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            // The four calls keep this order so that sequence numbers rise through the tree in the
            // ranges the summary lays out: list, then create modal, then view modal, then delete
            // dialog.
            RenderInvoiceList(builder);
            // Each separator takes the last number of the range it follows: 213 ends the list
            // range, 779 the create range and 1328 the view range. The section methods therefore
            // must not use those three numbers themselves.
            builder.AddMarkupContent(213, "\n");
            RenderCreateInvoiceModal(builder);
            builder.AddMarkupContent(779, "\n");
            RenderViewInvoiceModal(builder);
            builder.AddMarkupContent(1328, "\n");
            RenderDeleteModal(builder);
            // These two closes end the row and the container. They pair correctly because each
            // section method closes every element and component it opens before returning.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps a fragment in an AuthorizeView for one policy. It takes three sequence numbers
        /// starting at the one passed in, so callers must leave sequence + 1 and sequence + 2 free
        /// and start the inner fragment at sequence + 3 or higher. The fragment is rendered only
        /// for users who meet the policy. Two calls with different policies can both render for a
        /// user who meets both.
        /// </summary>
        private static void AddAuthorizeView(RenderTreeBuilder builder, int sequence, string policy, RenderFragment<AuthenticationState> childContent)
        {
            // AuthorizeView is opened as a child component at the given sequence, and its two
            // parameters take the next two numbers, so the whole call spans exactly three numbers.
            builder.OpenComponent<AuthorizeView>(sequence);
            // The policy name is checked by the app's authorization setup against the cascaded
            // authentication state. No NotAuthorized or Authorizing content is passed, so a user
            // who fails the policy gets nothing in this slot.
            builder.AddComponentParameter(sequence + 1, "Policy", policy);
            // The fragment receives the AuthenticationState as its context. No caller here reads
            // that context, so each fragment depends only on the component's own fields and on the
            // row values it captures.
            builder.AddAttribute(sequence + 2, "ChildContent", childContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the create button, the filter bar (client, From, To, payment status, approval and
        /// Search) and the invoice table. The filter controls only report changes to their
        /// handlers. The rows come from invoiceList exactly as it stands when the render runs.
        /// </summary>
        private void RenderInvoiceList(RenderTreeBuilder builder)
        {
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-xl-12");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "invoice_card_box");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "createBtn");
            builder.OpenElement(14, "button");
            builder.AddAttribute(15, "type", "button");
            // The form is cleared before the create modal opens, so values from a previous create
            // do not carry over. The modal itself is opened by the Bootstrap data attributes, not
            // by this handler.
            builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearForm));
            builder.AddAttribute(17, "class", "primaryaction_link");
            // "#CreateInvoiceModal" must match the id written on the create modal's root div.
            // Renaming either side leaves this button opening nothing.
            builder.AddAttribute(18, "data-bs-target", "#CreateInvoiceModal");
            builder.AddAttribute(19, "data-bs-toggle", "modal");
            builder.AddContent(20, " Create New Invoice");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(21, "\n");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "theme_tabs");
            // A single static tab. Its data-bs-target "#Invoices" points at the pane rendered just
            // below, which is already marked active, so the strip works only as a header.
            builder.AddMarkupContent(24, "<ul class=\"nav nav-tabs tab-style-1 d-sm-flex d-block mb-0\" role=\"tablist\"><li class=\"nav-item\" role=\"presentation\"><a class=\"nav-link active\" data-bs-toggle=\"tab\" data-bs-target=\"#Invoices\" href=\"#Invoices\" aria-selected=\"false\" role=\"tab\" tabindex=\"-1\">Invoices</a></li></ul>\n");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "tab-content");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "tab-pane active show");
            // This id is the target of the tab link above, so the two strings have to change
            // together.
            builder.AddAttribute(29, "id", "Invoices");
            builder.AddAttribute(30, "role", "tabpanel");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "card-body");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "row");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "col-xl-12");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "invoice_searchBox d-flex justify-content-between items-center");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "filter-left d-flex gap-x-2");

            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "align-items-end d-flex gap-x-2 selectbox select_designation  me-3");
            builder.OpenElement(43, "select");
            builder.AddAttribute(44, "class", "form-control");
            // The select has no bound value, so the component never forces its selection.
            // OnSerachClientChange receives the chosen option's value text, which is a client Id
            // or "0" for the placeholder.
            builder.AddAttribute(45, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSerachClientChange));
            builder.OpenElement(46, "option");
            builder.AddAttribute(47, "value", "0");
            builder.AddContent(48, "Select Client");
            builder.CloseElement();
            // The null and empty check lets the list render before clients have arrived. The
            // options then appear on a later render, once clientList is filled.
            if (clientList != null && clientList.Any())
            {
                foreach (var client in clientList)
                {
                    // Every option reuses sequence numbers 49 to 51, so the diff matches options
                    // by position. client.Id becomes the option's value text and client.Name its
                    // label.
                    builder.OpenElement(49, "option");
                    builder.AddAttribute(50, "value", client.Id);
                    builder.AddContent(51, client.Name);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(52, "\n");

            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "align-items-end d-flex gap-x-2 selectbox");
            builder.AddMarkupContent(55, "<p class=\"fw-semibold mb-2\">From</p>\n");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "input-group date-selectbox");
            // The bound field is a non-nullable DateTime, so the filter always carries some From
            // date. A field that was never assigned shows the date of DateTime.MinValue.
            builder.OpenComponent<InputDate<DateTime>>(58);
            // The browser date picker caps From at today. The bound value is not clamped, so the
            // limit holds only for values picked through the control.
            builder.AddAttribute(59, "max", DateTime.Now.ToString("yyyy-MM-dd"));
            builder.AddAttribute(60, "class", "form-control p-2");
            // ChangeHandle is invoked from ValueChanged after the new value is stored; an extra
            // onchange attribute would be replaced by the component's own change binder.
            builder.AddComponentParameter(62, "Value", searchInvoiceStartDate);
            // Sequence 61 is skipped. Gaps are harmless because the diff compares the numbers'
            // order only and does not need them to be consecutive.
            builder.AddComponentParameter(63, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value =>
            {
                searchInvoiceStartDate = value;
                // The field is stored before ChangeHandle runs, so a handler that reads
                // searchInvoiceStartDate sees the new date. The value is passed as "yyyy-MM-dd"
                // text, the same form a plain date input would post.
                ChangeHandle(new ChangeEventArgs { Value = value.ToString("yyyy-MM-dd") });
            }));
            // InputBase throws while setting parameters if ValueExpression is missing, so every
            // InputDate in this class passes one. It names the field the control edits.
            builder.AddComponentParameter(64, "ValueExpression", (Expression<Func<DateTime>>)(() => searchInvoiceStartDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(65, "\n");

            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "align-items-end d-flex gap-x-2 selectbox me-3");
            builder.AddMarkupContent(68, "<p class=\"fw-semibold mb-2\">To</p>\n");
            builder.OpenElement(69, "div");
            builder.AddAttribute(70, "class", "input-group date-selectbox");
            // The To picker writes searchInvoiceEndDate directly and calls no handler, so changing
            // To alone has no effect until Search is pressed.
            builder.OpenComponent<InputDate<DateTime>>(71);
            // To cannot be earlier than From or later than today in the picker. The min is
            // recomputed on each render, so changing From narrows To on the next render. A To
            // value that was already set is not adjusted.
            builder.AddAttribute(72, "min", searchInvoiceStartDate.ToString("yyyy-MM-dd"));
            builder.AddAttribute(73, "max", DateTime.Now.ToString("yyyy-MM-dd"));
            builder.AddAttribute(74, "class", "form-control p-2");
            builder.AddComponentParameter(75, "Value", searchInvoiceEndDate);
            builder.AddComponentParameter(76, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => searchInvoiceEndDate = value));
            builder.AddComponentParameter(77, "ValueExpression", (Expression<Func<DateTime>>)(() => searchInvoiceEndDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(78, "\n");

            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "align-items-end d-flex gap-x-2 selectbox");
            builder.OpenElement(81, "select");
            builder.AddAttribute(82, "class", "form-control w150");
            // OnPaymentStatusFilterChange receives the Value text of the picked entry of
            // invoicePaymentStatusFilterList.
            builder.AddAttribute(83, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnPaymentStatusFilterChange));
            // This select has no placeholder option, so the first entry of
            // invoicePaymentStatusFilterList is what the select initially shows. The list's order
            // decides the default filter.
            if (invoicePaymentStatusFilterList != null && invoicePaymentStatusFilterList.Any())
            {
                foreach (var status in invoicePaymentStatusFilterList)
                {
                    // Each filter option takes its value and label from the list item, and every
                    // entry reuses sequence numbers 84 to 86.
                    builder.OpenElement(84, "option");
                    builder.AddAttribute(85, "value", status.Value);
                    builder.AddContent(86, status.Text);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(87, "\n");

            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "align-items-end d-flex gap-x-2 selectbox w150");
            builder.OpenElement(90, "select");
            builder.AddAttribute(91, "class", "form-control");
            builder.AddAttribute(92, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInvoiceStatusChange));
            // The approval filter posts the strings "All", "true" and "false" to
            // OnInvoiceStatusChange. "true" means approved (status true), matching how status
            // drives the lock icons below.
            builder.OpenElement(93, "option");
            builder.AddAttribute(94, "value", "All");
            // AddAttribute with only a name adds a boolean attribute. It is the same on every
            // render, so the diff never touches it, and a different option picked by the user
            // stays selected in the browser.
            builder.AddAttribute(95, "selected");
            builder.AddContent(96, "All");
            builder.CloseElement();
            builder.AddMarkupContent(97, "\n");
            builder.OpenElement(98, "option");
            builder.AddAttribute(99, "value", "true");
            builder.AddContent(100, "Approved");
            builder.CloseElement();
            builder.AddMarkupContent(101, "\n");
            builder.OpenElement(102, "option");
            builder.AddAttribute(103, "value", "false");
            builder.AddContent(104, "UnApproved");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(105, "\n");

            builder.OpenElement(106, "div");
            builder.OpenElement(107, "button");
            // Changing the filters does not reload anything. Only this button calls GetAllInvoice
            // with the current filter fields.
            builder.AddAttribute(108, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetAllInvoice));
            builder.AddAttribute(109, "type", "button");
            builder.AddAttribute(110, "class", "btn btn-primary btn-wave");
            builder.AddMarkupContent(111, "\nSearch\n");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(112, "\n");

            builder.OpenElement(113, "div");
            builder.AddAttribute(114, "class", "table-responsive theme_table");
            builder.OpenElement(115, "table");
            builder.AddAttribute(116, "class", "table text-nowrap table-hover border table-bordered");
            // Eight header columns. RenderInvoiceRow emits eight cells per row in the same order,
            // so adding a column means changing both the header and the row.
            builder.AddMarkupContent(117, "<thead><tr><th scope=\"col\">Sr. No</th>\n<th scope=\"col\">Client Name</th>\n<th scope=\"col\">Month</th>\n<th scope=\"col\">Department Name</th>\n<th scope=\"col\">Generated Date</th>\n<th scope=\"col\">Due Date</th>\n<th scope=\"col\" class=\"w150\">Payment Status</th>\n<th scope=\"col\">Action</th></tr></thead>\n");
            builder.OpenElement(118, "tbody");
            // A null list and an empty list both show the single "No records found." row.
            if (invoiceList != null && invoiceList.Count > 0)
            {
                // All rows share the same sequence numbers (119 to 212), which the diff allows
                // inside a loop. It matches rows by position, so filtering or reordering
                // invoiceList reuses existing row DOM for different invoices.
                for (int n = 0; n < invoiceList.Count; n++)
                {
                    // The local copy is captured by that row's lambdas. Each row's click handlers
                    // therefore keep their own invoice while the loop moves on.
                    var invoice = invoiceList[n];
                    RenderInvoiceRow(builder, invoice, n);
                }
            }
            else
            {
                // Sequence 212 lies outside the row range. Switching between invoice rows and this
                // message therefore replaces frames rather than diffing a message row against an
                // invoice row.
                builder.AddMarkupContent(212, "<tr><td colspan=\"9\" class=\"text-center\">No records found.</td></tr>");
            }
            // These eleven closes unwind, in order, tbody, table, the table wrapper, the column,
            // the row, the card body, the tab pane, the tab content, the tabs box, the card box
            // and the outer column opened at sequence 8.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one invoice row. n is the zero-based list position, shown as a one-based serial
        /// number; it is not the invoice id. The payment and action cells are each rendered twice,
        /// once per policy. A user who meets both "IsBDM" and "IsAdminPMHOD" sees both versions
        /// side by side.
        /// </summary>
        private void RenderInvoiceRow(RenderTreeBuilder builder, GetInvoiceModel invoice, int n)
        {
            builder.OpenElement(119, "tr");
            builder.OpenElement(120, "td");
            // n is zero-based, so the first row shows 1. For example, n = 4 renders "5".
            builder.AddContent(121, n + 1);
            builder.CloseElement();
            builder.AddMarkupContent(122, "\n");
            builder.OpenElement(123, "td");
            builder.OpenElement(124, "a");
            // The client name link opens the view modal through Bootstrap attributes and loads the
            // invoice at the same time. The modal can appear before GetInvoiceById has finished
            // filling it.
            builder.AddAttribute(125, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GetInvoiceById(invoice.id, invoice.clientId)));
            builder.AddAttribute(126, "href", "javascript:void();");
            builder.AddAttribute(127, "data-bs-target", "#InvoiceViewModal");
            builder.AddAttribute(128, "data-bs-toggle", "modal");
            // The client name is added as text content, so it is HTML-escaped by the renderer,
            // unlike the markup constants.
            builder.AddContent(129, invoice.clientName);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(130, "\n");
            builder.OpenElement(131, "td");
            builder.AddContent(132, invoice.month);
            builder.CloseElement();
            builder.AddMarkupContent(133, "\n");
            builder.OpenElement(134, "td");
            builder.AddContent(135, invoice.departmentName);
            builder.CloseElement();
            builder.AddMarkupContent(136, "\n");
            builder.OpenElement(137, "td");
            // In a custom format string "/" stands for the current culture's date separator. The
            // shown date, and the due date below, therefore follow CultureInfo.CurrentCulture.
            builder.AddContent(138, invoice.generatedDate.ToString("dd/MM/yyyy"));
            builder.CloseElement();
            builder.AddMarkupContent(139, "\n");
            builder.OpenElement(140, "td");
            builder.AddContent(141, invoice.dueDate.ToString("dd/MM/yyyy"));
            builder.CloseElement();
            builder.AddMarkupContent(142, "\n");

            builder.OpenElement(143, "td");
            // The helper uses sequence, sequence + 1 and sequence + 2, so the numbers inside each
            // fragment start three above it (144 here, 147 to 150 inside). Any new frame placed
            // between two AuthorizeView calls must avoid that reserved gap.
            AddAuthorizeView(builder, 144, "IsBDM", context => b =>
            {
                // BDM view of payment status. "Sent to Client" (2) and "Paid" (3) show as fixed
                // badges whether or not the invoice is approved. "Hold" (4) and "In Process" (1)
                // are fixed only once the invoice is approved (status true). Anything else,
                // including unapproved 1 or 4, shows an editable dropdown.
                if (invoice.paymentStatus == "2")
                {
                    // Each badge is a separate markup frame with its own number (147 to 150). A
                    // status change swaps one badge frame for another rather than editing text in
                    // place.
                    b.AddMarkupContent(147, "<span class=\"badge bg-info-transparent fs-12 fw-normal\">Sent to Client</span>");
                }
                else if (invoice.paymentStatus == "3")
                {
                    b.AddMarkupContent(148, "<span class=\"badge bg-success-transparent fs-12 fw-normal\">Paid</span>");
                }
                else if (invoice.paymentStatus == "4" && invoice.status)
                {
                    b.AddMarkupContent(149, "<span class=\"badge bg-dark-transparent fs-12 fw-normal\">Hold</span>");
                }
                else if (invoice.paymentStatus == "1" && invoice.status)
                {
                    b.AddMarkupContent(150, "<span class=\"badge bg-primary-transparent fs-12 fw-normal\">In Process</span>");
                }
                else
                {
                    // The dropdown branch is reached for any paymentStatus the four tests above do
                    // not catch. That includes values outside "1" to "4" and unapproved "1" or
                    // "4".
                    b.OpenElement(151, "select");
                    b.AddAttribute(152, "class", "form-control w150");
                    // The select's value is set from the invoice so the current status appears
                    // selected. A change goes straight to OnPaymentStatusChange with this row's
                    // invoice captured by the closure.
                    b.AddAttribute(153, "value", invoice.paymentStatus);
                    b.AddAttribute(154, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnPaymentStatusChange(invoice, e)));
                    // invoicePaymentStatusList is enumerated without a null check, so it must be
                    // set whenever a row can reach this dropdown.
                    foreach (var status in invoicePaymentStatusList)
                    {
                        // The options are filtered by their display text, not by value, so BDM
                        // users cannot pick Paid or Send To Client themselves. Renaming either
                        // label in invoicePaymentStatusList silently brings that option back for
                        // BDM.
                        if (status.Text != "Paid" && status.Text != "Send To Client")
                        {
                            b.OpenElement(155, "option");
                            b.AddAttribute(156, "value", status.Value);
                            b.AddContent(157, status.Text);
                            b.CloseElement();
                        }
                    }
                    b.CloseElement();
                }
            });
            // This markup frame sits between the two views. It is why the second AuthorizeView
            // starts at 159 and its fragment at 162.
            builder.AddMarkupContent(158, "\n\n");
            AddAuthorizeView(builder, 159, "IsAdminPMHOD", context => b =>
            {
                // Admin/PM/HOD view: every badge, including Paid and Sent to Client, requires the
                // invoice to be approved. An unapproved invoice always gets the full dropdown,
                // with every status in the list available.
                if (invoice.paymentStatus == "3" && invoice.status)
                {
                    b.AddMarkupContent(162, "<span class=\"badge bg-success-transparent fs-12 fw-normal\">Paid</span>");
                }
                else if (invoice.paymentStatus == "2" && invoice.status)
                {
                    b.AddMarkupContent(163, "<span class=\"badge bg-info-transparent fs-12 fw-normal\">Sent to Client</span>");
                }
                else if (invoice.paymentStatus == "4" && invoice.status)
                {
                    b.AddMarkupContent(164, "<span class=\"badge bg-dark-transparent fs-12 fw-normal\">Hold</span>");
                }
                else if (invoice.paymentStatus == "1" && invoice.status)
                {
                    b.AddMarkupContent(165, "<span class=\"badge bg-primary-transparent fs-12 fw-normal\">In Process</span>");
                }
                else
                {
                    // Same wiring as the BDM dropdown. The value marks the current status as
                    // selected, and OnPaymentStatusChange receives this row's invoice and the
                    // change event.
                    b.OpenElement(166, "select");
                    b.AddAttribute(167, "class", "form-control w150");
                    b.AddAttribute(168, "value", invoice.paymentStatus);
                    b.AddAttribute(169, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnPaymentStatusChange(invoice, e)));
                    // Unlike the BDM loop, no option is filtered out here. Every entry of
                    // invoicePaymentStatusList is offered, reusing 170 to 172 for each.
                    foreach (var status in invoicePaymentStatusList)
                    {
                        b.OpenElement(170, "option");
                        b.AddAttribute(171, "value", status.Value);
                        b.AddContent(172, status.Text);
                        b.CloseElement();
                    }
                    b.CloseElement();
                }
            });
            // Closes the payment-status cell that holds both policy views.
            builder.CloseElement();
            builder.AddMarkupContent(173, "\n");

            builder.OpenElement(174, "td");
            builder.OpenElement(175, "div");
            builder.AddAttribute(176, "class", "align-items-start d-flex fs-15 gap-2");
            // The first action view reserves 177 to 179, and its fragment uses 180 to 188.
            AddAuthorizeView(builder, 177, "IsBDM", context => b =>
            {
                // BDM users only ever see a static lock icon with no click handler. They cannot
                // approve or unapprove. Delete is offered only while the invoice is unapproved and
                // not yet sent (2) or paid (3).
                if (invoice.paymentStatus == "2" || invoice.paymentStatus == "3" || invoice.status)
                {
                    // This lock is markup only, with no onclick, so clicking it calls nothing.
                    b.AddMarkupContent(180, "<a aria-label=\"anchor\" class=\"btn btn-icon btn-sm btn-sm-badge btn-warning-light btn-wave waves-effect waves-light\" title=\"Approved\"><i disabled class=\"ri-lock-line\"></i></a>");
                }
                else
                {
                    b.AddMarkupContent(181, "<a aria-label=\"anchor\" class=\"btn btn-icon btn-sm btn-sm-badge btn-info-light btn-wave waves-effect waves-light\" title=\"UnApproved\"><i disabled class=\"ri-lock-unlock-line\"></i></a>\n");
                    b.OpenElement(182, "a");
                    b.AddAttribute(183, "aria-label", "anchor");
                    b.AddAttribute(184, "class", "btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge");
                    // Stores the row's id before the delete modal opens, because the modal's Yes
                    // button calls DeleteInvoice without an argument and relies on that stored id.
                    b.AddAttribute(185, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetSelectedInvoiceId(invoice.id)));
                    // "#DeleteModal" is the id of the dialog built by RenderDeleteModal. Both
                    // delete icons in the row depend on that id staying the same.
                    b.AddAttribute(186, "data-bs-target", "#DeleteModal");
                    b.AddAttribute(187, "data-bs-toggle", "modal");
                    b.AddMarkupContent(188, "<i class=\"ri-delete-bin-line\"></i>");
                    b.CloseElement();
                }
            });
            builder.AddMarkupContent(189, "\n");
            // The second action view reserves 190 to 192, and its fragment uses 193 to 211. That
            // ends the row range just below the list's closing 212 and 213.
            AddAuthorizeView(builder, 190, "IsAdminPMHOD", context => b =>
            {
                // Only Admin/PM/HOD can toggle approval. Clicking passes the negated current flag,
                // so a locked invoice is unlocked and the reverse. Approved invoices lose the
                // delete button.
                if (invoice.status)
                {
                    b.OpenElement(193, "a");
                    b.AddAttribute(194, "aria-label", "anchor");
                    // The lambda reads invoice.status when clicked, not when rendered. For an
                    // approved invoice (status true) the click calls LockInvoice with the invoice
                    // id and false.
                    b.AddAttribute(195, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => LockInvoice(invoice.id, !invoice.status)));
                    b.AddAttribute(196, "class", "btn btn-icon btn-sm btn-sm-badge btn-warning-light btn-wave waves-effect waves-light");
                    b.AddAttribute(197, "title", "Approved");
                    b.AddMarkupContent(198, "<i class=\"ri-lock-line\"></i>");
                    b.CloseElement();
                }
                else
                {
                    b.OpenElement(199, "a");
                    b.AddAttribute(200, "aria-label", "anchor");
                    b.AddAttribute(201, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => LockInvoice(invoice.id, !invoice.status)));
                    b.AddAttribute(202, "class", "btn btn-icon btn-sm btn-sm-badge btn-info-light btn-wave waves-effect waves-light");
                    b.AddAttribute(203, "title", "UnApproved");
                    b.AddMarkupContent(204, "<i class=\"ri-lock-unlock-line\"></i>");
                    b.CloseElement();
                    b.OpenElement(205, "a");
                    b.AddAttribute(206, "aria-label", "anchor");
                    b.AddAttribute(207, "class", "btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge");
                    b.AddAttribute(208, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetSelectedInvoiceId(invoice.id)));
                    b.AddAttribute(209, "data-bs-target", "#DeleteModal");
                    b.AddAttribute(210, "data-bs-toggle", "modal");
                    b.AddMarkupContent(211, "<i class=\"ri-delete-bin-line\"></i>");
                    b.CloseElement();
                }
            });
            // Closes the action div, the action cell and the row. That leaves the builder back
            // inside tbody for the next iteration.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the create modal: the client and period picker with Create, then the invoice card
        /// with the billing blocks, project ids and dates, the column and currency options, and the
        /// line-item table with totals, GST and grand total. The footer with bank details, Cancel
        /// and Save comes last. Everything typed goes into component fields such as
        /// projectsDetails, newProjectDetail, the date fields and the flags.
        /// </summary>
        private void RenderCreateInvoiceModal(RenderTreeBuilder builder)
        {
            builder.OpenElement(214, "div");
            // The class InvoiceViewModal is shared with the view modal, so both dialogs get the
            // same styling. Only the id tells them apart.
            builder.AddAttribute(215, "class", "modal fade InvoiceViewModal");
            builder.AddAttribute(216, "id", "CreateInvoiceModal");
            builder.OpenElement(217, "div");
            builder.AddAttribute(218, "class", "modal-dialog modal-dialog-centered modal-xl");
            builder.AddAttribute(219, "role", "document");
            builder.OpenElement(220, "div");
            builder.AddAttribute(221, "class", "modal-content tx-size-sm");
            builder.OpenElement(222, "div");
            builder.AddAttribute(223, "class", "modal-header");
            builder.AddMarkupContent(224, "<h5 class=\"mb-0\">Invoice</h5>\n");
            builder.OpenElement(225, "button");
            // OnHideCreateInvoice runs on the × while data-bs-dismiss hides the dialog, so the
            // handler is not what closes it.
            builder.AddAttribute(226, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnHideCreateInvoice));
            builder.AddAttribute(227, "aria-label", "Close");
            builder.AddAttribute(228, "class", "btn-close position-absolute");
            builder.AddAttribute(229, "data-bs-dismiss", "modal");
            builder.AddMarkupContent(230, "<span aria-hidden=\"true\">&times;</span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(231, "\n");
            builder.OpenElement(232, "div");
            builder.AddAttribute(233, "class", "modal-body");

            builder.OpenElement(234, "div");
            // hidePrint marks the picker row. The entry rows of both line-item tables carry the
            // same class.
            builder.AddAttribute(235, "class", "row invoice_layout hidePrint");
            builder.OpenElement(236, "div");
            builder.AddAttribute(237, "class", "col-xl-12");
            builder.OpenElement(238, "div");
            builder.AddAttribute(239, "class", "invoice_searchBox d-flex justify-content-between items-center");
            builder.OpenElement(240, "div");
            builder.AddAttribute(241, "class", "filter-left d-flex gap-x-2");
            builder.OpenElement(242, "div");
            builder.AddAttribute(243, "class", "align-items-end d-flex gap-x-2 selectbox select_designation");
            builder.OpenElement(244, "select");
            // clientListValidation adds the invalid-select class, so a failed create check can
            // mark the client picker.
            builder.AddAttribute(245, "class", "form-control " + (clientListValidation ? "invalid-select" : ""));
            // OnClientChange receives the option value, which is a client Id or the placeholder's
            // "0".
            builder.AddAttribute(246, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnClientChange));
            builder.OpenElement(247, "option");
            // "0" is the placeholder value, so OnClientChange receives "0" when no client is
            // chosen.
            builder.AddAttribute(248, "value", "0");
            builder.AddContent(249, "Select Client");
            builder.CloseElement();
            // Unlike the filter above, this loop does not check for null, so clientList must be
            // non-null before the first render. An empty list is fine and leaves only the "Select
            // Client" option.
            foreach (var client in clientList)
            {
                builder.OpenElement(250, "option");
                builder.AddAttribute(251, "value", client.Id);
                builder.AddContent(252, client.Name);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(253, "\n");
            builder.OpenElement(254, "div");
            builder.AddAttribute(255, "class", "align-items-end d-flex gap-x-2 selectbox");
            builder.AddMarkupContent(256, "<p class=\"fw-semibold mb-2\">From</p>\n");
            builder.OpenElement(257, "div");
            builder.AddAttribute(258, "class", "input-group date-selectbox");
            // Unlike the list filter, these pickers set no min or max attribute. The browser
            // therefore offers any date for the period.
            builder.OpenComponent<InputDate<DateTime>>(259);
            builder.AddAttribute(260, "class", "form-control p-2");
            builder.AddComponentParameter(261, "Value", createInvoiceStartDate);
            builder.AddComponentParameter(262, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => createInvoiceStartDate = value));
            builder.AddComponentParameter(263, "ValueExpression", (Expression<Func<DateTime>>)(() => createInvoiceStartDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(264, "\n");
            builder.OpenElement(265, "div");
            builder.AddAttribute(266, "class", "align-items-end d-flex gap-x-2 selectbox");
            builder.AddMarkupContent(267, "<p class=\"fw-semibold mb-2\">To</p>\n");
            builder.OpenElement(268, "div");
            builder.AddAttribute(269, "class", "input-group date-selectbox");
            builder.OpenComponent<InputDate<DateTime>>(270);
            builder.AddAttribute(271, "class", "form-control p-2");
            builder.AddComponentParameter(272, "Value", createInvoiceEndDate);
            builder.AddComponentParameter(273, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => createInvoiceEndDate = value));
            builder.AddComponentParameter(274, "ValueExpression", (Expression<Func<DateTime>>)(() => createInvoiceEndDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(275, "\n");
            builder.OpenElement(276, "div");
            builder.OpenElement(277, "button");
            builder.AddAttribute(278, "type", "button");
            // OnCreate reads the chosen client and the createInvoiceStartDate /
            // createInvoiceEndDate period to fill the rows below.
            builder.AddAttribute(279, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnCreate));
            builder.AddAttribute(280, "class", "btn btn-sm btn-primary btn-wave");
            builder.AddContent(281, "Create");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(282, "\n");

            builder.OpenElement(283, "div");
            builder.AddAttribute(284, "class", "row");
            builder.OpenElement(285, "div");
            builder.AddAttribute(286, "class", "col-xl-12");
            builder.OpenElement(287, "div");
            builder.AddAttribute(288, "class", "invoice_card");
            // The same header and sender constants as the view modal, so those parts of the two
            // cards always match.
            builder.AddMarkupContent(289, LogoMarkup);
            builder.OpenElement(290, "div");
            builder.AddAttribute(291, "class", "card-body");
            builder.OpenElement(292, "div");
            builder.AddAttribute(293, "class", "row gy-1");
            builder.OpenElement(294, "div");
            builder.AddAttribute(295, "class", "col-xl-12");
            builder.OpenElement(296, "div");
            builder.AddAttribute(297, "class", "row");
            builder.AddMarkupContent(298, BillingFromMarkup);
            builder.OpenElement(299, "div");
            builder.AddAttribute(300, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 ms-auto mt-sm-0 mt-3");
            // contenteditable lets staff edit the billing-to text in the browser only. Those edits
            // are not bound to clientDetail and are lost on the next render.
            builder.AddAttribute(301, "contenteditable");
            builder.OpenElement(302, "div");
            builder.AddAttribute(303, "class", "invoice_address");
            builder.AddMarkupContent(304, "<p class=\"invoice_billingTo\">Billing To:</p>");
            // Until a client is picked, clientDetail is null and an empty paragraph holds the
            // layout.
            if (clientDetail is not null)
            {
                builder.OpenElement(305, "p");
                builder.AddAttribute(306, "class", "fw-bold mb-1 invoice_billingAddress");
                // The five client lines come straight from clientDetail. A null field renders as
                // an empty paragraph, because AddContent with a null string adds empty text.
                builder.AddContent(307, clientDetail.Name);
                builder.CloseElement();
                builder.AddMarkupContent(308, "\n");
                builder.OpenElement(309, "p");
                builder.AddAttribute(310, "class", "mb-1 text-muted");
                builder.AddContent(311, clientDetail.BillingAddress);
                builder.CloseElement();
                builder.AddMarkupContent(312, "\n");
                builder.OpenElement(313, "p");
                builder.AddAttribute(314, "class", "mb-1 text-muted");
                builder.AddContent(315, clientDetail.Country);
                builder.CloseElement();
                builder.AddMarkupContent(316, "\n");
                builder.OpenElement(317, "p");
                builder.AddAttribute(318, "class", "mb-1 text-muted");
                builder.AddContent(319, clientDetail.Email);
                builder.CloseElement();
                builder.AddMarkupContent(320, "\n");
                builder.OpenElement(321, "p");
                builder.AddAttribute(322, "class", "text-muted");
                builder.AddContent(323, clientDetail.PhoneNumber);
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(324, "<p class=\"mb-1 text-muted\"></p>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(325, "\n<div class=\"line_border\"></div>\n");

            builder.OpenElement(326, "div");
            builder.AddAttribute(327, "class", "col-xl-12");
            builder.OpenElement(328, "div");
            builder.AddAttribute(329, "class", "flexBox  Project_idLayout");
            builder.OpenElement(330, "div");
            builder.AddAttribute(331, "class", "Project_id");
            builder.AddMarkupContent(332, "<p class=\"fw-semibold text-muted mb-1\">Project ID :</p>\n");
            builder.OpenElement(333, "input");
            // The project id box is disabled, so the binder never fires from user input. It only
            // displays InvoiceIds.
            builder.AddAttribute(334, "disabled");
            builder.AddAttribute(335, "class", "projectId_content mb-1");
            // FormatValue turns InvoiceIds into the text the input shows.
            builder.AddAttribute(336, "value", BindConverter.FormatValue(InvoiceIds));
            builder.AddAttribute(337, "onchange", EventCallback.Factory.CreateBinder(this, value => InvoiceIds = value, InvoiceIds));
            // SetUpdatesAttributeName names the attribute the binder keeps in step. When the
            // change event fires, the renderer updates its stored value frame instead of later
            // writing the old value back. Every bound input below repeats this pattern.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(338, "\n");
            builder.OpenElement(339, "div");
            builder.AddAttribute(340, "class", "Project_id");
            builder.AddMarkupContent(341, "<p class=\"fw-semibold text-muted mb-1\">Date Issued :</p>\n");
            builder.OpenComponent<InputDate<DateTime>>(342);
            builder.AddAttribute(343, "class", "projectId_content mb-1");
            // Date Issued is readonly, so DateIssued is set from code rather than by the user.
            builder.AddAttribute(344, "readonly", true);
            builder.AddComponentParameter(345, "Value", DateIssued);
            builder.AddComponentParameter(346, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => DateIssued = value));
            builder.AddComponentParameter(347, "ValueExpression", (Expression<Func<DateTime>>)(() => DateIssued));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(348, "\n");
            builder.OpenElement(349, "div");
            builder.AddAttribute(350, "class", "Project_id");
            builder.AddMarkupContent(351, "<p class=\"fw-semibold text-muted mb-1\">Due Date :</p>\n");
            // Due Date is the only editable date in this card. Each change writes DueDate through
            // ValueChanged.
            builder.OpenComponent<InputDate<DateTime>>(352);
            builder.AddAttribute(353, "class", "projectId_content mb-1");
            builder.AddComponentParameter(354, "Value", DueDate);
            builder.AddComponentParameter(355, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => DueDate = value));
            builder.AddComponentParameter(356, "ValueExpression", (Expression<Func<DateTime>>)(() => DueDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(357, "\n<div class=\"line_border\"></div>\n");

            builder.OpenElement(358, "div");
            builder.AddAttribute(359, "class", "col-xl-12");
            builder.OpenElement(360, "div");
            builder.AddAttribute(361, "class", "invoice_currencyBox d-flex justify-content-between gap-20 mt-2");
            builder.OpenElement(362, "div");
            builder.AddAttribute(363, "class", "filter-left d-flex gap-20");
            builder.OpenElement(364, "div");
            builder.AddAttribute(365, "class", "d-flex gap-x-2 align-items-center");
            builder.OpenElement(366, "div");
            builder.AddAttribute(367, "class", "invoice_checkbox");
            builder.OpenElement(368, "label");
            builder.AddAttribute(369, "class", "custom-control custom-checkbox mb-0");
            builder.OpenElement(370, "input");
            builder.AddAttribute(371, "type", "checkbox");
            builder.AddAttribute(372, "class", "custom-control-input");
            builder.AddAttribute(373, "name", "example-checkbox1");
            // Toggling Show Module Column only adds or removes the module cells. Module values
            // already typed stay in projectsDetails.
            builder.AddAttribute(374, "checked", BindConverter.FormatValue(showModuleColumn));
            // The bool binder writes showModuleColumn on change. The next render then adds or
            // removes the module cells in the header, the added rows, the entry row and the footer
            // together.
            builder.AddAttribute(375, "onchange", EventCallback.Factory.CreateBinder(this, value => showModuleColumn = value, showModuleColumn));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.AddMarkupContent(376, "\n<span class=\"custom-control-label\"></span>\nShow Module Column\n");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(377, "\n");
            builder.OpenElement(378, "div");
            builder.AddAttribute(379, "class", "invoice_checkbox");
            builder.OpenElement(380, "label");
            builder.AddAttribute(381, "class", "custom-control custom-checkbox mb-0");
            builder.OpenElement(382, "input");
            builder.AddAttribute(383, "type", "checkbox");
            builder.AddAttribute(384, "class", "custom-control-input");
            // The click handler runs alongside the checked binder for the same checkbox, so
            // OnShowHourlyColumnsChanged and the change to showHourlyColumns come from two
            // separate events. The handler must not rely on which one runs first.
            builder.AddAttribute(385, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnShowHourlyColumnsChanged));
            builder.AddAttribute(386, "name", "example-checkbox2");
            builder.AddAttribute(387, "checked", BindConverter.FormatValue(showHourlyColumns));
            // This binder is what actually stores showHourlyColumns. The click handler above it
            // runs as a separate event on the same checkbox.
            builder.AddAttribute(388, "onchange", EventCallback.Factory.CreateBinder(this, value => showHourlyColumns = value, showHourlyColumns));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.AddMarkupContent(389, "\n<span class=\"custom-control-label\"></span>\nShow Hourly Basis Invoice\n");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(390, "\n");
            builder.OpenElement(391, "div");
            builder.AddAttribute(392, "class", "d-flex gap-x-2 align-items-center invoice_radio");
            builder.AddMarkupContent(393, "<div><b>Currency Selection:</b></div>\n");
            builder.OpenElement(394, "div");
            builder.AddAttribute(395, "class", "invoice_radio_btn d-flex gap-x-2");
            // One radio per key of currencySymbols, all sharing the name "currency", so the
            // browser allows only one to be checked.
            foreach (string currency in currencySymbols.Keys)
            {
                builder.OpenElement(396, "div");
                builder.AddAttribute(397, "class", "form-check");
                builder.OpenElement(398, "input");
                builder.AddAttribute(399, "class", "form-check-input");
                builder.AddAttribute(400, "type", "radio");
                builder.AddAttribute(401, "name", "currency");
                // The id is "currency" plus the key, and the label's for points at the same id, so
                // clicking the label checks its radio. A key k gives the id "currencyk".
                builder.AddAttribute(402, "id", "currency" + currency);
                builder.AddAttribute(403, "value", currency);
                // OnCurrencyChanged receives the radio's value, which is the dictionary key.
                builder.AddAttribute(404, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => OnCurrencyChanged(e)));
                // null drops the attribute entirely. Only the radio matching selectedCurrency gets
                // "checked".
                builder.AddAttribute(405, "checked", selectedCurrency == currency ? "checked" : null);
                builder.CloseElement();
                builder.AddMarkupContent(406, "\n");
                builder.OpenElement(407, "label");
                builder.AddAttribute(408, "class", "form-check-label");
                builder.AddAttribute(409, "for", "currency" + currency);
                builder.AddContent(410, currency);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(411, "\n");
            builder.OpenElement(412, "div");
            builder.AddAttribute(413, "class", "filter-right d-flex gap-20");
            builder.OpenElement(414, "button");
            // The negation means both Add New Row and Save are enabled only while isSaveBtnDisable
            // is true.
            builder.AddAttribute(415, "disabled", !isSaveBtnDisable);
            builder.AddAttribute(416, "href", "javascript:void");
            // InsertNewRow is what this button calls. The entry row below is rendered only while
            // IsNewRowShow is true.
            builder.AddAttribute(417, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, InsertNewRow));
            builder.AddAttribute(418, "class", "action d-flex align-items-center gap-x btn btn-link");
            builder.AddMarkupContent(419, "<span class=\"text-underline text-semibold\">Add New Row</span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(420, "\n");

            builder.OpenElement(421, "div");
            builder.AddAttribute(422, "class", "table-responsive theme_table invoice_table");
            builder.OpenElement(423, "table");
            builder.AddAttribute(424, "class", "table text-nowrap table-hover border table-bordered mb-0");
            builder.OpenElement(425, "thead");
            builder.OpenElement(426, "tr");
            // ITEM, MONTH and PROJECT NAME are always present. The total, GST and grand-total rows
            // each start with cells that fill these three columns.
            builder.AddMarkupContent(427, "<th>ITEM</th>\n");
            builder.AddMarkupContent(428, "<th>MONTH</th>\n");
            builder.AddMarkupContent(429, "<th>PROJECT NAME</th>");
            // The header, body and footer all test the same two flags, so every row keeps the same
            // column count. Any new optional column has to be added in all three places and in the
            // Grand Total colspan.
            if (showModuleColumn)
            {
                builder.AddMarkupContent(430, "<th class>TASK/MODULE</th>");
            }
            if (showHourlyColumns)
            {
                builder.AddMarkupContent(431, "<th class>HOURS/BILLED</th>\n");
                builder.AddMarkupContent(432, "<th class>HOURLY RATE</th>");
            }
            // AMOUNT and ACTIONS always come last. The grand-total row's colspan 2 cell covers
            // exactly these two.
            builder.AddMarkupContent(433, "<th>AMOUNT</th>\n");
            builder.AddMarkupContent(434, "<th>ACTIONS</th>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(435, "\n");
            builder.OpenElement(436, "tbody");
            // Added rows use 437 to 559 and the entry row 560 to 697, so the tbody's frames keep
            // rising in order.
            RenderCreateInvoiceRows(builder);
            // The entry row for a new line item is shown only while IsNewRowShow is true, below
            // the rows already added.
            if (IsNewRowShow)
            {
                RenderCreateInvoiceNewRow(builder);
            }
            builder.CloseElement();
            // 698 follows the entry row's range, so the tfoot frames never share numbers with
            // either row method.
            builder.AddMarkupContent(698, "\n");

            builder.OpenElement(699, "tfoot");
            builder.OpenElement(700, "tr");
            // The first three footer cells sit under ITEM, MONTH and PROJECT NAME, with "Total"
            // under MONTH.
            builder.AddMarkupContent(701, "<td></td>\n");
            builder.AddMarkupContent(702, "<td>Total</td>\n<td></td>");
            if (showModuleColumn)
            {
                // A blank cell under TASK/MODULE keeps the footer's column count equal to the
                // header's.
                builder.AddMarkupContent(703, "<td class></td>");
            }
            if (showHourlyColumns)
            {
                // Total hours sit under HOURS/BILLED, and the blank cell that follows sits under
                // HOURLY RATE.
                builder.OpenElement(704, "td");
                builder.AddAttribute(705, "class");
                // Total hours and total amount are shown with two decimals ("F2"), e.g. 12.5
                // becomes "12.50".
                builder.AddContent(706, TotalHoursBilled.ToString("F2"));
                builder.CloseElement();
                builder.AddMarkupContent(707, "\n<td class></td>");
            }
            // The amount cell stays in the row for every user. Only its content depends on the
            // policy, so the column count does not change for BDM.
            builder.OpenElement(708, "td");
            // Amounts in the footer are rendered only for Admin/PM/HOD. BDM users see an empty
            // total cell.
            AddAuthorizeView(builder, 709, "IsAdminPMHOD", context => b =>
            {
                b.OpenElement(712, "span");
                b.AddAttribute(713, "class", "border p-0");
                // The indexer requires selectedCurrency to be a key of currencySymbols. An unknown
                // key throws instead of falling back to the empty string.
                b.AddContent(714, currencySymbols[selectedCurrency] ?? "");
                b.CloseElement();
                // F2 formats with the current culture, so the decimal separator follows it. For
                // example, 1234.5 becomes "1234.50" where "." is the separator.
                b.AddContent(715, TotalAmountInUSD.ToString("F2"));
            });
            builder.CloseElement();
            // The last blank cell sits under ACTIONS.
            builder.AddMarkupContent(716, "\n<td></td>");
            builder.CloseElement();
            builder.AddMarkupContent(717, "\n");

            builder.OpenElement(718, "tr");
            builder.AddMarkupContent(719, "<td></td>\n");
            // The GST row follows the same column layout as the total row: a blank, the label, and
            // the rate box under PROJECT NAME.
            builder.AddMarkupContent(720, "<td>GST %</td>\n");
            builder.OpenElement(721, "td");
            builder.OpenElement(722, "div");
            builder.AddAttribute(723, "class", "hour_width");
            builder.OpenElement(724, "input");
            builder.AddAttribute(725, "type", "number");
            builder.AddAttribute(726, "id", "gstRate");
            // min, max and step only guide the browser's number control. Typed values outside 0 to
            // 100 still reach CalculateGST.
            builder.AddAttribute(727, "min", "0");
            builder.AddAttribute(728, "max", "100");
            builder.AddAttribute(729, "class", "form-control");
            builder.AddAttribute(730, "step", "0.01");
            // The GST box is written with an empty value on every render. The typed rate lives
            // only in the browser input and reaches the component through CalculateGST on each
            // keystroke.
            builder.AddAttribute(731, "value", "");
            builder.AddAttribute(732, "name", "GstRate");
            // CalculateGST receives the raw text on each keystroke. While typing, that text can be
            // "" after clearing or a partial number such as "1".
            builder.AddAttribute(733, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, CalculateGST));
            builder.AddAttribute(734, "placeholder", "GST%");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            if (showModuleColumn)
            {
                builder.AddMarkupContent(735, "<td class></td>");
            }
            if (showHourlyColumns)
            {
                builder.AddMarkupContent(736, "<td class></td>\n<td class></td>");
            }
            builder.OpenElement(737, "td");
            AddAuthorizeView(builder, 738, "IsAdminPMHOD", context => b =>
            {
                b.OpenElement(741, "span");
                // GSTAmount is added as content with no format string, so it shows whatever its
                // own ToString gives.
                b.AddContent(742, GSTAmount);
                b.CloseElement();
            });
            builder.CloseElement();
            // The last blank cell sits under ACTIONS, as in the total row.
            builder.AddMarkupContent(743, "\n<td></td>");
            builder.CloseElement();
            builder.AddMarkupContent(744, "\n");

            builder.OpenElement(745, "tr");
            builder.AddAttribute(746, "class", "GrandTotal");
            // The label spans the fixed columns plus the optional ones: 3 base, plus 1 for module,
            // plus 2 for hours and rate. That gives 3, 4, 5 or 6. The remaining two columns,
            // amount and actions, are covered by colspan 2 below. Example: with both options on,
            // ITEM, MONTH, PROJECT NAME, TASK/MODULE, HOURS/BILLED and HOURLY RATE make 6.
            if (showModuleColumn && showHourlyColumns)
            {
                builder.AddMarkupContent(747, "<td colspan=\"6\" class=\"text-bold text-center\">Grand Total</td>");
            }
            else if (showModuleColumn)
            {
                builder.AddMarkupContent(748, "<td colspan=\"4\" class=\"text-bold text-center\">Grand Total</td>");
            }
            else if (showHourlyColumns)
            {
                builder.AddMarkupContent(749, "<td colspan=\"5\" class=\"text-bold text-center\">Grand Total</td>");
            }
            else
            {
                builder.AddMarkupContent(750, "<td colspan=\"3\" class=\"text-bold text-center\">Grand Total</td>");
            }
            builder.OpenElement(751, "td");
            builder.AddAttribute(752, "colspan", "2");
            builder.AddAttribute(753, "class", "text-bold");
            AddAuthorizeView(builder, 754, "IsAdminPMHOD", context => b =>
            {
                b.OpenElement(757, "span");
                // Same indexer as the total row, so an unknown selectedCurrency throws here too.
                b.AddContent(758, $"{currencySymbols[selectedCurrency]} {GrandTotal}");
                b.CloseElement();
            });
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(759, "\n");

            // The footer sits inside invoice_card, after card-body has been closed, so the bank
            // details and both buttons are part of the card.
            builder.OpenElement(760, "div");
            builder.AddAttribute(761, "class", "card-footer text-end");
            builder.OpenElement(762, "div");
            builder.AddAttribute(763, "class", "bottom_box");
            builder.AddMarkupContent(764, BankDetailsMarkup);
            builder.OpenElement(765, "div");
            builder.AddAttribute(766, "class", "rightBtns");
            builder.OpenElement(767, "button");
            // Cancel calls the same OnHideCreateInvoice as the ×, so both ways out of the dialog
            // run the same handler.
            builder.AddAttribute(768, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnHideCreateInvoice));
            builder.AddAttribute(769, "aria-label", "Close");
            builder.AddAttribute(770, "data-bs-dismiss", "modal");
            builder.AddAttribute(771, "class", "btn btn-sm btn-light");
            builder.AddContent(772, "Cancel");
            builder.CloseElement();
            builder.AddMarkupContent(773, "\n");
            builder.OpenElement(774, "button");
            // Save follows the same inverted flag as Add New Row.
            builder.AddAttribute(775, "disabled", !isSaveBtnDisable);
            // SaveInvoice is the handler for this button. Its enabled state follows the same flag
            // as Add New Row.
            builder.AddAttribute(776, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveInvoice));
            builder.AddAttribute(777, "class", "btn btn-sm btn-primary disabledBtn");
            builder.AddContent(778, "Save");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // These closes unwind invoice_card, its column and its row, then modal-body,
            // modal-content, the dialog and the modal root opened at sequence 214.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the line items already added to projectsDetails. Index is the position in the
        /// list. It is used both for the visible item number and for the error keys
        /// ("projectName_0", "HoursBilled_0", "AmountInUsd_0"). Removing a row shifts the index of
        /// every later row, so errors keyed by position then point at different rows.
        /// </summary>
        private void RenderCreateInvoiceRows(RenderTreeBuilder builder)
        {
            // projectsDetails is enumerated without a null check, so it must be set before the
            // first render. Each row's lambdas capture its own projectDetail item, so its binders
            // write into that row's object.
            foreach (var projectDetail in projectsDetails.Select((value, i) => new { Value = value, Index = i }))
            {
                builder.OpenElement(437, "tr");
                builder.OpenElement(438, "td");
                builder.AddContent(439, projectDetail.Index + 1);
                builder.CloseElement();
                builder.AddMarkupContent(440, "\n");
                builder.OpenElement(441, "td");
                // The month of an added row is shown as plain text, with no input.
                builder.AddContent(442, projectDetail.Value.monthYear);
                builder.CloseElement();
                builder.AddMarkupContent(443, "\n");

                builder.OpenElement(444, "td");
                builder.OpenElement(445, "div");
                builder.OpenElement(446, "input");
                // oninput checks the name on every keystroke, while the onchange binder below
                // writes it into the row only when the field loses focus. The model lags the
                // screen until blur.
                builder.AddAttribute(447, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ClearValidationError(e.Value?.ToString(), projectDetail.Index)));
                builder.AddAttribute(448, "id", "projectNameInput_" + projectDetail.Index);
                builder.AddAttribute(449, "type", "text");
                // For the second row (Index 1) the lookup key is "projectName_1", which the
                // matching message below reads as well.
                builder.AddAttribute(450, "class", "form-control project_control " + (CreateInvoicefieldErrors.ContainsKey($"projectName_{projectDetail.Index}") ? "is-invalid" : ""));
                builder.AddAttribute(451, "placeholder", "project");
                builder.AddAttribute(452, "autocomplete", "off");
                builder.AddAttribute(453, "value", BindConverter.FormatValue(projectDetail.Value.projectName));
                builder.AddAttribute(454, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.projectName = value, projectDetail.Value.projectName));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                // The message div follows the input inside the same div. Bootstrap shows
                // invalid-feedback only after an is-invalid sibling, and both come from the same
                // key here.
                if (CreateInvoicefieldErrors.TryGetValue($"projectName_{projectDetail.Index}", out var projectNameError))
                {
                    builder.OpenElement(455, "div");
                    builder.AddAttribute(456, "class", "invalid-feedback");
                    builder.AddContent(457, projectNameError);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();

                if (showModuleColumn)
                {
                    builder.OpenElement(458, "td");
                    builder.AddAttribute(459, "class");
                    builder.OpenElement(460, "div");
                    builder.OpenElement(461, "input");
                    builder.AddAttribute(462, "type", "text");
                    // The module input has no error key, so nothing ever marks it invalid.
                    builder.AddAttribute(463, "class", "form-control module_control");
                    builder.AddAttribute(464, "id", "projectModuleInput_" + projectDetail.Index);
                    builder.AddAttribute(465, "placeholder", "projectModule");
                    builder.AddAttribute(466, "autocomplete", "off");
                    builder.AddAttribute(467, "value", BindConverter.FormatValue(projectDetail.Value.module));
                    builder.AddAttribute(468, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.module = value, projectDetail.Value.module));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                if (showHourlyColumns)
                {
                    builder.OpenElement(469, "td");
                    builder.OpenElement(470, "div");
                    builder.AddAttribute(471, "class", "hour_width");
                    builder.OpenElement(472, "input");
                    builder.AddAttribute(473, "type", "text");
                    builder.AddAttribute(474, "class", "form-control " + (CreateInvoicefieldErrors.ContainsKey($"HoursBilled_{projectDetail.Index}") ? "is-invalid" : "") + " ");
                    builder.AddAttribute(475, "id", "HoursBilled_" + projectDetail.Index);
                    builder.AddAttribute(476, "placeholder", "Billed hours");
                    // CalculateHoursBilledAmountToUsd is called on every keystroke with the row
                    // object, the raw text and the row's position.
                    builder.AddAttribute(477, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateHoursBilledAmountToUsd(projectDetail.Value, e.Value, projectDetail.Index)));
                    builder.AddAttribute(478, "autocomplete", "off");
                    builder.AddAttribute(479, "value", BindConverter.FormatValue(projectDetail.Value.hourBilled));
                    builder.AddAttribute(480, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.hourBilled = value, projectDetail.Value.hourBilled));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    if (CreateInvoicefieldErrors.TryGetValue($"HoursBilled_{projectDetail.Index}", out var hoursBilledError))
                    {
                        builder.OpenElement(481, "div");
                        builder.AddAttribute(482, "class", "invalid-feedback");
                        builder.AddContent(483, hoursBilledError);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                    // Hourly rate cells come as a pair. Admin/PM/HOD get the editable one and BDM
                    // the hidden one, so the rate column exists for both without BDM seeing the
                    // rate.
                    AddAuthorizeView(builder, 484, "IsAdminPMHOD", HourlyRateCell(projectDetail.Value, projectDetail.Index));
                    builder.AddMarkupContent(502, "\n");
                    AddAuthorizeView(builder, 503, "IsBDM", HiddenHourlyRateCell(projectDetail.Value, projectDetail.Index));
                }

                // Without hourly columns the amount is typed directly. With them it is readonly
                // and comes from hours times rate in the handlers.
                if (!showHourlyColumns)
                {
                    builder.OpenElement(522, "td");
                    builder.OpenElement(523, "div");
                    builder.AddAttribute(524, "class", "hour_width");
                    builder.OpenElement(525, "input");
                    // The amount is hidden from BDM by the userRole string, not by an
                    // AuthorizeView. That is separate from the policy checks used elsewhere.
                    builder.AddAttribute(526, "type", userRole == "BDM" ? "hidden" : "text");
                    builder.AddAttribute(527, "class", "form-control amount_width " + (CreateInvoicefieldErrors.ContainsKey($"AmountInUsd_{projectDetail.Index}") ? "is-invalid" : ""));
                    builder.AddAttribute(528, "id", "AmountInUSD_" + projectDetail.Index);
                    builder.AddAttribute(529, "placeholder", "Amount");
                    builder.AddAttribute(530, "autocomplete", "off");
                    // CalculateAmountToUsd gets the raw text on every keystroke. The binder below
                    // stores the amount only when the field loses focus.
                    builder.AddAttribute(531, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateAmountToUsd(projectDetail.Value, e.Value, projectDetail.Index)));
                    builder.AddAttribute(532, "value", BindConverter.FormatValue(projectDetail.Value.AmountInUsd));
                    builder.AddAttribute(533, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.AmountInUsd = value, projectDetail.Value.AmountInUsd));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    if (CreateInvoicefieldErrors.TryGetValue($"AmountInUsd_{projectDetail.Index}", out var amountError))
                    {
                        builder.OpenElement(534, "div");
                        builder.AddAttribute(535, "class", "invalid-feedback");
                        builder.AddContent(536, amountError);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(537, "td");
                    builder.OpenElement(538, "div");
                    builder.AddAttribute(539, "class", "hour_width");
                    builder.OpenElement(540, "input");
                    builder.AddAttribute(541, "type", userRole == "BDM" ? "hidden" : "text");
                    builder.AddAttribute(542, "class", "form-control amount_width " + (CreateInvoicefieldErrors.ContainsKey($"AmountInUsd_{projectDetail.Index}") ? "is-invalid" : ""));
                    builder.AddAttribute(543, "id", "AmountInUSD_" + projectDetail.Index);
                    builder.AddAttribute(544, "placeholder", "Amount");
                    // readonly keeps typing out, so the onchange binder below never fires from the
                    // keyboard and this cell's value is written by code.
                    builder.AddAttribute(545, "readonly");
                    builder.AddAttribute(546, "autocomplete", "off");
                    builder.AddAttribute(547, "value", BindConverter.FormatValue(projectDetail.Value.AmountInUsd));
                    builder.AddAttribute(548, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.AmountInUsd = value, projectDetail.Value.AmountInUsd));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    if (CreateInvoicefieldErrors.TryGetValue($"AmountInUsd_{projectDetail.Index}", out var amountError))
                    {
                        builder.OpenElement(549, "div");
                        builder.AddAttribute(550, "class", "invalid-feedback");
                        builder.AddContent(551, amountError);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(552, "td");
                builder.OpenElement(553, "a");
                builder.AddAttribute(554, "id", "invoiceDelete");
                builder.AddAttribute(555, "aria-label", "anchor");
                builder.AddAttribute(556, "href", "javascript:void(0);");
                // Removal passes the row object; errors keyed by position stay as they are.
                builder.AddAttribute(557, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteRowFromList(projectDetail.Value)));
                builder.AddAttribute(558, "class", "btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge");
                builder.AddMarkupContent(559, "<i class=\"ri-delete-bin-line\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Entry row for a new line item, numbered one past the last added row. Its errors use
        /// plain keys ("monthYear", "projectName", "HourBilled", "HourlyRate", "AmountInUsd") in
        /// fieldErrors, separate from the indexed keys of the added rows.
        /// </summary>
        private void RenderCreateInvoiceNewRow(RenderTreeBuilder builder)
        {
            // hidePrint marks the entry row, as it marks the picker row above the card.
            builder.OpenElement(560, "tr");
            builder.AddAttribute(561, "class", "hidePrint");
            builder.OpenElement(562, "td");
            // One past the added rows: with three rows in projectsDetails, the entry row shows 4.
            builder.AddContent(563, projectsDetails.Count + 1);
            builder.CloseElement();
            builder.AddMarkupContent(564, "\n");

            builder.OpenElement(565, "td");
            builder.OpenElement(566, "input");
            // e.Value is converted with ToString, so a change event without a value would throw
            // here.
            builder.AddAttribute(567, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ClearNewValidationErrorForMonth(e.Value.ToString())));
            builder.AddAttribute(568, "type", "text");
            builder.AddAttribute(569, "name", "ProjectMonths");
            // The entry row's month error key is the plain "monthYear" in fieldErrors.
            builder.AddAttribute(570, "class", "form-control " + (fieldErrors.ContainsKey("monthYear") ? "is-invalid" : ""));
            builder.AddAttribute(571, "placeholder", "Project Month");
            builder.AddAttribute(572, "autocomplete", "off");
            builder.AddAttribute(573, "value", BindConverter.FormatValue(newProjectDetail.monthYear));
            // monthYear is stored as typed text on blur. Nothing in this render checks its format.
            builder.AddAttribute(574, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetail.monthYear = value, newProjectDetail.monthYear));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            if (fieldErrors.TryGetValue("monthYear", out var monthError))
            {
                builder.OpenElement(575, "div");
                builder.AddAttribute(576, "class", "invalid-feedback");
                builder.AddContent(577, monthError);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(578, "\n");

            builder.OpenElement(579, "td");
            builder.OpenElement(580, "input");
            // As with the month, e.Value is converted with ToString on every keystroke, and the
            // binder stores the project name on blur.
            builder.AddAttribute(581, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ClearNewValidationErrorForProject(e.Value.ToString())));
            builder.AddAttribute(582, "type", "text");
            builder.AddAttribute(583, "name", "Project");
            builder.AddAttribute(584, "class", "form-control " + (fieldErrors.ContainsKey("projectName") ? "is-invalid" : ""));
            builder.AddAttribute(585, "placeholder", "project");
            builder.AddAttribute(586, "autocomplete", "off");
            builder.AddAttribute(587, "value", BindConverter.FormatValue(newProjectDetail.projectName));
            builder.AddAttribute(588, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetail.projectName = value, newProjectDetail.projectName));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            if (fieldErrors.TryGetValue("projectName", out var projectError))
            {
                builder.OpenElement(589, "div");
                builder.AddAttribute(590, "class", "invalid-feedback");
                builder.AddContent(591, projectError);
                builder.CloseElement();
            }
            builder.CloseElement();

            if (showModuleColumn)
            {
                builder.OpenElement(592, "td");
                builder.AddAttribute(593, "class");
                builder.OpenElement(594, "div");
                builder.OpenElement(595, "input");
                builder.AddAttribute(596, "type", "text");
                // The module entry has no error display, matching the added rows.
                builder.AddAttribute(597, "name", "Module");
                builder.AddAttribute(598, "class", "form-control");
                builder.AddAttribute(599, "placeholder", "Module");
                builder.AddAttribute(600, "autocomplete", "off");
                builder.AddAttribute(601, "value", BindConverter.FormatValue(newProjectDetail.module));
                builder.AddAttribute(602, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetail.module = value, newProjectDetail.module));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            if (showHourlyColumns)
            {
                builder.OpenElement(603, "td");
                builder.AddAttribute(604, "class");
                builder.OpenElement(605, "div");
                builder.AddAttribute(606, "class", "hour_width");
                builder.OpenElement(607, "input");
                builder.AddAttribute(608, "type", "text");
                builder.AddAttribute(609, "name", "FixedHour");
                // The entry row's hours key is "HourBilled", while added rows use
                // "HoursBilled_{index}", so the two error sets never collide.
                builder.AddAttribute(610, "class", "form-control " + (fieldErrors.ContainsKey("HourBilled") ? "is-invalid" : ""));
                builder.AddAttribute(611, "placeholder", "fixedHour");
                // Hours feed the amount calculation on every keystroke through newProjectDetail.
                // The onchange binder then stores the text on blur.
                builder.AddAttribute(612, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateNewRecordHoursBilledAmountToUsd(newProjectDetail, e.Value)));
                builder.AddAttribute(613, "autocomplete", "off");
                builder.AddAttribute(614, "value", BindConverter.FormatValue(newProjectDetail.hourBilled));
                builder.AddAttribute(615, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetail.hourBilled = value, newProjectDetail.hourBilled));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                if (fieldErrors.TryGetValue("HourBilled", out var hourBilledError))
                {
                    builder.OpenElement(616, "div");
                    builder.AddAttribute(617, "class", "invalid-feedback");
                    builder.AddContent(618, hourBilledError);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(619, "\n");
                // This view reserves 620 to 622, and its fragment uses 623 to 636.
                AddAuthorizeView(builder, 620, "IsAdminPMHOD", context => b =>
                {
                    b.OpenElement(623, "td");
                    b.AddAttribute(624, "class");
                    b.OpenElement(625, "div");
                    b.AddAttribute(626, "class", "hour_width");
                    b.OpenElement(627, "input");
                    b.AddAttribute(628, "class", "form-control " + (fieldErrors.ContainsKey("HourlyRate") ? "is-invalid" : "") + " ");
                    b.AddAttribute(629, "placeholder", "fixedHour");
                    b.AddAttribute(630, "autocomplete", "off");
                    // Each keystroke sends the rate to CalculateNewRecordHourlyRateAmountToUsd
                    // with the same newProjectDetail the hours box uses.
                    b.AddAttribute(631, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateNewRecordHourlyRateAmountToUsd(newProjectDetail, e.Value)));
                    b.AddAttribute(632, "value", BindConverter.FormatValue(newProjectDetail.hourlyRate));
                    b.AddAttribute(633, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetail.hourlyRate = value, newProjectDetail.hourlyRate));
                    b.SetUpdatesAttributeName("value");
                    b.CloseElement();
                    if (fieldErrors.TryGetValue("HourlyRate", out var rateError))
                    {
                        b.OpenElement(634, "div");
                        b.AddAttribute(635, "class", "invalid-feedback");
                        b.AddContent(636, rateError);
                        b.CloseElement();
                    }
                    b.CloseElement();
                    b.CloseElement();
                });
                // The BDM view reserves 637 to 639, and its fragment uses 640 to 655.
                AddAuthorizeView(builder, 637, "IsBDM", context => b =>
                {
                    b.OpenElement(640, "td");
                    b.AddAttribute(641, "class");
                    b.OpenElement(642, "div");
                    b.AddAttribute(643, "class", "hour_width");
                    b.OpenElement(644, "input");
                    // The BDM copy is hidden and disabled, so BDM users never enter a rate. It
                    // still keeps the cell so the columns stay aligned.
                    b.AddAttribute(645, "disabled");
                    b.AddAttribute(646, "type", "hidden");
                    b.AddAttribute(647, "class", "form-control " + (fieldErrors.ContainsKey("HourlyRate") ? "is-invalid" : "") + " ");
                    b.AddAttribute(648, "placeholder", "fixedHour");
                    b.AddAttribute(649, "autocomplete", "off");
                    // The input is hidden and disabled, so this oninput cannot fire from typing.
                    b.AddAttribute(650, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateNewRecordHourlyRateAmountToUsd(newProjectDetail, e.Value)));
                    b.AddAttribute(651, "value", BindConverter.FormatValue(newProjectDetail.hourlyRate));
                    b.AddAttribute(652, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetail.hourlyRate = value, newProjectDetail.hourlyRate));
                    b.SetUpdatesAttributeName("value");
                    b.CloseElement();
                    if (fieldErrors.TryGetValue("HourlyRate", out var rateError))
                    {
                        b.OpenElement(653, "div");
                        b.AddAttribute(654, "class", "invalid-feedback");
                        b.AddContent(655, rateError);
                        b.CloseElement();
                    }
                    b.CloseElement();
                    b.CloseElement();
                });
            }

            if (!showHourlyColumns)
            {
                builder.OpenElement(656, "td");
                builder.OpenElement(657, "div");
                builder.AddAttribute(658, "class", "hour_width");
                builder.OpenElement(659, "input");
                builder.AddAttribute(660, "type", userRole == "BDM" ? "hidden" : "text");
                builder.AddAttribute(661, "class", "form-control " + (fieldErrors.ContainsKey("AmountInUsd") ? "is-invalid" : ""));
                builder.AddAttribute(662, "autocomplete", "off");
                // CalculateNewRecordAmountToUsd receives the raw amount text on each keystroke.
                builder.AddAttribute(663, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateNewRecordAmountToUsd(newProjectDetail, e.Value)));
                builder.AddAttribute(664, "value", BindConverter.FormatValue(newProjectDetail.AmountInUsd));
                builder.AddAttribute(665, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetail.AmountInUsd = value, newProjectDetail.AmountInUsd));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                if (fieldErrors.TryGetValue("AmountInUsd", out var amountError))
                {
                    builder.OpenElement(666, "div");
                    builder.AddAttribute(667, "class", "invalid-feedback");
                    builder.AddContent(668, amountError);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(669, "td");
                builder.OpenElement(670, "div");
                builder.AddAttribute(671, "class", "hour_width");
                builder.OpenElement(672, "input");
                // In hourly mode the amount is readonly and computed. For non-BDM users it is a
                // number input, while in the non-hourly branch above it is a text input.
                builder.AddAttribute(673, "type", userRole == "BDM" ? "hidden" : "number");
                builder.AddAttribute(674, "class", "form-control " + (fieldErrors.ContainsKey("AmountInUsd") ? "is-invalid" : "") + " ");
                builder.AddAttribute(675, "autocomplete", "off");
                // readonly keeps the computed amount from being typed over.
                builder.AddAttribute(676, "readonly");
                builder.AddAttribute(677, "value", BindConverter.FormatValue(newProjectDetail.AmountInUsd));
                builder.AddAttribute(678, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetail.AmountInUsd = value, newProjectDetail.AmountInUsd));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                if (fieldErrors.TryGetValue("AmountInUsd", out var amountError))
                {
                    builder.OpenElement(679, "div");
                    builder.AddAttribute(680, "class", "invalid-feedback");
                    builder.AddContent(681, amountError);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            // The actions cell holds the add and reset buttons of the entry row.
            builder.OpenElement(682, "td");
            builder.OpenElement(683, "div");
            builder.AddAttribute(684, "class", "d-flex gap-x-1");
            builder.OpenElement(685, "button");
            // AddNewRow is expected to validate newProjectDetail against fieldErrors before moving
            // it into projectsDetails.
            builder.AddAttribute(686, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewRow));
            builder.AddAttribute(687, "aria-label", "anchor");
            builder.AddAttribute(688, "href", "javascript:void(0);");
            builder.AddAttribute(689, "class", "btn btn-icon btn-wave waves-effect waves-light btn-sm bg-success-transparent btn-sm-badge");
            builder.AddMarkupContent(690, "<i class=\"ri-add-circle-line\"></i>");
            builder.CloseElement();
            builder.AddMarkupContent(691, "\n");
            builder.OpenElement(692, "a");
            builder.AddAttribute(693, "aria-label", "anchor");
            builder.AddAttribute(694, "href", "javascript:void(0);");
            builder.AddAttribute(695, "class", "btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light");
            // ResetModel is also wired to the eraser in the view modal's entry row, so it serves
            // both entry rows.
            builder.AddAttribute(696, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetModel));
            builder.AddMarkupContent(697, "<i class=\"ri-eraser-line\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Read/edit modal for one invoice loaded into invoiceById. Almost every input is disabled
        /// when invoiceById.status is true, so an approved invoice is read-only until it is
        /// unapproved. invoiceById and viewInvoiceClientDetail must be non-null on every render,
        /// even before any invoice is opened, because they are dereferenced without checks.
        /// </summary>
        private void RenderViewInvoiceModal(RenderTreeBuilder builder)
        {
            builder.OpenElement(780, "div");
            builder.AddAttribute(781, "class", "modal fade InvoiceViewModal");
            builder.AddAttribute(782, "id", "InvoiceViewModal");
            builder.OpenElement(783, "div");
            builder.AddAttribute(784, "class", "modal-dialog modal-dialog-centered modal-xl");
            builder.AddAttribute(785, "role", "document");
            builder.OpenElement(786, "div");
            builder.AddAttribute(787, "class", "modal-content tx-size-sm");
            // The header is static markup. Its × dismisses through Bootstrap and calls no handler,
            // unlike the create modal's ×.
            builder.AddMarkupContent(788, "<div class=\"modal-header\"><h5 class=\"mb-0\">Invoice</h5>\n<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button></div>\n");
            builder.OpenElement(789, "div");
            builder.AddAttribute(790, "class", "modal-body");
            builder.OpenElement(791, "div");
            builder.AddAttribute(792, "class", "row");
            builder.OpenElement(793, "div");
            builder.AddAttribute(794, "class", "col-xl-12");
            builder.OpenElement(795, "div");
            builder.AddAttribute(796, "class", "invoice_card");
            builder.OpenElement(797, "div");
            // The "InvoiceHtml" id marks the printable invoice body. DownloadInvoice may locate it
            // in the page by this id, so renaming it can break the download.
            builder.AddAttribute(798, "id", "InvoiceHtml");
            builder.AddMarkupContent(799, LogoMarkup);
            builder.OpenElement(800, "div");
            builder.AddAttribute(801, "class", "card-body");
            builder.OpenElement(802, "div");
            builder.AddAttribute(803, "class", "row gy-1");
            builder.OpenElement(804, "div");
            builder.AddAttribute(805, "class", "col-xl-12");
            builder.OpenElement(806, "div");
            builder.AddAttribute(807, "class", "row");
            builder.AddMarkupContent(808, BillingFromMarkup);
            builder.OpenElement(809, "div");
            builder.AddAttribute(810, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 ms-auto mt-sm-0 mt-3");
            // Billing-to is editable in the browser only while the invoice is unapproved. As in
            // the create modal, the edits are not bound back.
            builder.AddAttribute(811, "contenteditable", invoiceById.status ? "false" : "true");
            builder.OpenElement(812, "div");
            builder.AddAttribute(813, "class", "invoice_address");
            builder.AddMarkupContent(814, "<p class=\"invoice_billingTo\">Billing To:</p>\n");
            builder.OpenElement(815, "p");
            builder.AddAttribute(816, "class", "invoice_billingAddress");
            // These lines come from viewInvoiceClientDetail, not clientDetail, so the two modals
            // keep separate client details.
            builder.AddContent(817, viewInvoiceClientDetail.Name);
            builder.CloseElement();
            builder.AddMarkupContent(818, "\n");
            builder.OpenElement(819, "p");
            builder.AddAttribute(820, "class", "text-muted");
            builder.AddContent(821, viewInvoiceClientDetail.BillingAddress);
            builder.CloseElement();
            builder.AddMarkupContent(822, "\n");
            builder.OpenElement(823, "p");
            builder.AddAttribute(824, "class", "text-muted");
            builder.AddContent(825, viewInvoiceClientDetail.Country);
            builder.CloseElement();
            builder.AddMarkupContent(826, "\n");
            builder.OpenElement(827, "p");
            builder.AddAttribute(828, "class", "mb-1 text-muted");
            builder.AddContent(829, viewInvoiceClientDetail.Email);
            builder.CloseElement();
            builder.AddMarkupContent(830, "\n");
            builder.OpenElement(831, "p");
            builder.AddAttribute(832, "class", "text-muted");
            builder.AddContent(833, viewInvoiceClientDetail.PhoneNumber);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(834, "\n<div class=\"line_border\"></div>\n");

            builder.OpenElement(835, "div");
            builder.AddAttribute(836, "class", "col-xl-12");
            // Project ids are joined with single spaces after one "#". Distinct keeps the
            // first-seen order, so ids 7, 7 and 9 give "#7 9", and an empty list gives just "#".
            builder.OpenElement(837, "div");
            builder.AddAttribute(838, "class", "flexBox  Project_idLayout");
            // The rows' project ids are numbers, so they go into the markup as they are.
            builder.AddMarkupContent(839, "<div class=\"Project_id\"><p class=\"fw-semibold text-muted mb-1\">Project ID :</p>\n<p class=\"projectId_content mb-1\">#" + string.Join(" ", invoiceHtmlDataList.Select(p => p.projectId).Distinct()) + "</p></div>\n");
            builder.OpenElement(840, "div");
            builder.AddAttribute(841, "class", "Project_id");
            builder.AddMarkupContent(842, "<p class=\"fw-semibold text-muted mb-1\">Invoice ID :</p>\n");
            builder.OpenElement(843, "p");
            builder.AddAttribute(844, "class", "projectId_content mb-1");
            builder.AddContent(845, "# ");
            // "# " and the id are separate content frames, so only the id frame changes between
            // invoices.
            builder.AddContent(846, invoiceById.id);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(847, "\n");
            builder.OpenElement(848, "div");
            builder.AddAttribute(849, "class", "Project_id");
            builder.AddMarkupContent(850, "<p class=\"fw-semibold text-muted mb-1\">Date Issued :</p>\n");
            builder.OpenComponent<InputDate<DateTime>>(851);
            // Dates lock together with the rest of the invoice when it is approved.
            builder.AddAttribute(852, "disabled", invoiceById.status);
            builder.AddAttribute(853, "class", "projectId_content mb-1");
            builder.AddAttribute(854, "readonly", true);
            builder.AddComponentParameter(855, "Value", invoiceById.generatedDate);
            // ValueChanged writes straight into invoiceById, so the loaded invoice object itself
            // holds the edit.
            builder.AddComponentParameter(856, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => invoiceById.generatedDate = value));
            builder.AddComponentParameter(857, "ValueExpression", (Expression<Func<DateTime>>)(() => invoiceById.generatedDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(858, "\n");
            builder.OpenElement(859, "div");
            builder.AddAttribute(860, "class", "Project_id");
            builder.AddMarkupContent(861, "<p class=\"fw-semibold text-muted mb-1\">Due Date :</p>\n");
            builder.OpenComponent<InputDate<DateTime>>(862);
            builder.AddAttribute(863, "disabled", invoiceById.status);
            builder.AddAttribute(864, "class", "projectId_content mb-1");
            // The due date is editable only while the invoice is unapproved. Each change writes
            // invoiceById.dueDate.
            builder.AddComponentParameter(865, "Value", invoiceById.dueDate);
            builder.AddComponentParameter(866, "ValueChanged", EventCallback.Factory.Create<DateTime>(this, value => invoiceById.dueDate = value));
            builder.AddComponentParameter(867, "ValueExpression", (Expression<Func<DateTime>>)(() => invoiceById.dueDate));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(868, "\n<div class=\"line_border\"></div>\n");

            builder.OpenElement(869, "div");
            builder.AddAttribute(870, "class", "col-xl-12");
            builder.OpenElement(871, "div");
            builder.AddAttribute(872, "class", "checkbox_row");
            builder.OpenElement(873, "div");
            builder.AddAttribute(874, "class", "invoice_currencyBox d-flex justify-content-between gap-20 mt-2");
            builder.OpenElement(875, "div");
            builder.AddAttribute(876, "class", "filter-left d-flex gap-20");
            builder.OpenElement(877, "div");
            builder.AddAttribute(878, "class", "d-flex gap-x-2 align-items-center");
            builder.OpenElement(879, "div");
            builder.AddAttribute(880, "class", "invoice_checkbox");
            builder.OpenElement(881, "label");
            builder.AddAttribute(882, "class", "custom-control custom-checkbox mb-0");
            builder.OpenElement(883, "input");
            builder.AddAttribute(884, "disabled", invoiceById.status);
            builder.AddAttribute(885, "type", "checkbox");
            builder.AddAttribute(886, "class", "custom-control-input");
            builder.AddAttribute(887, "name", "example-checkbox1");
            builder.AddAttribute(888, "checked", BindConverter.FormatValue(ViewInvoiceShowModuleColumn));
            // ViewInvoiceShowModuleColumn is separate from the create modal's flag, so each table
            // keeps its own column choice.
            builder.AddAttribute(889, "onchange", EventCallback.Factory.CreateBinder(this, value => ViewInvoiceShowModuleColumn = value, ViewInvoiceShowModuleColumn));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.AddMarkupContent(890, "\n<span class=\"custom-control-label\"></span>\nShow Module Column\n");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(891, "\n");
            builder.OpenElement(892, "div");
            builder.AddAttribute(893, "class", "invoice_checkbox");
            builder.OpenElement(894, "label");
            builder.AddAttribute(895, "class", "custom-control custom-checkbox mb-0");
            builder.OpenElement(896, "input");
            builder.AddAttribute(897, "disabled", invoiceById.status);
            builder.AddAttribute(898, "type", "checkbox");
            builder.AddAttribute(899, "class", "custom-control-input");
            // CalculateTotalAmount runs on click, next to the checked binder for the same
            // checkbox. The totals are recomputed when switching between hourly and fixed amounts.
            builder.AddAttribute(900, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CalculateTotalAmount));
            builder.AddAttribute(901, "name", "example-checkbox2");
            builder.AddAttribute(902, "checked", BindConverter.FormatValue(ViewInvoiceShowHourlyColumns));
            builder.AddAttribute(903, "onchange", EventCallback.Factory.CreateBinder(this, value => ViewInvoiceShowHourlyColumns = value, ViewInvoiceShowHourlyColumns));
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.AddMarkupContent(904, "\n<span class=\"custom-control-label\"></span>\nShow Hourly Basis Invoice\n");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(905, "\n");
            builder.OpenElement(906, "div");
            builder.AddAttribute(907, "class", "d-flex gap-x-2 align-items-center invoice_radio");
            builder.AddMarkupContent(908, "<div><b>Currency Selection:</b></div>\n");
            builder.OpenElement(909, "div");
            builder.AddAttribute(910, "class", "invoice_radio_btn d-flex gap-x-2");
            // The radios here use their own name "viewInvoiceCurrency" so they do not share a
            // group with the create modal's "currency" radios, which are in the same page.
            foreach (string currency in viewInvoiceCurrencySymbols.Keys)
            {
                builder.OpenElement(911, "div");
                builder.AddAttribute(912, "class", "form-check");
                builder.OpenElement(913, "input");
                builder.AddAttribute(914, "disabled", invoiceById.status);
                builder.AddAttribute(915, "class", "form-check-input");
                builder.AddAttribute(916, "type", "radio");
                builder.AddAttribute(917, "name", "viewInvoiceCurrency");
                builder.AddAttribute(918, "id", "viewInvoiceCurrency" + currency);
                builder.AddAttribute(919, "value", currency);
                // OnViewInvoiceCurrencyChanged receives the chosen key as the event value.
                builder.AddAttribute(920, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnViewInvoiceCurrencyChanged));
                // The boolean is passed directly. The renderer emits "checked" only for true.
                builder.AddAttribute(921, "checked", ViewInvoiceSelectedCurrency == currency);
                builder.CloseElement();
                builder.AddMarkupContent(922, "\n");
                builder.OpenElement(923, "label");
                builder.AddAttribute(924, "class", "form-check-label");
                builder.AddAttribute(925, "for", "viewInvoiceCurrency" + currency);
                builder.AddContent(926, currency);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(927, "\n");
            builder.OpenElement(928, "div");
            builder.AddAttribute(929, "class", "filter-right d-flex gap-20");
            builder.OpenElement(930, "button");
            // Here Add New Row depends only on approval, not on isSaveBtnDisable as in the create
            // modal.
            builder.AddAttribute(931, "disabled", invoiceById.status);
            builder.AddAttribute(932, "href", "javascript:void");
            // ViewInvoiceAddNewRow is what this button calls. The entry row is rendered only while
            // IsViewInvoiceNewRowShow is true.
            builder.AddAttribute(933, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewInvoiceAddNewRow));
            builder.AddAttribute(934, "class", "btn btn-link action d-flex align-items-center gap-x");
            builder.AddMarkupContent(935, "<span class=\"text-underline text-semibold\">Add New Row</span>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(936, "\n");

            builder.OpenElement(937, "div");
            builder.AddAttribute(938, "class", "table-responsive theme_table invoice_table");
            builder.OpenElement(939, "table");
            builder.AddAttribute(940, "class", "table text-nowrap table-hover border table-bordered mb-0");
            builder.OpenElement(941, "thead");
            builder.OpenElement(942, "tr");
            builder.AddMarkupContent(943, "<th>ITEM</th>\n");
            builder.AddMarkupContent(944, "<th>MONTH</th>\n");
            builder.AddMarkupContent(945, "<th>PROJECT NAME</th>");
            if (ViewInvoiceShowModuleColumn)
            {
                builder.AddMarkupContent(946, "<th class>TASK/MODULE</th>");
            }
            if (ViewInvoiceShowHourlyColumns)
            {
                builder.AddMarkupContent(947, "<th class>HOURS/BILLED</th>\n");
                builder.AddMarkupContent(948, "<th class>HOURLY RATE</th>");
            }
            builder.AddMarkupContent(949, "<th>AMOUNT</th>\n");
            // actions-column marks this header, each row's action cell and the footer's last
            // cells, so a single CSS rule applies to the whole column.
            builder.AddMarkupContent(950, "<th class=\"actions-column\">ACTIONS</th>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(951, "\n");
            builder.OpenElement(952, "tbody");
            // Rows use 953 to 1086 and the entry row 1087 to 1237.
            RenderViewInvoiceRows(builder);
            if (IsViewInvoiceNewRowShow)
            {
                RenderViewInvoiceNewRow(builder);
            }
            builder.CloseElement();
            // 1238 follows the view entry row's range.
            builder.AddMarkupContent(1238, "\n");

            builder.OpenElement(1239, "tfoot");
            builder.OpenElement(1240, "tr");
            builder.AddMarkupContent(1241, "<td></td>\n");
            builder.AddMarkupContent(1242, "<td>Total </td>\n<td></td>");
            if (ViewInvoiceShowModuleColumn)
            {
                builder.AddMarkupContent(1243, "<td class></td>");
            }
            if (ViewInvoiceShowHourlyColumns)
            {
                builder.OpenElement(1244, "td");
                builder.AddAttribute(1245, "class");
                // Same F2 format as the create footer, so the decimal separator follows the
                // current culture.
                builder.AddContent(1246, TotalHoursBilledInViewInvoice.ToString("F2"));
                builder.CloseElement();
                builder.AddMarkupContent(1247, "\n<td class></td>");
            }
            builder.OpenElement(1248, "td");
            AddAuthorizeView(builder, 1249, "IsAdminPMHOD", context => b =>
            {
                b.OpenElement(1252, "span");
                b.AddAttribute(1253, "class", "border p-0");
                // The symbol is looked up with TryGetValue, so a missing or unknown currency shows
                // the amount without a symbol rather than throwing.
                if (ViewInvoiceSelectedCurrency != null && viewInvoiceCurrencySymbols.TryGetValue(ViewInvoiceSelectedCurrency, out var symbol))
                {
                    b.AddContent(1254, symbol);
                }
                b.CloseElement();
                // The amount is shown even when no symbol was found, so the span before it may be
                // empty.
                b.AddContent(1255, TotalAmountInUSDInViewInvoice.ToString("F2"));
            });
            builder.CloseElement();
            // The last blank cell sits under ACTIONS and carries the same column class.
            builder.AddMarkupContent(1256, "\n<td class=\"actions-column\"></td>");
            builder.CloseElement();
            builder.AddMarkupContent(1257, "\n");

            builder.OpenElement(1258, "tr");
            builder.AddMarkupContent(1259, "<td></td>\n");
            builder.AddMarkupContent(1260, "<td>GST %</td>\n");
            builder.OpenElement(1261, "td");
            builder.OpenElement(1262, "div");
            builder.AddAttribute(1263, "class", "hour_width");
            builder.OpenElement(1264, "input");
            // The GST rate locks with the rest of the invoice once it is approved.
            builder.AddAttribute(1265, "disabled", invoiceById.status);
            builder.AddAttribute(1266, "type", "number");
            builder.AddAttribute(1267, "id", "gstRate");
            builder.AddAttribute(1268, "min", "0");
            builder.AddAttribute(1269, "max", "100");
            builder.AddAttribute(1270, "class", "form-control");
            builder.AddAttribute(1271, "step", "0.01");
            builder.AddAttribute(1272, "name", "GstRate");
            builder.AddAttribute(1273, "placeholder", "GST%");
            // The GST rate is bound on every keystroke with the invariant culture, so "." is
            // always the decimal separator whatever the browser locale.
            builder.AddAttribute(1274, "value", BindConverter.FormatValue(ViewInvoiceGSTRate, CultureInfo.InvariantCulture));
            builder.AddAttribute(1275, "oninput", EventCallback.Factory.CreateBinder(this, value => ViewInvoiceGSTRate = value, ViewInvoiceGSTRate, CultureInfo.InvariantCulture));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            if (ViewInvoiceShowModuleColumn)
            {
                builder.AddMarkupContent(1276, "<td class></td>");
            }
            if (ViewInvoiceShowHourlyColumns)
            {
                builder.AddMarkupContent(1277, "<td class></td>\n<td class></td>");
            }
            builder.OpenElement(1278, "td");
            AddAuthorizeView(builder, 1279, "IsAdminPMHOD", context => b =>
            {
                b.OpenElement(1282, "span");
                // CalculatedGST is added as content without a format string.
                b.AddContent(1283, CalculatedGST);
                b.CloseElement();
            });
            builder.CloseElement();
            builder.AddMarkupContent(1284, "\n<td class=\"actions-column\"></td>");
            builder.CloseElement();
            builder.AddMarkupContent(1285, "\n");

            builder.OpenElement(1286, "tr");
            builder.AddAttribute(1287, "class", "GrandTotal");
            // Same colspan rule as the create modal: 3, plus 1 for module, plus 2 for hourly
            // columns.
            if (ViewInvoiceShowModuleColumn && ViewInvoiceShowHourlyColumns)
            {
                builder.AddMarkupContent(1288, "<td colspan=\"6\" class=\"text-bold text-center\">Grand Total</td>");
            }
            else if (ViewInvoiceShowModuleColumn)
            {
                builder.AddMarkupContent(1289, "<td colspan=\"4\" class=\"text-bold text-center\">Grand Total</td>");
            }
            else if (ViewInvoiceShowHourlyColumns)
            {
                builder.AddMarkupContent(1290, "<td colspan=\"5\" class=\"text-bold text-center\">Grand Total</td>");
            }
            else
            {
                builder.AddMarkupContent(1291, "<td colspan=\"3\" class=\"text-bold text-center\">Grand Total</td>");
            }
            builder.OpenElement(1292, "td");
            // The cell carries its own id, "GrandtotalCol", next to the colspan that covers AMOUNT
            // and ACTIONS.
            builder.AddAttribute(1293, "id", "GrandtotalCol");
            builder.AddAttribute(1294, "colspan", "2");
            builder.AddAttribute(1295, "class", "text-bold");
            AddAuthorizeView(builder, 1296, "IsAdminPMHOD", context => b =>
            {
                b.OpenElement(1299, "span");
                // The grand total looks the symbol up in currencySymbols, while the total row
                // above uses viewInvoiceCurrencySymbols. The two dictionaries must share keys for
                // both rows to show a symbol.
                if (!string.IsNullOrEmpty(ViewInvoiceSelectedCurrency) && currencySymbols.TryGetValue(ViewInvoiceSelectedCurrency, out var symbol))
                {
                    b.AddContent(1300, symbol);
                }
                // ViewInvoiceGrandTotal is shown with its own ToString and is added even when no
                // symbol was found.
                b.AddContent(1301, ViewInvoiceGrandTotal);
                b.CloseElement();
            });
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // These closes end the grand-total row, tfoot, table, table wrapper, column, row and
            // card body, in that order.
            builder.CloseElement();
            builder.AddMarkupContent(1302, "\n\n");

            builder.OpenElement(1303, "div");
            builder.AddAttribute(1304, "class", "card-footer text-end");
            builder.OpenElement(1305, "div");
            builder.AddAttribute(1306, "class", "bottom_box");
            builder.AddMarkupContent(1307, BankDetailsMarkup);
            builder.OpenElement(1308, "div");
            builder.AddAttribute(1309, "class", "rightBtns");
            // Cancel is markup only and calls no handler, so whatever was typed stays in the view
            // fields.
            builder.AddMarkupContent(1310, "<button data-bs-dismiss=\"modal\" aria-label=\"Close\" class=\"btn btn-sm btn-light\">Cancel</button>\n");
            builder.OpenElement(1311, "button");
            // Update is disabled once approved, so an approved invoice can only be changed after
            // unapproving it.
            builder.AddAttribute(1312, "disabled", invoiceById.status);
            // UpdateInvoice is the handler for this button.
            builder.AddAttribute(1313, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateInvoice));
            builder.AddAttribute(1314, "class", "btn btn-sm btn-primary ");
            builder.AddContent(1315, "Update");
            builder.CloseElement();
            builder.AddMarkupContent(1316, "\n");
            AddAuthorizeView(builder, 1317, "IsAdminPMHOD", context => b =>
            {
                // Download is offered only for approved invoices. The lock button flips approval
                // using the negated current flag, and its label names the state it will switch to.
                if (invoiceById.status)
                {
                    b.OpenElement(1320, "button");
                    // DownloadInvoice receives the loaded invoice's clientName.
                    b.AddAttribute(1321, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => DownloadInvoice(invoiceById.clientName)));
                    b.AddAttribute(1322, "class", "btn btn-sm btn-success m-2");
                    b.AddContent(1323, "Download");
                    b.CloseElement();
                }
                b.OpenElement(1324, "button");
                // Like the row's lock, this button reads invoiceById.status when clicked and
                // passes the opposite value.
                b.AddAttribute(1325, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => LockInvoice(invoiceById.id, !invoiceById.status)));
                b.AddAttribute(1326, "class", "btn btn-sm btn-secondary lock_btn");
                // The label names the next state: status true shows "UnApproved", status false
                // shows "Approved".
                b.AddContent(1327, invoiceById.status ? "UnApproved" : "Approved");
                b.CloseElement();
            });
            // These closes unwind the buttons box, bottom box and card footer, then the
            // InvoiceHtml div, so the footer with its buttons lies inside that div. They go on
            // through invoice_card, the column, the row, modal-body, modal-content, the dialog and
            // the modal root.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds one row per item of invoiceHtmlDataList, which is enumerated without a null check
        /// and so must always be set.
        /// </summary>
        private void RenderViewInvoiceRows(RenderTreeBuilder builder)
        {
            // Rows come from invoiceHtmlDataList, and the index keys the errors in
            // ViewInvoicefieldErrors the same way as in the create table.
            foreach (var projectDetail in invoiceHtmlDataList.Select((value, i) => new { Value = value, Index = i }))
            {
                builder.OpenElement(953, "tr");
                builder.OpenElement(954, "td");
                builder.AddContent(955, projectDetail.Index + 1);
                builder.CloseElement();
                builder.AddMarkupContent(956, "\n");
                builder.OpenElement(957, "td");
                builder.AddContent(958, projectDetail.Value.monthYear);
                builder.CloseElement();
                builder.AddMarkupContent(959, "\n");

                builder.OpenElement(960, "td");
                builder.OpenElement(961, "div");
                builder.OpenElement(962, "input");
                // ClearViewInvoiceValidationError receives the name text and the row's position on
                // each keystroke, using the view table's own error dictionary.
                builder.AddAttribute(963, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ClearViewInvoiceValidationError(e.Value?.ToString(), projectDetail.Index)));
                builder.AddAttribute(964, "disabled", invoiceById.status);
                builder.AddAttribute(965, "type", "text");
                builder.AddAttribute(966, "id", "projectNameInput_" + projectDetail.Index);
                builder.AddAttribute(967, "class", "form-control project_control " + (ViewInvoicefieldErrors.ContainsKey($"projectName_{projectDetail.Index}") ? "is-invalid" : ""));
                builder.AddAttribute(968, "placeholder", "project");
                builder.AddAttribute(969, "autocomplete", "off");
                builder.AddAttribute(970, "value", BindConverter.FormatValue(projectDetail.Value.projectName));
                builder.AddAttribute(971, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.projectName = value, projectDetail.Value.projectName));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                if (ViewInvoicefieldErrors.TryGetValue($"projectName_{projectDetail.Index}", out var projectNameError))
                {
                    builder.OpenElement(972, "div");
                    builder.AddAttribute(973, "class", "invalid-feedback");
                    builder.AddContent(974, projectNameError);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();

                if (ViewInvoiceShowModuleColumn)
                {
                    builder.OpenElement(975, "td");
                    builder.AddAttribute(976, "class");
                    builder.OpenElement(977, "div");
                    builder.OpenElement(978, "input");
                    builder.AddAttribute(979, "disabled", invoiceById.status);
                    builder.AddAttribute(980, "type", "text");
                    builder.AddAttribute(981, "id", "projectModuleInput_" + projectDetail.Index);
                    builder.AddAttribute(982, "class", "form-control form-control module_control ");
                    builder.AddAttribute(983, "placeholder", "projectModule");
                    builder.AddAttribute(984, "autocomplete", "off");
                    builder.AddAttribute(985, "value", BindConverter.FormatValue(projectDetail.Value.module));
                    builder.AddAttribute(986, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.module = value, projectDetail.Value.module));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }

                if (ViewInvoiceShowHourlyColumns)
                {
                    builder.OpenElement(987, "td");
                    builder.AddAttribute(988, "class");
                    builder.OpenElement(989, "div");
                    builder.AddAttribute(990, "class", "hour_width");
                    builder.OpenElement(991, "input");
                    builder.AddAttribute(992, "disabled", invoiceById.status);
                    builder.AddAttribute(993, "type", "text");
                    builder.AddAttribute(994, "class", "form-control " + (ViewInvoicefieldErrors.ContainsKey($"HoursBilled_{projectDetail.Index}") ? "is-invalid" : ""));
                    builder.AddAttribute(995, "id", "HoursBilled_" + projectDetail.Index);
                    builder.AddAttribute(996, "placeholder", "Billed hours");
                    // The hours box calls the same CalculateHoursBilledAmountToUsd as the create
                    // table, with this row's item and position.
                    builder.AddAttribute(997, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateHoursBilledAmountToUsd(projectDetail.Value, e.Value, projectDetail.Index)));
                    // Hours have a plain value with no binder. The row changes only through
                    // CalculateHoursBilledAmountToUsd, which writes hourBilled itself.
                    builder.AddAttribute(998, "value", projectDetail.Value.hourBilled);
                    builder.AddAttribute(999, "autocomplete", "off");
                    builder.CloseElement();
                    if (ViewInvoicefieldErrors.TryGetValue($"HoursBilled_{projectDetail.Index}", out var hoursBilledError))
                    {
                        builder.OpenElement(1000, "div");
                        builder.AddAttribute(1001, "class", "invalid-feedback");
                        builder.AddContent(1002, hoursBilledError);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(1003, "\n");
                    // ViewInvoiceHourlyRateCell and ViewInvoiceHiddenHourlyRateCell supply the two
                    // rate fragments, in the same pattern as the create table.
                    AddAuthorizeView(builder, 1004, "IsAdminPMHOD", ViewInvoiceHourlyRateCell(projectDetail.Value, projectDetail.Index));
                    builder.AddMarkupContent(1024, "\n");
                    AddAuthorizeView(builder, 1025, "IsBDM", ViewInvoiceHiddenHourlyRateCell(projectDetail.Value, projectDetail.Index));
                }

                if (!ViewInvoiceShowHourlyColumns)
                {
                    builder.OpenElement(1045, "td");
                    builder.OpenElement(1046, "div");
                    builder.AddAttribute(1047, "class", "hour_width");
                    builder.OpenElement(1048, "input");
                    builder.AddAttribute(1049, "disabled", invoiceById.status);
                    // BDM users get a hidden amount field here too, chosen by the userRole string
                    // rather than by a policy.
                    builder.AddAttribute(1050, "type", userRole == "BDM" ? "hidden" : "text");
                    builder.AddAttribute(1051, "class", "form-control amount_width " + (ViewInvoicefieldErrors.ContainsKey($"AmountInUsd_{projectDetail.Index}") ? "is-invalid" : ""));
                    builder.AddAttribute(1052, "id", "AmountInUSD_" + projectDetail.Index);
                    builder.AddAttribute(1053, "placeholder", "Amount");
                    // CalculateAmountToUsd is the same handler as in the create table.
                    builder.AddAttribute(1054, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateAmountToUsd(projectDetail.Value, e.Value, projectDetail.Index)));
                    builder.AddAttribute(1055, "autocomplete", "off");
                    builder.AddAttribute(1056, "value", BindConverter.FormatValue(projectDetail.Value.AmountInUsd));
                    builder.AddAttribute(1057, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.AmountInUsd = value, projectDetail.Value.AmountInUsd));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    if (ViewInvoicefieldErrors.TryGetValue($"AmountInUsd_{projectDetail.Index}", out var amountError))
                    {
                        builder.OpenElement(1058, "div");
                        builder.AddAttribute(1059, "class", "invalid-feedback");
                        builder.AddContent(1060, amountError);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(1061, "td");
                    builder.OpenElement(1062, "div");
                    builder.AddAttribute(1063, "class", "hour_width");
                    builder.OpenElement(1064, "input");
                    builder.AddAttribute(1065, "disabled", invoiceById.status);
                    builder.AddAttribute(1066, "type", userRole == "BDM" ? "hidden" : "text");
                    builder.AddAttribute(1067, "class", "form-control amount_width " + (ViewInvoicefieldErrors.ContainsKey($"AmountInUsd_{projectDetail.Index}") ? "is-invalid" : ""));
                    builder.AddAttribute(1068, "id", "AmountInUSD_" + projectDetail.Index);
                    builder.AddAttribute(1069, "placeholder", "Amount");
                    // readonly keeps the computed amount from being typed over.
                    builder.AddAttribute(1070, "readonly");
                    builder.AddAttribute(1071, "autocomplete", "off");
                    builder.AddAttribute(1072, "value", BindConverter.FormatValue(projectDetail.Value.AmountInUsd));
                    builder.AddAttribute(1073, "onchange", EventCallback.Factory.CreateBinder(this, value => projectDetail.Value.AmountInUsd = value, projectDetail.Value.AmountInUsd));
                    builder.SetUpdatesAttributeName("value");
                    builder.CloseElement();
                    if (ViewInvoicefieldErrors.TryGetValue($"AmountInUsd_{projectDetail.Index}", out var amountError))
                    {
                        builder.OpenElement(1074, "div");
                        builder.AddAttribute(1075, "class", "invalid-feedback");
                        builder.AddContent(1076, amountError);
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }

                builder.OpenElement(1077, "td");
                builder.AddAttribute(1078, "class", "actions-column");
                builder.OpenElement(1079, "button");
                // Row deletion follows approval: the button is disabled while invoiceById.status
                // is true.
                builder.AddAttribute(1080, "disabled", invoiceById.status);
                builder.AddAttribute(1081, "aria-label", "anchor");
                builder.AddAttribute(1082, "href", "javascript:void(0);");
                builder.AddAttribute(1083, "id", "invoiceDelete");
                // Row deletion is blocked for approved invoices through the disabled attribute.
                builder.AddAttribute(1084, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteRowFromViewInvoice(projectDetail.Value)));
                builder.AddAttribute(1085, "class", "btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge");
                builder.AddMarkupContent(1086, "<i class=\"ri-delete-bin-line\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        /// <summary>
        /// Entry row for adding a line to an existing invoice. It uses newProjectDetailViewInvoice
        /// and validationErrors. The hours and rate handlers are the same ones the create entry row
        /// uses, applied to the other model.
        /// </summary>
        private void RenderViewInvoiceNewRow(RenderTreeBuilder builder)
        {
            // One past the existing rows: with five rows, the entry row shows 6.
            builder.OpenElement(1087, "tr");
            builder.AddAttribute(1088, "class", "hidePrint");
            builder.OpenElement(1089, "td");
            builder.AddContent(1090, invoiceHtmlDataList.Count + 1);
            builder.CloseElement();
            builder.AddMarkupContent(1091, "\n\n");

            builder.OpenElement(1092, "td");
            builder.OpenElement(1093, "input");
            // The month text goes to ClearNewViewInvoiceValidationErrorForMonth on each keystroke.
            // These keys live in validationErrors, separate from fieldErrors.
            builder.AddAttribute(1094, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ClearNewViewInvoiceValidationErrorForMonth(e.Value.ToString())));
            builder.AddAttribute(1095, "disabled", invoiceById.status);
            builder.AddAttribute(1096, "type", "text");
            builder.AddAttribute(1097, "name", "ProjectMonths");
            builder.AddAttribute(1098, "class", "form-control " + (validationErrors.ContainsKey("monthYear") ? "is-invalid" : ""));
            builder.AddAttribute(1099, "placeholder", "Project Month");
            builder.AddAttribute(1100, "autocomplete", "off");
            builder.AddAttribute(1101, "value", BindConverter.FormatValue(newProjectDetailViewInvoice.monthYear));
            builder.AddAttribute(1102, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetailViewInvoice.monthYear = value, newProjectDetailViewInvoice.monthYear));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            if (validationErrors.TryGetValue("monthYear", out var monthError))
            {
                builder.OpenElement(1103, "div");
                builder.AddAttribute(1104, "class", "invalid-feedback");
                builder.AddContent(1105, monthError);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(1106, "\n");

            builder.OpenElement(1107, "td");
            builder.OpenElement(1108, "input");
            builder.AddAttribute(1109, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => ClearNewViewInvoiceValidationErrorForProject(e.Value.ToString())));
            builder.AddAttribute(1110, "disabled", invoiceById.status);
            builder.AddAttribute(1111, "type", "text");
            builder.AddAttribute(1112, "name", "Project Name");
            builder.AddAttribute(1113, "class", "form-control " + (validationErrors.ContainsKey("projectName") ? "is-invalid" : ""));
            builder.AddAttribute(1114, "placeholder", "project");
            builder.AddAttribute(1115, "autocomplete", "off");
            builder.AddAttribute(1116, "value", BindConverter.FormatValue(newProjectDetailViewInvoice.projectName));
            builder.AddAttribute(1117, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetailViewInvoice.projectName = value, newProjectDetailViewInvoice.projectName));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            if (validationErrors.TryGetValue("projectName", out var projectError))
            {
                builder.OpenElement(1118, "div");
                builder.AddAttribute(1119, "class", "invalid-feedback");
                builder.AddContent(1120, projectError);
                builder.CloseElement();
            }
            builder.CloseElement();

            if (ViewInvoiceShowModuleColumn)
            {
                builder.OpenElement(1121, "td");
                builder.AddAttribute(1122, "class");
                builder.OpenElement(1123, "input");
                builder.AddAttribute(1124, "disabled", invoiceById.status);
                builder.AddAttribute(1125, "type", "text");
                builder.AddAttribute(1126, "name", "Module");
                builder.AddAttribute(1127, "class", "form-control");
                builder.AddAttribute(1128, "placeholder", "Module");
                builder.AddAttribute(1129, "autocomplete", "off");
                builder.AddAttribute(1130, "value", BindConverter.FormatValue(newProjectDetailViewInvoice.module));
                builder.AddAttribute(1131, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetailViewInvoice.module = value, newProjectDetailViewInvoice.module));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.CloseElement();
            }

            if (ViewInvoiceShowHourlyColumns)
            {
                builder.OpenElement(1132, "td");
                builder.AddAttribute(1133, "class");
                builder.OpenElement(1134, "div");
                builder.AddAttribute(1135, "class", "hour_width");
                builder.OpenElement(1136, "input");
                builder.AddAttribute(1137, "disabled", invoiceById.status);
                builder.AddAttribute(1138, "type", "text");
                builder.AddAttribute(1139, "min", "0");
                builder.AddAttribute(1140, "name", "FixedHour");
                builder.AddAttribute(1141, "class", "form-control " + (validationErrors.ContainsKey("HourBilled") ? "is-invalid" : ""));
                builder.AddAttribute(1142, "placeholder", "fixedHour");
                // The same handler as the create entry row, fed newProjectDetailViewInvoice
                // instead of newProjectDetail.
                builder.AddAttribute(1143, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateNewRecordHoursBilledAmountToUsd(newProjectDetailViewInvoice, e.Value)));
                builder.AddAttribute(1144, "autocomplete", "off");
                builder.AddAttribute(1145, "value", BindConverter.FormatValue(newProjectDetailViewInvoice.hourBilled));
                builder.AddAttribute(1146, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetailViewInvoice.hourBilled = value, newProjectDetailViewInvoice.hourBilled));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                if (validationErrors.TryGetValue("HourBilled", out var hourBilledError))
                {
                    builder.OpenElement(1147, "div");
                    builder.AddAttribute(1148, "class", "invalid-feedback");
                    builder.AddContent(1149, hourBilledError);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(1150, "\n");
                AddAuthorizeView(builder, 1151, "IsAdminPMHOD", context => b =>
                {
                    b.OpenElement(1154, "td");
                    b.AddAttribute(1155, "class");
                    b.OpenElement(1156, "div");
                    b.AddAttribute(1157, "class", "hour_width");
                    b.OpenElement(1158, "input");
                    b.AddAttribute(1159, "disabled", invoiceById.status);
                    b.AddAttribute(1160, "class", "form-control " + (validationErrors.ContainsKey("HourlyRate") ? "is-invalid" : ""));
                    b.AddAttribute(1161, "placeholder", "fixedHour");
                    b.AddAttribute(1162, "autocomplete", "off");
                    // The rate goes to the same handler as in the create entry row, applied to the
                    // view model.
                    b.AddAttribute(1163, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateNewRecordHourlyRateAmountToUsd(newProjectDetailViewInvoice, e.Value)));
                    b.AddAttribute(1164, "value", BindConverter.FormatValue(newProjectDetailViewInvoice.hourlyRate));
                    b.AddAttribute(1165, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetailViewInvoice.hourlyRate = value, newProjectDetailViewInvoice.hourlyRate));
                    b.SetUpdatesAttributeName("value");
                    b.CloseElement();
                    if (validationErrors.TryGetValue("HourlyRate", out var rateError))
                    {
                        b.OpenElement(1166, "div");
                        b.AddAttribute(1167, "class", "invalid-feedback");
                        b.AddContent(1168, rateError);
                        b.CloseElement();
                    }
                    b.CloseElement();
                    b.CloseElement();
                });
                AddAuthorizeView(builder, 1169, "IsBDM", context => b =>
                {
                    b.OpenElement(1172, "td");
                    b.AddAttribute(1173, "class");
                    b.OpenElement(1174, "div");
                    b.AddAttribute(1175, "class", "hour_width");
                    b.OpenElement(1176, "input");
                    // disabled takes no value here, so the BDM copy is disabled even for an
                    // unapproved invoice.
                    b.AddAttribute(1177, "disabled");
                    b.AddAttribute(1178, "type", "hidden");
                    b.AddAttribute(1179, "class", "form-control " + (validationErrors.ContainsKey("HourlyRate") ? "is-invalid" : ""));
                    b.AddAttribute(1180, "placeholder", "fixedHour");
                    b.AddAttribute(1181, "autocomplete", "off");
                    b.AddAttribute(1182, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateNewRecordHourlyRateAmountToUsd(newProjectDetailViewInvoice, e.Value)));
                    b.AddAttribute(1183, "value", BindConverter.FormatValue(newProjectDetailViewInvoice.hourlyRate));
                    b.AddAttribute(1184, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetailViewInvoice.hourlyRate = value, newProjectDetailViewInvoice.hourlyRate));
                    b.SetUpdatesAttributeName("value");
                    b.CloseElement();
                    if (validationErrors.TryGetValue("HourlyRate", out var rateError))
                    {
                        b.OpenElement(1185, "div");
                        b.AddAttribute(1186, "class", "invalid-feedback");
                        b.AddContent(1187, rateError);
                        b.CloseElement();
                    }
                    b.CloseElement();
                    b.CloseElement();
                });
            }

            if (!ViewInvoiceShowHourlyColumns)
            {
                builder.OpenElement(1188, "td");
                builder.OpenElement(1189, "div");
                builder.AddAttribute(1190, "class", "hour_width");
                builder.OpenElement(1191, "input");
                builder.AddAttribute(1192, "disabled", invoiceById.status);
                builder.AddAttribute(1193, "type", userRole == "BDM" ? "hidden" : "text");
                builder.AddAttribute(1194, "class", "form-control amount_width " + (validationErrors.ContainsKey("AmountInUsd") ? "is-invalid" : ""));
                builder.AddAttribute(1195, "min", "0");
                builder.AddAttribute(1196, "autocomplete", "off");
                // CalculateNewRecordAmountToUsd receives the raw amount text for the view model on
                // each keystroke.
                builder.AddAttribute(1197, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CalculateNewRecordAmountToUsd(newProjectDetailViewInvoice, e.Value)));
                builder.AddAttribute(1198, "value", BindConverter.FormatValue(newProjectDetailViewInvoice.AmountInUsd));
                builder.AddAttribute(1199, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetailViewInvoice.AmountInUsd = value, newProjectDetailViewInvoice.AmountInUsd));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                if (validationErrors.TryGetValue("AmountInUsd", out var amountError))
                {
                    builder.OpenElement(1200, "div");
                    builder.AddAttribute(1201, "class", "invalid-feedback");
                    builder.AddContent(1202, amountError);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(1203, "td");
                builder.OpenElement(1204, "div");
                builder.AddAttribute(1205, "class", "hour_width");
                builder.OpenElement(1206, "input");
                builder.AddAttribute(1207, "disabled", invoiceById.status);
                builder.AddAttribute(1208, "type", userRole == "BDM" ? "hidden" : "text");
                builder.AddAttribute(1209, "class", "form-control amount_width " + (validationErrors.ContainsKey("AmountInUsd") ? "is-invalid" : ""));
                builder.AddAttribute(1210, "min", "0");
                builder.AddAttribute(1211, "autocomplete", "off");
                builder.AddAttribute(1212, "readonly");
                builder.AddAttribute(1213, "value", BindConverter.FormatValue(newProjectDetailViewInvoice.AmountInUsd));
                builder.AddAttribute(1214, "onchange", EventCallback.Factory.CreateBinder(this, value => newProjectDetailViewInvoice.AmountInUsd = value, newProjectDetailViewInvoice.AmountInUsd));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                if (validationErrors.TryGetValue("AmountInUsd", out var amountError))
                {
                    builder.OpenElement(1215, "div");
                    builder.AddAttribute(1216, "class", "invalid-feedback");
                    builder.AddContent(1217, amountError);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(1218, "td");
            builder.AddAttribute(1219, "class", "actions-column");
            builder.OpenElement(1220, "div");
            builder.AddAttribute(1221, "class", "d-flex gap-x-1");
            builder.OpenElement(1222, "button");
            builder.AddAttribute(1223, "disabled", invoiceById.status);
            // AddNewRowInViewInvoice is what this button calls.
            builder.AddAttribute(1224, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewRowInViewInvoice));
            // The type is submit, but no form is rendered around it, so only the click handler
            // acts.
            builder.AddAttribute(1225, "type", "submit");
            builder.AddAttribute(1226, "aria-label", "anchor");
            builder.AddAttribute(1227, "href", "javascript:void(0);");
            builder.AddAttribute(1228, "class", "actions-column btn btn-icon btn-wave waves-effect waves-light btn-sm bg-success-transparent btn-sm-badge");
            builder.AddMarkupContent(1229, "<i class=\"ri-add-circle-line\"></i>");
            builder.CloseElement();
            builder.AddMarkupContent(1230, "\n");
            builder.OpenElement(1231, "button");
            builder.AddAttribute(1232, "disabled", invoiceById.status);
            builder.AddAttribute(1233, "aria-label", "anchor");
            builder.AddAttribute(1234, "href", "javascript:void(0);");
            builder.AddAttribute(1235, "class", "actions-column btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light");
            // The eraser calls ResetModel, the same handler as the create entry row's eraser.
            builder.AddAttribute(1236, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ResetModel));
            builder.AddMarkupContent(1237, "<i class=\"ri-eraser-line\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Confirmation dialog. Yes calls DeleteInvoice for the id stored by SetSelectedInvoiceId
        /// when the row's delete icon was clicked, and data-bs-dismiss closes the dialog at the
        /// same time.
        /// </summary>
        private void RenderDeleteModal(RenderTreeBuilder builder)
        {
            // This id matches the data-bs-target of both delete icons in the list rows.
            builder.OpenElement(1329, "div");
            builder.AddAttribute(1330, "class", "modal fade");
            builder.AddAttribute(1331, "id", "DeleteModal");
            builder.OpenElement(1332, "div");
            builder.AddAttribute(1333, "class", "modal-dialog modal-dialog-centered text-center");
            builder.AddAttribute(1334, "role", "document");
            builder.OpenElement(1335, "div");
            builder.AddAttribute(1336, "class", "modal-content tx-size-sm");
            builder.OpenElement(1337, "div");
            builder.AddAttribute(1338, "class", "modal-body text-center p-4 pb-5");
            // The × dismisses through Bootstrap and calls no handler, so the id stored by
            // SetSelectedInvoiceId stays set.
            builder.AddMarkupContent(1339, "<button aria-label=\"Close\" class=\"btn-close position-absolute\" data-bs-dismiss=\"modal\"><span aria-hidden=\"true\">&times;</span></button>\n<i class=\"icon icon-close fs-70 text-danger lh-1 my-5 d-inline-block\"></i>\n");
            builder.AddMarkupContent(1340, "<h4 class=\"text-danger\">Are you sure you want to delete?</h4>\n");
            builder.AddMarkupContent(1341, "<p class=\"mg-b-20 mg-x-20\">Do you Really want to delete this invoice?</p>\n");
            builder.OpenElement(1342, "button");
            builder.AddAttribute(1343, "aria-label", "Close");
            builder.AddAttribute(1344, "class", "btn btn-danger pd-x-25");
            builder.AddAttribute(1345, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteInvoice));
            builder.AddAttribute(1346, "data-bs-dismiss", "modal");
            builder.AddMarkupContent(1347, "\nYes\n");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
