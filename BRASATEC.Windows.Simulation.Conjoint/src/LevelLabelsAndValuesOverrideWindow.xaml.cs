/*
 * Modal window code-behind; constructing it only runs InitializeComponent, which loads the content
 * and bindings its XAML declares.
 */
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for LevelLabelsAndValuesOverrideWindow.xaml
    /// </summary>
    internal partial class LevelLabelsAndValuesOverrideWindow : ModalWindowBase
    {
        public LevelLabelsAndValuesOverrideWindow()
        {
            InitializeComponent();
        }
    }
}
