/*
 * Manages Upwork profile records through the UpworkProfile endpoints of the backend API: paged
 * listing, lookup by id, add, update, status change, delete, profile types, and an unpaged list
 * per department. Each method builds a URL, awaits the matching ApiService helper, and copies
 * Message and Model from its result into a new ResponseModel. Every method except GetUpworkProfile
 * catches exceptions and returns a response with nothing or only Model set, some after writing the
 * message to the console. GetUpworkProfiles differs from the others: it unwraps a nested
 * UpworkModel into the flat UpworkResponseModel, which carries a status code and a total count.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Application.Interfaces.IServices.IUpworkProfile;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.UpworkProfile;
using static RenbeNor.Domain.ViewModels.Upwork.UpworkProfileVM;

namespace RenbeNor.Infrastructure.Services.UpworkService
{
    public class UpworkProfileService : ApiService, IUpworkProfileService
    {
        private readonly IHttpClientFactory http;
        public UpworkProfileService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;
        }

        /// <summary>
        /// Get Upwork Profile
        /// </summary>
        /// <param name="pagination"></param>
        /// <returns></returns>
        public async Task<ResponseModel<PaginatedUpworkProfile>> GetUpworkProfile(PaginationModel pagination)
        {
            // Only SearchValue is escaped, with Uri.EscapeDataString, and a null search is sent as
            // an empty value; the other fields are formatted as they are. With DepartmentId 2,
            // PageNumber 1, PageSize 10, SearchValue "web dev" and the remaining values empty, the
            // query reads
            // "DepartmentId=2&PageNumber=1&PageSize=10&SearchValue=web%20dev&TeamAdminId=&SortColumn=&SortOrder=".
            var url = $"UpworkProfile/GetAllProfiles?" +
                $"DepartmentId={pagination.DepartmentId}" +
                $"&PageNumber={pagination.PageNumber}" +
                $"&PageSize={pagination.PageSize}" +
                $"&SearchValue={Uri.EscapeDataString(pagination.SearchValue ?? string.Empty)}" +
                $"&TeamAdminId={pagination.TeamAdminId}" +
                $"&SortColumn={pagination.SortColumn}" +
                $"&SortOrder={pagination.SortOrder}";
            var result = await GetAsync<PaginatedUpworkProfile>(url);
            // A null helper result is not passed on; the caller gets a response object with a
            // fixed message and a null Model.
            if (result == null)

                return new ResponseModel<PaginatedUpworkProfile>()
                {
                    Message = new List<string> { "No upwork profile found" },
                    Model = null
                };
            // Only Message and Model are copied from the helper's response.
            return new ResponseModel<PaginatedUpworkProfile>()
            {
                Message = result.Message,
                Model = result.Model
            };
        }

        /// <summary>
        /// Add Upwork Profile
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public async Task<ResponseModel<int>> AddUpworkProfile(UpWorkProfile profile)
        {
            try
            {
                var url = "UpworkProfile/AddProfile";
                var result = await PostAsync<UpWorkProfile, int>(url, profile);
                if (result == null)
                {
                    return new ResponseModel<int>()
                    {
                        Message = result.Message,
                        Model = result.Model
                    };
                }
                return new ResponseModel<int>()
                {
                    Message = result.Message,
                    Model = result.Model
                };
            }
            catch (Exception)
            {
                // Any exception from the POST yields a response with Model 0 and no message set.
                return new ResponseModel<int>()
                {
                    Model = 0
                };
            }
        }

        /// <summary>
        /// Delete upwork Profile
        /// </summary>
        /// <param name="UpworkprofileId"></param>
        /// <returns></returns>
        public async Task<ResponseModel<bool>> DeleteUpworkProfile(int UpworkprofileId)
        {
            try
            {
                // The id travels in the query string, so UpworkprofileId 8 gives
                // "UpworkProfile/DeleteProfile?id=8".
                var url = $"UpworkProfile/DeleteProfile?id={UpworkprofileId}";
                var result = await DeleteAsync<bool>(url);
                if (result == null)

                    return new ResponseModel<bool>()
                    {
                        Message = result.Message,
                        Model = result.Model
                    };
                return new ResponseModel<bool>()
                {
                    Message = result.Message,
                    Model = result.Model

                };
            }
            catch (Exception ex)
            {
                // The exception is only written to the console. The caller receives a new
                // ResponseModel with no properties assigned here.
                Console.WriteLine(ex.Message);
                return new ResponseModel<bool>();
            }

        }

        /// <summary>
        /// Get Upwork Profile By ID
        /// </summary>
        /// <param name="UpWorkProfileId"></param>
        /// <returns></returns>
        public async Task<ResponseModel<UpWorkProfile>> GetUpworkProfileById(int UpWorkProfileId)
        {
            var url = $"UpworkProfile/GetProfileById?id={UpWorkProfileId}";
            try
            {
                // The helper's result is read without a null check, so a null reply throws when
                // Message is read; that lands in the catch below and yields an empty response.
                var response = await GetAsync<UpWorkProfile>(url);
                return new ResponseModel<UpWorkProfile>()
                {
                    Message = response.Message,
                    Model = response.Model
                };

            }
            catch (Exception ex)
            {

                Console.WriteLine("An error occurred during GetUserProjectById: " + ex.Message);
                return new ResponseModel<UpWorkProfile>();
            }
        }

        /// <summary>
        /// Update Upwork Profile
        /// </summary>
        /// <param name="profile"></param>
        /// <returns></returns>
        public async Task<ResponseModel<int>> UpdateUpworkProfile(UpWorkProfile profile)
        {
            try
            {
                var url = "UpworkProfile/UpdateProfile";
                // The full profile is sent with PUT. A null helper result becomes Model 0 with a
                // fixed message instead of null.
                var result = await PutAsync<UpWorkProfile, int>(url, profile);
                if (result == null)

                    return new ResponseModel<int>
                    {
                        Message = new List<string> { "Failed to update client" },
                        Model = 0
                    };
                return new ResponseModel<int>()
                {
                    Message = result.Message,
                    Model = result.Model

                };
            }
            catch (Exception ex)
            {

                Console.WriteLine("An error occurred during UpdateUserProjectAsync: " + ex.Message);
                return new ResponseModel<int>();
            }
        }

        // Update Status

        public async Task<ResponseModel<int>> UpdateUpworkProfileStatus(UpworkProfileStatus upworkProfile)
        {
            try
            {
                // Only the UpworkProfileStatus object is sent, with PUT, to an endpoint separate
                // from the full update.
                var url = "UpworkProfile/UpdateProfileStatusById";
                var result = await PutAsync<UpworkProfileStatus, int>(url, upworkProfile);
                if (result == null)

                    return new ResponseModel<int>
                    {
                        Message = new List<string> { "Failed to update client" },
                        Model = 0
                    };
                return new ResponseModel<int>()
                {
                    Message = result.Message,
                    Model = result.Model

                };
            }
            catch (Exception ex)
            {

                Console.WriteLine("An error occurred during UpdateUserProjectAsync: " + ex.Message);
                return new ResponseModel<int>();
            }
        }


        public async Task<UpworkResponseModel> GetUpworkProfiles(int departmentId)
        {
            try
            {
                // This uses the same listing endpoint as GetUpworkProfile but sends only
                // DepartmentId, with no paging, search or sort parameters.
                var url = $"UpworkProfile/GetAllProfiles?DepartmentId={departmentId}";
                var result = await GetAsync<UpworkModel>(url);

                // StatusCode, Message, results and totalCount are read from the nested
                // result.Model. If either the result or its Model is null, this throws inside the
                // try, and the caller gets an empty UpworkResponseModel after the message is
                // logged.
                return new UpworkResponseModel
                {
                    StatusCode = result.Model.StatusCode,
                    Message = result.Model.Message,
                    Model = result.Model.results,
                    TotalCount = result.Model.totalCount
                };

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return new UpworkResponseModel();
            }
        }

        /// <summary>
        /// Get Upwork Profile Types
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseModel<List<UpworkProfileTypeSelectList>>> GetUpworkProfileTypes()
        {
            try
            {
                var url = "UpworkProfile/GetProfileTypes";
                var response = await GetAsync<List<UpworkProfileTypeSelectList>>(url);
                // A null helper result gives a null Model with a fixed message, while an exception
                // gives a response with nothing set.
                if (response == null)
                {
                    return new ResponseModel<List<UpworkProfileTypeSelectList>>()
                    {
                        Message = new List<string> { "No projects found" },
                        Model = null
                    };
                }
                return new ResponseModel<List<UpworkProfileTypeSelectList>>()
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception)
            {
                return new ResponseModel<List<UpworkProfileTypeSelectList>>();
            }
        }
    }
}
