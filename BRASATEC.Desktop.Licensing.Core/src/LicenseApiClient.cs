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
            base(openIdSettings.LicenseApiBaseUri, accessToken, "v1", false)
        {
            Timeout = timeout;
        }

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

        [Obsolete("Use the more complex overload instead.")]
        public Task<GetLicensesModel> GetLicensesAsync() => GetLicensesAsync(null, null);

        [Obsolete("Use the more complex overload instead.")]
        public GetLicensesModel GetLicenses() => GetLicenses(null, null);

        #endregion
    }
}
