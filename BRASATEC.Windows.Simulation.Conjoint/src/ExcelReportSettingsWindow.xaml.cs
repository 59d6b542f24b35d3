/*
 * Code-behind for the Excel report settings window; the constructor only loads the XAML-defined
 * components, so its behavior is defined in the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for ExcelReportSettingsWindow.xaml
    /// </summary>
    internal partial class ExcelReportSettingsWindow
    {
        public ExcelReportSettingsWindow() : base()
        {
            InitializeComponent();
        }
   }
}
