using System.Windows;
using System.Windows.Controls;

using BRASATEC.Windows.Application;
using BRASATEC.Windows.Simulation;

using Synetors.Controls.Menus;
using LightsOutStringResources = BRASATEC.Windows.Simulation.Resources.Simulation.LightsOutResources;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for PricingInfoWindow.xaml
    /// </summary>
    internal partial class PricingInfoWindow : ModalWindowBase
    {
        /// <summary>
        /// The window's content is defined in XAML; the code-behind only loads it.
        /// </summary>
        public PricingInfoWindow()
        {
            InitializeComponent();
        }
    }
}
