// The backend's stand-in for RenbeNor: the SuperAdminDashboard area (the admin's view of every
// department), computed from the users, the status entries and the attendance.
//
//   GET SuperAdminDashboard/GetAllDepartmentProductivity?month&year  (jwt)
//       -> [{ departmentId, departmentName, requiredProductivity (potential hours of the month),
//            currentProductivity (billed hours) }], every department
//   GET SuperAdminDashboard/GetDepartmentWiseOverallDetails  (jwt)
//       -> [{ departmentId, departmentName, workInHand, pendingPayment, totalEmployeeCount,
//            employeeDetails: [{ id, joiningDate, experienceOnJoining, designation }] }], every
//          department; the page adds experienceOnJoining to the years since joining, so it is
//          sent here in whole years.
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

public sealed record DepartmentProductivityDto(int DepartmentId, string DepartmentName, int RequiredProductivity, double CurrentProductivity);

public sealed record DepartmentEmployeeDto(string Id, DateTime? JoiningDate, int? ExperienceOnJoining, string Designation);

public sealed record DepartmentDetailsDto(
    int DepartmentId, string DepartmentName, double WorkInHand, double PendingPayment, int TotalEmployeeCount, List<DepartmentEmployeeDto> EmployeeDetails);

public static class SuperAdminDashboardEndpoints
{
    public static RouteGroupBuilder MapSuperAdminDashboardEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("SuperAdminDashboard").WithTags("SuperAdminDashboard").RequireAuthorization();
        g.MapGet("GetAllDepartmentProductivity", GetAllDepartmentProductivity);
        g.MapGet("GetDepartmentWiseOverallDetails", GetDepartmentWiseOverallDetails);
        return g;
    }

    private static IResult GetAllDepartmentProductivity(int? month, int? year, Store store)
    {
        (DateTime from, DateTime to) = Work.MonthOf(month, year);
        lock (store.Gate)
        {
            List<DepartmentProductivityDto> list = store.Departments.OrderBy(d => d.Id).Select(d =>
            {
                (double billed, double potential) = Work.Productivity(store, Work.Staff(store, d.Id, null), from, to);
                return new DepartmentProductivityDto(d.Id, d.Name, (int)Math.Round(potential), billed);
            }).ToList();
            return Answer.Ok(list, "Productivity fetched successfully.");
        }
    }

    private static IResult GetDepartmentWiseOverallDetails(Store store)
    {
        lock (store.Gate)
        {
            List<DepartmentDetailsDto> list = store.Departments.OrderBy(d => d.Id).Select(d =>
            {
                List<User> staff = Work.Staff(store, d.Id, null);
                (double inHand, double pending) = Work.Pipeline(store, Work.Projects(store, d.Id, null));
                return new DepartmentDetailsDto(d.Id, d.Name, Work.ToHm(inHand), Work.ToHm(pending), staff.Count,
                    staff.Select(u => new DepartmentEmployeeDto(u.Id, u.JoiningDate, (u.ExperienceOnJoining ?? 0) / 12, u.Designation)).ToList());
            }).ToList();
            return Answer.Ok(list, "Departments fetched successfully.");
        }
    }
}
