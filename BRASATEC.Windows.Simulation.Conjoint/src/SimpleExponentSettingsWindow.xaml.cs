/*
 * Code-behind for the simple exponent settings window; the constructor loads the XAML-defined
 * components and checks for design mode.
 */
using System.ComponentModel;

namespace BRASATEC.Windows.Simulation.Conjoint {
    /// <summary>
    ///     Interaction logic for SimpleExponentSettingsWindow.xaml
    /// </summary>
    internal partial class SimpleExponentSettingsWindow {
        public SimpleExponentSettingsWindow() {
            InitializeComponent();
            DesignerProperties.GetIsInDesignMode(this);
        }
    }
}
