// The backend's stand-in for RenbeNor: the EmployeeStatus area (the day's status entries) and the
// attendance the status pages and the employee dashboard show.
//
// Calls made by EmployeeStatusService (all need the JWT):
//   GET    EmployeeStatus/GetAll?FromDate&UserProfileId&ToDate&PageNumber&PageSize
//          -> { totalCount, results: [status] } of the user (default: the caller), newest first;
//             PageSize 0 returns every entry
//   POST   EmployeeStatus/AddStatus  [status]  -> { success: [{ status, errorMessages }], failure: [...] }
//   PUT    EmployeeStatus/UpdateStatus status  -> the entry's id (id 0 adds the entry)
//   DELETE EmployeeStatus/DeleteStatusByDate?UserProfileId&ToDate -> true (every entry of that day)
//   DELETE EmployeeStatus/DeleteStatusById?id                     -> true
//   GET    EmployeeStatus/ProjectsListByDepartmentId[?departmentId] -> [{ id, name, isbilling }] of the
//          active projects (Projects page) assigned to the caller or to a manager of the caller (the
//          team lead ...), of that department when given
//   GET    EmployeeStatus/UpworkProfilesList                     -> [{ id, name }] the active billing
//          profiles of the caller's department (Billing Profile page)
//   GET    EmployeeStatus/ProjectModulesListByProjectId?projectId -> [{ id, name }] of the open modules
//   GET    EmployeeDashboard/Details?month&year -> the caller's attendance days of the month
//   GET    Common/attendance/biometric?EmployeeId&DepartmentId&TeamLeadId&Month&Year -> biometric logs
// A status is written for the caller, or for a user the caller manages (applicationUsersId). Only
// the last 7 days may be written unless the owner may edit past statuses (canEditStatus).
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>EmployeeStatusModel as the client sends it (hours as h.mm numbers).</summary>
public sealed record StatusInput(
    int Id, string ApplicationUsersId, int? ProjectId, int? ProfileId, string Date, string ModuleId, string Memo,
    double? UpworkHours, double? FixedHours, double? OfflineHours, bool IsSVNUpdated, bool UpdatedClient, bool MarkAsLeave);

/// <summary>EmployeeStatusModel / MyStatusModel as the client reads it.</summary>
public sealed record StatusDto(
    int Id, string ApplicationUsersId, string AttendanceStatus, int ProjectId, string ProjectName, string ClientName,
    int ProfileId, string ProfileName, string Date, string ModuleId, string ModuleName, string Memo,
    double UpworkHours, double FixedHours, double OfflineHours, double BillingHours,
    bool IsSVNUpdated, bool UpdatedClient, bool MarkAsLeave);

public sealed record StatusPage(int TotalCount, List<StatusDto> Results);

/// <summary>ResponseItem { Status, ErrorMessages } and ResponseModelDetails { Success, Failure }.</summary>
public sealed record StatusOutcome(object Status, List<string> ErrorMessages);

public sealed record StatusOutcomes(List<StatusOutcome> Success, List<StatusOutcome> Failure);

public sealed record ProjectItem(int Id, string Name, int Isbilling);

public sealed record NamedItem<TId>(TId Id, string Name);

/// <summary>EmployeeAttendanceIndividualVM / EmployeeDetailsVM.</summary>
public sealed record AttendanceDay(int Day, double DayHours, double BillingHours, double MonthlyPotentialHours, string AttendanceStatus);

public sealed record EmployeeDetails(string EmployeeName, string EmployeeNumber, string EmployeeId, List<object> UserProjects, List<object> EmployeeBadges, List<AttendanceDay> AttendanceList);

public static class EmployeeStatusEndpoints
{
    public const string Added = "Status added successfully.";
    public const int EditableDays = 7;

