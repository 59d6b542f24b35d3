/*
 * Code-behind for a public modal window whose constructor only loads its XAML-defined content and
 * adds nothing else.
 */
using System.Windows;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for RandomizedFirstChoiceSettingsWindow.xaml
    /// </summary>
    public partial class RandomizedFirstChoiceSettingsWindow : ModalWindowBase
    {
        public RandomizedFirstChoiceSettingsWindow()
        {
            InitializeComponent();
        }
    }
}
