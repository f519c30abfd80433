// The backend's stand-in for RenbeNor: the Setting area (teams, project members, badges, back-dated
// status editing). Every call needs a JWT; a department id of 0 or none means the caller's own.
//   GET  Setting/GetEmployeeListByDepartmentId?departmentId[&teamAdminId] -> [ { id, name, employeeNumber } ]
//        the active people of the department (teamAdminId: only those under that manager), by name
//   GET  Setting/GetAssignedUsersByEmployeeId?employeeId -> [ { id, name, employeeNumber } ] of their team
//   POST Setting/AssignTeamMemberToTeam { teamLeaderId, teamAdminId, employeeId: [...] }
//        -> { success: [...], failure: [...] }; the lead's team becomes exactly the people sent, the
//        ones left out leave the team (and wait as new requests)
//   GET  Setting/GetTLAndBDMListByDepartment?departmentId[&teamAdminId] -> { teamLead: [...], bdm: [...] }
//   (Setting/AddTeamMembersInProject and GetTeamMembersInProject, which the Assign projects page
//   calls too, are answered with the project pages' calls in ProjectLookupEndpoints.cs.)
//   POST Setting/AssignBadgeToEmployees { month, year, departmentId } -> ids of the awards given:
//        "Star Performer" to who billed the most hours that month, "Team Player" to who worked on the
//        most projects (from the status entries), once per month each
//   PUT  Setting/UpdateCanEditStatus { departmentId, teamAdminId, canEditStatus } -> true; sets it for
//        the department's people (teamAdminId: that manager's people only)
// Assigning is for Admin, HOD and Project Manager (the pages' IsAdminPMHOD policy).
using System.Globalization;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>SettingVM.AssignedEmployee.</summary>
public sealed record AssignedEmployeeDto(string Id, string Name, string EmployeeNumber);

/// <summary>SettingVM.AddTeamMemberToTeam.</summary>
public sealed record AssignTeamRequest(string TeamLeaderId, string TeamAdminId, List<string> EmployeeId);

/// <summary>SettingVM.Success / Failure: one line of an assignment's outcome.</summary>
public sealed record AssignOutcome(int Id, string TeamLeaderId, string TeamAdminId, string EmployeeId, string Reason);

/// <summary>SettingVM.AssignTeamResponse.</summary>
public sealed record TeamAssignResultDto(List<AssignOutcome> Success, List<AssignOutcome> Failure);

/// <summary>SettingVM.BAandTLResponseModel (TeamLead / BDM { id, name }).</summary>
public sealed record LeadsDto(List<IdNameDto> TeamLead, List<IdNameDto> Bdm);

/// <summary>SettingVM.AssignBadge.</summary>
public sealed record AssignBadgeRequest(int Month, int Year, int DepartmentId);

/// <summary>AllowEditStatusModel.</summary>
public sealed record AllowEditStatusRequest(int DepartmentId, string TeamAdminId, bool CanEditStatus);

public static class SettingEndpoints
{
    public const string StarPerformer = "Star Performer";
    public const string TeamPlayer = "Team Player";

