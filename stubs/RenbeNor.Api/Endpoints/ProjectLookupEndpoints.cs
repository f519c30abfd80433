// The backend's stand-in for RenbeNor: the calls of other areas that the project pages make for
// their forms (sales persons, team leads / BDMs / managers, project members); the technologies come
// from UserProfile/GetTechnologyList (UserProfileEndpoints.cs) over ProjectStore's list.
// Mapped here until those areas' own files answer them; each reads the users of the store and the
// project collections of ProjectStore.cs. Every route needs a signed-in user (jwt).
//
//   GET  Employee/GetSalesPersonsList[?departmentId]              -> [ { departmentName, salesPersons: [ { id, name } ] } ]
//        the BDMs grouped by department; 0 or none: every department
//   GET  Employee/GetProjectManagerOrTeamLeadOrBDMListByDepartment[?departmentId]
//        -> { teamLead: [ { id, name } ], bdm: [...], manager: [...] } (none: the caller's department)
//   GET  Employee/GetProjectManagerOrTeamLeadOrBDMListByDepartments?departmentId=1&departmentId=2
//        -> [ { department, teamLead: [ { department, id, name } ], bdm: [...], manager: [...] } ]
//   GET  Setting/GetTeamMembersInProject?projectId&departmentId   -> [ { fullName, employeeId } ] (department 0: all)
//   POST Setting/AddTeamMembersInProject { projectId: [..], employeeId: [..] }
//        -> { success: [...], failure: [...] }: each project's members become the ids sent (the forms
//        send the whole ticked list); unknown projects or people are reported as failures.
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>SelectModel { Id, Name }.</summary>
public sealed record SelectDto(string Id, string Name);

/// <summary>SalesPersonsReponse { departmentName, salesPersons }.</summary>
public sealed record SalesGroupDto(string DepartmentName, List<SelectDto> SalesPersons);

/// <summary>TeamLeadBAAndBD { teamLead, bdm, manager } of one department.</summary>
public sealed record RoleListsDto(List<SelectDto> TeamLead, List<SelectDto> Bdm, List<SelectDto> Manager);

/// <summary>A person of AllDepartmentAssignedPersons.</summary>
public sealed record DepartmentPersonDto(string Department, string Id, string Name);

/// <summary>AllDepartmentAssignedPersons.</summary>
public sealed record DepartmentRolesDto(string Department, List<DepartmentPersonDto> Manager, List<DepartmentPersonDto> TeamLead, List<DepartmentPersonDto> Bdm);

/// <summary>GetTeamMembersInProject { fullName, employeeId }.</summary>
public sealed record ProjectMemberRowDto(string FullName, string EmployeeId);

/// <summary>AddTeamMemberInProject { ProjectId, EmployeeId }.</summary>
public sealed record AssignMembersInput(List<string> ProjectId, List<string> EmployeeId);

/// <summary>Success / Failure of AssignProjectResponse.</summary>
public sealed record AssignResultDto(int Id, string EmployeeId, string Reason);

public sealed record AssignMembersResult(List<AssignResultDto> Success, List<AssignResultDto> Failure);

public static class ProjectLookupEndpoints
{
    /// <summary>The roles of the people a project's assign list offers.</summary>
    private static readonly string[] Managers = { Roles.ProjectManager, Roles.HOD };

    public static RouteGroupBuilder MapProjectLookupEndpoints(this RouteGroupBuilder api)
    {
        api.MapGet("Employee/GetSalesPersonsList", GetSalesPersons).WithTags("Employee").RequireAuthorization();
        api.MapGet("Employee/GetProjectManagerOrTeamLeadOrBDMListByDepartment", GetRoleLists).WithTags("Employee").RequireAuthorization();
        api.MapGet("Employee/GetProjectManagerOrTeamLeadOrBDMListByDepartments", GetRoleListsByDepartments).WithTags("Employee").RequireAuthorization();
        api.MapGet("Setting/GetTeamMembersInProject", GetTeamMembers).WithTags("Setting").RequireAuthorization();
        api.MapPost("Setting/AddTeamMembersInProject", AddTeamMembers).WithTags("Setting").RequireAuthorization();
        return api;
    }

