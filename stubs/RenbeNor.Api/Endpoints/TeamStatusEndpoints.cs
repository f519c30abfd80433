// The backend's stand-in for RenbeNor: the TeamStatus area (TeamStatusService), what a team lead
// sees of the day's statuses of their team and the attendance they mark.
//   GET TeamStatus/GetTeamStatusByTeamLead?filterByDate=yyyy-MM-dd&teamLeadId= (jwt)
//       -> [ TeamStatusModel ]: per active member of the team (by name), one row per status entry of
//       that day (the entries of My Status, employeeStatuses), or a
//       single row with moduleId null when the member logged nothing; attendance is the code marked
//       for that day ("P", "AB", "L", "HA", "HL", "SL"), else "L" for a day My Status marks as leave,
//       else null. No teamLeadId: the caller's team. A team with no members answers a null model.
//   PUT TeamStatus/UpdateAttendanceStatus (jwt) { empId: [..], filterByDate, attendanceStatus 1..6 }
//       -> [ { employeeId, date, attendance } ]: marks the day's attendance of each employee, codes
//       1 P, 2 AB, 3 L, 4 HA, 5 HL, 6 SL. A Team Lead marks only their own team; Admin, HOD and
//       Project Manager anyone.
//   POST TeamStatus/SendWarningMailToEmployees (jwt) { employeeId: [..], description } -> true; the
//       mail is kept in the store (warningMails), one per call, naming its recipients.
//   GET Employee/GetEmployeeListByTeamLead?teamLeaderId= (jwt) -> [ { id, name } ] of the team's
//       active members by name (no teamLeaderId: the caller's team).
//   GET Project/GetListOfOpenAssignedProjectsByTeamLeadId?teamLeadId=&departmentId= (jwt) -> [ { id,
//       name } ] of the active open projects (Project area's store) the team lead is assigned to, of
//       that department (0: any), by name; for the team scrum page.
// Hours are h.mm numbers as the client writes them (2.30 = two and a half hours); billingHours is
// upworkHours + fixedHours added as times.
// Seed keys owned here: attendanceMarks (also the marks the reports count) and warningMails;
// "daysAgo" gives a seeded date as days before the stand-in starts (0 = today), "workdaysAgo" as
// working days before the last one up to it (ReportDays.Back).
using System.Globalization;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api
{
    /// <summary>A status entry of My Status with the names the team status shows.</summary>
    public sealed class TeamStatusEntry
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public DateTime Date { get; set; }

        /// <summary>Seed convenience: the entry's date as days before today.</summary>
        public int? DaysAgo { get => null; set { if (value != null) Date = DateTime.Today.AddDays(-value.Value); } }

        public int ProjectId { get; set; }
        public string ProjectName { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string ModuleId { get; set; }
        public string ModuleName { get; set; }
        public int ProfileId { get; set; }
        public string ProfileName { get; set; }
        public string Memo { get; set; }
        public double UpworkHours { get; set; }
        public double FixedHours { get; set; }
        public double NonBillableHours { get; set; }
    }

    /// <summary>The attendance a manager marked for a user and a day.</summary>
    public sealed class AttendanceMark
    {
        public string UserId { get; set; }
        public DateTime Date { get; set; }

        /// <summary>Seed convenience: the day as days before today.</summary>
        public int? DaysAgo { get => null; set { if (value != null) Date = DateTime.Today.AddDays(-value.Value); } }

        /// <summary>Seed convenience: the day as working days before the last one (ReportDays.Back).</summary>
        public int? WorkdaysAgo { get => null; set { if (value != null) Date = ReportDays.Back(value.Value); } }

        /// <summary>"P", "AB", "L", "HA", "HL" or "SL" (the seed's report marks also "A").</summary>
        public string Code { get; set; }

        public string MarkedBy { get; set; }
    }

    /// <summary>A warning mail a manager sent.</summary>
    public sealed class WarningMail
    {
        public int Id { get; set; }
        public List<string> EmployeeIds { get; set; } = new();
        public string Description { get; set; }
        public string SentBy { get; set; }
        public DateTime SentAt { get; set; }
    }

    public sealed partial class SeedData
    {
        public List<AttendanceMark> AttendanceMarks { get; set; } = new();
        public List<WarningMail> WarningMails { get; set; } = new();
    }
}

namespace RenbeNor.Api.Endpoints
{
    /// <summary>TeamStatusModel.</summary>
    public sealed record TeamStatusDto(
        string Id, string Email, string Name, string ProjectName, string ClientName, string ModuleName,
        string ProfileName, string Memo, double UpworkHours, double FixedHours, double BillingHours,
        double NonBillableHours, string Attendance, int ClientId, int ProjectId, string ModuleId, int ProfileId);

