/*
 * Renders a fixed trainee profile page as raw HTML. The page has a left column with identity,
 * quick actions, award images and skill badges, and a right column of report, feedback and project
 * tables. It also has an offcanvas feedback panel that Bootstrap keeps closed until a button opens
 * it. All content comes from the constants and static tuple arrays of this class, and nothing is
 * loaded or bound. BuildRenderTree calls ProfileColumn and DetailsColumn, and those call card
 * builders that turn each array into table rows with Select and string.Join and splice them into
 * raw string templates. The panel and the action buttons open through Bootstrap data-bs attributes
 * rather than Blazor event handlers.
 */
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RenbeNor.Pages.Common.MyProfile
{
    /// <summary>
    /// The page is reachable at /traineeprofile only when the named authorization policy succeeds
    /// for the current user. It is rendered inside the given layout component.
    /// </summary>
    [Authorize(Policy = "IsAdminPMHODTL")]
    [Layout(typeof(RenbeNor.Layout.Manager._managerLayout))]
    [Route("/traineeprofile")]
    public class TraineeProfile : ComponentBase
    {
        /// <summary>
        /// Interpolated into the profile header and into the title of the last card in
        /// DetailsColumn.
        /// </summary>
        private const string TraineeName = "Sam";
        /// <summary>
        /// Used by FeedbackRow, so every monthly and on-roll feedback row shows this same mentor.
        /// </summary>
        private const string MentorName = "Morgan Lee";
        /// <summary>
        /// Like MentorName, this fills the skill set cell of every feedback row from FeedbackRow.
        /// It is not tied to the entries in Skills.
        /// </summary>
        private const string SkillSet = "#C, DotNet, Blazor";

        /// <summary>
        /// Each entry is used as an image file name by ProfileColumn. Adding a name here therefore
        /// needs a matching .png in the awards image folder, or the image will not load.
        /// </summary>
        private static readonly string[] Awards =
        {
            "appreciation", "gold", "trophy", "diamond", "low-performance", "pip", "attendance"
        };

        /// <summary>
        /// ProfileColumn turns each entry into one badge, in array order.
        /// </summary>
        private static readonly string[] Skills =
        {
            "Cloud computing", "Data analysis", "DevOps", "Machine learning", "Programming", "Security",
            "Python", "JavaScript", "Ruby", "PowerShell", "Statistics", "SQL"
        };

        /// <summary>
        /// Each tuple becomes one table row in YearlyReportCard, with the elements in the order of
        /// the table's columns. The hour values are plain text and are never parsed or summed.
        /// </summary>
        private static readonly (string Month, string Upwork, string FixedBilling, string NonBillable, string Productive, string Potential)[] YearlyReport =
        {
            ("October (2023)", "60:00", "60:00", "12:00", "60:00", "190:00"),
            ("November (2023)", "60:00", "60:00", "12:00", "60:00", "110:00"),
            ("December (2023)", "78:00", "20:00", "20:00", "98:00", "180:00"),
            ("January (2024)", "10:00", "10:00", "20:00", "30:00", "120:00"),
            ("February (2024)", "50:00", "10:00", "60:00", "60:00", "160:00"),
            ("March (2024)", "50:00", "10:00", "60:00", "30:00", "140:00"),
        };

        /// <summary>
        /// Each pair becomes one row of the monthly feedback table. Performance goes into the third
        /// column through FeedbackRow.
        /// </summary>
        private static readonly (string Assessment, string Performance)[] MonthlyFeedback =
        {
            ("Nov 2023", "Good"),
            ("Dec 2023", "Good"),
            ("Jan 2024", "Good"),
            ("Feb 2024", "Good"),
        };

        /// <summary>
        /// Same row shape as MonthlyFeedback. Here the second value fills the Recommended Salary
        /// column instead of Performance.
        /// </summary>
        private static readonly (string Assessment, string RecommendedSalary)[] OnRollFeedback =
        {
            ("March 2024", "No"),
            ("April 2024", "Yes"),
        };

        /// <summary>
        /// The rows are positional tuples, so adding a column means editing every row, the Select
        /// lambda in ProjectDetailCard and the header there. IsMainUser and NoWrapDate only add
        /// attributes. An empty Date leaves its cell blank, and an empty UpdatedOn drops the badge.
        /// </summary>
        private static readonly (bool IsMainUser, bool NoWrapDate, string Date, string Project, string Client, string Module, string Profile, string Memo, string Upwork, string FixedBilling, string Billing, string NonBillable, string UpdatedOn)[] ProjectDetails =
        {
            (true, true, "20-03-2024", "Project Alpha", "Taylor Reed", "General Module", "No Profile", "Worked on Admin Dashboard", "8:00", "0:00", "8:00", "0:00", "04/09/02024"),
            (false, false, "", "Project Beta", "Taylor Reed", "New Task", "Casey Young", "Worked on New Changes", "0:00", "8:00", "8:00", "0:00", ""),
            (false, false, "", "Project Gamma", "Taylor Reed", "General Module", "Any Profile", "Worked on New Task", "0:00", "8:00", "8:00", "0:00", ""),
            (true, true, "19-03-2024", "Project Delta", "Robin Gray", "General Module", "Drew Fox ", "Worked on Admin Dashboard", "8:00", "0:00", "8:00", "0:00", "04/09/02024"),
            (false, false, "", "Project Epsilon", "Jamie Stone", "Fixes in UX", "No Profile", "Worked on New Changes", "0:00", "8:00", "8:00", "0:00", ""),
            (false, false, "", "Any Project", "Chris Moore", "General Module", "No Profile", "Worked on New Task", "0:00", "8:00", "8:00", "0:00", ""),
            (true, false, "18-03-2024", "Project Zeta", "Client Name", "List Modification", "Profile Name", "Worked on Admin Dashboard", "8:00", "0:00", "8:00", "0:00", "04/09/02024"),
            (false, false, "", "Project Eta", "Chris Moore", "General Module", "No Profile", "Worked on New Changes", "0:00", "8:00", "8:00", "0:00", ""),
            (false, false, "", "New Project", "Taylor Reed", "General Module", "No Profile", "Worked on New Task", "0:00", "8:00", "8:00", "0:00", ""),
        };

        /// <summary>
        /// Raw HTML for the view, edit and delete icons repeated in every feedback row. The edit
        /// and delete links open whatever element matches #UpdateProjectModal and #DeleteModal
        /// through Bootstrap's offcanvas and modal toggles.
        /// </summary>
        private const string ActionButtons = """
            <div class="align-items-start d-flex fs-15 gap-2"><a aria-label="anchor" href="javascript:void(0);" class="btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-light"><i class="ri-eye-line"></i></a>
            <a aria-label="anchor" href="javascript:void(0);" class="btn-sm-badge btn btn-icon btn-wave waves-effect waves-light btn-sm btn-primary-light" data-bs-toggle="offcanvas" data-bs-target="#UpdateProjectModal" aria-controls="UpdateProjectModal"><i class="ri-edit-line"></i></a>
            <a aria-label="anchor" href="javascript:void(0);" class="btn btn-icon btn-wave waves-effect waves-light btn-sm btn-danger-transparent btn-sm-badge" data-bs-target="#DeleteModal" data-bs-toggle="modal"><i class="ri-delete-bin-line"></i></a></div>
            """;

        /// <summary>
        /// This must stay a const. Both form templates below are const interpolated strings, and C#
        /// allows those only when every interpolated value is itself a constant string.
        /// </summary>
        private const string PerformanceCheckboxes = """
            <div class="col-md-12 form-group"><label for="inputCity">Performance</label>
            <div class="d-flex performance-content"><label class="performance-label bg-tranparent"><input type="checkbox"> Good
            </label>
            <label class="performance-label bg-tranparent"><input type="checkbox"> Average
            </label>
            <label class="performance-label bg-tranparent"><input type="checkbox"> Below Average
            </label></div></div>
            """;

        /// <summary>
        /// With $$ only {{...}} interpolates, so single braces would pass through as literal text.
        /// The raw string strips the indentation of its closing quotes from every line. The form is
        /// visible by default, unlike OnRollForm.
        /// </summary>
        private const string TraineeEvaluationForm = $$"""
            <div><div class="status-repeat-box row m-0 p-0"><div class="card-header"><div class="card-title">Trainee Performance Evaluation</div></div>
            <div class="card-body"><div class="row"><div class="col-md-6 form-group"><label for="inputCity">Name of the Trainee</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-6 form-group"><label for="inputCity">Department</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-6 form-group"><label for="inputCity">Designation</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-6 form-group"><label for="inputCity">Date of Joining</label>
            <div class="input-group"><input type="text" class="form-control" id="inputPassword1" value="4 Feb 2024">
            <div class="input-group-text"><i class="ri-calendar-line"></i></div></div></div>
            <div class="col-md-6 form-group"><label for="inputCity">Assessment Month</label>
            <div class="input-group"><input type="text" class="form-control" id="inputPassword1" value="Feb 2024">
            <div class="input-group-text"><i class="ri-calendar-line"></i></div></div></div>
            <div class="col-md-6 form-group"><label for="inputState">Name of Immediate Mentor</label>
            <input type="text" class="form-control" placeholder></div></div></div></div>
            <div class="status-repeat-box row  p-0"><div class="card-header"><div class="card-title">Feedback Form Immediate Mentor </div></div>
            <div class="card-body"><div class="row">{{PerformanceCheckboxes}}
            <div class="col-md-12 form-group"><label for="inputCity">Skill Set</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-12 form-group"><label>Comments</label>
            <textarea id="inputState" class="form-control" style="height: 61px;"></textarea></div></div></div></div></div>
            """;

        /// <summary>
        /// The outer div carries an inline display: none, so this form renders hidden. It reuses
        /// PerformanceCheckboxes and adds a Yes/No radio pair; the two radios share one name, so
        /// only one can be checked.
        /// </summary>
        private const string OnRollForm = $$"""
            <div style="display: none;"><div class="status-repeat-box row m-0 p-0"><div class="card-header"><div class="card-title">On Roll Feedback Form</div></div>
            <div class="card-body"><div class="row"><div class="col-md-6 form-group"><label for="inputCity">Name of the Trainee</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-6 form-group"><label for="inputCity">Department</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-6 form-group"><label for="inputCity">Designation</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-6 form-group"><label for="inputState">Name of Immediate Mentor</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-6 form-group"><label for="inputState">Training Period</label>
            <input type="text" class="form-control" placeholder></div></div></div></div>
            <div class="status-repeat-box row  p-0"><div class="card-header"><div class="card-title">Feedback Form Immediate Mentor </div></div>
            <div class="card-body"><div class="row">{{PerformanceCheckboxes}}
            <div class="col-md-6 form-group"><label>Recommended Salary</label>
            <div class="d-flex performance-content"><div class="custom-control custom-radio"><input type="radio" class="custom-control-input" id="YesRadio" name="radio-stacked" required>
            <label class="custom-control-label" for="YesRadio">Yes</label></div>
            <div class="custom-control custom-radio"><input type="radio" class="custom-control-input" id="NoRadio" name="radio-stacked" required>
            <label class="custom-control-label" for="NoRadio">No</label></div></div></div>
            <div class="col-md-6 form-group"><label for="inputCity">Skill Set</label>
            <input type="text" class="form-control" placeholder></div>
            <div class="col-md-6 form-group"><label>Strength</label>
            <textarea id="inputState" class="form-control" style="height: 61px;"></textarea></div>
            <div class="col-md-6 form-group"><label>Weakness</label>
            <textarea id="inputState" class="form-control" style="height: 61px;"></textarea></div></div></div></div></div>
            """;

        /// <summary>
        /// Builds the page in three parts. First the title, then one markup frame for the
        /// two-column body, then the offcanvas panel built element by element. The sequence numbers
        /// are fixed literals rising from 0 to 38; Blazor's diffing matches frames across renders
        /// by them, so new frames need new numbers rather than computed ones.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle receives its text as a ChildContent fragment. The lambda writes with its
            // own builder, which is why sequence 2 sits inside it.
            builder.OpenComponent<PageTitle>(0);
            // The cast to RenderFragment lets the lambda be passed as the ChildContent attribute
            // value.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(2, "Trainee Profile")));
            builder.CloseComponent();
            // The whitespace frames here and below only keep line breaks in the emitted HTML. They
            // do not affect layout.
            builder.AddMarkupContent(3, "\r\n");
            // Both column strings are rebuilt from the static data on every render.
            // AddMarkupContent inserts them as markup without encoding, so any HTML in the arrays
            // or constants is rendered as HTML.
            builder.AddMarkupContent(4, "<div class=\"row\">" + ProfileColumn() + "\n" + DetailsColumn() + "</div>\r\n\r\n\r\n");

            // Outer offcanvas container. Its id is the target of the Create New Form button built
            // in MonthlyFeedbackCard, so renaming it needs the same change in that button's
            // data-bs-target and aria-controls.
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "offcanvas offcanvas-end ModalW500 feedback-form");
            builder.AddAttribute(7, "tabindex", "-1");
            builder.AddAttribute(8, "id", "CreateNewFormModal");
            builder.AddAttribute(9, "aria-labelledby", "CreateNewFormModalLabel");
            // The close button's data-bs-dismiss lets Bootstrap close the panel without any
            // handler in this component.
            builder.AddMarkupContent(10, "<div class=\"offcanvas-header\"><h5>Feedback form</h5>\n<button type=\"button\" class=\"btn-close text-reset\" data-bs-dismiss=\"offcanvas\" aria-label=\"Close\"><i class=\"fe fe-x fs-18\"></i></button></div>\n");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "offcanvas-body");
            builder.OpenElement(13, "form");
            builder.AddAttribute(14, "class", "feedback-body m-0");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "col-sm-12 form-group");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "d-flex gap-2 align-items-center");
            builder.AddMarkupContent(21, "<label for=\"inputState\" class=\"nowrap mb-1\">Feedback Type</label>\n");
            // Feedback type picker. This class attaches no binding or change handler to the
            // select.
            builder.OpenElement(22, "select");
            builder.AddAttribute(23, "id", "inputState");
            builder.AddAttribute(24, "class", "form-control w250");
            builder.OpenElement(25, "option");
            // The name-only AddAttribute overload adds selected as a present boolean attribute, so
            // the first option starts chosen.
            builder.AddAttribute(26, "selected");
            builder.AddContent(27, "Monthly Trainee Feedback");
            builder.CloseElement();
            builder.AddMarkupContent(28, "\n");
            builder.OpenElement(29, "option");
            builder.AddContent(30, "On Roll Feedback");
            builder.CloseElement();
            builder.AddMarkupContent(31, "\n");
            builder.OpenElement(32, "option");
            builder.AddContent(33, "Performance Feedback");
            builder.CloseElement();
            // These four closes end, in order, the select, the flex div, the form-group column and
            // the row. That places both forms below inside the form element but outside the row.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(34, "\n");
            // The evaluation form is followed by a newline and then the hidden on-roll form, so
            // both are always in the DOM.
            builder.AddMarkupContent(35, TraineeEvaluationForm + "\n");
            builder.AddMarkupContent(36, OnRollForm);
            // Closes the form element, and the next line closes the offcanvas-body div.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(37, "\n");
            // The footer belongs to the outer offcanvas container, not the form. Its submit button
            // therefore sits outside the form element it appears to save.
            builder.AddMarkupContent(38, "<div class=\"offcanvas-footer text-right\"><button type=\"submit\" class=\"btn btn-primary\">Save</button></div>");
            // Closes the outer offcanvas div opened at sequence 5, which balances the element
            // stack.
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the left column by expanding the award and skill arrays into fragments. These are
        /// spliced into a single raw string template whose other text, such as status, manager and
        /// contact fields, is fixed.
        /// </summary>
        private static string ProfileColumn()
        {
            // The awards are joined with newlines. For example "gold" yields an anchor around the
            // image gold.png from the awards folder, and the seven entries give seven anchors.
            var awards = string.Join("\n", Awards.Select(award =>
                $"<a href=\"javascript:void();\"><img src=\"../assets/images/awards/{award}.png\"></a>"));
            // Concat puts no separator between badges, so their spacing comes only from the m-1
            // margin class.
            var skills = string.Concat(Skills.Select(skill =>
                $"<a href=\"javascript:void(0);\"><span class=\"badge bg-primary m-1\">{skill}</span></a>"));

            // With $$ only {{TraineeName}}, {{awards}} and {{skills}} are substituted. Everything
            // else, including the single quotes and braces of HTML, is literal.
            return $$"""
                <div class="col-xxl-4 col-xl-12"><div class="card custom-card overflow-hidden"><div class="card-body p-0"><div class="d-sm-flex align-items-top p-4 border-bottom-0 main-profile-cover"><div><span class="avatar avatar-xxl avatar-rounded online me-3"><img src="https://images.filmibeat.com/img/popcorn/profile_photos/john-abraham-20130923122123-1942.jpg"></span></div>
                <div class="flex-fill main-profile-info"><div class="d-flex align-items-center justify-content-between"><h6 class="fw-semibold mb-1 text-fixed-white">{{TraineeName}}</h6></div>
                <p class="mb-1 text-fixed-white op-8">Trainee</p>
                <p class="fs-12 text-fixed-white mb-1"><span class="me-3">Allow Status Update: No</span></p>
                <p class="fs-12 mb-1 op-8 text-fixed-white"><span class="me-3">
                Date of
                Joining: 12 Feb 2016
                </span></p>
                <p class="fs-12 text-fixed-white op-8"><span class="me-3">
                Total
                Experience: 8 Years
                </span></p>
                <div><div><a href="Employee/PerformanceReport" class="btn btn-white btn-wave"><i class="ri-file-chart-line me-1 align-middle"></i>
                Performance-report
                </a></div></div></div></div>
                <div class="p-4 border-bottom border-block-end-dashed"><div><p class="fs-15 mb-2 fw-semibold">Quick Action</p>
                <div class="mb-0 profile-action"><p class="fs-12 text-fixed-white mb-3 op-8 management-change"><span class="me-3"><label>Status: </label> Active
                </span></p>
                <p class="fs-12 text-fixed-white mb-3 op-8 management-change"><span class="me-3"><label>Manager: </label>Jordan Blake
                </span></p>
                <p class="fs-12 text-fixed-white mb-0 op-8 management-change"><span class="me-3"><label>Password: </label><a href="javascript:void();" class="badge bg-primary-transparent fs-12">
                Reset
                Here
                </a></span></p></div></div></div>
                <div class="p-4 border-bottom border-block-end-dashed"><div><p class="fs-15 mb-2 fw-semibold">Assign Awards</p>
                <div class="d-flex mb-0 profile-awards assign-awards">{{awards}}</div></div></div>
                <div class="p-4 border-bottom border-block-end-dashed"><p class="fs-15 mb-2 me-4 fw-semibold">Contact Information</p>
                <div class="text-muted"><p class="align-items-center d-flex mb-2"><span class="avatar avatar-sm avatar-rounded me-2 bg-light text-muted"><i class="ri-mail-line align-middle fs-14"></i></span><span class="fs-13 word-break">sam@company.example</span></p>
                <p class="align-items-center d-flex mb-2"><span class="avatar avatar-sm avatar-rounded me-2 bg-light text-muted"><i class="ri-phone-line align-middle fs-14"></i></span> <span class="fs-13">+00 0000000000</span></p>
                <p class="align-items-center d-flex mb-2"><span class="avatar avatar-sm avatar-rounded me-2 bg-light text-muted"><i class="ri-map-pin-line align-middle fs-14"></i></span> <span class="fs-13 word-break">1 Sample Road, Sample City </span></p></div></div>
                <div class="p-4 border-bottom border-block-end-dashed"><p class="fs-15 mb-2 me-4 fw-semibold">Skills :</p>
                <div>{{skills}}</div></div></div></div></div>
                """;
        }

        /// <summary>
        /// Stacks the right-hand cards in fixed order: yearly report, monthly feedback, on-roll
        /// feedback, project detail, then a header-only card titled with TraineeName. The returned
        /// string closes the three divs it opens.
        /// </summary>
        private static string DetailsColumn()
        {
            // Plain concatenation is used here because the card builders return ordinary strings.
            // The newline between cards is only whitespace in the output.
            return "<div class=\"col-xxl-8 col-xl-12\"><div class=\"row\"><div class=\"col-xl-12 col-xl-\">"
                + YearlyReportCard() + "\n"
                + MonthlyFeedbackCard() + "\n"
                + OnRollFeedbackCard() + "\n"
                + ProjectDetailCard() + "\n"
                + $"<div class=\"card custom-card\"><div class=\"card-header justify-content-between items-center\"><div class=\"card-title\">{TraineeName} Plugins</div></div></div>"
                + "</div></div></div>";
        }

        /// <summary>
        /// Renders the monthly hours table from YearlyReport. The card carries an inline display:
        /// none, so it is emitted but not shown.
        /// </summary>
        private static string YearlyReportCard()
        {
            // Each tuple becomes one tr. The non-billable cell is styled as danger, and the
            // productive and potential cells are bold success cells; the six array entries give
            // six rows.
            var rows = string.Join("\n", YearlyReport.Select(row =>
                $"<tr><td>{row.Month}</td>\n<td>{row.Upwork}</td>\n<td>{row.FixedBilling}</td>\n<td class=\"text-danger\">{row.NonBillable}</td>\n<td class=\"text-success\"><b> {row.Productive}</b></td>\n<td class=\"text-success\"><b> {row.Potential}</b></td></tr>"));

            // The footer totals are literal text and are not computed from YearlyReport, so
            // editing the rows leaves them unchanged.
            return $$"""
                <div class="card custom-card YearlyReport_Card" style="display: none;"><div class="card-header justify-content-between"><div class="card-title">Yearly Report</div></div>
                <div class="card-body"><div class="table-responsive theme_table mb-0"><div class="table-responsive theme_table"><table class="table text-nowrap table-hover border table-bordered"><thead><tr><th scope="col">Month</th>
                <th scope="col">Upwork Hours</th>
                <th scope="col">Fixed Billing Hours</th>
                <th scope="col">Non Billable Hours</th>
                <th scope="col">Productive Hours</th>
                <th scope="col">Monthly Potential Hours</th></tr></thead>
                <tbody>{{rows}}</tbody>
                <tfoot><tr><td class="text-bold">Total </td>
                <td>320:00</td>
                <td>120:00</td>
                <td class="text-danger">30:00</td>
                <td class="text-success text-bold"><b>260:00</b></td>
                <td class="text-success text-bold"><b>560:00</b></td></tr></tfoot></table></div></div></div></div>
                """;
        }

        /// <summary>
        /// Shared row builder for both feedback tables. Only the first and third cells vary by row;
        /// mentor, skill set and the action buttons are the same constants each time.
        /// </summary>
        private static string FeedbackRow(string assessment, string value)
        {
            // ActionButtons is inlined into every row, so every row's edit and delete links target
            // the same two element ids.
            return $"<tr><td>{assessment}</td>\n<td>{MentorName}</td>\n<td>{value}</td>\n<td>{SkillSet}</td>\n<td>{ActionButtons}</td></tr>";
        }

        /// <summary>
        /// Renders the monthly feedback table, and its header holds the button that opens the
        /// offcanvas feedback panel built in BuildRenderTree.
        /// </summary>
        private static string MonthlyFeedbackCard()
        {
            // The first entry produces a row whose assessment cell holds its month label and whose
            // performance cell reads "Good".
            var rows = string.Join("\n", MonthlyFeedback.Select(row => FeedbackRow(row.Assessment, row.Performance)));

            // The button opens the panel through data-bs-toggle="offcanvas" and the
            // CreateNewFormModal id. This class wires no click handler.
            return $$"""
                <div class="card custom-card"><div class="card-header justify-content-between"><div class="card-title">Monthly Trainee feedback </div>
                <div class="filter-right d-flex gap-x-2"><div class="btn-list mt-md-0"><button type="button" class="btn btn-primary btn-wave" data-bs-toggle="offcanvas" data-bs-target="#CreateNewFormModal" aria-controls="CreateNewFormModal">
                Create New Form
                </button></div></div></div>
                <div class="card-body"><div class="table-responsive theme_table mb-0"><div class="table-responsive theme_table"><table class="table text-nowrap table-hover border table-bordered"><thead><tr><th scope="col">Assessment</th>
                <th scope="col">Mentor</th>
                <th scope="col">Performance</th>
                <th scope="col">Skill Set</th>
                <th scope="col">Actions</th></tr></thead>
                <tbody>{{rows}}</tbody></table></div></div></div></div>
                """;
        }

        /// <summary>
        /// Same table as MonthlyFeedbackCard but with a Recommended Salary column and no create
        /// button in the header.
        /// </summary>
        private static string OnRollFeedbackCard()
        {
            // With two entries this yields two rows, whose third cells read "No" and "Yes" in
            // array order.
            var rows = string.Join("\n", OnRollFeedback.Select(row => FeedbackRow(row.Assessment, row.RecommendedSalary)));

            return $$"""
                <div class="card custom-card"><div class="card-header justify-content-between"><div class="card-title">On Roll feedback Form </div></div>
                <div class="card-body"><div class="table-responsive theme_table mb-0"><div class="table-responsive theme_table"><table class="table text-nowrap table-hover border table-bordered"><thead><tr><th scope="col">Assessment</th>
                <th scope="col">Mentor</th>
                <th scope="col">Recommended Salary</th>
                <th scope="col">Skill Set</th>
                <th scope="col">Actions</th></tr></thead>
                <tbody>{{rows}}</tbody></table></div></div></div></div>
                """;
        }

        /// <summary>
        /// Renders the project detail table. Each tuple's flags are turned into optional attribute
        /// text and its UpdatedOn into an optional badge before the row string is assembled.
        /// </summary>
        private static string ProjectDetailCard()
        {
            var rows = string.Join("\n", ProjectDetails.Select(row =>
            {
                // The leading space is part of the string, so an unflagged row renders as a bare
                // <tr> rather than with a stray space.
                var rowScope = row.IsMainUser ? " scope=\"mainuser\"" : "";
                // Same pattern for the date cell: with NoWrapDate false it renders as a plain
                // <td>.
                var dateClass = row.NoWrapDate ? " class=\"nowrap\"" : "";
                // Rows with an empty UpdatedOn get an empty last cell, not an empty badge. In the
                // second tuple both flags are false and Date and UpdatedOn are empty, so the row
                // starts with <tr><td></td> and ends with <td></td></tr>.
                var updatedOn = string.IsNullOrEmpty(row.UpdatedOn)
                    ? ""
                    : $"<span class=\"btn btn-icon btn-sm btn-primary-light fs-11 py-1 nocursor\">UpdatedOn: {row.UpdatedOn}</span>";

                // The cell order must match the header order below: date, project, client, module,
                // profile, memo, three hour columns and the update badge. Billing is bold success
                // and NonBillable is danger.
                return $"<tr{rowScope}><td{dateClass}>{row.Date}</td>\n<td>{row.Project}</td>\n<td>{row.Client}</td>\n<td>{row.Module}</td>\n<td>{row.Profile}</td>\n<td>{row.Memo}</td>\n<td>{row.Upwork}</td>\n<td>{row.FixedBilling}</td>\n<td class=\"text-success text-bold\"><b>{row.Billing}</b></td>\n<td class=\"text-danger\">{row.NonBillable}</td>\n<td>{updatedOn}</td></tr>";
            }));

            // The header has twelve columns, which match the twelve cells each row builds.
            return $$"""
                <div class="card custom-card"><div class="card-header justify-content-between items-center"><div class="card-title">Project Detail</div></div>
                <div class="card-body"><div class="table-responsive theme_table"><table class="table text-nowrap table-hover border table-bordered"><thead><tr><th scope="col">Date</th>
                <th class="project-width">Project Name</th>
                <th scope="col">Client Name</th>
                <th scope="col" class="module-width">Module</th>
                <th scope="col" class="profile-width">Profile</th>
                <th scope="col" class="memo-width">Memo </th>
                <th scope="col">Upwork Hours</th>
                <th scope="col">Fixed Billing Hours</th>
                <th scope="col">Billing Hours</th>
                <th scope="col">Non Billable Hours</th>
                <th scope="col">Updated on</th></tr></thead>
                <tbody>{{rows}}</tbody></table></div></div></div>
                """;
        }
    }
}
