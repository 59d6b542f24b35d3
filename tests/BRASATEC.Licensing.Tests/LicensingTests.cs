/*
 * Exercises the desktop licensing flow against the test web server shared by the "Web services"
 * collection. The tests cover a sign-in refused at the authorize endpoint, a sign-out that a
 * subscriber can cancel, and a refused licence request that leaves products at demonstration
 * limits. They also cover service reachability probes and licence expiry. BrowserWindow follows
 * the sign-in start page's first redirect without a user, and GivenLicences feeds LicenseManager a
 * fixed set of licences so its rules can be checked without the server.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using BRASATEC.Desktop.Licensing.Abstractions;
using BRASATEC.Desktop.Licensing.Core;
using PrideNex;
using PrideNex.Configuration;
using Prism.Events;
using WebServicesStandIn;
using Xunit;
using License = PrideNex.Desktop.Models.License;

namespace BRASATEC.Licensing.Tests
{
    /// <summary>
    /// Shares one fixture, and so one server and one set of settings, with the other classes in
    /// this collection; xUnit runs the tests of a collection one after another.
    /// </summary>
    [Collection("Web services")]
    public class LicensingTests
    {
        private readonly WebServicesStandInServer _server;

        public LicensingTests(StandInFixture fixture)
        {
            _server = fixture.Server;
        }

        [Fact]
        public async Task L05_SignInIsRefused()
        {
            using (var licensing = new Desktop.Licensing.Core.Licensing())
            {
                string error = null;
                // The refusal arrives as an event through the aggregator, not as an exception, so
                // the message is captured here and asserted on after the call.
                licensing.Events.GetEvent<LicensingErrorEvent>().Subscribe(message => error = message);

                await licensing.SignInAsync(new BrowserWindow());

                // The server records each request as method and path, so this proves BrowserWindow
                // really fetched the start URL.
                Assert.Contains("GET /connect/authorize", _server.Requests);
                Assert.Contains("access_denied", error);
                Assert.False(licensing.IsUserSignedIn);
            }
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public async Task L05_SignOutCanBeCancelledByTheProgram(bool cancel, bool signedOut)
        {
            using (var licensing = new Desktop.Licensing.Core.Licensing())
            {
                bool published = false;
                licensing.Events.GetEvent<UserSignedOutEvent>().Subscribe(() => published = true);
                // The handler's Cancel value decides whether UserSignedOutEvent is published:
                // cancel true gives no event, cancel false gives one.
                licensing.UserSigningOut += (sender, e) => e.Cancel = cancel;

                await licensing.SignOutAsync();

                Assert.Equal(signedOut, published);
            }
        }

        [Fact]
        public async Task L06_LicenceRequestIsRefusedSoTheProductsKeepTheirDemonstrationLimits()
        {
            var client = new LicenseApiClient(new OpenIdSettings(ConfigFileType.Desktop), "access-token");
            // The direct call shows the server answers 401 to this token; the manager below must
            // turn the same refusal into demonstration mode instead of throwing.
            var refused = await Assert.ThrowsAsync<PrideNexException>(() => client.GetLicensesAsync("Tests v1", "device"));
            Assert.Equal(HttpStatusCode.Unauthorized, refused.HttpStatusCode);

            using (var licensing = new Desktop.Licensing.Core.Licensing())
            {
                var manager = new LicenseManager(licensing, licensing.Events);
                await manager.UpdateLicensesAsync();

                // The demonstration limits checked here are 3 attributes for Cbc, 20 for MaxDiff
                // in general and 5 respondents for CbcHb, while MarketSimulator is not licensed at
                // all.
                Assert.Equal(new[] { LicensingMode.Demonstration }, manager.LicensingModes);
                Assert.False(manager.IsProductLicensed(ProductCode.MarketSimulator));
                Assert.Equal(3, manager.GetLicenseLimit(ProductCode.Cbc, LicenseComponent.Attribute));
                Assert.Equal(20, manager.GetLicenseLimit(ProductCode.MaxDiff, LicenseComponent.General));
                Assert.Equal(5, manager.GetLicenseLimit(ProductCode.CbcHb, LicenseComponent.MaxRespondents));
            }
        }

        [Fact]
        public void L08_ServiceIsReachableOnlyWhileItAnswers()
        {
            var settings = OpenIdConfigurationManager.Settings;
            Assert.True(InternetServices.IsAccountWebsiteAvailable);
            Assert.True(InternetServices.IsLicenseApiAvailable);

            // Port 0 lets the OS pick a free port; stopping the listener at once leaves an address
            // where nothing answers, so the probe must report false.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            settings["PrideNex:Desktop:LicenseApiBaseUri"] = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            try
            {
                Assert.False(InternetServices.IsLicenseApiAvailable);
            }
            finally
            {
                // Points the licence API back at the server, even if the assertion failed, so
                // later tests in the collection reach it again.
                settings["PrideNex:Desktop:LicenseApiBaseUri"] = _server.Url;
            }
        }

        [Fact]
        public async Task L07_ExpiredLicenceIsNotCurrent()
        {
            // Expired one day ago; although it is handed to the manager as a licence, it must not
            // count.
            var expired = new License { ProductID = "SIMS", Size = "Advanced", Expiration = DateTime.Now.AddDays(-1) };
            var manager = new LicenseManager(new GivenLicences(expired), new EventAggregator());

            await manager.UpdateLicensesAsync();

            Assert.False(expired.IsCurrent());
            Assert.Equal(LicensingMode.Demonstration, manager.CurrentLicensingMode);
            Assert.False(manager.IsProductLicensed(ProductCode.MarketSimulator));
            // MarketSimulator gets a limit of 0 here, unlike the nonzero demonstration limits of
            // the other products.
            Assert.Equal(0, manager.GetLicenseLimit(ProductCode.MarketSimulator, LicenseComponent.General));
        }

        /// <summary>
        /// Plays the user's browser: opens the start page and keeps the address it is sent back to.
        /// </summary>
        private class BrowserWindow : IRequestSignInWindow
        {
            /// <summary>
            /// Set by Initialize before ShowModal runs; ShowModal checks the redirect target
            /// against it.
            /// </summary>
            private string _redirectUri;
            private string _startUrl;

            public string CallbackData { get; private set; }

            public void Initialize(string redirectUri, string startUrl)
            {
                _redirectUri = redirectUri;
                _startUrl = startUrl;
            }

            public void ShowModal()
            {
                // Turning redirects off leaves the first answer's Location header readable instead
                // of followed.
                using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                {
                    string location = client.GetAsync(_startUrl).Result.Headers.Location?.OriginalString;
                    // Only a redirect back to the redirect URI becomes callback data; any other
                    // answer leaves CallbackData null.
                    CallbackData = location != null && location.StartsWith(_redirectUri) ? location : null;
                }
            }
        }

        /// <summary>
        /// Hands LicenseManager the licences a test gives, as the licensing does with the verified ones.
        /// </summary>
        private class GivenLicences : ILicensing
        {
            private readonly License[] _licenses;

            public GivenLicences(params License[] licenses)
            {
                _licenses = licenses;
            }

            public IEventAggregator Events { get; } = new EventAggregator();

            public CultureInfo Locale => CultureInfo.InvariantCulture;

            public bool IsUserSignedIn => true;

            public string UserName => "user";

            public string ContactId => "contact";

            public event System.ComponentModel.CancelEventHandler UserSigningOut;

            public Task SignInAsync(IRequestSignInWindow signInWindow) => Task.CompletedTask;

            public Task SignOutAsync() => Task.CompletedTask;

            /// <summary>
            /// Returns the given licences whatever product ids are asked for.
            /// </summary>
            public Task<IEnumerable<License>> GetLicenseInfoAsync(params string[] productIds) => Task.FromResult<IEnumerable<License>>(_licenses);

            public void Dispose()
            {
            }
        }
    }
}
