// The backend's stand-in for RenbeNor: the in-memory store, loaded once at start from seed.json.
//
// Everything the endpoints read or change lives here; nothing is written back to disk, so a
// restart returns to the seed. Endpoints take Store.Gate (lock) around every read and write, since
// requests run concurrently.
//
// The records keep the field names of the client's Domain models (RenbeNor.Domain), so the
// seed file and the answers use the same words: a department is { id, name } like DepartmentModel;
// a user carries the fields of UserProfiles/EmployeeModel (firstName, designation, departmentId,
// employeeNumber, joiningDate, experienceOnJoining in months, isActive 1/0, teamAdminId = the id of
// the user's manager / team lead, canEditStatus ...).
//
// Later rounds add their own collections (clients, projects, statuses ...) here and in SeedData.
using System.Text.Json;
using System.Text.Json.Serialization;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api;

/// <summary>The role strings of RenbeNor.Domain (UserRoles.cs, Policies.cs), exactly.</summary>
public static class Roles
{
    public const string Admin = "Admin";
    public const string HOD = "HOD";
    public const string HR = "HR";
    public const string BDM = "BDM";
    public const string ProjectManager = "Project Manager";
    public const string TeamLead = "Team Lead";
    public const string Employee = "Employee";

    public static readonly string[] All = { Admin, HOD, HR, BDM, ProjectManager, TeamLead, Employee };
}

/// <summary>Matches DepartmentModel { Id, Name }.</summary>
public sealed class Department
{
    public int Id { get; set; }
    public string Name { get; set; }
}

/// <summary>
/// Matches DesignationModel { Id, Name }, plus the department it belongs to (null: offered in every
/// department) and the role a user of this designation gets when registering.
/// </summary>
public sealed class Designation
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int? DepartmentId { get; set; }
    public string Role { get; set; }
}

public sealed class User
{
    public string Id { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string Email { get; set; }

    /// <summary>PBKDF2 hash (see PasswordHasher). Never sent to the client.</summary>
    public string PasswordHash { get; set; }

    /// <summary>Seed convenience only: a plain password, hashed at load and then cleared.</summary>
    public string Password { get; set; }

    /// <summary>One of Roles.All; goes into the JWT "role" claim.</summary>
    public string Role { get; set; }

    /// <summary>The designation's name (the register form sends the name).</summary>
    public string Designation { get; set; }

    public int DepartmentId { get; set; }
    public string PhoneNumber { get; set; }
    public string EmployeeNumber { get; set; }
    public string Address { get; set; }
    public string SkypeMail { get; set; }

    /// <summary>Comma-separated, as UserProfiles.Skills.</summary>
    public string Skills { get; set; }

    public DateTime? JoiningDate { get; set; }

    /// <summary>Experience on joining, in months (the register page sends years * 12 + months).</summary>
    public int? ExperienceOnJoining { get; set; }

    /// <summary>File name of the profile image in Store.Files, or null.</summary>
    public string ProfileImage { get; set; }

    /// <summary>1 active, 0 inactive (UserProfiles.IsActive); an inactive user cannot sign in.</summary>
    public int IsActive { get; set; } = 1;

    /// <summary>Id of the user's manager: the team lead of an employee, the PM of a team lead ...</summary>
    public string TeamAdminId { get; set; }

    /// <summary>Whether the user may still edit past status entries (Setting/UpdateCanEditStatus).</summary>
    public bool CanEditStatus { get; set; }

    public DateTime CreatedAt { get; set; }

    [JsonIgnore]
    public string UserName => $"{FirstName} {LastName}".Trim();
}

/// <summary>
/// An award that can be given (AwardListViewModel { Id, Name, Base64Image }). The Scrum page's reward
/// form leaves out ids 7-9 and its warning form ids 2, 3 and 6, so the seed's rewards are 2, 3, 6 and
/// its warnings 7, 8, 9.
/// </summary>
public sealed class Badge
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Base64Image { get; set; }
}

/// <summary>An award given to a user (UserBadge / UserBadgeViewModel).</summary>
public sealed class UserBadge
{
    public int Id { get; set; }
    public int BadgeId { get; set; }
    public string UserId { get; set; }
    public string BadgeDescription { get; set; }
    public DateTime DateReceived { get; set; }
    public string SubmittedBy { get; set; }
}

/// <summary>A forgot-password token: single use, until ExpiresAt.</summary>
public sealed class PasswordResetToken
{
    public string Token { get; set; }
    public string UserId { get; set; }
    public DateTime ExpiresAt { get; set; }
}

/// <summary>An uploaded file (profile images ...), kept in memory.</summary>
public sealed class StoredFile
{
    public string Name { get; set; }
    public string ContentType { get; set; }
    public byte[] Content { get; set; }
}