    public static RouteGroupBuilder MapSettingEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("Setting").WithTags("Setting").RequireAuthorization();
        g.MapGet("GetEmployeeListByDepartmentId", GetEmployeeListByDepartmentId);
        g.MapGet("GetAssignedUsersByEmployeeId", GetAssignedUsersByEmployeeId);
        g.MapPost("AssignTeamMemberToTeam", AssignTeamMemberToTeam);
        g.MapGet("GetTLAndBDMListByDepartment", GetTLAndBDMListByDepartment);
        g.MapPost("AssignBadgeToEmployees", AssignBadgeToEmployees);
        g.MapPut("UpdateCanEditStatus", UpdateCanEditStatus);
        return g;
    }

    private static bool CanAssign(User me) => me.Role is Roles.Admin or Roles.HOD or Roles.ProjectManager;

    /// <summary>How many projects list the user among their members.</summary>
    public static int ProjectCountOf(Store store, string userId) => store.Data.Projects.Count(p => p.EmployeeList.Contains(userId));

    /// <summary>Active people of a department, optionally only those under a manager.</summary>
    private static IEnumerable<User> PeopleOf(Store store, int departmentId, string teamAdminId) =>
        store.Users.Where(u => u.IsActive == 1 && u.DepartmentId == departmentId
            && (string.IsNullOrWhiteSpace(teamAdminId) || EmployeeEndpoints.IsUnder(store, u, teamAdminId.Trim())));

    private static AssignedEmployeeDto ToAssigned(User u) => new(u.Id, u.UserName, u.EmployeeNumber);

    private static IResult GetEmployeeListByDepartmentId(int? departmentId, string teamAdminId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<AssignedEmployeeDto> list = PeopleOf(store, EmployeeEndpoints.DepartmentOf(departmentId, me), teamAdminId)
                .Where(u => u.Role != Roles.Admin)
                .OrderBy(u => u.UserName)
                .Select(ToAssigned)
                .ToList();
            return Answer.Ok(list, list.Count == 0 ? "No employees found." : "Employees fetched successfully.");
        }
    }

    private static IResult GetAssignedUsersByEmployeeId(string employeeId, Store store)
    {
        lock (store.Gate)
        {
            List<AssignedEmployeeDto> list = store.Users
                .Where(u => u.TeamAdminId != null && string.Equals(u.TeamAdminId, employeeId, StringComparison.OrdinalIgnoreCase))
                .OrderBy(u => u.UserName)
                .Select(ToAssigned)
                .ToList();
            return Answer.Ok(list, "Team members fetched successfully.");
        }
    }

    private static IResult AssignTeamMemberToTeam(AssignTeamRequest req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            if (!CanAssign(me))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not assign teams.");
            }

            User lead = store.FindUser(req?.TeamLeaderId);
            if (lead == null || lead.IsActive != 1)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Please select team leader.");
            }

            var success = new List<AssignOutcome>();
            var failure = new List<AssignOutcome>();
            List<string> wanted = (req.EmployeeId ?? new()).Where(id => !string.IsNullOrWhiteSpace(id)).Select(id => id.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            int line = 0;
            foreach (string id in wanted)
            {
                User member = store.FindUser(id);
                string reason = member == null ? "Employee not found."
                    : member.Id == lead.Id ? "A team lead cannot be in their own team."
                    : member.IsActive != 1 ? $"{member.UserName} is inactive."
                    : EmployeeEndpoints.IsUnder(store, lead, member.Id) ? $"{lead.UserName} reports to {member.UserName}."
                    : null;
                var outcome = new AssignOutcome(++line, lead.Id, me.Id, id, reason);
                if (reason != null)
                {
                    failure.Add(outcome);
                    continue;
                }

                member.TeamAdminId = lead.Id;
                success.Add(outcome);
            }

            // Whoever is no longer wanted in the team leaves it.
            int removed = 0;
            foreach (User u in store.Users.Where(u => u.TeamAdminId == lead.Id && !wanted.Contains(u.Id, StringComparer.OrdinalIgnoreCase)))
            {
                u.TeamAdminId = null;
                removed++;
            }

            var messages = new List<string>();
            if (success.Count > 0) messages.Add($"{success.Count} team member(s) assigned to {lead.UserName}.");
            if (removed > 0) messages.Add($"{removed} member(s) left the team of {lead.UserName}.");
            messages.AddRange(failure.Select(f => f.Reason));
            if (messages.Count == 0) messages.Add($"The team of {lead.UserName} is unchanged.");
            return Answer.Ok(new TeamAssignResultDto(success, failure), messages.ToArray());
        }
    }

    private static IResult GetTLAndBDMListByDepartment(int? departmentId, string teamAdminId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<User> people = PeopleOf(store, EmployeeEndpoints.DepartmentOf(departmentId, me), teamAdminId).OrderBy(u => u.UserName).ToList();
            var dto = new LeadsDto(
                people.Where(u => u.Role is Roles.TeamLead or Roles.ProjectManager).Select(u => new IdNameDto(u.Id, u.UserName)).ToList(),
                people.Where(u => u.Role == Roles.BDM).Select(u => new IdNameDto(u.Id, u.UserName)).ToList());
            return Answer.Ok(dto, "Team leads and BDMs fetched successfully.");
        }
    }

    private static IResult AssignBadgeToEmployees(AssignBadgeRequest req, HttpContext http, Store store)
    {
        if (req == null || req.Month is < 1 or > 12 || req.Year is < 2000 or > 9999)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Please choose a month.");
        }

        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            if (!CanAssign(me))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not assign badges.");
            }

            int department = EmployeeEndpoints.DepartmentOf(req.DepartmentId, me);
            var month = new DateTime(req.Year, req.Month, 1);
            string monthText = month.ToString("MMMM yyyy", CultureInfo.InvariantCulture);
            var people = store.Users.Where(u => u.IsActive == 1 && u.DepartmentId == department).Select(u => u.Id).ToHashSet();
            List<EmployeeStatusEntry> logs = store.Data.EmployeeStatuses
                .Where(l => !l.MarkAsLeave && people.Contains(l.UserId) && l.Date.Year == req.Year && l.Date.Month == req.Month)
                .ToList();
            var byPerson = logs.GroupBy(l => l.UserId).ToList();
            var winners = new List<(string BadgeName, string UserId, string Why)>();
            var top = byPerson.Select(g => (Id: g.Key, Hours: g.Sum(l => l.BilledHours))).Where(x => x.Hours > 0)
                .OrderByDescending(x => x.Hours).ThenBy(x => x.Id).FirstOrDefault();
            if (top.Id != null)
            {
                winners.Add((StarPerformer, top.Id, $"Billed the most hours in {monthText} ({Work.ToHm(top.Hours):0.00})."));
            }

            var widest = byPerson.Select(g => (Id: g.Key, Projects: g.Select(l => l.ProjectId).Distinct().Count()))
                .OrderByDescending(x => x.Projects).ThenBy(x => x.Id).FirstOrDefault();
            if (widest.Id != null)
            {
                winners.Add((TeamPlayer, widest.Id, $"Worked on the most projects in {monthText} ({widest.Projects})."));
            }

            var given = new List<int>();
            var messages = new List<string>();
            DateTime received = month.AddMonths(1).AddDays(-1);
            foreach ((string badgeName, string userId, string why) in winners)
            {
                Badge badge = store.Badges.FirstOrDefault(b => b.Name == badgeName);
                // Once per department and month: an award already given for that month stays.
                if (badge == null || store.UserBadges.Any(b => b.BadgeId == badge.Id && b.DateReceived.Date == received.Date && people.Contains(b.UserId)))
                {
                    continue;
                }

                var award = new UserBadge
                {
                    Id = store.UserBadges.Select(b => b.Id).DefaultIfEmpty(0).Max() + 1,
                    BadgeId = badge.Id,
                    UserId = userId,
                    BadgeDescription = why,
                    DateReceived = received,
                    SubmittedBy = me.Id,
                };
                store.UserBadges.Add(award);
                given.Add(award.Id);
                messages.Add($"{badge.Name}: {store.FindUser(userId)?.UserName}.");
            }

            if (given.Count == 0)
            {
                messages.Add(logs.Count == 0 ? $"No work was logged in {monthText}, so no badges were given." : $"The badges of {monthText} have already been given.");
            }

            return Answer.Ok(given, messages.ToArray());
        }
    }

    private static IResult UpdateCanEditStatus(AllowEditStatusRequest req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            if (!CanAssign(me))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not change this setting.");
            }

            List<User> people = PeopleOf(store, EmployeeEndpoints.DepartmentOf(req?.DepartmentId, me), req?.TeamAdminId)
                .Where(u => u.Role is not (Roles.Admin or Roles.HOD))
                .ToList();
            foreach (User u in people)
            {
                u.CanEditStatus = req.CanEditStatus;
            }

            return Answer.Ok(true, req.CanEditStatus
                ? $"Back-dated status updates allowed for {people.Count} employee(s)."
                : $"Back-dated status updates denied for {people.Count} employee(s).");
        }
    }
}
