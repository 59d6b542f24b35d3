/*
 * Code-behind for the demographic variable info control, which only loads its XAML-defined
 * content.
 */
using BRASATEC.Analysis.Simulation.Conjoint;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for DemographicVariableInfoView.xaml
    /// </summary>
    internal partial class DemographicVariableInfoView : UserControl
    {
        public DemographicVariableInfoView()
        {
            InitializeComponent();
        }
    }
}
