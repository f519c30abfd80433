/*
 * Declares two department-level summaries for the super admin, both asynchronous and wrapped in
 * ResponseModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Models.Dashboard;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.ISuperAdmin;

public interface ISuperAdminService : IApiService
{
    Task<ResponseModel<List<SuperAdminVM>>> GetDepartmentWiseOverallDetails();
    /// <summary>
    /// Month and Year arrive as separate integers, not as a DateTime.
    /// </summary>
    Task<ResponseModel<List<AllDepartmentProductivityResponse>>> GetAllDepartmentProductivity(int Month, int Year);
}
