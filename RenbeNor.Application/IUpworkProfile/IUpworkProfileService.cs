/*
 * Declares management of Upwork profiles: paged listing, lookup, add, update, delete, status
 * change and profile-type lists, all asynchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.UpworkProfile;
using static RenbeNor.Domain.ViewModels.Upwork.UpworkProfileVM;

namespace RenbeNor.Application.Interfaces.IServices.IUpworkProfile;

public interface IUpworkProfileService : IApiService
{
    /// <summary>
    /// Paging and filtering travel in the shared PaginationModel, and the page comes back as one
    /// PaginatedUpworkProfile.
    /// </summary>
    Task<ResponseModel<PaginatedUpworkProfile>> GetUpworkProfile(PaginationModel pagination);
    Task<ResponseModel<UpWorkProfile>> GetUpworkProfileById(int UpWorkProfileId);
    Task<ResponseModel<int>> AddUpworkProfile(UpWorkProfile profile);
    Task<ResponseModel<bool>> DeleteUpworkProfile(int UpworkprofileId);
    Task<ResponseModel<int>> UpdateUpworkProfile(UpWorkProfile profile);
    /// <summary>
    /// Unlike the other methods, this one returns an UpworkResponseModel directly rather than
    /// wrapping it in ResponseModel.
    /// </summary>
    Task<UpworkResponseModel> GetUpworkProfiles(int departmentId);
    Task<ResponseModel<List<UpworkProfileTypeSelectList>>> GetUpworkProfileTypes();
    Task<ResponseModel<int>> UpdateUpworkProfileStatus(UpworkProfileStatus upworkProfile);
}
