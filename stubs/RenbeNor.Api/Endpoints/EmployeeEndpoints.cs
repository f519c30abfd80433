// The backend's stand-in for RenbeNor: the Employee area.
//
// The look-up lists the register page needs before anyone is signed in, open to anonymous callers:
//   GET Employee/GetDepartmentsList                      -> [ { id, name } ] sorted by name
//   GET Employee/GetDesignationsList?departmentId={id}   -> [ { id, name } ] of that department
//       (its own designations and the common ones), sorted by name; no/0 id: every designation.
// Team members (jwt). A department id of 0 or none means the caller's own department. A user with
// no manager (teamAdminId null) is not in a team yet: a "new request" that a manager accepts.
//   GET Employee/GetAllEmployees?DepartmentId&PageNumber&PageSize&SearchValue&SortColumn&SortOrder
//       &IsActive&Designation&TeamAdminId -> { totalCount, results } of the users in a team; a Team
//       Lead, BDM or Employee sees only their own team members, the others the whole department
//       (TeamAdminId: only the people under that manager, at any depth). No IsActive: active only.
//   GET Employee/GetEmployeeStatusList, GetEmployeeStatusFilter -> [ { value, text } ] (1 / 0)
//   GET Employee/GetListOfNewRequest?searchText&depatmentId -> { totalCount, results } without a team
//   GET Employee/GetManagerList[?departmentId]           -> [ { id, name } ] who can lead a team
//   GET Employee/GetEmployeeProfileDetails?employeeId    -> the profile with badges, awards, projects, tools
//   PUT Employee/UpdateEmployeeManagerAndStatus { employeeId, teamAdminId?, isActive? } -> employee id;
//       activating someone without a team (accepting a request) puts them in the caller's team
//   PUT Employee/RemoveEmployeeByManager { employeeId } -> employee id; the user leaves the team
//   DELETE Employee/DeleteEmployee?employeeId -> true; the user is gone from the store (cannot sign
//       in again), the people who reported to them move up to their manager
//   PUT Employee/UpdateEmployeeProfileDetails (UpdateEmployeeByManager) -> employee id; stores the
//       edit panel's fields, its department, status (isActive 1, 0 or 2) and canEditStatus too
//   POST Employee/AssignAward { badgeId, userId, badgeDescription } -> the new award's id (text)
//   DELETE Employee/DeleteAssignAwards?employeeId&UserBadgeId -> true
// Changing someone is for Admin, HR, HOD, Project Manager, or the person's own manager.
using System.Text.RegularExpressions;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>DesignationModel { Id, Name }.</summary>
public sealed record DesignationDto(int Id, string Name);

/// <summary>
/// One row of Employee/GetAllEmployees: the fields of EmployeeModel (Team Members page) and of
/// GetEmployeeByTL (a team lead's members) together, since both pages read this call.
/// </summary>
public sealed record EmployeeRowDto(
    string EmployeeID,
    string Id,
    string EmployeeUserName,
    string FirstName,
    string LastName,
    string ProfileImage,
    string ProfileImageName,
    string EmployeeNumber,
    string Designation,
    string Department,
    string Email,
    string PhoneNumber,
    string Address,
    int EmpStatus,
    int? ExperienceOnJoining,
    DateTime? JoiningDate,
    int ProjectCount,
    List<UserBadgeDto> Badges);

/// <summary>{ totalCount, results } of EmployeeResponseModel / GetEmployeeByTLResponse / GetListOfNewRequestResponse.</summary>
public sealed record PageDto<T>(int TotalCount, List<T> Results);

/// <summary>GetListOfNewRequest.</summary>
public sealed record NewRequestDto(string EmployeeID, string EmployeeUserName, string ProfileImage, string Designation, string Department, string Email, int EmpStatus, string TeamAdminId);

/// <summary>ListItemModel { Value, Text }.</summary>
public sealed record ListItemDto(string Value, string Text);

/// <summary>SelectListManger / SelectModel { Id, Name }.</summary>
public sealed record IdNameDto(string Id, string Name);

