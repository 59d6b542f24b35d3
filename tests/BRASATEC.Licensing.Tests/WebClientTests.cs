/*
 * Tests web clients against the shared test server. The version checker must report an update only
 * when the server's latest version is newer, API error statuses must come back as
 * PrideNexException with user-facing text, and a client-credentials token request must be refused.
 * LicenseApiStatus is put back to Unauthorized after each case because other tests in the
 * collection expect that answer.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BRASATEC.Web.VersionChecker.Client;
using PrideNex;
using PrideNex.ClientApi;
using PrideNex.Desktop.Models;
using WebServicesStandIn;
using Xunit;

namespace BRASATEC.Licensing.Tests
{
    [Collection("Web services")]
    public class WebClientTests
    {
        private readonly WebServicesStandInServer _server;

        public WebClientTests(StandInFixture fixture)
        {
            _server = fixture.Server;
        }

        [Theory]
        [InlineData("1.0.0", "1.2.0", true)]
        [InlineData("1.2.0", "1.2.0", false)]
        public async Task L02_UpdateCheckReportsOnlyANewerVersion(string installed, string latest, bool update)
        {
            // The response always carries this version as the latest, and Update is set only when
            // it is newer than the installed one: 1.0.0 against 1.2.0 gives an update, 1.2.0
            // against 1.2.0 none.
            _server.LatestVersion = Version.Parse(latest);
            var client = new VersionCheckerClient(new HttpClient { BaseAddress = new Uri(_server.Url) });

            var response = await client.CheckForUpdateAsync("ChoiceSimulator", Version.Parse(installed));

            Assert.Equal(Version.Parse(latest), response.Data.Latest.Version);
            Assert.Equal(update, response.Data.Update != null);
        }

        [Theory]
        [InlineData(HttpStatusCode.BadGateway, "could not be reached")]
        [InlineData(HttpStatusCode.BadRequest, "Try signing out and sign in again")]
        [InlineData(HttpStatusCode.ProxyAuthenticationRequired, "check your proxy server settings")]
        [InlineData(HttpStatusCode.Forbidden, "No licence is issued to this account.")]
        public async Task L03_ErrorAnswerIsMappedToItsFriendlyMessage(HttpStatusCode status, string message)
        {
            // Each status is mapped to its own message fragment, so one case per status shows the
            // mapping is not a single catch-all text.
            _server.LicenseApiStatus = status;
            try
            {
                var error = await Assert.ThrowsAsync<PrideNexException>(() => new FriendlyClient(_server.Url).GetLicensesAsync());
                Assert.Contains(message, error.Message);
            }
            finally
            {
                _server.LicenseApiStatus = HttpStatusCode.Unauthorized;
            }
        }

        [Fact]
        public async Task L04_TokenRequestIsRefused()
        {
            // The fixture sets client id "tests" and secret "secret", and the server answers this
            // request with invalid_client.
            var error = await Assert.ThrowsAsync<PrideNexException>(() => ClientAccessTokenSingleton.Instance.TokenAsync("licenseapi"));

            Assert.Contains("invalid_client", error.Message);
        }

        /// <summary>
        /// An API client as the program derives one, with friendly errors.
        /// </summary>
        private class FriendlyClient : ApiClientBase
        {
            /// <summary>
            /// Passes true as the last base-constructor argument; the doc comment describes this
            /// client as giving friendly errors, and L03 asserts on those texts.
            /// </summary>
            public FriendlyClient(string baseServerUri) : base(baseServerUri, "access-token", "v1", true)
            {
            }

            /// <summary>
            /// The relative path "Licenses" is answered with whatever status LicenseApiStatus is
            /// set to.
            /// </summary>
            public Task<GetLicensesModel> GetLicensesAsync() => GetWebRequestAsync<GetLicensesModel>("Licenses");
        }
    }
}
