/*
 * Code-behind for the share-of-preference settings window, which only loads its XAML components.
 */
namespace BRASATEC.Windows.Simulation.Conjoint {
    internal partial class ShareOfPreferenceSettingsWindow {
        public ShareOfPreferenceSettingsWindow() {
            InitializeComponent();
        }
    }
}
