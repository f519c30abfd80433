/*
 * Declares async performance queries for a single employee and for a team, each keyed by an
 * employee id string. Most take a from and to DateTime range, while the monthly billing summaries
 * take only the id. One member removes an assigned award by badge id. Every member returns a task
 * of ResponseModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Performance;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IPerformance
{
    public interface IPerformanceService: IApiService
    {
        Task<ResponseModel<List<ProjectBillingDetailSummary>>> GetEmployeeWorkedProjectWithBillingDetailSummaryAsync(string employeeId,DateTime fromDate,DateTime toDate);
        Task<ResponseModel<AttendanceSummary>> GetEmployeeAttendanceSummaryAsync(string employeeId,DateTime fromDate,DateTime toDate);
        
        Task<ResponseModel<List<EmployeeMonthlyBillingSummary>>> GetEmployeeMonthlyBillingSummaryAsync(string employeeId); 
        /// <summary>
        /// The award is identified by the employee id together with an int badge id, so both are
        /// required to delete it.
        /// </summary>
        Task<ResponseModel<bool>> DeleteAssignAwardsAsync(string employeeId, int badgeId);
        /// <summary>
        /// Team queries take the same employee id and date range as the per-employee ones. Where a
        /// per-employee version exists, they return the same payload type, such as HoursSummary
        /// here.
        /// </summary>
        Task<ResponseModel<List<HoursSummary>>> GetTeamWorkedProjectSummaryAsync(string employeeId,DateTime from,DateTime to);
        Task<ResponseModel<List<ProjectBillingDetailSummary>>> GetTeamWorkedProjectWithBillingDetailSummaryAsync(string employeeId,DateTime from,DateTime to);
        /// <summary>
        /// Productivity has only a team form, returning GetTeamProductivitySummary items.
        /// </summary>
        Task<ResponseModel<List<GetTeamProductivitySummary>>> GetTeamProductivitySummaryAsync(string employeeId,DateTime from,DateTime to);
        Task<ResponseModel<List<EmployeeMonthlyBillingSummary>>> GetTeamMonthlyBillingSummaryAsync(string employeeId);
        Task<ResponseModel<AttendanceSummary>> GetTeamAttendanceSummaryAsync(string employeeId,DateTime from,DateTime to);
        Task<ResponseModel<List<HoursSummary>>> GetEmployeeWorkedProjectSummaryAsync(string employeeId,DateTime from,DateTime to);
    }
}