/// <summary>ActiveStatus: only the fields sent are applied.</summary>
public sealed record ManagerAndStatusRequest(string EmployeeId, string TeamAdminId, int? IsActive);

public sealed record RemoveEmployeeRequest(string EmployeeId);

/// <summary>AssignAwardViewModel.</summary>
public sealed record AssignAwardRequest(int Id, int BadgeId, string UserId, string BadgeDescription);

/// <summary>UpdateEmployeeByManager.</summary>
public sealed record UpdateEmployeeRequest(
    string EmployeeID,
    string FirstName,
    string LastName,
    string Email,
    string PhoneNumber,
    string EmployeeNumber,
    string Designation,
    string Address,
    string Skills,
    string SkypeMail,
    DateTime JoiningDate,
    int? ExperienceOnJoining,
    int DepartmentId,
    string TeamAdminId,
    int IsActive,
    bool CanEditStatus);

/// <summary>EmployeeProfileDto: the profile with its awards, the awards that can be given, projects and tools.</summary>
public sealed record EmployeeProfileDto(
    string EmployeeID,
    string FirstName,
    string LastName,
    string Email,
    string PhoneNumber,
    string EmployeeNumber,
    string Department,
    int DepartmentId,
    DateTime? JoiningDate,
    string Designation,
    string RoleName,
    string Address,
    string Skills,
    string ProfileImage,
    string SkypeMail,
    int? ExperienceOnJoining,
    int IsActive,
    bool CanEditStatus,
    string TeamAdminId,
    string Manager,
    List<UserBadgeDto> UserBadges,
    List<Badge> AwardList,
    List<EmployeeProjectDto> Projects,
    List<EmployeeToolDto> UserTools);

/// <summary>EmployeeProjectsViewModel.</summary>
public sealed record EmployeeProjectDto(string ProjectName, string Technology, string Description, string ProductionURL, string SvnURL, string LiveURL, string LocalURL);

/// <summary>EmployeeToolsViewModel.</summary>
public sealed record EmployeeToolDto(string Description, string Technology, string NetworkURL, string LocalURL);

