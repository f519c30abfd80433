/*
 * Renders a static performance report page as one fixed block of HTML. The page is limited to
 * users in the "Team Lead" role and shown inside the manager layout. The class has no parameters,
 * fields other than the markup constant, injected services or lifecycle overrides. Its only step
 * is BuildRenderTree, which writes the whole constant into the render tree as one markup frame. As
 * a result, every render produces identical output, and nothing the user types into the page's
 * inputs is read back by .NET code.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;

namespace RenbeNor.Pages.TeamLead.Performance
{
    /// <summary>
    /// The role string is compared exactly against the user's role claims, so the space in "Team
    /// Lead" is part of the match. The check applies when the app routes through
    /// AuthorizeRouteView, which turns this attribute into a page-level gate.
    /// </summary>
    [Authorize(Roles = "Team Lead")]
    [Layout(typeof(Layout.Manager._managerLayout))]
    [Route("/teamlead/performanceReport")]
    public class PerformanceReport : ComponentBase
    {
        /// <summary>
        /// This is a C# raw string literal. Double quotes inside the HTML need no escaping, and
        /// because the closing delimiter sits at column zero, no leading indentation is stripped
        /// from any line. The layout follows the Bootstrap grid. At the xxl breakpoint, the profile
        /// column (col-xxl-4) and the report column (col-xxl-8) add up to 4 + 8 = 12 columns, so
        /// they sit side by side. At the xl breakpoint, both are col-xl-12, so they stack. Relative
        /// image paths such as "../assets/..." resolve against the document's base URI, so changing
        /// the host page's base href changes which files load. Every figure, name and date here is
        /// literal text, not data pulled from any source.
        /// </summary>
        private const string ReportMarkup = """
<div class="row Performance-report-card">
    <div class="col-xxl-4 col-xl-12">
        <div class="card custom-card overflow-hidden">
            <div class="card-body p-0">
                <div class="d-sm-flex align-items-top p-4 border-bottom-0 main-profile-cover">
                    <div><span class="avatar avatar-xxl avatar-rounded online me-3"><img src="https://images.filmibeat.com/img/popcorn/profile_photos/john-abraham-20130923122123-1942.jpg"></span></div>
                    <div class="flex-fill main-profile-info">
                        <div class="d-flex align-items-center justify-content-between"><h6 class="fw-semibold mb-1 text-fixed-white">Taylor Reed</h6></div>
                        <p class="mb-1 text-fixed-white op-8">Team Lead</p>
                        <p class="fs-12 mb-1 op-8 text-fixed-white"><span class="me-3">Date of Joining: 12 Feb 2016</span></p>
                        <p class="fs-12 text-fixed-white mb-4 op-8"><span class="me-3">Total Experience: 8 Years</span></p>
                        <div class="d-flex mb-2">
                            <div class="me-4"><p class="fw-bold fs-20 text-fixed-white text-shadow mb-0">113</p>
                                <p class="mb-0 fs-11 op-8 text-fixed-white">Projects</p></div>
                            <div class="me-4"><p class="fw-bold fs-20 text-fixed-white text-shadow mb-0">1200</p>
                                <p class="mb-0 fs-11 op-8 text-fixed-white">Upwork</p></div>
                            <div class="me-4"><p class="fw-bold fs-20 text-fixed-white text-shadow mb-0">128</p>
                                <p class="mb-0 fs-11 op-8 text-fixed-white">Fixed</p></div>
                            <div class="me-4"><p class="fw-bold fs-20 text-fixed-white text-shadow mb-0">20</p>
                                <p class="mb-0 fs-11 op-8 text-fixed-white">Offline</p></div>
                            <div class="me-4"><p class="fw-bold fs-20 text-fixed-white text-shadow mb-0">80%</p>
                                <p class="mb-0 fs-11 op-8 text-fixed-white">Productivity</p></div>
                        </div>
                    </div>
                </div>
                <div class="p-4 border-bottom border-block-end-dashed">
                    <div><p class="fs-15 mb-2 fw-semibold">Awards</p>
                        <div class="d-flex mb-0 profile-awards"><img src="../assets/images/awards/appreciation.png" title="Client Appreciation award">
                            <img src="../assets/images/awards/gold.png" title="Team Lead Appreciation award">
                            <img src="../assets/images/awards/trophy.png" title="Lorem Ipsum">
                            <img src="../assets/images/awards/diamond.png" title="Project Manager Appreciation">
                            <img src="../assets/images/awards/attendance.png" title="Discipline Warning">
                            <img src="../assets/images/awards/low-performance.png" title="Performance Warning">
                            <img src="../assets/images/awards/pip.png" title="PIP Warning"></div>
                    </div>
                </div>
                <div class="p-4 border-bottom border-block-end-dashed theme-timeline"><p class="fs-15 mb-2 fw-semibold">Awards Timeline</p>
                    <ul class="timeline-layout">
                        <li><div class="timeline-time text-end"><span class="badge bg-light text-muted custm-timelineBadge bg-primary-transparent fs-12 d-block">
                                    Jan 2024
                                </span>
                                <span class="time d-block">By Admin</span></div>
                            <div class="timeline-icon"><a href="javascript:void(0);"></a></div>
                            <div class="timeline-body"><div class="d-flex align-items-top timeline-main-content mt-0"><div class="awards-image me-3 mt-sm-0 mt-4"><img src="../assets/images/awards/gold.png" alt="img"></div>
                                    <div class="flex-fill"><div class="d-flex align-items-center"><div class="mt-sm-0 mt-2"><p class="mb-0 fs-14 fw-semibold">Team Lead Appreciation Award</p>
                                                <p class="mb-0 fs-12 text-muted">
                                                    Lorem Ipsum is simply dummy text
                                                    of the printing and typesetting industry<span class="badge bg-primary-transparent fw-semibold mx-1">files</span>and<span class="badge bg-primary-transparent fw-semibold mx-1">folders</span>were
                                                    included
                                                </p></div></div></div></div></div></li>
                        <li><div class="timeline-time text-end"><span class="badge bg-light text-muted custm-timelineBadge bg-primary-transparent fs-12 d-block">
                                    Jan 2024
                                </span>
                                <span class="time d-block">By Admin</span></div>
                            <div class="timeline-icon"><a href="javascript:void(0);"></a></div>
                            <div class="timeline-body"><div class="d-flex align-items-top timeline-main-content mt-0"><div class="awards-image me-3 mt-sm-0 mt-4"><img src="../assets/images/awards/appreciation.png" alt="img"></div>
                                    <div class="flex-fill"><div class="d-flex align-items-center"><div class="mt-sm-0 mt-2"><p class="mb-0 fs-14 fw-semibold">Client Appreciation Award</p>
                                                <p class="mb-0 fs-12 text-muted">
                                                    Lorem Ipsum has been the
                                                    industry's standard all<span class="badge bg-primary-transparent fw-semibold mx-1">files</span>were
                                                    included
                                                </p></div></div></div></div></div></li>
                    </ul>
                </div>
                <div class="p-4 border-bottom border-block-end-dashed"><p class="fs-15 mb-2 me-4 fw-semibold">Skills </p>
                    <div><a href="javascript:void(0);"><span class="badge bg-primary m-1">
                                Cloud
                                computing
                            </span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Data analysis</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">DevOps</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">
                                Machine
                                learning
                            </span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Programming</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Security</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Python</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">JavaScript</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Ruby</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">PowerShell</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Statistics</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">SQL</span></a></div>
                </div>
            </div>
        </div>
    </div>
    <div class="col-xxl-8 col-xl-12">
        <div class="row">
            <div class="col-xxl-12 col-xl-12 hidePrint"><div class="card custom-card overflow-hidden"><div class="card-header justify-content-between items-center"><div class="card-title">Performance Report</div>
                        <div class="filter-right d-flex gap-x-2"><div class="align-items-end d-flex gap-x-2 selectbox"><p class="fw-semibold mb-2">Start Date</p>
                                <div class="input-group date-selectbox"><input type="text" class="form-control" id="inputPassword1" value="18 Mar 2024">
                                    <div class="input-group-text"><i class="ri-calendar-line"></i></div></div></div>
                            <div class="align-items-end d-flex gap-x-2 selectbox"><p class="fw-semibold mb-2">End Date</p>
                                <div class="input-group date-selectbox"><input type="text" class="form-control" id="inputPassword1" value="20 Mar 2024">
                                    <div class="input-group-text"><i class="ri-calendar-line"></i></div></div></div>
                            <div class="btn-list mt-md-0 mt-2"><button type="button" class="btn btn-primary btn-wave" onclick="javascript:window.print();"><i class="ri-printer-line me-2 align-middle"></i>Print
                                </button></div></div></div></div></div>
            <div class="col-xl-12"><div class="card custom-card team_card"><div class="card-header justify-content-between awards_card_header"><div class="card-title">Top 8 Projects</div></div>
                    <div class="card-body"><div><div class="table-responsive theme_table"><table class="table text-nowrap table-hover border table-bordered mb-0"><thead><tr><th scope="col" class="project-width">Project Name</th>
                                            <th scope="col">Upwork Hours</th>
                                            <th scope="col">Fixed Billing Hours</th>
                                            <th scope="col">Billing Hours</th>
                                            <th scope="col">Non Billable Hours</th></tr></thead>
                                    <tbody><tr><td>Project Alpha</td>
                                            <td>8:00</td>
                                            <td>0:00</td>
                                            <td class="text-success text-bold"><b>8:00</b></td>
                                            <td class="text-danger">0:00</td></tr>
                                        <tr><td>Project Beta</td>
                                            <td>0:00</td>
                                            <td>8:00</td>
                                            <td class="text-success text-bold"><b>8:00</b></td>
                                            <td class="text-danger">0:00</td></tr>
                                        <tr><td>Project Gamma</td>
                                            <td>0:00</td>
                                            <td>8:00</td>
                                            <td class="text-success text-bold"><b>8:00</b></td>
                                            <td class="text-danger">0:00</td></tr>
                                        <tr><td>Project Delta</td>
                                            <td>8:00</td>
                                            <td>0:00</td>
                                            <td class="text-success text-bold"><b>8:00</b></td>
                                            <td class="text-danger">0:00</td></tr>
                                        <tr><td>Project Epsilon</td>
                                            <td>0:00</td>
                                            <td>8:00</td>
                                            <td class="text-success text-bold"><b>8:00</b></td>
                                            <td class="text-danger">0:00</td></tr>
                                        <tr><td>Project Zeta</td>
                                            <td>8:00</td>
                                            <td>0:00</td>
                                            <td class="text-success text-bold"><b>8:00</b></td>
                                            <td class="text-danger">0:00</td></tr></tbody>
                                    <tfoot><tr><td class="text-bold">Total </td>
                                            <td>160:00</td>
                                            <td>120:00</td>
                                            <td class="text-success text-bold"><b>1560:00</b></td>
                                            <td class="text-danger">30:00</td></tr></tfoot></table></div></div></div></div></div>
            <div class="col-xl-12"><div class="card custom-card"><div class="card-header justify-content-between"><div class="card-title">Team Productivity</div></div>
                    <div class="card-body"><div class="table-responsive theme_table"><table class="table text-nowrap table-hover border table-bordered mb-0"><thead><tr><th scope="col">Developer Name</th>
                                        <th scope="col">Upwork Hours</th>
                                        <th scope="col">Fixed Billing Hours</th>
                                        <th scope="col">Billing Hours</th>
                                        <th scope="col">Non Billable Hours</th></tr></thead>
                                <tbody><tr><td>Sam Carter</td>
                                        <td>
                                            60:00
                                        </td>
                                        <td>60:00</td>
                                        <td class="text-success text-bold"><b>60:00</b></td>
                                        <td class="text-danger">12</td></tr>
                                    <tr><td>Lee Morgan</td>
                                        <td>
                                            60:00
                                        </td>
                                        <td>60:00</td>
                                        <td class="text-success text-bold"><b>60:00</b></td>
                                        <td class="text-danger">12:00</td></tr>
                                    <tr><td>Chris Dalton</td>
                                        <td>
                                            28:00
                                        </td>
                                        <td>78:00</td>
                                        <td class="text-success text-bold"><b>98:00</b></td>
                                        <td class="text-danger">20:00</td></tr>
                                    <tr><td>Pat Rivers </td>
                                        <td>10:00</td>
                                        <td>10:00</td>
                                        <td class="text-success text-bold"><b>20:00</b></td>
                                        <td class="text-danger">30:00</td></tr>
                                    <tr><td>Robin Hale</td>
                                        <td>50:00</td>
                                        <td>10:00</td>
                                        <td class="text-success text-bold"><b>60:00</b></td>
                                        <td class="text-danger">60:00</td></tr>
                                    <tr><td>Jordan Blake</td>
                                        <td>50:00</td>
                                        <td>10:00</td>
                                        <td class="text-success text-bold"><b>30:00</b></td>
                                        <td class="text-danger">60:00</td></tr></tbody>
                                <tfoot><tr><td class="text-bold">Total </td>
                                        <td>160:00</td>
                                        <td>120:00</td>
                                        <td class="text-success text-bold"><b>1560:00</b></td>
                                        <td class="text-danger">30:00</td></tr></tfoot></table></div></div></div></div>
        </div>
        <div class="row">
            <div class="col-xl-6"><div class="card custom-card"><div class="card-header justify-content-between"><div class="card-title">Team Last 12 Months Productivity</div></div>
                    <div class="card-body"><div><img src="../assets/images/media/Months_Productivity.png"></div></div></div></div>
            <div class="col-xl-6"><div class="card custom-card"><div class="card-header justify-content-between"><div class="card-title">Team Attendance Rating</div></div>
                    <div class="card-body"><div class="text-center"><img src="../assets/images/media/Attandance_chart.png" height="212"></div></div></div></div>
        </div>
    </div>
</div>
""";

        /// <summary>
        /// The page produces its output here instead of through Razor markup. This override
        /// replaces ComponentBase's own BuildRenderTree, whose body renders nothing, so there is no
        /// base call to keep. The method runs on the first render and again whenever the framework
        /// re-renders this component. Because it reads only a constant, it builds the same tree
        /// every time, and the diffing step finds no change to apply to the DOM after the first
        /// render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AddMarkupContent inserts the string as raw HTML for the browser to parse, without
            // HTML-encoding it. This is safe to keep only while the text is a compile-time
            // constant, since values spliced in later would become live markup. The renderer
            // treats the whole string as a single frame and does not track the elements inside it.
            // Sequence number 0 lets the diff match this frame across renders. Any frames added
            // after it must use distinct, increasing literal sequence numbers, such as 1 and 2, so
            // that diffing stays correct.
            builder.AddMarkupContent(0, ReportMarkup);
        }
    }
}
