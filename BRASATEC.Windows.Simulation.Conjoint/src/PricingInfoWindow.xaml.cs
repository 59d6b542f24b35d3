/*
 * Code-behind for the pricing info modal window; its constructor only loads the markup-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Windows.Simulation;

using Synetors.Controls.Menus;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for PricingInfoWindow.xaml
    /// </summary>
    internal partial class PricingInfoWindow : ModalWindowBase
    {
        public PricingInfoWindow()
        {
            InitializeComponent();
        }
    }
}
