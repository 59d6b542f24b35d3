/*
 * Modal window code-behind; its constructor does nothing but load the content and bindings its
 * XAML markup declares.
 */
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for IncompatibleUtilityRunWindow.xaml
    /// </summary>
    internal partial class IncompatibleUtilityRunWindow : ModalWindowBase
    {
        public IncompatibleUtilityRunWindow()
        {
            InitializeComponent();
        }
    }
}
