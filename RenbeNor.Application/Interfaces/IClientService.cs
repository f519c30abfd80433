/*
 * Client operations on the backend: create, update, delete, single lookup, a paged list, and
 * select lists filtered by department or team lead.
 */
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IClients
{
    public interface IClientService
    {
        Task<ResponseModel1<int>> AddClientAsync(ClientModel client);
        Task<ResponseModel1<int>> UpdateClientAsync(ClientModel client);
        Task<ResponseModel1<bool>> DeleteClientAsync(int clientId);
        Task<ResponseModel1<ClientModel>> GetClientByIdAsync(int clientId);
        /// <summary>
        /// Returns one page of clients, chosen by the PaginationModel, wrapped in PaginatedClients.
        /// </summary>
        Task<ResponseModel1<PaginatedClients>> GetAllClients(PaginationModel paginationModel);
        Task<ResponseModel1<List<SelectModel>>> GetClientsByDepartmentAsync(string DepId);
        Task<ResponseModel1<List<SelectModel>>> GetClientListByTeamLeadIdAsync(string teamLeaderId);
    }
}
