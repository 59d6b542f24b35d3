/*
 * Code-behind for a modal window that only loads its XAML-defined content in the constructor; its
 * behaviour comes from that markup and ModalWindowBase.
 */
using System.Windows;
using System.Windows.Controls;

using Synetors.Windows;

using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Analysis.Simulation;

using BRASATEC.Analysis.Simulation.Conjoint;


namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for AttributeInfoWindow.xaml
    /// </summary>
    internal partial class AttributeInfoWindow : ModalWindowBase
    {
        public AttributeInfoWindow()
        {
            InitializeComponent();
        }
    }
}
