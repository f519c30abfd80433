// The backend's stand-in for RenbeNor: the UpworkProfile area (billing profiles, UpworkProfileService).
//
//   GET    UpworkProfile/GetAllProfiles?DepartmentId&PageNumber&PageSize&SearchValue&TeamAdminId&SortColumn&SortOrder
//          (jwt) -> { statusCode, message, totalCount, results: [UpWorkProfile] }: the profiles of
//          the department (0/none: every department for Admin, the caller's own for the others)
//          holding SearchValue in the name, description, department or type, sorted by SortColumn
//          (Name, DepartmentName, ProfileType, IsActive; asc unless "desc"), one page of PageSize
//          (none: all). One shape serves both readers: PaginatedUpworkProfile { TotalCount, Results }
//          and UpworkModel { StatusCode, Message, totalCount, results }. Profiles belong to a
//          department, not to a manager, so TeamAdminId selects nothing.
//   GET    UpworkProfile/GetProfileById?id=                        (jwt) -> UpWorkProfile
//   GET    UpworkProfile/GetProfileTypes                           (jwt) -> [ { value, text } ]
//   POST   UpworkProfile/AddProfile        UpWorkProfile           (jwt, Admin/BDM/PM/HOD) -> new id (active)
//   PUT    UpworkProfile/UpdateProfile     UpWorkProfile           (jwt, Admin/BDM/PM/HOD) -> the id
//   PUT    UpworkProfile/UpdateProfileStatusById { profileId, departmentId, isActive } (jwt, Admin/BDM/PM/HOD) -> the id
//   DELETE UpworkProfile/DeleteProfile?id=                         (jwt, Admin/BDM/PM/HOD) -> true
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api
{
    /// <summary>A billing (Upwork) profile of a department.</summary>
    public sealed class UpworkProfile
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int DepartmentId { get; set; }

        /// <summary>The Value of one of SeedData.UpworkProfileTypes.</summary>
        public int ProfileType { get; set; }

        public bool IsActive { get; set; } = true;
    }

    /// <summary>UpworkProfileTypeSelectList { Value, Text }.</summary>
    public sealed class UpworkProfileType
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }

    public sealed partial class SeedData
    {
        public List<UpworkProfile> UpworkProfiles { get; set; } = new();
        public List<UpworkProfileType> UpworkProfileTypes { get; set; } = new();
    }
}

namespace RenbeNor.Api.Endpoints
{
    /// <summary>UpWorkProfile as sent and answered; departmentId is text there.</summary>
    public sealed record UpworkProfileDto(
        int Id,
        string Name,
        string Description,
        string DepartmentId,
        string DepartmentName,
        int ProfileType,
        bool IsActive);

    public sealed record UpworkProfilePage(int StatusCode, string Message, int TotalCount, List<UpworkProfileDto> Results);

    /// <summary>UpworkProfileStatus { profileId, departmentId, isActive }.</summary>
    public sealed record UpworkProfileStatusRequest(int ProfileId, int DepartmentId, bool IsActive);

    public static class UpworkProfileEndpoints
    {
        private static readonly string[] Editors = { Roles.Admin, Roles.BDM, Roles.ProjectManager, Roles.HOD };

        public static RouteGroupBuilder MapUpworkProfileEndpoints(this RouteGroupBuilder api)
        {
            RouteGroupBuilder g = api.MapGroup("UpworkProfile").WithTags("UpworkProfile").RequireAuthorization();
            g.MapGet("GetAllProfiles", GetAllProfiles);
            g.MapGet("GetProfileById", GetProfileById);
            g.MapGet("GetProfileTypes", GetProfileTypes);
            g.MapPost("AddProfile", AddProfile).RequireAuthorization(p => p.RequireRole(Editors));
            g.MapPut("UpdateProfile", UpdateProfile).RequireAuthorization(p => p.RequireRole(Editors));
            g.MapPut("UpdateProfileStatusById", UpdateProfileStatusById).RequireAuthorization(p => p.RequireRole(Editors));
            g.MapDelete("DeleteProfile", DeleteProfile).RequireAuthorization(p => p.RequireRole(Editors));
            return g;
        }

        private static IResult GetAllProfiles(
            string departmentId, string pageNumber, string pageSize, string searchValue,
            string sortColumn, string sortOrder, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                int? department = Number(departmentId) is int d and > 0 ? d : me?.Role == Roles.Admin ? null : me?.DepartmentId;
                List<UpworkProfileDto> rows = store.Data.UpworkProfiles
                    .Where(p => department == null || p.DepartmentId == department)
                    .Select(p => ToDto(store, p))
                    .ToList();
                if (!string.IsNullOrWhiteSpace(searchValue))
                {
                    string s = searchValue.Trim();
                    rows = rows.Where(p => new[] { p.Name, p.Description, p.DepartmentName, TypeText(store, p.ProfileType) }
                        .Any(v => v?.Contains(s, StringComparison.OrdinalIgnoreCase) == true)).ToList();
                }

                Func<UpworkProfileDto, string> key = (sortColumn ?? string.Empty).ToLowerInvariant() switch
                {
                    "departmentname" => p => p.DepartmentName,
                    "profiletype" => p => TypeText(store, p.ProfileType),
                    "isactive" => p => p.IsActive ? "1" : "0",
                    _ => p => p.Name,
                };
                rows = string.Equals(sortOrder, "desc", StringComparison.OrdinalIgnoreCase)
                    ? rows.OrderByDescending(key, StringComparer.OrdinalIgnoreCase).ToList()
                    : rows.OrderBy(key, StringComparer.OrdinalIgnoreCase).ToList();

                int total = rows.Count;
                if (Number(pageSize) is int size and > 0)
                {
                    rows = rows.Skip((Math.Max(Number(pageNumber) ?? 1, 1) - 1) * size).Take(size).ToList();
                }

                string message = total == 0 ? "No upwork profile found." : "Upwork profiles fetched successfully.";
                return Answer.Ok(new UpworkProfilePage(StatusCodes.Status200OK, message, total, rows), message);
            }
        }

