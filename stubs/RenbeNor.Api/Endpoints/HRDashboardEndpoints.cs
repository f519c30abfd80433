// The backend's stand-in for RenbeNor: the HRDashboard area (HR's home): the teams of a
// department with their members.
//
//   GET HRDashboard/GetALLTeamsList?departmentId&teamAdminId  (jwt)
//       -> { totalCount, results: [{ teamLeadId, teamLeadName, teamLeadProfileImage,
//            teamLeadExperienceOnJoining, teamLeadJoiningDate, teamLeadDesignation,
//            employees: [{ employeeId, employeeName, designation, profileImage, experienceOnJoining,
//            joiningDate }] }] }, one per active team lead of the department (only those under
//          teamAdminId when given), members sorted by name; experience in months, as text.
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

public sealed record HrEmployeeDto(string EmployeeId, string EmployeeName, string Designation, string ProfileImage, string ExperienceOnJoining, string JoiningDate);

public sealed record HrTeamDto(
    string TeamLeadId, string TeamLeadName, string TeamLeadProfileImage, string TeamLeadExperienceOnJoining,
    string TeamLeadJoiningDate, string TeamLeadDesignation, List<HrEmployeeDto> Employees);

public sealed record HrTeamsDto(int TotalCount, List<HrTeamDto> Results);

public static class HRDashboardEndpoints
{
    public static RouteGroupBuilder MapHRDashboardEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("HRDashboard").WithTags("HRDashboard").RequireAuthorization();
        g.MapGet("GetALLTeamsList", GetAllTeamsList);
        return g;
    }

    private static IResult GetAllTeamsList(int? departmentId, string teamAdminId, Store store)
    {
        lock (store.Gate)
        {
            List<HrTeamDto> teams = Work.TeamLeads(store, departmentId ?? 1, teamAdminId)
                .Select(lead => new HrTeamDto(
                    lead.Id, lead.UserName, lead.ProfileImage, (lead.ExperienceOnJoining ?? 0).ToString(),
                    lead.JoiningDate?.ToString("yyyy-MM-dd"), lead.Designation,
                    Work.TeamOf(store, lead.Id).Select(u => new HrEmployeeDto(
                        u.Id, u.UserName, u.Designation, u.ProfileImage, (u.ExperienceOnJoining ?? 0).ToString(), u.JoiningDate?.ToString("yyyy-MM-dd"))).ToList()))
                .ToList();
            return Answer.Ok(new HrTeamsDto(teams.Count, teams), teams.Count == 0 ? "No teams found." : "Teams fetched successfully.");
        }
    }
}
