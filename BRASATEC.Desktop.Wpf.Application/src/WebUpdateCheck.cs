using System;
using System.Configuration;
using System.Net.Http;
using BRASATEC.Web.VersionChecker.Client;
using BRASATEC.Web.VersionChecker.Client.Abstractions.Models;

namespace BRASATEC.Desktop.Wpf.Application
{
    /// <summary>
    /// Asks the version-check service (196) whether a newer version of a product is out.
    /// </summary>
    public static class WebUpdateCheck
    {
        /// <summary>
        /// The service's address, from the setting "VersionCheckUrl"; without one no check is made.
        /// </summary>
        public static string ServiceUrl { get; set; } = ConfigurationManager.AppSettings["VersionCheckUrl"];

        /// <summary>
        /// The service's answer, or null when there is no service or it cannot be reached.
        /// </summary>
        public static VersionCheckResponse CheckForUpdate(string productname, string productversion)
        {
            if (string.IsNullOrEmpty(ServiceUrl))
            {
                return null;
            }
            try
            {
                using (var http = new HttpClient { BaseAddress = new Uri(ServiceUrl), Timeout = TimeSpan.FromSeconds(10) })
                {
                    return new VersionCheckerClient(http).CheckForUpdateAsync(productname, new Version(productversion)).GetAwaiter().GetResult()?.Data;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Greater than zero when version is newer than other.
        /// </summary>
        public static int CompareVersions(Version version, string other)
        {
            return version == null ? -1 : version.CompareTo(new Version(other));
        }
    }
}
