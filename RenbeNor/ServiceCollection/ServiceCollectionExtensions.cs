/*
 * Fills the dependency-injection container of the RenbeNor web client through the single extension
 * method AddRenbeNorWebServices. It wires authentication first: a JWT message handler, browser
 * local storage, authorization services and one shared authentication state provider. Then come
 * AutoMapper profiles, the HTTP client factory, the feature services, two singletons, the Blazor
 * Bootstrap components, the SubtleCrypto service and a PDF service. Nothing is resolved here, so
 * the order only matters where a service type is added more than once, and then single resolution
 * returns the last registration. Startup fails at AddSubtleCrypto with an ArgumentException when
 * the configured key is null or empty.
 */
using Blazor.SubtleCrypto;
using BlazorBootstrap;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection.Metadata;
using System.Resources;
using RenbeNor.Application.Handlers.JwtHandler;
using RenbeNor.Application.Interfaces.IServices.Common;
using RenbeNor.Application.Interfaces.IServices.Employee;
using RenbeNor.Application.Interfaces.IServices.ICommon;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Application.Interfaces.IServices.IClients;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IDesignation;
using RenbeNor.Application.Interfaces.IServices.IEmployee;
using RenbeNor.Application.Interfaces.IServices.IEmployeeStatus;
using RenbeNor.Application.Interfaces.IServices.IHoliday;
using RenbeNor.Application.Interfaces.IServices.IHRDashboard;
using RenbeNor.Application.Interfaces.IServices.ILead;
using RenbeNor.Application.Interfaces.IServices.IManagerDashboard;
using RenbeNor.Application.Interfaces.IServices.IPerformance;
using RenbeNor.Application.Interfaces.IServices.IProject;
using RenbeNor.Application.Interfaces.IServices.IProjectDetail;
using RenbeNor.Application.Interfaces.IServices.IReports;
using RenbeNor.Application.Interfaces.IServices.IReports.Manger;
using RenbeNor.Application.Interfaces.IServices.ISetting;
using RenbeNor.Application.Interfaces.IServices.ISuperAdmin;
using RenbeNor.Application.Interfaces.IServices.ITeamLead;
using RenbeNor.Application.Interfaces.IServices.ITeamLeadDashBoard;
using RenbeNor.Application.Interfaces.IServices.ITrainee;
using RenbeNor.Application.Interfaces.IServices.IToDos;
using RenbeNor.Application.Interfaces.IServices.IUpworkProfile;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Application.Interfaces.IServices.Invoice;
using RenbeNor.Application.Mapper;
using RenbeNor.Application.Providers.AuthStateProvider;
using RenbeNor.Infrastructure.Services;
using RenbeNor.Infrastructure.Services.Account;
using RenbeNor.Infrastructure.Services.Admin;
using RenbeNor.Infrastructure.Services.Client;
using RenbeNor.Infrastructure.Services.Common;
using RenbeNor.Infrastructure.Services.Department;
using RenbeNor.Infrastructure.Services.Designation;
using RenbeNor.Infrastructure.Services.Employee;
using RenbeNor.Infrastructure.Services.EmployeeStatus;
using RenbeNor.Infrastructure.Services.Holiday;
using RenbeNor.Infrastructure.Services.HRDashboard;
using RenbeNor.Infrastructure.Services.Invoice;
using RenbeNor.Infrastructure.Services.Lead;
using RenbeNor.Infrastructure.Services.ManagerDashboard;
using RenbeNor.Infrastructure.Services.Performance;
using RenbeNor.Infrastructure.Services.Project;
using RenbeNor.Infrastructure.Services.ProjectDetail;
using RenbeNor.Infrastructure.Services.Reports;
using RenbeNor.Infrastructure.Services.Reports.Manger;
using RenbeNor.Infrastructure.Services.Setting;
using RenbeNor.Infrastructure.Services.SuperAdminDashboard;
using RenbeNor.Infrastructure.Services.TeamLead;
using RenbeNor.Infrastructure.Services.TeamLeadDashBoard;
using RenbeNor.Infrastructure.Services.ToastService;
using RenbeNor.Infrastructure.Services.ToDos;
using RenbeNor.Infrastructure.Services.Trainee;
using RenbeNor.Infrastructure.Services.UpworkService;
using RenbeNor.Infrastructure.Services.UserProfile;

