/*
 * Handles keyboard, delete, paste and selection events for the data grids of a modal share
 * adjustment settings window. Two flags link the handlers. bIsEditMode is set and cleared by the
 * edit-mode started and ending events, and PreviewKeyDown uses it to decide whether a key starts
 * or commits a cell edit. bDeleteRow is set only when the user confirms the Delete key prompt, and
 * it lets the next RecordsDeleting event go ahead. Before a paste runs, blank rows are appended to
 * the grid's source. The selection handlers copy the selected record indices into each data item's
 * Selected flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using BRASATEC.Analysis.Simulation.Conjoint;
using BRASATEC.Desktop.Wpf.Application;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for ShareAdjustmentSettingsWindow.xaml
    /// </summary>
    internal partial class ShareAdjustmentSettingsWindow : ModalWindowBase
    {
        #region Private Member Variables

        /// <summary>
        /// Becomes true only after the user confirms the Delete key prompt. OnRecordsDeleting reads
        /// it to allow that deletion and then resets it, so each confirmation covers one delete.
        /// </summary>
        private bool bDeleteRow;

        /// <summary>
        /// True between the grid's edit-mode started and ending events. It switches PreviewKeyDown
        /// between keys that start an edit and keys that commit one.
        /// </summary>
        private bool bIsEditMode;

        #endregion

        public ShareAdjustmentSettingsWindow()
        {
            InitializeComponent();
        }

        #region Event Handlers

        [Obsolete("This event handler should be replaced by the EditModeOnTypeBehavior behavior")]
        private void DataGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // A Control, Alt or Windows modifier returns at once, so combinations such as Ctrl+V
            // are not taken as typing or as a delete.
            if (System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Control) |
                System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Alt) |
                System.Windows.Input.Keyboard.Modifiers.HasFlag(System.Windows.Input.ModifierKeys.Windows))
            {
                return;
            }

            // The handler relies on the sender being a XamDataGrid, because the key cases below
            // use dataGrid directly.
            var dataGrid = sender as XamDataGrid;

            if (!bIsEditMode)
            {
                switch (e.Key)
                {
                    case System.Windows.Input.Key.Delete:
                        var selectedRow = dataGrid.ActiveDataItem as BindableDynamicDictionary;
                        // Only a single selected, non-empty row gets the prompt. In any other case
                        // bDeleteRow stays false, so any RecordsDeleting event that follows is
                        // canceled.
                        if (selectedRow == null || selectedRow.IsEmpty() || dataGrid.SelectedItems.Records.Count != 1)
                        {
                            break;
                        }

                        // Answering No leaves bDeleteRow false, so the delete that follows is
                        // canceled in OnRecordsDeleting.
                        var result = System.Windows.MessageBox.Show(this, "Are you sure you want to delete this row?", SimulatorApp.MessageBoxTitle, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);
                        if (result == System.Windows.MessageBoxResult.Yes)
                        {
                            //this will set this property so that deletion confirmation is not displayed twice
                            bDeleteRow = true;
                        }

                        break;
                    // Space, letters, digits, minus and the decimal point put the active cell into
                    // edit mode. The event is not marked handled, so the key continues on its
                    // usual route after editing starts.
                    case System.Windows.Input.Key.Space:
                    case System.Windows.Input.Key.D0:
                    case System.Windows.Input.Key.D1:
                    case System.Windows.Input.Key.D2:
                    case System.Windows.Input.Key.D3:
                    case System.Windows.Input.Key.D4:
                    case System.Windows.Input.Key.D5:
                    case System.Windows.Input.Key.D6:
                    case System.Windows.Input.Key.D7:
                    case System.Windows.Input.Key.D8:
                    case System.Windows.Input.Key.D9:
                    case System.Windows.Input.Key.A:
                    case System.Windows.Input.Key.B:
                    case System.Windows.Input.Key.C:
                    case System.Windows.Input.Key.D:
                    case System.Windows.Input.Key.E:
                    case System.Windows.Input.Key.F:
                    case System.Windows.Input.Key.G:
                    case System.Windows.Input.Key.H:
                    case System.Windows.Input.Key.I:
                    case System.Windows.Input.Key.J:
                    case System.Windows.Input.Key.K:
                    case System.Windows.Input.Key.L:
                    case System.Windows.Input.Key.M:
                    case System.Windows.Input.Key.N:
                    case System.Windows.Input.Key.O:
                    case System.Windows.Input.Key.P:
                    case System.Windows.Input.Key.Q:
                    case System.Windows.Input.Key.R:
                    case System.Windows.Input.Key.S:
                    case System.Windows.Input.Key.T:
                    case System.Windows.Input.Key.U:
                    case System.Windows.Input.Key.V:
                    case System.Windows.Input.Key.W:
                    case System.Windows.Input.Key.X:
                    case System.Windows.Input.Key.Y:
                    case System.Windows.Input.Key.Z:
                    case System.Windows.Input.Key.NumPad0:
                    case System.Windows.Input.Key.NumPad1:
                    case System.Windows.Input.Key.NumPad2:
                    case System.Windows.Input.Key.NumPad3:
                    case System.Windows.Input.Key.NumPad4:
                    case System.Windows.Input.Key.NumPad5:
                    case System.Windows.Input.Key.NumPad6:
                    case System.Windows.Input.Key.NumPad7:
                    case System.Windows.Input.Key.NumPad8:
                    case System.Windows.Input.Key.NumPad9:
                    case System.Windows.Input.Key.Subtract:
                    case System.Windows.Input.Key.Decimal:
                    case System.Windows.Input.Key.OemMinus:
                    case System.Windows.Input.Key.OemPeriod:
                        dataGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
                        break;
                }
            }
            else
            {
                //End Edit mode when the Return key, the Up key, or the Down key are pressed
                switch (e.Key)
                {
                    // Committing here raises the edit-mode ending event, and that handler clears
                    // bIsEditMode; this handler does not clear it.
                    case System.Windows.Input.Key.Return:
                    case System.Windows.Input.Key.Up:
                    case System.Windows.Input.Key.Down:
                        dataGrid.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                        break;
                }
            }
        }

        /// <summary>
        /// This method fires after the user clicks the delete row button, but before the row is actually deleted
        /// The record deletion is interrupted so that a confirmation dialog can be displayed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataPresenterBase_OnRecordsDeleting(object sender, RecordsDeletingEventArgs e)
        {
            // The grid's own prompt is suppressed because the Delete key handler has already
            // asked. The delete goes ahead only if that prompt was confirmed, and the reset means
            // a later delete needs a new confirmation.
            e.DisplayPromptMessage = false;
            e.Cancel = !bDeleteRow;
            bDeleteRow = false;
        }

        /// <summary>
        /// This method is called when the user selects a data cell and begins editing the cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataPresenterBase_OnEditModeStarted(object sender, EditModeStartedEventArgs e)
        {
            // From now on, PreviewKeyDown treats Return, Up and Down as commit keys.
            bIsEditMode = true;
        }

        /// <summary>
        /// This method is called when the user stops editing the cell
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataPresenterBase_OnEditModeEnding(object sender, EditModeEndingEventArgs e)
        {
            // Clearing the flag here lets the next typed key start a new edit.
            bIsEditMode = false;
        }

        private void DataPresenterBase_OnExecutingCommand(object sender, Synetors.Windows.Controls.Events.ExecutingCommandEventArgs e)
        {
            // The busy state is set for every command the grid executes, not only for paste.
            UIServices.SetBusyState();
            if (e.Command == DataPresenterCommands.Paste)
            {
                var dataGrid = (XamDataGrid)sender;
                //If any new records are pasted, must add them to the underlying data source.  
                //XamDataGrid.AddNewRecordFromClipboard does this, but not in a way that is compatible with our implmentation of exposing dynamic objects.
                //See http://forums.synetors.com/forums/p/60002/267342.aspx#267342
                var recordsToPaste = RecordsToPasteInClipboard();
                // Counts the records below the active one. Example: 10 records with the active
                // record at index 6 gives 10 - 1 - 6 = 3.
                var recordsInGrid = dataGrid.Records.Count - 1 - dataGrid.ActiveRecord.Index;
                if (recordsInGrid < recordsToPaste)
                {
                    // With 6 pasted lines and 3 rows below the active one, i runs from 1 to 2 and
                    // adds 2 rows, so the active row, the 3 below it and the 2 new rows make 6.
                    // The data source must be an ObservableCollection of BindableDynamicDictionary
                    // for the cast to succeed.
                    for (int i = 1; i < recordsToPaste - recordsInGrid; i++)
                    {
                        ((ObservableCollection<BindableDynamicDictionary>)dataGrid.DataSource).Add(new BindableDynamicDictionary());
                    }
                }
            }
        }

        /// <summary>
        /// Counts lines in the clipboard text, including a last line that does not end in a
        /// newline. Empty or non-text data gives 0.
        /// </summary>
        private int RecordsToPasteInClipboard()
        {
            var clipboard = System.Windows.Clipboard.GetData(DataFormats.Text) as string;
            if (clipboard == null)
            {
                return 0;
            }
            // Only '\n' is counted, so a Windows "\r\n" line break counts once. Example: "a\nb\n"
            // has 2 newlines and ends in one, giving 2. "a\nb" has 1 newline plus an unterminated
            // last line, also giving 2.
            var lineCount = clipboard.ToCharArray().Count(c => c == '\n');
            return clipboard.Length > 0 && !clipboard.EndsWith("\n") ? lineCount + 1 : lineCount;
        }

        /// <summary>
        /// Copies the grid selection into the ShareAdjustment items by position. An item is marked
        /// Selected exactly when its index in the data source equals the Index of a selected
        /// record.
        /// </summary>
        private void ShareAdjustmentDataGrid_OnSelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var dataGrid = (XamDataGrid)sender;

            // This handler requires a grid whose data source is an ObservableCollection of
            // ShareAdjustment.
            var shareAdjustments = (ObservableCollection<ShareAdjustment>)dataGrid.DataSource;

            var selectedIndices = new List<int>();

            // With no selection the list stays empty, and every item is cleared below.
            for (int i = 0; i < dataGrid.SelectedItems.Records.Count; i++)
            {
                selectedIndices.Add(dataGrid.SelectedItems.Records[i].Index);
            }

            // Every item is assigned, so items that are no longer selected are cleared, not only
            // newly selected ones set.
            for (int i = 0; i < shareAdjustments.Count; i++)
            {
                shareAdjustments[i].Selected = selectedIndices.Contains(i);
            }
        }

        /// <summary>
        /// Uses the same index matching as the share adjustment handler, but for a grid whose data
        /// source must be an ObservableCollection of ProductTargetShare.
        /// </summary>
        private void DataPresenterBase_OnSelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var dataGrid = (XamDataGrid)sender;

            var itemsList = (ObservableCollection<ProductTargetShare>)dataGrid.DataSource;

            var selectedIndices = new List<int>();

            for(int i = 0; i < dataGrid.SelectedItems.Records.Count; i++)
            {
                selectedIndices.Add(dataGrid.SelectedItems.Records[i].Index);
            }

            // Example: selected record indices 0 and 2 in a four-item list set Selected to true,
            // false, true, false.
            for (int i = 0; i < itemsList.Count; i++)
            {
                itemsList[i].Selected = selectedIndices.Contains(i);
            }
        }

        #endregion
    }
}
