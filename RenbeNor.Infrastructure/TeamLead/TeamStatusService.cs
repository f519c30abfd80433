/*
 * Wraps the TeamStatus and Employee endpoints of the backend API for a team lead's view of their
 * team. Each method builds a relative URL, and sometimes a request body, then hands them to the
 * GET, PUT or POST helpers inherited from ApiService, which receive the same IHttpClientFactory.
 * The two read methods return the helper's ResponseModel unchanged. The attendance update and the
 * warning mail catch exceptions and turn them into a ResponseModel that carries the exception
 * message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Application.Interfaces.IServices.ITeamLead;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.TeamStatus;  
using static RenbeNor.Domain.ViewModels.TeamStatus.TeamStatusVM;

namespace RenbeNor.Infrastructure.Services.TeamLead
{
    public class TeamStatusService : ApiService, ITeamStatusService
    {
        public readonly IHttpClientFactory _httpClientFactory;
        public TeamStatusService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }


        /// <summary>
        /// Get By TeamLead
        /// </summary>
        /// <param name="teamLeadId"></param>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public async Task<ResponseModel<List<TeamStatusModel>>> GetTeamStatusByTeamLead(string teamLeadId,string dateTime)
        {
            // Both values are concatenated as received, so dateTime must already be in the text
            // form the API expects for filterByDate; for example, teamLeadId "42" ends the URL
            // with "&teamLeadId=42".
            var url = "TeamStatus/GetTeamStatusByTeamLead?filterByDate="+dateTime+"&teamLeadId=" + teamLeadId;
            return await GetAsync<List<TeamStatusModel>>(url);
        }
        public async Task<ResponseModel<List<object>>> UpdateAttendanceStatus(PresenceStatus updateAttendanceStatus)
        {
            try
            {
                var url = "TeamStatus/UpdateAttendanceStatus";
                var result = await PutAsync<PresenceStatus, List<object>>(url, updateAttendanceStatus);
                // A null helper result becomes a fixed failure message with an empty list. With
                // the catch below, this method never returns null.
                if (result == null)
                {
                    return new ResponseModel<List<object>>
                    {
                        Message = new List<string> { "Failed to UpdateEmployeeStatus" },
                        Model = new List<object>()
                    };

                }

                // Only Message and Model are carried over from the helper's response into the
                // returned object.
                return new ResponseModel<List<object>>()
                {
                    Message = result.Message,
                    Model = result.Model
                };
            }
            catch (Exception ex)
            {

                // Any exception while sending becomes a response whose single message is
                // ex.Message and whose Model is an empty list, so callers get an object rather
                // than an exception.
                return new ResponseModel<List<object>>()
                {
                    Message = new List<string> { ex.Message },
                    Model = new List<object>()
                };
            }
        }

        /// <summary>
        /// Get Employee By TeamLeadId
        /// </summary>
        /// <param name="teamLeadId"></param>
        /// <returns></returns>
        public async Task<ResponseModel<List<TeamStatusEmployee>>> GetEmployeeByTeamLead(string teamLeadId)
        {
            // This read goes to the Employee controller rather than TeamStatus, and the query key
            // is teamLeaderId.
            var url = "Employee/GetEmployeeListByTeamLead?teamLeaderId=" + teamLeadId;
            return await GetAsync<List<TeamStatusEmployee>>(url);
        }

        /// <summary>
        /// Send Warning Mail
        /// </summary>
        /// <param name="sendWarningMailToEmployees"></param>
        /// <returns></returns>
        public async Task<ResponseModel<bool>> SendWarningMailAsync(SendWarningMailToEmployees sendWarningMailToEmployees)
        {
            try
            {
                var url = "TeamStatus/SendWarningMailToEmployees";
                // On success the helper's response is returned as is. If an exception is thrown,
                // the catch below reports it with Model set to false.
                return await PostAsync<SendWarningMailToEmployees, bool>(url, sendWarningMailToEmployees);
            }
            catch (Exception ex)
            {

                return new ResponseModel<bool>
                {
                    Message = new List<string> { ex.Message },
                    Model = false
                };
            }
        }
    }
}
