/*
 * Defines three pages in the manager layout that render fixed HTML with no data access.
 * CodeChecklist at /CodeChecklist and StatusUpdateCheckList at /StatusUpdateCheckList each show
 * the same empty-state notice saying no records exist. QAChecklists at /QAChecklist sets the
 * browser title and lists a numbered web testing checklist that ends with a bold sign-off line.
 * All three require an authenticated user, and the checklist page also requires the IsAll policy.
 * Each render writes the same frames with fixed sequence numbers, so the output never changes from
 * one render to the next.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RenbeNor.Pages.Common.QAChecklist
{
    /// <summary>
    /// Any authenticated user may open this page; no policy or role is checked.
    /// </summary>
    [Authorize]
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/CodeChecklist")]
    public class CodeChecklist : ComponentBase
    {
        /// <summary>
        /// This notice stands in place of a record list. The image path has no leading slash, so
        /// the browser resolves it against the document's base URL rather than the current route.
        /// </summary>
        private const string EmptyStateMarkup = """
            <div class="empty-state d-flex justify-content-center align-items-center" style="height: 250%;">
                <div class="empty-state__content text-center">
                    <div class="empty-state__icon"><img src="assets/images/NoRecordFound.png" alt></div>
                    <div class="empty-state__message">No records have been added yet.</div>
                </div>
            </div>
            """;

        /// <summary>
        /// Emits the notice as a single markup frame. No list or data source sits behind it, so the
        /// "no records" text appears on every visit.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, EmptyStateMarkup);
        }
    }

    /// <summary>
    /// Authorization combines both attributes, so a user must be signed in and must also meet the
    /// IsAll policy. Removing the policy attribute would open the page to every signed-in user.
    /// </summary>
    [Authorize]
    [Authorize(Policy = "IsAll")]
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/QAChecklist")]
    public class QAChecklists : ComponentBase
    {
        /// <summary>
        /// This is an ordered list, so the browser numbers the points itself. Inserting or removing
        /// an item renumbers everything after it, and the final bold item is the sign-off that all
        /// points were checked.
        /// </summary>
        private const string ChecklistMarkup = """
            <div class="row">
                <div class="col-xl-12">
                    <div class="card custom-card">
                        <div class="card-header justify-content-between">
                            <div class="card-title">Web Application Testing Checklist</div>
                        </div>
                        <div class="card-body">
                            <div class="QA-checklist">
                                <ol>
                                    <li>Web page content should be correct without any spelling or grammatical errors with correct formatting</li>
                                    <li>Correct name should be there for application, database, directories, files, pages and URLs.</li>
                                    <li>All the fields should be properly aligned.</li>
                                    <li>Website should be responsive in all standard screen resolution including mobile.</li>
                                    <li>Home link should be there on every single page.</li>
                                    <li>Disabled fields should be grayed out.</li>
                                    <li>Check for broken links and images.</li>
                                    <li>Confirmation message should be displayed for any kind of update and delete operation.</li>
                                    <li>Tab order should work properly.</li>
                                    <li>Scroll bar should appear only if required.</li>
                                    <li>If there is an error message on submit, the information filled by the user should be there.</li>
                                    <li>Title should display on each web page.</li>
                                    <li>All fields (Textbox, dropdown, buttons, radio button etc) should be accessible by keyboard shortcuts and the user should be able to perform all operations by using keyboard.</li>
                                    <li>No variable/setting values will be hardcoded.</li>
                                    <li>All the mandatory fields should be validated.</li>
                                    <li>Asterisk sign should display for all the mandatory fields.</li>
                                    <li>Test the numeric fields should not accept the alphabets and proper error message should display.</li>
                                    <li>Test the max length of every field to ensure the data is not truncated.</li>
                                    <li>Test the pop up message ("This field is limited to 500 characters") should display if the data reaches the maximum size of the field.</li>
                                    <li>Amount values should display in currency format.</li>
                                    <li>Tested all binding for Null/Empty values.</li>
                                    <li>Test the Javascript is properly working in different browsers (IE, Firefox, Chrome, safari and Opera).</li>
                                    <li>Test to see what happens if a user deletes cookies while in the site.</li>
                                    <li>Test to see what happens if a user deletes cookies after visiting a site.</li>
                                    <li>Test all the data inside combo/list box is arranged in chronological order.</li>
                                    <li>Test the DB and service parameters if they are required or not.</li>
                                    <li>Test when the output is zero, the zero records should be affected.</li>
                                    <li>Verify the database names of QA, DEV and Production. The names should be unique.</li>
                                    <li>Verify the important information like password, credit card numbers etc should display in encrypted format.</li>
                                    <li>Verify to access the secured and non secured web pages directly without login.</li>
                                    <li>Verify the cookies should not store passwords.</li>
                                    <li>Verify if, any functionality is not working, the system should not display any application, server, or database information. Instead, it should display the custom error page.</li>
                                    <li>Verify the user roles and their rights. For Example The requestor should not be able to access the admin page.</li>
                                    <li>Verify the session values are in an encrypted format in the address bar.</li>
                                    <li>Verify the cookie information is stored in encrypted format.</li>
                                    <li>Verify the application for Brute Force Attacks.</li>
                                    <li>To determine the performance, stability and scalability of an application under different load conditions.</li>
                                    <li>Delete all un-used setting keys, code, data objects, files and images.</li>
                                    <li>Check favicon is appearing or not.</li>
                                    <li><b>I have verified all the above checklist points and now its ready for client review.</b></li>
                                </ol>
                            </div>
                        </div>
                    </div>
                </div>
            </div>
            """;

        /// <summary>
        /// The title component comes first so the browser tab reads QA Checklist; the checklist
        /// markup follows at sequence 4.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "QA Checklist")));
            builder.CloseComponent();
            // A bare line break between the title and the card, with no effect beyond whitespace
            // in the output.
            builder.AddMarkupContent(3, "\r\n");
            builder.AddMarkupContent(4, ChecklistMarkup);
        }
    }

    /// <summary>
    /// Same access rule as CodeChecklist: authentication only, with no policy.
    /// </summary>
    [Authorize]
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/StatusUpdateCheckList")]
    public class StatusUpdateCheckList : ComponentBase
    {
        /// <summary>
        /// This is the same empty-state markup as in CodeChecklist, kept as a separate constant. A
        /// change to one notice does not reach the other, so both must be edited to keep the two
        /// pages alike.
        /// </summary>
        private const string EmptyStateMarkup = """
            <div class="empty-state d-flex justify-content-center align-items-center" style="height: 250%;">
                <div class="empty-state__content text-center">
                    <div class="empty-state__icon"><img src="assets/images/NoRecordFound.png" alt></div>
                    <div class="empty-state__message">No records have been added yet.</div>
                </div>
            </div>
            """;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Renders only the empty-state notice, giving the same single-frame output as
            // CodeChecklist.
            builder.AddMarkupContent(0, EmptyStateMarkup);
        }
    }
}
