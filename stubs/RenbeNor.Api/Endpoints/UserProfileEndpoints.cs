// The backend's stand-in for RenbeNor: the UserProfile area.
//
//   GET UserProfile/GetUserDetails  (jwt) -> UserDetails { userProfile: {...}, userBadges: [...] }
//       of the signed-in user (UserProfileService.GetUserProfileAsync). App.razor.cs reads
//       userProfile.canEditStatus, TopBar the capitals of userProfile.userName, My profile the
//       rest (isActive 1/0, manager = the manager's name, skills comma-separated, departmentId ...).
// My profile (jwt, always the signed-in user's own records unless said otherwise):
//   GET UserProfile/GetUserProfileById               -> ProfileVM (joiningDate as MM/dd/yyyy text)
//   PUT UserProfile/UpdateProfile (form: ProfileVM fields, optional ProfileImage file) -> ProfileVM;
//       Id may name someone the caller manages; a designation of another role is for managers only
//   PUT UserProfile/UpdateProfileImage (form: Id, ProfileImage file) -> { id }
//   PUT UserProfile/UpdateUserEmail { email }        -> the new email
//   GET UserProfile/GetTechnologyList                -> [ { id, name } ] by name (ProjectStore's technologies,
//       which the project forms offer too)
//   GET UserProfile/GetUserTools, GetUserProjects    -> [ UserTool ], [ UserWorkedProject ]
//   GET UserProfile/GetUserToolsById?id, GetUserProjectsById?id -> one of them
//   POST UserProfile/AddUserTool, AddUserWorkedProject; PUT UpdateUserTool, UpdateUserWorkedProject
//       -> the stored record; DELETE DeleteUserTool?userToolId, DeleteUserWorkedProject?userProjectID -> true
// Another user's profile (UserProfileService, though under EmployeeStatus/):
//   GET EmployeeStatus/GetEmployeeStatusByManager?Month&Year&EmployeeId&departmentId -> [ GetEmployeeStatus ]
//       the employee's status entries of that month, newest first; for the employee and who manages them
using System.Globalization;
using System.Text.RegularExpressions;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

/// <summary>The fields of UserProfiles that the pages read.</summary>
public sealed record UserProfileDto(
    string Id,
    string FirstName,
    string LastName,
    string UserName,
    string Email,
    string PhoneNumber,
    string SkypeMail,
    int DepartmentId,
    string DepartmentName,
    string Designation,
    string Role,
    string Skills,
    string EmployeeNumber,
    string Address,
    DateTime? JoiningDate,
    int? ExperienceOnJoining,
    string ProfileImage,
    int IsActive,
    string TeamAdminId,
    string Manager,
    bool CanEditStatus);

/// <summary>UserBadge / UserBadgeViewModel; badgeImage is base64 PNG without the data: prefix.</summary>
public sealed record UserBadgeDto(
    int Id,
    int BadgeId,
    string BadgeName,
    string BadgeImage,
    string BadgeDescription,
    DateTime DateReceived,
    string SubmittedBy,
    string SubmittedByName);

/// <summary>UserDetails { UserProfile, UserBadges }.</summary>
public sealed record UserDetailsDto(UserProfileDto UserProfile, List<UserBadgeDto> UserBadges);

/// <summary>ProfileVM, the edit form of My profile (no image bytes).</summary>
public sealed record ProfileDto(
    string Id,
    string FirstName,
    string LastName,
    string Email,
    string SkypeMail,
    string DepartmentId,
    string ProfileImage,
    string DepartmentName,
    string Designation,
    string Skills,
    string JoiningDate,
    string PhoneNumber,
    string EmployeeNumber,
    string Address,
    int? ExperienceOnJoining);

/// <summary>GetEmployeeStatus: one status entry as another user's profile lists it.</summary>
public sealed record ProfileStatusDto(
    DateTime Date, string Name, string ProjectName, string ClientName, string ModuleName, string ProfileName, string Memo,
    double UpworkHours, double FixedHours, double OfflineHours, DateTime StatusSubmitDate, int ProfileID);

