// A stand-in for the HttpClient extension of Thinktecture.IdentityModel.Client (not served) that
// 098 calls: sets the bearer token on the client's default request headers.
using System.Net.Http.Headers;

namespace System.Net.Http
{
    public static class HttpClientExtensions
    {
        public static void SetBearerToken(this HttpClient client, string token)
        {
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }
    }
}
