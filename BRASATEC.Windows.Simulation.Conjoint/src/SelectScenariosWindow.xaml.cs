/*
 * Code-behind for the scenario selection window; the constructor loads the XAML-defined components
 * and checks for design mode.
 */
using System.ComponentModel;

namespace BRASATEC.Windows.Simulation.Conjoint {

    /// <summary>
    ///     Interaction logic for SelectScenariosWindow.xaml
    /// </summary>
    internal partial class SelectScenariosWindow {
        public SelectScenariosWindow() {
            InitializeComponent();
            DesignerProperties.GetIsInDesignMode(this);
        }
    }
}
