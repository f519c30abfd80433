/*
 * Wraps the project, module, client, employee and lookup-list endpoints of the API. Each method
 * builds a relative endpoint, most of them from fields of a shared PaginationModel, and hands it,
 * with a body for PUT and POST, to the inherited ApiService helpers, returning the ResponseModel
 * they produce. Most methods return that response directly. UpdateProject and
 * GetListOfOpenAssignedProjectsByTeamLeadId instead copy Message and Model into a new
 * ResponseModel, and substitute a fallback response when the helper returns null. UpdateProject
 * also reformats CreatedTime before sending and turns exceptions into a response message, while
 * every other method lets exceptions reach the caller.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models;
using RenbeNor.Domain.Models.Responses;
using Newtonsoft.Json;
using System;

namespace RenbeNor.Infrastructure.Services.ProjectDetail
{
    public class ProjectDetailService : ApiService, IProjectDetailService
    {
        private readonly IHttpClientFactory http;

        public ProjectDetailService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;
        }

        #region Add

        /// <summary>
        /// Sends the module as the POST body; the server's reply is read as a string model.
        /// </summary>
        public async Task<ResponseModel<string>> AddProjectModule(AddProjectModule addProjectModule)
        {
            try
            {
                string endpoint = "ProjectModule/AddProjectModule";
                return await PostAsync<AddProjectModule, string>(endpoint, addProjectModule);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Get

        /// <summary>
        /// SearchValue is the only query value passed through Uri.EscapeDataString, and a null
        /// search is sent as "SearchValue=". For example, "a&amp;b" becomes "a%26b" and so stays
        /// one parameter instead of splitting the query. The other values are inserted through
        /// their default string form.
        /// </summary>
        public async Task<ResponseModel<PaginatedClients>> GetAllClients(PaginationModel pagination)
        {
            try
            {
                string endpoint = $"Client/GetAllClients?DepartmentId={pagination.DepartmentId}&PageNumber={pagination.PageNumber}&PageSize={pagination.PageSize}&SearchValue={Uri.EscapeDataString(pagination.SearchValue ?? string.Empty)}&SortColumn={pagination.SortColumn}&SortOrder={pagination.SortOrder}";
                return await GetAsync<PaginatedClients>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The lookup methods below (billing type, hiring, module, payment and project status) are
        /// parameterless GETs that differ only in endpoint and each return a ListItemModel list.
        /// </summary>
        public async Task<ResponseModel<List<Domain.Common.ListItemModel>>> GetBillingType()
        {
            try
            {
                string endpoint = $"Project/GetBillingTypeList";
                return await GetAsync<List<Domain.Common.ListItemModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same query shape as GetAllClients but calls GetFilteredClients and reads the
        /// result into the Clients Model type.
        /// </summary>
        public async Task<ResponseModel<Domain.Models.Clients.Model>> GetClients(PaginationModel pagination)
        {
            try
            {
                string endpoint = $"Client/GetFilteredClients?DepartmentId={pagination.DepartmentId}&PageNumber={pagination.PageNumber}&PageSize={pagination.PageSize}&SearchValue={Uri.EscapeDataString(pagination.SearchValue ?? string.Empty)}&SortColumn={pagination.SortColumn}&SortOrder={pagination.SortOrder}";
                return await GetAsync<Domain.Models.Clients.Model>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<TeamLeadBAAndBD>> GetTeamLeadAndBDMListByDepartment(string depId)
        {
            try
            {
                string endpoint;
                // A null, empty or whitespace-only depId omits the departmentId parameter entirely
                // instead of sending it blank.
                if (string.IsNullOrWhiteSpace(depId))
                {
                    endpoint = "Employee/GetProjectManagerOrTeamLeadOrBDMListByDepartment";
                }
                else
                {
                    endpoint = "Employee/GetProjectManagerOrTeamLeadOrBDMListByDepartment?departmentId=" + depId;
                }

                return await GetAsync<TeamLeadBAAndBD>(endpoint);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task<ResponseModel<List<Domain.Common.ListItemModel>>> GetHiringStatus()
        {
            try
            {
                string endpoint = $"Project/GetHiringStatusList";
                return await GetAsync<List<Domain.Common.ListItemModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<List<Domain.Common.ListItemModel>>> GetModuleStatus()
        {
            try
            {
                string endpoint = $"ProjectModule/GetModuleStatusList";
                return await GetAsync<List<Domain.Common.ListItemModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<List<Domain.Common.ListItemModel>>> GetPaymentStatus()
        {
            try
            {
                string endpoint = $"ProjectModule/GetPaymentStatusList";
                return await GetAsync<List<Domain.Common.ListItemModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the UpdateProjectVM shape rather than ProjectModel, keyed only by the project
        /// id.
        /// </summary>
        public async Task<ResponseModel<UpdateProjectVM>> GetProjectById(int projetId)
        {
            try
            {
                string endpoint = $"Project/GetProjectByID?id={projetId}";
                return await GetAsync<UpdateProjectVM>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Unlike GetProjectById, this call also requires a departmentId and uses the ProjectModule
        /// endpoint.
        /// </summary>
        public async Task<ResponseModel<ProjectModel>> GetProjectDetailsById(int projectId, int departmentId)
        {
            try
            {
                string endpoint = $"ProjectModule/GetProjectBasicDetails?projectId={projectId}&departmentId={departmentId}";
                return await GetAsync<ProjectModel>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<ModuleDetails>> GetProjectModuleById(string moduleId)
        {
            try
            {
                // The id is concatenated as-is, so a null moduleId yields "moduleId=" with no
                // value.
                string endpoint = $"ProjectModule/GetProjectModule?moduleId=" + moduleId;
                return await GetAsync<ModuleDetails>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<List<Domain.Common.ListItemModel>>> GetProjectStatus()
        {
            try
            {
                string endpoint = $"Project/GetProjectStatusList";
                return await GetAsync<List<Domain.Common.ListItemModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region Update

        public async Task<ResponseModel<int>> UpdateProject(ProjectViewModel projectModel)
        {
            try
            {
                // Accepting input in the format '1/3/2025 11:39:03 AM' and converting to '2025-01-03T11:39:03.000Z'
                if (DateTime.TryParseExact(projectModel.CreatedTime, "M/d/yyyy h:mm:ss tt", null, System.Globalization.DateTimeStyles.None, out DateTime parsedDate)) {
                    // The same format string is used in both calls, so this parse succeeds
                    // whenever TryParseExact did. Any CreatedTime that does not match, including
                    // null or a value already in ISO form, is sent unchanged.
                    DateTime convertedDate = DateTime.ParseExact(projectModel.CreatedTime, "M/d/yyyy h:mm:ss tt", null);
                    // In this custom format "Z" is not a format specifier and is copied as a
                    // literal, so the time is not shifted to UTC. HH is the 24-hour clock, so
                    // 1:05:09 PM becomes "T13:05:09.000Z".
                    projectModel.CreatedTime = convertedDate.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                }
                string endpoint = $"Project/UpdateProject";
                ResponseModel<int> res = await PutAsync<ProjectViewModel, int>(endpoint, projectModel);

                // The collection initializer adds to the Message collection that ResponseModel
                // already holds instead of assigning a new one. The fallback carries one failure
                // message and Model 0.
                if (res == null)
                {
                    return new ResponseModel<int>
                    {
                        Message = { "Failed to Update Project", },
                        Model = 0,
                    };
                }
                // Only Message and Model are copied from the helper's response; any other
                // properties it carries are not passed on.
                return new ResponseModel<int> { Message = res.Message, Model = res.Model };
            }
            catch (Exception ex)
            {
                // Exceptions become a response holding ex.Message and Model 0, so callers must
                // inspect the result instead of catching.
                return new ResponseModel<int>
                {
                    Message = { ex.Message, },
                    Model = 0,
                };
            }
        }

        /// <summary>
        /// Sends the whole ModuleDetails object as the PUT body.
        /// </summary>
        public async Task<ResponseModel<string>> UpdateProjectModule(ModuleDetails UpdateProjectModule)
        {
            try
            {
                string endpoint = $"ProjectModule/UpdateProjectModule";
                return await PutAsync<ModuleDetails, string>(endpoint, UpdateProjectModule);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sends only the status change, to an endpoint that updates payment and module status
        /// together.
        /// </summary>
        public async Task<ResponseModel<string>> UpdateProjectModuleStatus(ModuleStatusUpdate UpdateProjectModule)
        {
            try
            {
                string endpoint = $"ProjectModule/UpdateProjectModulePaymentAndModuleStatus";
                return await PutAsync<ModuleStatusUpdate, string>(endpoint, UpdateProjectModule);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<string>> DeleteModuleAsync(string ModuleID)
        {
            try
            {
                // The module id travels in the query string of a DELETE request with no body.
                string endpoint = $"ProjectModule/DeleteProjectModule?moduleId={ModuleID}";
                return await DeleteAsync<string>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<ModuleDetailsResponse>> GetProjectModuleByFilter(PaginationModel pagination)
        {
            try
            {
                // The separator repeats the key, so ModuleStatus values 1 and 2 join to
                // "1&ModuleStatus=2", and the "ModuleStatus=" prefix below turns that into two
                // separate parameters. An empty collection sends "ModuleStatus=" with no value,
                // and a null collection makes String.Join throw.
                var ModuleStatus = String.Join("&ModuleStatus=", pagination.ModuleStatus);
                var PaymentStatus = String.Join("&PaymentStatus=", pagination.PaymentStatus);
                // The ":s" format writes dates in sortable form (yyyy-MM-ddTHH:mm:ss). This is the
                // same endpoint as GetProjectModuleDetailsByProjectId, with the status filters
                // added.
                string endpoint = $"ProjectModule/GetProjectModuleDetailsByProjectId?" +
                    $"ProjectId={pagination.ProjectId}&" +
                    $"StartDate={pagination.StartDate:s}&EndDate={pagination.EndDate:s}&" +
                    $"ModuleStatus={ModuleStatus}&PaymentStatus={PaymentStatus}&" +
                    $"PageSize={pagination.PageSize}&PageNumber={pagination.PageNumber}&" +
                    $"SearchValue={Uri.EscapeDataString(pagination.SearchValue ?? string.Empty)}";
                return await GetAsync<ModuleDetailsResponse>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<List<EmployeeDetails>>> GetProjectEmployeeStatusByProjectId(PaginationModel pagination)
        {
            try
            {
                // Filters only by project and date range, so no paging or search values are sent.
                string endpoint = $"ProjectModule/GetProjectEmployeeStatusByProjectId?" +
                    $"ProjectId={pagination.ProjectId}&" +
                    $"StartDate={pagination.StartDate:s}&EndDate={pagination.EndDate:s}";
                return await GetAsync<List<EmployeeDetails>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<ModuleDetailsResponse>> GetProjectModuleDetailsByProjectId(PaginationModel pagination)
        {
            try
            {
                // Sends the same paging, search and date parameters as GetProjectModuleByFilter
                // but no status filters.
                string endpoint = $"ProjectModule/GetProjectModuleDetailsByProjectId?" +
                    $"ProjectId={pagination.ProjectId}&" +
                    $"StartDate={pagination.StartDate:s}&EndDate={pagination.EndDate:s}&" +
                    $"PageSize={pagination.PageSize}&PageNumber={pagination.PageNumber}&" +
                    $"SearchValue={Uri.EscapeDataString(pagination.SearchValue ?? string.Empty)}";
                return await GetAsync<ModuleDetailsResponse>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<List<BillingDetails>>> GetProjectBillingDetailsByProjectId(PaginationModel pagination)
        {
            try
            {
                // Like the employee-status call, this sends only project id and the date range.
                string endpoint = $"ProjectModule/GetProjectBillingDetailsByProjectId?" +
                    $"ProjectId={pagination.ProjectId}&" +
                    $"StartDate={pagination.StartDate:s}&EndDate={pagination.EndDate:s}";
                return await GetAsync<List<BillingDetails>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<List<MembersInProject>>> GetTeamMembersInProject(PaginationModel pagination)
        {
            try
            {
                // Scoped by both project and department from the pagination model.
                string endpoint = $"Setting/GetTeamMembersInProject?projectId={pagination.ProjectId}&departmentId={pagination.DepartmentId}";
                return await GetAsync<List<MembersInProject>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<ResponseModel<GetProjectProductivity>> GetProjectProductivity(PaginationModel paginationModel)
        {
            try
            {
                // Reads ProjectId and DepartmentId from the model and ignores its paging fields.
                string endpoint = $"Project/GetProjectProductivity?projectId={paginationModel.ProjectId}&departmentId={paginationModel.DepartmentId}";
                return await GetAsync<GetProjectProductivity>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public async Task<ResponseModel<List<BillingHistoryResponse>>> GetBillingHistory(int ProjectID)
        {
            try
            {
                // Takes the project id directly rather than through a PaginationModel.
                string endpoint = $"Project/GetProjectBillingHistory?projectId={ProjectID}";
                return await GetAsync<List<BillingHistoryResponse>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<ResponseModel<List<AllDepartmentAssignedPersons>>> GetTeamLeadAndBDMListByDepartments(List<int> depIds)
        {
            try
            {
                string endpoint;

                // A null or empty list omits the query, so the endpoint is called without any
                // department filter.
                if (depIds == null || !depIds.Any())
                {
                    endpoint = "Employee/GetProjectManagerOrTeamLeadOrBDMListByDepartments";
                }
                else
                {
                    // Create the query string from the list of department IDs
                    string queryParams = string.Join("&", depIds.Select(id => $"departmentId={id}"));
                    endpoint = "Employee/GetProjectManagerOrTeamLeadOrBDMListByDepartments?" + queryParams;
                }

                return await GetAsync<List<AllDepartmentAssignedPersons>>(endpoint);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public async Task<ResponseModel<List<OpenAssignedProjects>>> GetListOfOpenAssignedProjectsByTeamLeadId(string teamLeadId, int departmentId)
        {
            try
            {
                // teamLeadId is inserted as given, while departmentId is always sent because it is
                // a non-nullable int.
                string endpoint = $"Project/GetListOfOpenAssignedProjectsByTeamLeadId?teamLeadId={teamLeadId}&departmentId={departmentId}";

                // Call the API endpoint
                ResponseModel<List<OpenAssignedProjects>> response = await GetAsync<List<OpenAssignedProjects>>(endpoint);

                // A null helper result becomes a new ResponseModel with its default property
                // values, so callers always receive an object.
                if (response == null)
                {
                    return new ResponseModel<List<OpenAssignedProjects>>();
                }
                else
                {
                    // Message and Model are copied into a fresh response rather than returning the
                    // helper's object.
                    return new ResponseModel<List<OpenAssignedProjects>>
                    {
                        Message = response.Message,
                        Model = response.Model
                    };
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion
    }
}
