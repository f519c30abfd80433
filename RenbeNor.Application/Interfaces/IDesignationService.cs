/*
 * Fetches the designations of one department, chosen by its integer id.
 */
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IDesignation
{
    public interface IDesignationService
    {
        Task<ResponseModel1<List<DesignationModel>>> GetAllDesignationAsync(int DepId);
    }
}
