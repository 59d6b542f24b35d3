/*
 * Expiry helpers for License.
 */
using System;
using System.Globalization;
using BRASATEC.Desktop.Licensing.Abstractions;


namespace BRASATEC.Desktop.Licensing.Core
{
    public static class PrideNexLicenseExtensions
    {
        /// <summary>
        /// Strict comparison against local time: a license stops being current at its exact
        /// expiration, and a null license throws.
        /// </summary>
        public static bool IsCurrent(this License license)
        {
            return DateTime.Now < license.Expiration;
        }

        public static string GetLocalizedExpirationString(this License license, CultureInfo locale)
        {
            return license.Expiration.ToString("d", locale);
        }
    }
}
