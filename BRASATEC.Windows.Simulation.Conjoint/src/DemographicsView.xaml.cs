/*
 * Code-behind for the demographics user control; its constructor only loads the markup-defined
 * content.
 */
using System.Windows.Controls;
using System.Dynamic;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.DataPresenter;
using Synetors.Windows;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for DemographicsView.xaml
    /// </summary>
    internal partial class DemographicsView : UserControl
    {
        public DemographicsView()
        {
            InitializeComponent();
        }
    }
}
