using System.Windows;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for SensitivitySettingsWindow.xaml
    /// </summary>
    internal partial class SensitivitySettingsWindow : ModalWindowBase
    {
        /// <summary>
        /// Initializes a new <see cref="SensitivitySettingsWindow"/>.
        /// </summary>
        public SensitivitySettingsWindow()
        {
            // The dialog has no logic of its own; everything is declared in the XAML.
            InitializeComponent();
        }
    }
}
