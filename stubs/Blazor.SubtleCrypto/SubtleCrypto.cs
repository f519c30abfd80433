// Stand-in for the Blazor.SubtleCrypto NuGet package (not the real library), written for the RenbeNor project.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;

namespace Blazor.SubtleCrypto;

/// <summary>Settings of the crypto service.</summary>
public class CryptoOptions
{
    /// <summary>Secret the AES-GCM key is derived from. Data encrypted with one key cannot be read with another.</summary>
    public string Key { get; set; }
}

/// <summary>Result of an encryption.</summary>
public class CryptoResult
{
    /// <summary>Base64 text holding the 12-byte IV followed by the AES-GCM ciphertext and tag; pass it to DecryptAsync.</summary>
    public string Value { get; set; }
}

/// <summary>AES-GCM encryption of text through the browser's crypto.subtle.</summary>
public interface ICryptoService
{
    Task<CryptoResult> EncryptAsync(string text);
    Task<string> DecryptAsync(string encrypted);
}

public static class SubtleCryptoServiceCollectionExtensions
{
    public static IServiceCollection AddSubtleCrypto(this IServiceCollection services, Action<CryptoOptions> configure)
    {
        var options = new CryptoOptions();
        configure?.Invoke(options);
        if (string.IsNullOrEmpty(options.Key))
            throw new ArgumentException("AddSubtleCrypto needs a non-empty Key.", nameof(configure));
        services.AddSingleton(options);
        services.AddScoped<ICryptoService, CryptoService>();
        return services;
    }
}

/// <summary>
/// Calls the ES module _content/Blazor.SubtleCrypto/subtlecrypto.js (imported on first use, so the host
/// page needs no script tag). The key is derived in the browser from CryptoOptions.Key with PBKDF2-SHA-256.
/// </summary>
internal sealed class CryptoService : ICryptoService, IAsyncDisposable
{
    private const string ModulePath = "./_content/Blazor.SubtleCrypto/subtlecrypto.js";

    private readonly IJSRuntime js;
    private readonly CryptoOptions options;
    private IJSObjectReference module;

    public CryptoService(IJSRuntime js, CryptoOptions options)
    {
        this.js = js;
        this.options = options;
    }

    private async Task<IJSObjectReference> GetModuleAsync() =>
        module ??= await js.InvokeAsync<IJSObjectReference>("import", ModulePath);

    public async Task<CryptoResult> EncryptAsync(string text)
    {
        var m = await GetModuleAsync();
        var value = await m.InvokeAsync<string>("encrypt", options.Key, text ?? string.Empty);
        return new CryptoResult { Value = value };
    }

    public async Task<string> DecryptAsync(string encrypted)
    {
        if (string.IsNullOrEmpty(encrypted))
            return string.Empty;
        var m = await GetModuleAsync();
        return await m.InvokeAsync<string>("decrypt", options.Key, encrypted);
    }

    public async ValueTask DisposeAsync()
    {
        if (module == null)
            return;
        try
        {
            await module.DisposeAsync();
        }
        catch (JSDisconnectedException)
        {
        }
    }
}
