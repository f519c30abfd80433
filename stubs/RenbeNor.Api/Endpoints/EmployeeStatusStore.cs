// The backend's stand-in for RenbeNor: the collections of the status area (the daily status
// entries and the biometric attendance rules) and the figures the dashboards compute from them.
// The entries are the one record of work: every page that shows hours counts them. Their projects,
// modules and billing profiles are those of the Projects page (projects, projectModules,
// ProjectStore.cs) and of the Billing Profile page (upworkProfiles); a profile id of none is "No Profile".
//
// Seed keys owned here: employeeStatuses, attendanceRules. Seeded dates are given as "daysAgo"
// (0 = the day the stand-in starts) or "workdaysAgo" (0 = the last working day up to it), so the
// dashboards of the current month always have data.
//
// Attendance of a day (Work.AttendanceCode): the code a team lead marked on Team Status
// (attendanceMarks, TeamStatusEndpoints.cs); else a leave entry -> "L"; biometric punches of 8 hours
// or more -> "P", of 4 to 8 hours -> "HA", shorter -> "A", a weekend's weekly-off log -> "WO"; no
// punches on a past weekday -> "A"; today without punches and future days have none.
// A day's potential (expected billable) hours are 8 for "P", 4 for "HA", else 0; productivity is
// billed hours (upwork + fixed) / potential hours * 100.
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api;

/// <summary>One status entry of a user and a day (EmployeeStatusModel).</summary>
public sealed class EmployeeStatusEntry
{
    public int Id { get; set; }
    public string UserId { get; set; }
    public DateTime Date { get; set; }

    /// <summary>Seed convenience: the entry's date as days before today.</summary>
    public int? DaysAgo { get => null; set { if (value != null) Date = DateTime.Today.AddDays(-value.Value); } }

    /// <summary>Seed convenience: the entry's date as working days before the last one (ReportDays.Back).</summary>
    public int? WorkdaysAgo { get => null; set { if (value != null) Date = ReportDays.Back(value.Value); } }

    public int ProjectId { get; set; }
    public string ModuleId { get; set; }
    public int? ProfileId { get; set; }
    public string Memo { get; set; }
    public double UpworkHours { get; set; }
    public double FixedHours { get; set; }
    public double OfflineHours { get; set; }
    public bool IsSVNUpdated { get; set; }
    public bool UpdatedClient { get; set; }
    public bool MarkAsLeave { get; set; }

    /// <summary>Billed hours (upwork + fixed) in hours; the hour fields hold the client's h.mm numbers.</summary>
    public double BilledHours => Work.FromHm(UpworkHours) + Work.FromHm(FixedHours);

    public double TotalHours => BilledHours + Work.FromHm(OfflineHours);
}

/// <summary>
/// A user's biometric punches: on each weekday of the last SinceDaysAgo days the user comes in at
/// InTime and stays Hours hours, except the days listed as absent (no punch) or half (half the hours),
/// given as working days before the last one (as the seed's "workdaysAgo", so they never fall on a
/// weekend). Every user's past weekends are logged as weekly off ("WO", no punch).
/// </summary>
public sealed class AttendanceRule
{
    public string UserId { get; set; }
    public string InTime { get; set; } = "09:30";
    public double Hours { get; set; } = 9;
    public int SinceDaysAgo { get; set; } = 120;
    public List<int> AbsentWorkdaysAgo { get; set; } = new();
    public List<int> HalfWorkdaysAgo { get; set; } = new();
}

/// <summary>A day's biometric log (GetBioMatricAttendanceLogsResponse).</summary>
public sealed record BiometricLog(
    string EmployeeCode, DateTime AttendanceDate, string Status, string StatusCode, int Duration,
    DateTime InTime, DateTime OutTime, string PunchRecords, string EmployeeName);

public sealed partial class SeedData
{
    public List<EmployeeStatusEntry> EmployeeStatuses { get; set; } = new();
    public List<AttendanceRule> AttendanceRules { get; set; } = new();
}

/// <summary>The figures the status pages and the dashboards compute (call with Store.Gate held).</summary>
public static class Work
{
    public const double FullDayHours = 8;

    public static IEnumerable<EmployeeStatusEntry> EntriesOf(Store store, string userId, DateTime from, DateTime to) =>
        store.Data.EmployeeStatuses.Where(s => s.UserId == userId && s.Date >= from.Date && s.Date <= to.Date);

