/*
 * Declares user profile operations: reading the current user's profile, worked projects and tools,
 * and adding, updating or deleting them. It also covers manager-side actions such as awards,
 * employee status, manager reassignment, and email, image and password updates. Some lookups
 * return select lists of technologies, managers and projects.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.ViewModels.Profile;
using static RenbeNor.Domain.ViewModels.Upwork.UpworkProfileVM;
using static RenbeNor.Domain.ViewModels.UserProfileVM;

namespace RenbeNor.Application.Interfaces.IServices.IUserProfile;

public interface IUserProfileService : IApiService
{
    /// <summary>
    /// This and the next two getters take no arguments, so whose data they read is decided by the
    /// implementation.
    /// </summary>
    Task<ResponseModel<UserDetails>> GetUserProfileAsync();
    Task<ResponseModel<List<UserWorkedProject>>> GetProjects();
    Task<ResponseModel<List<UserTool>>> GetTools();
    Task<ResponseModel<string>> AddAssignAwardAsync(AssignAwardViewModel assignAwardView);
    /// <summary>
    /// PaginationModel is reached through Domain.Common because that namespace is not imported
    /// here. The name resolves against the enclosing RenbeNor namespace.
    /// </summary>
    Task<ResponseModel<List<GetEmployeeStatus>>> GetEmployeeStatusByManager(Domain.Common.PaginationModel pagination);
    Task<ResponseModel<List<SelectList>>> GetTechnologiesAsync();
    Task<ResponseModel<List<SelectListManger>>> GetManagerList(int selectedDepartmentID);
    Task<ResponseModel<List<SelectList>>> GetProjectsAsync(int departmentId); 
    Task<ResponseModel<UserWorkedProject>> GetUserProjectById(int userProjectId);
    /// <summary>
    /// Profile and employee ids are strings, while user project and tool ids are ints.
    /// </summary>
    Task<ResponseModel<ProfileVM>> GetUserProfileById(string userProfileId);
    Task<ResponseModel<EmployeeProfileDto>> GetEmployeeProfileById(string employeeId,int departmentId);
    Task<ResponseModel<ProfileVM>> UpdateUserProfileAsync(ProfileVM profile);
    Task<ResponseModel<string>> UpdateUserByManagerProfileAsync(UpdateEmployeeByManager employeeProfileDto);
    Task<ResponseModel<UserTool>> GetUserToolById(int userToolId);
    Task<ResponseModel<UserWorkedProject>> AddUserProjectAsync(UserWorkedProject userWorkedProject);
    Task<ResponseModel<UserTool>> AddUserToolAsync(UserTool userTool);
    Task<ResponseModel<UserWorkedProject>> UpdateUserProjectAsync(UserWorkedProject userWorkedProject);
    Task<ResponseModel<UserTool>> UpdateUserToolAsync(UserTool userTool);
    /// <summary>
    /// UpdateEmployeeManager and UpdateEmployeeStatus take the same ActiveStatus input, and both
    /// answer with a string.
    /// </summary>
    Task<ResponseModel<string>> UpdateEmployeeManager(Domain.Common.ActiveStatus activeStatus);
    Task<ResponseModel<string>> UpdateEmployeeStatus(Domain.Common.ActiveStatus activeStatus);
    Task<ResponseModel<bool>> DeleteUserProjectAsync(int projectId);
    Task<ResponseModel<bool>> DeleteToolAsync(int toolId);
    Task<ResponseModel<string>> UpdateUserEmailAsync(UpdateEmail email);
    Task<ResponseModel<UpdateProfileImage>> UpdateProfileImageAsync(UpdateProfileImage profileImage);
    Task<ResponseModel<string>> ResetPassswrord(EmployeeResetPassword EmployeeResetPassword);
}
