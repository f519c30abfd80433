/*
 * Sends report queries to the backend API and returns the typed results. Each public method turns
 * a filter or pagination model into a relative "Reports/..." URL with a query string and fetches
 * it through the inherited GetAsync. Query strings are built in one of three ways: a dictionary
 * passed to Helper.BuildUrl, a hand-written interpolated string, or a list of key=value pairs
 * joined with "&" in which empty filters are left out. The first three methods copy Message and
 * Model into a new ResponseModel, or return an empty one when Model is null; every other method
 * returns GetAsync's response unchanged. The only state is the HTTP client factory handed to the
 * base class, so the methods can be called in any order.
 */
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using System.Net.Http.Json;
using RenbeNor.Application.Helpers.CurrentUser;
using RenbeNor.Application.Interfaces.IServices;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Domain.ViewModels.Reports;
using RenbeNor.Domain.ViewModels.Reports.Manager;

namespace RenbeNor.Infrastructure.Services.Reports
{
    /// <summary>
    /// Implements IReportsService on top of ApiService, whose GetAsync performs the request for
    /// every method here.
    /// </summary>
    public class ReportsService : ApiService, IReportsService
    {
        /// <summary>
        /// Keeps a reference to the same factory that the constructor also passes to the base
        /// class.
        /// </summary>
        private readonly IHttpClientFactory http;
        public ReportsService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            this.http = httpClientFactory;
        }

