// The backend's stand-in for RenbeNor: the UserProfile area's collections (a user's tools and the
// projects they worked on), seeded from seed.json ("userTools", "userWorkedProjects"). Their
// technologies are those of ProjectStore.cs ("projectTechnologies").
namespace RenbeNor.Api;

/// <summary>A tool a user built (UserTool); Technology holds a technology's id as text.</summary>
public sealed class UserTool
{
    public int Id { get; set; }
    public string Description { get; set; }
    public string NetworkUrl { get; set; }
    public string LocalUrl { get; set; }
    public DateTime? DateTime { get; set; }
    public string ApplicationUsersId { get; set; }
    public string Technology { get; set; }
}

/// <summary>A project a user worked on (UserWorkedProject); ProjectsId is the project's id as text.</summary>
public sealed class UserWorkedProject
{
    public int Id { get; set; }
    public string Description { get; set; }
    public string SvnUrl { get; set; }
    public string LiveUrl { get; set; }
    public string LocalUrl { get; set; }
    public string ApplicationUsersId { get; set; }
    public string ProjectName { get; set; }
    public string ProjectsId { get; set; }
    public string Technology { get; set; }
    public bool? Feature { get; set; }
}

public sealed partial class SeedData
{
    public List<UserTool> UserTools { get; set; } = new();
    public List<UserWorkedProject> UserWorkedProjects { get; set; } = new();
}
