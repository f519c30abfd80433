// The backend's stand-in for RenbeNor: the Project area (ProjectService, ProjectDetailService,
// CommonService). Every route needs a signed-in user (jwt).
//
//   GET  Project/GetProjectStatusList, GetBillingTypeList, GetHiringStatusList -> [ { value, text } ]
//   GET  Project/GeProjectStatusFilter, GetBilingTypeFilter, GetHiringTypeFilter -> the same with { 0, "All" } first
//   GET  Project/GetApplicationDomains                         -> [ { id, domainType } ]
//   GET  Project/GetAllProjects?DepartmentId&TeamAdminId&PageNumber&PageSize&SearchValue&SortColumn&SortOrder
//        &HiringStatus&BilingType&ProjectStatus&StartDate&EndDate&IncludeNonBilling
//        -> { totalCount, results: [ProjectModel] }: what the caller may see (Admin: every project or the
//        chosen department's; team leads and employees: the projects they are on, made or worked on;
//        the others: their department's), filtered (0 = all; billing type 3, non billable, only with
//        IncludeNonBilling), sorted and paged.
//   GET  Project/GetProjectByID?id                              -> UpdateProjectVM
//   POST Project/AddProject            UpdateProjectVM          -> the new project's id
//   PUT  Project/UpdateProject         UpdateProjectVM / ProjectViewModel -> the project's id
//   PUT  Project/UpdateProjectStatus   { projectId, projectStatus } -> the project's id
//   DELETE Project/DeleteProject?id                             -> true (the project is made inactive)
//   GET  Project/GetProjectProductivity?projectId&departmentId  -> { projectID, totalUpworkHours, totalFixedHours,
//        totalOfflineHours, productivity = billed / all hours in % } of the department's people (0: everyone)
//   GET  Project/GetProjectBillingHistory?projectId             -> [ { date, billingHours } ] per day worked
//   POST Project/UploadDocument        form { ProjectId, File } -> the document's id
//   GET  Project/GetUploadedDocuments?projectId                 -> [ { fileId, fileName } ]
//   DELETE Project/DeleteDocument?documentId&projectId          -> true
//   GET  Project/GetProjectListByTeamLead?teamLeaderId&departmentId -> [ { id, name } ] of the active projects
//        the team lead is assigned to, of the department (0: any), by name (the team lead's report filter)
using System.Globalization;
using System.Text.RegularExpressions;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>ProjectApplicationDomain { id, domainType }.</summary>
public sealed record DomainDto(int Id, string DomainType);

/// <summary>EmployeeList { employeeId, employeeName } of ProjectModel.</summary>
public sealed record ProjectMemberDto(string EmployeeId, string EmployeeName);

/// <summary>ProjectModel: a row of the project list and the basic details of a project.</summary>
public sealed record ProjectModelDto(
    int Id,
    string Name,
    string Description,
    DateTime CreatedTime,
    string SalesPerson,
    string Skills,
    string CreatedBy,
    string ClientName,
    string Notes,
    string ProjectUpworkHours,
    string ProjectFixedHours,
    string ProjectOfflineHours,
    string ProductionUrl,
    string StageUrl,
    int ProjectStatus,
    int IsBilling,
    int HiringStatus,
    int ClientId,
    string InvoiceProjectID,
    int IsActive,
    string CreatedByUser,
    string ApplicationDomains,
    string ContractUrl,
    double Last15DaysBilling,
    List<ProjectMemberDto> EmployeeList,
    string Profiles,
    List<int> ProjectDepartmentIds);

/// <summary>ProjectResponseModel { TotalCount, Results }.</summary>
public sealed record ProjectPageDto(int TotalCount, List<ProjectModelDto> Results);

/// <summary>UpdateProjectVM: the edit form of a project.</summary>
public sealed record ProjectFormDto(
    int Id,
    string Name,
    string Description,
    string CreatedTime,
    List<string> EmployeeList,
    string CreatedBy,
    string SalesPerson,
    string Skills,
    string UpdatedBy,
    string ClientName,
    string Notes,
    string ProductionUrl,
    string StageUrl,
    bool InterDepartment,
    int ProjectStatus,
    int IsBilling,
    int HiringStatus,
    string ContractUrl,
    int ClientId,
    int IsActive,
    string InvoiceProjectID,
    string ApplicationDomains,
    List<int> DepartmentIds);