    /// <summary>TeamStatusVM.PresenceStatus.</summary>
    public sealed record PresenceStatusRequest(List<string> EmpId, DateTime FilterByDate, int AttendanceStatus);

    public sealed record AttendanceMarkDto(string EmployeeId, DateTime Date, string Attendance);

    /// <summary>TeamStatusVM.SendWarningMailToEmployees.</summary>
    public sealed record WarningMailRequest(List<string> EmployeeId, string Description);

    /// <summary>TeamStatusEmployee / SelectModel { Id, Name }.</summary>
    public sealed record TeamLeadMemberDto(string Id, string Name);

    /// <summary>OpenAssignedProjects { id, name }.</summary>
    public sealed record OpenAssignedProjectDto(int Id, string Name);

    public static class TeamStatusEndpoints
    {
        /// <summary>Attendance codes by the number the page sends (1 present ... 6 short leave).</summary>
        private static readonly string[] AttendanceCodes = { null, "P", "AB", "L", "HA", "HL", "SL" };

        public static RouteGroupBuilder MapTeamStatusEndpoints(this RouteGroupBuilder api)
        {
            RouteGroupBuilder g = api.MapGroup("TeamStatus").WithTags("TeamStatus").RequireAuthorization();
            g.MapGet("GetTeamStatusByTeamLead", GetTeamStatusByTeamLead);
            g.MapPut("UpdateAttendanceStatus", UpdateAttendanceStatus);
            g.MapPost("SendWarningMailToEmployees", SendWarningMail);
            api.MapGet("Employee/GetEmployeeListByTeamLead", GetEmployeeListByTeamLead).WithTags("TeamStatus").RequireAuthorization();
            api.MapGet("Project/GetListOfOpenAssignedProjectsByTeamLeadId", GetOpenAssignedProjects).WithTags("TeamStatus").RequireAuthorization();
            return g;
        }

        private static IResult GetTeamStatusByTeamLead(string filterByDate, string teamLeadId, HttpContext http, Store store)
        {
            if (!DateTime.TryParse(filterByDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime day))
            {
                return Answer.GetFail("Please select a valid date.");
            }

            lock (store.Gate)
            {
                List<User> team = TeamOf(store, string.IsNullOrEmpty(teamLeadId) ? store.CurrentUser(http.User).Id : teamLeadId);
                if (team.Count == 0)
                {
                    return Answer.GetFail("No team members found.");
                }

                var rows = new List<TeamStatusDto>();
                foreach (User user in team)
                {
                    bool onLeave = store.Data.EmployeeStatuses.Any(s => s.UserId == user.Id && s.Date == day.Date && s.MarkAsLeave);
                    string attendance = store.Data.AttendanceMarks.FirstOrDefault(a => a.UserId == user.Id && a.Date == day.Date)?.Code ?? (onLeave ? "L" : null);
                    List<TeamStatusEntry> entries = store.Data.EmployeeStatuses.Where(s => s.UserId == user.Id && s.Date == day.Date && !s.MarkAsLeave).OrderBy(s => s.Id).Select(s => FromMyStatus(store, s))
                        .ToList();
                    if (entries.Count == 0)
                    {
                        rows.Add(new TeamStatusDto(user.Id, user.Email, user.UserName, null, null, null, null, null, 0, 0, 0, 0, attendance, 0, 0, null, 0));
                    }

                    rows.AddRange(entries.Select(s => new TeamStatusDto(
                        user.Id, user.Email, user.UserName, s.ProjectName, s.ClientName, s.ModuleName, s.ProfileName, s.Memo,
                        s.UpworkHours, s.FixedHours, AddHm(s.UpworkHours, s.FixedHours), s.NonBillableHours, attendance,
                        s.ClientId, s.ProjectId, s.ModuleId, s.ProfileId)));
                }

                return Answer.Ok(rows, "Team status fetched successfully.");
            }
        }

