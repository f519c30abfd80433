/*
 * Team-lead page that lists the employees returned for the department in the signed-in user's
 * claims. OnInitializedAsync loads the employee list and then the department's designations.
 * Typing in the search box, changing the designation and clicking the User Name header all reload
 * the list through GetAllEmployeeByTL. That method writes the result into employeeByTL and
 * redraws. BuildRenderTree then renders one table row per result, numbered from currentPage and
 * pageSize, with an avatar built from the profile image or the first name's initial, and shows a
 * single "No data found" row when the result is empty.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices.IDesignation;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Components;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Toastr;
using RenbeNor.Domain.ViewModels.Employee;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Layout.Manager;

namespace RenbeNor.Pages.Common.TeamMember
{
    [Route("/Team/TeamMembers")]
    [Authorize(Policy = "IsTeamLead")]
    [Layout(typeof(_managerLayout))]
    public class TeamMemberTL : ComponentBase
    {
        [Inject] private IEmployeeService employeeService { get; set; } = default!;
        [Inject] private AuthenticationStateProvider AuthenticationStateProvider { get; set; } = null!;
        [Inject] private ToastService ToastService { get; set; } = default!;
        [Inject] private IConfiguration Configuration { get; set; } = default!;
        /// <summary>
        /// currentPage and pageSize are used only to number the rows; OnSearchInput resets
        /// currentPage to 1.
        /// </summary>
        protected int currentPage { get; set; } = 1;
        protected int pageSize { get; set; } = 50;
        /// <summary>
        /// Search text; set on each keystroke by OnSearchInput and also by the onchange binder,
        /// then sent as SearchValue.
        /// </summary>
        private string searchValue { get; set; } = string.Empty;
		/// <summary>
		/// These two properties are hidden by the parameters of GetAllEmployeeByTL, which use the
		/// same names, so the request reads the parameters and never these properties.
		/// </summary>
		private string sortColumn { get; set; } = string.Empty;
        private string sortOrder { get; set; } = string.Empty;
        /// <summary>
        /// Starts empty rather than null, so BuildRenderTree can read results before the first load
        /// finishes.
        /// </summary>
        public GetEmployeeByTLResponse employeeByTL = new GetEmployeeByTLResponse();
        [Inject] protected IDesignationService designationService { get; set; } = default!;
        private List<DesignationModel> designations = new List<DesignationModel>();
        /// <summary>
        /// Column and direction of the current sort; they start as Name ascending and are changed
        /// only by SortByColumn.
        /// </summary>
        private string currentSortColumn = "Name";
        private bool isAscending = true;
        private int departmentId { get; set; }        
        protected string selectedDesignation { get; set; } = string.Empty;       
        /// <summary>
        /// Compared with each employee's Id to decide whether the name links to the user's own
        /// profile page or to that employee's details page.
        /// </summary>
        public string UserID { get; set; }
        /// <summary>
        /// Employees load before designations; if the first call fails, its exception becomes a
        /// toast and the designations still load.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await GetAllEmployeeByTL();
            await GetDesignations();
        }
        /// <summary>
        /// Calls with no arguments (search and designation changes) send null for both SortColumn
        /// and SortOrder; only SortByColumn passes real values.
        /// </summary>
        private async Task GetAllEmployeeByTL(string? sortColumn = null, string? sortOrder = null)
        {
            try
            {
                string depId = await Helper.GetDepartmentIdAsync(AuthenticationStateProvider);

                // If the department id from the user's claims is not an integer, no request is
                // made, the current list stays as it is, and the page just redraws.
                if (int.TryParse(depId, out int parsedDepartmentId))
                {
                    var pagination = new PaginationModel
                    {
                        DepartmentId = Convert.ToInt32(depId),
                        SearchValue = searchValue,
                        SortColumn = sortColumn,
                        SortOrder = sortOrder
                    };
                    var response = await employeeService.GetEmployeeByTLAsync(pagination);
                    // A null Model leaves the previous list on screen and shows the service's
                    // Message as an error toast.
                    if (response.Model != null)
                    {
                        employeeByTL = response.Model;
                    }
                    else
                    {
                        ToastService.ShowToast(response.Message, ToastType.Error);
                    }

                }

                // Called after both outcomes, so search and designation handlers redraw without
                // doing it themselves.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                ToastService.ShowToast(ex.Message, ToastType.Error);
            }
        }
        /// <summary>
        /// Failures are swallowed: a non-numeric department id or a failing service leaves
        /// designations as it was, which is empty on first load.
        /// </summary>
        private async Task GetDesignations()
        {
            try
            {
                int DepId = Convert.ToInt32(await Helper.GetDepartmentIdAsync(AuthenticationStateProvider));
                var response = await designationService.GetAllDesignationAsync(DepId);
                if (response.Model != null)
                {
                    designations = response.Model;
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// async void handler; the placeholder text "Select Designation" clears the stored
        /// designation, and any other value is stored as is; the list is reloaded in both cases.
        /// </summary>
        private async void OnDesignationChange(ChangeEventArgs e)
        {
            string designation = e.Value.ToString();
            if (designation != "Select Designation")
            {                
                selectedDesignation = designation;
                await GetAllEmployeeByTL();
            }
            else
            {                
                selectedDesignation = string.Empty;
                await GetAllEmployeeByTL();
            }
        }
        /// <summary>
        /// Fires on every keystroke, so each character typed sends a new request with the full
        /// current text.
        /// </summary>
        private async void OnSearchInput(ChangeEventArgs e)
        {
            currentPage = 1;
            searchValue = e.Value.ToString();
            await GetAllEmployeeByTL();
            StateHasChanged();
        }
        /// <summary>
        /// Picking the current column again flips the direction, while a new column starts
        /// ascending. From the initial Name/ascending state, the first click sets isAscending to
        /// false and sends "desc", and the next click sends "asc".
        /// </summary>
        private async Task SortByColumn(string column)
        {
            if (currentSortColumn == column)
            {
                isAscending = !isAscending;
            }
            else
            {
                currentSortColumn = column;
                isAscending = true;
            }           
            string sortOrder = isAscending ? "asc" : "desc";
            await GetAllEmployeeByTL(currentSortColumn, sortOrder);
        }
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Team Members")));
            builder.CloseComponent();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-xl-12");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card custom-card");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card-header justify-content-between");
            builder.AddMarkupContent(11, "<div class=\"card-title\">Team Members</div>\n");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "filter-right d-flex gap-x-2");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "search_box");
            builder.AddMarkupContent(16, "<i class=\"ri-search-line\"></i>\n");
            builder.OpenElement(17, "input");
            builder.AddAttribute(18, "class", "form-control");
            builder.AddAttribute(19, "type", "text");
            builder.AddAttribute(20, "placeholder", "Search Here");
            // oninput gives live searching, while the onchange binder added with it keeps
            // searchValue in step with the value attribute.
            builder.AddAttribute(21, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchInput));
            builder.AddAttribute(22, "value", BindConverter.FormatValue(searchValue));
            builder.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this, value => searchValue = value, searchValue));
            // Tells the renderer that the binder updates the value attribute, so the input's own
            // text is not overwritten by a stale render.
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "card-body");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "table-responsive theme_table");
            builder.OpenElement(28, "table");
            builder.AddAttribute(29, "class", "table text-nowrap table-hover border table-bordered");

            builder.OpenElement(30, "thead");
            builder.OpenElement(31, "tr");
            builder.AddMarkupContent(32, "<th scope=\"col\" class=\"SR_No\">SR.No</th>\n");
            builder.AddMarkupContent(33, "<th scope=\"col\">Employee Id.</th>\n");
            builder.OpenElement(34, "th");
            // The handler passes currentSortColumn back in, so each click keeps the same column
            // and only toggles between ascending and descending.
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortByColumn(currentSortColumn)));
            builder.AddAttribute(36, "scope", "col");
            builder.AddMarkupContent(37, "\nUser Name\n");
            // Up and down arrows show the direction while Name is the sort column; any other
            // column shows the neutral sort icon.
            if (currentSortColumn == "Name")
            {
                if (isAscending)
                {
                    builder.AddMarkupContent(38, "<i class=\"fa fa-sort-up\" aria-hidden=\"true\"></i>");
                }
                else
                {
                    builder.AddMarkupContent(39, "<i class=\"fa fa-sort-down\" aria-hidden=\"true\"></i>");
                }
            }
            else
            {
                builder.AddMarkupContent(40, "<i class=\"fa fa-sort\" aria-hidden=\"true\"></i>");
            }
            builder.CloseElement();
            builder.AddMarkupContent(41, "<th scope=\"col\">Designation</th>\n");
            builder.AddMarkupContent(42, "<th scope=\"col\">Email</th>\n");
            builder.AddMarkupContent(43, "<th scope=\"col\">Employee Status</th>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(44, "tbody");
            // The first row's number follows from the page: with pageSize 50, page 1 starts at 1
            // and page 2 would start at 51; the counter goes up once per rendered row.
            int rowNumber = (currentPage - 1) * pageSize + 1;
            // A null or empty result list falls through to the single "No data found" row.
            if (employeeByTL.results != null && employeeByTL.results.Any())
            {
                foreach (GetEmployeeByTL employee in employeeByTL.results)
                {
                    // Every row reuses the fixed sequence numbers 45–75; Blazor's diff depends on
                    // these staying constant per call site, so they must not be computed.
                    builder.OpenElement(45, "tr");

                    builder.OpenElement(46, "td");
                    builder.OpenElement(47, "span");
                    builder.AddAttribute(48, "class", "text-nowrap");
                    builder.AddContent(49, rowNumber);
                    builder.AddContent(50, ".");
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(51, "td");
                    builder.OpenElement(52, "span");
                    builder.AddAttribute(53, "class", "text-nowrap");
                    builder.AddContent(54, employee.EmployeeNumber);
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(55, "td");
                    builder.OpenElement(56, "div");
                    builder.AddAttribute(57, "class", "d-flex align-items-center fw-semibold");
                    builder.OpenElement(58, "span");
                    builder.AddAttribute(59, "class", "avatar avatar-sm me-2 avatar-rounded");
                    builder.AddAttribute(60, "style", "background-color: var(--primary-bg-color);");
                    // The avatar shows the profile image if there is one, else the uppercased
                    // first letter of FirstName, else a dash. The image URL is the FilesBaseUrl
                    // setting with the file name appended.
                    if (!string.IsNullOrEmpty(employee.profileImageName))
                    {
                        builder.OpenElement(61, "img");
                        builder.AddAttribute(62, "src", Configuration["FilesBaseUrl"] + employee.profileImageName);
                        builder.AddAttribute(63, "style", "width: 100%; height: 100%; object-fit: cover;");
                        builder.CloseElement();
                    }
                    else if (!string.IsNullOrEmpty(employee.FirstName))
                    {
                        builder.OpenElement(64, "span");
                        builder.AddAttribute(65, "style", "font-size: 18px; color: white; text-transform: uppercase;");
                        builder.AddContent(66, employee.FirstName.Substring(0, 1));
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.AddMarkupContent(67, "<span style=\"font-size: 18px; color: white;\">-</span>");
                    }
                    builder.CloseElement();
                    builder.OpenElement(68, "a");
                    // The signed-in user's own row links to Profile/MyProfile; any other row links
                    // to Profile/UserProfileDetails/ followed by that employee's Id.
                    builder.AddAttribute(69, "href", "Profile/" + (UserID == employee.Id ? "MyProfile" : "UserProfileDetails/" + employee.Id));
                    builder.AddContent(70, employee.FirstName);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(71, "td");
                    builder.AddContent(72, employee.Designation);
                    builder.CloseElement();

                    builder.OpenElement(73, "td");
                    builder.AddContent(74, employee.Email);
                    builder.CloseElement();

                    // The status cell always shows the fixed text Active, whatever the employee's
                    // data.
                    builder.AddMarkupContent(75, "<td>\nActive\n</td>");

                    builder.CloseElement();
                    rowNumber++;
                }
            }
            else
            {
                // The colspan spans the whole table, so the message sits in one full-width cell.
                builder.AddMarkupContent(76, "<tr><td colspan=\"9\"><div class=\"no-data-found\">No data found</div></td></tr>");
            }
            builder.CloseElement();

            // Six closes end the table, the responsive wrapper, card-body, card, column and row
            // elements, innermost first.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