/// <summary>What AddProject / UpdateProject receive (UpdateProjectVM and ProjectViewModel share these).</summary>
public sealed class ProjectInput
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int ClientId { get; set; }
    public string SalesPerson { get; set; }
    public string Skills { get; set; }
    public string ApplicationDomains { get; set; }
    public string Notes { get; set; }
    public string ProductionUrl { get; set; }
    public string StageUrl { get; set; }
    public string ContractUrl { get; set; }
    public int ProjectStatus { get; set; }
    public int IsBilling { get; set; }
    public int HiringStatus { get; set; }
    public bool InterDepartment { get; set; }
    public List<int> DepartmentIds { get; set; }
    public List<string> EmployeeList { get; set; }
}

/// <summary>UpdateProjectStatus { projectId, projectStatus, departmentId }.</summary>
public sealed record ProjectStatusInput(int ProjectId, int ProjectStatus, int? DepartmentId);

/// <summary>GetProjectProductivity.</summary>
public sealed record ProductivityDto(int ProjectID, double TotalUpworkHours, double TotalFixedHours, double TotalOfflineHours, double Productivity);

/// <summary>BillingHistoryResponse { date, billingHours }.</summary>
public sealed record BillingHistoryDto(DateTime Date, double BillingHours);

/// <summary>FileUpload { fileId, FileName }.</summary>
public sealed record DocumentDto(int FileId, string FileName);

public static class ProjectEndpoints
{
    private const long MaxDocumentBytes = 5545728; // the client's own cap (CommonService)
    private static readonly Regex UrlPattern = new(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$");

    public static RouteGroupBuilder MapProjectEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("Project").WithTags("Project").RequireAuthorization();
        g.MapGet("GetProjectStatusList", () => Lists(ProjectLists.ProjectStatuses, false));
        g.MapGet("GeProjectStatusFilter", () => Lists(ProjectLists.ProjectStatuses, true));
        g.MapGet("GetBillingTypeList", () => Lists(ProjectLists.BillingTypes, false));
        g.MapGet("GetBilingTypeFilter", () => Lists(ProjectLists.BillingTypes, true));
        g.MapGet("GetHiringStatusList", () => Lists(ProjectLists.HiringStatuses, false));
        g.MapGet("GetHiringTypeFilter", () => Lists(ProjectLists.HiringStatuses, true));
        g.MapGet("GetApplicationDomains", GetApplicationDomains);
        g.MapGet("GetAllProjects", GetAllProjects);
        g.MapGet("GetProjectByID", GetProjectById);
        g.MapPost("AddProject", AddProject);
        g.MapPut("UpdateProject", UpdateProject);
        g.MapPut("UpdateProjectStatus", UpdateProjectStatus);
        g.MapDelete("DeleteProject", DeleteProject);
        g.MapGet("GetProjectProductivity", GetProjectProductivity);
        g.MapGet("GetProjectBillingHistory", GetProjectBillingHistory);
        g.MapPost("UploadDocument", UploadDocument);
        g.MapGet("GetUploadedDocuments", GetUploadedDocuments);
        g.MapDelete("DeleteDocument", DeleteDocument);
        g.MapGet("GetProjectListByTeamLead", GetProjectListByTeamLead);
        return g;
    }

    private static IResult Lists((int Value, string Text)[] items, bool withAll)
    {
        IEnumerable<ListItemDto> list = items.Select(i => new ListItemDto(i.Value.ToString(), i.Text));
        if (withAll)
        {
            list = list.Prepend(new ListItemDto("0", "All"));
        }

        return Answer.Ok(list.ToList(), "List fetched successfully.");
    }

    private static IResult GetApplicationDomains(Store store)
    {
        lock (store.Gate)
        {
            List<DomainDto> list = store.Data.ProjectDomains
                .OrderBy(d => d.DomainType, StringComparer.OrdinalIgnoreCase)
                .Select(d => new DomainDto(d.Id, d.DomainType))
                .ToList();
            return Answer.Ok(list, "Application domains fetched successfully.");
        }
    }

    private static IResult GetProjectListByTeamLead(string teamLeaderId, int? departmentId, Store store)
    {
        lock (store.Gate)
        {
            List<IdNameDto> list = ProjectsOfLead(store, teamLeaderId, departmentId)
                .OrderBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .Select(p => new IdNameDto(p.Id.ToString(), p.Name))
                .ToList();
            return Answer.Ok(list, list.Count == 0 ? "No projects found." : "Projects fetched successfully.");
        }
    }

