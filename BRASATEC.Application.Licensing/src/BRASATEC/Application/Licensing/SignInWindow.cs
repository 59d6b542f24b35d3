using System;
using System.Windows;
using System.Windows.Controls;
using BRASATEC.Desktop.Licensing.Abstractions;

namespace BRASATEC.Application.Licensing
{
    /// <summary>
    /// The window in which the user signs in on the account server's pages: a browser that opens
    /// the start URL and closes on the redirect to the redirect URI, keeping that address as the
    /// callback data.
    /// </summary>
    public class SignInWindow : Window, IRequestSignInWindow
    {
        private readonly WebBrowser _browser = new WebBrowser();
        private string _redirectUri;

        public SignInWindow()
        {
            Title = "Sign In";
            Width = 520;
            Height = 680;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            Content = _browser;
            _browser.Navigating += (sender, e) =>
            {
                if (e.Uri != null && e.Uri.OriginalString.StartsWith(_redirectUri, StringComparison.OrdinalIgnoreCase))
                {
                    CallbackData = e.Uri.OriginalString;
                    e.Cancel = true;
                    Close();
                }
            };
        }

        public string CallbackData { get; private set; }

        public void Initialize(string redirectUri, string startUrl)
        {
            _redirectUri = redirectUri;
            _browser.Navigate(startUrl);
        }

        public void ShowModal()
        {
            ShowDialog();
        }
    }
}
