/*
 * Code-behind for a modal window whose constructor only loads its XAML-defined content and adds no
 * logic of its own.
 */
using System.Windows;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for NettedSharesWindow.xaml
    /// </summary>
    internal partial class NettedSharesWindow : ModalWindowBase
    {
        public NettedSharesWindow()
        {
            InitializeComponent();
        }
    }
}