        private static IResult GetProfileById(int id, Store store)
        {
            lock (store.Gate)
            {
                UpworkProfile profile = store.Data.UpworkProfiles.FirstOrDefault(p => p.Id == id);
                return profile == null ? Answer.GetFail("Upwork profile not found.") : Answer.Ok(ToDto(store, profile), "Upwork profile fetched successfully.");
            }
        }

        private static IResult GetProfileTypes(Store store)
        {
            lock (store.Gate)
            {
                return Answer.Ok(store.Data.UpworkProfileTypes.ToList(), "Profile types fetched successfully.");
            }
        }

        private static IResult AddProfile(UpworkProfileDto body, Store store)
        {
            lock (store.Gate)
            {
                var profile = new UpworkProfile();
                List<string> errors = Apply(store, profile, body);
                if (errors.Count > 0)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, errors);
                }

                profile.Id = store.Data.UpworkProfiles.Select(p => p.Id).DefaultIfEmpty(0).Max() + 1;
                store.Data.UpworkProfiles.Add(profile);
                return Answer.Ok(profile.Id, "Upwork profile created successfully.");
            }
        }

        private static IResult UpdateProfile(UpworkProfileDto body, Store store)
        {
            lock (store.Gate)
            {
                UpworkProfile profile = store.Data.UpworkProfiles.FirstOrDefault(p => p.Id == (body?.Id ?? 0));
                if (profile == null)
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Upwork profile not found.");
                }

                var changed = new UpworkProfile { Id = profile.Id, IsActive = profile.IsActive };
                List<string> errors = Apply(store, changed, body);
                if (errors.Count > 0)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, errors);
                }

                store.Data.UpworkProfiles[store.Data.UpworkProfiles.IndexOf(profile)] = changed;
                return Answer.Ok(profile.Id, "Upwork profile updated successfully.");
            }
        }

        private static IResult UpdateProfileStatusById(UpworkProfileStatusRequest body, Store store)
        {
            lock (store.Gate)
            {
                UpworkProfile profile = store.Data.UpworkProfiles.FirstOrDefault(p => p.Id == (body?.ProfileId ?? 0));
                if (profile == null)
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Upwork profile not found.");
                }

                profile.IsActive = body.IsActive;
                return Answer.Ok(profile.Id, profile.IsActive ? "Profile is now active." : "Profile is now inactive.");
            }
        }

        private static IResult DeleteProfile(int id, Store store)
        {
            lock (store.Gate)
            {
                int removed = store.Data.UpworkProfiles.RemoveAll(p => p.Id == id);
                return removed == 0
                    ? Answer.Fail(StatusCodes.Status404NotFound, "Upwork profile not found.")
                    : Answer.Ok(true, "Upwork profile deleted successfully.");
            }
        }

        // ----- helpers (Gate held) -----

        /// <summary>A query number; the client sends an empty value for none.</summary>
        private static int? Number(string value) => int.TryParse(value, out int n) ? n : null;

        private static string TypeText(Store store, int value) =>
            store.Data.UpworkProfileTypes.FirstOrDefault(t => t.Value == value)?.Text;

        private static UpworkProfileDto ToDto(Store store, UpworkProfile p) =>
            new(p.Id, p.Name, p.Description, p.DepartmentId.ToString(), store.DepartmentName(p.DepartmentId), p.ProfileType, p.IsActive);

        /// <summary>Checks the sent fields and copies them onto the profile; the messages of what is wrong.</summary>
        private static List<string> Apply(Store store, UpworkProfile profile, UpworkProfileDto body)
        {
            var errors = new List<string>();
            string name = body?.Name?.Trim();
            int.TryParse(body?.DepartmentId, out int departmentId);
            if (string.IsNullOrEmpty(name))
            {
                errors.Add("Profile name is required.");
            }
            else if (store.Data.UpworkProfiles.Any(p => p.Id != profile.Id && p.DepartmentId == departmentId && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                errors.Add($"A profile named '{name}' already exists in this department.");
            }

            if (store.FindDepartment(departmentId) == null)
            {
                errors.Add("Department is required.");
            }

            if (TypeText(store, body?.ProfileType ?? 0) == null)
            {
                errors.Add("Profile type is required.");
            }

            profile.Name = name;
            profile.Description = body?.Description?.Trim();
            profile.DepartmentId = departmentId;
            profile.ProfileType = body?.ProfileType ?? 0;
            return errors;
        }
    }
}
