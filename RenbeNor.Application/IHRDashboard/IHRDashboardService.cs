/*
 * Declares the single async HR dashboard query. Its department and team admin id parameters both
 * default to null, so callers may supply neither, either or both.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.HR;

namespace RenbeNor.Application.Interfaces.IServices.IHRDashboard
{
    public interface IHRDashboardService: IApiService
    {
        Task<ResponseModel<List<HrDashboardResponseModel>>> GetALLTeamListByDepartment(string? depID = null, string? teamAdminID = null);
    }
}
