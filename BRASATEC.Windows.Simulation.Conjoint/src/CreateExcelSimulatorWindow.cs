/*
 * Modal dialog code-behind whose constructor only loads the layout and bindings declared in the
 * window's XAML markup.
 */
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for CreateExcelSimulator.xaml
    /// </summary>
    internal partial class CreateExcelSimulatorWindow : ModalWindowBase
    {
        public CreateExcelSimulatorWindow()
        {
            InitializeComponent();
        }
    }
}
