/*
 * Code-behind for a modal window, based on ModalWindowBase, whose constructor only loads the
 * content defined in its XAML.
 */
using BRASATEC.Desktop.Wpf.Application;
using System.ComponentModel;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for SelectObjectiveFunctionsWindow.xaml
    /// </summary>
    internal partial class SelectObjectiveFunctionsWindow : ModalWindowBase
    {
        public SelectObjectiveFunctionsWindow()
        {
            this.InitializeComponent();

            DesignerProperties.GetIsInDesignMode(this);
        }
    }
}
