/*
 * Builds a GET route from a product name and version and sends it through the inherited request
 * helper, returning the service's wrapped version-check result.
 */
using System.Net.Http;
using System.Threading.Tasks;
using BRASATEC.Web.VersionChecker.Client.Abstractions;
using BRASATEC.Web.VersionChecker.Client.Abstractions.Models;
using Web.Shared.Response.Abstractions.Client;
using Web.Shared.Response.Abstractions.DtoModels;

namespace BRASATEC.Web.VersionChecker.Client
{
    /// <inheritdoc cref="IVersionCheckerClient" />
    public class VersionCheckerClient : VersionedApiClient, IVersionCheckerClient
    {
        /// <summary>
        /// Placeholder {0} takes the product name and {1} takes the three-part version string.
        /// </summary>
        private const string Route = "/Version?productName={0}&productVersion={1}";

        /// <inheritdoc cref="VersionCheckerClient" />
        public VersionCheckerClient(HttpClient httpClient) : base(httpClient)
        {
        }

        /// <inheritdoc cref="IVersionCheckerClient.CheckForUpdateAsync" />
        public async Task<ApiResponse<VersionCheckResponse>> CheckForUpdateAsync(string productName, System.Version productVersion)
        {
            string route = string.Format(Route, productName, productVersion.ToString(3));

            return await HandleRequestAsync<ApiResponse<VersionCheckResponse>>(HttpMethod.Get, route, "1.1").ConfigureAwait(false);
        }
    }
}
