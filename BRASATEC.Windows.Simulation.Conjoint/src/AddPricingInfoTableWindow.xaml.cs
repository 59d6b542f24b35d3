/*
 * Code-behind of a modal window; its constructor only loads the layout defined in XAML.
 */
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for AddPricingInfoTableWindow.xaml
    /// </summary>
    internal partial class AddPricingInfoTableWindow : ModalWindowBase
    {
        public AddPricingInfoTableWindow()
        {
            InitializeComponent();
        }
    }
}
