/*
 * Starts the WebAssembly app: it mounts the root components, registers everything through
 * AddServices, builds the host, then stores the named backend client in the static
 * APIHelper.Client before running. The client is taken only after Build, because the service
 * provider that creates it exists only from then on. It is stored before RunAsync, so components
 * find it set when they first render.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using RenbeNor;
using RenbeNor.Application.Handlers.JwtHandler;
using RenbeNor.Application.Helpers.API;
using RenbeNor.Domain.Models.Constant;
using RenbeNor.ServiceCollection;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
// App renders into the element matching the #app selector of the host page, and HeadOutlet is
// placed after the head's content so pages can add head elements.
builder.RootComponents.Add<App>("#app");
builder.RootComponents.Add<HeadOutlet>("head::after");
// The base address comes from the configuration key ApiBaseUrl; when the key is absent, null
// reaches new Uri in AddServices, which throws when the client is first created after Build.
Program.AddServices(builder.Services, builder.Configuration["ApiBaseUrl"]);

var host = builder.Build();
// The name must equal the one registered in AddServices; any other name yields a client with
// neither the base address nor the JWT handler.
APIHelper.Client = host.Services.GetRequiredService<IHttpClientFactory>().CreateClient("RenbeNor");
await host.RunAsync();

public partial class Program
{
    /// <summary>
    /// The app's services, its policies and the backend's client, shared with the tests.
    /// </summary>
    public static void AddServices(IServiceCollection services, string apiBaseUrl)
    {
        services.AddRenbeNorWebServices();
        // Authorization checks look policies up by these names, and checking a name that was not
        // added here throws.
        services.AddAuthorizationCore(options =>
        {
            options.AddPolicy(Policies.IsAll, Policies.IsAllPolicy());
            options.AddPolicy(Policies.IsHOD, Policies.IsHODPolicy());
            options.AddPolicy(Policies.IsAdmin, Policies.IsAdminPolicy());
            options.AddPolicy(Policies.IsHR, Policies.IsHRPolicy());
            options.AddPolicy(Policies.IsBDM, Policies.IsBDMPolicy());
            options.AddPolicy(Policies.IsTeamLead, Policies.IsTeamLeadPolicy());
            options.AddPolicy(Policies.IsTLPM, Policies.IsTLPMPolicy());
            options.AddPolicy(Policies.IsTLPMHOD, Policies.IsTLPMHODPolicy());
            options.AddPolicy(Policies.IsAdminHOD, Policies.IsAdminHODPolicy());
            options.AddPolicy(Policies.IsNavUpworkProfile, Policies.NavUpworkProfilePolicy());
            options.AddPolicy(Policies.IsAdminPMHOD, Policies.IsAdminPMHODPolicy());
            options.AddPolicy(Policies.IsPMHOD, Policies.IsPMHODPolicy());
            options.AddPolicy(Policies.IsHelpVideos, Policies.HelpVideosPolicy());
            options.AddPolicy(Policies.IsNavAllUser, Policies.NavAllUserPolicy());
            options.AddPolicy(Policies.IsNavInvoices, Policies.NavInvoicesPolicy());
            options.AddPolicy(Policies.IsAllIncludeHR, Policies.IsAllIncludeHRPolicy());
            options.AddPolicy(Policies.IsMyStatus, Policies.IsMyStatusPolicy());
            options.AddPolicy(Policies.IsEmployee, Policies.IsEmployeePolicy());
            options.AddPolicy(Policies.IsAdminBDMPMHOD, Policies.IsAdminBDMPMHODPolicy());
            options.AddPolicy(Policies.IsAdminHRPMHOD, Policies.IsAdminHRPMHODPolicy());
            options.AddPolicy(Policies.IsEmployeeBDMTL, Policies.IsEmployeeBDMTLPolicy());
            options.AddPolicy(Policies.IsEmployeeBDMTLHR, Policies.IsEmployeeBDMTLHRPolicy());
            options.AddPolicy(Policies.IsAdminBDMTLHODPM, Policies.IsAdminBDMTLHODPMPolicy());
            options.AddPolicy(Policies.IsBDMTLHODPMHREmployee, Policies.IsBDMTLHODPMHREmployeePolicy());
            options.AddPolicy(Policies.IsHRBDMPMAdminTLHOD, Policies.IsHRBDMPMAdminTLHODPolicy());
            options.AddPolicy(Policies.IsAdminPMHODTLBDM, Policies.IsAdminPMHODTLBDMPolicy());
            options.AddPolicy(Policies.IsAdminPMHODTL, Policies.IsAdminPMHODTLPolicy());
        });
        // The base address is applied each time a client of this name is created, and the handler
        // wraps every such client, so JwtAuthorizationMessageHandler has to be resolvable from the
        // container.
        services.AddHttpClient("RenbeNor", client => client.BaseAddress = new Uri(apiBaseUrl))
            .AddHttpMessageHandler<JwtAuthorizationMessageHandler>();
    }
}
