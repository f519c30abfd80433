// The backend's stand-in for RenbeNor: the UserProfile area.
//
// This round:
//   GET UserProfile/GetUserDetails  (jwt) -> UserDetails { userProfile: {...}, userBadges: [...] }
//       of the signed-in user (UserProfileService.GetUserProfileAsync). App.razor.cs reads
//       userProfile.canEditStatus, TopBar the capitals of userProfile.userName, My profile the
//       rest (isActive 1/0, manager = the manager's name, skills comma-separated, departmentId ...).
// The other UserProfile/* calls of api-endpoints.md are added here in later rounds.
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

public static class UserProfileEndpoints
{
    public static RouteGroupBuilder MapUserProfileEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("UserProfile").WithTags("UserProfile");
        g.MapGet("GetUserDetails", GetUserDetails).RequireAuthorization();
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
}
