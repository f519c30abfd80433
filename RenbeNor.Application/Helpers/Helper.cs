using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using RenbeNor.Domain.Models.UserProfile;

namespace RenbeNor.Application.Helpers.CurrentUser
{
    /// <summary>
    /// Reads the signed-in user's claims (as ApiAuthenticationStateProvider maps them) and holds
    /// the profile that App loads at start.
    /// </summary>
    public static class Helper
    {
        public static bool canEditStatus { get; set; }
        public static UserProfiles userProfileDetails { get; set; }

        public static Task<string> GetUserIdAsync(AuthenticationStateProvider provider) => GetClaimAsync(provider, "UserId");
        public static Task<string> GetUserNameAsync(AuthenticationStateProvider provider) => GetClaimAsync(provider, ClaimTypes.Name);
        public static Task<string> GetDepartmentIdAsync(AuthenticationStateProvider provider) => GetClaimAsync(provider, "departmentId");
        public static Task<string> GetRole(AuthenticationStateProvider provider) => GetClaimAsync(provider, ClaimTypes.Role);

        private static async Task<string> GetClaimAsync(AuthenticationStateProvider provider, string type)
        {
            var state = await provider.GetAuthenticationStateAsync();
            return state.User.FindFirst(type)?.Value;
        }

        /// <summary>
        /// Appends every parameter that has a value to the URL as an escaped query string.
        /// </summary>
        public static string BuildUrl(string baseUrl, Dictionary<string, object?> queryParams)
        {
            var parts = queryParams
                .Where(p => p.Value != null && p.Value.ToString() != string.Empty)
                .Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value is DateTime d ? d.ToString("yyyy-MM-dd") : p.Value.ToString())}");
            var query = string.Join("&", parts);
            return query.Length == 0 ? baseUrl : $"{baseUrl}?{query}";
        }
    }
}
