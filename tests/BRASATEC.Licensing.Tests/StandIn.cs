using System;
using System.IO;
using PrideNex.Configuration;
using WebServicesStandIn;
using Xunit;

namespace BRASATEC.Licensing.Tests
{
    /// <summary>
    /// The stand-in web services, started once for the collection; the PrideNex settings point at
    /// it, and the desktop client's data goes to a folder of its own, removed at the end.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        private readonly string _clientId = "licensing-tests-" + Guid.NewGuid().ToString("N");

        public StandInFixture()
        {
            Server = new WebServicesStandInServer();
            var settings = OpenIdConfigurationManager.Settings;
            settings["PrideNex:Desktop:AuthorityUri"] = Server.Url;
            settings["PrideNex:Desktop:LicenseApiBaseUri"] = Server.Url;
            settings["PrideNex:Desktop:ClientId"] = _clientId;
            settings["PrideNex:TokenEndpoint"] = Server.Url + "/connect/token";
            settings["PrideNex:ClientCredentialsClientId"] = "tests";
            settings["PrideNex:ClientCredentialsClientSecret"] = "secret";
        }

        public WebServicesStandInServer Server { get; }

        public void Dispose()
        {
            Server.Dispose();
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Contoso Labs", _clientId);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }

    [CollectionDefinition("Web services")]
    public class WebServicesCollection : ICollectionFixture<StandInFixture>
    {
    }
}
