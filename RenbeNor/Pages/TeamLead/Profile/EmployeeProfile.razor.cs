/*
 * Serves a profile page for one employee, open only to team leads, with the employee chosen by an
 * id taken from the URL. During initialization it reads the signed-in user's department id as text
 * and parses it as an integer. If parsing succeeds, it asks the employee service for that
 * employee's profile within that department; otherwise it shows an error toast. Rendering is
 * separate from that fetch: BuildRenderTree emits one constant markup string that reads no field
 * of the component. Blazor sets the route parameter and injected services first, then runs
 * OnInitializedAsync, then renders.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;
using Toast = RenbeNor.Domain.Models.Toastr.Toast;
namespace RenbeNor.Pages.TeamLead.Profile
{
    /// <summary>
    /// Only users whose role claims include exactly "Team Lead" pass this check, so any other
    /// signed-in user is refused. The route's {EmployeeId} segment has no type constraint, so any
    /// text reaches the component as a string, including non-numeric text.
    /// </summary>
    [Authorize(Roles = "Team Lead")]
    [Route("/teamlead/employeeProfile/{EmployeeId}")]
    [Layout(typeof(_managerLayout))]
    public class EmployeeProfile : ComponentBase
    {
        /// <summary>
        /// This is injected by its concrete type rather than an interface, so the container must
        /// hold a ToastService registration for the component to be created. Here it is used only
        /// to report a department id that fails to parse.
        /// </summary>
        [Inject] private ToastService ToastService { get; set; }
        /// <summary>
        /// This service supplies the profile data and is called with the raw route id and the
        /// parsed department id. The lowercase property name has no effect on injection, which
        /// matches by type.
        /// </summary>
        [Inject] private IEmployeeService employeeService { get; set; }
        /// <summary>
        /// This is handed to the helper that reads the department id from the current user's
        /// authentication state; the component never reads the state itself.
        /// </summary>
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        /// <summary>
        /// Blazor fills this from the route segment by matching the parameter name. It arrives as
        /// raw text and is passed to the service unchanged, with no trimming, parsing or check for
        /// empty input in this component.
        /// </summary>
        [Parameter] public string EmployeeId { get; set; }

        /// <summary>
        /// This runs once per component instance, after parameters are set. If the fetch awaits
        /// work that has not yet completed, Blazor renders the page at that point and again when
        /// this task finishes. Since the markup is constant, both renders produce the same page.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // The fetch is awaited before the base call, so an exception thrown by the helper or
            // the service propagates out of this method and the base call is never reached.
            await GetEmployeeProfileDetails();
            // ComponentBase's own implementation returns a completed task, so this await adds no
            // work after the fetch.
            await base.OnInitializedAsync();
        }
        /// <summary>
        /// This returns no value. The department id is read first because the service call needs it
        /// alongside the route id, and the two steps cannot run in the other order. A parse failure
        /// ends in a toast instead of an exception, so the page still renders in that case.
        /// </summary>
        private async Task GetEmployeeProfileDetails()
        {
            // The helper returns the id as text, so it must be converted before the service call.
            // The value comes from the signed-in user's authentication state, not from the URL,
            // which keeps the lookup scoped to the team lead's own department.
            string depidString = await Helper.GetDepartmentIdAsync(AuthenticationStateProvider);

            // With the default integer style, int.TryParse allows surrounding whitespace and a
            // leading sign in the current culture. For example, " 42 " gives 42 and "-3" gives -3.
            // A null or empty string, "4.2", or "2147483648" (one above int.MaxValue) all return
            // false and lead to the toast. Zero and negative ids pass this check and go to the
            // service unchanged.
            if (int.TryParse(depidString, out int depid))
            {
                // Parsing succeeded, use depid
                var response = await employeeService.GetEmployeeProfileDetails(EmployeeId,depid);
            }
            else
            {
                // Parsing failed, handle the error
                ToastService.ShowToast("The department id could not be parsed as an integer.", ToastType.Error);
            }

        }

        /// <summary>
        /// This builds the whole page in code instead of in a .razor template. The output depends
        /// on no field of the component, so every employee id and every department id produces
        /// identical markup.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence number 0 marks a single markup frame whose content never changes, so
            // re-renders leave the DOM untouched. From the xxl breakpoint up, the left column
            // spans a third of the row and the right column two thirds; below xxl, each takes the
            // full width. The yearly report card is hidden by display: none until some other style
            // or script overrides it. The two Add buttons use Bootstrap offcanvas attributes to
            // open elements with the ids AddProjectModal and AddToolModal, so those ids must be
            // present on the page for the buttons to respond.
            builder.AddMarkupContent(0, """
            <div class="row"><div class="col-xxl-4 col-xl-12"><div class="card custom-card overflow-hidden"><div class="card-body p-0"><div class="d-sm-flex align-items-top p-4 border-bottom-0 main-profile-cover"><div><span class="avatar avatar-xxl avatar-rounded online me-3"><img src="https://images.filmibeat.com/img/popcorn/profile_photos/john-abraham-20130923122123-1942.jpg"></span></div>
                                <div class="flex-fill main-profile-info"><div class="d-flex align-items-center justify-content-between"><h6 class="fw-semibold mb-1 text-fixed-white">Alex</h6></div>
                                    <p class="mb-1 text-fixed-white op-8">Web Developer</p>
                                    <p class="fs-12 mb-1 op-8 text-fixed-white"><span class="me-3">
                                            Date of Joining: 12
                                            Feb 2016
                                        </span></p>
                                    <p class="fs-12 text-fixed-white op-8"><span class="me-3">
                                            Total Experience: 8
                                            Years
                                        </span></p>
                                    <div class="d-flex align-items-center justify-content-between"><a href="Employee/PerformanceReport" class="btn btn-white btn-wave"><i class="ri-file-chart-line me-1 align-middle"></i> Performance Report</a></div></div></div>
                            <div class="p-4 border-bottom border-block-end-dashed"><div><p class="fs-15 mb-2 fw-semibold">Account Details </p>
                                    <div class="mb-0 profile-action account-detail"><p class="fs-12 text-fixed-white mb-3 op-8 management-change"><span class="me-3"><label>Status: </label>Active</span></p>
                                        <p class="fs-12 text-fixed-white mb-3 op-8 management-change"><span class="me-3"><label>Status Update: </label>Not Allowed</span></p>
                                        <p class="fs-12 text-fixed-white mb-3 op-8 management-change"><span class="me-3"><label>Employee ID: </label>EMP1276898</span></p>
                                        <p class="fs-12 text-fixed-white mb-0 op-8 management-change"><span class="me-3"><label>Manager: </label>Jordan Blake</span></p></div></div></div>
                            <div class="p-4 border-bottom border-block-end-dashed"><div><p class="fs-15 mb-2 fw-semibold">Assign Awards</p>
                                    <div class="d-flex mb-0 profile-awards assign-awards"><a href="javascript:void();"><img src="../assets/images/awards/appreciation.png"></a>
                                        <a href="javascript:void();"><img src="../assets/images/awards/gold.png"></a>
                                        <a href="javascript:void();"><img src="../assets/images/awards/trophy.png"></a>
                                        <a href="javascript:void();"><img src="../assets/images/awards/diamond.png"></a>
                                        <a href="javascript:void();"><img src="../assets/images/awards/low-performance.png"></a>
                                        <a href="javascript:void();"><img src="../assets/images/awards/pip.png"></a>
                                        <a href="javascript:void();"><img src="../assets/images/awards/attendance.png"></a></div></div></div>
                            <div class="p-4 border-bottom border-block-end-dashed"><p class="fs-15 mb-2 me-4 fw-semibold">Contact Information</p>
                                <div class="text-muted"><p class="align-items-center d-flex mb-2"><span class="avatar avatar-sm avatar-rounded me-2 bg-light text-muted"><i class="ri-mail-line align-middle fs-14"></i></span><span class="fs-13 word-break">alex@company.example</span></p>
                                    <p class="align-items-center d-flex mb-2"><span class="avatar avatar-sm avatar-rounded me-2 bg-light text-muted"><i class="ri-phone-line align-middle fs-14"></i></span> <span class="fs-13">+00 0000000000</span></p>
                                    <p class="align-items-center d-flex mb-2"><span class="avatar avatar-sm avatar-rounded me-2 bg-light text-muted"><i class="ri-map-pin-line align-middle fs-14"></i></span> <span class="fs-13 word-break">12 Sample Road, Sample City </span></p></div></div>
                            <div class="p-4 border-bottom border-block-end-dashed"><p class="fs-15 mb-2 me-4 fw-semibold">Skills :</p>
                                <div><a href="javascript:void(0);"><span class="badge bg-primary m-1">
                                            Cloud
                                            computing
                                        </span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Data analysis</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">DevOps</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">
                                            Machine
                                            learning
                                        </span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Programming</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Security</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Python</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">JavaScript</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Ruby</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">PowerShell</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">Statistics</span></a><a href="javascript:void(0);"><span class="badge bg-primary m-1">SQL</span></a></div></div></div></div></div>
                <div class="col-xxl-8 col-xl-12"><div class="row"><div class="col-xl-12 col-xl-"><div class="card custom-card YearlyReport_Card" style="display: none;"><div class="card-header justify-content-between"><div class="card-title">Yearly Report</div></div>
                                <div class="card-body"><div class="table-responsive theme_table mb-0"><div class="table-responsive theme_table"><table class="table text-nowrap table-hover border table-bordered"><thead><tr><th scope="col">Month</th>
                                                        <th scope="col">Upwork Hours</th>
                                                        <th scope="col">Fixed Billing Hours</th>
                                                        <th scope="col">Non Billable Hours</th>
                                                        <th scope="col">Productive Hours</th>
                                                        <th scope="col">Monthly Potential Hours</th></tr></thead>
                                                <tbody><tr><td>October (2023)</td>
                                                        <td>
                                                            60:00
                                                        </td>
                                                        <td>
                                                            60:00
                                                        </td>
                                                        <td class="text-danger">
                                                            12:00
                                                        </td>
                                                        <td class="text-success"><b> 60:00</b></td>
                                                        <td class="text-success"><b> 190:00</b></td></tr>
                                                    <tr><td>November (2023)</td>
                                                        <td>60:00</td>
                                                        <td>60:00</td>
                                                        <td class="text-danger">12:00</td>
                                                        <td class="text-success"><b> 60:00</b></td>
                                                        <td class="text-success"><b> 110:00</b></td></tr>
                                                    <tr><td>December (2023)</td>
                                                        <td>78:00</td>
                                                        <td>20:00</td>
                                                        <td class="text-danger">20:00</td>
                                                        <td class="text-success"><b> 98:00</b></td>
                                                        <td class="text-success"><b> 180:00</b></td></tr>
                                                    <tr><td>January (2024)</td>
                                                        <td>10:00</td>
                                                        <td>10:00</td>
                                                        <td class="text-danger">20:00</td>
                                                        <td class="text-success"><b> 30:00</b></td>
                                                        <td class="text-success"><b> 120:00</b></td></tr>
                                                    <tr><td>February (2024)</td>
                                                        <td>50:00</td>
                                                        <td>10:00</td>
                                                        <td class="text-danger">60:00</td>
                                                        <td class="text-success"><b> 60:00</b></td>
                                                        <td class="text-success"><b> 160:00</b></td></tr>
                                                    <tr><td>March (2024)</td>
                                                        <td>50:00</td>
                                                        <td>10:00</td>
                                                        <td class="text-danger">60:00</td>
                                                        <td class="text-success"><b> 30:00</b></td>
                                                        <td class="text-success"><b> 140:00</b></td></tr></tbody>
                                                <tfoot><tr><td class="text-bold">Total </td>
                                                        <td>320:00</td>
                                                        <td>120:00</td>
                                                        <td class="text-danger">30:00</td>
                                                        <td class="text-success text-bold"><b>260:00</b></td>
                                                        <td class="text-success text-bold"><b>560:00</b></td></tr></tfoot></table></div></div></div></div>
                            <div class="card custom-card projectsCard"><div class="card-header justify-content-between"><div class="card-title">Your Projects</div>
                                    <div class="btn-list mb-4"><button type="button" class="btn btn-primary btn-wave" data-bs-toggle="offcanvas" data-bs-target="#AddProjectModal" aria-controls="AddProjectModal"><i class="bx bx-briefcase-alt-2 me-2 align-middle"></i>Add Your Project
                                        </button></div></div>
                                <div class="card-body"><ul class="list-group"><li class="d-flex gap-2 justify-content-between list-group-item flex-wrap"><div><div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap"> Project : </div>
                                                    <span class>Sample Data Project</span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">Technology : </div>
                                                    <span class>C#, React, MVC</span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">Description : </div>
                                                    <span class>
                                                        Lorem ipsum dolor sit amet consectetur adipisicing elit.
                                                        Repudiandae, repellendus rem rerum!
                                                    </span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">Production Url : </div>
                                                    <span class><a target="_blank" href="https://dsm.example/">
                                                            https://dsm.example/
                                                        </a></span></div></div></li>
                                        <li class="d-flex gap-2 justify-content-between list-group-item flex-wrap"><div><div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap"> Project : </div>
                                                    <span class>Sample Data Project</span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">Technology : </div>
                                                    <span class>C#, React, MVC</span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">Description : </div>
                                                    <span class>
                                                        Lorem ipsum dolor sit amet consectetur adipisicing elit.
                                                        Repudiandae, repellendus rem rerum!
                                                    </span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">Production Url : </div>
                                                    <span class><a target="_blank" href="https://dsm.example/">https://dsm.example/</a></span></div></div></li></ul></div></div>
                            <div class="card custom-card projectsCard"><div class="card-header justify-content-between"><div class="card-title">Your Tools</div>
                                    <div class="btn-list mb-4"><button type="button" class="btn btn-primary btn-wave" data-bs-toggle="offcanvas" data-bs-target="#AddToolModal" aria-controls="AddToolModal"><i class="ri-draft-line me-2 align-middle"></i>Add
                                            Tool
                                        </button></div></div>
                                <div class="card-body"><ul class="list-group"><li class="d-flex gap-2 justify-content-between list-group-item flex-wrap"><div><div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap"> Tool Name : </div>
                                                    <span class>Task Time Tracking</span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">Technology : </div>
                                                    <span class>C#, React, MVC</span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">
                                                        Description :
                                                    </div>
                                                    <span class>
                                                        Lorem ipsum dolor sit amet consectetur
                                                        adipisicing elit. Repudiandae, repellendus rem
                                                        rerum!
                                                    </span></div>
                                                <div class="d-flex  align-items-start line-text flex-wrap"><div class="me-2 fw-semibold nowrap">
                                                        Production Url :
                                                    </div>
                                                    <span class><a target="_blank" href="https://dsm.example/">https://dsm.example/</a></span></div></div></li></ul></div></div></div></div></div></div>
            """);
        }

    }
}