    private static IResult GetSalesPersons(int? departmentId, Store store)
    {
        lock (store.Gate)
        {
            List<SalesGroupDto> groups = ActiveUsers(store, Roles.BDM)
                .Where(u => departmentId is not > 0 || u.DepartmentId == departmentId)
                .GroupBy(u => u.DepartmentId)
                .OrderBy(g => store.DepartmentName(g.Key))
                .Select(g => new SalesGroupDto(store.DepartmentName(g.Key), g.OrderBy(u => u.UserName).Select(u => new SelectDto(u.Id, u.UserName)).ToList()))
                .ToList();
            return groups.Count == 0 ? Answer.GetFail("No sales persons found.") : Answer.Ok(groups, "Sales persons fetched successfully.");
        }
    }

    private static IResult GetRoleLists(int? departmentId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            int department = departmentId is > 0 ? departmentId.Value : store.CurrentUser(http.User)?.DepartmentId ?? 0;
            List<SelectDto> People(params string[] roles) =>
                ActiveUsers(store, roles).Where(u => u.DepartmentId == department).OrderBy(u => u.UserName).Select(u => new SelectDto(u.Id, u.UserName)).ToList();
            return Answer.Ok(new RoleListsDto(People(Roles.TeamLead), People(Roles.BDM), People(Managers)), "Lists fetched successfully.");
        }
    }

    private static IResult GetRoleListsByDepartments(int[] departmentId, Store store)
    {
        lock (store.Gate)
        {
            List<DepartmentRolesDto> list = (departmentId ?? Array.Empty<int>())
                .Distinct()
                .Select(store.FindDepartment)
                .Where(d => d != null)
                .Select(d =>
                {
                    List<DepartmentPersonDto> People(params string[] roles) =>
                        ActiveUsers(store, roles).Where(u => u.DepartmentId == d.Id).OrderBy(u => u.UserName).Select(u => new DepartmentPersonDto(d.Name, u.Id, u.UserName)).ToList();
                    return new DepartmentRolesDto(d.Name, People(Managers), People(Roles.TeamLead), People(Roles.BDM));
                })
                .ToList();
            return Answer.Ok(list, "Lists fetched successfully.");
        }
    }

    private static IEnumerable<User> ActiveUsers(Store store, params string[] roles) =>
        store.Users.Where(u => u.IsActive == 1 && roles.Contains(u.Role));

    private static IResult GetTeamMembers(int? projectId, int? departmentId, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = ProjectEndpoints.Find(store, projectId ?? 0);
            if (project == null)
            {
                return Answer.GetFail("Project not found.");
            }

            List<ProjectMemberRowDto> list = project.EmployeeList
                .Select(store.FindUser)
                .Where(u => u != null && (departmentId is not > 0 || u.DepartmentId == departmentId))
                .OrderBy(u => u.UserName)
                .Select(u => new ProjectMemberRowDto(u.UserName, u.Id))
                .ToList();
            return Answer.Ok(list, "Team members fetched successfully.");
        }
    }

    private static IResult AddTeamMembers(AssignMembersInput input, Store store)
    {
        lock (store.Gate)
        {
            var success = new List<AssignResultDto>();
            var failure = new List<AssignResultDto>();
            List<string> people = (input?.EmployeeId ?? new()).Where(id => !string.IsNullOrEmpty(id)).Distinct().ToList();
            foreach (string projectText in input?.ProjectId ?? new())
            {
                StoredProject project = int.TryParse(projectText, out int id) ? ProjectEndpoints.Find(store, id) : null;
                if (project == null)
                {
                    failure.Add(new AssignResultDto(id, null, $"Project {projectText} not found."));
                    continue;
                }

                List<string> known = people.Where(p => store.FindUser(p) != null).ToList();
                failure.AddRange(people.Except(known).Select(p => new AssignResultDto(project.Id, p, "Employee not found.")));
                project.EmployeeList = known;
                success.AddRange(known.Select(p => new AssignResultDto(project.Id, p, null)));
            }

            if (failure.Count > 0 && success.Count == 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, failure.Select(f => f.Reason).Distinct());
            }

            return Answer.Ok(new AssignMembersResult(success, failure), "Project members updated successfully.");
        }
    }
}
