using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Prism.Events;
using PrideNex.Desktop.Models;

namespace BRASATEC.Desktop.Licensing.Abstractions
{
    /// <summary>
    /// Sign-in to the account server and the signed-in user's licences.
    /// </summary>
    public interface ILicensing : IDisposable
    {
        IEventAggregator Events { get; }

        CultureInfo Locale { get; }

        bool IsUserSignedIn { get; }

        string UserName { get; }

        string ContactId { get; }

        /// <summary>
        /// Raised before signing out; a handler that sets Cancel keeps the user signed in.
        /// </summary>
        event System.ComponentModel.CancelEventHandler UserSigningOut;

        Task SignInAsync(IRequestSignInWindow signInWindow);

        Task SignOutAsync();

        /// <summary>
        /// The signed-in user's verified licences, for the given products (all when none given).
        /// </summary>
        Task<IEnumerable<License>> GetLicenseInfoAsync(params string[] productIds);
    }

    /// <summary>
    /// The licences of the signed-in user sorted by licensing mode, with each product's limits.
    /// </summary>
    public interface ILicenseManager : ILicensing
    {
        Task UpdateLicensesAsync();

        IList<LicensingMode> LicensingModes { get; }

        LicensingMode CurrentLicensingMode { get; set; }

        IList<License> GetLicensesForMode(LicensingMode licensingMode);

        bool IsProductLicensed(ProductCode productCode);

        string GetLicenseSize(ProductCode productCode);

        int GetLicenseLimit(ProductCode productCode, LicenseComponent component);
    }

    /// <summary>
    /// The window in which the user signs in on the account server's pages: it opens the start URL
    /// and keeps the data of the redirect to the redirect URI (null when closed without one).
    /// </summary>
    public interface IRequestSignInWindow
    {
        void Initialize(string redirectUri, string startUrl);

        /// <summary>
        /// Returns when the window has closed.
        /// </summary>
        void ShowModal();

        string CallbackData { get; }
    }
}
