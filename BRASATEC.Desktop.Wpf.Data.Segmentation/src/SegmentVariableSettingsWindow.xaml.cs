/*
 * Code-behind for the modal segment settings dialog; the creating code sets its DataContext.
 */
using System.Windows;

namespace BRASATEC.Desktop.Wpf.Data.Segmentation
{
    /// <summary>
    /// Interaction logic for SegmentVariableSettingsWindow.xaml
    /// </summary>
    public partial class SegmentVariableSettingsWindow : Window
    {
        public SegmentVariableSettingsWindow()
        {
            InitializeComponent();
        }
    }
}
