/*
 * Shows the signed-in account on a ribbon menu tool, with menu items that open the license list,
 * the account website and sign-out. Loaded gets the license manager, subscribes RefreshUI to
 * sign-in and sign-out events, sets the initial state and starts a six-hour timer. Each tick
 * re-checks the sign-in expiry. The icon and tooltip switch to a warning once expiry is within
 * three days, UTC. The click handlers, the timer and RefreshUI all use the licensing field, which
 * only Loaded assigns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Synetors.Windows.Ribbon;
using BRASATEC.Application.Licensing;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>Interaction logic for MenuTool.xaml</summary>
    internal partial class ValletecAccountMenuTool
    {
        private DispatcherTimer timer;
        private ILicensing licensing;

        /// <summary>Initializes a new instance of the <see cref="ValletecAccountMenuTool" /> class</summary>
        public ValletecAccountMenuTool()
        {
            InitializeComponent();
        }

        private void MenuTool_Loaded(object sender, RoutedEventArgs e)
        {
            // In the designer nothing is subscribed and licensing stays null.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            licensing = LicensingHelpers.GetLicenseManager();
            // These events may arrive on any thread, so RefreshUI marshals its work onto the UI
            // thread.
            licensing.Events.GetEvent<UserSignedInEvent>().Subscribe(() => RefreshUI(true));
            licensing.Events.GetEvent<UserSignedOutEvent>().Subscribe(() => RefreshUI(false));

            RefreshUI(licensing.IsUserSignedIn);

            // A DispatcherTimer ticks on the UI thread, so the tick handler can set SmallImage and
            // ToolTip directly.
            timer = new DispatcherTimer
            {
                Interval = new TimeSpan(6, 0, 0)
            };
            timer.Tick += Timer_Tick;
            timer.Start();

            var expiredutcDateTime = licensing.SignInExpiration;
            if (expiredutcDateTime != null)
            {
                // With expiry on the 10th, a current time of the 8th gives the 11th, which is not
                // before the 10th, so the warning shows; a current time of the 6th gives the 9th
                // and keeps the user icon.
                if (DateTime.UtcNow.AddDays(3) >= (DateTime)expiredutcDateTime)
                {
                    SmallImage = (ImageSource)Resources["WarningIcon"];
                    ToolTip = string.Format("For security, you will automatically be signed out on {0}.  At that point you must sign in again.  You may also sign out manually and sign in again.", ((DateTime)expiredutcDateTime).ToString("d", licensing.Locale));
                }
                else
                {
                    SmallImage = (ImageSource)Resources["UserIcon"];
                    ToolTip = null;
                }
            }
            else
            {
                SmallImage = (ImageSource)Resources["UserIcon"];
                ToolTip = null;
            }
        }

        private void LicenseInformation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = new LicenseListWindow(licensing);

                DependencyObject parent = Parent;
                // The window is searched for from the logical parent up through visual parents; if
                // none is found, the dialog opens without an owner.
                while (parent as Window == null && parent != null)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                if (parent != null)
                {
                    window.Owner = parent as Window;
                }

                window.ShowDialog();
            }
            catch (Exception ex)
            {
                // Any failure to create or show the dialog is reported in a message box instead of
                // propagating.
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void BrowseValletecAccount_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("http://account.vendor.example/");
            }
            catch
            {
                // Any launch failure falls back to telling the user to browse to the site by hand.
                MessageBox.Show(
                    "The Valletec Software Account website could not be automatically launched.  Please use your web browser to visit http://account.vendor.example.",
                    "Browse to Valletec Software Account",
                    MessageBoxButton.OK,
                    MessageBoxImage.Asterisk);
            }
        }

        private void SignOut_Click(object sender, RoutedEventArgs e)
        {
            licensing.SignOut();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            RefreshExpiredTooltipAndWarningIcon();
        }

        private void RefreshExpiredTooltipAndWarningIcon()
        {
            // A null expiry here means signed out and shows a warning prompt, unlike Loaded, which
            // shows the plain user icon for null.
            var expiredUtcDateTime = licensing.SignInExpiration;
            if (expiredUtcDateTime == null)
            {
                // signed out
                SmallImage = (ImageSource)Resources["WarningIcon"];
                ToolTip = "You must sign in before continuing.";
                return;
            }

            // check if sign-in expires within three days
            if (DateTime.UtcNow.AddDays(3) >= (DateTime)expiredUtcDateTime)
            {
                SmallImage = (ImageSource)Resources["WarningIcon"];
                ToolTip =
                    $"For security, you will automatically be signed out on {((DateTime)expiredUtcDateTime).ToString("d", licensing.Locale)}.  At that point you must sign in again.  You may also sign out manually and sign in again.";
            }
            else
            {
                SmallImage = (ImageSource)Resources["UserIcon"];
                ToolTip = null;
            }
        }

        private void RefreshUI(bool issignedin)
        {
            // Invoke runs the update synchronously on the UI thread, whichever thread raised the
            // sign-in or sign-out event.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (issignedin)
                {
                    Caption = " " + licensing.UserName;

                    IsEnabled = true;
                    RefreshExpiredTooltipAndWarningIcon();
                }
                else
                {
                    // When signed out, the tool is disabled with an empty caption and tooltip and
                    // the plain user icon.
                    Caption = string.Empty;
                    IsEnabled = false;
                    SmallImage = (ImageSource)Resources["UserIcon"];
                    ToolTip = string.Empty;
                }
            }));
        }
    }
}
