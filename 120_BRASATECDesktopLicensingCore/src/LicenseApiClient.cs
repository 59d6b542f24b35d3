using System;
using System.Net.Http;
using System.Threading.Tasks;
using PrideNex.ClientApi;
using PrideNex.Configuration;
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    /// <summary>
    /// Client used to interact with the REST API. Be careful when you create
    /// it as it will be tied to an access token.
    /// </summary>
    public class LicenseApiClient : ApiClientBase, ILicenseApiClient
    {
        /// <summary>
        /// The HTTPClient instance used to make API requests.
        /// </summary>
        private static HttpClient _httpClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseApiClient"/> class.
        /// </summary>
        /// <param name="openIdSettings">The OpenId settings.</param>
        /// <param name="accessToken">The access token.</param>
        public LicenseApiClient(OpenIdSettings openIdSettings, string accessToken) :
            this(openIdSettings, accessToken, TimeSpan.FromMinutes(1))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseApiClient"/> class.
        /// </summary>
        /// <param name="openIdSettings">The OpenId settings.</param>
        /// <param name="accessToken">The access token.</param>
        /// <param name="timeout">The timeout for API requests.</param>
        public LicenseApiClient(OpenIdSettings openIdSettings, string accessToken, TimeSpan timeout) :
            base(openIdSettings.LicenseApiBaseUri, timeout, accessToken, "v1")
        {
        }

        #region Protected and Private Methods

        /// <summary>
        /// The HttpClient is static, so every LicenseApiClient in the process reuses the one
        /// created by the first call rather than opening new connections per instance.
        /// </summary>
        protected override HttpClient GetHttpClientInstance()
        {
            if (_httpClient == null)
            {
                _httpClient = CreateHttpClient();
            }

            return _httpClient;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Posts the product and device to the "Licenses" endpoint and returns the parsed license
        /// list without blocking the caller.
        /// </summary>
        public Task<GetLicensesModel> GetLicensesAsync(string productName, string deviceId)
        {
            var request = new LicenseRequest { ProductName = productName, DeviceId = deviceId };
            return PostWebRequestAsync<LicenseRequest, GetLicensesModel>("Licenses", request);
        }

        /// <summary>
        /// Blocking counterpart of GetLicensesAsync with the same request body and endpoint.
        /// </summary>
        public GetLicensesModel GetLicenses(string productName, string deviceId)
        {
            var request = new LicenseRequest { ProductName = productName, DeviceId = deviceId };            
            return PostWebRequest<LicenseRequest, GetLicensesModel>("Licenses", request);
        }

        #endregion
    }
}
