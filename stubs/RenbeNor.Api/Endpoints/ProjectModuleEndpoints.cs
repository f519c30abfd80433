// The backend's stand-in for RenbeNor: the ProjectModule area (ProjectDetailService, ProjectService).
// Every route needs a signed-in user (jwt). Dates in the queries come as the client's DateTime text
// (an empty or 01/01/0001 bound is open).
//
//   GET  ProjectModule/GetModuleStatusList, GetPaymentStatusList -> [ { value, text } ] (value = text)
//   GET  ProjectModule/GetProjectBasicDetails?projectId&departmentId -> ProjectModel of the project
//   GET  ProjectModule/GetProjectModuleDetailsByProjectId?ProjectId&StartDate&EndDate[&ModuleStatus=..][&PaymentStatus=..]
//        &PageSize&PageNumber&SearchValue -> { totalCount, results: [ModuleDetails] }, billedHours (Upwork + fixed)
//        and nonBillableHours (offline) summed from the work logs between the dates
//   GET  ProjectModule/GetProjectModule?moduleId                -> ModuleDetails
//   GET  ProjectModule/GetProjectModules?projectId              -> [ { id, name } ] of the project
//   POST ProjectModule/AddProjectModule       AddProjectModule  -> the new module's id
//   PUT  ProjectModule/UpdateProjectModule    ModuleDetails     -> the module's id
//   PUT  ProjectModule/UpdateProjectModulePaymentAndModuleStatus { moduleId, moduleStatus, paymentStatus } -> the id
//   DELETE ProjectModule/DeleteProjectModule?moduleId            -> the id (refused while work is logged on it)
//   GET  ProjectModule/GetProjectEmployeeStatusByProjectId?ProjectId&StartDate&EndDate -> [EmployeeDetails], newest first
//   GET  ProjectModule/GetProjectBillingDetailsByProjectId?ProjectId&StartDate&EndDate -> [BillingDetails] per
//        developer and module
//   GET  ProjectModule/GetNotesByProjectId?projectId            -> the project's notes (text)
//   POST ProjectModule/AddOrUpdateNotesByProjectId { projectId, notes } -> the notes
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>ModuleDetails.</summary>
public sealed record ModuleDto(
    string Id,
    string Name,
    int ProjectId,
    double NonBillableHours,
    int EstimatedHours,
    double BilledHours,
    DateTime ApprovalDate,
    string PaymentStatus,
    string ModuleStatus,
    string ApprovedBy,
    bool IsActive,
    DateTime? CreatedOn,
    DateTime? UpdatedOn,
    string UpdatedBy,
    string CreatedBy,
    DateTime Deadline,
    string ModuleNotes);

/// <summary>ModuleDetailsResponse { totalCount, results }.</summary>
public sealed record ModulePageDto(int TotalCount, List<ModuleDto> Results);

/// <summary>ProjectModules { id, name } (the modules of a project for a status entry).</summary>
public sealed record ModuleNameDto(string Id, string Name);

/// <summary>What AddProjectModule / UpdateProjectModule receive.</summary>
public sealed class ModuleInput
{
    public string Id { get; set; }
    public string Name { get; set; }
    public int ProjectId { get; set; }
    public int EstimatedHours { get; set; }
    public DateTime ApprovalDate { get; set; }
    public DateTime Deadline { get; set; }
    public string PaymentStatus { get; set; }
    public string ModuleStatus { get; set; }
    public string ModuleNotes { get; set; }
}

/// <summary>ModuleStatusUpdate.</summary>
public sealed record ModuleStatusInput(string ModuleId, string ModuleStatus, string PaymentStatus);

/// <summary>EmployeeDetails: one day's work of an employee on the project.</summary>
public sealed record EmployeeWorkDto(
    string ApplicationUsersId,
    string EmployeeName,
    string ProjectName,
    int ProjectId,
    int ClientId,
    string ClientName,
    string ModuleName,
    string ProfileName,
    string Memo,
    double FixedHours,
    double UpworkHours,
    double NonBillableHours,
    DateTime Date,
    string ModuleId);

/// <summary>BillingDetails: a developer's hours on one module.</summary>
public sealed record BillingDto(
    string DeveloperName,
    string ProjectModuleName,
    double UpworkHours,
    double FixedHours,
    double OfflineHours,
    double TotalBilledHours,
    double NonBillableHours);

/// <summary>UpdateProjectNotes { projectId, Notes }.</summary>
public sealed record NotesInput(int ProjectId, string Notes);

