/*
 * Builds relative PerformanceReport and Employee URLs from an employee id and an optional date
 * range, then passes each URL to the inherited GetAsync or DeleteAsync helper and returns that
 * helper's ResponseModel unchanged. Employee-level range calls send dates as yyyy-MM-dd.
 * Team-level range calls send the sortable date-time form. The monthly billing calls take no range
 * at all. The only state the calls share is the injected client factory, so the methods can be
 * called in any order.
 */
using RenbeNor.Domain.Models.Performance;
using RenbeNor.Domain.Models.Responses;
using Newtonsoft.Json;
using RenbeNor.Application.Interfaces.IServices.IPerformance;
using RenbeNor.Application.Interfaces.IServices.IApiServices;

namespace RenbeNor.Infrastructure.Services.Performance
{
    /// <summary>
    /// Wraps the PerformanceReport endpoints for single employees and their teams, plus removing
    /// assigned awards.
    /// </summary>
    public class PerformanceService : ApiService, IPerformanceService, IApiService
    {
        /// <summary>
        /// Holds the same factory that is passed to the ApiService base constructor; none of the
        /// methods here read it directly.
        /// </summary>
        public readonly IHttpClientFactory _httpClientFactory;

        public PerformanceService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;

        }

        public async Task<ResponseModel<AttendanceSummary>> GetEmployeeAttendanceSummaryAsync(string employeeId, DateTime fromDate, DateTime toDate)
        {
            // Dates are sent as yyyy-MM-dd, so time of day is dropped; e.g. 2025-01-03 17:00 is
            // sent as 2025-01-03.
            return await GetAsync<AttendanceSummary>($"PerformanceReport/GetEmployeeAttendanceSummary?EmployeeId={employeeId}&From={fromDate.ToString("yyyy-MM-dd")}&To={toDate.ToString("yyyy-MM-dd")}");
        }

        public async Task<ResponseModel<List<EmployeeMonthlyBillingSummary>>> GetEmployeeMonthlyBillingSummaryAsync(string employeeId)
        {
            // Takes no date range, and the query key is lowercase employeeId, unlike the
            // EmployeeId key in the range calls.
            string url = $"PerformanceReport/GetEmployeeMonthlyBillingSummary?employeeId={employeeId}";
            return await GetAsync<List<EmployeeMonthlyBillingSummary>>(url);
        }

        public async Task<ResponseModel<List<ProjectBillingDetailSummary>>> GetEmployeeWorkedProjectWithBillingDetailSummaryAsync(string employeeId, DateTime fromDate, DateTime toDate)
        {
            // Dates are handled the same way as in GetEmployeeAttendanceSummaryAsync, so a To of
            // 2025-01-03 23:59 is sent as 2025-01-03.
            return await GetAsync<List<ProjectBillingDetailSummary>>($"PerformanceReport/GetEmployeeWorkedProjectWithBillingDetailSummary?EmployeeId={employeeId}&From={fromDate.ToString("yyyy-MM-dd")}&To={toDate.ToString("yyyy-MM-dd")}");
        }

        public async Task<ResponseModel<bool>> DeleteAssignAwardsAsync(string employeeId, int badgeId)
        {
            // The query key UserBadgeId carries badgeId, so the value identifies the user's badge
            // assignment.
            string url = $"Employee/DeleteAssignAwards?employeeId={employeeId}&UserBadgeId={badgeId}";

            // This is the only delete call here, and its response model is typed bool.
            return await DeleteAsync<bool>(url);
        }
        public async Task<ResponseModel<List<HoursSummary>>> GetTeamWorkedProjectSummaryAsync(string employeeId, DateTime from, DateTime to)
        {
            // Unlike the employee-level calls that use yyyy-MM-dd, the team calls send the sortable
            // format, including the time, whatever the client culture.
            string url = $"PerformanceReport/GetTeamWorkedProjectSummary?EmployeeId={employeeId}&From={from:s}&To={to:s}";
            // For example, a from of 2025-01-03 17:00 is sent as 2025-01-03T17:00:00, keeping the
            // hour that the employee-level calls drop.
            return await GetAsync<List<HoursSummary>>(url);
        }
        public async Task<ResponseModel<List<ProjectBillingDetailSummary>>> GetTeamWorkedProjectWithBillingDetailSummaryAsync(string employeeId, DateTime from, DateTime to)
        {
            string url = $"PerformanceReport/GetTeamWorkedProjectWithBillingDetailSummary?EmployeeId={employeeId}&From={from:s}&To={to:s}";
            return await GetAsync<List<ProjectBillingDetailSummary>>(url);
        }

        public async Task<ResponseModel<List<GetTeamProductivitySummary>>> GetTeamProductivitySummaryAsync(string employeeId, DateTime from, DateTime to)
        {
            string url = $"PerformanceReport/GetTeamProductivitySummary?EmployeeId={employeeId}&From={from:s}&To={to:s}";
            return await GetAsync<List<GetTeamProductivitySummary>>(url);
        }

       /// <summary>
       /// Team counterpart of GetEmployeeMonthlyBillingSummaryAsync, with the same result type and
       /// the same lowercase employeeId key.
       /// </summary>
       public async Task<ResponseModel<List<EmployeeMonthlyBillingSummary>>> GetTeamMonthlyBillingSummaryAsync(string employeeId)
        {
            string url = $"PerformanceReport/GetTeamMonthlyBillingSummary?employeeId={employeeId}";
            return await GetAsync<List<EmployeeMonthlyBillingSummary>>(url);
        }
        public async Task<ResponseModel<AttendanceSummary>> GetTeamAttendanceSummaryAsync(string employeeId, DateTime from, DateTime to)
        {
            // Returns one AttendanceSummary for the whole team, not a list per member.
            string url = $"PerformanceReport/GetTeamAttendanceSummary?EmployeeId={employeeId}&From={from:s}&To={to:s}";
            return await GetAsync<AttendanceSummary>(url);
        }

        public async Task<ResponseModel<List<HoursSummary>>> GetEmployeeWorkedProjectSummaryAsync(
    string employeeId, DateTime from, DateTime to)
        {
            // Employee counterpart of GetTeamWorkedProjectSummaryAsync with the same HoursSummary
            // result, but dates go out as yyyy-MM-dd, so the time of day is dropped.
            string url = $"PerformanceReport/GetEmployeeWorkedProjectSummary?EmployeeId={employeeId}&From={from.ToString("yyyy-MM-dd")}&To={to.ToString("yyyy-MM-dd")}";
            return await GetAsync<List<HoursSummary>>(url);
        }
    }
}
