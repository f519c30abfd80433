using System.Net.Http.Headers;
using Newtonsoft.Json;
using RenbeNor.Application.States;

namespace RenbeNor.Application.Helpers.API
{
    /// <summary>
    /// Static GET for callers without an injected client; Client is the backend's client that
    /// Program sets at start.
    /// </summary>
    public static class APIHelper
    {
        public static HttpClient Client { get; set; }

        public static async Task<T> GetAsyncResponse<T>(string requestUrl, CancellationToken cancellationToken)
        {
            using var request = new HttpRequestMessage(HttpMethod.Get, requestUrl);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Constants.JWTToken);
            var response = await Client.SendAsync(request, cancellationToken);
            return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync(cancellationToken));
        }
    }
}
