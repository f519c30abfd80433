/*
 * Declares dashboard queries for a team lead covering team performance, project and module
 * billing, attendance and productivity. Most take a team lead id with either a single date or a
 * from/to range. Module and employee billing are keyed by project or employee id instead.
 */
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Dashboard;

namespace RenbeNor.Application.Interfaces.IServices.ITeamLeadDashBoard;

public interface ITeamLeadDashBoardService :IApiService
{
    Task<ResponseModel<List<TeamLeadTeamDetails>>> GetTeamPerformanceDetail(string teamLeadId,DateTime fromedate, DateTime todate);
    Task<ResponseModel<List<TeamLeadProjectDetails>>> GetProjectDetailsByTeamLead(string teamLeadId,DateTime fromedate, DateTime todate,int departmentId);
    /// <summary>
    /// The two status filters and departmentId are optional and default to null. The project and
    /// employee billing methods, by contrast, require departmentId.
    /// </summary>
    Task<ResponseModel<List<ProjectModuleDetail>>> GetModuleBillingDetailsByTeamLead(int projectId, DateTime fromedate, DateTime todate, string? Modulestatus = null, string? Paymentstatus = null, int? departmentId = null);
    Task<ResponseModel<List<TeamEmployeeGroupAttendance>>> GetEmployeeAttendanceByTeamLead(string teamLeadId, DateTime dateTime);
    Task<ResponseModel<List<TeamLeadPerformanceDetails>>> GetTeamLeadPerformanceDetails(string teamLeadId, DateTime dateTime);
    Task<ResponseModel<TeamsProductivity>> GetTeamsProductivity(string teamLeadId,DateTime dateTime);
    Task<ResponseModel<List<EmployeeProjectBillingDetailResponse>>> GetEmployeeProjectBillingDetailsByModule(string employeeId, DateTime fromedate, DateTime todate,int departmentId);
    /// <summary>
    /// The only method here driven by the shared PaginationModel instead of explicit ids and dates.
    /// </summary>
    Task<ResponseModel<List<ModuleDetailResponse>>> GetDeveloperProgressReport(PaginationModel paginationModel);
}
