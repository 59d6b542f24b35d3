/*
 * Code-behind for a modal window that adds no logic beyond loading its XAML-defined content in the
 * constructor, so any behaviour comes from that markup and from ModalWindowBase.
 */
using System.Windows;
using System.Windows.Controls;

using Synetors.Windows;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.Controls;
using Synetors.Windows.Editors;
using Synetors.Windows.Ribbon;

using BRASATEC.Desktop.Wpf.Application;


namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for AddConditionalPriceTableWindow.xaml
    /// </summary>
    internal partial class AddConditionalPriceTableWindow : ModalWindowBase
    {
        public AddConditionalPriceTableWindow()
        {
            InitializeComponent();
        }
    }
}
