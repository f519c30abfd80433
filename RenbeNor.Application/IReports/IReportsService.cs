/*
 * Declares the application layer's asynchronous report queries, each wrapping its rows or summary
 * in a ResponseModel. Callers choose one of several request models: ReportsPaginationModel,
 * ReportsManagerPaginationModel, HrReportsPaginationModel, RequestStatusForDeveloperReport or the
 * plain PaginationModel. That model carries the paging and filter values the implementation reads.
 * Every method accepts an optional CancellationToken that defaults to none.
 */
using System;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Reports;
using static RenbeNor.Domain.ViewModels.ClientTeamMemberVM;
using static RenbeNor.Domain.ViewModels.ReportVM.ReportRequestResponses;
using static RenbeNor.Domain.ViewModels.Reports.ReportRequestResponses;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenbeNor.Domain.Models.Responses;
using Task = System.Threading.Tasks.Task;
using RenbeNor.Domain.Models.ToDos;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.CustomResponse;
using RenbeNor.Domain.ViewModels.GetClientList;
using static RenbeNor.Domain.ViewModels.Reports.Manager.EmployeeReportForManagerVM;
using RenbeNor.Domain.ViewModels.Reports;

namespace RenbeNor.Application.Interfaces.IServices.IReports;

/// <summary>
/// Extends no base interface, so unlike the manager, team-lead and trainee services it is not an
/// IApiService.
/// </summary>
public interface IReportsService
{ 

	/// <summary>
	/// Report is written with its full namespace, which fixes the type regardless of the many
	/// namespaces imported above. Results come back as a flat list.
	/// </summary>
	Task<ResponseModel<List<RenbeNor.Domain.Models.Reports.Report>>> GetReportsDetailsByTLAsync(ReportsPaginationModel paginationModel, CancellationToken cancellationToken = default);
	Task<ResponseModel<EmployeeReportResponse>> GetEmployeesReport(ReportsManagerPaginationModel paginationModel, CancellationToken cancellationToken = default);
    Task<ResponseModel<DeveloperReportResponse>> GetDevelopersReport(RequestStatusForDeveloperReport paginationModel,CancellationToken cancellationToken = default);
	/// <summary>
	/// The only report here keyed by a plain department id. The date bounds, search text and
	/// TeamAdminId all default to null, so a caller may pass just departmentId.
	/// </summary>
	Task<ResponseModel<List<TLTeamReportByDepartment>>> GetTeamReportByDepartment(int departmentId, DateTime? from = null, DateTime? to = null, string? SearchValue = null, string? TeamAdminId = null, CancellationToken cancellationToken = default);
	Task<ResponseModel<List<MonthlyHoursReport>>> GetMonthlyHoursReportByTLAsync(ReportsPaginationModel paginationModel, CancellationToken cancellationToken = default);
	Task<ResponseModel<List<MonthlyHoursReportForAdmin>>> GetMonthlyHoursReport(ReportsPaginationModel paginationModel, CancellationToken cancellationToken = default);
	Task<ResponseModel<ProjectReportResponseModel>> GetActiveProjectReportAsync(ReportsManagerPaginationModel managerPaginationModel, CancellationToken cancellationToken = default);
	/// <summary>
	/// The two HR reports share HrReportsPaginationModel. This one yields a single
	/// AttendenceReportModel rather than a list.
	/// </summary>
	Task<ResponseModel<AttendenceReportModel>> GetEmployeesAttendenceReport(HrReportsPaginationModel paginationModel, CancellationToken cancellationToken = default);
	Task<ResponseModel<MonthlyLeaveReport>> GetEmployeesMonthlyLeaveReportByHR(HrReportsPaginationModel paginationModel, CancellationToken cancellationToken = default);
	Task<ResponseModel<List<ClientReportResponse>>> GetClientReport(PaginationModel paginationModel, CancellationToken cancellationToken = default);
	/// <summary>
	/// The element type is spelled out in full, selecting the DeveloperBillingReport in
	/// Domain.ViewModels.Reports.
	/// </summary>
	Task<ResponseModel<List<RenbeNor.Domain.ViewModels.Reports.DeveloperBillingReport>>> GetDeveloperProjectBillingReportAsync(ReportsPaginationModel reportsPagination, CancellationToken cancellationToken = default);
	Task<ResponseModel<List<ModulesListResponse>>> GetPaymentPendingReport(PaginationModel paginationModel, CancellationToken cancellationToken = default);
	Task<ResponseModel<List<GetWorkInHandReportResponse>>> GetWorkInHandReport(PaginationModel paginationModel, CancellationToken cancellationToken = default);
	/// <summary>
	/// This method and the next two share one shape. Both filters are optional strings, so Dep is
	/// text here, unlike the int departmentId taken by GetTeamReportByDepartment. Each result is a
	/// list of SelectModel items.
	/// </summary>
	Task<ResponseModel<List<SelectModel>>> GetEmployeeListForFullReport(string? Dep = null, string? SelectedManager = null, CancellationToken cancellationToken = default);
	Task<ResponseModel<List<SelectModel>>> GetProjectListForFullReport(string? Dep = null, string? SelectedManager = null, CancellationToken cancellationToken = default);
	Task<ResponseModel<List<SelectModel>>> GetClientListForFullReport(string? Dep = null, string? SelectedManager = null, CancellationToken cancellationToken = default);
	Task<ResponseModel<List<ReportResponse>>> GetFullReport(PaginationModel paginationModel, CancellationToken cancellationToken = default);
	Task<ResponseModel<ProfileReportResponse>> GetProfileReport(RequestStatusForDeveloperReport paginationModel, CancellationToken cancellationToken = default);
}
