// The backend's stand-in for RenbeNor: a local ASP.NET Core app (minimal APIs) that answers the
// client's REST calls (shared/api-endpoints.md) from an in-memory store seeded from seed.json.
//
// Start (from the repository's root):  dotnet run --project stubs/RenbeNor.Api
//         -> http://127.0.0.1:5080 ("Urls" in appsettings.json), every route under /api/, so the
//         client's HttpClient BaseAddress is http://127.0.0.1:5080/api/.
// Hash a password for seed.json:  dotnet run --project stubs/RenbeNor.Api -- hash "Pass@123"
//
// One file per area in Endpoints/ (AccountEndpoints.cs, EmployeeEndpoints.cs ...); each maps its
// routes on the /api group and answers with the envelope of Infrastructure/Envelope.cs.
using System.Text.Json;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.DataProtection.KeyManagement;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Http.Json;
using RenbeNor.Api;
using RenbeNor.Api.Endpoints;
using RenbeNor.Api.Infrastructure;

if (args.Length == 2 && args[0] == "hash")
{
    Console.WriteLine(PasswordHasher.Hash(args[1]));
    return;
}

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);

// ----- the store -----
string seedFile = builder.Configuration["SeedFile"] ?? "seed.json";
string seedPath = Path.IsPathRooted(seedFile) ? seedFile : Path.Combine(AppContext.BaseDirectory, seedFile);
if (!File.Exists(seedPath))
{
    seedPath = Path.Combine(builder.Environment.ContentRootPath, seedFile);
}

builder.Services.AddSingleton(sp => Store.Load(seedPath, sp.GetRequiredService<ILoggerFactory>().CreateLogger("RenbeNor.Api.Store")));

// ----- JWT -----
JwtSettings jwt = builder.Configuration.GetSection("Jwt").Get<JwtSettings>() ?? new JwtSettings();
var tokenService = new TokenService(jwt);
builder.Services.AddSingleton(jwt);
builder.Services.AddSingleton(tokenService);

builder.Services
    .AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
    .AddJwtBearer(options =>
    {
        // Keep the token's own claim names ("id", "role" ...) instead of the long ClaimTypes URIs.
        options.MapInboundClaims = false;
        options.TokenValidationParameters = tokenService.ValidationParameters;
        options.Events = new JwtBearerEvents
        {
            // A valid token of a user that no longer exists or was deactivated is refused too.
            OnTokenValidated = context =>
            {
                Store store = context.HttpContext.RequestServices.GetRequiredService<Store>();
                lock (store.Gate)
                {
                    User user = store.CurrentUser(context.Principal);
                    if (user == null || user.IsActive != 1)
                    {
                        context.Fail("The user of this token is unknown or inactive.");
                    }
                }

                return Task.CompletedTask;
            },
            OnChallenge = async context =>
            {
                context.HandleResponse();
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.Headers.WWWAuthenticate = "Bearer";
                await context.Response.WriteAsJsonAsync(new Envelope<object>(new List<string> { "Unauthorized" }, null));
            },
            OnForbidden = async context =>
            {
                context.Response.StatusCode = StatusCodes.Status403Forbidden;
                await context.Response.WriteAsJsonAsync(new Envelope<object>(new List<string> { "Forbidden" }, null));
            },
        };
    });
builder.Services.AddAuthorization();

// Authentication registers data protection, whose key ring would be written to the user's profile
// (~/.aspnet); keep it in memory instead. Nothing here relies on it across restarts.
builder.Services.Configure<KeyManagementOptions>(o => o.XmlRepository = new InMemoryXmlRepository());

// ----- CORS: the app runs at http://127.0.0.1:5000; any origin is let in -----
builder.Services.AddCors(o => o.AddDefaultPolicy(p => p
    .AllowAnyOrigin()
    .AllowAnyHeader()
    .AllowAnyMethod()
    .WithExposedHeaders("Content-Disposition")));

// ----- JSON: camelCase, nulls written (the client reads "model": null as failure) -----
builder.Services.ConfigureHttpJsonOptions(o =>
{
    o.SerializerOptions.PropertyNamingPolicy = JsonNamingPolicy.CamelCase;
    o.SerializerOptions.PropertyNameCaseInsensitive = true;
});

// A body or query that does not bind throws, so the handler below answers it with the envelope.
builder.Services.Configure<RouteHandlerOptions>(o => o.ThrowOnBadRequest = true);

WebApplication app = builder.Build();
_ = app.Services.GetRequiredService<Store>(); // load the seed now, not at the first call

app.UseExceptionHandler(error => error.Run(async context =>
{
    Exception ex = context.Features.Get<IExceptionHandlerFeature>()?.Error;
    int status = ex is BadHttpRequestException bad ? bad.StatusCode : StatusCodes.Status500InternalServerError;
    string message = ex is BadHttpRequestException ? ex.Message : "An unexpected error occurred: " + ex?.Message;
    context.Response.StatusCode = status;
    await context.Response.WriteAsJsonAsync(new Envelope<object>(new List<string> { message }, null));
}));

// One console line per call: method, path, status, time.
app.Use(async (context, next) =>
{
    long start = System.Diagnostics.Stopwatch.GetTimestamp();
    await next();
    if (!HttpMethods.IsOptions(context.Request.Method))
    {
        app.Logger.LogInformation(
            "{Method} {Path}{Query} -> {Status} ({Ms:0} ms)",
            context.Request.Method, context.Request.Path, context.Request.QueryString, context.Response.StatusCode,
            System.Diagnostics.Stopwatch.GetElapsedTime(start).TotalMilliseconds);
    }
});

app.UseCors();
app.UseAuthentication();
app.UseAuthorization();

RouteGroupBuilder api = app.MapGroup("/api");
api.MapAccountEndpoints();
api.MapEmployeeEndpoints();
api.MapUserProfileEndpoints();
api.MapFileEndpoints();
api.MapProjectEndpoints();
api.MapProjectModuleEndpoints();
api.MapProjectLookupEndpoints();
api.MapSettingEndpoints();
api.MapTraineeEndpoints();
api.MapEmployeeStatusEndpoints();
api.MapManagerDashboardEndpoints();
api.MapHRDashboardEndpoints();
api.MapTeamLeadDashboardEndpoints();
api.MapSuperAdminDashboardEndpoints();
api.MapClientEndpoints();
api.MapUpworkProfileEndpoints();
api.MapHolidayEndpoints();
api.MapTeamStatusEndpoints();
api.MapToDoEndpoints();
api.MapReportsEndpoints();
api.MapPerformanceReportEndpoints();
api.MapLeadEndpoints();
api.MapInvoiceEndpoints();

// Any other /api call: 404 with the envelope, and a console line naming what is not there yet.
api.MapFallback((HttpContext context) =>
{
    app.Logger.LogWarning("No stand-in endpoint for {Method} {Path}", context.Request.Method, context.Request.Path);
    return Answer.Fail(StatusCodes.Status404NotFound, $"The backend stand-in has no endpoint {context.Request.Method} {context.Request.Path}.");
});

app.MapGet("/", () => Results.Text("RenbeNor backend stand-in: the API is under /api/.", "text/plain"));

app.Run();
