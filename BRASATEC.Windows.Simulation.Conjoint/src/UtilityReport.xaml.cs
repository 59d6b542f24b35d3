/*
 * Code-behind for a ribbon window holding charts and editable grids. Clicking a pie slice toggles
 * its explosion. Before a grid pastes, empty rows are appended to its bound collection so that
 * every clipboard line has a row. A ribbon click commits the edit of a grid hosted in the current
 * popup, and several checkbox clicks open their drop-down menus.
 */
using System;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using Synetors.Windows;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.Ribbon;
using Synetors.Windows.Controls;
using Synetors.Windows.Editors;
using Synetors.Controls.Grids;
using Synetors.Controls.Charts;
using Synetors.Controls.Menus;

using BRASATEC.Analysis.Simulation;
using BRASATEC.Application;

using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for UtilityReportWindow.xaml
    /// </summary>
    public partial class UtilityReportWindow : XamRibbonWindow
    {
        private System.Windows.Controls.Primitives.Popup oCurrentPopup = null;

        public UtilityReportWindow()
        {
            InitializeComponent();
        }

        private void pieChart_SliceClick(object sender, SliceClickEventArgs e)
        {
            e.IsExploded = !e.IsExploded;
        }

        private void DataPresenterBase_OnExecutingCommand(object sender, Synetors.Windows.Controls.Events.ExecutingCommandEventArgs e)
        {
            UIServices.SetBusyState();

            // If the clipboard holds more lines than the active row plus the rows below it, rows
            // are added. For example, with 10 records, active index 7 and 5 clipboard lines, 2
            // rows are below, and the loop runs for i = 1 and 2, adding 2 rows. The active row is
            // counted because the paste starts there. This needs an active record and a DataSource
            // that is an ObservableCollection of BindableDynamicDictionary.
            if (e.Command == DataPresenterCommands.Paste)
            {
                XamDataGrid xamGrid = (XamDataGrid)sender;

                int nRecordsToPaste = this.RecordsToPasteInClipboard();
                int nRecordsAtBottom =
                    xamGrid.Records.Count - 1 - xamGrid.ActiveRecord.Index;

                if (nRecordsAtBottom < nRecordsToPaste)
                {
                    for (int i = 1; i < (nRecordsToPaste - nRecordsAtBottom); i++)
                    {
                        ((ObservableCollection<BindableDynamicDictionary>)xamGrid.DataSource).Add(new BindableDynamicDictionary());
                    }
                }
            }
        }

        private int RecordsToPasteInClipboard()
        {
            // With Windows line breaks, each "\r\n" ends in one '\n', so each line is counted
            // once; for example, "a\r\nb" gives 2.
            string stringData = Clipboard.GetData(DataFormats.Text) as string;

            if (stringData == null)
            {
                return 0;
            }

            // Counts newline characters plus a last line with no trailing newline; empty text
            // gives 0.
            return stringData.ToCharArray().Count(c => c == '\n') + (stringData.Length > 0 && !stringData.EndsWith("\n") ? 1 : 0);
        }

        /// <summary>
        /// Assumes the popup's parent is a Grid whose first child is the XamDataGrid being edited,
        /// so a pending cell edit is committed before the ribbon command acts.
        /// </summary>
        private void RibbonClick_OnHandler(object sender, RoutedEventArgs e)
        {
            if (oCurrentPopup != null)
            {
                XamDataGrid g = (XamDataGrid)(oCurrentPopup.Parent as Grid).Children[0];
                g.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
            }
        }

        private void WeightCheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            WeightMenuTool.IsOpen = true;
        }
        
        private void SegmentsCheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            SegmentsMenuTool.IsOpen = true;
        }

        /// <summary>
        /// Clicking a three-state checkbox can move it to the indeterminate state; resetting null
        /// to false keeps a click from leaving it there.
        /// </summary>
        private void SegmentsParentCheckBox_OnClick(object sender, RoutedEventArgs e)
        {
            SegmentsMenuTool.IsOpen = true;
            var itemCheckbox = (CheckBox)sender;
            if (!(itemCheckbox.IsChecked.HasValue))
            {
                itemCheckbox.IsChecked = false;
            }
        }
    }
}
