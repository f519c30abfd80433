/*
 * Fetches the whole department list, unfiltered, wrapped in the response envelope.
 */
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IDepartment
{
    public interface IDepartmentService
    {
        Task<ResponseModel1<List<DepartmentModel>>> GetDepartmentsAsync();
    }
}