    public static RouteGroupBuilder MapEmployeeStatusEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("EmployeeStatus").WithTags("EmployeeStatus").RequireAuthorization();
        g.MapGet("GetAll", GetAll);
        g.MapPost("AddStatus", AddStatus);
        g.MapPut("UpdateStatus", UpdateStatus);
        g.MapDelete("DeleteStatusByDate", DeleteStatusByDate);
        g.MapDelete("DeleteStatusById", DeleteStatusById);
        g.MapGet("ProjectsListByDepartmentId", ProjectsList);
        g.MapGet("UpworkProfilesList", ProfilesList);
        g.MapGet("ProjectModulesListByProjectId", ModulesList);
        api.MapGet("EmployeeDashboard/Details", Details).WithTags("EmployeeStatus").RequireAuthorization();
        api.MapGet("Common/attendance/biometric", Biometric).WithTags("EmployeeStatus").RequireAuthorization();
        return g;
    }

    private static IResult GetAll(string fromDate, string toDate, string userProfileId, int? pageNumber, int? pageSize, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User owner = OwnerOf(store, me, userProfileId);
            if (owner == null || !Manages(store, me, owner))
            {
                return Answer.GetFail("No statuses found for this user.");
            }

            DateTime from = Work.ParseDate(fromDate) ?? DateTime.MinValue;
            DateTime to = Work.ParseDate(toDate) ?? DateTime.MaxValue.Date;
            List<EmployeeStatusEntry> all = Work.EntriesOf(store, owner.Id, from, to)
                .OrderByDescending(s => s.Date).ThenBy(s => s.Id).ToList();
            IEnumerable<EmployeeStatusEntry> page = all;
            if (pageSize is > 0)
            {
                page = all.Skip((Math.Max(pageNumber ?? 1, 1) - 1) * pageSize.Value).Take(pageSize.Value);
            }

            return Answer.Ok(new StatusPage(all.Count, page.Select(s => ToDto(store, s)).ToList()), "Statuses fetched successfully.");
        }
    }

    private static IResult AddStatus(List<StatusInput> statuses, HttpContext http, Store store)
    {
        var outcomes = new StatusOutcomes(new(), new());
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            foreach (StatusInput input in statuses ?? new())
            {
                string error = Save(store, me, input with { Id = 0 }, out EmployeeStatusEntry saved);
                if (error == null)
                {
                    outcomes.Success.Add(new StatusOutcome(ToDto(store, saved), new List<string> { Added }));
                }
                else
                {
                    outcomes.Failure.Add(new StatusOutcome(input, new List<string> { error }));
                }
            }
        }

        string message = outcomes.Failure.Count == 0 ? Added : $"{outcomes.Failure.Count} of {outcomes.Success.Count + outcomes.Failure.Count} statuses were not added.";
        return Answer.Ok(outcomes, message);
    }

    private static IResult UpdateStatus(StatusInput status, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            string error = Save(store, store.CurrentUser(http.User), status, out EmployeeStatusEntry saved);
            return error == null
                ? Answer.Ok(saved.Id, status.Id > 0 ? "Status updated successfully." : Added)
                : Answer.Fail(StatusCodes.Status400BadRequest, error);
        }
    }

    private static IResult DeleteStatusByDate(string userProfileId, string toDate, HttpContext http, Store store)
    {
        DateTime? day = Work.ParseDate(toDate);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User owner = OwnerOf(store, me, userProfileId);
            if (owner == null || !Manages(store, me, owner) || day == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "No statuses found for this date.");
            }

            string error = CheckWindow(owner, day.Value);
            if (error != null)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, error);
            }

            int removed = store.Data.EmployeeStatuses.RemoveAll(s => s.UserId == owner.Id && s.Date == day.Value);
            return removed == 0
                ? Answer.Fail(StatusCodes.Status404NotFound, "No statuses found for this date.")
                : Answer.Ok(true, "Status deleted successfully.");
        }
    }

    private static IResult DeleteStatusById(int id, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            EmployeeStatusEntry entry = store.Data.EmployeeStatuses.FirstOrDefault(s => s.Id == id);
            User owner = store.FindUser(entry?.UserId);
            if (entry == null || owner == null || !Manages(store, me, owner))
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Status not found.");
            }

            string error = CheckWindow(owner, entry.Date);
            if (error != null)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, error);
            }

            store.Data.EmployeeStatuses.Remove(entry);
            return Answer.Ok(true, "Status deleted successfully.");
        }
    }

    private static IResult ProjectsList(int? departmentId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<ProjectItem> projects = store.Data.Projects
                .Where(p => p.IsActive == 1 && p.EmployeeList.Any(id => store.IsUnder(me.Id, id)) && (departmentId == null || p.DepartmentIds.Contains(departmentId.Value)))
                .OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .Select(p => new ProjectItem(p.Id, p.Name, p.IsBilling))
                .ToList();
            return Answer.Ok(projects, "Projects fetched successfully.");
        }
    }

    private static IResult ProfilesList(HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            int department = store.CurrentUser(http.User).DepartmentId;
            return Answer.Ok(store.Data.UpworkProfiles.Where(p => p.IsActive && p.DepartmentId == department).OrderBy(p => p.Id).Select(p => new NamedItem<int>(p.Id, p.Name)).ToList(), "Profiles fetched successfully.");
        }
    }

    private static IResult ModulesList(int projectId, Store store)
    {
        lock (store.Gate)
        {
            List<NamedItem<string>> modules = store.Data.ProjectModules
                .Where(m => m.ProjectId == projectId && m.ModuleStatus != "Completed")
                .OrderBy(m => m.Name, StringComparer.OrdinalIgnoreCase)
                .Select(m => new NamedItem<string>(m.Id, m.Name))
                .ToList();
            return modules.Count == 0 ? Answer.GetFail("No project modules found.") : Answer.Ok(modules, "Modules fetched successfully.");
        }
    }

    private static IResult Details(int? month, int? year, HttpContext http, Store store)
    {
        (DateTime from, DateTime to) = Work.MonthOf(month, year);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            return Answer.Ok(new EmployeeDetails(me.UserName, me.EmployeeNumber, me.Id, new(), new(), AttendanceDays(store, me, from, to)), "Details fetched successfully.");
        }
    }

    /// <summary>Every day of the period up to today: logged hours, billed hours, potential hours and attendance.</summary>
    public static List<AttendanceDay> AttendanceDays(Store store, User user, DateTime from, DateTime to)
    {
        var days = new List<AttendanceDay>();
        for (DateTime day = from.Date; day <= to.Date && day <= DateTime.Today; day = day.AddDays(1))
        {
            List<EmployeeStatusEntry> entries = Work.EntriesOf(store, user.Id, day, day).ToList();
            string code = Work.AttendanceCode(store, user, day);
            days.Add(new AttendanceDay(day.Day, Work.ToHm(entries.Sum(s => s.TotalHours)), Math.Round(entries.Sum(s => s.BilledHours), 2), Work.PotentialHours(code), code));
        }

        return days;
    }

    private static IResult Biometric(string employeeId, int? departmentId, string teamLeadId, int? month, int? year, Store store)
    {
        (DateTime from, DateTime to) = Work.MonthOf(month, year);
        lock (store.Gate)
        {
            IEnumerable<User> users = Work.ActiveUsers(store, departmentId is > 0 ? departmentId : null);
            if (!string.IsNullOrEmpty(employeeId))
            {
                users = users.Where(u => string.Equals(u.EmployeeNumber, employeeId, StringComparison.OrdinalIgnoreCase));
            }

            if (!string.IsNullOrEmpty(teamLeadId))
            {
                users = users.Where(u => u.Id == teamLeadId || u.TeamAdminId == teamLeadId);
            }

            var logs = new List<BiometricLog>();
            foreach (User user in users)
            {
                for (DateTime day = from; day <= to; day = day.AddDays(1))
                {
                    BiometricLog log = Work.Biometric(store, user, day);
                    if (log != null)
                    {
                        logs.Add(log);
                    }
                }
            }

            return Answer.Ok(logs.OrderBy(l => l.AttendanceDate).ThenBy(l => l.EmployeeCode).ToList(), "Attendance logs fetched successfully.");
        }
    }

    // ----- rules -----

    /// <summary>Whether the user may see and write the owner's statuses: their own, their team's, or as Admin/HOD/HR.</summary>
    /// <summary>
    /// The user a UserProfileId names: the caller when empty, else by id or, as the status forms send
    /// the token's unique_name, by name (the caller first).
    /// </summary>
    private static User OwnerOf(Store store, User me, string userProfileId) =>
        string.IsNullOrEmpty(userProfileId) ? me : store.FindUser(userProfileId)
            ?? store.Users.Where(u => u.UserName == userProfileId).OrderBy(u => u.Id != me.Id).FirstOrDefault();

    private static bool Manages(Store store, User me, User owner) =>
        me != null && (me.Id == owner.Id || me.Role is Roles.Admin or Roles.HOD or Roles.HR || Work.Reports(store, me.Id).Contains(owner));

    private static string CheckWindow(User owner, DateTime day)
    {
        if (day > DateTime.Today)
        {
            return "A status cannot be given for a future date.";
        }

        return !owner.CanEditStatus && day < DateTime.Today.AddDays(-EditableDays)
            ? $"Statuses older than {EditableDays} days can no longer be changed. Please ask your manager to allow status updates."
            : null;
    }

    /// <summary>Adds (id 0) or updates an entry after checking it; returns the refusal or null.</summary>
    private static string Save(Store store, User me, StatusInput input, out EmployeeStatusEntry saved)
    {
        saved = null;
        User owner = string.IsNullOrEmpty(input.ApplicationUsersId) ? me : store.FindUser(input.ApplicationUsersId);
        if (owner == null || !Manages(store, me, owner))
        {
            return "You may not give a status for this user.";
        }

        EmployeeStatusEntry existing = null;
        if (input.Id > 0)
        {
            existing = store.Data.EmployeeStatuses.FirstOrDefault(s => s.Id == input.Id && s.UserId == owner.Id);
            if (existing == null)
            {
                return "Status not found.";
            }
        }

        DateTime? day = Work.ParseDate(input.Date);
        if (day == null)
        {
            return "Please enter the date.";
        }

        string error = CheckWindow(owner, day.Value) ?? (existing != null ? CheckWindow(owner, existing.Date) : null);
        if (error != null)
        {
            return error;
        }

        List<EmployeeStatusEntry> sameDay = store.Data.EmployeeStatuses
            .Where(s => s.UserId == owner.Id && s.Date == day.Value && s != existing).ToList();
        var entry = new EmployeeStatusEntry { UserId = owner.Id, Date = day.Value, MarkAsLeave = input.MarkAsLeave, Memo = input.Memo?.Trim() };
        if (input.MarkAsLeave)
        {
            if (sameDay.Any(s => s.MarkAsLeave))
            {
                return "A leave status for this date has already been added.";
            }

            if (sameDay.Count > 0)
            {
                return "Statuses are already given for this date; delete them before marking it as leave.";
            }

            entry.ModuleId = "0";
            entry.ProfileId = 0;
        }
        else
        {
            StoredProject project = store.Data.Projects.FirstOrDefault(p => p.Id == input.ProjectId && p.IsActive == 1);
            StoredModule module = store.Data.ProjectModules.FirstOrDefault(m => m.Id == input.ModuleId);
            double[] hours = { input.UpworkHours ?? 0, input.FixedHours ?? 0, input.OfflineHours ?? 0 };
            entry.ProjectId = project?.Id ?? 0;
            entry.ModuleId = module?.Id;
            entry.ProfileId = project?.IsBilling == 3 ? null : input.ProfileId; // the form sends 1 for a non-billable project
            (entry.UpworkHours, entry.FixedHours, entry.OfflineHours) = (hours[0], hours[1], hours[2]);
            error = project == null ? "Please select a Project."
                : module == null || module.ProjectId != project.Id ? "Please select a Module of the project."
                : project.IsBilling != 3 && store.Data.UpworkProfiles.All(p => p.Id != input.ProfileId) ? "Please select a Profile."
                : string.IsNullOrWhiteSpace(input.Memo) ? "Please add memo"
                : hours.Any(h => h < 0 || Work.FromHm(h) > 24) ? "Hours must be between 0 and 24."
                : entry.TotalHours <= 0 ? "Please enter the hours worked."
                : sameDay.Any(s => s.MarkAsLeave) ? "You are marked on leave for this date."
                : sameDay.Sum(s => s.TotalHours) + entry.TotalHours > 24 ? "Total hours must not exceed 24 hours."
                : null;
            if (error != null)
            {
                return error;
            }
        }

        entry.IsSVNUpdated = input.IsSVNUpdated;
        entry.UpdatedClient = input.UpdatedClient;
        if (existing != null)
        {
            entry.Id = existing.Id;
            store.Data.EmployeeStatuses[store.Data.EmployeeStatuses.IndexOf(existing)] = entry;
        }
        else
        {
            entry.Id = store.Data.EmployeeStatuses.Select(s => s.Id).DefaultIfEmpty(0).Max() + 1;
            store.Data.EmployeeStatuses.Add(entry);
        }

        saved = entry;
        return null;
    }

    public static StatusDto ToDto(Store store, EmployeeStatusEntry s)
    {
        StoredProject project = store.Data.Projects.FirstOrDefault(p => p.Id == s.ProjectId);
        StoredModule module = store.Data.ProjectModules.FirstOrDefault(m => m.Id == s.ModuleId);
        UpworkProfile profile = store.Data.UpworkProfiles.FirstOrDefault(p => p.Id == s.ProfileId);
        User owner = store.FindUser(s.UserId);
        return new StatusDto(
            s.Id, s.UserId, owner == null ? null : Work.AttendanceCode(store, owner, s.Date),
            s.ProjectId, s.MarkAsLeave ? "Leave" : project?.Name, project == null ? null : ProjectEndpoints.ClientName(store, project.ClientId),
            s.ProfileId ?? 0, profile?.Name ?? (s.MarkAsLeave ? null : "No Profile"), s.Date.ToString("yyyy-MM-dd"), s.ModuleId, s.MarkAsLeave ? "Leave" : module?.Name, s.Memo,
            s.UpworkHours, s.FixedHours, s.OfflineHours, Work.ToHm(s.BilledHours),
            s.IsSVNUpdated, s.UpdatedClient, s.MarkAsLeave);
    }
}
