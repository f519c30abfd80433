// The backend's stand-in for RenbeNor: the Account area (sign-in, registration, passwords).
//
// Calls made by AccountService (and UserProfileService.ResetPassswrord):
//   POST Account/Login                 { email, password }                   -> { token, expiresAt }
//   POST Account/Register              multipart form (RegisterVM fields)     -> new user's id
//   POST Account/ChangePassword   (jwt){ id, email, oldPassword, newPassword, confirmPassword } -> user id
//   POST Account/ForgotPassword        { email, domainName }                  -> the email
//   POST Account/ResetPassword         { password, token }                    -> user id
//   POST Account/ValidateToken         { token }                              -> { id, email }
//   POST Account/ResetEmployeePassword (jwt){ id, email, password, confirmPassword } -> user id
// Failures answer 400/404 with the envelope's message (PostAsync reads it), never 401, since the
// client turns 401 into a bare "Unauthorized". Login.razor.cs marks the email box for "Please check
// your email!" and the password box for "Please check your password!", so those are the texts.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api.Endpoints;

public sealed record LoginRequest(string Email, string Password);

/// <summary>LoginResponseModel reads "token"; expiresAt is extra.</summary>
public sealed record LoginResult(string Token, DateTime ExpiresAt);

/// <summary>ChangePasswordVM / ChangePassword in RenbeNor.Domain.</summary>
public sealed record ChangePasswordRequest(string Id, string Email, string OldPassword, string NewPassword, string ConfirmPassword);

public sealed record ForgotPasswordRequest(string Email, string DomainName);

public sealed record ResetPasswordRequest(string Password, string Token);

public sealed record ValidateTokenRequest(string Token);

/// <summary>ValidateTokenResponse { Id, Email }.</summary>
public sealed record ValidateTokenResult(string Id, string Email);

/// <summary>EmployeeResetPassword { Id, Email, Password, ConfirmPassword }.</summary>
public sealed record EmployeeResetPasswordRequest(string Id, string Email, string Password, string ConfirmPassword);

public static class AccountEndpoints
{
    public const string EmailNotFound = "Please check your email!";
    public const string WrongPassword = "Please check your password!";
    public const string AccountInactive = "Your account is inactive. Please contact HR.";
    private const long MaxImageBytes = 5545728; // the client's own cap (AccountService)

    public static RouteGroupBuilder MapAccountEndpoints(this RouteGroupBuilder api)
    {
        RouteGroupBuilder g = api.MapGroup("Account").WithTags("Account");
        g.MapPost("Login", Login);
        g.MapPost("Register", Register);
        g.MapPost("ChangePassword", ChangePassword).RequireAuthorization();
        g.MapPost("ForgotPassword", ForgotPassword);
        g.MapPost("ResetPassword", ResetPassword);
        g.MapPost("ValidateToken", ValidateToken);
        g.MapPost("ResetEmployeePassword", ResetEmployeePassword).RequireAuthorization();
        return g;
    }