public static class EmployeeEndpoints
{
    public static RouteGroupBuilder MapEmployeeEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("Employee").WithTags("Employee");
        g.MapGet("GetDepartmentsList", GetDepartmentsList);
        g.MapGet("GetDesignationsList", GetDesignationsList);
        g.MapGet("GetAllEmployees", GetAllEmployees).RequireAuthorization();
        g.MapGet("GetEmployeeStatusList", GetEmployeeStatusList).RequireAuthorization();
        g.MapGet("GetEmployeeStatusFilter", GetEmployeeStatusList).RequireAuthorization();
        g.MapGet("GetListOfNewRequest", GetListOfNewRequest).RequireAuthorization();
        g.MapGet("GetManagerList", GetManagerList).RequireAuthorization();
        g.MapGet("GetEmployeeProfileDetails", GetEmployeeProfileDetails).RequireAuthorization();
        g.MapPut("UpdateEmployeeManagerAndStatus", UpdateEmployeeManagerAndStatus).RequireAuthorization();
        g.MapPut("RemoveEmployeeByManager", RemoveEmployeeByManager).RequireAuthorization();
        g.MapDelete("DeleteEmployee", DeleteEmployee).RequireAuthorization();
        g.MapPut("UpdateEmployeeProfileDetails", UpdateEmployeeProfileDetails).RequireAuthorization();
        g.MapPost("AssignAward", AssignAward).RequireAuthorization();
        g.MapDelete("DeleteAssignAwards", DeleteAssignAwards).RequireAuthorization();
        return g;
    }

    private static IResult GetDepartmentsList(Store store)
    {
        lock (store.Gate)
        {
            List<Department> departments = store.Departments
                .OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase)
                .Select(d => new Department { Id = d.Id, Name = d.Name })
                .ToList();
            return departments.Count == 0
                ? Answer.GetFail("Departments not found")
                : Answer.Ok(departments, "Departments fetched successfully.");
        }
    }

    private static IResult GetDesignationsList(int? departmentId, Store store)
    {
        lock (store.Gate)
        {
            IEnumerable<Designation> source;
            if (departmentId is > 0)
            {
                if (store.FindDepartment(departmentId.Value) == null)
                {
                    return Answer.Ok(new List<DesignationDto>(), $"Department {departmentId} not found.");
                }

                source = store.DesignationsOf(departmentId.Value);
            }
            else
            {
                source = store.Designations;
            }

            List<DesignationDto> list = source
                .OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase)
                .Select(d => new DesignationDto(d.Id, d.Name))
                .ToList();
            return Answer.Ok(list, list.Count == 0 ? "No designations found." : "Designations fetched successfully.");
        }
    }

    // ----- team members -----

    public static readonly List<ListItemDto> EmployeeStatuses = new() { new("1", "Active"), new("0", "Inactive") };

    /// <summary>The roles that manage people of their department whoever leads them.</summary>
    public static bool IsManagerRole(User user) => user.Role is Roles.Admin or Roles.HR or Roles.HOD or Roles.ProjectManager;

    /// <summary>The roles that can lead a team (Employee/GetManagerList).</summary>
    public static bool CanLeadTeam(User user) => user.Role is Roles.Admin or Roles.HOD or Roles.ProjectManager or Roles.TeamLead;

    /// <summary>0 or none: the caller's department.</summary>
    public static int DepartmentOf(int? departmentId, User me) => departmentId is > 0 ? departmentId.Value : me.DepartmentId;

    /// <summary>Whether the user reports to managerId, directly or through others (call with Gate held).</summary>
    public static bool IsUnder(Store store, User user, string managerId)
    {
        var seen = new HashSet<string>();
        for (User u = user; u?.TeamAdminId != null && seen.Add(u.Id); u = store.FindUser(u.TeamAdminId))
        {
            if (string.Equals(u.TeamAdminId, managerId, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>Admin, HR, HOD and Project Manager manage anyone; others only the people under them.</summary>
    public static bool CanManage(Store store, User me, User target) => IsManagerRole(me) || IsUnder(store, target, me.Id);

    private static EmployeeRowDto ToRow(Store store, User u) => new(
        u.Id, u.Id, u.UserName, u.FirstName, u.LastName, u.ProfileImage, u.ProfileImage, u.EmployeeNumber, u.Designation,
        store.DepartmentName(u.DepartmentId), u.Email, u.PhoneNumber, u.Address, u.IsActive, u.ExperienceOnJoining, u.JoiningDate,
        SettingEndpoints.ProjectCountOf(store, u.Id), UserProfileEndpoints.BadgesOf(store, u.Id));

    private static IResult GetAllEmployees(
        string departmentId, string pageNumber, string pageSize, string searchValue, string sortColumn, string sortOrder,
        string isActive, string designation, string teamAdminId, HttpContext http, Store store)
    {
        // The client sends every filter, empty ones as "", so numbers arrive as text.
        static int? Number(string text) => int.TryParse(text, out int n) ? n : null;
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            int department = DepartmentOf(Number(departmentId), me);
            int active = Number(isActive) ?? 1;
            IEnumerable<User> users = store.Users.Where(u => u.TeamAdminId != null && u.DepartmentId == department && u.IsActive == active);
            if (!IsManagerRole(me))
            {
                users = users.Where(u => u.TeamAdminId == me.Id);
            }
            else if (!string.IsNullOrWhiteSpace(teamAdminId))
            {
                users = users.Where(u => IsUnder(store, u, teamAdminId.Trim()));
            }

            if (!string.IsNullOrWhiteSpace(designation))
            {
                users = users.Where(u => string.Equals(u.Designation, designation.Trim(), StringComparison.OrdinalIgnoreCase));
            }

            if (!string.IsNullOrWhiteSpace(searchValue))
            {
                string q = searchValue.Trim();
                users = users.Where(u => new[] { u.UserName, u.Email, u.EmployeeNumber, u.Designation }
                    .Any(f => f != null && f.Contains(q, StringComparison.OrdinalIgnoreCase)));
            }

            Func<User, object> key = sortColumn?.Trim().ToLowerInvariant() switch
            {
                "designation" => u => u.Designation ?? string.Empty,
                "email" => u => u.Email ?? string.Empty,
                "employeenumber" => u => u.EmployeeNumber ?? string.Empty,
                "joiningdate" => u => u.JoiningDate ?? DateTime.MinValue,
                _ => u => u.UserName,
            };
            bool descending = string.Equals(sortOrder?.Trim(), "desc", StringComparison.OrdinalIgnoreCase);
            List<User> sorted = (descending ? users.OrderByDescending(key) : users.OrderBy(key)).ThenBy(u => u.Email).ToList();
            IEnumerable<User> page = sorted;
            if (Number(pageSize) is int size and > 0)
            {
                page = sorted.Skip((Math.Max(Number(pageNumber) ?? 1, 1) - 1) * size).Take(size);
            }

            List<EmployeeRowDto> rows = page.Select(u => ToRow(store, u)).ToList();
            return Answer.Ok(new PageDto<EmployeeRowDto>(sorted.Count, rows), sorted.Count == 0 ? "No employees found." : "Employees fetched successfully.");
        }
    }

    private static IResult GetEmployeeStatusList() => Answer.Ok(EmployeeStatuses, "Employee statuses fetched successfully.");

    private static IResult GetListOfNewRequest(string searchText, int? depatmentId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            int department = DepartmentOf(depatmentId, me);
            IEnumerable<User> users = store.Users.Where(u => u.TeamAdminId == null && u.DepartmentId == department && u.Role != Roles.Admin && u.Id != me.Id);
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                string q = searchText.Trim();
                users = users.Where(u => u.UserName.Contains(q, StringComparison.OrdinalIgnoreCase) || (u.Email ?? string.Empty).Contains(q, StringComparison.OrdinalIgnoreCase));
            }

            List<NewRequestDto> rows = users.OrderByDescending(u => u.CreatedAt).ThenBy(u => u.UserName)
                .Select(u => new NewRequestDto(u.Id, u.UserName, u.ProfileImage, u.Designation, store.DepartmentName(u.DepartmentId), u.Email, u.IsActive, u.TeamAdminId))
                .ToList();
            return Answer.Ok(new PageDto<NewRequestDto>(rows.Count, rows), rows.Count == 0 ? "No new requests." : "New requests fetched successfully.");
        }
    }

    private static IResult GetManagerList(int? departmentId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            List<IdNameDto> list = store.Users
                .Where(u => u.IsActive == 1 && CanLeadTeam(u) && (departmentId is not > 0 || u.DepartmentId == departmentId))
                .OrderBy(u => u.UserName)
                .Select(u => new IdNameDto(u.Id, u.UserName))
                .ToList();
            return Answer.Ok(list, "Managers fetched successfully.");
        }
    }

    private static IResult GetEmployeeProfileDetails(string employeeId, Store store)
    {
        lock (store.Gate)
        {
            User u = store.FindUser(employeeId);
            if (u == null)
            {
                return Answer.GetFail("Employee not found.");
            }

            var projects = UserProfileEndpoints.WorkedProjectsOf(store, u.Id)
                .Select(p => new EmployeeProjectDto(p.ProjectName, p.Technology, p.Description, p.LiveUrl, p.SvnUrl, p.LiveUrl, p.LocalUrl))
                .ToList();
            var tools = store.Data.UserTools.Where(t => t.ApplicationUsersId == u.Id).OrderBy(t => t.Id)
                .Select(t => new EmployeeToolDto(t.Description, t.Technology, t.NetworkUrl, t.LocalUrl))
                .ToList();
            var dto = new EmployeeProfileDto(
                u.Id, u.FirstName, u.LastName, u.Email, u.PhoneNumber, u.EmployeeNumber, store.DepartmentName(u.DepartmentId), u.DepartmentId,
                u.JoiningDate, u.Designation, u.Role, u.Address, u.Skills, u.ProfileImage, u.SkypeMail, u.ExperienceOnJoining, u.IsActive,
                u.CanEditStatus, u.TeamAdminId, store.FindUser(u.TeamAdminId)?.UserName, UserProfileEndpoints.BadgesOf(store, u.Id),
                store.Badges.OrderBy(b => b.Id).ToList(), projects, tools);
            return Answer.Ok(dto, "Employee profile fetched successfully.");
        }
    }

    private static IResult UpdateEmployeeManagerAndStatus(ManagerAndStatusRequest req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User target = store.FindUser(req?.EmployeeId);
            if (target == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Employee not found.");
            }

            // Someone without a team may be taken in by any manager; the others only by who manages them.
            if ((target.TeamAdminId != null && !CanManage(store, me, target)) || target.Id == me.Id)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not change this employee.");
            }

            if (req.IsActive is not null and not (0 or 1))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Unknown status.");
            }

            var messages = new List<string>();
            if (!string.IsNullOrWhiteSpace(req.TeamAdminId))
            {
                User manager = store.FindUser(req.TeamAdminId.Trim());
                if (manager == null || manager.IsActive != 1 || !CanLeadTeam(manager))
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "Please choose an active manager.");
                }

                if (manager.Id == target.Id || IsUnder(store, manager, target.Id))
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, $"{manager.UserName} reports to {target.UserName}, so cannot be their manager.");
                }

                target.TeamAdminId = manager.Id;
                messages.Add($"{target.UserName} now reports to {manager.UserName}.");
            }

            if (req.IsActive is int active)
            {
                if (active == 1 && target.TeamAdminId == null)
                {
                    target.TeamAdminId = me.Id;
                    messages.Add($"{target.UserName} has joined your team.");
                }

                target.IsActive = active;
                messages.Add($"{target.UserName} is now {(active == 1 ? "active" : "inactive")}.");
            }

            return messages.Count == 0
                ? Answer.Fail(StatusCodes.Status400BadRequest, "Nothing to update.")
                : Answer.Ok(target.Id, messages.ToArray());
        }
    }

    private static IResult RemoveEmployeeByManager(RemoveEmployeeRequest req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User target = store.FindUser(req?.EmployeeId);
            if (target == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Employee not found.");
            }

            if (target.TeamAdminId == null)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, $"{target.UserName} is not in a team.");
            }

            if (!CanManage(store, me, target) || target.Id == me.Id)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not remove this employee.");
            }

            // The people who reported to them move up to their manager.
            foreach (User u in store.Users.Where(u => u.TeamAdminId == target.Id))
            {
                u.TeamAdminId = target.TeamAdminId;
            }

            target.TeamAdminId = null;
            return Answer.Ok(target.Id, $"{target.UserName} has been removed from the team.");
        }
    }

    private static IResult DeleteEmployee(string employeeId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User target = store.FindUser(employeeId);
            if (target == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Employee not found.");
            }

            if (!CanManage(store, me, target) || target.Id == me.Id)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not delete this employee.");
            }

            foreach (User u in store.Users.Where(u => u.TeamAdminId == target.Id))
            {
                u.TeamAdminId = target.TeamAdminId;
            }

            store.Users.Remove(target);
            return Answer.Ok(true, $"{target.UserName} has been deleted.");
        }
    }

    private static IResult UpdateEmployeeProfileDetails(UpdateEmployeeRequest req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User target = store.FindUser(req?.EmployeeID);
            if (target == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Employee not found.");
            }

            if (!CanManage(store, me, target))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not change this employee.");
            }

            var errors = new List<string>();
            if (string.IsNullOrWhiteSpace(req.FirstName)) errors.Add("First name is required");
            if (string.IsNullOrWhiteSpace(req.LastName)) errors.Add("Last name is required");
            if (string.IsNullOrWhiteSpace(req.Email) || !Regex.IsMatch(req.Email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) errors.Add("Please enter a valid email address");
            else if (store.Users.Any(u => u.Id != target.Id && string.Equals(u.Email, req.Email.Trim(), StringComparison.OrdinalIgnoreCase))) errors.Add("This email is already registered.");
            if (!string.IsNullOrWhiteSpace(req.PhoneNumber) && !Regex.IsMatch(req.PhoneNumber.Trim(), @"^\d{10,13}$")) errors.Add("Please enter a valid phone number");
            if (!string.IsNullOrWhiteSpace(req.EmployeeNumber) && store.Users.Any(u => u.Id != target.Id && string.Equals(u.EmployeeNumber, req.EmployeeNumber.Trim(), StringComparison.OrdinalIgnoreCase))) errors.Add("This employee number is already in use.");
            if (req.ExperienceOnJoining is < 0) errors.Add("Total experience cannot be negative");
            int department = store.FindDepartment(req.DepartmentId)?.Id ?? target.DepartmentId;
            if (req.IsActive is not (0 or 1 or 2)) errors.Add("Unknown status.");
            Designation designation = string.IsNullOrWhiteSpace(req.Designation) ? null
                : store.DesignationsOf(department).FirstOrDefault(d => string.Equals(d.Name, req.Designation.Trim(), StringComparison.OrdinalIgnoreCase));
            if (!string.IsNullOrWhiteSpace(req.Designation) && designation == null) errors.Add($"The designation '{req.Designation}' does not belong to the department.");
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            target.FirstName = req.FirstName.Trim();
            target.LastName = req.LastName.Trim();
            target.Email = req.Email.Trim();
            target.PhoneNumber = req.PhoneNumber?.Trim();
            target.EmployeeNumber = string.IsNullOrWhiteSpace(req.EmployeeNumber) ? target.EmployeeNumber : req.EmployeeNumber.Trim();
            target.Address = req.Address?.Trim();
            target.Skills = req.Skills?.Trim();
            target.SkypeMail = req.SkypeMail?.Trim();
            target.ExperienceOnJoining = req.ExperienceOnJoining ?? target.ExperienceOnJoining;
            target.DepartmentId = department;
            target.IsActive = req.IsActive;
            target.CanEditStatus = req.CanEditStatus;
            if (req.JoiningDate != default)
            {
                target.JoiningDate = req.JoiningDate.Date;
            }

            if (designation != null && designation.Role != Roles.Admin)
            {
                target.Designation = designation.Name;
                target.Role = designation.Role;
            }

            return Answer.Ok(target.Id, "Employee profile updated successfully.");
        }
    }

    private static IResult AssignAward(AssignAwardRequest req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User target = store.FindUser(req?.UserId);
            if (target == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Employee not found.");
            }

            Badge badge = store.Badges.FirstOrDefault(b => b.Id == req.BadgeId);
            var errors = new List<string>();
            if (badge == null) errors.Add("Please choose an award.");
            if (string.IsNullOrWhiteSpace(req.BadgeDescription)) errors.Add("Description cannot be empty!");
            if (target.Id == me.Id || !CanManage(store, me, target)) errors.Add("You may not give this employee an award.");
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            var award = new UserBadge
            {
                Id = store.UserBadges.Select(b => b.Id).DefaultIfEmpty(0).Max() + 1,
                BadgeId = badge.Id,
                UserId = target.Id,
                BadgeDescription = req.BadgeDescription.Trim(),
                DateReceived = DateTime.UtcNow,
                SubmittedBy = me.Id,
            };
            store.UserBadges.Add(award);
            return Answer.Ok(award.Id.ToString(), $"{badge.Name} awarded to {target.UserName}.");
        }
    }

    private static IResult DeleteAssignAwards(string employeeId, int userBadgeId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            UserBadge award = store.UserBadges.FirstOrDefault(b => b.Id == userBadgeId && b.UserId == employeeId);
            if (award == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Award not found.");
            }

            if (award.SubmittedBy != me.Id && !IsManagerRole(me))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not remove this award.");
            }

            store.UserBadges.Remove(award);
            return Answer.Ok(true, "Award removed.");
        }
    }
}
