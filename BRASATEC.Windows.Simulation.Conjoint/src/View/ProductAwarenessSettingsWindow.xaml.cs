/*
 * Code-behind for a modal window derived from ModalWindowBase; its constructor only loads the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint.View
{
    /// <summary>
    /// Interaction logic for ProductAwarenessSettingsWindow.xaml
    /// </summary>
    internal partial class ProductAwarenessSettingsWindow : BRASATEC.Desktop.Wpf.Application.ModalWindowBase
    {
        public ProductAwarenessSettingsWindow()
        {
            this.InitializeComponent();
        }
    }
}