public static class ProjectModuleEndpoints
{
    public static RouteGroupBuilder MapProjectModuleEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("ProjectModule").WithTags("ProjectModule").RequireAuthorization();
        g.MapGet("GetModuleStatusList", () => Texts(ProjectLists.ModuleStatuses));
        g.MapGet("GetPaymentStatusList", () => Texts(ProjectLists.PaymentStatuses));
        g.MapGet("GetProjectBasicDetails", GetProjectBasicDetails);
        g.MapGet("GetProjectModuleDetailsByProjectId", GetModules);
        g.MapGet("GetProjectModule", GetModule);
        g.MapGet("GetProjectModules", GetModuleNames);
        g.MapPost("AddProjectModule", AddModule);
        g.MapPut("UpdateProjectModule", UpdateModule);
        g.MapPut("UpdateProjectModulePaymentAndModuleStatus", UpdateModuleStatus);
        g.MapDelete("DeleteProjectModule", DeleteModule);
        g.MapGet("GetProjectEmployeeStatusByProjectId", GetEmployeeStatus);
        g.MapGet("GetProjectBillingDetailsByProjectId", GetBillingDetails);
        g.MapGet("GetNotesByProjectId", GetNotes);
        g.MapPost("AddOrUpdateNotesByProjectId", SaveNotes);
        return g;
    }

    private static IResult Texts(string[] items) =>
        Answer.Ok(items.Select(t => new ListItemDto(t, t)).ToList(), "List fetched successfully.");

    private static IResult GetProjectBasicDetails(int? projectId, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = ProjectEndpoints.Find(store, projectId ?? 0);
            return project == null
                ? Answer.GetFail("Project not found.")
                : Answer.Ok(ProjectEndpoints.ToModel(store, project, DateTime.Today), "Project details fetched successfully.");
        }
    }

    private static IResult GetModules(
        Store store,
        int? projectId,
        string startDate,
        string endDate,
        string[] moduleStatus,
        string[] paymentStatus,
        int? pageSize,
        int? pageNumber,
        string searchValue)
    {
        lock (store.Gate)
        {
            StoredProject project = ProjectEndpoints.Find(store, projectId ?? 0);
            if (project == null)
            {
                return Answer.GetFail("Project not found.");
            }

            DateTime? from = ProjectEndpoints.ParseDate(startDate);
            DateTime? to = ProjectEndpoints.ParseDate(endDate);
            List<string> statuses = (moduleStatus ?? Array.Empty<string>()).Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
            List<string> payments = (paymentStatus ?? Array.Empty<string>()).Where(s => !string.IsNullOrWhiteSpace(s)).ToList();
            IEnumerable<StoredModule> query = store.Data.ProjectModules.Where(m => m.ProjectId == project.Id);
            if (statuses.Count > 0) query = query.Where(m => statuses.Contains(m.ModuleStatus, StringComparer.OrdinalIgnoreCase));
            if (payments.Count > 0) query = query.Where(m => payments.Contains(m.PaymentStatus, StringComparer.OrdinalIgnoreCase));
            if (!string.IsNullOrWhiteSpace(searchValue))
            {
                query = query.Where(m => m.Name.Contains(searchValue.Trim(), StringComparison.OrdinalIgnoreCase));
            }

            List<StoredModule> modules = query.OrderByDescending(m => m.ApprovalDate).ThenBy(m => m.Name).ToList();
            int size = pageSize is > 0 ? pageSize.Value : 50;
            int page = pageNumber is > 0 ? pageNumber.Value : 1;
            List<ModuleDto> results = modules.Skip((page - 1) * size).Take(size).Select(m => ToDto(store, m, from, to)).ToList();
            return Answer.Ok(new ModulePageDto(modules.Count, results), modules.Count == 0 ? "No modules found." : "Modules fetched successfully.");
        }
    }

    private static IResult GetModule(string moduleId, Store store)
    {
        lock (store.Gate)
        {
            StoredModule module = store.Data.ProjectModules.FirstOrDefault(m => m.Id == moduleId);
            return module == null ? Answer.GetFail("Module not found.") : Answer.Ok(ToDto(store, module, null, null), "Module fetched successfully.");
        }
    }

    private static IResult GetModuleNames(int? projectId, Store store)
    {
        lock (store.Gate)
        {
            List<ModuleNameDto> list = store.Data.ProjectModules
                .Where(m => m.ProjectId == projectId)
                .OrderBy(m => m.Name)
                .Select(m => new ModuleNameDto(m.Id, m.Name))
                .ToList();
            return Answer.Ok(list, "Modules fetched successfully.");
        }
    }

    private static IResult AddModule(ModuleInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            List<string> errors = Check(store, input);
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            User me = store.CurrentUser(http.User);
            var module = new StoredModule
            {
                Id = Guid.NewGuid().ToString(),
                ProjectId = input.ProjectId,
                ApprovedBy = me?.Id,
                CreatedBy = me?.Id,
                CreatedOn = DateTime.Now,
            };
            Apply(module, input);
            store.Data.ProjectModules.Add(module);
            return Answer.Ok(module.Id, "Module added successfully.");
        }
    }

    private static IResult UpdateModule(ModuleInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            StoredModule module = store.Data.ProjectModules.FirstOrDefault(m => m.Id == input?.Id);
            if (module == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Module not found.");
            }

            input.ProjectId = module.ProjectId;
            List<string> errors = Check(store, input);
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            Apply(module, input);
            module.UpdatedBy = store.CurrentUser(http.User)?.Id;
            module.UpdatedOn = DateTime.Now;
            return Answer.Ok(module.Id, "Module updated successfully.");
        }
    }

    private static IResult UpdateModuleStatus(ModuleStatusInput input, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            StoredModule module = store.Data.ProjectModules.FirstOrDefault(m => m.Id == input?.ModuleId);
            if (module == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Module not found.");
            }

            string status = Known(ProjectLists.ModuleStatuses, input.ModuleStatus);
            string payment = Known(ProjectLists.PaymentStatuses, input.PaymentStatus);
            if ((input.ModuleStatus != null && status == null) || (input.PaymentStatus != null && payment == null) || (status == null && payment == null))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Please choose a valid module or payment status.");
            }

            module.ModuleStatus = status ?? module.ModuleStatus;
            module.PaymentStatus = payment ?? module.PaymentStatus;
            module.UpdatedBy = store.CurrentUser(http.User)?.Id;
            module.UpdatedOn = DateTime.Now;
            return Answer.Ok(module.Id, "Module status updated successfully.");
        }
    }

    private static IResult DeleteModule(string moduleId, Store store)
    {
        lock (store.Gate)
        {
            StoredModule module = store.Data.ProjectModules.FirstOrDefault(m => m.Id == moduleId);
            if (module == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Module not found.");
            }

            if (store.Data.EmployeeStatuses.Any(l => l.ModuleId == module.Id))
            {
                return Answer.Fail(StatusCodes.Status409Conflict, "Work has been logged on this module, so it cannot be deleted.");
            }

            store.Data.ProjectModules.Remove(module);
            return Answer.Ok(module.Id, "Module deleted successfully.");
        }
    }

    /// <summary>The reasons a module form is refused; empty when it may be saved.</summary>
    public static List<string> Check(Store store, ModuleInput input)
    {
        var errors = new List<string>();
        if (input == null)
        {
            errors.Add("Please send the module.");
            return errors;
        }

        if (ProjectEndpoints.Find(store, input.ProjectId) == null) errors.Add("Project not found.");
        if (string.IsNullOrWhiteSpace(input.Name)) errors.Add("Module name is required");
        if (input.EstimatedHours is < 1 or > 200) errors.Add("Must be non-zero and value must be less then 200");
        if (input.ApprovalDate == default) errors.Add("ApprovalDate is required");
        if (input.Deadline == default) errors.Add("Deadline is required");
        else if (input.Deadline.Date < input.ApprovalDate.Date) errors.Add("The deadline cannot be before the approval date.");
        if (Known(ProjectLists.ModuleStatuses, input.ModuleStatus) == null) errors.Add("ModuleStatus is required");
        if (Known(ProjectLists.PaymentStatuses, input.PaymentStatus) == null) errors.Add("PaymentStatus is required");
        return errors;
    }

    private static string Known(string[] list, string value) =>
        list.FirstOrDefault(s => string.Equals(s, value?.Trim(), StringComparison.OrdinalIgnoreCase));

    private static void Apply(StoredModule module, ModuleInput input)
    {
        module.Name = input.Name.Trim();
        module.EstimatedHours = input.EstimatedHours;
        module.ApprovalDate = input.ApprovalDate.Date;
        module.Deadline = input.Deadline.Date;
        module.ModuleStatus = Known(ProjectLists.ModuleStatuses, input.ModuleStatus);
        module.PaymentStatus = Known(ProjectLists.PaymentStatuses, input.PaymentStatus);
        module.ModuleNotes = input.ModuleNotes;
    }

    private static ModuleDto ToDto(Store store, StoredModule m, DateTime? from, DateTime? to)
    {
        List<EmployeeStatusEntry> logs = ProjectMath.LogsOf(store, m.ProjectId, from, to).Where(l => l.ModuleId == m.Id).ToList();
        return new ModuleDto(
            m.Id,
            m.Name,
            m.ProjectId,
            ProjectMath.Sum(logs.Select(l => l.OfflineHours)),
            m.EstimatedHours,
            ProjectMath.FromMinutes(logs.Sum(ProjectMath.BilledMinutes)),
            m.ApprovalDate,
            m.PaymentStatus,
            m.ModuleStatus,
            store.FindUser(m.ApprovedBy)?.UserName,
            true,
            m.CreatedOn,
            m.UpdatedOn,
            m.UpdatedBy,
            m.CreatedBy,
            m.Deadline,
            m.ModuleNotes);
    }

    // ----- who worked on the project, and the billing -----

    private static IResult GetEmployeeStatus(int? projectId, string startDate, string endDate, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = ProjectEndpoints.Find(store, projectId ?? 0);
            if (project == null)
            {
                return Answer.GetFail("Project not found.");
            }

            string clientName = ProjectEndpoints.ClientName(store, project.ClientId);
            List<EmployeeWorkDto> rows = ProjectMath.LogsOf(store, project.Id, ProjectEndpoints.ParseDate(startDate), ProjectEndpoints.ParseDate(endDate))
                .OrderByDescending(l => l.Date)
                .Select(l => new EmployeeWorkDto(
                    l.UserId,
                    store.FindUser(l.UserId)?.UserName,
                    project.Name,
                    project.Id,
                    project.ClientId,
                    clientName,
                    store.Data.ProjectModules.FirstOrDefault(m => m.Id == l.ModuleId)?.Name,
                    ProjectMath.ProfileName(store, l),
                    l.Memo,
                    l.FixedHours,
                    l.UpworkHours,
                    l.OfflineHours,
                    l.Date,
                    l.ModuleId))
                .ToList();
            return Answer.Ok(rows, rows.Count == 0 ? "No work logged in this period." : "Employee status fetched successfully.");
        }
    }

    private static IResult GetBillingDetails(int? projectId, string startDate, string endDate, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = ProjectEndpoints.Find(store, projectId ?? 0);
            if (project == null)
            {
                return Answer.GetFail("Project not found.");
            }

            List<BillingDto> rows = ProjectMath.LogsOf(store, project.Id, ProjectEndpoints.ParseDate(startDate), ProjectEndpoints.ParseDate(endDate))
                .GroupBy(l => (l.UserId, l.ModuleId))
                .Select(g =>
                {
                    int upwork = g.Sum(l => ProjectMath.ToMinutes(l.UpworkHours));
                    int fixedMinutes = g.Sum(l => ProjectMath.ToMinutes(l.FixedHours));
                    int offline = g.Sum(l => ProjectMath.ToMinutes(l.OfflineHours));
                    return new BillingDto(
                        store.FindUser(g.Key.UserId)?.UserName,
                        store.Data.ProjectModules.FirstOrDefault(m => m.Id == g.Key.ModuleId)?.Name,
                        ProjectMath.FromMinutes(upwork),
                        ProjectMath.FromMinutes(fixedMinutes),
                        ProjectMath.FromMinutes(offline),
                        ProjectMath.FromMinutes(upwork + fixedMinutes),
                        ProjectMath.FromMinutes(offline));
                })
                .OrderBy(b => b.DeveloperName)
                .ThenBy(b => b.ProjectModuleName)
                .ToList();
            return Answer.Ok(rows, rows.Count == 0 ? "No billing in this period." : "Billing details fetched successfully.");
        }
    }

    // ----- notes -----

    private static IResult GetNotes(int? projectId, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = ProjectEndpoints.Find(store, projectId ?? 0);
            return project == null ? Answer.GetFail("Project not found.") : Answer.Ok(project.Notes ?? string.Empty, "Notes fetched successfully.");
        }
    }

    private static IResult SaveNotes(NotesInput input, Store store)
    {
        lock (store.Gate)
        {
            StoredProject project = ProjectEndpoints.Find(store, input?.ProjectId ?? 0);
            if (project == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "Project not found.");
            }

            project.Notes = input.Notes;
            return Answer.Ok(project.Notes ?? string.Empty, "Notes updated successfully.");
        }
    }
}
