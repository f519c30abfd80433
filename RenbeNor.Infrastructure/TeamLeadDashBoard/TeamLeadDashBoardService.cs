/*
 * Builds query strings for team-lead dashboard endpoints and hands each one to the inherited
 * GetAsync, returning its typed ResponseModel. The methods share no state between calls and may be
 * called in any order. The month-based methods send only the month and year of the given DateTime,
 * while the range-based ones format dates as yyyy-MM-dd. Only the progress report sends full
 * sortable timestamps, which it takes from a PaginationModel.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Application.Interfaces.IServices.ITeamLeadDashBoard;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Constant;
using RenbeNor.Domain.Models.CountByStatus;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.Dtos.Admin;
using RenbeNor.Domain.Models.Dtos.TeamLeadDashboard;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.TimeLogger;
using RenbeNor.Domain.Models.TimeLoggerVM;
using RenbeNor.Domain.ViewModels.Dashboard;

namespace RenbeNor.Infrastructure.Services.TeamLeadDashBoard
{
    public class TeamLeadDashBoardService : ApiService, ITeamLeadDashBoardService
    {
        /// <summary>
        /// This field is public and is set only in the constructor; the same factory is also passed
        /// to the base class.
        /// </summary>
        public readonly IHttpClientFactory _httpClientFactory;

        public TeamLeadDashBoardService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        public async Task<ResponseModel<List<TeamEmployeeGroupAttendance>>> GetEmployeeAttendanceByTeamLead(string teamLeadId,DateTime dateTime)
        {
            // Only Month and Year are taken from dateTime, so any day in the same month gives the
            // same query; for example, a value in the third month sends Month=3.
            var apiEndpoint = $"{"TeamLeadDashboard/GetTeamAttendance"}" +
                              $"?Month={dateTime.Month}&Year={dateTime.Year}&TeamLeadId={teamLeadId}";
            // The ResponseModel from GetAsync is returned as is, with no null check or unwrapping
            // here, unlike the super-admin service.
            return await GetAsync<List<TeamEmployeeGroupAttendance>>(apiEndpoint);
        }

        public async Task<ResponseModel<List<ProjectModuleDetail>>> GetModuleBillingDetailsByTeamLead(int projectId, DateTime fromdate, DateTime todate,string Modulestatus, string Paymentstatus, int? departmentId)
        {
            // Dates are sent as yyyy-MM-dd, whatever the client culture.
            // A null departmentId is sent as an empty departmentId= value, not left out.
            string apiEndpoint = $"{"TeamLeadDashboard/GetProjectModuleBillingDetailsByProjectID"}?" +
                $"ProjectId={projectId}&FromDate={fromdate:yyyy-MM-dd}&ToDate={todate:yyyy-MM-dd}&departmentId={departmentId}";

            // Add optional parameters if they are not null or empty
            if (!string.IsNullOrEmpty(Modulestatus))
            {
                apiEndpoint += $"&ModuleStatus={Modulestatus}";
            }

            // Each status filter is appended only when it is non-empty, so with only Paymentstatus
            // set the query ends in &departmentId=...&PaymentStatus=value, and when both are set
            // ModuleStatus always comes first.
            if (!string.IsNullOrEmpty(Paymentstatus))
            {
                apiEndpoint += $"&PaymentStatus={Paymentstatus}";
            }

            return await GetAsync<List<ProjectModuleDetail>>(apiEndpoint);
        }


        public async Task<ResponseModel<List<TeamLeadProjectDetails>>> GetProjectDetailsByTeamLead(string teamLeadId, DateTime fromdate, DateTime todate, int departmentId )
        {
            // departmentId is a non-nullable int here, so a number is always sent, unlike the
            // nullable filter in the billing query above.
            string apiEndpoint = $"{"TeamLeadDashboard/GetTeamLeadTotalProjectsDetail"}?" +
                 $"FromDate={fromdate:yyyy-MM-dd}&ToDate={todate:yyyy-MM-dd}" +
                 $"&TeamLeadId={teamLeadId}&departmentId={departmentId}";

            return await GetAsync<List<TeamLeadProjectDetails>>(apiEndpoint);
        }
        public async Task<ResponseModel<List<TeamLeadPerformanceDetails>>> GetTeamLeadPerformanceDetails(string teamLeadId, DateTime dateTime)
        {
            var apiEndpoint = $"{"TeamLeadDashboard/GetEmployeePerformanceDetails"}" +
                $"?Month={dateTime.Month}&Year={dateTime.Year}";
            return await GetAsync<List<TeamLeadPerformanceDetails>>(apiEndpoint);
        }
        public async Task<ResponseModel<List<TeamLeadTeamDetails>>> GetTeamPerformanceDetail(string teamLeadId, DateTime fromdate, DateTime todate)
        {
            // The range is sent as two date-only values, so any time-of-day part of fromdate and
            // todate is dropped before the request.
            var apiEndpoint = $"{"TeamLeadDashboard/GetTeamPerformanceDetail"}" +
                $"?FromDate={fromdate:yyyy-MM-dd}&ToDate={todate:yyyy-MM-dd}" +
                $"&TeamLeadId={teamLeadId}";
            return await GetAsync<List<TeamLeadTeamDetails>>(apiEndpoint);
        }

        public async Task<ResponseModel<TeamsProductivity>> GetTeamsProductivity(string teamLeadId, DateTime dateTime)
        {
            var apiEndpoint = $"{"TeamLeadDashboard/GetTeamsProductivity"}" +
                                     $"?Month={dateTime.Month}&Year={dateTime.Year}&TeamLeadId={teamLeadId}";

            // Unlike the list methods, this endpoint's response is read as a single
            // TeamsProductivity object.
            return await GetAsync<TeamsProductivity>(apiEndpoint);
        }


        public async Task<ResponseModel<List<EmployeeProjectBillingDetailResponse>>> GetEmployeeProjectBillingDetailsByModule(string employeeId, DateTime fromdate, DateTime todate ,int departmentId)
        {
            // The trailing & on the middle segment joins departmentId as its own query key, giving
            // ...&ToDate=yyyy-MM-dd&departmentId=n.
            string apiEndpoint = $"{"TeamLeadDashboard/GetEmployeeProjectBillingDetailsByModule"}?"
                + $"EmployeeId={employeeId}&FromDate={fromdate:yyyy-MM-dd}&ToDate={todate:yyyy-MM-dd}&" 
                +$"departmentId={departmentId}";
             
            return await GetAsync<List<EmployeeProjectBillingDetailResponse>>(apiEndpoint);
        }

        public async Task<ResponseModel<List<ModuleDetailResponse>>> GetDeveloperProgressReport(PaginationModel paginationModel)
        {
            // TeamAdminId is sent under the name TeamLeadId, and StartDate and EndDate are sent in
            // the sortable format, with their time, unlike the other date filters.
            string apiEndpoint = $"{"TeamLeadDashboard/GetDeveloperProgressReport"}?" +
               $"ProjectId={paginationModel.ProjectId}&TeamLeadId={paginationModel.TeamAdminId}" +
               $"&FromDate={paginationModel.StartDate:s}&ToDate={paginationModel.EndDate:s}&departmentId={paginationModel.DepartmentId}";

            // With a midnight StartDate, the :s format sends FromDate=yyyy-MM-ddT00:00:00, so the
            // server receives a time part as well as the date.
            return await GetAsync<List<ModuleDetailResponse>>(apiEndpoint);
        }
    }
}