    /// <summary>The active projects the team lead is assigned to, of the department (0: any): the team lead's report.</summary>
    public static IEnumerable<StoredProject> ProjectsOfLead(Store store, string teamLeaderId, int? departmentId) =>
        store.Data.Projects.Where(p => p.IsActive == 1 && p.EmployeeList.Contains(teamLeaderId) && (departmentId is not > 0 || p.DepartmentIds.Contains(departmentId.Value)));

    // ----- the list -----

    private static IResult GetAllProjects(
        HttpContext http,
        Store store,
        int? departmentId,
        string teamAdminId,
        int? pageNumber,
        int? pageSize,
        string searchValue,
        string sortColumn,
        string sortOrder,
        int? hiringStatus,
        int? bilingType,
        int? projectStatus,
        string startDate,
        string endDate,
        bool? includeNonBilling)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            IEnumerable<StoredProject> query = VisibleTo(store, me, departmentId);

            if (!string.IsNullOrWhiteSpace(teamAdminId))
            {
                query = query.Where(p => p.EmployeeList.Any(id => id == teamAdminId || store.FindUser(id)?.TeamAdminId == teamAdminId));
            }

            if (includeNonBilling != true)
            {
                query = query.Where(p => p.IsBilling != 3);
            }

            if (projectStatus is > 0) query = query.Where(p => p.ProjectStatus == projectStatus);
            if (hiringStatus is > 0) query = query.Where(p => p.HiringStatus == hiringStatus);
            if (bilingType is > 0) query = query.Where(p => p.IsBilling == bilingType);

            DateTime? from = ParseDate(startDate);
            DateTime? to = ParseDate(endDate);
            if (from != null) query = query.Where(p => p.CreatedTime.Date >= from.Value.Date);
            if (to != null) query = query.Where(p => p.CreatedTime.Date <= to.Value.Date);

            DateTime today = DateTime.Today;
            List<ProjectModelDto> rows = query.Select(p => ToModel(store, p, today)).ToList();

            if (!string.IsNullOrWhiteSpace(searchValue))
            {
                string s = searchValue.Trim();
                rows = rows.Where(r => Has(r.Name, s) || Has(r.ClientName, s) || Has(r.InvoiceProjectID, s) || Has(r.Skills, s)
                    || r.EmployeeList.Any(e => Has(e.EmployeeName, s))).ToList();
            }

