/*
 * Wraps a set of HTTP endpoints for employee status entries, project and module lookups, and
 * attendance data, returning each result as a ResponseModel or, for batch adds, a
 * CombinedStatusResponseModel. Each method builds a relative URL, often with query values taken
 * from a request object, and passes it to an inherited GetAsync, PostAsync, PutAsync, DeleteAsync
 * or PostAddUpdateStatusAsync helper. The add, update and delete methods and the project and
 * Upwork profile list lookups catch exceptions and turn them into a response with an empty, zero,
 * false or null Model. The other read methods have no try block, so exceptions from the helpers
 * reach the caller. Beyond the injected factory, no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.ViewModels.Dashboard;
using RenbeNor.Domain.ViewModels.EmployeeStatus;
using static System.Runtime.InteropServices.JavaScript.JSType;

namespace RenbeNor.Infrastructure.Services.EmployeeStatus
{
    public class EmployeeStatusService : ApiService,IEmployeeStatusService
    {
        /// <summary>
        /// Holds the same factory instance that the constructor also passes to the base class.
        /// </summary>
        private readonly IHttpClientFactory http;
        public EmployeeStatusService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;

        }
        /// <summary>
        /// Adds one status through the batch endpoint and returns the API's list of nullable ints
        /// as it comes back.
        /// </summary>
        public async Task<ResponseModel<List<int?>>> AddEmployeeStatusAsync(EmployeeStatusModel employeeStatus)
        {
            try
            {

                // AddStatus is posted a list, the same URL AddMultipleEmployeeStatusAsync uses, so
                // a single status is wrapped in a one-element list.
                var employeeStatusList = new List<EmployeeStatusModel> { employeeStatus };
                string apiUrl = "EmployeeStatus/AddStatus";

                // Call API
                return await PostAsync<List<EmployeeStatusModel>, List<int?>>(apiUrl, employeeStatusList, CancellationToken.None);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // On an exception the Model is an empty list rather than null, so callers can
                // enumerate it without a null check, and Message holds the exception text.
                return new ResponseModel<List<int?>>()
                {
                    Message = new List<string> { ex.Message },
                    Model = new List<int?>(),
                };

            }
        }
        /// <summary>
        /// Posts the whole batch in one request and splits the per-item outcome into separate
        /// status and message lists.
        /// </summary>
        public async Task<CombinedStatusResponseModel> AddMultipleEmployeeStatusAsync(List<EmployeeStatusModel> employeeStatusList)
        {
            try
            {
                var apiUrl = "EmployeeStatus/AddStatus";

                var response = await PostAddUpdateStatusAsync<List<EmployeeStatusModel>, AddUpdateStatusResponseModel<EmployeeStatusModel>>(apiUrl, employeeStatusList, CancellationToken.None);

                // Each null level (Model, Success or Failure, and each item's ErrorMessages) falls
                // back to an empty list, so every list in the result is non-null. For example, two
                // success items with ErrorMessages ["a"] and null plus one failure item with
                // ["x","y"] give two success statuses, successMessages ["a"] and failureMessages
                // ["x","y"].
                var successStatuses = response.Model?.Success?.Select(x => x.Status).ToList() ?? new List<EmployeeStatusModel>();
                var failureStatuses = response.Model?.Failure?.Select(x => x.Status).ToList() ?? new List<EmployeeStatusModel>();
                // Messages are flattened across items, so a message can no longer be matched to
                // its status by position.
                var successMessages = response.Model?.Success?.SelectMany(x => x.ErrorMessages ?? new List<string>()).ToList() ?? new List<string>();
                var failureMessages = response.Model?.Failure?.SelectMany(x => x.ErrorMessages ?? new List<string>()).ToList() ?? new List<string>();
                var generalMessages = response.Message ?? new List<string>();

                return new CombinedStatusResponseModel
                {
                    SuccessStatuses = successStatuses,      // EmployeeStatusModel (status)
                    FailureStatuses = failureStatuses,      // EmployeeStatusModel (status)
                    SuccessMessages = successMessages,      // Strings (messages)
                    FailureMessages = failureMessages,      // Strings (messages)
                    GeneralMessages = generalMessages       // Strings (messages)
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // After an exception all four per-item lists are empty and only GeneralMessages
                // carries the prefixed exception text.
                return new CombinedStatusResponseModel
                {
                    SuccessStatuses = new List<EmployeeStatusModel>(),
                    FailureStatuses = new List<EmployeeStatusModel>(),
                    SuccessMessages = new List<string>(),
                    FailureMessages = new List<string>(),
                    GeneralMessages = new List<string> { $"An exception occurred: {ex.Message}" }
                };
            }
        }

        /// <summary>
        /// Sends the status with PUT and copies the int result into a nullable-int response. A null
        /// response and an exception both yield Model 0, with either a fixed message or the
        /// exception text.
        /// </summary>
        public async Task<ResponseModel<int?>> UpdateEmployeeStatus(EmployeeStatusModel employeeStatusModel)
        {
            try
            {
                var apiUrl = $"EmployeeStatus/UpdateStatus";

                var response = await PutAsync<EmployeeStatusModel, int>(apiUrl, employeeStatusModel, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel<int?>()
                    { Message = new List<string> { "Failed to UpdateEmployeeStatus" }, Model = 0 };
                }

                return new ResponseModel<int?>()
                { Message = response.Message, Model = response.Model };

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return new ResponseModel<int?>()
                { Message = new List<string> { ex.Message }, Model = 0 };

            }
        }
        /// <summary>
        /// Deletes a user's statuses up to ToDate. UserProfileId and ToDate are placed into the
        /// query string by interpolation, using each value's default string form.
        /// </summary>
        public async Task<ResponseModel<bool>> DeleteEmployeeStatusByDate(DeleteRequest deleteRequest)
        {
            try
            {
                var apiUrl = $"EmployeeStatus/DeleteStatusByDate?UserProfileId={deleteRequest.UserProfileId}&ToDate={deleteRequest.ToDate}";
                var result = await DeleteAsync<bool>(apiUrl, CancellationToken.None);
                // Either branch returns the API's Message and Model as they are, so a false Model
                // and its messages pass straight through to the caller.
                if(result.Model == true)
                {
                    return new ResponseModel<bool>()
                    { Message = result.Message, Model = result.Model };
                }
                else
                    return new ResponseModel<bool>()
                    { Message = result.Message, Model = result.Model };
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred while DeleteEmployeeStatus request: {ex.Message}");
                // An exception is reported as Model false, the same value the API uses for a
                // failed delete.
                return new ResponseModel<bool>()
                {
                    Message = new List<string> { ex.Message },
                    Model = false
                };

            }
        }
        /// <summary>
        /// Deletes a single status by id and returns the API's bool result in the same way as
        /// DeleteEmployeeStatusByDate.
        /// </summary>
        public async Task<ResponseModel<bool>> DeleteEmployeeStatusById(int statusId)
        {
            try
            {
                var apiUrl = $"EmployeeStatus/DeleteStatusById?id={statusId}";
                var result = await DeleteAsync<bool>(apiUrl, CancellationToken.None);
                if (result.Model == true)
                {
                    return new ResponseModel<bool>()
                    { Message = result.Message, Model = result.Model };
                }
                else
                    return new ResponseModel<bool>()
                    { Message = result.Message, Model = result.Model };
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred while DeleteEmployeeStatus request: {ex.Message}");
                return new ResponseModel<bool>()
                {
                    Message = new List<string> { ex.Message },
                    Model = false
                };

            }
        }
        /// <summary>
        /// Builds the GetAll query from the five request fields and returns the helper's response
        /// directly. There is no try block here, so exceptions propagate.
        /// </summary>
        public async Task<ResponseModel<EmployeeStatusResponse>> GetEmployeeStatusList(RequestStatusForDays requestStatusForDays)
        {
            var apiUrl = $"EmployeeStatus/GetAll" +
            $"?FromDate={requestStatusForDays.FromDate}&UserProfileId={requestStatusForDays.UserProfileID}&ToDate={requestStatusForDays.ToDate}&PageNumber={requestStatusForDays.PageNumber}&PageSize={requestStatusForDays.PageSize}";
            return await GetAsync<EmployeeStatusResponse>(apiUrl, CancellationToken.None);
        }
        /// <summary>
        /// Uses the same URL as GetEmployeeStatusList; only the type the response body is read
        /// into, MyStatusResponse, differs.
        /// </summary>
        public async Task<ResponseModel<MyStatusResponse>> GetEmployeeStatus(RequestStatusForDays requestStatusForDays)
        {
            var apiUrl = $"EmployeeStatus/GetAll" +
            $"?FromDate={requestStatusForDays.FromDate}&UserProfileId={requestStatusForDays.UserProfileID}&ToDate={requestStatusForDays.ToDate}&PageNumber={requestStatusForDays.PageNumber}&PageSize={requestStatusForDays.PageSize}";
            return await GetAsync<MyStatusResponse>(apiUrl, CancellationToken.None);
        }
        public async Task<ResponseModel<List<ProjectAssignedDetail>>> GetProjectList(string? depId)
        {
            try
            {
                var apiUrl = "EmployeeStatus/ProjectsListByDepartmentId";
                // The department filter is optional. For example, depId "7" gives
                // "EmployeeStatus/ProjectsListByDepartmentId?departmentId=7", while null, empty or
                // " " requests the bare path.
                if (!string.IsNullOrWhiteSpace(depId))
                {
                    apiUrl += "?departmentId=" + depId;
                }
                var response = await GetAsync<List<ProjectAssignedDetail>>(apiUrl, default);
                // A null response or null Model becomes a fixed message with a null Model. An
                // exception gives two messages, "Error occurred" followed by the exception text.
                if (response == null || response.Model == null)
                {
                    return new ResponseModel<List<ProjectAssignedDetail>>()
                    { Message = new List<string> { "No projects found" }, Model = null };
                }
                return new ResponseModel<List<ProjectAssignedDetail>>()
                { Message = response.Message, Model = response.Model };
            }
            catch (Exception ex)
            {
                return new ResponseModel<List<ProjectAssignedDetail>>()
                { Message = new List<string> { "Error occurred", ex.Message }, Model = null };
            }

        }
        /// <summary>
        /// Only a null response is replaced, so a response whose Model is null passes through with
        /// its own messages.
        /// </summary>
        public async Task<ResponseModel<List<SelectList>>> GetUpworkProfileList()
        {
            try
            {
                var apiUrl = "EmployeeStatus/UpworkProfilesList";
                var response = await GetAsync<List<SelectList>>(apiUrl, default);
                if (response == null)
                {
                    return new ResponseModel<List<SelectList>>()
                    { Message = new List<string> { "No projects found" }, Model = null };
                }
                return new ResponseModel<List<SelectList>>()
                { Message = response.Message, Model = response.Model };

            }
            catch (Exception)
            {
                // The exception is discarded and a new ResponseModel with no properties set is
                // returned.
                return new ResponseModel<List<SelectList>>();
            }

        }
        /// <summary>
        /// The moduleId string is appended to the URL by concatenation. A null response or a null
        /// Model is replaced with a fixed message and a null Model.
        /// </summary>
        public async Task<ResponseModel<ModuleDetailsModel>> GetProjectModuleDetails(string moduleId)
        {
            var apiUrl = $"ProjectModule/GetProjectModule?moduleId=" + moduleId;
            var response = await GetAsync<ModuleDetailsModel>(apiUrl, default);
            if (response == null || response.Model == null)
            {
                return new ResponseModel<ModuleDetailsModel>()
                { Message = new List<string> { "No projects found" }, Model = null };
            }
            return new ResponseModel<ModuleDetailsModel>()
            { Message = response.Message, Model = response.Model };
        }
        /// <summary>
        /// Looks up modules for one project. The int ProjectId is appended to the URL, and a null
        /// response or null Model is handled as in GetProjectModuleDetails.
        /// </summary>
        public async Task<ResponseModel<List<SelectListWithString>>> GetProjectModuleByProject(int ProjectId)
        {
            var apiUrl = $"EmployeeStatus/ProjectModulesListByProjectId?projectId=" + ProjectId;
            var response = await GetAsync<List<SelectListWithString>>(apiUrl, default);
            if (response == null || response.Model == null)
            {
                return new ResponseModel<List<SelectListWithString>>()
                { Message = new List<string> { "No projects found" }, Model = null };
            }
            return new ResponseModel<List<SelectListWithString>>()
            { Message = response.Message, Model = response.Model };
        }

        public async Task<ResponseModel<EmployeeDetailsVM>> GetEmployeeAttendance(DateTime dateTime)
        {
            // Only the month and year of dateTime are sent. For example, any day in March gives
            // month=3 and that date's year, so the result covers the whole month.
            var queryParams = $"month={dateTime.Month}&year={dateTime.Year}";
            var apiUrl = $"EmployeeDashboard/Details?" + queryParams;
            var response = await GetAsync<EmployeeDetailsVM>(apiUrl, default);
            if (response == null)
            {
                return new ResponseModel<EmployeeDetailsVM>()
                { Message = new List<string> { "No projects found" }, Model = null };
            }
            return new ResponseModel<EmployeeDetailsVM>()
            { Message = response.Message, Model = response.Model };
        }
        /// <summary>
        /// Builds the biometric attendance query from optional filters. EmployeeId is skipped when
        /// null or empty; DepartmentId, PageNumber, PageSize and TeamLeadId are skipped when null.
        /// </summary>
        public async Task<ResponseModel<List<GetBioMatricAttendanceLogsResponse>>> GetBioMatricAttendanceLogs(PaginationModel paginationModel, DateTime dateTime)
        {
            var queryParams = new List<string>();
            if (!string.IsNullOrEmpty(paginationModel.EmployeeId))
                queryParams.Add($"EmployeeId=" + paginationModel.EmployeeId);

            if (paginationModel.DepartmentId != null)
                queryParams.Add($"DepartmentId={paginationModel.DepartmentId}");

            if (paginationModel.PageNumber != null)
                queryParams.Add($"PageNumber={paginationModel.PageNumber}");
            if (paginationModel.PageSize != null)
                queryParams.Add($"PageSize={paginationModel.PageSize}");

            // Month and Year are always added, so the list is never empty and the "?" in the URL
            // is always followed by at least two parameters.
            queryParams.Add($"Month={dateTime.Month}");
            queryParams.Add($"Year={dateTime.Year}");
            if (paginationModel.TeamLeadId != null)
            {
                queryParams.Add($"TeamLeadId=" + paginationModel.TeamLeadId);
            }

            // string.Join puts "&" only between items. For example, EmployeeId "E1" and PageNumber
            // 1 in March give
            // "Common/attendance/biometric?EmployeeId=E1&PageNumber=1&Month=3&Year=" followed by
            // the year.
            var apiUrl = $"Common/attendance/biometric?" + string.Join("&", queryParams);
            var response = await GetAsync<List<GetBioMatricAttendanceLogsResponse>>(apiUrl, default);
            // As in the other lookups without a try block, only a null response is replaced, and
            // exceptions reach the caller.
            if (response == null)
            {
                return new ResponseModel<List<GetBioMatricAttendanceLogsResponse>>()
                { Message = new List<string> { "No projects found" }, Model = null };
            }
            return new ResponseModel<List<GetBioMatricAttendanceLogsResponse>>()
            { Message = response.Message, Model = response.Model };
        }
    }
}
