/*
 * Code-behind for the search settings window. Besides loading its XAML, it commits edits in the
 * objective-limit grid whenever a combo editor's value changes.
 */
using System.Windows;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.Editors;

namespace BRASATEC.Windows.Simulation.Conjoint {
    /// <summary>
    ///     Interaction logic for SearchSettingsWindow.xaml
    /// </summary>
    internal partial class SearchSettingsWindow {

        public SearchSettingsWindow() {

            // Initialize components
            InitializeComponent();
        }

        /// <summary>
        /// Only XamComboEditor senders trigger a commit, so the active grid record is saved as soon
        /// as its selection changes.
        /// </summary>
        private void ObjectiveLimitChanged(object sender, RoutedPropertyChangedEventArgs<object> e) {
            if (!(sender is XamComboEditor)) {
                return;
            }
            objectivelimitgrid.ExecuteCommand(DataPresenterCommands.CommitChangesToActiveRecord);
        }
    }
}
