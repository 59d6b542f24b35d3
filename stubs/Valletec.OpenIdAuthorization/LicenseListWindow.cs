// A stand-in for the vendor account library's licence window (Valletec.OpenIdAuthorization), written
// from the simulator's account menu (240 MenuTool): it shows who is signed in and until when.
using System.Windows;
using System.Windows.Controls;
using BRASATEC.Application.Licensing;

namespace Valletec.OpenIdAuthorization.LicenseManagement.UI
{
    public class LicenseListWindow : Window
    {
        public LicenseListWindow(ILicensing licensing)
        {
            Title = "Licenses";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var text = licensing.IsUserSignedIn
                ? string.Format(licensing.Locale, "Signed in as {0} until {1:g}.", licensing.UserName, licensing.SignInExpiration?.ToLocalTime())
                : "Not signed in: no licenses.";
            Content = new TextBlock { Text = text, Margin = new Thickness(12) };
        }
    }
}
