// The backend's stand-in for RenbeNor: the ManagerDashboard area (the admin's, HOD's and project
// manager's home), computed from the users, the status entries and the attendance (see
// EmployeeStatusStore.cs for the rules).
//
// Calls made by ManagerDashboardService (all need the JWT; departmentId default 1, teamAdminId
// optional: only the teams and projects under that manager):
//   GET ManagerDashboard/GetTeamsSummary?teamAdminId&departmentId
//       -> [{ teamLeadId, teamLeadName, teamLeadProfilePicture, teamMembers: [member] }], one per
//          team lead (the page reads every team as having a lead; users without one are in no team)
//   GET ManagerDashboard/GetProjectsSummary?teamAdminId&departmentId&Month&Year
//       -> { totalEmployees, workInHand, pendingPayment (h.mm), productivityPercentage of the month }
//   GET ManagerDashboard/GetTeamsProductivitySummary?Month&Year&TeamAdminId&departmentId
//       -> [{ teamLeadId, teamLeadName, productivityHours, expectedProductivityHours, productivityPercentage }]
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>TeamMember: every field a string; experience in months.</summary>
public sealed record TeamMemberDto(
    string TeamMemberId, string TeamMemberName, string TeamMemberExperienceOnJoining, string TeamMemberJoiningDate,
    string TeamMemberProfilePicture, string TeamMemberDesignation);

public sealed record TeamSummaryDto(string TeamLeadId, string TeamLeadName, string TeamLeadProfilePicture, List<TeamMemberDto> TeamMembers);

public sealed record ProjectsSummaryDto(int TotalEmployees, double WorkInHand, double PendingPayment, double ProductivityPercentage);

public sealed record TeamProductivityDto(string TeamLeadId, string TeamLeadName, double ProductivityHours, double ExpectedProductivityHours, double ProductivityPercentage);

public static class ManagerDashboardEndpoints
{
    public static RouteGroupBuilder MapManagerDashboardEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("ManagerDashboard").WithTags("ManagerDashboard").RequireAuthorization();
        g.MapGet("GetTeamsSummary", GetTeamsSummary);
        g.MapGet("GetProjectsSummary", GetProjectsSummary);
        g.MapGet("GetTeamsProductivitySummary", GetTeamsProductivitySummary);
        return g;
    }

    private static IResult GetTeamsSummary(string teamAdminId, int? departmentId, Store store)
    {
        lock (store.Gate)
        {
            int department = departmentId ?? 1;
            var teams = Work.TeamLeads(store, department, teamAdminId)
                .Select(lead => new TeamSummaryDto(lead.Id, lead.UserName, lead.ProfileImage, Work.TeamOf(store, lead.Id).Select(Member).ToList()))
                .ToList();
            return Answer.Ok(teams, "Teams fetched successfully.");
        }
    }

    private static IResult GetProjectsSummary(string teamAdminId, int? departmentId, int? month, int? year, Store store)
    {
        (DateTime from, DateTime to) = Work.MonthOf(month, year);
        lock (store.Gate)
        {
            int department = departmentId ?? 1;
            List<User> staff = Work.Staff(store, department, teamAdminId);
            (double billed, double potential) = Work.Productivity(store, staff, from, to);
            (double inHand, double pending) = Work.Pipeline(store, Work.Projects(store, department, teamAdminId));
            return Answer.Ok(new ProjectsSummaryDto(staff.Count, Work.ToHm(inHand), Work.ToHm(pending), Work.Percentage(billed, potential)), "Summary fetched successfully.");
        }
    }

    private static IResult GetTeamsProductivitySummary(int? month, int? year, string teamAdminId, int? departmentId, Store store)
    {
        (DateTime from, DateTime to) = Work.MonthOf(month, year);
        lock (store.Gate)
        {
            List<TeamProductivityDto> teams = Work.TeamLeads(store, departmentId ?? 1, teamAdminId)
                .Select(lead =>
                {
                    (double billed, double potential) = Work.Productivity(store, Work.TeamOf(store, lead.Id), from, to);
                    return new TeamProductivityDto(lead.Id, lead.UserName, billed, potential, Work.Percentage(billed, potential));
                })
                .ToList();
            return Answer.Ok(teams, "Productivity fetched successfully.");
        }
    }

    public static TeamMemberDto Member(User u) =>
        new(u.Id, u.UserName, (u.ExperienceOnJoining ?? 0).ToString(), u.JoiningDate?.ToString("yyyy-MM-dd"), u.ProfileImage, u.Designation);
}