            rows = Sort(rows, sortColumn, !string.Equals(sortOrder, "asc", StringComparison.OrdinalIgnoreCase));
            int size = pageSize is > 0 ? pageSize.Value : 50;
            int page = pageNumber is > 0 ? pageNumber.Value : 1;
            var result = new ProjectPageDto(rows.Count, rows.Skip((page - 1) * size).Take(size).ToList());
            return Answer.Ok(result, rows.Count == 0 ? "No projects found." : "Projects fetched successfully.");
        }
    }

    /// <summary>The active projects the user may see (call with Store.Gate held).</summary>
    public static IEnumerable<StoredProject> VisibleTo(Store store, User me, int? departmentId)
    {
        IEnumerable<StoredProject> active = store.Data.Projects.Where(p => p.IsActive == 1);
        if (me == null)
        {
            return Enumerable.Empty<StoredProject>();
        }

        switch (me.Role)
        {
            case Roles.Admin:
                return departmentId is > 0 ? active.Where(p => p.DepartmentIds.Contains(departmentId.Value)) : active;
            case Roles.TeamLead:
            case Roles.Employee:
                return active.Where(p => p.EmployeeList.Contains(me.Id) || p.CreatedBy == me.Id
                    || store.Data.EmployeeStatuses.Any(l => l.ProjectId == p.Id && l.UserId == me.Id));
            default:
                return active.Where(p => p.DepartmentIds.Contains(me.DepartmentId) || p.EmployeeList.Contains(me.Id) || p.CreatedBy == me.Id);
        }
    }

    private static bool Has(string text, string part) => text != null && text.Contains(part, StringComparison.OrdinalIgnoreCase);

    private static List<ProjectModelDto> Sort(List<ProjectModelDto> rows, string column, bool descending)
    {
        Func<ProjectModelDto, object> key = (column ?? string.Empty).ToLowerInvariant() switch
        {
            "name" => r => r.Name?.ToLowerInvariant(),
            "clientname" => r => r.ClientName?.ToLowerInvariant(),
            "invoiceprojectid" => r => r.InvoiceProjectID,
            "15d" => r => r.Last15DaysBilling,
            "profilename" => r => r.Profiles?.ToLowerInvariant(),
            "isbilling" => r => r.IsBilling,
            "hiringstatus" => r => r.HiringStatus,
            _ => r => r.CreatedTime,
        };
        IOrderedEnumerable<ProjectModelDto> sorted = descending ? rows.OrderByDescending(key) : rows.OrderBy(key);
        return sorted.ThenByDescending(r => r.Id).ToList();
    }

    // ----- one project -----

    private static IResult GetProjectById(int? id, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            StoredProject p = Find(store, id ?? 0);
            return p == null ? Answer.GetFail("Project not found.") : Answer.Ok(ToForm(store, p), "Project fetched successfully.");
        }
    }

    private static IResult AddProject(ProjectInput input, HttpContext http, Store store, ILoggerFactory loggers)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            List<string> errors = Check(store, input, null);
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            int id = store.Data.Projects.Select(p => p.Id).DefaultIfEmpty(0).Max() + 1;
            var project = new StoredProject
            {
                Id = id,
                InvoiceProjectID = $"RN-{id:0000}",
                CreatedBy = me?.Id,
                CreatedTime = DateTime.Now,
            };
            Apply(store, project, input, me);
            store.Data.Projects.Add(project);
            loggers.CreateLogger("RenbeNor.Api.Project").LogInformation("Project {Id} '{Name}' added by {User}", id, project.Name, me?.Email);
            return Answer.Ok(id, "Project added successfully.");
        }
    }

    private static IResult UpdateProject(ProjectInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = Find(store, input?.Id ?? 0);
            if (project == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Project not found.");
            }

            List<string> errors = Check(store, input, project);
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            User me = store.CurrentUser(http.User);
            Apply(store, project, input, me);
            project.UpdatedBy = me?.Id;
            return Answer.Ok(project.Id, "Project updated successfully.");
        }
    }

    private static IResult UpdateProjectStatus(ProjectStatusInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = Find(store, input?.ProjectId ?? 0);
            if (project == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Project not found.");
            }

            if (ProjectLists.ProjectStatuses.All(s => s.Value != input.ProjectStatus))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Project status must be Hold, Open, or Complete.");
            }

            project.ProjectStatus = input.ProjectStatus;
            project.UpdatedBy = store.CurrentUser(http.User)?.Id;
            return Answer.Ok(project.Id, "Project status updated successfully.");
        }
    }

    private static IResult DeleteProject(int? id, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = Find(store, id ?? 0);
            if (project == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Project not found.");
            }

            project.IsActive = 0;
            return Answer.Ok(true, "Project deleted successfully.");
        }
    }

    /// <summary>An active project by id (call with Store.Gate held), or null.</summary>
    public static StoredProject Find(Store store, int id) =>
        store.Data.Projects.FirstOrDefault(p => p.Id == id && p.IsActive == 1);

    /// <summary>The reasons a project form is refused; empty when it may be saved.</summary>
    public static List<string> Check(Store store, ProjectInput input, StoredProject existing)
    {
        var errors = new List<string>();
        if (input == null)
        {
            errors.Add("Please send the project.");
            return errors;
        }

        string name = input.Name?.Trim();
        if (string.IsNullOrEmpty(name)) errors.Add("Project name is required");
        else if (store.Data.Projects.Any(p => p.IsActive == 1 && p != existing && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
        {
            errors.Add($"A project named '{name}' already exists.");
        }

        if (string.IsNullOrWhiteSpace(input.Description)) errors.Add("Description is required");
        if (!store.Data.Clients.Any(c => c.Id == input.ClientId && !c.IsDeleted)) errors.Add("Please select a client.");
        if (ProjectLists.ProjectStatuses.All(s => s.Value != input.ProjectStatus)) errors.Add("Project status must be Hold, Open, or Complete.");
        if (ProjectLists.BillingTypes.All(s => s.Value != input.IsBilling)) errors.Add("Select a valid billing type.");
        if (ProjectLists.HiringStatuses.All(s => s.Value != input.HiringStatus)) errors.Add("Select a valid hiring status.");
        if (ProjectLists.ContractHiring.Contains(input.HiringStatus) && string.IsNullOrWhiteSpace(input.ContractUrl)) errors.Add("Contract URL is required.");
        foreach ((string url, string label) in new[] { (input.ProductionUrl, "Production"), (input.StageUrl, "Stage"), (input.ContractUrl, "Contract") })
        {
            if (!string.IsNullOrWhiteSpace(url) && !UrlPattern.IsMatch(url.Trim())) errors.Add($"Invalid {label} Url");
        }

        if (string.IsNullOrWhiteSpace(input.SalesPerson) || store.FindUser(input.SalesPerson) == null) errors.Add("Sales Person is required");
        foreach (string id in input.EmployeeList ?? new())
        {
            if (store.FindUser(id) == null) errors.Add($"Unknown employee {id}.");
        }

        return errors;
    }

    private static void Apply(Store store, StoredProject project, ProjectInput input, User by)
    {
        project.Name = input.Name.Trim();
        project.Description = input.Description;
        project.ClientId = input.ClientId;
        project.SalesPerson = input.SalesPerson;
        project.Skills = input.Skills;
        project.ApplicationDomains = input.ApplicationDomains;
        project.ProductionUrl = Blank(input.ProductionUrl);
        project.StageUrl = Blank(input.StageUrl);
        project.ContractUrl = Blank(input.ContractUrl);
        project.ProjectStatus = input.ProjectStatus;
        project.IsBilling = input.IsBilling;
        project.HiringStatus = input.HiringStatus;
        project.InterDepartment = input.InterDepartment;
        project.EmployeeList = (input.EmployeeList ?? new()).Where(id => !string.IsNullOrEmpty(id)).Distinct().ToList();
        List<int> departments = (input.DepartmentIds ?? new()).Where(d => store.FindDepartment(d) != null).Distinct().ToList();
        if (departments.Count == 0 && by != null)
        {
            departments.Add(by.DepartmentId);
        }

        project.DepartmentIds = departments;
        if (input.Notes != null)
        {
            project.Notes = input.Notes;
        }
    }

    private static string Blank(string value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    // ----- mappings shared with ProjectModule (call with Store.Gate held) -----

    public static ProjectModelDto ToModel(Store store, StoredProject p, DateTime today)
    {
        List<EmployeeStatusEntry> logs = ProjectMath.LogsOf(store, p.Id).ToList();
        string profiles = string.Join(", ", logs.Select(l => ProjectMath.ProfileName(store, l)).Where(n => !string.IsNullOrWhiteSpace(n)).Distinct().OrderBy(n => n));
        return new ProjectModelDto(
            p.Id,
            p.Name,
            p.Description,
            p.CreatedTime,
            store.FindUser(p.SalesPerson)?.UserName,
            p.Skills,
            p.CreatedBy,
            ClientName(store, p.ClientId),
            p.Notes,
            ProjectMath.Sum(logs.Select(l => l.UpworkHours)).ToString("0.00", CultureInfo.InvariantCulture),
            ProjectMath.Sum(logs.Select(l => l.FixedHours)).ToString("0.00", CultureInfo.InvariantCulture),
            ProjectMath.Sum(logs.Select(l => l.OfflineHours)).ToString("0.00", CultureInfo.InvariantCulture),
            p.ProductionUrl,
            p.StageUrl,
            p.ProjectStatus,
            p.IsBilling,
            p.HiringStatus,
            p.ClientId,
            p.InvoiceProjectID,
            p.IsActive,
            store.FindUser(p.CreatedBy)?.UserName,
            p.ApplicationDomains,
            p.ContractUrl,
            ProjectMath.Last15DaysBilling(store, p.Id, today),
            p.EmployeeList.Select(id => new ProjectMemberDto(id, store.FindUser(id)?.UserName)).Where(m => m.EmployeeName != null).ToList(),
            profiles,
            p.DepartmentIds.ToList());
    }

    public static ProjectFormDto ToForm(Store store, StoredProject p) => new(
        p.Id,
        p.Name,
        p.Description,
        p.CreatedTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
        p.EmployeeList.ToList(),
        p.CreatedBy,
        p.SalesPerson,
        p.Skills,
        p.UpdatedBy,
        ClientName(store, p.ClientId),
        p.Notes,
        p.ProductionUrl,
        p.StageUrl,
        p.InterDepartment,
        p.ProjectStatus,
        p.IsBilling,
        p.HiringStatus,
        p.ContractUrl,
        p.ClientId,
        p.IsActive,
        p.InvoiceProjectID,
        p.ApplicationDomains,
        p.DepartmentIds.ToList());

    public static string ClientName(Store store, int clientId) => store.Data.Clients.FirstOrDefault(c => c.Id == clientId)?.Name;

    /// <summary>A date of the query: "yyyy-MM-dd" or the client's DateTime text; empty or unreadable gives null.</summary>
    public static DateTime? ParseDate(string text) =>
        DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) && d > DateTime.MinValue ? d : null;

    // ----- figures -----

    private static IResult GetProjectProductivity(int? projectId, int? departmentId, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = Find(store, projectId ?? 0);
            if (project == null)
            {
                return Answer.GetFail("Project not found.");
            }

            List<EmployeeStatusEntry> logs = ProjectMath.LogsOf(store, project.Id)
                .Where(l => departmentId is not > 0 || store.FindUser(l.UserId)?.DepartmentId == departmentId)
                .ToList();
            if (logs.Count == 0)
            {
                return Answer.GetFail("No work logged on this project by the department.");
            }

            int upwork = logs.Sum(l => ProjectMath.ToMinutes(l.UpworkHours));
            int fixedMinutes = logs.Sum(l => ProjectMath.ToMinutes(l.FixedHours));
            int offline = logs.Sum(l => ProjectMath.ToMinutes(l.OfflineHours));
            int all = upwork + fixedMinutes + offline;
            double productivity = all == 0 ? 0 : Math.Round((upwork + fixedMinutes) * 100.0 / all, 2);
            var result = new ProductivityDto(project.Id, ProjectMath.FromMinutes(upwork), ProjectMath.FromMinutes(fixedMinutes), ProjectMath.FromMinutes(offline), productivity);
            return Answer.Ok(result, "Productivity fetched successfully.");
        }
    }

    private static IResult GetProjectBillingHistory(int? projectId, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = Find(store, projectId ?? 0);
            if (project == null)
            {
                return Answer.GetFail("Project not found.");
            }

            List<BillingHistoryDto> history = ProjectMath.LogsOf(store, project.Id)
                .GroupBy(l => l.Date.Date)
                .Select(g => new BillingHistoryDto(g.Key, ProjectMath.FromMinutes(g.Sum(ProjectMath.BilledMinutes))))
                .Where(h => h.BillingHours > 0)
                .OrderBy(h => h.Date)
                .ToList();
            return Answer.Ok(history, history.Count == 0 ? "No billing history found." : "Billing history fetched successfully.");
        }
    }

    // ----- documents -----

    private static async Task<IResult> UploadDocument(HttpRequest request, Store store)
    {
        if (!request.HasFormContentType)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Please send the document as a form.");
        }

        IFormCollection form = await request.ReadFormAsync();
        int.TryParse(form["ProjectId"].FirstOrDefault(), out int projectId);
        IFormFile file = form.Files.GetFile("File");
        if (file == null || file.Length == 0)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Please choose a file to upload.");
        }

        if (file.Length > MaxDocumentBytes)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "The document must be at most 5 MB.");
        }

        using var ms = new MemoryStream();
        await file.CopyToAsync(ms);
        lock (store.Gate)
        {
            if (Find(store, projectId) == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Project not found.");
            }

            int fileId = store.Data.ProjectDocuments.Select(d => d.FileId).DefaultIfEmpty(0).Max() + 1;
            string fileName = Path.GetFileName(file.FileName);
            var stored = new StoredFile
            {
                Name = $"project-{projectId}-{fileId}{Path.GetExtension(fileName).ToLowerInvariant()}",
                ContentType = FileEndpoints.ContentTypeFor(Path.GetExtension(fileName), file.ContentType),
                Content = ms.ToArray(),
            };
            store.Files[stored.Name] = stored;
            store.Data.ProjectDocuments.Add(new ProjectDocument { FileId = fileId, ProjectId = projectId, FileName = fileName, StoredName = stored.Name });
            return Answer.Ok(fileId, "Document uploaded successfully.");
        }
    }

    private static IResult GetUploadedDocuments(int? projectId, Store store)
    {
        lock (store.Gate)
        {
            List<DocumentDto> list = store.Data.ProjectDocuments
                .Where(d => d.ProjectId == projectId)
                .OrderBy(d => d.FileId)
                .Select(d => new DocumentDto(d.FileId, d.FileName))
                .ToList();
            return Answer.Ok(list, list.Count == 0 ? "No documents found." : "Documents fetched successfully.");
        }
    }

    private static IResult DeleteDocument(int? documentId, int? projectId, Store store)
    {
        lock (store.Gate)
        {
            ProjectDocument doc = store.Data.ProjectDocuments.FirstOrDefault(d => d.FileId == documentId && d.ProjectId == projectId);
            if (doc == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Document not found.");
            }

            store.Data.ProjectDocuments.Remove(doc);
            store.Files.Remove(doc.StoredName);
            return Answer.Ok(true, "Document deleted successfully.");
        }
    }
}
