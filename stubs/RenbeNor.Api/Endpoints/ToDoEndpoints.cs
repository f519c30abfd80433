// The backend's stand-in for RenbeNor: the to-dos of the Common area (ToDosService).
//
// A user has at most one to-do, the day's note that the manager or team lead writes for them;
// writing it again replaces it, writing it empty removes it.
//   POST Common/AddToDo                 (jwt) { toDo, assignedToId, isActive, priority } -> the text
//       Admin, HOD and Project Manager write for anyone, a Team Lead for their team and themself.
//   GET  Common/GetToDoListByManagerAndTeamLead (jwt) [?DepartmentId=&TeamAdminId=]
//       -> [ { employeeId, employeeName, teamLeadId, teamLeadName, toDoList } ] sorted by name.
//       A Team Lead without DepartmentId: their team (teamLeadId = theirs). Anyone else: the
//       department's staff but admins and HODs (the caller's department when DepartmentId is
//       empty), only those under TeamAdminId when it is given; teamLeadId is the user's own id for
//       a Team Lead, the manager's for a member of a team lead, otherwise null (unassigned).
//   GET  Common/GetToDoListByEmployee   (jwt) -> the caller's to-do { id, name, dateTime, to,
//       applicationUsersId }; an empty one (id 0) when none is written.
// Seed key owned here: toDos ([ { id, assignedToId, name, daysAgo, createdBy } ]; daysAgo 0 = the
// moment the stand-in starts).
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api
{
    /// <summary>A user's to-do (ToDosModel { Id, Name, DateTime, To, ApplicationUsersId }).</summary>
    public sealed class ToDoItem
    {
        public int Id { get; set; }

        /// <summary>The user the to-do is for.</summary>
        public string AssignedToId { get; set; }

        public string Name { get; set; }
        public DateTime DateTime { get; set; }

        /// <summary>Seed convenience: when the to-do was written, as days before the stand-in starts.</summary>
        public int? DaysAgo { get => null; set { if (value != null) DateTime = DateTime.UtcNow.AddDays(-value.Value); } }

        public int Priority { get; set; }

        /// <summary>The user who wrote it.</summary>
        public string CreatedBy { get; set; }
    }

    public sealed partial class SeedData
    {
        public List<ToDoItem> ToDos { get; set; } = new();
    }
}

namespace RenbeNor.Api.Endpoints
{
    /// <summary>ToDosAdd.</summary>
    public sealed record AddToDoRequest(string ToDo, string AssignedToId, bool IsActive, int Priority);

    /// <summary>ToDosModel.</summary>
    public sealed record ToDoDto(int Id, string Name, DateTime? DateTime, string To, string ApplicationUsersId);

    /// <summary>ManagerAndTeamLeadTodoResponse (ToDosModelResponse reads the first fields and toDoList).</summary>
    public sealed record TeamToDoDto(string EmployeeId, string EmployeeName, string TeamLeadId, string TeamLeadName, ToDoDto ToDoList);

    public static class ToDoEndpoints
    {
        public static RouteGroupBuilder MapToDoEndpoints(this RouteGroupBuilder api)
        {
            RouteGroupBuilder g = api.MapGroup("Common").WithTags("ToDos").RequireAuthorization();
            g.MapPost("AddToDo", AddToDo);
            g.MapGet("GetToDoListByManagerAndTeamLead", GetTeamToDos);
            g.MapGet("GetToDoListByEmployee", GetMyToDo);
            return g;
        }

        private static IResult AddToDo(AddToDoRequest request, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                User user = store.FindUser(request?.AssignedToId);
                if (user == null)
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Employee not found.");
                }

                bool mayWrite = me.Role is Roles.Admin or Roles.HOD or Roles.ProjectManager
                    || (me.Role == Roles.TeamLead && (user.Id == me.Id || user.TeamAdminId == me.Id));
                if (!mayWrite)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "You can write to-dos only for your team.");
                }

                List<ToDoItem> toDos = store.Data.ToDos;
                toDos.RemoveAll(t => t.AssignedToId == user.Id);
                string text = request.ToDo?.Trim();
                if (string.IsNullOrEmpty(text))
                {
                    return Answer.Ok(string.Empty, "To-Do removed successfully.");
                }

                toDos.Add(new ToDoItem
                {
                    Id = toDos.Select(t => t.Id).DefaultIfEmpty(0).Max() + 1,
                    AssignedToId = user.Id,
                    Name = text,
                    DateTime = DateTime.UtcNow,
                    Priority = request.Priority,
                    CreatedBy = me.Id,
                });
                return Answer.Ok(text, "To-Do saved successfully.");
            }
        }

        private static IResult GetTeamToDos(string departmentId, string teamAdminId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                IEnumerable<User> users;
                if (me.Role == Roles.TeamLead && !http.Request.Query.ContainsKey("DepartmentId"))
                {
                    users = store.Users.Where(u => u.IsActive == 1 && u.TeamAdminId == me.Id);
                }
                else
                {
                    int department = int.TryParse(departmentId, out int id) && id > 0 ? id : me.DepartmentId;
                    users = store.Users.Where(u => u.IsActive == 1 && u.DepartmentId == department && u.Id != me.Id
                        && u.Role is not (Roles.Admin or Roles.HOD));
                    if (!string.IsNullOrEmpty(teamAdminId))
                    {
                        HashSet<string> under = ReportsOf(store, teamAdminId);
                        users = users.Where(u => under.Contains(u.Id));
                    }
                }

                List<TeamToDoDto> list = users
                    .OrderBy(u => u.UserName, StringComparer.OrdinalIgnoreCase)
                    .Select(u =>
                    {
                        User lead = u.Role == Roles.TeamLead ? u : store.FindUser(u.TeamAdminId) is { Role: Roles.TeamLead } m ? m : null;
                        return new TeamToDoDto(u.Id, u.UserName, lead?.Id, lead?.UserName, ToDto(store, u));
                    })
                    .ToList();
                return Answer.Ok(list, list.Count == 0 ? "No team members found." : "To-Do list fetched successfully.");
            }
        }

        private static IResult GetMyToDo(HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                ToDoDto toDo = ToDto(store, me);
                return Answer.Ok(toDo ?? new ToDoDto(0, null, null, me.UserName, me.Id), toDo == null ? "No to-do for you yet." : "To-Do fetched successfully.");
            }
        }

        /// <summary>The user's to-do, or null (call with Store.Gate held).</summary>
        private static ToDoDto ToDto(Store store, User user)
        {
            ToDoItem item = store.Data.ToDos.FirstOrDefault(t => t.AssignedToId == user.Id);
            return item == null ? null : new ToDoDto(item.Id, item.Name, item.DateTime, user.UserName, user.Id);
        }

        /// <summary>The ids of the users under a manager, directly or through others.</summary>
        private static HashSet<string> ReportsOf(Store store, string managerId)
        {
            var found = new HashSet<string>();
            var queue = new Queue<string>(new[] { managerId });
            while (queue.Count > 0)
            {
                string id = queue.Dequeue();
                foreach (User u in store.Users.Where(u => u.TeamAdminId == id && found.Add(u.Id)))
                {
                    queue.Enqueue(u.Id);
                }
            }

            return found;
        }
    }
}
