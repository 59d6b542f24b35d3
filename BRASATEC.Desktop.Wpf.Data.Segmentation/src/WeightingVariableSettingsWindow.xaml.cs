/*
 * Code-behind for a WPF window whose constructor only loads its XAML-defined content.
 */
using System.Windows;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    /// <summary>
    /// Interaction logic for WeightingVariableSettingsWindow.xaml
    /// </summary>
    public partial class WeightingVariableSettingsWindow : Window
    {
        public WeightingVariableSettingsWindow()
        {
            this.InitializeComponent();
        }
    }
}
