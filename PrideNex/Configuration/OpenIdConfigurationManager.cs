using System.Collections.Specialized;
using System.Configuration;

namespace PrideNex.Configuration
{
    /// <summary>
    /// The PrideNex settings, copied once from the application's configuration file (appSettings,
    /// keys "PrideNex:..."); a host can change them in Settings before it creates the clients.
    /// </summary>
    public static class OpenIdConfigurationManager
    {
        public static NameValueCollection Settings { get; } = new NameValueCollection(ConfigurationManager.AppSettings);

        public static string TokenEndpoint => Settings["PrideNex:TokenEndpoint"];

        public static string ClientCredentialsClientId => Settings["PrideNex:ClientCredentialsClientId"];

        public static string ClientCredentialsClientSecret => Settings["PrideNex:ClientCredentialsClientSecret"];
    }
}
