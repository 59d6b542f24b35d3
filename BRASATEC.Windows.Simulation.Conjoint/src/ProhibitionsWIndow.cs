/*
 * Code-behind for a modal prohibitions window; its constructor loads the XAML-defined content, and
 * the class adds no other logic.
 */
using System.Windows;
using System.ComponentModel;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for ProhibitionsWindow.xaml
    /// </summary>
    internal partial class ProhibitionsWindow : ModalWindowBase
    {
        public ProhibitionsWindow()
        {
            InitializeComponent();
            DesignerProperties.GetIsInDesignMode(this);
        }
    }
}
