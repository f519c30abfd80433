/*
 * Declares team-lead operations that read team status and members, change attendance and send
 * warning mail. Each returns a ResponseModel asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.TeamStatus;
using static RenbeNor.Domain.ViewModels.TeamStatus.TeamStatusVM;

namespace RenbeNor.Application.Interfaces.IServices.ITeamLead;

public interface ITeamStatusService : IApiService
{ 
	/// <summary>
	/// The date is passed as a string, so its expected format is set by the implementation, not by
	/// this signature.
	/// </summary>
	Task<ResponseModel<List<TeamStatusModel>>> GetTeamStatusByTeamLead(string teamLeadId, string dateTime);
	Task<ResponseModel<List<TeamStatusEmployee>>> GetEmployeeByTeamLead(string teamLeadId);
	Task<ResponseModel<List<object>>> UpdateAttendanceStatus(PresenceStatus updateAttendanceStatus);
	Task<ResponseModel<bool>> SendWarningMailAsync(SendWarningMailToEmployees sendWarningMailToEmployees);
}
