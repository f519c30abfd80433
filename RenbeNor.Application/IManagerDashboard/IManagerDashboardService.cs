/*
 * Declares three async summary queries for a manager dashboard, covering teams, projects and team
 * productivity. Each takes optional manager or admin and department ids that default to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IManagerDashboard
{
    public interface IManagerDashboardService
    {
        Task<ResponseModel<List<TeamMemberResponse>>> GetTeamsSummaryByManager(string? managerid = null, string? departmentid = null);
        /// <summary>
        /// Month and year are passed as two separate DateTime values rather than as one date.
        /// </summary>
        Task<ResponseModel<ManagerDashboardModel>> GetProjectsSummaryByManager(DateTime dateMonth, DateTime DateYear, string? teamAdminId = null, string? departmentid = null);
        Task<ResponseModel<List<GetTeamsProductivityResponse>>> GetTeamsProductivitySummaryByManager(PaginationModel pagination, string? managerID = null, string? departmentid = null);
    }
}
