/*
 * Wraps the remote project API for projects, their lookup lists, clients, modules, notes and
 * documents. Each method builds a relative endpoint, sometimes with a query string taken from its
 * arguments, and passes it to a request helper. Most calls go through the inherited GetAsync,
 * PostAsync, PutAsync or DeleteAsync; two go through the static APIHelper.GetAsyncResponse
 * instead. The reply's Message and Model are then copied into a new ResponseModel, or the reply is
 * returned as it is. The methods share no state of their own and can be called in any order.
 * Failure handling differs by method: some rethrow, some log to the console, some return the
 * exception text in Message, and some return defaults.
 */
using System.Net.Http.Json;
using System.Text.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RenbeNor.Application.Helpers.API;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Common;

namespace RenbeNor.Infrastructure.Services.Project
{
    /// <summary>
    /// Implements the core logic for managing project records through the API.
    /// This service facilitates the retrieval, creation, updating, and deletion of project data, along with related lookup lists, clients, modules, notes and documents.
    /// </summary>
    public class ProjectService : ApiService, IProjectService
    {
        private readonly IHttpClientFactory http;

        /// <summary>
        /// The factory goes to the ApiService base, whose request helpers are used by every typed
        /// call below.
        /// </summary>
        public ProjectService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;
        }

        /// <summary>
        /// Takes no arguments and passes the default cancellation token. It has no try block, so
        /// any exception from GetAsync reaches the caller.
        /// </summary>
        public async Task<ResponseModel<List<ListItemModel>>> GetBillingType()
        {
            var endpoint = "Project/GetBillingTypeList";
            var response = await GetAsync<List<ListItemModel>>(endpoint, default);

            // A null reply becomes a new, empty ResponseModel instead of null, so callers can read
            // the result without a null check of their own.
            if (response is null)
            {
                return new ResponseModel<List<ListItemModel>>();
            }

            // Only Message and Model are carried over into a new instance, so no other property of
            // the reply reaches the caller.
            return new ResponseModel<List<ListItemModel>>
            {
                Message = response.Message,
                Model = response.Model
            };
        }

        /// <summary>
        /// Follows the same pattern as GetBillingType: default token, no exception handling, and an
        /// empty model when the reply is null.
        /// </summary>
        public async Task<ResponseModel<List<ListItemModel>>> GetHiringStatus()
        {
            var endpoint = "Project/GetHiringStatusList";
            var response = await GetAsync<List<ListItemModel>>(endpoint, default);

            if (response is null)
            {
                return new ResponseModel<List<ListItemModel>>();
            }

            return new ResponseModel<List<ListItemModel>>
            {
                Message = response.Message,
                Model = response.Model
            };
        }

