using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using BRASATEC.Desktop.Licensing.Core;
using PrideNex.Desktop.Models;

namespace BRASATEC.Application.Licensing
{
    /// <summary>
    /// The desktop licensing in the form the simulator calls: sign-in in a window of its own,
    /// sign-out asked through a function, and one licence per product.
    /// </summary>
    public class Licensing : BRASATEC.Desktop.Licensing.Core.Licensing, ILicensing
    {
        private Func<bool> _userSigningOut;

        public Licensing()
        {
            UserSigningOut += (sender, e) => e.Cancel = _userSigningOut?.Invoke() == false;
        }

        Func<bool> ILicensing.UserSigningOut
        {
            get => _userSigningOut;
            set => _userSigningOut = value;
        }

        /// <summary>
        /// Returns at once; the outcome is published through Events.
        /// </summary>
        public async void SignIn(Window owner)
        {
            try
            {
                await SignInAsync(new SignInWindow { Owner = owner });
            }
            catch (Exception ex)
            {
                Events.GetEvent<LicensingErrorEvent>().Publish(ex.Message);
            }
        }

        /// <summary>
        /// Returns at once; the outcome is published through Events.
        /// </summary>
        public async void SignOut()
        {
            try
            {
                await SignOutAsync();
            }
            catch (Exception ex)
            {
                Events.GetEvent<LicensingErrorEvent>().Publish(ex.Message);
            }
        }

        async Task<ValletecLicenseInfo> ILicensing.GetLicenseInfoAsync(string productId)
        {
            License license = await GetRawLicenseInfoAsync(productId);
            return license == null ? null : new ValletecLicenseInfo(license.ProductID, license.Product, license.Size, license.Expiration, Locale);
        }

        /// <summary>
        /// Of several licences for the product, the one that runs longest.
        /// </summary>
        public async Task<License> GetRawLicenseInfoAsync(string productId)
        {
            return (await GetLicenseInfoAsync(new[] { productId })).OrderByDescending(l => l.Expiration).FirstOrDefault();
        }
    }
}