/// <summary>The shape of seed.json.</summary>
/// <summary>
/// The seed file's collections. Each area adds its own collections in a partial part of its own
/// (Endpoints/XStore.cs); the store keeps the loaded object as Data.
/// </summary>
public sealed partial class SeedData
{
    public List<Department> Departments { get; set; } = new();
    public List<Designation> Designations { get; set; } = new();
    public List<User> Users { get; set; } = new();
    public List<Badge> Badges { get; set; } = new();
    public List<UserBadge> UserBadges { get; set; } = new();
}

public sealed partial class Store
{
    /// <summary>Lock this around every read and write of the collections below.</summary>
    public object Gate { get; } = new();

    /// <summary>The collections that the areas add to SeedData, as loaded.</summary>
    public SeedData Data { get; private set; } = new();

    public List<Department> Departments { get; } = new();
    public List<Designation> Designations { get; } = new();
    public List<User> Users { get; } = new();
    public List<Badge> Badges { get; } = new();
    public List<UserBadge> UserBadges { get; } = new();
    public Dictionary<string, PasswordResetToken> ResetTokens { get; } = new(StringComparer.Ordinal);
    public Dictionary<string, StoredFile> Files { get; } = new(StringComparer.OrdinalIgnoreCase);

    public static readonly JsonSerializerOptions SeedJsonOptions = new(JsonSerializerDefaults.Web)
    {
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
    };

    public static Store Load(string path, ILogger logger)
    {
        if (!File.Exists(path))
        {
            throw new FileNotFoundException($"Seed file not found: {path}", path);
        }

        SeedData seed = JsonSerializer.Deserialize<SeedData>(File.ReadAllText(path), SeedJsonOptions) ?? new SeedData();
        var store = new Store { Data = seed };
        store.Departments.AddRange(seed.Departments ?? new());
        store.Designations.AddRange(seed.Designations ?? new());
        store.Badges.AddRange(seed.Badges ?? new());
        store.UserBadges.AddRange(seed.UserBadges ?? new());

        foreach (User user in seed.Users ?? new())
        {
            if (string.IsNullOrEmpty(user.Id))
            {
                user.Id = Guid.NewGuid().ToString();
            }

            if (string.IsNullOrEmpty(user.PasswordHash) && !string.IsNullOrEmpty(user.Password))
            {
                user.PasswordHash = PasswordHasher.Hash(user.Password);
            }

            user.Password = null;
            if (user.CreatedAt == default)
            {
                user.CreatedAt = user.JoiningDate ?? DateTime.UtcNow;
            }

            if (!Roles.All.Contains(user.Role))
            {
                logger.LogWarning("Seed user {Email} has an unknown role '{Role}'", user.Email, user.Role);
            }

            if (store.Departments.All(d => d.Id != user.DepartmentId))
            {
                logger.LogWarning("Seed user {Email} is in unknown department {DepartmentId}", user.Email, user.DepartmentId);
            }

            store.Users.Add(user);
        }

        foreach (User user in store.Users.Where(u => u.TeamAdminId != null && store.FindUser(u.TeamAdminId) == null))
        {
            logger.LogWarning("Seed user {Email} has an unknown manager {TeamAdminId}", user.Email, user.TeamAdminId);
        }

        logger.LogInformation(
            "Store loaded from {Path}: {Departments} departments, {Designations} designations, {Users} users",
            path, store.Departments.Count, store.Designations.Count, store.Users.Count);
        return store;
    }

    // ----- look-ups (call with Gate held) -----

    public User FindUser(string id) =>
        string.IsNullOrEmpty(id) ? null : Users.FirstOrDefault(u => string.Equals(u.Id, id, StringComparison.OrdinalIgnoreCase));

    public User FindUserByEmail(string email) =>
        string.IsNullOrWhiteSpace(email) ? null : Users.FirstOrDefault(u => string.Equals(u.Email, email.Trim(), StringComparison.OrdinalIgnoreCase));

    public Department FindDepartment(int id) => Departments.FirstOrDefault(d => d.Id == id);

    public string DepartmentName(int id) => FindDepartment(id)?.Name;

    /// <summary>Designations offered in a department: its own and the common ones (no department).</summary>
    public IEnumerable<Designation> DesignationsOf(int departmentId) =>
        Designations.Where(d => d.DepartmentId == null || d.DepartmentId == departmentId);

    /// <summary>
    /// A new employee number: "EMP" and six digits for most designations, four digits for Trainee
    /// and Stipend (as the register page's placeholder suggests), one above the highest in use.
    /// </summary>
    public string NextEmployeeNumber(string designation)
    {
        bool shortNumber = designation is "Trainee" or "Stipend";
        IEnumerable<int> used = Users
            .Select(u => u.EmployeeNumber ?? string.Empty)
            .Select(n => shortNumber ? n : (n.StartsWith("EMP", StringComparison.OrdinalIgnoreCase) ? n[3..] : string.Empty))
            .Where(n => n.Length == (shortNumber ? 4 : 6) && n.All(char.IsDigit))
            .Select(int.Parse);
        int next = used.DefaultIfEmpty(shortNumber ? 1000 : 100000).Max() + 1;
        return shortNumber ? next.ToString() : $"EMP{next}";
    }
}
