/*
 * Declares the async operations for daily employee status entries. These cover listing and
 * fetching statuses for a day range, adding, updating and deleting entries, and lookups for
 * projects, modules, profiles, attendance and biometric logs. Most members return a task of
 * ResponseModel, but AddMultipleEmployeeStatusAsync returns a CombinedStatusResponseModel
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.ViewModels.Dashboard;
using RenbeNor.Domain.ViewModels;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Common;

namespace RenbeNor.Application.Interfaces.IServices.IEmployeeStatus
{
    public interface IEmployeeStatusService: IApiService
    {
        Task<ResponseModel<EmployeeStatusResponse>> GetEmployeeStatusList(RequestStatusForDays requestStatusForDays);
        Task<ResponseModel<MyStatusResponse>> GetEmployeeStatus(RequestStatusForDays requestStatusForDays);
        /// <summary>
        /// Adding one status model yields a list of nullable ints, so a single call can report
        /// several ids, and the list may contain null entries.
        /// </summary>
        Task<ResponseModel<List<int?>>> AddEmployeeStatusAsync(EmployeeStatusModel employeeStatus);

        Task<ResponseModel<int?>> UpdateEmployeeStatus(EmployeeStatusModel employeeStatusModel);
        /// <summary>
        /// Deletion comes in two forms: by a DeleteRequest here, or by a single int status id.
        /// </summary>
        Task<ResponseModel<bool>> DeleteEmployeeStatusByDate(DeleteRequest deleteRequest);
        Task<ResponseModel<bool>> DeleteEmployeeStatusById(int statusId);
        /// <summary>
        /// depid is an optional nullable string, so omitting it passes null.
        /// </summary>
        Task<ResponseModel<List<ProjectAssignedDetail>>> GetProjectList(string? depid = null);/*Project Assignment*/
        Task<ResponseModel<List<SelectList>>> GetUpworkProfileList();
        Task<ResponseModel<List<SelectListWithString>>> GetProjectModuleByProject(int ProjectId);
        Task<ResponseModel<ModuleDetailsModel>> GetProjectModuleDetails(string moduleId);
        Task<ResponseModel<EmployeeDetailsVM>> GetEmployeeAttendance(DateTime dateTime);
        Task<CombinedStatusResponseModel> AddMultipleEmployeeStatusAsync(List<EmployeeStatusModel> employeeStatusList);

        /// <summary>
        /// The page settings and the DateTime are supplied as separate arguments.
        /// </summary>
        Task<ResponseModel<List<GetBioMatricAttendanceLogsResponse>>> GetBioMatricAttendanceLogs(PaginationModel paginationModel, DateTime dateTime);
    }
}