        private static IResult UpdateAttendanceStatus(PresenceStatusRequest request, HttpContext http, Store store)
        {
            if (request?.EmpId == null || request.EmpId.Count(id => !string.IsNullOrEmpty(id)) == 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Please select employee first.");
            }

            if (request.AttendanceStatus < 1 || request.AttendanceStatus >= AttendanceCodes.Length)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, $"Unknown attendance status {request.AttendanceStatus}.");
            }

            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                List<User> users = request.EmpId.Where(id => !string.IsNullOrEmpty(id)).Distinct().Select(store.FindUser).ToList();
                if (users.Any(u => u == null))
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Employee not found.");
                }

                if (users.Any(u => !Manages(me, u)))
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "You can mark attendance only for your team.");
                }

                string code = AttendanceCodes[request.AttendanceStatus];
                DateTime day = request.FilterByDate.Date;
                var marked = new List<AttendanceMarkDto>();
                foreach (User user in users)
                {
                    store.Data.AttendanceMarks.RemoveAll(a => a.UserId == user.Id && a.Date == day);
                    store.Data.AttendanceMarks.Add(new AttendanceMark { UserId = user.Id, Date = day, Code = code, MarkedBy = me.Id });
                    marked.Add(new AttendanceMarkDto(user.Id, day, code));
                }

                return Answer.Ok(marked, $"Attendance updated for {marked.Count} employee(s).");
            }
        }

        private static IResult SendWarningMail(WarningMailRequest request, HttpContext http, Store store)
        {
            List<string> ids = request?.EmployeeId?.Where(id => !string.IsNullOrEmpty(id)).Distinct().ToList() ?? new();
            if (ids.Count == 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Please select employee first.");
            }

            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                List<User> users = ids.Select(store.FindUser).ToList();
                if (users.Any(u => u == null))
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Employee not found.");
                }

                if (users.Any(u => !Manages(me, u)))
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "You can warn only your team.");
                }

                List<WarningMail> mails = store.Data.WarningMails;
                mails.Add(new WarningMail
                {
                    Id = mails.Select(m => m.Id).DefaultIfEmpty(0).Max() + 1,
                    EmployeeIds = ids,
                    Description = request.Description,
                    SentBy = me.Id,
                    SentAt = DateTime.UtcNow,
                });
                return Answer.Ok(true, "Warning mail sent to " + string.Join(", ", users.Select(u => u.UserName)) + ".");
            }
        }

        private static IResult GetEmployeeListByTeamLead(string teamLeaderId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                List<TeamLeadMemberDto> list = TeamOf(store, string.IsNullOrEmpty(teamLeaderId) ? store.CurrentUser(http.User).Id : teamLeaderId)
                    .Select(u => new TeamLeadMemberDto(u.Id, u.UserName))
                    .ToList();
                return Answer.Ok(list, list.Count == 0 ? "No team members found." : "Employees fetched successfully.");
            }
        }

        private static IResult GetOpenAssignedProjects(string teamLeadId, int? departmentId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                string leadId = string.IsNullOrEmpty(teamLeadId) ? store.CurrentUser(http.User).Id : teamLeadId;
                List<OpenAssignedProjectDto> list = store.Data.Projects
                    .Where(p => p.IsActive == 1 && p.ProjectStatus == 2 && p.EmployeeList.Contains(leadId)
                        && (departmentId is null or 0 || p.DepartmentIds.Contains(departmentId.Value)))
                    .OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                    .Select(p => new OpenAssignedProjectDto(p.Id, p.Name))
                    .ToList();
                return Answer.Ok(list, list.Count == 0 ? "No open projects assigned." : "Open assigned projects fetched successfully.");
            }
        }

        // ----- helpers (call with Store.Gate held) -----

        /// <summary>A status entry of My Status (EmployeeStatusStore.cs) with the names this area shows.</summary>
        private static TeamStatusEntry FromMyStatus(Store store, EmployeeStatusEntry s)
        {
            StoredProject project = store.Data.Projects.FirstOrDefault(p => p.Id == s.ProjectId);
            return new TeamStatusEntry
            {
                Id = s.Id,
                UserId = s.UserId,
                Date = s.Date,
                ProjectId = s.ProjectId,
                ProjectName = project?.Name,
                ClientId = project?.ClientId ?? 0,
                ClientName = project == null ? null : ProjectEndpoints.ClientName(store, project.ClientId),
                ModuleId = s.ModuleId,
                ModuleName = store.Data.ProjectModules.FirstOrDefault(m => m.Id == s.ModuleId)?.Name,
                ProfileId = s.ProfileId ?? 0,
                ProfileName = ProjectMath.ProfileName(store, s),
                Memo = s.Memo,
                UpworkHours = s.UpworkHours,
                FixedHours = s.FixedHours,
                NonBillableHours = s.OfflineHours,
            };
        }

        private static List<User> TeamOf(Store store, string teamLeadId) =>
            store.Users.Where(u => u.IsActive == 1 && u.TeamAdminId == teamLeadId)
                .OrderBy(u => u.UserName, StringComparer.OrdinalIgnoreCase)
                .ToList();

        /// <summary>Admin, HOD and Project Manager manage anyone, anyone else only the people who report to them.</summary>
        private static bool Manages(User manager, User user) =>
            manager.Role is Roles.Admin or Roles.HOD or Roles.ProjectManager || user.TeamAdminId == manager.Id;

        /// <summary>Adds two h.mm times: 2.45 + 1.30 = 4.15.</summary>
        private static double AddHm(double a, double b)
        {
            int minutes = ToMinutes(a) + ToMinutes(b);
            return minutes / 60 + minutes % 60 / 100.0;
        }

        private static int ToMinutes(double hm) => (int)Math.Floor(hm) * 60 + (int)Math.Round((hm - Math.Floor(hm)) * 100);
    }
}
