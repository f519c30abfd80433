// The backend's stand-in for RenbeNor: what the Reports and PerformanceReport areas read, and the
// figures they compute from it.
//
// seed.json key "reports" holds the department's clients, billing (Upwork) profiles, projects and
// their modules, the time entries of each user's daily status, and the attendance marks that are
// not "present" (leave, half day, absent, holiday). Dates of time entries and attendance marks are
// kept relative to the day the stand-in starts ("workdaysAgo": 0 is the last working day up to
// today, 1 the one before ...), so the reports of the current month always have data.
//
// A day's attendance (of the staff who log a daily status: employees and team leads): its mark if
// one is stored; else "P" when the user logged time that day; else nothing on weekends and days to
// come, and "A" on past working days.
using System.Globalization;
using System.Text.Json.Serialization;

namespace RenbeNor.Api;

public sealed partial class SeedData
{
    public ReportsData Reports { get; set; } = new();
}

public sealed class ReportsData
{
    public List<ReportClient> Clients { get; set; } = new();
    public List<ReportProfile> Profiles { get; set; } = new();
    public List<ReportProject> Projects { get; set; } = new();
    public List<ReportModule> Modules { get; set; } = new();
    public List<ReportEntry> Statuses { get; set; } = new();
    public List<ReportAttendanceMark> Attendance { get; set; } = new();
}

public sealed class ReportClient
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int DepartmentId { get; set; }
}

/// <summary>A billing profile (Upwork agency / freelancer ...); ProfileType is the type's name.</summary>
public sealed class ReportProfile
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string ProfileType { get; set; }
}

public sealed class ReportProject
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int ClientId { get; set; }
    public int DepartmentId { get; set; }

    /// <summary>The team lead the project is assigned to.</summary>
    public string TeamLeadId { get; set; }

    public int HiringStatus { get; set; }
    public int BillingType { get; set; }
    public string ContractUrl { get; set; }
    public string ApplicationDomains { get; set; }
    public string Skills { get; set; }
    public DateTime StartDate { get; set; }
}

public sealed class ReportModule
{
    public string Id { get; set; }
    public int ProjectId { get; set; }
    public string Name { get; set; }
    public DateTime Deadline { get; set; }
    public int ApprovedHours { get; set; }

    /// <summary>"Open", "In Progress", "Done" ...</summary>
    public string ModuleStatus { get; set; }

    /// <summary>"Pending", "Paid" ...</summary>
    public string PaymentStatus { get; set; }
}

/// <summary>One line of a user's daily status: hours on a project module through a profile.</summary>
public sealed class ReportEntry
{
    private int workdaysAgo;

    public string UserId { get; set; }

    public int WorkdaysAgo
    {
        get => workdaysAgo;
        set
        {
            workdaysAgo = value;
            Date = ReportDays.Back(value);
        }
    }

    [JsonIgnore]
    public DateTime Date { get; set; }

    public int ProjectId { get; set; }
    public string ModuleId { get; set; }
    public int ProfileId { get; set; }
    public double UpworkHours { get; set; }
    public double FixedHours { get; set; }

    /// <summary>Non-billable hours.</summary>
    public double OfflineHours { get; set; }

    public string Memo { get; set; }

    /// <summary>Upwork and fixed hours together ("hours.minutes").</summary>
    [JsonIgnore]
    public double BillingHours => ReportFigures.Hours(new[] { UpworkHours, FixedHours });
}

/// <summary>An attendance code of MultipleUserAttendanceViewComponent: L, SL, HA, HL, A, H ...</summary>
public sealed class ReportAttendanceMark
{
    private int workdaysAgo;

    public string UserId { get; set; }

    public int WorkdaysAgo
    {
        get => workdaysAgo;
        set
        {
            workdaysAgo = value;
            Date = ReportDays.Back(value);
        }
    }

    [JsonIgnore]
    public DateTime Date { get; set; }

    public string Status { get; set; }
}

