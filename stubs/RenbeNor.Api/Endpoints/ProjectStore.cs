// The backend's stand-in for RenbeNor: the records of the Project and ProjectModule areas and the
// sums the project pages show.
//
// Seed keys (seed.json): "projects", "projectModules", "projectTechnologies", "projectDomains".
// The work done on a project is the status entries of My Status (employeeStatuses,
// EmployeeStatusStore.cs): billing, the people who worked on it and the chart are computed from them.
// A project's "employeeList" is also who may log a status on it. Uploaded documents live in "projectDocuments" (empty at start) with their bytes
// in Store.Files. A project's client is one of the Client area's "clients" (ClientEndpoints.cs).
//
// Hours follow the client's "hours.minutes" convention (SumDecimalTimes, FormatTime of the details
// page): 1.30 is one hour thirty minutes. Sums are taken in minutes and written back in that form;
// only the list's last-15-days figure is in decimal hours, as the list's own FormatTime reads it.
namespace RenbeNor.Api;

/// <summary>A project: the fields of UpdateProjectVM / ProjectModel the pages send and read.</summary>
public sealed class StoredProject
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int ClientId { get; set; }

    /// <summary>User id of the sales person (the add form's option value).</summary>
    public string SalesPerson { get; set; }

    /// <summary>Comma-separated technology names, as the form joins them.</summary>
    public string Skills { get; set; }

    public string ApplicationDomains { get; set; }
    public string Notes { get; set; }
    public string ProductionUrl { get; set; }
    public string StageUrl { get; set; }
    public string ContractUrl { get; set; }

    /// <summary>1 Hold, 2 Open, 3 Complete (ProjectDetail.GetStatusText).</summary>
    public int ProjectStatus { get; set; }

    /// <summary>Billing type: 1 Fixed, 2 Hourly, 3 Non Billable.</summary>
    public int IsBilling { get; set; }

    /// <summary>Hiring platform: 1 Upwork Freelancer, 2 Upwork Agency (both need a contract), 3 Direct, 4 Referral.</summary>
    public int HiringStatus { get; set; }

    public string InvoiceProjectID { get; set; }
    public int IsActive { get; set; } = 1;
    public bool InterDepartment { get; set; }
    public List<int> DepartmentIds { get; set; } = new();

    /// <summary>Ids of the people assigned to the project (team leads, BDMs, managers).</summary>
    public List<string> EmployeeList { get; set; } = new();

    public string CreatedBy { get; set; }
    public DateTime CreatedTime { get; set; }
    public string UpdatedBy { get; set; }
}

/// <summary>A module of a project (AddProjectModule / ModuleDetails).</summary>
public sealed class StoredModule
{
    public string Id { get; set; }
    public int ProjectId { get; set; }
    public string Name { get; set; }

    /// <summary>The approved hours of the module (the form's "Approved Hours").</summary>
    public int EstimatedHours { get; set; }

    public DateTime ApprovalDate { get; set; }
    public DateTime Deadline { get; set; }

    /// <summary>Texts of ProjectModule/GetPaymentStatusList and GetModuleStatusList.</summary>
    public string PaymentStatus { get; set; }
    public string ModuleStatus { get; set; }

    public string ModuleNotes { get; set; }
    public string ApprovedBy { get; set; }
    public string CreatedBy { get; set; }
    public DateTime? CreatedOn { get; set; }
    public string UpdatedBy { get; set; }
    public DateTime? UpdatedOn { get; set; }
}

/// <summary>A document uploaded to a project (FileUpload { fileId, FileName }).</summary>
public sealed class ProjectDocument
{
    public int FileId { get; set; }
    public int ProjectId { get; set; }
    public string FileName { get; set; }

    /// <summary>Key of the bytes in Store.Files.</summary>
    public string StoredName { get; set; }
}

/// <summary>An application domain offered in the forms (ProjectApplicationDomain).</summary>
public sealed class ProjectDomain
{
    public int Id { get; set; }
    public string DomainType { get; set; }
}

/// <summary>A technology offered in the forms (SelectList { Id, Name }).</summary>
public sealed class ProjectTechnology
{
    public int Id { get; set; }
    public string Name { get; set; }
}

public sealed partial class SeedData
{
    public List<StoredProject> Projects { get; set; } = new();
    public List<StoredModule> ProjectModules { get; set; } = new();
    public List<ProjectDocument> ProjectDocuments { get; set; } = new();
    public List<ProjectDomain> ProjectDomains { get; set; } = new();
    public List<ProjectTechnology> ProjectTechnologies { get; set; } = new();
}

/// <summary>The look-up lists of the project forms: value and text, as ListItemModel.</summary>
public static class ProjectLists
{
    public static readonly (int Value, string Text)[] ProjectStatuses = { (1, "Hold"), (2, "Open"), (3, "Complete") };
    public static readonly (int Value, string Text)[] BillingTypes = { (1, "Fixed"), (2, "Hourly"), (3, "Non Billable") };
    public static readonly (int Value, string Text)[] HiringStatuses = { (1, "Upwork Freelancer"), (2, "Upwork Agency"), (3, "Direct"), (4, "Referral") };
    public static readonly string[] ModuleStatuses = { "Not Started", "In Progress", "On Hold", "Completed" };
    public static readonly string[] PaymentStatuses = { "Pending", "Partially Paid", "Paid" };

    /// <summary>Hiring statuses whose projects need a contract URL.</summary>
    public static readonly int[] ContractHiring = { 1, 2 };
}

/// <summary>Sums of "hours.minutes" values and the project figures computed from the status entries.</summary>
public static class ProjectMath
{
    public static int ToMinutes(double hoursMinutes)
    {
        int hours = (int)hoursMinutes;
        return (hours * 60) + (int)Math.Round((hoursMinutes - hours) * 100);
    }

    public static double FromMinutes(int minutes) => (minutes / 60) + ((minutes % 60) / 100.0);

    public static double Sum(IEnumerable<double> values) => FromMinutes(values.Sum(ToMinutes));

    /// <summary>The name of the entry's billing profile (Billing Profile page), "No Profile" when none.</summary>
    public static string ProfileName(Store store, EmployeeStatusEntry entry) =>
        store.Data.UpworkProfiles.FirstOrDefault(p => p.Id == entry.ProfileId)?.Name ?? "No Profile";

    /// <summary>Billed hours of a log: Upwork and fixed; offline hours are not billed.</summary>
    public static int BilledMinutes(EmployeeStatusEntry log) => ToMinutes(log.UpworkHours) + ToMinutes(log.FixedHours);

    /// <summary>The status entries of a project between two dates (either may be open), call with Store.Gate held.</summary>
    public static IEnumerable<EmployeeStatusEntry> LogsOf(Store store, int projectId, DateTime? from = null, DateTime? to = null)
    {
        return store.Data.EmployeeStatuses.Where(l => l.ProjectId == projectId && !l.MarkAsLeave
            && (from == null || l.Date.Date >= from.Value.Date)
            && (to == null || l.Date.Date <= to.Value.Date));
    }

    /// <summary>
    /// Billed hours of the project in the 15 days up to today (the list's "Last 15 days" column), in
    /// decimal hours, since the list's FormatTime reads 1.5 as "01:30".
    /// </summary>
    public static double Last15DaysBilling(Store store, int projectId, DateTime today) =>
        Math.Round(LogsOf(store, projectId, today.Date.AddDays(-14), today).Sum(BilledMinutes) / 60.0, 2);
}
