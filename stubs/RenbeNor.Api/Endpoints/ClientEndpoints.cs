// The backend's stand-in for RenbeNor: the Client area (ClientService).
//
//   GET    Client/GetAllClients?DepartmentId&TeamAdminId&PageNumber&PageSize&SearchValue&SortColumn&SortOrder
//          (jwt) -> PaginatedClients { totalCount, results: [ClientModel] }: the clients of the
//          department (0/none: every department for Admin, the caller's own for the others), of
//          the manager TeamAdminId when given (added by that manager or by someone under them),
//          holding SearchValue in any field, sorted by SortColumn (Name, Email, Country,
//          ClientCompanyName, DepartmentName; asc unless "desc"), one page of PageSize.
//   GET    Client/GetClientById?clientId=                       (jwt) -> ClientModel
//   POST   Client/AddClient      ClientModel                    (jwt, Admin/BDM/PM/HOD) -> new id
//   PUT    Client/UpdateClient   ClientModel                    (jwt, Admin/BDM/PM/HOD) -> the id
//   DELETE Client/DeleteClient?clientId=                        (jwt, Admin/BDM/PM/HOD) -> true
//   GET    Client/GetClientListByDepartment[?departmentId=]     (jwt) -> [ { id, name } ]
//   GET    Client/GetClientListByTeamLeadId?teamLeaderId=       (jwt) -> [ { id, name } ]: the
//          clients of the projects of the team lead's report (ProjectEndpoints.ProjectsOfLead).
// A deleted client is only marked (isDeleted) and leaves every list. The messages of a refused add
// or update name the field ("Name", "Email", "PhoneNumber") as the Clients page maps them.
using System.Text.RegularExpressions;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api
{
    /// <summary>A client (ClientModel), with the department as its id and who added it.</summary>
    public sealed class Client
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string SkypeId { get; set; }
        public string PhoneNumber { get; set; }
        public int DepartmentId { get; set; }
        public string BillingAddress { get; set; }
        public string Country { get; set; }
        public string ClientCompanyName { get; set; }
        public bool IsDeleted { get; set; }

        /// <summary>Id of the user who added the client.</summary>
        public string CreatedBy { get; set; }
    }

    public sealed partial class SeedData
    {
        public List<Client> Clients { get; set; } = new();
    }

    public static class Reporting
    {
        /// <summary>Whether managerId is the user or one of the user's managers up the line (Gate held).</summary>
        public static bool IsUnder(this Store store, string userId, string managerId)
        {
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (User u = store.FindUser(userId); u != null && seen.Add(u.Id); u = store.FindUser(u.TeamAdminId))
            {
                if (string.Equals(u.Id, managerId, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }
    }
}

namespace RenbeNor.Api.Endpoints
{
    /// <summary>ClientModel as sent and answered; departmentId is text there.</summary>
    public sealed record ClientDto(
        int Id,
        string Name,
        string Email,
        string SkypeId,
        string PhoneNumber,
        string DepartmentId,
        string BillingAddress,
        string Country,
        string ClientCompanyName,
        bool IsDeleted,
        string DepartmentName);

    /// <summary>PaginatedClients { TotalCount, Results }.</summary>
    public sealed record ClientPage(int TotalCount, List<ClientDto> Results);

    /// <summary>SelectModel { Id, Name }.</summary>
    public sealed record ClientOptionDto(string Id, string Name);

    public static class ClientEndpoints
    {
        private static readonly string[] Editors = { Roles.Admin, Roles.BDM, Roles.ProjectManager, Roles.HOD };

        public static RouteGroupBuilder MapClientEndpoints(this RouteGroupBuilder api)
        {
            RouteGroupBuilder g = api.MapGroup("Client").WithTags("Client").RequireAuthorization();
            g.MapGet("GetAllClients", GetAllClients);
            g.MapGet("GetClientById", GetClientById);
            g.MapPost("AddClient", AddClient).RequireAuthorization(p => p.RequireRole(Editors));
            g.MapPut("UpdateClient", UpdateClient).RequireAuthorization(p => p.RequireRole(Editors));
            g.MapDelete("DeleteClient", DeleteClient).RequireAuthorization(p => p.RequireRole(Editors));
            g.MapGet("GetClientListByDepartment", GetClientListByDepartment);
            g.MapGet("GetClientListByTeamLeadId", GetClientListByTeamLeadId);
            return g;
        }

        private static IResult GetAllClients(
            string departmentId, string teamAdminId, string pageNumber, string pageSize,
            string searchValue, string sortColumn, string sortOrder, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                IEnumerable<Client> list = InDepartment(store, store.CurrentUser(http.User), Number(departmentId));
                if (!string.IsNullOrWhiteSpace(teamAdminId))
                {
                    list = list.Where(c => store.IsUnder(c.CreatedBy, teamAdminId));
                }

                List<ClientDto> rows = list.Select(c => ToDto(store, c)).ToList();
                if (!string.IsNullOrWhiteSpace(searchValue))
                {
                    string s = searchValue.Trim();
                    rows = rows.Where(c => new[] { c.Name, c.Email, c.SkypeId, c.PhoneNumber, c.BillingAddress, c.Country, c.ClientCompanyName, c.DepartmentName }
                        .Any(v => v?.Contains(s, StringComparison.OrdinalIgnoreCase) == true)).ToList();
                }

                Func<ClientDto, string> key = (sortColumn ?? string.Empty).ToLowerInvariant() switch
                {
                    "email" => c => c.Email,
                    "country" => c => c.Country,
                    "clientcompanyname" => c => c.ClientCompanyName,
                    "departmentname" => c => c.DepartmentName,
                    _ => c => c.Name,
                };
                rows = string.Equals(sortOrder, "desc", StringComparison.OrdinalIgnoreCase)
                    ? rows.OrderByDescending(key, StringComparer.OrdinalIgnoreCase).ToList()
                    : rows.OrderBy(key, StringComparer.OrdinalIgnoreCase).ToList();

                int total = rows.Count;
                if (Number(pageSize) is int size and > 0)
                {
                    rows = rows.Skip((Math.Max(Number(pageNumber) ?? 1, 1) - 1) * size).Take(size).ToList();
                }

                return Answer.Ok(new ClientPage(total, rows), total == 0 ? "No clients found." : "Clients fetched successfully.");
            }
        }

        private static IResult GetClientById(int clientId, Store store)
        {
            lock (store.Gate)
            {
                Client client = Find(store, clientId);
                return client == null ? Answer.GetFail("Client not found.") : Answer.Ok(ToDto(store, client), "Client fetched successfully.");
            }
        }

        private static IResult AddClient(ClientDto body, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                var client = new Client { CreatedBy = http.User.UserId() };
                List<string> errors = Apply(store, client, body);
                if (errors.Count > 0)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, errors);
                }

                client.Id = store.Data.Clients.Select(c => c.Id).DefaultIfEmpty(0).Max() + 1;
                store.Data.Clients.Add(client);
                return Answer.Ok(client.Id, "Client added successfully.");
            }
        }

        private static IResult UpdateClient(ClientDto body, Store store)
        {
            lock (store.Gate)
            {
                Client client = Find(store, body?.Id ?? 0);
                if (client == null)
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Client not found.");
                }

                var changed = new Client { Id = client.Id, CreatedBy = client.CreatedBy };
                List<string> errors = Apply(store, changed, body);
                if (errors.Count > 0)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, errors);
                }

                store.Data.Clients[store.Data.Clients.IndexOf(client)] = changed;
                return Answer.Ok(client.Id, "Client updated successfully.");
            }
        }

        private static IResult DeleteClient(int clientId, Store store)
        {
            lock (store.Gate)
            {
                Client client = Find(store, clientId);
                if (client == null)
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Client not found.");
                }

                client.IsDeleted = true;
                return Answer.Ok(true, "Client deleted successfully.");
            }
        }

        private static IResult GetClientListByDepartment(string departmentId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                List<ClientOptionDto> list = ToSelect(InDepartment(store, store.CurrentUser(http.User), Number(departmentId)));
                return Answer.Ok(list, list.Count == 0 ? "No clients found." : "Clients fetched successfully.");
            }
        }

        private static IResult GetClientListByTeamLeadId(string teamLeaderId, Store store)
        {
            lock (store.Gate)
            {
                User lead = store.FindUser(teamLeaderId);
                if (lead == null)
                {
                    return Answer.GetFail("Team lead not found.");
                }

                HashSet<int> clientIds = Endpoints.ProjectEndpoints.ProjectsOfLead(store, lead.Id, lead.DepartmentId).Select(p => p.ClientId).ToHashSet();
                List<ClientOptionDto> list = ToSelect(Live(store).Where(c => clientIds.Contains(c.Id)));
                return Answer.Ok(list, list.Count == 0 ? "No clients found." : "Clients fetched successfully.");
            }
        }

        // ----- helpers (Gate held) -----

        /// <summary>A query number; the client sends an empty value for none.</summary>
        private static int? Number(string value) => int.TryParse(value, out int n) ? n : null;

        private static IEnumerable<Client> Live(Store store) => store.Data.Clients.Where(c => !c.IsDeleted);

        private static Client Find(Store store, int id) => Live(store).FirstOrDefault(c => c.Id == id);

        /// <summary>The clients of a department; none given: all for Admin, the caller's own for the others.</summary>
        private static IEnumerable<Client> InDepartment(Store store, User me, int? departmentId)
        {
            int? department = departmentId is > 0 ? departmentId : me?.Role == Roles.Admin ? null : me?.DepartmentId;
            return Live(store).Where(c => department == null || c.DepartmentId == department);
        }

        private static List<ClientOptionDto> ToSelect(IEnumerable<Client> clients) =>
            clients.OrderBy(c => c.Name, StringComparer.OrdinalIgnoreCase).Select(c => new ClientOptionDto(c.Id.ToString(), c.Name)).ToList();

        private static ClientDto ToDto(Store store, Client c) =>
            new(c.Id, c.Name, c.Email, c.SkypeId, c.PhoneNumber, c.DepartmentId.ToString(), c.BillingAddress, c.Country,
                c.ClientCompanyName, c.IsDeleted, store.DepartmentName(c.DepartmentId));

        /// <summary>Checks the sent fields and copies them onto the client; the messages of what is wrong.</summary>
        private static List<string> Apply(Store store, Client client, ClientDto body)
        {
            var errors = new List<string>();
            string name = body?.Name?.Trim();
            string email = string.IsNullOrWhiteSpace(body?.Email) ? null : body.Email.Trim();
            string phone = string.IsNullOrWhiteSpace(body?.PhoneNumber) ? null : body.PhoneNumber.Trim();
            int.TryParse(body?.DepartmentId, out int departmentId);
            if (string.IsNullOrEmpty(name))
            {
                errors.Add("Client Name is required.");
            }
            else if (Live(store).Any(c => c.Id != client.Id && c.DepartmentId == departmentId && string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                errors.Add($"A client with the Name '{name}' already exists in this department.");
            }

            if (email != null && !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
            {
                errors.Add("Email is not valid.");
            }
            else if (email != null && Live(store).Any(c => c.Id != client.Id && string.Equals(c.Email, email, StringComparison.OrdinalIgnoreCase)))
            {
                errors.Add("Email is already used by another client.");
            }

            if (phone != null && !Regex.IsMatch(phone, @"^(?=.{10,13}$)\+?[0-9]+$"))
            {
                errors.Add("PhoneNumber must be 10 to 13 digits (a leading + allowed).");
            }

            if (store.FindDepartment(departmentId) == null)
            {
                errors.Add("Department is required.");
            }

            if (string.IsNullOrWhiteSpace(body?.Country))
            {
                errors.Add("Country is required.");
            }

            if (string.IsNullOrWhiteSpace(body?.ClientCompanyName))
            {
                errors.Add("Company name is required.");
            }

            client.Name = name;
            client.Email = email;
            client.PhoneNumber = phone;
            client.SkypeId = string.IsNullOrWhiteSpace(body?.SkypeId) ? null : body.SkypeId.Trim();
            client.DepartmentId = departmentId;
            client.BillingAddress = body?.BillingAddress?.Trim();
            client.Country = body?.Country?.Trim();
            client.ClientCompanyName = body?.ClientCompanyName?.Trim();
            return errors;
        }
    }
}
