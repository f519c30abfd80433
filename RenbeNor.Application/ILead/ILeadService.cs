/*
 * Declares the async operations for sales leads. These cover reading and listing leads, and lookup
 * lists for stages, statuses and offer periods. They also cover saving, updating and deleting
 * leads, and adding, editing, fetching and deleting lead comments. Every member returns a task of
 * ResponseModel wrapping its payload.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeNor.Application.Models;
using RenbeNor.Domain.Clients.Holidays;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Chat;
using RenbeNor.Domain.Models.Lead;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.ILead;

public interface ILeadService
{
    Task<ResponseModel<LeadModel>> GetLeadDataByIdAsync(string leadId);
    /// <summary>
    /// sortOrder is passed as a free string, so the interface itself places no limit on its values.
    /// </summary>
    Task<ResponseModel<List<LeadCommments>>> GetAllLeadCommentsByIdAsync(string leadId, string sortOrder);
    Task<ResponseModel<ResponseModelLeadCommment>> GetCommentByCommentIdAsync(string commentId);
    Task<ResponseModel<List<Domain.Models.Lead.OfferPeriod>>> GetOfferPeriodTagsAsync();
    Task<ResponseModel<List<ListItemModel>>> GetLeadStageListAsync();
    /// <summary>
    /// Status lists come in three variants: one for adding a lead, a general one and a filter one,
    /// each made of ListItemModel items.
    /// </summary>
    Task<ResponseModel<List<ListItemModel>>> GetLeadStatusListForAddLeadAsync();
    Task<ResponseModel<List<ListItemModel>>> GetLeadStatusListAsync();

    Task<ResponseModel<List<ListItemModel>>> GetLeadStatusFilterAsync();
    Task<ResponseModel<List<LeadModel>>> GetLeadModelListAsync();
    Task<ResponseModel<LeadResponseModel>> GetAllLeadsAsync(LeadPaginationModel pagination);
    Task<ResponseModel<bool>> DeleteLeadAsync(string leadId);
    /// <summary>
    /// depID is nullable while userId is not, so a user id must always be supplied.
    /// </summary>
    Task<ResponseModel<List<LeadSalesPerson>>> GetLeadSalePersonAsync(string userId, string? depID);
    Task<ResponseModel<bool>> UpdateLeadAsync(LeadModel updateLeadModel);
    Task<ResponseModel<bool>> SaveLeadAsync(LeadModel addLeadModel);
    /// <summary>
    /// Adding and updating a comment each return the resulting LeadCommments record rather than a
    /// flag.
    /// </summary>
    Task<ResponseModel<LeadCommments>> AddLeadCommentByIdAsync(LeadCommmentModel addLeadCommmentModel);
    Task<ResponseModel<LeadCommments>> UpdateLeadCommentbyIdAsync(LeadCommmentUpdateModel commmentUpdateModel);
    Task<ResponseModel<List<SuggestedUserForLeadComment>>> GetSuggestedUserForLeadCommentByLeadIdAsync(string leadId);
    Task<ResponseModel<LeadBasicDetails>> GetLeadBasicDetails(string leadId);
    Task<ResponseModel<LeadUpdateBasicDetails>> UpdateLeadBasicDetails(LeadUpdateBasicDetails leadUpdateBasicDetails);
    /// <summary>
    /// A status change returns an int payload, unlike the bool returned by UpdateLeadAsync.
    /// </summary>
    Task<ResponseModel<int>> UpdateLeadStatus(UpdateLeadStatus updateLeadStatus);
    Task<ResponseModel<bool>> DeleteCommentAsync(string commentId);
    Task<ResponseModel<LeadCountModal>> GetLeadCountByUserId(string userId);
}
