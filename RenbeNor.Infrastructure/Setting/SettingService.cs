/*
 * Wraps the remote Setting API behind ISettingService. Each method builds a relative URL under
 * "Setting/" and sends the request through the GetAsync, PostAsync or PutAsync helpers inherited
 * from ApiService. When a helper returns null, the method returns a new ResponseModel instead of
 * null. Exceptions from the helpers are passed on to the caller, not handled here.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.ISetting;
using static RenbeNor.Domain.ViewModels.SettingVM;
using RenbeNor.Domain.Models.Responses;
using System.Collections.Generic;
using Microsoft.IdentityModel.Tokens;
using System;
using RenbeNor.Domain.ViewModels.Setting;

namespace RenbeNor.Infrastructure.Services.Setting
{
    public class SettingService : ApiService, ISettingService
    {
        /// <summary>
        /// Holds the same factory that is handed to the base ApiService constructor; the requests
        /// below go through the base helpers rather than through this field.
        /// </summary>
        private readonly IHttpClientFactory http;

        public SettingService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;
        }
        #region addmemberToTeam
        /// <summary>
        /// Posts the assignment to Setting/AssignTeamMemberToTeam and builds a new ResponseModel
        /// from the reply, copying only its Message and Model.
        /// </summary>
        public async Task<ResponseModel<AssignTeamResponse>> AddTeamMemberToTeam(AddTeamMemberToTeam addTeam)
        {
            try
            {
                var url = "Setting/AssignTeamMemberToTeam";
                var response = await PostAsync<AddTeamMemberToTeam, AssignTeamResponse>(url, addTeam);
                if (response != null)
                {
                    return new ResponseModel<AssignTeamResponse>
                    {
                        Message = response.Message,
                        Model = response.Model
                    };
                }
                // When the helper returns null, the caller still gets a non-null Model: an empty
                // AssignTeamResponse.
                return new ResponseModel<AssignTeamResponse> { Model = new AssignTeamResponse() };

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region get assigned users by id for drag/drop pills

        /// <summary>
        /// The team lead id is sent as the employeeId query parameter without encoding. A null
        /// reply becomes a ResponseModel whose Model is left at its default.
        /// </summary>
        public async Task<ResponseModel<List<AssignedEmployee>>> GetAssignedUsersById(string teamLeadID)
        {
            try
            {
                var url = $"Setting/GetAssignedUsersByEmployeeId?employeeId={teamLeadID}";
                var response = await GetAsync<List<AssignedEmployee>>(url);
                return response ?? new ResponseModel<List<AssignedEmployee>>();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region GetTeamMembers API
        public async Task<ResponseModel<List<AssignedEmployee>>> GetEmployeeListByDeptartmentID(int departmentID, string teamAdminId = null)
        {
            try
            {
                var url = $"Setting/GetEmployeeListByDepartmentId?departmentId={departmentID}";

                // teamAdminId is appended only when it is neither null nor empty. For example,
                // departmentID 4 with teamAdminId "x" gives
                // Setting/GetEmployeeListByDepartmentId?departmentId=4&teamAdminId=x, while a null
                // teamAdminId leaves only departmentId=4.
                if (!teamAdminId.IsNullOrEmpty())
                    url += $"&teamAdminId={teamAdminId}";

                var response = await GetAsync<List<AssignedEmployee>>(url);
                return response ?? new ResponseModel<List<AssignedEmployee>>();
            }
            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion

        #region GetTLAndBDMList
        /// <summary>
        /// Follows the same optional teamAdminId rule as GetEmployeeListByDeptartmentID, but
        /// deserializes a single BAandTLResponseModel instead of a list.
        /// </summary>
        public async Task<ResponseModel<BAandTLResponseModel>> GetTeamLeadAndBDMListByDepartment(int departmentID, string teamAdminId = null)
        {
            try
            {
                var url = $"Setting/GetTLAndBDMListByDepartment?departmentId={departmentID}";
                if (!teamAdminId.IsNullOrEmpty())
                    url += $"&teamAdminId={teamAdminId}";

                var response = await GetAsync<BAandTLResponseModel>(url);
                return response ?? new ResponseModel<BAandTLResponseModel>();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region AddMemberToProject
        /// <summary>
        /// Mirrors AddTeamMemberToTeam: it posts to Setting/AddTeamMembersInProject, copies Message
        /// and Model from the reply, and falls back to an empty AssignProjectResponse when the
        /// reply is null.
        /// </summary>
        public async Task<ResponseModel<AssignProjectResponse>> AddMemberToProject(AddTeamMemberInProject teamMemberInProject)
        {
            try
            {
                var url = "Setting/AddTeamMembersInProject";
                var response = await PostAsync<AddTeamMemberInProject, AssignProjectResponse>(url, teamMemberInProject);
                if (response != null)
                {
                    return new ResponseModel<AssignProjectResponse>
                    {
                        Message = response.Message,
                        Model = response.Model
                    };
                }
                return new ResponseModel<AssignProjectResponse> { Model = new AssignProjectResponse() };

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Get Team Members in Project
        public async Task<ResponseModel<List<GetTeamMembersInProject>>> GetTeamMembersInProject(string value, int departmentID)
        {
            try
            {
                // The value argument is passed as projectId and departmentID as departmentId, both
                // unencoded.
                var url = $"Setting/GetTeamMembersInProject?projectId={value}&departmentId={departmentID}";
                var response = await GetAsync<List<GetTeamMembersInProject>>(url);
                return response ?? new ResponseModel<List<GetTeamMembersInProject>>();
            }
            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion
        /// <summary>
        /// Has no try block, so any exception from PostAsync reaches the caller directly. A
        /// non-null reply is returned as it is, not rebuilt.
        /// </summary>
        public async Task<ResponseModel<List<int>>> AssignBadge(AssignBadge assignBadge)
        {
            var url = $"Setting/AssignBadgeToEmployees";
            var response = await PostAsync<AssignBadge, List<int>>(url, assignBadge);
            if (response != null)
            {
                return response;
            }

            // When the reply is null, an empty ResponseModel is returned with its Model left at
            // its default.
            return new ResponseModel<List<int>> { };
        }
        /// <summary>
        /// Sends a PUT to Setting/UpdateCanEditStatus and returns the reply as it is, or an empty
        /// ResponseModel when the helper returns null.
        /// </summary>
        public async Task<ResponseModel<bool>> UpdateCanEditStatus(AllowEditStatusModel editStatusModel)
        {
            try
            {
                var url = $"Setting/UpdateCanEditStatus";
                var response = await PutAsync<AllowEditStatusModel, bool>(url, editStatusModel);
                if (response != null)
                {
                    return response;
                }

                return new ResponseModel<bool> { };
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
