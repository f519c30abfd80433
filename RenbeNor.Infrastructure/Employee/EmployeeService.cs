/*
 * Wraps the employee endpoints of a remote HTTP API behind IEmployeeService. Each method builds a
 * relative endpoint from its arguments and sends it through the GET, PUT or DELETE helper
 * inherited from ApiService. The methods share no state besides the client factory handed to the
 * base class, so they can be called in any order. Failure handling differs by method: some log to
 * the console and return a response with null or false fields, some return null, and some let the
 * exception reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Infrastructure.Common;

namespace RenbeNor.Infrastructure.Services.Employee;

/// <summary>
/// Inherits its request helpers from ApiService; the constructor passes the factory to the base
/// class and also keeps it in http.
/// </summary>
public class EmployeeService : ApiService, IEmployeeService
{
    private readonly IHttpClientFactory http;

    public EmployeeService(IHttpClientFactory httpClientFactory)
        : base(httpClientFactory)
    {
        http = httpClientFactory;
    }
    public async Task<ResponseModel<EmployeeResponseModel>> GetEmployeeAsync(PaginationModel pagination)
    {
        // Every filter is always placed in the query, even when null or empty; only the search
        // value is URL-encoded, so it may contain & or =. ProjectStatus is
        // sent as IsActive.
        var endpoint =
            $"Employee/GetAllEmployees?DepartmentId={pagination.DepartmentId}&PageNumber={pagination.PageNumber}&PageSize={pagination.PageSize}&SearchValue={Uri.EscapeDataString(pagination.SearchValue ?? string.Empty)}&SortColumn={pagination.SortColumn}&SortOrder={pagination.SortOrder}&IsActive={pagination.ProjectStatus}&Designation={pagination.Designation}&TeamAdminId={pagination.TeamAdminId}";
        try
        {
            var response = await GetAsync<EmployeeResponseModel>(endpoint);

            // A null result from GetAsync becomes a new empty response, so callers get an object
            // rather than null here.
            if (response == null)
                return new ResponseModel<EmployeeResponseModel>();

            // Only Message and Model are carried over into the new response.
            return new ResponseModel<EmployeeResponseModel>
            {
                Message = response.Message,
                Model = response.Model
            };
        }
        catch (Exception ex)
        {
            // Any failure, such as a transport error, is written to the console and turned into a
            // response whose Message and Model are both null, so no exception reaches the caller.
            Console.WriteLine(ex.Message);
            return new ResponseModel<EmployeeResponseModel>
            {
                Message = null,
                Model = null
            };
        }
    }
    /// <summary>
    /// Builds the same GetAllEmployees query as GetEmployeeAsync but without TeamAdminId, reads the
    /// result as GetEmployeeByTLResponse, and catches nothing.
    /// </summary>
    public async Task<ResponseModel<GetEmployeeByTLResponse>> GetEmployeeByTLAsync(PaginationModel pagination)
    {
        var endpoint =
            $"Employee/GetAllEmployees?DepartmentId={pagination.DepartmentId}&PageNumber={pagination.PageNumber}&PageSize={pagination.PageSize}&SearchValue={Uri.EscapeDataString(pagination.SearchValue ?? string.Empty)}&SortColumn={pagination.SortColumn}&SortOrder={pagination.SortOrder}&IsActive={pagination.ProjectStatus}&Designation={pagination.Designation}";

        return await GetAsync<GetEmployeeByTLResponse>(endpoint);
    }
    public async Task<ResponseModel<bool>> DeleteEmployeeByIdAsync(string employeeId)
    {
        try
        {
            // The id is appended as given, without URL-encoding.
            var endpoint = $"Employee/DeleteEmployee?employeeId=" + employeeId;
            var response = await DeleteAsync<bool>(endpoint);
            // Both branches copy Message and Model, so a false result passes the server's message
            // through just as a true one does.
            if (response.Model == true)
            {
                return new ResponseModel<bool>
                {
                    Message = response.Message,
                    Model = response.Model

                };
            }
            else
            {
                return new ResponseModel<bool>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }

        }
        catch (Exception ex)
        {
            // This is reached when DeleteAsync throws, or when it returns null and reading Model
            // throws; the caller then gets Model false with a null Message.
            Console.WriteLine("An error occurred while DeleteClientAsync request: " + ex.Message);
            return new ResponseModel<bool>
            {
                Message = null,
                Model = false
            };
        }
    }
    public async Task<ResponseModel<string>> RemoveEmployeeByManager(string employeeId)
    {
        try
        {
            // The id travels in the PUT body as a RemoveEmployee object rather than in the query
            // string.
            var RemoveEmployee = new RemoveEmployee
            {
                employeeId = employeeId,
            };
            var endpoint = "Employee/RemoveEmployeeByManager";

            return await PutAsync<RemoveEmployee, string>(endpoint, RemoveEmployee);
        }
        catch (Exception)
        {
            // Any exception yields a null result rather than an error response, so callers must
            // check for null.
            return null;
        }

    }
    /// <summary>
    /// Calls the same endpoint as GetEmployeeStatusInTable; a null response is passed back as null.
    /// </summary>
    public async Task<ResponseModel<List<ListItemModel>>> GetAllEmployeeStatus()
    {
        var endpoint = "Employee/GetEmployeeStatusList";
        var response = await GetAsync<List<ListItemModel>>(endpoint);
        if (response != null)
        {
            return response;
        }
        return null;
    }
    /// <summary>
    /// Reads the filter variant of the status list; a null response is passed back as null.
    /// </summary>
    public async Task<ResponseModel<List<ListItemModel>>> GetFilterEmployeeStatus()
    {
        var endpoint = "Employee/GetEmployeeStatusFilter";
        var response = await GetAsync<List<ListItemModel>>(endpoint);
        if (response != null)
        {
            return response;
        }
        return null;
    }
    public async Task<ResponseModel<EmployeeModel>> GetEmployeeByIdAsync(string employeeId)
    {
        try
        {
            var endpoint = $"Employee/GetEmployeeById?employeeId=" + employeeId;
            var response = await GetAsync<EmployeeModel>(endpoint);
            return new ResponseModel<EmployeeModel>
            {
                Message = response.Message,
                Model = response.Model
            };

        }
        catch (Exception)
        {
            // Rethrows unchanged, so a failed call, or reading Message on a null response,
            // surfaces to the caller as an exception.
            throw;
        }
    }
    public async Task<ResponseModel<string>> UpdateEmployeeStatus(ActiveStatus activeStatus)
    {
        try
        {
            var endpoint = "Employee/UpdateEmployeeManagerAndStatus";
            // The status model is sent as an object body, and the server's string reply is
            // returned as is.
            return await PutAsync<object, string>(endpoint, activeStatus);
        }
        catch (Exception ex)
        {
            Console.WriteLine("An error occurred while updating employee status: " + ex.Message);
            return new ResponseModel<string>
            {
                Message = null,
                Model = null
            };
        }
    }
    public async Task<ResponseModel<string>> GetEmployeeProfileDetails(string employeeId,int DepID)
    {
        try
        {
            var endpoint = $"Employee/GetEmployeeProfileDetails?employeeId={employeeId}&departmentId={DepID}";
            // The payload is read as a string and returned as the Model.
            var response = await GetAsync<string>(endpoint);
            // Success needs both a response and a non-null Model; ToString on a string leaves the
            // value unchanged.
            if (response != null && response.Model != null)
            {
                return new ResponseModel<string>
                {
                    Message = response.Message,
                    Model = response.Model.ToString() 
                };
            }
            // The braces call Add on the Message collection the new response already holds,
            // instead of assigning a new list.
            return new ResponseModel<string>
            {
                Message = { "Failed to update employee status." },
                Model = null
            };
        }
        catch (Exception ex)
        {
            Console.WriteLine("An error occurred while updating employee status: " + ex.Message);
            return new ResponseModel<string>
            {
                Message = null,
                Model = null
            };
        }
    }
    public async Task<ResponseModel<List<ListItemModel>>> GetEmployeeStatusInTable()
    {
        var endpoint = "Employee/GetEmployeeStatusList";
        var response = await GetAsync<List<ListItemModel>>(endpoint);
        if (response != null)
        {
            return response;
        }
        return null;
    }

    public async Task<ResponseModel<List<SelectModel>>> GetEmployeeListByTeamLeadAsync(string teamLeaderId)
    {
        try
        {
            // The team leader id is appended without URL-encoding.
            var endpoint = "Employee/GetEmployeeListByTeamLead?teamLeaderId=" + teamLeaderId;
            var response = await GetAsync<List<SelectModel>>(endpoint);
            // A null Model is replaced by a fixed not-found message, dropping any message the
            // server sent; a null response makes this line throw, and the exception is rethrown.
            if (response.Model == null)
            {
                return new ResponseModel<List<SelectModel>>
                {
                    Message = new List<string> { "Employee list by team lead not found" },
                    Model = null
                };
            }
            return new ResponseModel<List<SelectModel>>
            {
                Message = response.Message,
                Model = response.Model
            };
        }
        catch (Exception)
        {
            throw;
        }
    }

    public async Task<ResponseModel<List<SelectModel>>> GetManagerListAsync()
    {
        var endpoint = "Employee/GetManagerList";
        return await GetAsync<List<SelectModel>>(endpoint);

    }
    public async Task<ResponseModel<List<SelectModel>>> GetProjectListByDepartment()
    {
        // The endpoint is fixed and takes no department argument.
        var endpoint = "EmployeeStatus/ProjectsListByDepartmentId";
        return await GetAsync<List<SelectModel>>(endpoint);
    }


    public async Task<ResponseModel<AllUserResponse>> GetAllUserAsync(PaginationModel paginationModel, string managerId = null, CancellationToken cancellationToken = default)
    {
        // Paging, search and department go in the query, and managerId as TeamAdminId, the name
        // GetEmployeeAsync sends a manager under.
        var endpoint = $"Employee/GetAllUsers?PageNumber={paginationModel.PageNumber}&PageSize={paginationModel.PageSize}&SearchValue={Uri.EscapeDataString(paginationModel.SearchValue ?? string.Empty)}&DepartmentId={paginationModel.DepartmentId}&TeamAdminId={managerId}";
         // Unlike most methods here, the caller's cancellation token is passed to GetAsync.
         return await GetAsync<AllUserResponse>(endpoint, cancellationToken);
    }


    public async Task<ResponseModel<GetListOfNewRequestResponse>> GetListOfNewRequest(PaginationModel paginationModel)
    {
        var endpoint = "Employee/GetListOfNewRequest";

        // A query string is added only when at least one filter is set. For example, search "ab"
        // with department 3 gives "?searchText=ab&depatmentId=3", and neither gives the bare
        // endpoint. The search text is not escaped here.
        var queryParams = new List<string>();

        if (!string.IsNullOrEmpty(paginationModel.SearchValue))
            queryParams.Add("searchText=" + paginationModel.SearchValue);

        if (paginationModel.DepartmentId.HasValue)
            queryParams.Add($"depatmentId={paginationModel.DepartmentId.Value}");

        if (queryParams.Count > 0)
            endpoint += "?" + string.Join("&", queryParams);
        return await GetAsync<GetListOfNewRequestResponse>(endpoint);


    }

    public async Task<ResponseModel<List<SalesPersonsReponse>>> GetSalesPersonsList(int? depId)
    {
        try
        {
            
            // A null depId turns into an empty string, so the endpoint is sent without a query;
            // depId 5 gives "?departmentId=5".
            var endpoint = string.IsNullOrEmpty(depId.ToString()) ? "Employee/GetSalesPersonsList" : $"Employee/GetSalesPersonsList?departmentId={depId}";
            return await GetAsync<List<SalesPersonsReponse>>(endpoint);
        }
        catch (Exception)
        {

            throw;
        }
    }
}