    /// <summary>The user's punches of a day, or null.</summary>
    public static BiometricLog Biometric(Store store, User user, DateTime day)
    {
        day = day.Date;
        AttendanceRule rule = store.Data.AttendanceRules.FirstOrDefault(r => r.UserId == user.Id);
        int daysAgo = (DateTime.Today - day).Days;
        if (daysAgo >= 0 && IsWeekend(day))
        {
            return new BiometricLog(user.EmployeeNumber, day, "Weekly Off", "WO", 0, day, day, string.Empty, user.UserName);
        }

        if (rule == null || daysAgo < 0 || daysAgo > rule.SinceDaysAgo || rule.AbsentWorkdaysAgo.Any(n => ReportDays.Back(n) == day))
        {
            return null;
        }

        double hours = rule.HalfWorkdaysAgo.Any(n => ReportDays.Back(n) == day) ? rule.Hours / 2 : rule.Hours;
        DateTime inTime = day.Add(TimeSpan.TryParse(rule.InTime, out TimeSpan t) ? t : TimeSpan.FromHours(9.5));
        DateTime outTime = inTime.AddHours(hours);
        int minutes = (int)Math.Round(hours * 60);
        string code = minutes >= FullDayHours * 60 ? "P" : minutes >= FullDayHours * 30 ? "HA" : "A";
        string status = code == "P" ? "Present" : code == "HA" ? "Half Day" : "Absent";
        return new BiometricLog(user.EmployeeNumber, day, status, code, minutes, inTime, outTime,
            $"{inTime:HH:mm}:in(Main Gate),{outTime:HH:mm}:out(Main Gate)", user.UserName);
    }

    /// <summary>The day's attendance code (see the file's head), or null when there is none yet.</summary>
    public static string AttendanceCode(Store store, User user, DateTime day)
    {
        day = day.Date;
        if (day > DateTime.Today)
        {
            return null;
        }

        AttendanceMark mark = store.Data.AttendanceMarks.FirstOrDefault(a => a.UserId == user.Id && a.Date == day);
        if (mark != null)
        {
            return mark.Code;
        }

        if (store.Data.EmployeeStatuses.Any(s => s.UserId == user.Id && s.Date == day && s.MarkAsLeave))
        {
            return "L";
        }

        BiometricLog log = Biometric(store, user, day);
        if (log != null)
        {
            return log.StatusCode;
        }

        return day < DateTime.Today ? "A" : null;
    }

    public static double PotentialHours(string attendanceCode) =>
        attendanceCode switch { "P" => FullDayHours, "HA" => FullDayHours / 2, _ => 0 };

    /// <summary>Billed and potential hours of users over a period (days up to today).</summary>
    public static (double Billed, double Potential) Productivity(Store store, IEnumerable<User> users, DateTime from, DateTime to)
    {
        double billed = 0, potential = 0;
        DateTime last = to.Date > DateTime.Today ? DateTime.Today : to.Date;
        foreach (User user in users)
        {
            billed += EntriesOf(store, user.Id, from, last).Sum(s => s.BilledHours);
            for (DateTime day = from.Date; day <= last; day = day.AddDays(1))
            {
                potential += PotentialHours(AttendanceCode(store, user, day));
            }
        }

        return (Math.Round(billed, 2), potential);
    }

    public static double Percentage(double billed, double potential) =>
        potential > 0 ? Math.Round(billed / potential * 100, 2) : 0;

    public static (DateTime From, DateTime To) MonthOf(int? month, int? year)
    {
        var first = new DateTime(year is > 0 ? year.Value : DateTime.Today.Year, month is >= 1 and <= 12 ? month.Value : DateTime.Today.Month, 1);
        return (first, first.AddMonths(1).AddDays(-1));
    }

    /// <summary>Hours billed on a module so far, by everyone.</summary>
    public static double BilledOnModule(Store store, string moduleId) =>
        store.Data.EmployeeStatuses.Where(s => s.ModuleId == moduleId).Sum(s => s.BilledHours);

