/*
 * Wraps two super-admin dashboard reads as HTTP GETs through the inherited GetAsync helper. One is
 * filtered by month and year, and the other takes no parameters. Each passes
 * CancellationToken.None, so a caller has no way to cancel the request.
 */
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Application.Interfaces.IServices.ISuperAdmin;
using RenbeNor.Domain.Constant;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Infrastructure.Services.SuperAdminDashboard;

public class SuperAdminService : ApiService, ISuperAdminService
{
    private readonly IHttpClientFactory http;
    public SuperAdminService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
    { 
        http = httpClientFactory;
    }

    public async Task<ResponseModel<List<AllDepartmentProductivityResponse>>> GetAllDepartmentProductivity(int Month, int Year)
    {
        var result = await GetAsync<List<AllDepartmentProductivityResponse>>($"SuperAdminDashboard/GetAllDepartmentProductivity?month={Month}&year={Year}", CancellationToken.None);
        // A null result falls through to default, which is also null for this reference type, so
        // the caller gets either the helper's response or null.
        if (result is not null) return result;

        return default;
    }

    public async Task<ResponseModel<List<SuperAdminVM>>> GetDepartmentWiseOverallDetails()
    {

        var result = await GetAsync<List<SuperAdminVM>>("SuperAdminDashboard/GetDepartmentWiseOverallDetails", CancellationToken.None);
        if (result is not null) return result;

        return default;
    }

  
}
