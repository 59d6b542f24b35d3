/*
 * Code-behind for the PowerPoint report settings dialog, derived from ModalWindowBase; the
 * constructor only loads the XAML-defined content, so layout and bindings come from the markup.
 */
using Synetors.Controls.Grids;
using Synetors.Documents.Excel;
using System.Windows.Controls;
using System.Windows;
using Synetors.Windows.DataPresenter;
using Synetors.Controls.Charts;
using Microsoft.Win32;
using BRASATEC.Desktop.Wpf.Application;
using System.Windows.Controls.Primitives;
using Synetors.Windows.Ribbon;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for PowerPointReportSettingsWindow.xaml
    /// </summary>
    partial class PowerPointReportSettingsWindow : ModalWindowBase
    {
        public PowerPointReportSettingsWindow()
        {
            InitializeComponent();
        }
    }
}