    /// <summary>
    /// Work in hand: estimated hours not yet billed on the open modules; pending payment: hours
    /// billed on modules not yet paid; both over the given projects.
    /// </summary>
    public static (double WorkInHand, double PendingPayment) Pipeline(Store store, IEnumerable<StoredProject> projects)
    {
        HashSet<int> ids = projects.Select(p => p.Id).ToHashSet();
        List<StoredModule> modules = store.Data.ProjectModules.Where(m => ids.Contains(m.ProjectId)).ToList();
        double inHand = modules.Where(m => m.ModuleStatus != "Completed")
            .Sum(m => Math.Max(0, m.EstimatedHours - BilledOnModule(store, m.Id)));
        double pending = modules.Where(m => m.PaymentStatus != "Paid").Sum(m => BilledOnModule(store, m.Id));
        return (Math.Round(inHand, 2), Math.Round(pending, 2));
    }

    /// <summary>Active users of a department, or of every department when it is null.</summary>
    public static IEnumerable<User> ActiveUsers(Store store, int? departmentId) =>
        store.Users.Where(u => u.IsActive == 1 && (departmentId == null || u.DepartmentId == departmentId));

    /// <summary>The users who report to the manager, directly or through others.</summary>
    public static List<User> Reports(Store store, string managerId)
    {
        var found = new List<User>();
        var queue = new Queue<string>(new[] { managerId });
        while (queue.Count > 0)
        {
            string id = queue.Dequeue();
            foreach (User u in store.Users.Where(u => u.TeamAdminId == id && u.IsActive == 1 && !found.Contains(u)))
            {
                found.Add(u);
                queue.Enqueue(u.Id);
            }
        }

        return found;
    }

    /// <summary>The team leads of a department, only those under the manager when one is given.</summary>
    public static List<User> TeamLeads(Store store, int? departmentId, string managerId)
    {
        IEnumerable<User> leads = ActiveUsers(store, departmentId).Where(u => u.Role == Roles.TeamLead);
        if (!string.IsNullOrEmpty(managerId))
        {
            List<User> under = Reports(store, managerId);
            leads = leads.Where(under.Contains);
        }

        return leads.OrderBy(u => u.UserName, StringComparer.OrdinalIgnoreCase).ToList();
    }

    public static List<User> TeamOf(Store store, string teamLeadId) =>
        store.Users.Where(u => u.TeamAdminId == teamLeadId && u.IsActive == 1)
            .OrderBy(u => u.UserName, StringComparer.OrdinalIgnoreCase).ToList();

    /// <summary>
    /// Everyone a manager's figures cover: the department's active users but the admins, only
    /// those under the manager when one is given.
    /// </summary>
    public static List<User> Staff(Store store, int? departmentId, string managerId)
    {
        IEnumerable<User> staff = ActiveUsers(store, departmentId).Where(u => u.Role != Roles.Admin);
        if (!string.IsNullOrEmpty(managerId))
        {
            List<User> under = Reports(store, managerId);
            staff = staff.Where(under.Contains);
        }

        return staff.ToList();
    }

    /// <summary>A department's active projects, only those of teams under the manager when one is given.</summary>
    public static List<StoredProject> Projects(Store store, int? departmentId, string managerId)
    {
        IEnumerable<StoredProject> projects = store.Data.Projects.Where(p => p.IsActive == 1 && (departmentId == null || p.DepartmentIds.Contains(departmentId.Value)));
        if (!string.IsNullOrEmpty(managerId))
        {
            HashSet<string> leads = Reports(store, managerId).Select(u => u.Id).Append(managerId).ToHashSet();
            projects = projects.Where(p => p.EmployeeList.Any(leads.Contains));
        }

        return projects.ToList();
    }

    /// <summary>
    /// The client writes hours as h.mm numbers ("02:30" is sent as 2.30); these turn them into hours
    /// (2.5) for sums and back (2.5 -> 2.30) for the answers the client reads as h.mm.
    /// </summary>
    public static double FromHm(double hm)
    {
        double whole = Math.Floor(hm);
        return whole + Math.Round((hm - whole) * 100) / 60;
    }

    public static double ToHm(double hours)
    {
        int minutes = (int)Math.Round(hours * 60);
        return minutes / 60 + minutes % 60 / 100.0;
    }

    public static bool IsWeekend(DateTime day) => day.DayOfWeek is DayOfWeek.Saturday or DayOfWeek.Sunday;

    /// <summary>
    /// A date as the client sends it: ISO ("2025-05-01"), DateTime.ToString() of the browser's
    /// culture (en-US "5/1/2025 12:00:00 AM") or ToShortDateString() ("5/1/2025").
    /// </summary>
    public static DateTime? ParseDate(string text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        return DateTime.TryParse(text.Trim(), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out DateTime d)
            ? d.Date
            : null;
    }
}
