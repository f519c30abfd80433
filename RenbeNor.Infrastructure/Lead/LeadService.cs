/*
 * Wraps the Lead endpoints of the backing API. Each method builds a relative endpoint, putting ids
 * and filters into the query string or path, and passes it to the GetAsync, PostAsync, PutAsync or
 * DeleteAsync helpers inherited from ApiService, returning their ResponseModel as it comes.
 * Failure handling differs from method to method: the dropdown and list lookups rethrow to the
 * caller, while the rest catch and return a fallback whose Message and Model may be null, empty or
 * default. Callers must therefore check both fields. No state is shared between calls.
 */
using System.Text.Json;
using RenbeNor.Application.Interfaces.IServices.ILead;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Enums;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Infrastructure.Services.Lead
{
    public class LeadService : ApiService, ILeadService
    {
        /// <summary>
        /// Kept beside the copy given to the base constructor; the methods here reach HTTP only
        /// through the inherited helpers.
        /// </summary>
        public readonly IHttpClientFactory _httpClientFactory;
        public LeadService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// The id is appended as given. Any exception yields a ResponseModel with both Message and
        /// Model null, so a null Model is the only sign of failure.
        /// </summary>
        public async Task<ResponseModel<LeadModel>> GetLeadDataByIdAsync(string leadId) {
            try
            {
                string endpoint = "Lead/GetLeadById?LeadId=" + leadId;
                return await GetAsync<LeadModel>(endpoint);
            }
            catch (Exception)
            {
                return new ResponseModel<LeadModel>()
                {
                    Message = null,
                    Model = null
                };
            }
        }
        

        /// <summary>
        /// sortOrder is sent unchanged for the API to interpret. On failure the caller gets empty
        /// lists rather than null, so an error looks the same as a lead with no comments.
        /// </summary>
        public async Task<ResponseModel<List<LeadCommments>>> GetAllLeadCommentsByIdAsync(string leadId,string sortOrder)
        {
            try
            {
                string endpoint = "Lead/GetAllCommentsByLeadId?LeadId=" + leadId + "&sortOrder=" + sortOrder;
                return await GetAsync<List<LeadCommments>>(endpoint);
            }
            catch (Exception)
            {
                return new ResponseModel<List<LeadCommments>>()
                {
                    Message = new List<string>(),
                    Model = new List<LeadCommments>()
                };
            }
        }

        /// <summary>
        /// On failure Model is a freshly constructed ResponseModelLeadCommment rather than null, so
        /// a null check on Model cannot tell a failed fetch from a reply.
        /// </summary>
        public async Task<ResponseModel<ResponseModelLeadCommment>> GetCommentByCommentIdAsync(string commentId)
        {
            try
            {
                string endpoint = "Lead/GetCommentByCommentId?CommentId=" + commentId;
                return await GetAsync<ResponseModelLeadCommment>(endpoint);
            }
            catch (Exception)
            {
                return new ResponseModel<ResponseModelLeadCommment>()
                {
                    Message = new List<string>(),
                    Model = new ResponseModelLeadCommment()
                };
            }
        }

        /// <summary>
        /// The catch only rethrows the caught exception, so a failing request reaches the caller.
        /// The four lookups below, GetLeadModelListAsync and GetLeadSalePersonAsync follow the same
        /// pattern.
        /// </summary>
        public async Task<ResponseModel<List<OfferPeriod>>> GetOfferPeriodTagsAsync()
        {
            try
            {

                string endpoint = "Lead/offer-period-tags";
                return await GetAsync<List<OfferPeriod>>(endpoint);

            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }
        public async Task<ResponseModel<List<ListItemModel>>> GetLeadStageListAsync()
        {
            try
            {

                string endpoint = "Lead/lead-stages";
                return await GetAsync<List<ListItemModel>>(endpoint);

            }
            catch (Exception ex)
            {
                throw ex;
            }
          
        }
        /// <summary>
        /// Uses a different endpoint from GetLeadStatusListAsync; the two lists are neither merged
        /// nor compared here.
        /// </summary>
        public async Task<ResponseModel<List<ListItemModel>>> GetLeadStatusListForAddLeadAsync()
        {
            try
            {
                string endpoint = "Lead/LeadStatusForAddLead";
                return await GetAsync<List<ListItemModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }
        public async Task<ResponseModel<List<ListItemModel>>> GetLeadStatusListAsync()
        {
            try
            {
                string endpoint = "Lead/lead-status";
                return await GetAsync<List<ListItemModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }
        public async Task<ResponseModel<List<ListItemModel>>> GetLeadStatusFilterAsync()
        {
            try
            {
                string endpoint = "Lead/lead-status-filter";
                return await GetAsync<List<ListItemModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }

        /// <summary>
        /// Fetches every LeadModel in one call, with no paging or filter parameters.
        /// </summary>
        public async Task<ResponseModel<List<LeadModel>>> GetLeadModelListAsync()
        {
            try
            {
                string endpoint = "Lead/GetLeadModelList";
                return await GetAsync<List<LeadModel>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            } 
        }

        /// <summary>
        /// On failure Model is left at false, the default for bool, and Message is null.
        /// </summary>
        public async Task<ResponseModel<bool>> DeleteLeadAsync(string leadId)
        {
            try
            {
                string endpoint = "Lead/DeleteLead?LeadId=" + leadId;
                return await DeleteAsync<bool>(endpoint);
            }
            catch (Exception)
            {
                return new ResponseModel<bool>()
                {
                    Message = null
                };
            }
        }
        /// <summary>
        /// A null userId concatenates as an empty string, giving UserId=&amp;DepartmentId=5 for
        /// depID "5".
        /// </summary>
        public async Task<ResponseModel<List<LeadSalesPerson>>> GetLeadSalePersonAsync(string? userId,string depID)
        {
            try
            {
                string endpoint = "Lead/sales-person-dropdown?UserId=" + userId + "&DepartmentId=" + depID;
                return await GetAsync<List<LeadSalesPerson>>(endpoint);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        /// <summary>
        /// Builds the query from only the filters that are set, in the fixed order of the checks
        /// below. For PageSize 10, PageNumber 2 and SortOrder "asc", with everything else unset,
        /// the endpoint becomes Lead/GetAllLeads?PageSize=10&amp;PageNumber=2&amp;SortOrder=asc.
        /// </summary>
        public async Task<ResponseModel<LeadResponseModel>> GetAllLeadsAsync(LeadPaginationModel pagination)
        {
            try
            {
                // The trailing question mark stays even when no parameter is added, so a null
                // pagination requests Lead/GetAllLeads? with an empty query.
                string endpoint = "Lead/GetAllLeads?";

                List<string> queryParams = new List<string>();

                // Ensure pagination is not null
                if (pagination != null)
                {
                    if (pagination.StartDate != null)
                    {
                        queryParams.Add($"StartDate={pagination.StartDate:yyyy-MM-dd}");
                    }
                    if (pagination.EndDate != null)
                    {
                        queryParams.Add($"EndDate={pagination.EndDate:yyyy-MM-dd}");
                    }
                    if (pagination.LeadDepartmentId != null)
                    {
                        queryParams.Add($"LeadDepartmentId={pagination.LeadDepartmentId}");
                    }
                    // String filters are skipped when null or empty. The department, platform,
                    // status and paging values are skipped only when null, so any non-null value,
                    // zero included, is sent.
                    if (!string.IsNullOrEmpty(pagination.SalePersonId))
                    {
                        queryParams.Add($"SalePersonId={pagination.SalePersonId}");
                    }
                    if (!string.IsNullOrEmpty(pagination.AssigneeId))
                    {
                        queryParams.Add($"AssigneeId={pagination.AssigneeId}");
                    }
                    if (pagination.LeadPlatform != null)
                    {
                        queryParams.Add($"LeadPlatform={pagination.LeadPlatform}");
                    }
                    if (pagination.LeadStatus != null)
                    {
                        queryParams.Add($"LeadStatus={pagination.LeadStatus}");
                    }

                    if (pagination.PageSize != null)
                    {
                        queryParams.Add($"PageSize={pagination.PageSize}");
                    }
                    if (pagination.PageNumber != null)
                    {
                        queryParams.Add($"PageNumber={pagination.PageNumber}");
                    }
                    if (!string.IsNullOrEmpty(pagination.SearchColumn))
                    {
                        queryParams.Add($"SearchColumn={pagination.SearchColumn}");
                    }
                    if (!string.IsNullOrEmpty(pagination.SortColumn))
                    {
                        queryParams.Add($"SortColumn={pagination.SortColumn}");
                    }
                    if (!string.IsNullOrEmpty(pagination.SortOrder))
                    {
                        queryParams.Add($"SortOrder={pagination.SortOrder}");
                    }
                }

                // Append query parameters to endpoint if any are added
                if (queryParams.Count > 0)
                {
                    endpoint += string.Join("&", queryParams);
                }

                var result = await GetAsync<LeadResponseModel>(endpoint);
                // A null result from GetAsync becomes an empty ResponseModel rather than null.
                // Otherwise Message and Model are copied into a new response.
                if (result == null)
                {
                    return new ResponseModel<LeadResponseModel>();
                }
                return new ResponseModel<LeadResponseModel>()
                {
                    Message = result.Message,
                    Model = result.Model
                };
            }
            catch (Exception ex)
            {
                // The error is only written to the console; the caller sees Message and Model both
                // null.
                Console.WriteLine($"An error occurred in GetAllLeadsAsync: {ex.Message}");
                return new ResponseModel<LeadResponseModel>()
                {
                    Message = null,
                    Model = null
                };
            }
        }

        /// <summary>
        /// On failure Message is null and Model is false, so a false Model alone does not tell a
        /// refused update from a failed call.
        /// </summary>
        public async Task<ResponseModel<bool>> UpdateLeadAsync(LeadModel updateLeadModel)
        {
            try
            {
                string endpoint = "Lead/UpdateLead";
                return await PutAsync<LeadModel, bool>(endpoint, updateLeadModel);
            }
            catch (Exception)
            {
                return new ResponseModel<bool>()
                {
                    Message = null
                };
            }
        }

        /// <summary>
        /// Posts the whole LeadModel to AddLead; failures are reported the same way as in
        /// UpdateLeadAsync.
        /// </summary>
        public async Task<ResponseModel<bool>> SaveLeadAsync(LeadModel addLeadModel)
        {
            try
            {
                string endpoint = "Lead/AddLead";
                return await PostAsync<LeadModel, bool>(endpoint, addLeadModel);
            }
            catch (Exception)
            {
                return new ResponseModel<bool>()
                {
                    Message = null
                };
            }
        }

        public async Task<ResponseModel<LeadCommments>> AddLeadCommentByIdAsync(LeadCommmentModel addLeadCommmentModel)
        {
            try
            {
                string endpoint = "Lead/AddCommentByLeadId";
                // The reply is read as LeadCommments, unlike the bool returned by lead add and
                // update.
                return await PostAsync<LeadCommmentModel, LeadCommments>(endpoint, addLeadCommmentModel);
            }
            catch (Exception)
            {
                // Only this method, DeleteCommentAsync and UpdateLeadBasicDetails return a readable message on failure.
                // The others return null or an empty list.
                return new ResponseModel<LeadCommments>()
                {
                    Message = new List<string>()
                    {
                        "An error occurred while adding the comment."
                    },
                    Model = null
                };
            }
        }

        /// <summary>
        /// Unlike AddLeadCommentByIdAsync, a failure here gives a null Message with Model null, so
        /// no error text reaches the caller.
        /// </summary>
        public async Task<ResponseModel<LeadCommments>> UpdateLeadCommentbyIdAsync(LeadCommmentUpdateModel commmentUpdateModel)
        {
            try
            {
                string endpoint = "Lead/UpdateCommentByCommentId";
                return await PutAsync<LeadCommmentUpdateModel,LeadCommments>(endpoint, commmentUpdateModel);
            }
            catch (Exception)
            {
                return new ResponseModel<LeadCommments>()
                {
                    Message = null
                };
            }
        }

        public async Task<ResponseModel<bool>> DeleteCommentAsync(string commentId)
        {
            try
            {
                string endpoint = "Lead/DeleteComment?CommentId=" + commentId;
                return await DeleteAsync<bool>(endpoint);
            }
            catch (Exception)
            {
                return new ResponseModel<bool>()
                {
                    Message = new List<string>()
                    {
                        "An error occurred while deleting the comment."
                    },
                    Model = false
                };
            }
        }

        /// <summary>
        /// Failures return empty lists, the same as a lead with no suggested users.
        /// </summary>
        public async Task<ResponseModel<List<SuggestedUserForLeadComment>>> GetSuggestedUserForLeadCommentByLeadIdAsync(string leadId)
        {
            try
            {
                string endpoint = "Lead/GetSuggestedUserForCommentByLeadId?LeadId=" + leadId;
                return await GetAsync<List<SuggestedUserForLeadComment>>(endpoint);
            }
            catch (Exception)
            {
                return new ResponseModel<List<SuggestedUserForLeadComment>>()
                {
                    Message = new List<string>(),
                    Model = new List<SuggestedUserForLeadComment>()
                };
            }
        }
        /// <summary>
        /// The lead id goes in as a path segment here, not as a query parameter as in
        /// GetLeadDataByIdAsync. On failure Model is an empty LeadBasicDetails.
        /// </summary>
        public async Task<ResponseModel<LeadBasicDetails>> GetLeadBasicDetails(string leadId) {
            try
            {
                string endpoint = "Lead/GetLeadBasicDetails/" + leadId ;
                return await GetAsync<LeadBasicDetails>(endpoint);
			}
            catch (Exception ex)
            {
				return new ResponseModel<LeadBasicDetails>()
				{
					Message = new List<string>(),
					Model = new LeadBasicDetails()
				};
			}
        }
        /// <summary>
        /// The reply is read back as the same LeadUpdateBasicDetails type that was sent.
        /// </summary>
        public async Task<ResponseModel<LeadUpdateBasicDetails>> UpdateLeadBasicDetails(LeadUpdateBasicDetails leadUpdateBasicDetails)
        {
            try
            {
                string endpoint = "Lead/UpdateLeadBasicDetails";
                return await PutAsync<LeadUpdateBasicDetails, LeadUpdateBasicDetails>(endpoint, leadUpdateBasicDetails);
            }
            catch (Exception ex)
            {
                return new ResponseModel<LeadUpdateBasicDetails>()
                {
                    Message = new List<string>()
                    {
                        "An error occurred while updating the lead details."
                    },
                    Model = null
                };
            }
        }
        /// <summary>
        /// The API's reply is read as an int. On failure Model is 0 with an empty message list.
        /// </summary>
        public async Task<ResponseModel<int>> UpdateLeadStatus(UpdateLeadStatus updateLeadStatus)
        {
            try
            {
                string endpoint = "Lead/UpdateLeadStatus";
                return await PutAsync<UpdateLeadStatus, int>(endpoint, updateLeadStatus);
            }
            catch (Exception ex)
            {
                return new ResponseModel<int>()
                {
                    Message = new List<string>(),
                    Model = 0
                };
            }
        }
        /// <summary>
        /// On failure Model is a new LeadCountModal, so callers get a default-constructed object
        /// rather than null.
        /// </summary>
        public async Task<ResponseModel<LeadCountModal>> GetLeadCountByUserId(string userId)
        {
            try
            {
                string endpoint = "Lead/GetLeadCountByUserId?userId="+ userId;
                return await GetAsync<LeadCountModal>(endpoint);
            }
            catch (Exception ex)
            {
                return new ResponseModel<LeadCountModal>()
                {
                    Message = new List<string>(),
                    Model = new LeadCountModal()
                };
            }
        }
    }
}
