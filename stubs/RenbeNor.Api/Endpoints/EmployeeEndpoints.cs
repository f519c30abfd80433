// The backend's stand-in for RenbeNor: the Employee area.
//
// This round: the look-up lists the register page needs before anyone is signed in, so both are
// open to anonymous callers.
//   GET Employee/GetDepartmentsList                      -> [ { id, name } ] sorted by name
//   GET Employee/GetDesignationsList?departmentId={id}   -> [ { id, name } ] of that department
//       (its own designations and the common ones), sorted by name; no/0 id: every designation.
// The other Employee/* calls of api-endpoints.md are added here in later rounds.
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>DesignationModel { Id, Name }.</summary>
public sealed record DesignationDto(int Id, string Name);

public static class EmployeeEndpoints
{
    public static RouteGroupBuilder MapEmployeeEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("Employee").WithTags("Employee");
        g.MapGet("GetDepartmentsList", GetDepartmentsList);
        g.MapGet("GetDesignationsList", GetDesignationsList);
        return g;
    }

    private static IResult GetDepartmentsList(Store store)
    {
        lock (store.Gate)
        {
            List<Department> departments = store.Departments
                .OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase)
                .Select(d => new Department { Id = d.Id, Name = d.Name })
                .ToList();
            return departments.Count == 0
                ? Answer.GetFail("Departments not found")
                : Answer.Ok(departments, "Departments fetched successfully.");
        }
    }

    private static IResult GetDesignationsList(int? departmentId, Store store)
    {
        lock (store.Gate)
        {
            IEnumerable<Designation> source;
            if (departmentId is > 0)
            {
                if (store.FindDepartment(departmentId.Value) == null)
                {
                    return Answer.Ok(new List<DesignationDto>(), $"Department {departmentId} not found.");
                }

                source = store.DesignationsOf(departmentId.Value);
            }
            else
            {
                source = store.Designations;
            }

            List<DesignationDto> list = source
                .OrderBy(d => d.Name, StringComparer.OrdinalIgnoreCase)
                .Select(d => new DesignationDto(d.Id, d.Name))
                .ToList();
            return Answer.Ok(list, list.Count == 0 ? "No designations found." : "Designations fetched successfully.");
        }
    }
}
