/*
 * Declares settings operations that assign employees to teams and projects, list employees and
 * leads by department, assign badges and change an edit permission. Each answers asynchronously
 * with a ResponseModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Reports;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Setting;
using static RenbeNor.Domain.ViewModels.SettingVM;
using static RenbeNor.Domain.ViewModels.TeamMemberVM;
using static RenbeNor.Domain.ViewModels.TeamVM;

namespace RenbeNor.Application.Interfaces.IServices.ISetting;

public interface ISettingService
{ 
	Task<ResponseModel<AssignTeamResponse>> AddTeamMemberToTeam(AddTeamMemberToTeam addTeam);
	Task<ResponseModel<List<AssignedEmployee>>> GetAssignedUsersById(string teamLeadID);
	/// <summary>
	/// teamAdminId is optional and defaults to null, while departmentID must be given. The next
	/// method follows the same pattern.
	/// </summary>
	Task<ResponseModel<List<AssignedEmployee>>> GetEmployeeListByDeptartmentID(int departmentID,string teamAdminId =null);
	Task<ResponseModel<BAandTLResponseModel>> GetTeamLeadAndBDMListByDepartment(int departmentID, string teamAdminId = null);
	Task<ResponseModel<List<GetTeamMembersInProject>>> GetTeamMembersInProject(string value, int departmentID);
	Task<ResponseModel<AssignProjectResponse>> AddMemberToProject(AddTeamMemberInProject teamMemberInProject);
	/// <summary>
	/// Answers with a list of integers rather than a single status value.
	/// </summary>
	Task<ResponseModel<List<int>>> AssignBadge(AssignBadge assignBadge);
	Task<ResponseModel<bool>> UpdateCanEditStatus(AllowEditStatusModel paginationModel);
}