public static class ReportDays
{
    /// <summary>The day the stand-in started; relative seed dates count back from it.</summary>
    public static readonly DateTime Start = DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Unspecified);

    public static bool IsWeekend(DateTime day) => day.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday;

    /// <summary>The n-th working day before the last working day up to Start.</summary>
    public static DateTime Back(int n)
    {
        DateTime day = Start;
        while (IsWeekend(day))
        {
            day = day.AddDays(-1);
        }

        for (int i = 0; i < n; i++)
        {
            do
            {
                day = day.AddDays(-1);
            }
            while (IsWeekend(day));
        }

        return day;
    }

    /// <summary>Working days (Monday to Friday) of a month.</summary>
    public static int InMonth(int year, int month) =>
        Enumerable.Range(1, DateTime.DaysInMonth(year, month)).Count(d => !IsWeekend(new DateTime(year, month, d)));
}

/// <summary>The query of a report call, read leniently: empty or unparsable values count as absent.</summary>
public sealed class ReportQuery(IQueryCollection query)
{
    public string Text(string key)
    {
        string value = query[key].ToString().Trim();
        return value.Length == 0 ? null : value;
    }

    public int? Int(string key) => int.TryParse(Text(key), out int value) ? value : null;

    /// <summary>Dates come as yyyy-MM-dd or in the client's default DateTime format (en-US / invariant).</summary>
    public DateTime? Date(string key)
    {
        string text = Text(key);
        if (text == null)
        {
            return null;
        }

        foreach (CultureInfo culture in new[] { CultureInfo.InvariantCulture, CultureInfo.GetCultureInfo("en-US"), CultureInfo.GetCultureInfo("en-GB") })
        {
            if (DateTime.TryParse(text, culture, DateTimeStyles.AllowWhiteSpaces, out DateTime value))
            {
                return value.Date;
            }
        }

        return null;
    }

    /// <summary>A positive page number and size, or null when the call asks for everything.</summary>
    public (int Number, int Size)? Page()
    {
        int? size = Int("PageSize");
        return size is > 0 ? (Math.Max(Int("PageNumber") ?? 1, 1), size.Value) : null;
    }
}

/// <summary>Look-ups and figures shared by the report endpoints (call with Store.Gate held).</summary>
public static class ReportFigures
{
    public static ReportsData Reports(this Store store) => store.Data.Reports ??= new ReportsData();

    /// <summary>Active users of a department other than the admin; only one manager's team when teamAdminId is given.</summary>
    public static List<User> ReportStaff(this Store store, int departmentId, string teamAdminId = null) =>
        store.Users
            .Where(u => u.IsActive == 1 && u.DepartmentId == departmentId && u.Role != Roles.Admin)
            .Where(u => teamAdminId == null || string.Equals(u.TeamAdminId, teamAdminId, StringComparison.OrdinalIgnoreCase))
            .OrderBy(u => u.UserName, StringComparer.OrdinalIgnoreCase)
            .ToList();

    /// <summary>The staff who log a daily status (employees and team leads): whose attendance the reports count.</summary>
    public static List<User> ReportLoggers(this Store store, int departmentId, string teamAdminId = null) =>
        store.ReportStaff(departmentId, teamAdminId).Where(u => u.Role is Roles.Employee or Roles.TeamLead).ToList();

    /// <summary>The users whose manager is the given team lead.</summary>
    public static List<User> ReportTeamOf(this Store store, string teamLeadId) =>
        store.Users
            .Where(u => u.IsActive == 1 && string.Equals(u.TeamAdminId, teamLeadId, StringComparison.OrdinalIgnoreCase))
            .OrderBy(u => u.UserName, StringComparer.OrdinalIgnoreCase)
            .ToList();

    /// <summary>The department asked for, or the caller's own when none (0) is given.</summary>
    public static int DepartmentOf(ReportQuery q, User caller, string key = "DepartmentId") =>
        q.Int(key) is > 0 and int id ? id : caller.DepartmentId;

    public static IEnumerable<ReportEntry> ReportEntries(this Store store, IEnumerable<string> userIds, DateTime? from, DateTime? to)
    {
        var ids = new HashSet<string>(userIds, StringComparer.OrdinalIgnoreCase);
        return store.Reports().Statuses.Where(e => ids.Contains(e.UserId) && InRange(e.Date, from, to));
    }