        /// <summary>
        /// Gets the team-lead report details filtered by employee, project, client and date range,
        /// without paging parameters.
        /// </summary>
        public async Task<ResponseModel<List<Report>>> GetReportsDetailsByTLAsync(ReportsPaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            // This is the only method here that catches exceptions; the methods below let any
            // failure from GetAsync reach the caller.
            try
            {
                var defaultUrl = "Reports/GetReportsDetailsByTL";
                var queryParams = new Dictionary<string, object?>
                {
                    { "EmployeeId", paginationModel.EmployeeId },
                    { "ProjectId", paginationModel.ProjectId },
                    { "ClientId", paginationModel.ClientId },
                    { "FromDate", paginationModel.FromDate },
                    { "ToDate", paginationModel.ToDate }
                };

                // The dictionary's keys become the query parameter names, so they must match the
                // server's names exactly.
                var url = Helper.BuildUrl(defaultUrl, queryParams);

                var result = await GetAsync<List<Report>>(url, cancellationToken);
                // A null Model yields a default ResponseModel, so any Message the server sent is
                // dropped in that case.
                if (result.Model == null)
                {
                    return new ResponseModel<List<Report>>();
                }
                // Only Message and Model are copied; any other property of the GetAsync result is
                // not carried over.
                return new ResponseModel<List<Report>>
                {
                    Message = result.Message,
                    Model = result.Model,
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while GetClientByIdAsync request: " + ex.Message);
                // On any exception the error text goes to the console and the caller gets a
                // response with both Message and Model null, the same shape as the not-found case
                // above.
                return new ResponseModel<List<Report>>()
                {
                    Message = null,
                    Model = null,
                };
            }
        }
        /// <summary>
        /// Uses the same filters as GetReportsDetailsByTLAsync, adds PageNumber and PageSize, and
        /// reshapes the result in the same way.
        /// </summary>
        public async Task<ResponseModel<List<MonthlyHoursReport>>> GetMonthlyHoursReportByTLAsync(ReportsPaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            var defaultUrl = "Reports/GetMonthlyHoursReportByTL";
            var queryParams = new Dictionary<string, object?>
                {
                    { "EmployeeId", paginationModel.EmployeeId },
                    { "ProjectId", paginationModel.ProjectId },
                    { "ClientId", paginationModel.ClientId },
                    { "FromDate", paginationModel.FromDate },
                    { "ToDate", paginationModel.ToDate },
                    { "PageNumber", paginationModel.PageNumber },
                    { "PageSize", paginationModel.PageSize }
                };

            var url = Helper.BuildUrl(defaultUrl, queryParams);

            var result = await GetAsync<List<MonthlyHoursReport>>(url, cancellationToken);
            if (result.Model == null)
            {
                return new ResponseModel<List<MonthlyHoursReport>>();
            }
            return new ResponseModel<List<MonthlyHoursReport>>
            {
                Message = result.Message,
                Model = result.Model,
            };
        }
        /// <summary>
        /// Sends only the employee, date-range and paging filters; ProjectId and ClientId on the
        /// model are not sent to this endpoint.
        /// </summary>
        public async Task<ResponseModel<List<MonthlyHoursReportForAdmin>>> GetMonthlyHoursReport(ReportsPaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            var defaultUrl = "Reports/GetMonthlyHoursListForFullReport";
            var queryParams = new Dictionary<string, object?>
            {
                { "EmployeeId", paginationModel.EmployeeId },
                { "FromDate", paginationModel.FromDate },
                { "ToDate", paginationModel.ToDate },
                { "PageNumber", paginationModel.PageNumber },
                { "PageSize", paginationModel.PageSize }
            };
            var url = Helper.BuildUrl(defaultUrl, queryParams);
            var result = await GetAsync<List<MonthlyHoursReportForAdmin>>(url, cancellationToken);
            if (result.Model == null)
            {
                return new ResponseModel<List<MonthlyHoursReportForAdmin>>();
            }
            return new ResponseModel<List<MonthlyHoursReportForAdmin>>
            {
                Message = result.Message,
                Model = result.Model,
            };
        }
        /// <summary>
        /// Only SearchValue passes through Uri.EscapeDataString. A null search becomes an empty
        /// string, so "SearchValue=" is still sent, and a search of "a b" goes out as "a%20b". The
        /// other values are inserted exactly as their ToString output produces them.
        /// </summary>
        public async Task<ResponseModel<AttendenceReportModel>> GetEmployeesAttendenceReport(HrReportsPaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            var url =
            $"Reports/GetEmployeesAttendanceReport?" +
            $"Month={paginationModel.Month}&Year={paginationModel.Year}&PageNumber={paginationModel.PageNumber}&PageSize={paginationModel.PageSize}&SearchValue={Uri.EscapeDataString(paginationModel.SearchValue ?? string.Empty)}&TeamAdminId={paginationModel.TeamAdminId}&departmentId={paginationModel.DepartmentId}";
            return await GetAsync<AttendenceReportModel>(url, cancellationToken);
        }
        /// <summary>
        /// Same pattern as the attendance report, but the month and year keys are lowercase and
        /// there is no TeamAdminId parameter.
        /// </summary>
        public async Task<ResponseModel<MonthlyLeaveReport>> GetEmployeesMonthlyLeaveReportByHR(HrReportsPaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            var url =
            $"Reports/GetEmployeesMonthlyLeaveReportByHR?" +
            $"month={paginationModel.Month}&year={paginationModel.Year}&PageNumber={paginationModel.PageNumber}&PageSize={paginationModel.PageSize}&SearchValue={Uri.EscapeDataString(paginationModel.SearchValue ?? string.Empty)}&departmentId={paginationModel.DepartmentId}";
            return await GetAsync<MonthlyLeaveReport>(url, cancellationToken);
        }
        /// <summary>
        /// Sends paging, sorting, the hours range and the billing and hiring filters through
        /// Helper.BuildUrl; the key spelling "BilingType" is what goes into the query.
        /// </summary>
        public async Task<ResponseModel<ProjectReportResponseModel>> GetActiveProjectReportAsync(ReportsManagerPaginationModel managerPaginationModel, CancellationToken cancellationToken = default)
        {
            var defaultUrl = "Reports/GetProjectsReport";

            var queryParams = new Dictionary<string, object?>
            {
                { "PageNumber", managerPaginationModel.PageNumber },
                { "PageSize", managerPaginationModel.PageSize },
                { "StartDate", managerPaginationModel.StartDate },
                { "HoursFrom", managerPaginationModel.HoursFrom },
                { "HoursTo", managerPaginationModel.HoursTo },
                { "DepartmentId", managerPaginationModel.DepartmentId },
                { "TeamAdminId", managerPaginationModel.TeamAdminId },
                { "SearchValue", managerPaginationModel.SearchValue },
                { "SortColumn", managerPaginationModel.SortColumn },
                { "SortOrder", managerPaginationModel.SortOrder },
                { "BilingType", managerPaginationModel.BilingType },
                { "HiringStatus", managerPaginationModel.HiringStatus },
            };

            var url = Helper.BuildUrl(defaultUrl, queryParams);

            return await GetAsync<ProjectReportResponseModel>(url, cancellationToken);
        }
        /// <summary>
        /// Maps FromDate and ToDate on the request model to the query keys "From" and "To".
        /// </summary>
        public async Task<ResponseModel<DeveloperReportResponse>> GetDevelopersReport(EmployeeReportForManagerVM.RequestStatusForDeveloperReport paginationModel, CancellationToken cancellationToken = default)
        {
            var defaultUrl = "Reports/GetDevelopersReport";

            var queryParams = new Dictionary<string, object?>
            {
                { "PageNumber", paginationModel.PageNumber },
                { "PageSize", paginationModel.PageSize },
                { "DepartmentId", paginationModel.DepartmentId },
                { "TeamAdminId", paginationModel.TeamAdminId },
                { "SearchValue", paginationModel.SearchValue },
                { "From", paginationModel.FromDate},
                { "To", paginationModel.ToDate},
                { "SortOrder", paginationModel.SortOrder},
                { "SortColumn", paginationModel.SortColumn}
            };

            var url = Helper.BuildUrl(defaultUrl, queryParams);

            return await GetAsync<DeveloperReportResponse>(url, cancellationToken);
        }
        /// <summary>
        /// Sends paging, department, team admin, search and sort values for the employees report;
        /// there are no date filters.
        /// </summary>
        public async Task<ResponseModel<EmployeeReportResponse>> GetEmployeesReport(ReportsManagerPaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            var defaultUrl = "Reports/GetEmployeesReport";

            var queryParams = new Dictionary<string, object?>
            {
                { "PageNumber", paginationModel.PageNumber },
                { "PageSize", paginationModel.PageSize },
                { "DepartmentId", paginationModel.DepartmentId },
                { "SearchValue", paginationModel.SearchValue },
                { "TeamAdminId", paginationModel.TeamAdminId },
                { "SortColumn", paginationModel.SortColumn},
                { "SortOrder", paginationModel.SortOrder},
            };

            var url = Helper.BuildUrl(defaultUrl, queryParams);

            return await GetAsync<EmployeeReportResponse>(url, cancellationToken);
        }
        /// <summary>
        /// Builds the query by hand: DepartmentId and SearchValue are always added, while
        /// TeamAdminId, From and To are added only when they have values.
        /// </summary>
        public async Task<ResponseModel<List<TLTeamReportByDepartment>>> GetTeamReportByDepartment(int departmentId, DateTime? from = null, DateTime? to = null, string SearchValue = null, string TeamAdminId = null, CancellationToken cancellationToken = default)
        {
            var queryParams = new List<string>();
            queryParams.Add($"DepartmentId={departmentId}");
            // A null search is escaped as an empty string, so "SearchValue=" is always present in
            // the request.
            queryParams.Add($"SearchValue={Uri.EscapeDataString(SearchValue ?? string.Empty)}");
            // TeamAdminId is added without escaping, so its characters go into the URL as they
            // are.
            if(TeamAdminId.IsNullOrEmpty() != true )
            {
                queryParams.Add($"TeamAdminId={TeamAdminId}");
            }
            if (from.HasValue)
            {
                // The nullable DateTime is sent in the sortable format, whatever the client culture,
                // for example "2024-03-01T00:00:00".
                queryParams.Add($"From={from:s}");
            }

            if (to.HasValue)
            {
                queryParams.Add($"To={to:s}");
            }

            var unb = "Reports/GetTeamReport";

            // Because DepartmentId and SearchValue are always added, the list is never empty here.
            // With departmentId 4 and nothing else set, the URL is
            // "Reports/GetTeamReport?DepartmentId=4&SearchValue=".
            if (queryParams.Any())
            {
                unb += "?" + string.Join("&", queryParams);
            }


            return await GetAsync<List<TLTeamReportByDepartment>>(unb, cancellationToken);
        }
        public async Task<ResponseModel<List<DeveloperBillingReport>>> GetDeveloperProjectBillingReportAsync(ReportsPaginationModel reportsPagination, CancellationToken cancellationToken = default)
        {
            // Sends the employee and date range under the keys From and To; no value is escaped.
            var url = $"Reports/GetDeveloperProjectBillingReport?EmployeeId={reportsPagination.EmployeeId}&From={reportsPagination.FromDate:s}&To={reportsPagination.ToDate:s}";
            return await GetAsync<List<DeveloperBillingReport>>(url, cancellationToken);
        }
        public async Task<ResponseModel<List<ClientReportResponse>>> GetClientReport(PaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            // The query keys FromDate and ToDate take their values from StartDate and EndDate on
            // PaginationModel. The dates are sent in the sortable format; the other values exactly as
            // their ToString output produces them.
            var url = $"Reports/GetClientReport?FromDate={paginationModel.StartDate:s}&ToDate={paginationModel.EndDate:s}&DepartmentId={paginationModel.DepartmentId}&TeamAdminId={paginationModel.TeamAdminId}";
            return await GetAsync<List<ClientReportResponse>>(url, cancellationToken);
        }
        /// <summary>
        /// The lowercase keys and the "searchText" name are what this endpoint receives; the search
        /// value is inserted without escaping.
        /// </summary>
        public async Task<ResponseModel<List<ModulesListResponse>>> GetPaymentPendingReport(PaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            var url =
            $"Reports/GetPaymentPendingReport?" +
            $"teamAdminId={paginationModel.TeamAdminId}&departmentId={paginationModel.DepartmentId}&searchText={paginationModel.SearchValue}";
            return await GetAsync<List<ModulesListResponse>>(url, cancellationToken);
        }
        /// <summary>
        /// Same query shape as GetPaymentPendingReport, sent to the work-in-hand endpoint.
        /// </summary>
        public async Task<ResponseModel<List<GetWorkInHandReportResponse>>> GetWorkInHandReport(PaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            var url =
            $"Reports/GetWorkInHandReport?" +
            $"teamAdminId={paginationModel.TeamAdminId}&departmentId={paginationModel.DepartmentId}&searchText={paginationModel.SearchValue}";
            return await GetAsync<List<GetWorkInHandReportResponse>>(url, cancellationToken);
        }
        /// <summary>
        /// Returns select-list entries for the full-report employee filter, optionally narrowed by
        /// department and team admin.
        /// </summary>
        public async Task<ResponseModel<List<SelectModel>>> GetEmployeeListForFullReport(string? Dep = null, string? SelectedManager = null, CancellationToken cancellationToken = default)
        {
            // Build the URL and conditionally add 'departmentId' and 'teamAdminId'
            var url = "Reports/GetEmployeeListForFullReport";
            // Unlike GetTeamReportByDepartment, a null or empty filter leaves its key out entirely
            // instead of sending an empty value.
            var queryParams = new List<string>();

            if (!string.IsNullOrEmpty(Dep))
            {
                queryParams.Add($"departmentId={Dep}");
            }

            if (!string.IsNullOrEmpty(SelectedManager))
            {
                queryParams.Add($"teamAdminId={SelectedManager}");
            }

            // Construct the final URL with query parameters
            if (queryParams.Count > 0)
            {
                // With Dep "3" and no manager the URL becomes
                // "Reports/GetEmployeeListForFullReport?departmentId=3"; with neither filter set,
                // no "?" is appended.
                url += "?" + string.Join("&", queryParams);
            }
            return await GetAsync<List<SelectModel>>(url, cancellationToken);
        }
        /// <summary>
        /// Identical to GetEmployeeListForFullReport except for the endpoint, so a change to the
        /// filter rules should be made in all three list methods.
        /// </summary>
        public async Task<ResponseModel<List<SelectModel>>> GetProjectListForFullReport(string? Dep = null, string? SelectedManager = null, CancellationToken cancellationToken = default)
        {
            // Build the URL and conditionally add 'departmentId' and 'teamAdminId'
            var url = "Reports/GetProjectListForFullReport";
            var queryParams = new List<string>();

            if (!string.IsNullOrEmpty(Dep))
            {
                queryParams.Add($"departmentId={Dep}");
            }

            if (!string.IsNullOrEmpty(SelectedManager))
            {
                queryParams.Add($"teamAdminId={SelectedManager}");
            }

            // Construct the final URL with query parameters
            if (queryParams.Count > 0)
            {
                url += "?" + string.Join("&", queryParams);
            }
            return await GetAsync<List<SelectModel>>(url, cancellationToken);
        }
        /// <summary>
        /// The third copy of the list-loading pattern, fetching the client choices for the full
        /// report.
        /// </summary>
        public async Task<ResponseModel<List<SelectModel>>> GetClientListForFullReport(string? Dep = null, string? SelectedManager = null, CancellationToken cancellationToken = default)
        {
            // Build the URL and conditionally add 'departmentId' and 'teamAdminId'
            var url = "Reports/GetClientListForFullReport";
            var queryParams = new List<string>();

            if (!string.IsNullOrEmpty(Dep))
            {
                queryParams.Add($"departmentId={Dep}");
            }

            if (!string.IsNullOrEmpty(SelectedManager))
            {
                queryParams.Add($"teamAdminId={SelectedManager}");
            }

            // Construct the final URL with query parameters
            if (queryParams.Count > 0)
            {
                url += "?" + string.Join("&", queryParams);
            }
            return await GetAsync<List<SelectModel>>(url, cancellationToken);
        }
        /// <summary>
        /// The ClientId query value comes from the model's Client property, and the dates are
        /// written in the sortable format like GetClientReport; no value is escaped.
        /// </summary>
        public async Task<ResponseModel<List<ReportResponse>>> GetFullReport(PaginationModel paginationModel, CancellationToken cancellationToken = default)
        {
            var url = $"Reports/GetFullReportByManager?TeamAdminId={paginationModel.TeamAdminId}&DepartmentId={paginationModel.DepartmentId}&EmployeeId={paginationModel.EmployeeId}&ProjectId={paginationModel.ProjectId}&ClientId={paginationModel.Client}&FromDate={paginationModel.StartDate:s}&ToDate={paginationModel.EndDate:s}";
            return await GetAsync<List<ReportResponse>>(url, cancellationToken);
        }

        /// <summary>
        /// Every filter is optional: string values are added only when they are non-empty and
        /// paging values only when they are positive.
        /// </summary>
        public async Task<ResponseModel<ProfileReportResponse>> GetProfileReport(EmployeeReportForManagerVM.RequestStatusForDeveloperReport paginationModel, CancellationToken cancellationToken = default)
        {
            // Start building the URL
            var url = "Reports/GetProfileReport";

            // Build the query string using a list to handle multiple parameters
            var queryParams = new List<string>();

            // FromDate and ToDate are strings here and are sent exactly as given, with no date
            // formatting or escaping.
            if (!string.IsNullOrEmpty(paginationModel.FromDate))
            {
                queryParams.Add($"FromDate={paginationModel.FromDate}");
            }

            if (!string.IsNullOrEmpty(paginationModel.ToDate))
            {
                queryParams.Add($"ToDate={paginationModel.ToDate}");
            }
            // A PageSize or PageNumber of zero or less is left out, so a model with PageSize 10
            // and PageNumber 0 sends only "PageSize=10".
            if (paginationModel.PageSize > 0)
            {
                queryParams.Add($"PageSize={paginationModel.PageSize}");
            }
            if (paginationModel.PageNumber > 0)
            {
                queryParams.Add($"PageNumber={paginationModel.PageNumber}");
            }
            if (!string.IsNullOrEmpty(paginationModel.SearchValue))
            {
                // The search text is sent under the key "SearchColumn", not "SearchValue" as in
                // the other methods.
                queryParams.Add($"SearchColumn={paginationModel.SearchValue}");
            }
            if (!string.IsNullOrEmpty(paginationModel.SortColumn))
            {
                queryParams.Add($"SortColumn={paginationModel.SortColumn}");
            }
            if (!string.IsNullOrEmpty(paginationModel.SortOrder))
            {
                queryParams.Add($"SortOrder={paginationModel.SortOrder}");
            }

            // Add the query string to the URL
            if (queryParams.Any())
            {
                // When no filter applies, the bare "Reports/GetProfileReport" path is requested.
                url += "?" + string.Join("&", queryParams);
            }

            // Call the GetAsync method with the constructed URL
            return await GetAsync<ProfileReportResponse>(url, cancellationToken);

        }
    }
}
