/*
 * Declares two manager-facing report queries on top of IApiService. Each takes its own request
 * model and returns a list wrapped in ResponseModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Models.Reports.Manger;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Reports.Manager;
using static RenbeNor.Domain.ViewModels.Reports.Manager.EmployeeReportForManagerVM;

namespace RenbeNor.Application.Interfaces.IServices.IReports.Manger;

public interface IEmployeeReportForManagerService:IApiService
{
    Task<ResponseModel<List<DeveloperReportForManagerModel>>> GetActiveEmployeeReport(RequestStatusForDeveloperReport requestStatusForDays);
    /// <summary>
    /// Neither method here takes a CancellationToken, unlike those in IReportsService.
    /// </summary>
    Task<ResponseModel<List<DeveloperBillingReport>>> GetDeveloperProfileDetails(RequestBillingReport requestBillingReport);
}
