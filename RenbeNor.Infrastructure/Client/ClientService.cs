using System.Net.Http;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Infrastructure.Services.Client
{
    /// <summary>
    /// Client create, update, delete and lookup calls. Most methods turn exceptions into a response
    /// with a default Model and the exception text as the message.
    /// </summary>
    public class ClientService : ApiService, IClientService
    {
        private readonly IHttpClientFactory http;

        public ClientService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            this.http = httpClientFactory;
        }
        /// <summary>
        /// Adds a new client asynchronously.
        /// </summary>
        /// <param name="client">The client data to be added.</param>
        /// <returns>A <see cref="ResponseModel1{int}"/> containing the result of the add client operation.</returns>
        public async Task<ResponseModel1<int>> AddClientAsync(ClientModel client)
        {
            try
            {
                var urlPath = $"Client/AddClient";

                var response = await PostAsync<ClientModel, int>(urlPath, client,CancellationToken.None);

                // A returned id of zero is passed on as Model 0 with the server message. Callers
                // treat 0 as "not added".
                if (response.Model == 0)
                {
                    return new ResponseModel1<int>
                    {
                        Message = response.Message,
                        Model = 0
                    };
                }

                // A non-zero Model is the id the backend returned for the new client.
                return new ResponseModel1<int>
                {
                    Message = response.Message,
                    Model =response.Model,
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while AddClientAsync request: " + ex.Message);
                return new ResponseModel1<int>
                {
                    Message = new List<string> { ex.Message},
                    Model =0
                };
            }
        }

        /// <summary>
        /// Updates an existing client asynchronously based on the provided client data.
        /// </summary>
        /// <param name="client">The client data to be updated.</param>
        /// <returns>A <see cref="ResponseModel1{int}"/> containing the result of the update operation.</returns>
        public async Task<ResponseModel1<int>> UpdateClientAsync(ClientModel client)
        {
            try
            {
                var urlPath = $"Client/UpdateClient";

                // Unlike the other methods here, exceptions from this call reach the caller.
                return await PutAsync<ClientModel,int>(urlPath,client,CancellationToken.None);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Deletes a client asynchronously based on the provided clientId.
        /// </summary>
        /// <param name="clientId">The ID of the client to be deleted.</param>
        /// <returns>A <see cref="ResponseModel1{bool}"/> indicating whether the client was successfully deleted.</returns>
        public async Task<ResponseModel1<bool>> DeleteClientAsync(int clientId)
        {
            try
            {
                var urlPath = $"Client/DeleteClient?clientId={clientId}";

                var response = await DeleteAsync<bool>(urlPath, CancellationToken.None);

                // A null response becomes Model false with a fixed message. Otherwise the server's
                // bool is passed through.
                if(response == null)
                {
                    return new ResponseModel1<bool>
                    {
                        Message = new List<string> {"Failed to delete client"},
                        Model = false
                    };
                }
                return new ResponseModel1<bool>
                {
                    Message = response.Message,
                    Model = response.Model,
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while DeleteClientAsync request: " + ex.Message);
                return new ResponseModel1<bool>
                {
                    Message = new List<string> { ex.Message},
                    Model = false
                };
            }
        }
        /// <summary>
        /// Retrieves a client asynchronously based on the provided clientId.
        /// </summary>
        /// <param name="clientId">The ID of the client to retrieve.</param>
        /// <returns>A <see cref="ResponseModel1{ClientModel}"/> containing the client data if found; otherwise, a response model with appropriate error messages.</returns>
        public async Task<ResponseModel1<ClientModel>> GetClientByIdAsync(int clientId)
        {
            try
            {
                var urlPath = $"Client/GetClientById?clientId={clientId}";

                var response = await GetAsync<ClientModel>(urlPath, CancellationToken.None);

                // A null response object maps to "Client not found". A non-null response with a
                // null Model is passed through as is.
                if (response == null)
                {
                    return new ResponseModel1<ClientModel>
                    {
                        Message = new List<string> { "Client not found"},
                        Model = null
                    };
                }
                return new ResponseModel1<ClientModel>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while GetClientByIdAsync request: " + ex.Message);
                return new ResponseModel1<ClientModel>
                {
                    Message = new List<string> { ex.Message},
                    Model = null
                };
            }
        }
        /// <summary>
        /// Retrieves all clients asynchronously based on the provided pagination model.
        /// </summary>
        /// <param name="paginationModel">The pagination model containing parameters for pagination and sorting.</param>
        /// <returns>A <see cref="ResponseModel1{PaginatedClients}"/> containing the paginated list of clients if the request is successful; otherwise, a response model with appropriate error messages.</returns>

        public async Task<ResponseModel1<PaginatedClients>> GetAllClients(PaginationModel paginationModel)
        {
            try
            {
                // Paging and filter values are put into the query as raw text, except SearchValue,
                // which is URL encoded so characters such as '&' or '#' keep their meaning.
                var urlPath = $"Client/GetAllClients?DepartmentId={paginationModel.DepartmentId}&TeamAdminId={paginationModel.TeamAdminId}&PageNumber={paginationModel.PageNumber}&PageSize={paginationModel.PageSize}&SearchValue={Uri.EscapeDataString(paginationModel.SearchValue ?? string.Empty)}&SortColumn={paginationModel.SortColumn}&SortOrder={paginationModel.SortOrder}";

                var response = await GetAsync<PaginatedClients>(urlPath, CancellationToken.None);

                // A null response yields a null Model and a "No clients found" message.
                if (response == null)
                {
                    return new ResponseModel1<PaginatedClients>
                    {
                        Message = new List<string> { "No clients found"},
                        Model = null
                    };
                }
                return new ResponseModel1<PaginatedClients>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception ex)
            {
                // The log text names GetClientsByDepartment, while the message returned to the
                // caller is the exception text.
                Console.WriteLine("An error occurred while GetClientsByDepartment request: " + ex.Message);
                return new ResponseModel1<PaginatedClients>
                {
                    Message = new List<string> { ex.Message},
                    Model = null
                };
            }
        }
        /// <summary>
        /// Retrieves a list of clients associated with the specified department asynchronously.
        /// </summary>
        /// <param name="DepId">The ID of the department whose client list is to be retrieved.</param>
        /// <returns>A <see cref="ResponseModel1{List{SelectModel}}"/> containing the list of clients if the request is successful; otherwise, a response model with appropriate error messages.</returns>
        public async Task<ResponseModel1<List<SelectModel>>> GetClientsByDepartmentAsync(string DepId)
        {
            try
            {
                // The urlPath is chosen below. It is never left empty, because both branches
                // assign it.
                var urlPath=string.Empty;
                // A null or empty department id omits the parameter entirely instead of sending an
                // empty value.
                if (!string.IsNullOrEmpty(DepId))
                {
                    // The department id is appended without encoding, so it is expected to be a
                    // plain id string.
                    urlPath = $"Client/GetClientListByDepartment?departmentId=" + DepId;
                }
                else
                {
                    urlPath = $"Client/GetClientListByDepartment";
                }

                var response = await GetAsync<List<SelectModel>>(urlPath, CancellationToken.None);
                
                if (response == null)
                {
                    return new ResponseModel1<List<SelectModel>>
                    {
                        Message = new List<string>  {"No clients found"},
                        Model = null
                    };
                }
                return new ResponseModel1<List<SelectModel>>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while GetClientsByDepartment request: " + ex.Message);
                return new ResponseModel1<List<SelectModel>>
                {
                    Message = new List<string>  {ex.Message},
                    Model = null
                };
            }
        }
        /// <summary>
        /// Retrieves the list of clients associated with a specific team leader asynchronously.
        /// </summary>
        /// <param name="teamLeaderId">The ID of the team leader whose client list is to be retrieved.</param>
        /// <returns>A <see cref="ResponseModel1{List{SelectModel}}"/> containing the list of clients if the request is successful; otherwise, a response model with appropriate error messages.</returns>
        public async Task<ResponseModel1<List<SelectModel>>> GetClientListByTeamLeadIdAsync(string teamLeaderId)
        {
            try
            {
                // The team leader id is always appended, even when it is null or empty, which
                // gives an empty query value.
                var urlPath = $"Client/GetClientListByTeamLeadId?teamLeaderId=" + teamLeaderId;

                var response = await GetAsync<List<SelectModel>>(urlPath, new CancellationToken());

                if (response == null)
                {
                    return new ResponseModel1<List<SelectModel>>
                    {
                        Message = new List<string> {"Client list by team lead not found"},
                        Model = null
                    };
                }
                return new ResponseModel1<List<SelectModel>>
                {
                    Message = response.Message,
                    Model = response.Model
                };

            }
            catch (Exception ex)
            {
                // The log label says GetClientByIdAsync, but this path handles the team-lead list.
                Console.WriteLine("An error occurred while GetClientByIdAsync request: " + ex.Message);
                return new ResponseModel1<List<SelectModel>>
                {
                    Message = new List<string> { ex.Message},
                    Model = null
                };
            }
        }
    }
}
