// The backend's stand-in for RenbeNor: JWT issuing and checking, and the signed-in user.
//
// The client never checks the signature; it reads the claims with JwtSecurityTokenHandler and
// ApiAuthenticationStateProvider.GetClaims maps these raw names: "id" (-> UserId), "unique_name"
// (-> Name), "email", "designation", "departmentId" and every "role". The server checks the token
// (HS256, key/issuer/audience from appsettings "Jwt", lifetime) on each endpoint that calls
// RequireAuthorization(); a missing or bad token answers 401.
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Text;
using Microsoft.IdentityModel.Tokens;

namespace RenbeNor.Api.Infrastructure;

public sealed class JwtSettings
{
    public string Issuer { get; set; } = "RenbeNor.Api.Stub";
    public string Audience { get; set; } = "RenbeNor.Client";
    public string Key { get; set; }
    public int ExpiryMinutes { get; set; } = 720;
}

public static class ClaimNames
{
    public const string Id = "id";
    public const string UniqueName = "unique_name";
    public const string Email = "email";
    public const string Designation = "designation";
    public const string DepartmentId = "departmentId";
    public const string Role = "role";
}

public sealed class TokenService
{
    private readonly JwtSettings settings;
    private readonly SymmetricSecurityKey key;

    public TokenService(JwtSettings settings)
    {
        if (string.IsNullOrEmpty(settings.Key) || Encoding.UTF8.GetByteCount(settings.Key) < 32)
        {
            throw new InvalidOperationException("Jwt:Key in appsettings.json must be at least 32 bytes for HS256.");
        }

        this.settings = settings;
        key = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(settings.Key));
        ValidationParameters = new TokenValidationParameters
        {
            ValidateIssuer = true,
            ValidIssuer = settings.Issuer,
            ValidateAudience = true,
            ValidAudience = settings.Audience,
            ValidateIssuerSigningKey = true,
            IssuerSigningKey = key,
            ValidAlgorithms = new[] { SecurityAlgorithms.HmacSha256 },
            ValidateLifetime = true,
            ClockSkew = TimeSpan.FromMinutes(1),
            NameClaimType = ClaimNames.UniqueName,
            RoleClaimType = ClaimNames.Role,
        };
    }

    public TokenValidationParameters ValidationParameters { get; }

    public (string Token, DateTime ExpiresAt) CreateToken(User user)
    {
        DateTime now = DateTime.UtcNow;
        DateTime expires = now.AddMinutes(settings.ExpiryMinutes);
        var claims = new List<Claim>
        {
            new(JwtRegisteredClaimNames.Sub, user.Id),
            new(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString("N")),
            new(JwtRegisteredClaimNames.Iat, EpochTime.GetIntDate(now).ToString(), ClaimValueTypes.Integer64),
            new(ClaimNames.Id, user.Id),
            new(ClaimNames.UniqueName, user.UserName),
            new(ClaimNames.Email, user.Email),
            new(ClaimNames.Designation, user.Designation ?? string.Empty),
            new(ClaimNames.DepartmentId, user.DepartmentId.ToString()),
            new(ClaimNames.Role, user.Role),
        };

        // The JwtSecurityToken constructor writes the claim types as given (no outbound mapping),
        // so the payload carries exactly the short names above.
        var token = new JwtSecurityToken(
            issuer: settings.Issuer,
            audience: settings.Audience,
            claims: claims,
            notBefore: now,
            expires: expires,
            signingCredentials: new SigningCredentials(key, SecurityAlgorithms.HmacSha256));
        return (new JwtSecurityTokenHandler().WriteToken(token), expires);
    }

    /// <summary>The user id of a valid JWT, or null.</summary>
    public string ValidateAndGetUserId(string jwt)
    {
        if (string.IsNullOrWhiteSpace(jwt))
        {
            return null;
        }

        try
        {
            var handler = new JwtSecurityTokenHandler { MapInboundClaims = false };
            ClaimsPrincipal principal = handler.ValidateToken(jwt, ValidationParameters, out _);
            return principal.FindFirst(ClaimNames.Id)?.Value;
        }
        catch (Exception ex) when (ex is SecurityTokenException or ArgumentException)
        {
            return null;
        }
    }
}

public static class CurrentUserExtensions
{
    public static string UserId(this ClaimsPrincipal principal) => principal.FindFirst(ClaimNames.Id)?.Value;

    /// <summary>The signed-in user's record (call with Store.Gate held), or null.</summary>
    public static User CurrentUser(this Store store, ClaimsPrincipal principal) => store.FindUser(principal.UserId());
}