        /// <summary>
        /// Retrieves list of projects
        /// </summary>
        /// <param name="pagination">The paging, sorting and filter values for the project list</param>
        /// <returns>The matching projects.</returns>
        public async Task<ResponseModel<ProjectResponseModel>> GetAllProjects(PaginationModel pagination, CancellationToken cancellationToken = default)
        {
            try
            {


                // The trailing "?" stays even when no parameters are added, so a call with a null
                // pagination requests "Project/GetAllProjects?" with nothing after it.
                var endpoint = "Project/GetAllProjects?";

                var parameters = new List<string>();

                // A null pagination skips the whole block and leaves parameters empty. Otherwise
                // IncludeNonBilling at the end of the block is added every time.
                if (pagination != null)
                {

                    // Only add the DepartmentId if it has a value
                    if (pagination.DepartmentId.HasValue)
                    {
                        parameters.Add($"DepartmentId={pagination.DepartmentId}");
                    }

                    // Only add the TeamAdminId if it has a value
                    if (pagination.TeamAdminId != null)
                    {
                        // TeamAdminId is checked against null rather than HasValue, and it is
                        // placed in the query exactly as it is set.
                        parameters.Add($"TeamAdminId={pagination.TeamAdminId}");
                    }

                    // Only add the PageNumber if it has a value
                    if (pagination.PageNumber.HasValue)
                    {
                        parameters.Add($"PageNumber={pagination.PageNumber}");
                    }


                    // Only add the PageSize if it has a value
                    if (pagination.PageSize.HasValue)
                    {
                        parameters.Add($"PageSize={pagination.PageSize}");
                    }

                    // Only add the Search Value if it has a value
                    if (!string.IsNullOrEmpty(pagination.SearchValue))
                    {
                        // Only SearchValue and the two dates are escaped. For example, a search
                        // for "a b" is sent as SearchValue=a%20b.
                        parameters.Add($"SearchValue={Uri.EscapeDataString(pagination.SearchValue)}");
                    }

                    // Only add the SortColumn if it has a value
                    if (!string.IsNullOrEmpty(pagination.SortColumn))
                    {
                        // SortColumn and SortOrder are inserted exactly as given, so the server
                        // sees whatever column name and order text the caller set.
                        parameters.Add($"SortColumn={pagination.SortColumn}");
                    }

                    // Only add the SortOrder if it has a value
                    if (!string.IsNullOrEmpty(pagination.SortOrder))
                    {
                        parameters.Add($"SortOrder={pagination.SortOrder}");
                    }

                    // Only add the hiring status if it has a value
                    if (pagination.HiringStatus.HasValue)
                    {
                        parameters.Add($"HiringStatus={pagination.HiringStatus}");
                    }


                    // Only add the Billing status if it has a value
                    if (pagination.BilingStatus.HasValue)
                    {
                        // The BilingStatus property is sent under the query key BilingType, so the
                        // key name and the property name differ on purpose here.
                        parameters.Add($"BilingType={pagination.BilingStatus}");
                    }

                    // Only add the Project status if it has a value
                    if (pagination.ProjectStatus.HasValue)
                    {
                        parameters.Add($"ProjectStatus={pagination.ProjectStatus}");
                    }


                    if (pagination.StartDate.HasValue)
                    {
                        // The date is written as a four-digit year, a two-digit month and a
                        // two-digit day joined by hyphens. The time of day is dropped, and
                        // escaping leaves these characters unchanged.
                        parameters.Add($"StartDate={Uri.EscapeDataString(pagination.StartDate.Value.ToString("yyyy-MM-dd"))}");
                    }

                    if (pagination.EndDate.HasValue)
                    {
                        parameters.Add($"EndDate={Uri.EscapeDataString(pagination.EndDate.Value.ToString("yyyy-MM-dd"))}");
                    }
                    // A bool in an interpolated string renders as "True" or "False", and that text
                    // is what the server receives for IncludeNonBilling.
                    parameters.Add($"IncludeNonBilling={pagination.IsFilteredProject}");
                }

                // Append parameters only if there are any
                if (parameters.Count > 0)
                {
                    // For example, DepartmentId 3, PageNumber 1, PageSize 10 and IsFilteredProject
                    // false give
                    // "Project/GetAllProjects?DepartmentId=3&PageNumber=1&PageSize=10&IncludeNonBilling=False".
                    endpoint += string.Join("&", parameters);
                }

                // This is the only method in the class that forwards the caller's cancellation
                // token; every other request passes default.
                var response = await GetAsync<ProjectResponseModel>(endpoint, cancellationToken);

                if (response is null)
                {
                    return new ResponseModel<ProjectResponseModel>();
                }

                return new ResponseModel<ProjectResponseModel>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception ex)
            {
                // An exception of any kind, including a cancellation, is written to the console
                // and turned into a normal return value.
                Console.WriteLine("An error occurred while GetClientByIdAsync request: " + ex.Message);
                // Message and Model are reset to their type defaults, so the exception text is not
                // returned to the caller.
                return new ResponseModel<ProjectResponseModel>
                {
                    Message = default,
                    Model = default
                };
            }

        }

