using System.Net.Http.Headers;
using Blazored.LocalStorage;

namespace RenbeNor.Application.Handlers.JwtHandler
{
    /// <summary>
    /// Puts the stored sign-in token on every request of the client it is attached to.
    /// </summary>
    public class JwtAuthorizationMessageHandler(ILocalStorageService localStorage) : DelegatingHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var token = await localStorage.GetItemAsync<string>("token", cancellationToken);
            if (!string.IsNullOrEmpty(token))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
