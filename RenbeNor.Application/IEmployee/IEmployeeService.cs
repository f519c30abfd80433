/*
 * Declares the asynchronous employee operations that an API-backed service must offer. These cover
 * paged listings, lookups by id, team lead or department, status changes and removals. Every
 * member returns a task of ResponseModel wrapping its payload, so callers await the call and read
 * both the result and the outcome from that one wrapper type.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IEmployee
{
    public interface IEmployeeService: IApiService
    {
        Task<ResponseModel<EmployeeResponseModel>> GetEmployeeAsync(PaginationModel pagination);
        Task<ResponseModel<GetEmployeeByTLResponse>> GetEmployeeByTLAsync(PaginationModel pagination);
        /// <summary>
        /// Takes both an employee id string and an int department id, and the payload comes back as
        /// a plain string rather than a typed model.
        /// </summary>
        Task<ResponseModel<string>> GetEmployeeProfileDetails(string employeeId, int DepID);

        Task<ResponseModel<EmployeeModel>> GetEmployeeByIdAsync(string EmployeeId);

        Task<ResponseModel<bool>> DeleteEmployeeByIdAsync(string employeeId);

        Task<ResponseModel<string>> RemoveEmployeeByManager(string EmployeeId);

        Task<ResponseModel<string>> UpdateEmployeeStatus(ActiveStatus activeStatus);
        Task<ResponseModel<List<ListItemModel>>> GetAllEmployeeStatus();
        Task<ResponseModel<List<ListItemModel>>> GetFilterEmployeeStatus();

        Task<ResponseModel<List<SelectModel>>> GetEmployeeListByTeamLeadAsync(string teamLeaderId);
        Task<ResponseModel<List<SelectModel>>> GetManagerListAsync();

        Task<ResponseModel<GetListOfNewRequestResponse>> GetListOfNewRequest(PaginationModel paginationModel);
        Task<ResponseModel<List<SelectModel>>> GetProjectListByDepartment();
        /// <summary>
        /// managerId and cancellationToken are optional, so a caller may pass only the pagination
        /// model; the token then defaults to CancellationToken.None.
        /// </summary>
        Task<ResponseModel<AllUserResponse>> GetAllUserAsync(PaginationModel paginationModel, string? managerId = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// depId is a nullable int, so null is a valid argument here.
        /// </summary>
        Task<ResponseModel<List<SalesPersonsReponse>>> GetSalesPersonsList(int? depId);
    }
}
