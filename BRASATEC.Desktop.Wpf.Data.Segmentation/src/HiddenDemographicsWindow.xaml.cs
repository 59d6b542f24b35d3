/*
 * A WPF window with no logic of its own; the constructor only builds the XAML-declared layout.
 */
using System.Windows;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    public partial class HiddenDemographicsWindow : Window
    {
        public HiddenDemographicsWindow()
        {
            InitializeComponent();
        }
    }
}
