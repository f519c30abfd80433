// The backend's stand-in for RenbeNor: how the Reports and PerformanceReport areas read the store,
// and the figures they compute from it.
//
// The reports read the shared records: the clients (ClientEndpoints.cs), billing profiles
// (UpworkProfileEndpoints.cs), projects and modules of the Projects page (ProjectStore.cs), the
// status entries of My Status (employeeStatuses, EmployeeStatusStore.cs) and the attendance marks
// of Team Status (attendanceMarks, TeamStatusEndpoints.cs). Seeded entries and marks may give their
// day as "workdaysAgo": 0 is the last working day up to the day the stand-in starts, 1 the one before ...
//
// A day's attendance (of the staff who log a daily status: employees and team leads) is the code the
// dashboards show (Work.AttendanceCode, EmployeeStatusStore.cs).
using System.Globalization;

namespace RenbeNor.Api;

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

    public static IEnumerable<EmployeeStatusEntry> ReportEntries(this Store store, IEnumerable<string> userIds, DateTime? from, DateTime? to)
    {
        var ids = new HashSet<string>(userIds, StringComparer.OrdinalIgnoreCase);
        return store.Data.EmployeeStatuses.Where(e => !e.MarkAsLeave && ids.Contains(e.UserId) && InRange(e.Date, from, to));
    }

    public static bool InRange(DateTime day, DateTime? from, DateTime? to) =>
        (from == null || day.Date >= from.Value.Date) && (to == null || day.Date <= to.Value.Date);

    public static StoredProject ReportProjectOf(this Store store, int id) => store.Data.Projects.FirstOrDefault(p => p.Id == id);

    public static Client ReportClientOf(this Store store, int id) => store.Data.Clients.FirstOrDefault(c => c.Id == id);

    public static StoredModule ReportModuleOf(this Store store, string id) =>
        store.Data.ProjectModules.FirstOrDefault(m => string.Equals(m.Id, id, StringComparison.OrdinalIgnoreCase));

    public static UpworkProfile ReportProfileOf(this Store store, int? id) => store.Data.UpworkProfiles.FirstOrDefault(p => p.Id == id);

    /// <summary>The name of a billing profile's type (Agency, Freelancer ...).</summary>
    public static string ProfileTypeOf(this Store store, UpworkProfile profile) =>
        store.Data.UpworkProfileTypes.FirstOrDefault(t => t.Value == profile?.ProfileType)?.Text;

    /// <summary>Upwork and fixed hours of an entry together ("hours.minutes").</summary>
    public static double BillingHours(EmployeeStatusEntry e) => Hours(new[] { e.UpworkHours, e.FixedHours });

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
    public static string ReportProjectNames(this Store store, IEnumerable<EmployeeStatusEntry> entries) =>
        string.Join(", ", entries.Select(e => e.ProjectId).Distinct().Select(id => store.ReportProjectOf(id)?.Name).Where(n => n != null).OrderBy(n => n));

    /// <summary>The attendance code of a user's day (Work.AttendanceCode, as on the dashboards) and the hours logged on it.</summary>
    public static (string Status, double Hours) ReportDayOf(this Store store, User user, DateTime day)
    {
        double hours = Hours(Work.EntriesOf(store, user.Id, day, day).SelectMany(e => new[] { e.UpworkHours, e.FixedHours, e.OfflineHours }));
        return (Work.AttendanceCode(store, user, day), hours);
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