    private static IResult Login(LoginRequest req, Store store, TokenService tokens)
    {
        if (string.IsNullOrWhiteSpace(req?.Email))
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, EmailNotFound);
        }

        User user;
        string hash;
        lock (store.Gate)
        {
            user = store.FindUserByEmail(req.Email);
            hash = user?.PasswordHash;
        }

        if (user == null)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, EmailNotFound);
        }

        // Verified outside the lock: PBKDF2 takes a while on purpose.
        if (!PasswordHasher.Verify(req.Password, hash))
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, WrongPassword);
        }

        lock (store.Gate)
        {
            if (user.IsActive != 1)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, AccountInactive);
            }

            (string token, DateTime expiresAt) = tokens.CreateToken(user);
            return Answer.Ok(new LoginResult(token, expiresAt), "Login successful.");
        }
    }

    /// <summary>
    /// The form AccountService.CreateFormDataContent builds: Id, FirstName, LastName, Email,
    /// PhoneNumber (twice), Password, Designation (the designation's name), DepartmentId, JoiningDate
    /// (DateTime text), EmployeeNumber, Address, and an optional ProfileImage file. TotalExperience /
    /// ExperienceOnJoining (months) are read when present.
    /// </summary>
    private static async Task<IResult> Register(HttpRequest request, Store store, ILoggerFactory loggers)
    {
        if (!request.HasFormContentType)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Please send the registration as a form.");
        }

        IFormCollection form = await request.ReadFormAsync();
        string Field(string name)
        {
            string value = form.TryGetValue(name, out var values) ? values.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v)) : null;
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        string firstName = Field("FirstName");
        string lastName = Field("LastName");
        string email = Field("Email");
        string phone = Field("PhoneNumber");
        string password = form.TryGetValue("Password", out var pw) ? pw.FirstOrDefault() : null;
        string designationName = Field("Designation");
        string employeeNumber = Field("EmployeeNumber");
        string address = Field("Address");
        int.TryParse(Field("DepartmentId"), out int departmentId);
        int? experience = ParseInt(Field("ExperienceOnJoining") ?? Field("TotalExperience"));
        DateTime? joiningDate = ParseDate(Field("JoiningDate"));
        IFormFile image = form.Files.GetFile("ProfileImage");

        var errors = new List<string>();
        if (firstName == null) errors.Add("Please enter your first name");
        if (lastName == null) errors.Add("Please enter your last name");
        if (email == null) errors.Add("Please enter your email");
        else if (!Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) errors.Add("Please enter a valid email address");
        if (phone == null) errors.Add("Please enter your phone number");
        else if (!Regex.IsMatch(phone, @"^\d{10,13}$")) errors.Add("Please enter a valid phone number");
        errors.AddRange(PasswordHasher.CheckPolicy(password));
        if (Field("JoiningDate") != null && joiningDate == null) errors.Add("Please enter a valid joining date");
        if (experience is < 0) errors.Add("Total experience cannot be negative");
        if (image != null && image.Length > MaxImageBytes) errors.Add("The profile image must be at most 5 MB.");

        // Hashed before taking the lock; thrown away if the registration is refused.
        string passwordHash = errors.Count == 0 ? PasswordHasher.Hash(password) : null;
        byte[] imageBytes = null;
        if (image != null && image.Length > 0 && errors.Count == 0)
        {
            using var ms = new MemoryStream();
            await image.CopyToAsync(ms);
            imageBytes = ms.ToArray();
        }

        lock (store.Gate)
        {
            Department department = store.FindDepartment(departmentId);
            if (department == null)
            {
                errors.Add("Please select Department");
            }

            Designation designation = null;
            if (designationName == null)
            {
                errors.Add("Please select designation");
            }
            else if (department != null)
            {
                designation = store.DesignationsOf(department.Id)
                    .FirstOrDefault(d => string.Equals(d.Name, designationName, StringComparison.OrdinalIgnoreCase));
                if (designation == null)
                {
                    errors.Add($"The designation '{designationName}' does not belong to the department {department.Name}.");
                }
                else if (designation.Role == Roles.Admin)
                {
                    errors.Add($"The designation '{designation.Name}' cannot be chosen at registration.");
                }
            }

            if (email != null && store.FindUserByEmail(email) != null)
            {
                errors.Add("This email is already registered.");
            }

            if (employeeNumber != null && store.Users.Any(u => string.Equals(u.EmployeeNumber, employeeNumber, StringComparison.OrdinalIgnoreCase)))
            {
                errors.Add("This employee number is already in use.");
            }

            if (errors.Count > 0)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, errors);
            }

            var user = new User
            {
                Id = Guid.NewGuid().ToString(),
                FirstName = firstName,
                LastName = lastName,
                Email = email,
                PasswordHash = passwordHash,
                Role = designation.Role,
                Designation = designation.Name,
                DepartmentId = department.Id,
                PhoneNumber = phone,
                EmployeeNumber = employeeNumber ?? store.NextEmployeeNumber(designation.Name),
                Address = address,
                JoiningDate = joiningDate?.Date ?? DateTime.UtcNow.Date,
                ExperienceOnJoining = experience ?? 0,
                IsActive = 1,
                TeamAdminId = null, // not yet in a team: HR / a manager assigns one
                CanEditStatus = false,
                CreatedAt = DateTime.UtcNow,
            };

            if (imageBytes != null)
            {
                string ext = Path.GetExtension(image.FileName);
                if (string.IsNullOrEmpty(ext) || ext.Length > 5) ext = ".png";
                var file = new StoredFile
                {
                    Name = user.Id + ext.ToLowerInvariant(),
                    ContentType = FileEndpoints.ContentTypeFor(ext, image.ContentType),
                    Content = imageBytes,
                };
                store.Files[file.Name] = file;
                user.ProfileImage = file.Name;
            }

            store.Users.Add(user);
            loggers.CreateLogger("RenbeNor.Api.Account").LogInformation(
                "Registered {Email} ({Role}, {Designation}, department {Department}) as {Id}",
                user.Email, user.Role, user.Designation, department.Name, user.Id);
            return Answer.Ok(user.Id, "Registration successful! You can now log in.");
        }
    }

    private static IResult ChangePassword(ChangePasswordRequest req, HttpContext http, Store store)
    {
        string hash;
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            if (me == null)
            {
                return Results.Unauthorized();
            }

            hash = me.PasswordHash;
        }

        var errors = new List<string>();
        if (string.IsNullOrEmpty(req?.OldPassword)) errors.Add("Old Password is required");
        if (string.IsNullOrEmpty(req?.NewPassword)) errors.Add("The new password is required.");
        if (errors.Count > 0) return Answer.Fail(StatusCodes.Status400BadRequest, errors);

        if (!PasswordHasher.Verify(req.OldPassword, hash))
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "The old password is incorrect.");
        }

        errors.AddRange(PasswordHasher.CheckPolicy(req.NewPassword));
        if (req.ConfirmPassword != null && req.ConfirmPassword != req.NewPassword) errors.Add("The passwords don't match.");
        if (req.NewPassword == req.OldPassword) errors.Add("The new password must differ from the old one.");
        if (errors.Count > 0) return Answer.Fail(StatusCodes.Status400BadRequest, errors);

        string newHash = PasswordHasher.Hash(req.NewPassword);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            if (me == null)
            {
                return Results.Unauthorized();
            }

            me.PasswordHash = newHash;
            return Answer.Ok(me.Id, "Password changed successfully.");
        }
    }

    private static IResult ForgotPassword(ForgotPasswordRequest req, Store store, IConfiguration config, ILoggerFactory loggers)
    {
        if (string.IsNullOrWhiteSpace(req?.Email))
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Please enter your email");
        }

        int lifetime = config.GetValue("PasswordReset:TokenLifetimeMinutes", 60);
        lock (store.Gate)
        {
            User user = store.FindUserByEmail(req.Email);
            if (user == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "No account is registered with this email.");
            }

            if (user.IsActive != 1)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, AccountInactive);
            }

            RemoveExpiredTokens(store);
            foreach (string old in store.ResetTokens.Values.Where(t => t.UserId == user.Id).Select(t => t.Token).ToList())
            {
                store.ResetTokens.Remove(old);
            }

            var token = new PasswordResetToken
            {
                Token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32)).ToLowerInvariant(),
                UserId = user.Id,
                ExpiresAt = DateTime.UtcNow.AddMinutes(lifetime),
            };
            store.ResetTokens[token.Token] = token;

            // No mail is sent: the "mail" goes to the console.
            string site = string.IsNullOrWhiteSpace(req.DomainName) ? "http://127.0.0.1:5000" : req.DomainName.Trim().TrimEnd('/');
            loggers.CreateLogger("RenbeNor.Api.Mail").LogWarning(
                "Password reset mail to {Email}: {Site}/account/resetpassword?token={Token} (token {Token2}, valid until {ExpiresAt:u})",
                user.Email, site, token.Token, token.Token, token.ExpiresAt);
            return Answer.Ok(user.Email, "A password reset link has been sent to your email.");
        }
    }

    private static IResult ResetPassword(ResetPasswordRequest req, Store store)
    {
        if (string.IsNullOrWhiteSpace(req?.Token))
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "The reset link is invalid or has expired.");
        }

        List<string> errors = PasswordHasher.CheckPolicy(req.Password);
        if (errors.Count > 0)
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, errors);
        }

        string hash = PasswordHasher.Hash(req.Password);
        lock (store.Gate)
        {
            RemoveExpiredTokens(store);
            if (!store.ResetTokens.TryGetValue(req.Token.Trim(), out PasswordResetToken token) || store.FindUser(token.UserId) is not User user)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "The reset link is invalid or has expired.");
            }

            user.PasswordHash = hash;
            store.ResetTokens.Remove(token.Token);
            return Answer.Ok(user.Id, "Your password has been reset. You can now log in.");
        }
    }

    /// <summary>
    /// Accepts a password-reset token (the reset page checks its link) or a sign-in JWT; answers the
    /// user it belongs to.
    /// </summary>
    private static IResult ValidateToken(ValidateTokenRequest req, Store store, TokenService tokens)
    {
        string value = req?.Token?.Trim();
        if (string.IsNullOrEmpty(value))
        {
            return Answer.Fail(StatusCodes.Status400BadRequest, "Invalid or expired token.");
        }

        // A reset token is hex and never parses as a JWT, so checking the JWT first costs nothing.
        string jwtUserId = tokens.ValidateAndGetUserId(value);
        lock (store.Gate)
        {
            RemoveExpiredTokens(store);
            User user = store.ResetTokens.TryGetValue(value, out PasswordResetToken token)
                ? store.FindUser(token.UserId)
                : store.FindUser(jwtUserId);
            if (user == null || user.IsActive != 1)
            {
                return Answer.Fail(StatusCodes.Status400BadRequest, "Invalid or expired token.");
            }

            return Answer.Ok(new ValidateTokenResult(user.Id, user.Email), "Token is valid.");
        }
    }

    /// <summary>
    /// Sets a user's password without the old one: the user themself (My profile), or someone who
    /// manages them (Admin, HR, HOD, Project Manager, or the user's own team lead / manager).
    /// </summary>
    private static IResult ResetEmployeePassword(EmployeeResetPasswordRequest req, HttpContext http, Store store)
    {
        List<string> errors = PasswordHasher.CheckPolicy(req?.Password);
        if (req?.ConfirmPassword != null && req.ConfirmPassword != req.Password) errors.Add("The passwords don't match.");
        if (errors.Count > 0) return Answer.Fail(StatusCodes.Status400BadRequest, errors);

        string hash = PasswordHasher.Hash(req.Password);
        lock (store.Gate)
        {
            User me = store.CurrentUser(http.User);
            if (me == null)
            {
                return Results.Unauthorized();
            }

            User target = !string.IsNullOrEmpty(req.Id) ? store.FindUser(req.Id) : store.FindUserByEmail(req.Email);
            if (target == null)
            {
                return Answer.Fail(StatusCodes.Status404NotFound, "User not found.");
            }

            bool allowed = target.Id == me.Id
                || me.Role is Roles.Admin or Roles.HR or Roles.HOD or Roles.ProjectManager
                || target.TeamAdminId == me.Id;
            if (!allowed)
            {
                // 400, not 403: the client turns a 403 into a bare "Unauthorized".
                return Answer.Fail(StatusCodes.Status400BadRequest, "You may not reset this user's password.");
            }

            target.PasswordHash = hash;
            return Answer.Ok(target.Id, "Password has been reset successfully.");
        }
    }

    private static void RemoveExpiredTokens(Store store)
    {
        DateTime now = DateTime.UtcNow;
        foreach (string key in store.ResetTokens.Where(kv => kv.Value.ExpiresAt <= now).Select(kv => kv.Key).ToList())
        {
            store.ResetTokens.Remove(key);
        }
    }

    private static int? ParseInt(string text) => int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n) ? n : null;

    /// <summary>
    /// The client sends DateTime.ToString() of the browser's culture (en-US as a rule, which the
    /// invariant culture reads too) or ISO text; day-first dates are tried last.
    /// </summary>
    private static DateTime? ParseDate(string text)
    {
        if (string.IsNullOrWhiteSpace(text)) return null;
        if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out DateTime d)) return d;
        string[] dayFirst = { "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yyyy HH:mm:ss", "d/M/yyyy H:mm:ss", "dd-MM-yyyy", "dd.MM.yyyy" };
        return DateTime.TryParseExact(text, dayFirst, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d) ? d : null;
    }
}
