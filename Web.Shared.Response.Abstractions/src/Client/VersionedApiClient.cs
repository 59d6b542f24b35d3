using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Web.Shared.Response.Abstractions.Client
{
    /// <summary>
    /// Base for clients of a versioned web API: each request names the API version it was
    /// written against, and the answer's JSON body is read as the requested type.
    /// </summary>
    public abstract class VersionedApiClient
    {
        private readonly HttpClient _httpClient;

        protected VersionedApiClient(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        protected async Task<T> HandleRequestAsync<T>(HttpMethod method, string route, string apiVersion)
        {
            var separator = route.Contains("?") ? "&" : "?";
            using (var request = new HttpRequestMessage(method, route + separator + "api-version=" + apiVersion))
            using (var response = await _httpClient.SendAsync(request).ConfigureAwait(false))
            {
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject<T>(body);
            }
        }
    }
}
