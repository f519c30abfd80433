/*
 * Builds relative URLs for the manager dashboard endpoints from optional manager and department
 * filters and a month and year, then passes each URL to the inherited GetAsync and returns its
 * ResponseModel unchanged. Each method builds its own query string. A filter that is null, or
 * empty in two of the three methods, is left out rather than sent blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RenbeNor.Application;
using RenbeNor.Application.Interfaces.IServices.IManagerDashboard;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Infrastructure.Services.ManagerDashboard
{
    public class ManagerDashboardService : ApiService, IManagerDashboardService
    {
        private readonly IHttpClientFactory http;

        public ManagerDashboardService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;
        }

        #region Team Member

        /// <summary>
        /// For example, managerid "7" with a null departmentid gives
        /// "ManagerDashboard/GetTeamsSummary?teamAdminId=7", and both filters empty give the bare
        /// path.
        /// </summary>
        public async Task<ResponseModel<List<TeamMemberResponse>>> GetTeamsSummaryByManager(string managerid = null, string departmentid = null)
        {
            try
            {
                var queryParams = new List<string>();

                if (!string.IsNullOrEmpty(managerid))
                    queryParams.Add($"teamAdminId={managerid}");

                if (!string.IsNullOrEmpty(departmentid))
                    queryParams.Add($"departmentId={departmentid}");

                string endpoint = "ManagerDashboard/GetTeamsSummary";
                // The "?" is added only when at least one filter exists, so an unfiltered call
                // leaves no dangling separator.
                if (queryParams.Any())
                {
                    endpoint += "?" + string.Join("&", queryParams);
                }

                return await GetAsync<List<TeamMemberResponse>>(endpoint);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion

        #region Project Summary

        /// <summary>
        /// Only the Month of dateMonth and the Year of dateYear are sent, so the two arguments may
        /// be different dates. Filters are checked against null only, so an empty teamAdminId is
        /// still sent as "teamAdminId=".
        /// </summary>
        public async Task<ResponseModel<ManagerDashboardModel>> GetProjectsSummaryByManager(
            DateTime dateMonth, DateTime dateYear, string teamAdminId = null, string departmentId = null)
        {
            try
            {
                // Null entries are filtered out before joining, so skipped filters leave no "&&".
                // Month and Year are always present, which keeps the "?" valid.
                var queryParams = new List<string>
        {
            teamAdminId != null ? $"teamAdminId={teamAdminId}" : null,
            departmentId != null ? $"departmentId={departmentId}" : null,
            $"Month={dateMonth.Month}",
            $"Year={dateYear.Year}"
        }.Where(param => param != null);

                string queryString = string.Join("&", queryParams);
                string endpoint = "ManagerDashboard/GetProjectsSummary?" + queryString;

                return await GetAsync<ManagerDashboardModel>(endpoint);
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as an ApplicationException, with the original
                // exception kept as its InnerException.
                throw new ApplicationException("An error occurred while fetching project summaries.", ex);
            }
        }

        #endregion

        #region Team Productivity

        /// <summary>
        /// Month and Year come from the pagination model and always lead the query, so each
        /// optional filter can simply be appended with "&amp;".
        /// </summary>
        public async Task<ResponseModel<List<GetTeamsProductivityResponse>>> GetTeamsProductivitySummaryByManager(
    PaginationModel pagination, string? managerID = null, string? departmentid = null)
        {
            try
            {
                string endpoint = $"ManagerDashboard/GetTeamsProductivitySummary?Month={pagination.Month}&Year={pagination.Year}";

                if (!string.IsNullOrEmpty(managerID))
                {
                    endpoint += $"&TeamAdminId={managerID}";
                }

                if (!string.IsNullOrEmpty(departmentid))
                {
                    endpoint += $"&departmentId={departmentid}";
                }
                return await GetAsync<List<GetTeamsProductivityResponse>>(endpoint);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
    }
}