/// <summary>UpdateProfileImage without the file.</summary>
public sealed record ProfileImageDto(string Id);

public sealed record UpdateEmailRequest(string Email);

public static class UserProfileEndpoints
{
    public static RouteGroupBuilder MapUserProfileEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("UserProfile").WithTags("UserProfile");
        g.MapGet("GetUserDetails", GetUserDetails).RequireAuthorization();
        g.MapGet("GetUserProfileById", GetUserProfileById).RequireAuthorization();
        g.MapPut("UpdateProfile", UpdateProfile).RequireAuthorization();
        g.MapPut("UpdateProfileImage", UpdateProfileImage).RequireAuthorization();
        g.MapPut("UpdateUserEmail", UpdateUserEmail).RequireAuthorization();
        g.MapGet("GetTechnologyList", GetTechnologyList).RequireAuthorization();
        g.MapGet("GetUserTools", GetUserTools).RequireAuthorization();
        g.MapGet("GetUserToolsById", GetUserToolById).RequireAuthorization();
        g.MapPost("AddUserTool", AddUserTool).RequireAuthorization();
        g.MapPut("UpdateUserTool", UpdateUserTool).RequireAuthorization();
        g.MapDelete("DeleteUserTool", DeleteUserTool).RequireAuthorization();
        g.MapGet("GetUserProjects", GetUserProjects).RequireAuthorization();
        g.MapGet("GetUserProjectsById", GetUserProjectById).RequireAuthorization();
        g.MapPost("AddUserWorkedProject", AddUserWorkedProject).RequireAuthorization();
        g.MapPut("UpdateUserWorkedProject", UpdateUserWorkedProject).RequireAuthorization();
        g.MapDelete("DeleteUserWorkedProject", DeleteUserWorkedProject).RequireAuthorization();
        api.MapGet("EmployeeStatus/GetEmployeeStatusByManager", GetEmployeeStatusByManager).WithTags("UserProfile").RequireAuthorization();
        return g;
    }

    private static IResult GetUserDetails(HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            if (me == null)
            {
                return Answer.GetFail("No user details found");
            }

            return Answer.Ok(ToDetails(store, me), "User details fetched successfully.");
        }
    }

    // ----- mappings shared with other areas (call with Store.Gate held) -----

    public static UserDetailsDto ToDetails(Store store, User user) =>
        new(ToProfile(store, user), BadgesOf(store, user.Id));

    public static UserProfileDto ToProfile(Store store, User user)
    {
        User manager = store.FindUser(user.TeamAdminId);
        return new UserProfileDto(
            user.Id,
            user.FirstName,
            user.LastName,
            user.UserName,
            user.Email,
            user.PhoneNumber,
            user.SkypeMail,
            user.DepartmentId,
            store.DepartmentName(user.DepartmentId),
            user.Designation,
            user.Role,
            user.Skills,
            user.EmployeeNumber,
            user.Address,
            user.JoiningDate,
            user.ExperienceOnJoining,
            user.ProfileImage,
            user.IsActive,
            user.TeamAdminId,
            manager?.UserName,
            user.CanEditStatus);
    }

    /// <summary>The user's awards, newest first.</summary>
    public static List<UserBadgeDto> BadgesOf(Store store, string userId) =>
        store.UserBadges
            .Where(b => b.UserId == userId)
            .OrderByDescending(b => b.DateReceived)
            .Select(b =>
            {
                Badge badge = store.Badges.FirstOrDefault(x => x.Id == b.BadgeId);
                User by = store.FindUser(b.SubmittedBy);
                return new UserBadgeDto(b.Id, b.BadgeId, badge?.Name, badge?.Base64Image, b.BadgeDescription, b.DateReceived, b.SubmittedBy, by?.UserName);
            })
            .ToList();

    // ----- my profile -----

    private const long MaxImageBytes = 5545728; // the client's own cap (UserProfileService)
    private const string UrlPattern = @"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$";

    public static ProfileDto ToProfileVm(Store store, User u) => new(
        u.Id, u.FirstName, u.LastName, u.Email, u.SkypeMail, u.DepartmentId.ToString(CultureInfo.InvariantCulture), u.ProfileImage,
        store.DepartmentName(u.DepartmentId), u.Designation, u.Skills, u.JoiningDate?.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
        u.PhoneNumber, u.EmployeeNumber, u.Address, u.ExperienceOnJoining);

    /// <summary>The user's worked projects, oldest first, each with the project's name (call with Gate held).</summary>
    public static List<UserWorkedProject> WorkedProjectsOf(Store store, string userId) =>
        store.Data.UserWorkedProjects.Where(p => p.ApplicationUsersId == userId).OrderBy(p => p.Id).ToList();

    private static IResult GetUserProfileById(HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            return Answer.Ok(ToProfileVm(store, me), "User profile fetched successfully.");
        }
    }

    private static async Task<IResult> UpdateProfile(HttpRequest request, HttpContext http, Store store)
    {
        if (!request.HasFormContentType)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Please send the profile as a form.");
        }

        IFormCollection form = await request.ReadFormAsync();
        string Field(string name) => form.TryGetValue(name, out var v) && !string.IsNullOrWhiteSpace(v.FirstOrDefault()) ? v.FirstOrDefault().Trim() : null;
        (byte[] image, string imageName, string imageError) = await ReadImageAsync(form.Files.GetFile("ProfileImage"));

        var errors = new List<string>();
        if (imageError != null) errors.Add(imageError);
        string firstName = Field("FirstName"), lastName = Field("LastName"), email = Field("Email"), phone = Field("PhoneNumber");
        string skype = Field("SkypeMail"), designationName = Field("Designation"), employeeNumber = Field("EmployeeNumber");
        if (firstName == null) errors.Add("First name is required");
        if (lastName == null) errors.Add("Last name is required");
        if (email == null || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) errors.Add("Please enter a valid email address");
        if (phone == null || !Regex.IsMatch(phone, @"^\d{10,13}$")) errors.Add("Please enter a valid phone number");
        if (skype != null && !skype.StartsWith("live:", StringComparison.Ordinal)) errors.Add("Invalid Skype ID. A valid Skype ID must start with 'live:'");
        DateTime? joiningDate = ParseDate(Field("JoiningDate"));
        if (joiningDate == null) errors.Add("Joining date is required");
        int? experience = int.TryParse(Field("ExperienceOnJoining"), out int months) ? months : null;
        if (experience is < 0) errors.Add("Total experience cannot be negative");

        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User target = Field("Id") is string id ? store.FindUser(id) : me;
            if (target == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "User not found.");
            }

            bool self = target.Id == me.Id;
            if (!self && !EmployeeEndpoints.CanManage(store, me, target))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not change this profile.");
            }

            int departmentId = int.TryParse(Field("DepartmentId"), out int d) && store.FindDepartment(d) != null ? d : target.DepartmentId;
            Designation designation = designationName == null ? null
                : store.DesignationsOf(departmentId).FirstOrDefault(x => string.Equals(x.Name, designationName, StringComparison.OrdinalIgnoreCase));
            if (designationName != null && designation == null) errors.Add($"The designation '{designationName}' does not belong to the department.");
            else if (designation != null && designation.Role != target.Role && (self || designation.Role == Roles.Admin)) errors.Add("Only a manager can move you to a designation of another role.");
            if (email != null && store.Users.Any(u => u.Id != target.Id && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase))) errors.Add("This email is already registered.");
            if (employeeNumber != null && store.Users.Any(u => u.Id != target.Id && string.Equals(u.EmployeeNumber, employeeNumber, StringComparison.OrdinalIgnoreCase))) errors.Add("This employee number is already in use.");
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            target.FirstName = firstName;
            target.LastName = lastName;
            target.Email = email;
            target.PhoneNumber = phone;
            target.SkypeMail = skype;
            target.DepartmentId = departmentId;
            target.Skills = Field("Skills");
            target.JoiningDate = joiningDate.Value.Date;
            target.EmployeeNumber = employeeNumber ?? target.EmployeeNumber;
            target.Address = Field("Address");
            target.ExperienceOnJoining = experience ?? target.ExperienceOnJoining;
            if (designation != null)
            {
                target.Designation = designation.Name;
                target.Role = designation.Role;
            }

            if (image != null)
            {
                SaveImage(store, target, image, imageName);
            }

            return Answer.Ok(ToProfileVm(store, target), "Profile updated successfully.");
        }
    }

    private static async Task<IResult> UpdateProfileImage(HttpRequest request, HttpContext http, Store store)
    {
        if (!request.HasFormContentType)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Please send the image as a form.");
        }

        IFormCollection form = await request.ReadFormAsync();
        (byte[] image, string imageName, string imageError) = await ReadImageAsync(form.Files.GetFile("ProfileImage"));
        if (imageError != null || image == null)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, imageError ?? "Please choose an image.");
        }

        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            string id = form.TryGetValue("Id", out var v) ? v.FirstOrDefault() : null;
            User target = string.IsNullOrWhiteSpace(id) ? me : store.FindUser(id.Trim());
            if (target == null || target.Id != me.Id && !EmployeeEndpoints.CanManage(store, me, target))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not change this profile image.");
            }

            SaveImage(store, target, image, imageName);
            return Answer.Ok(new ProfileImageDto(target.Id), "Profile image updated successfully.");
        }
    }

    private static IResult UpdateUserEmail(UpdateEmailRequest req, HttpContext http, Store store)
    {
        string email = req?.Email?.Trim();
        if (string.IsNullOrEmpty(email) || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Please enter a valid email address");
        }

        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            if (store.Users.Any(u => u.Id != me.Id && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)))
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "This email is already registered.");
            }

            me.Email = email;
            return Answer.Ok(email, "Email updated successfully.");
        }
    }

    private static IResult GetTechnologyList(Store store)
    {
        lock (store.Gate)
        {
            return Answer.Ok(store.Data.ProjectTechnologies.OrderBy(t => t.Name, StringComparer.OrdinalIgnoreCase).ToList(), "Technologies fetched successfully.");
        }
    }

    private static IResult GetUserTools(HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            string me = http.User.UserId();
            return Answer.Ok(store.Data.UserTools.Where(t => t.ApplicationUsersId == me).OrderBy(t => t.Id).ToList(), "Tools fetched successfully.");
        }
    }

    private static IResult GetUserToolById(int id, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            UserTool tool = store.Data.UserTools.FirstOrDefault(t => t.Id == id && t.ApplicationUsersId == http.User.UserId());
            return tool == null ? Answer.GetFail("No user tool found") : Answer.Ok(tool, "Tool fetched successfully.");
        }
    }

    private static List<string> CheckTool(Store store, UserTool tool)
    {
        var errors = new List<string>();
        if (string.IsNullOrWhiteSpace(tool?.Description)) errors.Add("The Description field is required.");
        else if (tool.Description.Length > 1000) errors.Add("Description length can't exceed 1000 characters");
        if (!int.TryParse(tool?.Technology, out int techId) || store.Data.ProjectTechnologies.All(t => t.Id != techId)) errors.Add("Please choose a technology.");
        if (!string.IsNullOrWhiteSpace(tool?.NetworkUrl) && !Regex.IsMatch(tool.NetworkUrl.Trim(), UrlPattern)) errors.Add("Invalid Network URL.");
        if (!string.IsNullOrWhiteSpace(tool?.LocalUrl) && !Regex.IsMatch(tool.LocalUrl.Trim(), UrlPattern)) errors.Add("Invalid Local URL.");
        return errors;
    }

    private static IResult AddUserTool(UserTool req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            List<string> errors = CheckTool(store, req);
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            var tool = new UserTool
            {
                Id = store.Data.UserTools.Select(t => t.Id).DefaultIfEmpty(0).Max() + 1,
                Description = req.Description.Trim(),
                NetworkUrl = req.NetworkUrl?.Trim(),
                LocalUrl = req.LocalUrl?.Trim(),
                Technology = req.Technology,
                DateTime = req.DateTime ?? DateTime.Now,
                ApplicationUsersId = http.User.UserId(),
            };
            store.Data.UserTools.Add(tool);
            return Answer.Ok(tool, "Tool added successfully.");
        }
    }

    private static IResult UpdateUserTool(UserTool req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            UserTool tool = store.Data.UserTools.FirstOrDefault(t => t.Id == req?.Id && t.ApplicationUsersId == http.User.UserId());
            if (tool == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "No user tool found");
            }

            List<string> errors = CheckTool(store, req);
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            tool.Description = req.Description.Trim();
            tool.NetworkUrl = req.NetworkUrl?.Trim();
            tool.LocalUrl = req.LocalUrl?.Trim();
            tool.Technology = req.Technology;
            return Answer.Ok(tool, "Tool updated successfully.");
        }
    }

    private static IResult DeleteUserTool(int userToolId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            int removed = store.Data.UserTools.RemoveAll(t => t.Id == userToolId && t.ApplicationUsersId == http.User.UserId());
            return removed == 0 ? Answer.Fail(StatusCodes.Status404NotFound, "No user tool found") : Answer.Ok(true, "Tool deleted successfully.");
        }
    }

    private static IResult GetUserProjects(HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            return Answer.Ok(WorkedProjectsOf(store, http.User.UserId()), "Projects fetched successfully.");
        }
    }

    private static IResult GetUserProjectById(int id, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            UserWorkedProject project = WorkedProjectsOf(store, http.User.UserId()).FirstOrDefault(p => p.Id == id);
            return project == null ? Answer.GetFail("No user project found") : Answer.Ok(project, "Project fetched successfully.");
        }
    }

    /// <summary>Checks a worked project and answers the project's name, or the errors.</summary>
    private static (string ProjectName, List<string> Errors) CheckWorkedProject(Store store, UserWorkedProject p)
    {
        var errors = new List<string>();
        // The form offers the projects of EmployeeStatus/ProjectsListByDepartmentId.
        string name = int.TryParse(p?.ProjectsId?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int projectId)
            ? store.Data.Projects.FirstOrDefault(x => x.Id == projectId)?.Name
            : null;
        if (name == null) errors.Add("Project is required");
        if (p?.Description?.Length > 1000) errors.Add("Description length can't exceed 1000 characters");
        if (p?.Technology?.Length > 100) errors.Add("Technology length can't exceed 100 characters");
        foreach ((string url, string label) in new[] { (p?.SvnUrl, "SVN"), (p?.LiveUrl, "Live"), (p?.LocalUrl, "Local") })
        {
            if (!string.IsNullOrWhiteSpace(url) && !Regex.IsMatch(url.Trim(), UrlPattern)) errors.Add($"Invalid {label} URL.");
        }

        return (name, errors);
    }

    private static IResult AddUserWorkedProject(UserWorkedProject req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            (string name, List<string> errors) = CheckWorkedProject(store, req);
            string me = http.User.UserId();
            if (errors.Count == 0 && WorkedProjectsOf(store, me).Any(p => p.ProjectsId == req.ProjectsId.Trim()))
            {
                errors.Add($"{name} is already in your projects.");
            }

            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            var project = new UserWorkedProject
            {
                Id = store.Data.UserWorkedProjects.Select(p => p.Id).DefaultIfEmpty(0).Max() + 1,
                ProjectsId = req.ProjectsId.Trim(),
                ProjectName = name,
                Description = req.Description?.Trim(),
                Technology = req.Technology?.Trim(),
                SvnUrl = req.SvnUrl?.Trim(),
                LiveUrl = req.LiveUrl?.Trim(),
                LocalUrl = req.LocalUrl?.Trim(),
                Feature = req.Feature,
                ApplicationUsersId = me,
            };
            store.Data.UserWorkedProjects.Add(project);
            return Answer.Ok(project, "Project added successfully.");
        }
    }

    private static IResult UpdateUserWorkedProject(UserWorkedProject req, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            UserWorkedProject project = WorkedProjectsOf(store, http.User.UserId()).FirstOrDefault(p => p.Id == req?.Id);
            if (project == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "No user project found");
            }

            (string name, List<string> errors) = CheckWorkedProject(store, req);
            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            project.ProjectsId = req.ProjectsId.Trim();
            project.ProjectName = name;
            project.Description = req.Description?.Trim();
            project.Technology = req.Technology?.Trim();
            project.SvnUrl = req.SvnUrl?.Trim();
            project.LiveUrl = req.LiveUrl?.Trim();
            project.LocalUrl = req.LocalUrl?.Trim();
            project.Feature = req.Feature;
            return Answer.Ok(project, "Project updated successfully.");
        }
    }

    private static IResult DeleteUserWorkedProject(int userProjectID, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            int removed = store.Data.UserWorkedProjects.RemoveAll(p => p.Id == userProjectID && p.ApplicationUsersId == http.User.UserId());
            return removed == 0 ? Answer.Fail(StatusCodes.Status404NotFound, "No user project found") : Answer.Ok(true, "Project deleted successfully.");
        }
    }

    private static async Task<(byte[] Bytes, string FileName, string Error)> ReadImageAsync(IFormFile file)
    {
        if (file == null || file.Length == 0)
        {
            return (null, null, null);
        }

        if (file.Length > MaxImageBytes)
        {
            return (null, null, "The profile image must be at most 5 MB.");
        }

        using var ms = new MemoryStream();
        await file.CopyToAsync(ms);
        return (ms.ToArray(), file.FileName, null);
    }

    private static void SaveImage(Store store, User user, byte[] bytes, string fileName)
    {
        string ext = Path.GetExtension(fileName);
        if (string.IsNullOrEmpty(ext) || ext.Length > 5) ext = ".png";
        // A new name per upload, so a browser showing the old image does not keep it from cache.
        var file = new StoredFile
        {
            Name = $"{user.Id}-{DateTime.UtcNow.Ticks}{ext.ToLowerInvariant()}",
            ContentType = FileEndpoints.ContentTypeFor(ext, null),
            Content = bytes,
        };
        if (user.ProfileImage != null)
        {
            store.Files.Remove(user.ProfileImage);
        }

        store.Files[file.Name] = file;
        user.ProfileImage = file.Name;
    }

    /// <summary>MM/dd/yyyy (what My profile sends) or any invariant date text.</summary>
    private static DateTime? ParseDate(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;
        if (DateTime.TryParseExact(text, new[] { "MM/dd/yyyy", "M/d/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime d)) return d;
        return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d) ? d : null;
    }

    private static IResult GetEmployeeStatusByManager(int month, int year, string employeeId, HttpContext http, Store store)
    {
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            User employee = store.FindUser(employeeId);
            if (employee == null || (employee.Id != me.Id && !EmployeeEndpoints.CanManage(store, me, employee)))
            {
                return Answer.GetFail("No status found.");
            }

            List<ProfileStatusDto> list = store.Data.EmployeeStatuses
                .Where(e => e.UserId == employee.Id && e.Date.Year == year && e.Date.Month == month)
                .OrderByDescending(e => e.Date).ThenBy(e => e.Id)
                .Select(e =>
                {
                    StoredProject project = store.Data.Projects.FirstOrDefault(p => p.Id == e.ProjectId);
                    return new ProfileStatusDto(
                        e.Date, employee.UserName, e.MarkAsLeave ? "Leave" : project?.Name, project == null ? null : ProjectEndpoints.ClientName(store, project.ClientId),
                        store.Data.ProjectModules.FirstOrDefault(m => m.Id == e.ModuleId)?.Name,
                        ProjectMath.ProfileName(store, e),
                        e.Memo, e.UpworkHours, e.FixedHours, e.OfflineHours, e.Date, e.ProfileId ?? 0);
                })
                .ToList();
            return Answer.Ok(list, list.Count == 0 ? "No status found." : "Status fetched successfully.");
        }
    }
}
