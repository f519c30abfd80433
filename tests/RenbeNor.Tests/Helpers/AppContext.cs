using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Domain.Models.Account;

namespace RenbeNor.Tests.Helpers;

/// <summary>
/// A bUnit context with the app's own registration (Program.AddServices) pointed at the
/// backend's stand-in, and local storage kept in memory.
/// </summary>
public class RenbeNorContext : BunitContext
{
    public MemoryLocalStorage Storage { get; } = new();

    public RenbeNorContext(Backend backend)
    {
        // Pages wait on the stand-in over HTTP; a loaded machine needs more than bUnit's default second.
        DefaultWaitTimeout = TimeSpan.FromSeconds(15);
        Program.AddServices(Services, backend.ApiBaseUrl);
        Services.AddSingleton<ILocalStorageService>(Storage);
        // The app's wwwroot/appsettings.json: where the stand-in serves the stored files.
        Services.AddSingleton<IConfiguration>(new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?> { ["FilesBaseUrl"] = backend.ApiBaseUrl + "images/" }).Build());
        JSInterop.Mode = JSRuntimeMode.Loose;
        RenbeNor.Application.Helpers.API.APIHelper.Client = new HttpClient { BaseAddress = new Uri(backend.ApiBaseUrl) };
    }

    /// <summary>
    /// Signs in through the app's own AccountService, as the login page does.
    /// </summary>
    public async Task SignInAsync(string email, string password = "Pass@123")
    {
        var result = await Services.GetRequiredService<IAccountService>().AuthenticateAsync(new LoginModel { Email = email, Password = password });
        Assert.True(result.Model != null, string.Join(" ", result.Message));
    }
}
