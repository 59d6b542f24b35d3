/*
 * Code-behind for the reporting metrics window; the constructor loads the XAML-defined components
 * and checks for design mode.
 */
using System.ComponentModel;

namespace BRASATEC.Windows.Simulation.Conjoint {
    /// <summary>
    ///     Interaction logic for ReportingMetricsWindow.xaml
    /// </summary>
    internal partial class ReportingMetricsWindow {
        public ReportingMetricsWindow() {
            InitializeComponent();
            DesignerProperties.GetIsInDesignMode(this);
        }
    }
}
