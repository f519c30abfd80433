// Stand-in for the BlazorBootstrap NuGet package (not the real library), written for the RenbeNor project.
using Microsoft.Extensions.DependencyInjection;

namespace BlazorBootstrap;

public static class BlazorBootstrapServiceCollectionExtensions
{
    /// <summary>
    /// The stand-in components need nothing but IJSRuntime, which the host already registers,
    /// so this only keeps the call in Program/ServiceCollectionExtensions valid. Calling it twice is harmless.
    /// </summary>
    public static IServiceCollection AddBlazorBootstrap(this IServiceCollection services) => services;
}
