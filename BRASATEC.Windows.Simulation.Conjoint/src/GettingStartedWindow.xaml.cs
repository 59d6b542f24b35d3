/*
 * Runs a tabbed getting-started wizard whose route depends on the role chosen on tab 0. The
 * analyst and end-user buttons store a set of tab indices and advance at once, and Next and Back
 * then skip any tab index outside that set. The checkbox stores the inverse of its state in the
 * app setting that controls whether the wizard is shown.
 */
using System.Linq;
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint {
    /// <summary>
    ///     Interaction logic for GettingStartedWindow.xaml
    /// </summary>
    internal partial class GettingStartedWindow {

        private readonly int[] analysttabs = {0, 1, 2, 4, 5, 6, 7, 8};
        private readonly int[] clienttabs = {0, 3, 4, 5, 6, 8};
        /// <summary>
        /// Stays null until a role button runs, which is why Next starts disabled.
        /// </summary>
        private int[] tabstoshow;

        public GettingStartedWindow() {
            InitializeComponent();
            ckShowWizard.IsChecked = !SimulatorApp.AppSettings.ShowGettingStarted;
            btNext.IsEnabled = false;
            btBack.IsEnabled = false;
            btBack.Visibility = Visibility.Hidden;
            tabs.SelectedIndex = 0;
        }

        private void ckShowWizard_Checked(object sender, RoutedEventArgs e) {
            SimulatorApp.AppSettings.ShowGettingStarted = !ckShowWizard.IsChecked.Value;
        }

        private void btBack_Click(object sender, RoutedEventArgs e) {
            btNext.IsEnabled = true;
            var nextIndex = tabs.SelectedIndex - 1;
            // Both role sets contain 0, so this downward search stops at tab 0 at the latest. For
            // example, Back from tab 3 with the end-user set skips tabs 2 and 1.
            while (!tabstoshow.Contains(nextIndex)) {
                nextIndex--;
            }
            tabs.SelectedIndex = nextIndex;
            if (tabs.SelectedIndex <= 0) {
                tabs.SelectedIndex = 0;
                btBack.IsEnabled = false;
                btBack.Visibility = Visibility.Hidden;
            }
        }

        private void btNext_Click(object sender, RoutedEventArgs e) {
            btBack.IsEnabled = true;
            btBack.Visibility = Visibility.Visible;
            var nextIndex = tabs.SelectedIndex + 1;
            while (!tabstoshow.Contains(nextIndex)) {
                nextIndex++;
            }
            tabs.SelectedIndex = nextIndex;
            // Next stays enabled only while the new index lies strictly between 0 and the last tab
            // index.
            btNext.IsEnabled = tabs.SelectedIndex > 0 && tabs.SelectedIndex < tabs.Items.Count - 1;
        }

        private void btClose_Click(object sender, RoutedEventArgs e) {
            Close();
        }

        private void btAnalyst_Click(object sender, RoutedEventArgs e) {
            tabstoshow = analysttabs;
            btNext.IsEnabled = true;
            // Moves off tab 0 to tab 1, the first analyst index after 0.
            btNext_Click(null, e);
        }

        private void btEndUser_Click(object sender, RoutedEventArgs e) {
            tabstoshow = clienttabs;
            btNext.IsEnabled = true;
            // Skips tabs 1 and 2 and lands on tab 3.
            btNext_Click(null, e);
        }
    }
}
