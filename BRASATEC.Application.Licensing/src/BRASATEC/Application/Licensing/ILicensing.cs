using System;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows;
using Prism.Events;
using PrideNex.Desktop.Models;

namespace BRASATEC.Application.Licensing
{
    /// <summary>
    /// The licensing calls of the simulator (240). Licensing implements it over the desktop
    /// licensing (BRASATEC.Desktop.Licensing.Core), whose events it publishes.
    /// </summary>
    public interface ILicensing : IDisposable
    {
        IEventAggregator Events { get; }

        bool IsUserSignedIn { get; }

        string UserName { get; }

        /// <summary>
        /// UTC; null when signed out.
        /// </summary>
        DateTime? SignInExpiration { get; }

        CultureInfo Locale { get; }

        /// <summary>
        /// Asked before the user is signed out; false keeps the user signed in.
        /// </summary>
        Func<bool> UserSigningOut { get; set; }

        void SignIn(Window owner);

        void SignOut();

        /// <summary>
        /// The signed-in user's licence for the product; null when there is none.
        /// </summary>
        Task<ValletecLicenseInfo> GetLicenseInfoAsync(string productId);

        Task<License> GetRawLicenseInfoAsync(string productId);
    }
}