namespace RenbeNor.ServiceCollection
{
    /// <summary>
    /// Static holder for the extension method; it keeps no state, so calling the method on another
    /// collection registers the same set again there.
    /// </summary>
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers every client service in one call; run once at startup before the host is
        /// built.
        /// </summary>
        public static void AddRenbeNorWebServices(this IServiceCollection services)
        {
            // Transient registration means each resolution creates a new handler instance; only
            // the handler type is registered, and no HttpClient in this method is built with it.
            services.AddTransient<JwtAuthorizationMessageHandler>();
            // Adds Blazored.LocalStorage's ILocalStorageService, which reads and writes the
            // browser's localStorage through JavaScript interop.
            services.AddBlazoredLocalStorage();
            // Adds the authorization policy and evaluation services without any ASP.NET Core
            // server middleware, which is what AuthorizeView and the Authorize attribute need
            // inside Blazor components.
            services.AddAuthorizationCore();
            // ApiAuthenticationStateProvider is registered as itself, and AuthenticationStateProvider
            // forwards to that registration, so both resolve to the same scoped instance.
            services.AddScoped<ApiAuthenticationStateProvider>();
            // Concrete type registration because the layouts inject AdminService directly, not
            // through an interface.
            services.AddScoped<AdminService>();
            // Mapping the base type straight to ApiAuthenticationStateProvider with the two-type
            // AddScoped overload would build a second, separate instance, and authentication state
            // changes raised on one would not reach components listening on the other.
            services.AddScoped<AuthenticationStateProvider>(sp => sp.GetRequiredService<ApiAuthenticationStateProvider>());
            services.AddScoped<IAccountService, AccountService>();
            // AutoMapper scans the assembly that contains RegisterMappingProfile, registers every
            // Profile it finds there and adds IMapper for injection.
            services.AddAutoMapper(typeof(RegisterMappingProfile));
            // The parameterless overload registers IHttpClientFactory only; it defines no named or
            // typed client and sets no base address.
            services.AddHttpClient();
            // Scoped services live as long as the scope they are resolved from; each interface
            // below maps to one implementation unless it is added again further down.
            services.AddScoped<IDepartmentService, DepartmentService>();
            services.AddScoped<IDesignationService, DesignationService>();
            services.AddScoped<IUserProfileService, UserProfileService>();
            services.AddScoped<IEmployeeService, EmployeeService>();
            services.AddScoped<IClientService, ClientService>();
            services.AddScoped<IProjectService, ProjectService>();
            services.AddScoped<IUpworkProfileService, UpworkProfileService>();
            // Registered by class, so components inject ToastService itself rather than an
            // interface.
            services.AddScoped<ToastService>();
            services.AddScoped<IEmployeeStatusService, EmployeeStatusService>();
            services.AddScoped<ISettingService, SettingService>();
            services.AddScoped<ITeamLeadDashBoardService, TeamLeadDashBoardService>();
            services.AddScoped<IProjectDetailService, ProjectDetailService>();
            services.AddScoped<IApiService, ApiService>();
            // Singletons outlive scoped services; they must not hold scoped dependencies such as
            // the auth provider.
            services.AddSingleton<SyncUserProfileService>();
            // Both singletons are shared by every scope for the container's lifetime, so any state
            // they keep is seen by all consumers at once.
            services.AddSingleton<SyncService>();
            services.AddScoped<ITeamStatusService, TeamStatusService>();
            services.AddScoped<IReportsService, ReportsService>();
            services.AddScoped<ICommonService, CommonService>();
            services.AddScoped<IEmployeeReportForManagerService, EmployeeReportForManagerService>();
            services.AddScoped<IHRDashboardService, HRDashboardService>();
            services.AddScoped<IPerformanceService, PerformanceService>();
            // IManagerDashboardService is registered twice; the later registration wins for single
            // resolution, while resolving all of them returns both.
            services.AddScoped<IManagerDashboardService, ManagerDashboardService>();
            services.AddScoped<ITraineeFeedbackService, TraineeFeedbackService>();
            services.AddScoped<IManagerDashboardService, ManagerDashboardService>();
            services.AddScoped<IToDosService, ToDosService>();
            services.AddScoped<ISuperAdminService, SuperAdminService>();
            services.AddScoped<IInvoiceService, InvoiceService>();
            services.AddScoped<ILeadService, LeadService>();
            services.AddScoped<IHolidayService, HolidayService>();
            // AddBlazorBootstrap is also called at the end of this method, so its services are
            // added twice.
            services.AddBlazorBootstrap();
            // The key set here is what Blazor.SubtleCrypto uses to encrypt and decrypt, so
            // changing it makes data encrypted with the old key unreadable.
            services.AddSubtleCrypto(opt => opt.Key = "YOUR_SUBTLE_CRYPTO_KEY");
            // Registered by class like AdminService, so consumers inject PdfService directly and
            // get one instance per scope.
            services.AddScoped<PdfService>();
            services.AddBlazorBootstrap(); // For Component Theme And Grid
        }
    }
}