        /// <summary>
        /// Retrieves list of projects assigned to a team lead
        /// </summary>
        /// <param name="pagination">The paging, sorting and filter values for the project list</param>
        /// <returns>The matching projects.</returns>
        public async Task<ResponseModel<ProjectResponseModel>> GetListOfProjectsAssignedToTeamLead(PaginationModel pagination)
        {
            try
            {


                // Builds its query like GetAllProjects but sends TeamLeadId instead of
                // TeamAdminId. It sends no ProjectStatus and no IncludeNonBilling, so with no
                // filters set the endpoint ends with a bare "?".
                var endpoint = "Project/GetListOfProjectsAssignedToTeamLead?";

                var parameters = new List<string>();

                if (pagination != null)
                {

                    // Only add the DepartmentId if it has a value
                    if (pagination.DepartmentId.HasValue)
                    {
                        parameters.Add($"DepartmentId={pagination.DepartmentId}");
                    }

                    // Only add the TeamLeadId if it has a value
                    if (pagination.TeamLeadId != null)
                    {
                        // Like TeamAdminId above, TeamLeadId is tested for null and inserted
                        // unescaped.
                        parameters.Add($"TeamLeadId={pagination.TeamLeadId}");
                    }

                    // Only add the PageNumber if it has a value
                    if (pagination.PageNumber.HasValue)
                    {
                        parameters.Add($"PageNumber={pagination.PageNumber}");
                    }


                    // Only add the PageSize if it has a value
                    if (pagination.PageSize.HasValue)
                    {
                        parameters.Add($"PageSize={pagination.PageSize}");
                    }

                    // Only add the Search Value if it has a value
                    if (!string.IsNullOrEmpty(pagination.SearchValue))
                    {
                        parameters.Add($"SearchValue={Uri.EscapeDataString(pagination.SearchValue)}");
                    }

                    // Only add the SortColumn if it has a value
                    if (!string.IsNullOrEmpty(pagination.SortColumn))
                    {
                        parameters.Add($"SortColumn={pagination.SortColumn}");
                    }

                    // Only add the SortOrder if it has a value
                    if (!string.IsNullOrEmpty(pagination.SortOrder))
                    {
                        parameters.Add($"SortOrder={pagination.SortOrder}");
                    }

                    // Only add the hiring status if it has a value
                    if (pagination.HiringStatus.HasValue)
                    {
                        parameters.Add($"HiringStatus={pagination.HiringStatus}");
                    }


                    // Only add the Billing status if it has a value
                    if (pagination.BilingStatus.HasValue)
                    {
                        parameters.Add($"BilingType={pagination.BilingStatus}");
                    }


                    if (pagination.StartDate.HasValue)
                    {
                        parameters.Add($"StartDate={Uri.EscapeDataString(pagination.StartDate.Value.ToString("yyyy-MM-dd"))}");
                    }

                    if (pagination.EndDate.HasValue)
                    {
                        parameters.Add($"EndDate={Uri.EscapeDataString(pagination.EndDate.Value.ToString("yyyy-MM-dd"))}");
                    }
                }

                // Append parameters only if there are any
                if (parameters.Count > 0)
                {
                    endpoint += string.Join("&", parameters);
                }

                // The default token is passed, so this request cannot be cancelled by the caller.
                var response = await GetAsync<ProjectResponseModel>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<ProjectResponseModel>();
                }

                return new ResponseModel<ProjectResponseModel>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception ex)
            {
                // As in GetAllProjects, the failure returns default Message and Model and leaves
                // the exception only in the console output.
                Console.WriteLine("An error occurred while getting project list request: " + ex.Message);
                return new ResponseModel<ProjectResponseModel>
                {
                    Message = default,
                    Model = default
                };
            }
        }

        /// <summary>
        /// Fetches the full status list from GetProjectStatusList. GetProjectStatuses below reads a
        /// separate filter endpoint.
        /// </summary>
        public async Task<ResponseModel<List<ListItemModel>>> GetProjectStatus()
        {

            try
            {
                var endpoint = "Project/GetProjectStatusList";
                var response = await GetAsync<List<ListItemModel>>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<List<ListItemModel>>();
                }

                return new ResponseModel<List<ListItemModel>>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception)
            {
                // The bare throw rethrows with the original stack trace, so the try block behaves
                // as if it were absent.
                throw;
            }
        }

        public async Task<ResponseModel<List<ListItemModel>>> GetProjectStatuses()
        {
            try
            {
                // The endpoint name is used exactly as written. This list comes from a filter
                // endpoint distinct from the one GetProjectStatus calls.
                var endpoint = "Project/GeProjectStatusFilter";
                var response = await GetAsync<List<ListItemModel>>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<List<ListItemModel>>();
                }

                return new ResponseModel<List<ListItemModel>>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Updates a project.
        /// </summary>
        /// <param name="updateProject">The data transfer object containing updated project details.</param>
        /// <returns>The result of the update.</returns>
        public async Task<ResponseModel<int>> UpdateProjectAsync(UpdateProjectVM updateProject)
        {
            try
            {
                // CreatedTime is rewritten only when it matches month/day/year with a 12-hour
                // clock and an AM/PM designator. A null provider means the current culture decides
                // which designators are accepted. Strings that do not match, including null, are
                // sent unchanged.
                if (DateTime.TryParseExact(updateProject.CreatedTime, "M/d/yyyy h:mm:ss tt", null, System.Globalization.DateTimeStyles.None, out var res))
                {
                    // The string is parsed a second time with the same format. The earlier match
                    // guarantees that this call does not throw.
                    DateTime dateTime = DateTime.ParseExact(updateProject.CreatedTime, "M/d/yyyy h:mm:ss tt", null);
                    // In a custom format, "Z" is a literal, not a specifier, so the parsed time is
                    // labelled Z without being converted to UTC.
                    updateProject.CreatedTime = dateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                }

                var endpoint = $"Project/UpdateProject";
                var result = await PutAsync<UpdateProjectVM, int>(endpoint, updateProject, default);

                // A null reply becomes a failure message with Model 0. Otherwise the server's
                // Message and Model are copied across.
                return result is null ? new ResponseModel<int> { Message = { "Failed to Update Project" }, Model = 0 } : new ResponseModel<int> { Message = result.Message, Model = result.Model };
            }
            catch (Exception ex)
            {
                // A null updateProject also ends up here, because CreatedTime is first read inside
                // the try block. The method therefore returns failures instead of throwing.
                return new ResponseModel<int> { Message = { ex.Message }, Model = 0 };
            }
        }


        /// <summary>
        /// Updates a project's status.
        /// </summary>
        /// <param name="us">The data transfer object containing the project status.</param>
        /// <returns>The result of the update.</returns>
        public async Task<ResponseModel<int>> UpdateProjectStatusAsync(UpdateProjectStatus us)
        {
            try
            {
                var endpoint = $"Project/UpdateProjectStatus";
                // Sends only the status object to the server; no fields are changed before it is
                // sent.
                var result = await PutAsync<UpdateProjectStatus, int>(endpoint, us, default);

                // A null reply gives "Failed to Update Project" with Model 0, the same text used
                // by UpdateProjectAsync.
                return result is null ? new ResponseModel<int> { Message = { "Failed to Update Project" }, Model = 0 } : new ResponseModel<int> { Message = result.Message, Model = result.Model };
            }
            catch (Exception ex)
            {
                return new ResponseModel<int> { Message = { ex.Message }, Model = 0 };
            }
        }

        /// <summary>
        /// Posts the note object to the ProjectModule controller, not the Project controller, and
        /// expects a string back.
        /// </summary>
        public async Task<ResponseModel<string>> UpdateProjectNoteAsync(UpdateProjectNotes updateModel)
        {


            // A non-null reply is returned as the same object, not copied. Both failure paths set
            // Model to an empty string rather than null.
            try
            {
                // Specify the endpoint for the API request
                string endpoint = $"ProjectModule/AddOrUpdateNotesByProjectId";

                // Post the model to the API
                var response = await PostAsync<UpdateProjectNotes,string>(endpoint, updateModel, default);


                // Check if the response is null to handle potential API errors
                return response is null
                    ? new ResponseModel<string>
                    {
                        Message = new List<string> { "Failed to update project note." },
                        Model = ""
                    }
                    : response;
            }
            catch (Exception ex)
            {
                // Return the error message with an empty model in case of an exception
                return new ResponseModel<string>
                {
                    Message = new List<string> { ex.Message },
                    Model = ""
                };
            }
        }


        /// <summary>
        /// The project id goes straight into the query string. Because it is an int, it needs no
        /// escaping.
        /// </summary>
        public async Task<ResponseModel<string>> GetProjectNoteByIdAsync(int id)
        {
            // A null reply or an exception gives a one-entry Message list and an empty-string
            // Model, so Model is never null on these failure paths.
            try
            {
                // Specify the endpoint for the API request
                string endpoint = $"ProjectModule/GetNotesByProjectId?projectId={id}";

                // Request the note from the API
                var response = await GetAsync<string>(endpoint,default);


                // Check if the response is null to handle potential API errors
                return response is null
                    ? new ResponseModel<string>
                    {
                        Message = new List<string> { "Failed to retrieve project note." },
                        Model = ""
                    }
                    : response;
            }
            catch (Exception ex)
            {
                // Return the error message with an empty model in case of an exception
                return new ResponseModel<string>
                {
                    Message = new List<string> { ex.Message },
                    Model = ""
                };
            }



        }



        /// <summary>
        /// Adds a new client project.
        /// </summary>
        /// <param name="addNewProject">The data transfer object containing the client project details.</param>
        /// <returns>The result of adding the project.</returns>
        public async Task<ResponseModel<int>> AddNewProject(UpdateProjectVM addNewProject)
        {

            try
            {
                // The new project is posted to AddProject. UpdateProjectAsync sends the same
                // UpdateProjectVM type with PUT instead.
                var endpoint = $"Project/AddProject";

                // CreatedTime is always overwritten with the current UTC time, so any value set by the
                // caller is discarded.
                addNewProject.CreatedTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

                // Here the Z suffix set above matches the value, since the time comes from
                // DateTime.UtcNow.
                var response = await PostAsync<UpdateProjectVM, int>(endpoint, addNewProject, default);

                // "Message = { ... }" adds to the list the new ResponseModel already holds instead
                // of assigning a new list. A null reply gives Model 0.
                return response is null ? new ResponseModel<int> { Message = { "Failed to add Project" }, Model = 0 } : new ResponseModel<int> { Message = response.Message, Model = response.Model };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while Addproject request: " + ex.Message);
                return new ResponseModel<int> { Message = { ex.Message }, Model = 0 };
            }
        }

        /// <summary>
        /// Uses the static APIHelper rather than the inherited helpers, and returns the untyped
        /// ResponseModel so that StatusCode can be passed on.
        /// </summary>
        public async Task<ResponseModel> GetClients(string departmentId)
        {
            try
            {
                // departmentId is concatenated as given; a null value yields "depId=" with nothing
                // after it.
                var response = await APIHelper.GetAsyncResponse<ResponseModel>("Client/GetClients?depId=" + departmentId, default);
                // Model's text is parsed as a JSON object and its "clients" property is
                // deserialized into ClientModel items. If the property is missing, ToString is
                // called on null, and the exception is rethrown to the caller.
                var clientList = JsonConvert.DeserializeObject<List<ClientModel>>(JObject.Parse(response.Model.ToString())["clients"].ToString());
                // The deserialized client list replaces the raw Model, while Message and
                // StatusCode are copied from the reply.
                return new ResponseModel()
                {
                    Message = response.Message,
                    StatusCode = response.StatusCode,
                    Model = clientList
                };
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Retrieves the project modules
        /// </summary>
        public async Task<ResponseModel> GetProjectModules(int projectId)
        {


            // Has no try block, so a null result or unparsable Model text throws straight to the
            // caller.
            var result = await APIHelper.GetAsyncResponse<ResponseModel>($"ProjectModule/GetProjectModules?projectId={projectId}", default);
            // Model's ToString output is deserialized as a JSON array of ProjectModules.
            // GetmoduleByProjectId reaches the same endpoint through the typed GetAsync.
            var moduleList = JsonConvert.DeserializeObject<List<ProjectModules>>(result.Model.ToString());
            return new ResponseModel()
            {
                Message = result.Message,
                StatusCode = result.StatusCode,
                Model = moduleList
            };


        }

        /// <summary>
        /// Retrieves a list of all clients (Paginated parameters).
        /// </summary>
        /// <returns>A collection of all client within the application.</returns>
        public async Task<ResponseModel<PaginatedClients>> GetAllClients(PaginationModel pagination)
        {

            try
            {
                // Every parameter is always included, even when empty. For example, a null
                // DepartmentId, PageNumber 2, PageSize 20 and null sort values give
                // "DepartmentId=&PageNumber=2&PageSize=20&SearchValue=&SortColumn=&SortOrder=".
                var endpoint = $"Client/GetAllClients?DepartmentId={pagination.DepartmentId}&PageNumber={pagination.PageNumber}&PageSize={pagination.PageSize}&SearchValue={Uri.EscapeDataString(pagination.SearchValue ?? string.Empty)}&SortColumn={pagination.SortColumn}&SortOrder={pagination.SortOrder}";

                // A null pagination throws on the line above inside the try block and is returned
                // through the catch.
                var response = await GetAsync<PaginatedClients>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<PaginatedClients>();
                }

                return new ResponseModel<PaginatedClients>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception ex)
            {
                // Unlike GetAllProjects, the exception text is put into Message, so callers can
                // show it.
                Console.WriteLine("An error occurred while GetClientByIdAsync request: " + ex.Message);
                return new ResponseModel<PaginatedClients>
                {
                    Message = { ex.Message },
                    Model = default
                };
            }

        }

        /// <summary>
        /// Reads the same endpoint as GetProjectByIdAsync but deserializes the reply into the
        /// editable UpdateProjectVM shape.
        /// </summary>
        public async Task<ResponseModel<UpdateProjectVM>> GetProjectById(int projetId)
        {
            try
            {

                // The id is passed in the query as "id".
                var endpoint = $"Project/GetProjectByID?id={projetId}";

                var response = await GetAsync<UpdateProjectVM>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<UpdateProjectVM>();
                }

                return new ResponseModel<UpdateProjectVM>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while GetClientByIdAsync request: " + ex.Message);
                return new ResponseModel<UpdateProjectVM>
                {
                    Message = { ex.Message },
                    Model = default
                };
            }
        }
        /// <summary>
        /// Same request as GetProjectById, with the reply deserialized into ProjectModel instead.
        /// </summary>
        public async Task<ResponseModel<ProjectModel>> GetProjectByIdAsync(int projetId)
        {
            try
            {

                var endpoint = $"Project/GetProjectByID?id={projetId}";

                var response = await GetAsync<ProjectModel>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<ProjectModel>();
                }

                return new ResponseModel<ProjectModel>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while GetClientByIdAsync request: " + ex.Message);
                return new ResponseModel<ProjectModel>
                {
                    Message = { ex.Message },
                    Model = default
                };
            }
        }

        /// <summary>
        /// Model reports the server's delete result. Failures on the client side come back as Model
        /// false with the exception text in Message.
        /// </summary>
        public async Task<ResponseModel<bool>> DeleteProjectByIDAsync(int projetId)
        {
            try
            {

                var endpoint = $"Project/DeleteProject?id={projetId}";

                // The reply is not checked for null, so a null reply fails when response.Model is
                // read below and is handled by the catch.
                var response = await DeleteAsync<bool>(endpoint, default);

                // Both branches copy Message and Model the same way, so the result mirrors the
                // server's answer whether or not the delete succeeded.
                if (response.Model)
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
                Console.WriteLine("An error occurred while DeleteClientAsync request: " + ex.Message);
                return new ResponseModel<bool>
                {
                    Message = { ex.Message },
                    Model = false
                };
            }
        }

        /// <summary>
        /// A typed counterpart of GetProjectModules: GetAsync deserializes the list directly, and
        /// exceptions are rethrown unchanged.
        /// </summary>
        public async Task<ResponseModel<List<ProjectModules>>> GetmoduleByProjectId(int ProjectId)
        {
            try
            {

                var endpoint = $"ProjectModule/GetProjectModules?projectId={ProjectId}";

                var response = await GetAsync<List<ProjectModules>>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<List<ProjectModules>>();
                }

                return new ResponseModel<List<ProjectModules>>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Returns SelectModel items for the given team lead and department. TeamLeadId is inserted
        /// into the query unescaped.
        /// </summary>
        public async Task<ResponseModel<List<SelectModel>>> GetProjectListByTeamLeadAsync(string TeamLeadId, int departmentId)
        {
            try
            {
                // Construct the endpoint for the request
                var endpoint = $"Project/GetProjectListByTeamLead?teamLeaderId={TeamLeadId}&departmentId={departmentId}";

                // Make the GET request to the API
                var response = await GetAsync<List<SelectModel>>(endpoint, default);

                // Only Model is checked for null, not the reply itself. A null reply throws here
                // and is handled by the catch below.
                if (response.Model == null)
                {
                    // Return a new empty response model if the project list is null
                    return new ResponseModel<List<SelectModel>>();
                }

                // Return the response model with the project list
                return new ResponseModel<List<SelectModel>>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception ex)
            {
                // Log any exception that occurs during the request
                Console.WriteLine("An error occurred while GetClientByIdAsync request: " + ex.Message);

                // Return an error response model
                return new ResponseModel<List<SelectModel>>
                {
                    Message = null,  // Message field is left null
                    Model = null     // Model field will be null due to exception
                };
            }
        }

        /// <summary>
        /// Reads the hiring-type filter list. GetHiringStatus reads a different hiring list and has
        /// no try block.
        /// </summary>
        public async Task<ResponseModel<List<ListItemModel>>> GetHiringStatuses()
        {
            try
            {
                // Endpoint used exactly as named; any failure is rethrown to the caller by the
                // catch.
                var endpoint = "Project/GetHiringTypeFilter";
                var response = await GetAsync<List<ListItemModel>>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<List<ListItemModel>>();
                }

                return new ResponseModel<List<ListItemModel>>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Filter counterpart of GetBillingType. Note that the endpoint spells it "Biling" where
        /// GetBillingType's endpoint spells it "Billing".
        /// </summary>
        public async Task<ResponseModel<List<ListItemModel>>> GetBilingStatuses()
        {
            try
            {
                // A null reply returns an empty ResponseModel; exceptions are rethrown.
                var endpoint = "Project/GetBilingTypeFilter";
                var response = await GetAsync<List<ListItemModel>>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<List<ListItemModel>>();
                }

                return new ResponseModel<List<ListItemModel>>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches the application domain list. It takes no arguments and passes the default token.
        /// </summary>
        public async Task<ResponseModel<List<ProjectApplicationDomain>>> GetApplicationDomain()
        {

            try
            {
                var endpoint = $"Project/GetApplicationDomains";

                var response = await GetAsync<List<ProjectApplicationDomain>>(endpoint, default);

                if (response is null)
                {
                    return new ResponseModel<List<ProjectApplicationDomain>>();
                }

                return new ResponseModel<List<ProjectApplicationDomain>>
                {
                    Message = response?.Message!,
                    Model = response?.Model!
                };

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends both ids, so the server gets the document id together with the project it belongs
        /// to.
        /// </summary>
        public async Task<ResponseModel<bool>> DeleteDocumentByIdAsync(int fileID, int projectID)
        {
            try
            {

                // The ids go in the query string under the keys documentId and projectId.
                var endpoint = $"Project/DeleteDocument?documentId={fileID}&projectId={projectID}";

                // The reply is not checked for null. A null reply throws on the next read and
                // reaches the caller through the rethrow.
                var response = await DeleteAsync<bool>(endpoint, default);

                return new ResponseModel<bool>()
                {
                    Message = response.Message,
                    Model = response.Model,
                };
            }
            catch (Exception)
            {
                // The catch block rethrows without adding anything, so every failure reaches the
                // caller unchanged.
                throw;
            }
        }

    }
}
