/*
 * Reads one client kind's sign-in and licence API settings from
 * OpenIdConfigurationManager.Settings. Each value falls back to a built-in default when its key is
 * absent. Values are read once, in the constructor, so later changes to Settings do not reach an
 * existing instance.
 */
namespace PrideNex.Configuration
{
    public enum ConfigFileType
    {
        Desktop
    }

    /// <summary>
    /// The sign-in and licence API settings of one kind of client, read from
    /// OpenIdConfigurationManager.Settings under "PrideNex:{type}:{name}".
    /// </summary>
    public class OpenIdSettings
    {
        public OpenIdSettings(ConfigFileType configFileType)
        {
            // The enum name forms part of the key. For Desktop and ClientId, the key is
            // "PrideNex:Desktop:ClientId".
            string Setting(string name, string defaultValue) => OpenIdConfigurationManager.Settings[$"PrideNex:{configFileType}:{name}"] ?? defaultValue;

            AuthorityUri = Setting(nameof(AuthorityUri), "https://account.contoso.example");
            LicenseApiBaseUri = Setting(nameof(LicenseApiBaseUri), "https://licenseapi.contoso.example");
            ClientId = Setting(nameof(ClientId), "desktop");
            Scope = Setting(nameof(Scope), "openid profile email offline_access");
            RedirectUri = Setting(nameof(RedirectUri), "oob://desktopclient/valletecsoftware/sign-in");
        }

        public string AuthorityUri { get; }

        public string LicenseApiBaseUri { get; }

        public string ClientId { get; }

        public string Scope { get; }

        public string RedirectUri { get; }
    }

    public static class OpenIdConnectConstants
    {
        public const string ExpiresAtClaim = "expires_at";
    }
}
