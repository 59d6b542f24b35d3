/*
 * Code-behind for the scenario view user control; the constructor only loads its XAML-defined
 * content, leaving layout and bindings to the markup.
 */
using System.Windows;
using System.Windows.Controls;
using Synetors.Windows.Editors;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.Ribbon;
using Prism.Events;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for ScenarioView.xaml
    /// </summary>
    partial class ScenarioView : UserControl
    {
        public ScenarioView()
        {
            InitializeComponent();
        }
    }
}