    public static bool InRange(DateTime day, DateTime? from, DateTime? to) =>
        (from == null || day.Date >= from.Value.Date) && (to == null || day.Date <= to.Value.Date);

    public static ReportProject ReportProjectOf(this Store store, int id) => store.Reports().Projects.FirstOrDefault(p => p.Id == id);

    public static ReportClient ReportClientOf(this Store store, int id) => store.Reports().Clients.FirstOrDefault(c => c.Id == id);

    public static ReportModule ReportModuleOf(this Store store, string id) =>
        store.Reports().Modules.FirstOrDefault(m => string.Equals(m.Id, id, StringComparison.OrdinalIgnoreCase));

    public static ReportProfile ReportProfileOf(this Store store, int id) => store.Reports().Profiles.FirstOrDefault(p => p.Id == id);

    /// <summary>Experience in months: on joining plus the whole months since.</summary>
    public static int ExperienceMonths(User user)
    {
        int months = user.ExperienceOnJoining ?? 0;
        if (user.JoiningDate is DateTime joined && joined <= DateTime.Today)
        {
            months += (DateTime.Today.Year - joined.Year) * 12 + DateTime.Today.Month - joined.Month;
        }

        return months;
    }

    /// <summary>Names of the projects the entries are on, comma-separated, by name.</summary>
    public static string ReportProjectNames(this Store store, IEnumerable<ReportEntry> entries) =>
        string.Join(", ", entries.Select(e => e.ProjectId).Distinct().Select(id => store.ReportProjectOf(id)?.Name).Where(n => n != null).OrderBy(n => n));

    /// <summary>The attendance code of a user's day and the hours logged on it (see the top of this file).</summary>
    public static (string Status, double Hours) ReportDayOf(this Store store, string userId, DateTime day)
    {
        double hours = Hours(store.Reports().Statuses
            .Where(e => string.Equals(e.UserId, userId, StringComparison.OrdinalIgnoreCase) && e.Date == day.Date)
            .SelectMany(e => new[] { e.UpworkHours, e.FixedHours, e.OfflineHours }));
        ReportAttendanceMark mark = store.Reports().Attendance
            .FirstOrDefault(a => string.Equals(a.UserId, userId, StringComparison.OrdinalIgnoreCase) && a.Date == day.Date);
        if (mark != null)
        {
            return (mark.Status, hours);
        }

        if (hours > 0)
        {
            return ("P", hours);
        }

        return ReportDays.IsWeekend(day) || day.Date >= DateTime.Today ? (null, 0) : ("A", 0);
    }

    /// <summary>Rounds to two decimals.</summary>
    public static double Round(double value) => Math.Round(value, 2);

    /// <summary>
    /// Hours are kept as the pages show them, "hours.minutes": 7.30 is seven and a half hours.
    /// These turn them into minutes and back, and add them up.
    /// </summary>
    public static int Minutes(double hours)
    {
        int whole = (int)hours;
        return whole * 60 + (int)Math.Round((hours - whole) * 100);
    }

    public static double Hm(int minutes) => minutes / 60 + minutes % 60 / 100.0;

    public static double Hours(IEnumerable<double> hours) => Hm(hours.Sum(Minutes));

    /// <summary>Sorts by a key chosen by name; unknown names keep the order given.</summary>
    public static IEnumerable<T> SortBy<T>(IEnumerable<T> rows, string column, string order, Dictionary<string, Func<T, object>> keys)
    {
        if (column == null || !keys.TryGetValue(column, out Func<T, object> key))
        {
            return rows;
        }

        return string.Equals(order, "desc", StringComparison.OrdinalIgnoreCase) ? rows.OrderByDescending(key) : rows.OrderBy(key);
    }

    public static List<T> PageOf<T>(IEnumerable<T> rows, (int Number, int Size)? page) =>
        page == null ? rows.ToList() : rows.Skip((page.Value.Number - 1) * page.Value.Size).Take(page.Value.Size).ToList();

    /// <summary>Whether any of the values contains the search text, ignoring case.</summary>
    public static bool Matches(string search, params string[] values) =>
        search == null || values.Any(v => v != null && v.Contains(search, StringComparison.OrdinalIgnoreCase));
}
