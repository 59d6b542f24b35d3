using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using BRASATEC.Desktop.Wpf.Application;
using Synetors.Windows.Controls;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Windows.Editors;
using BRASATEC.Analysis.Simulation.Conjoint;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for MultistoreSettingsWindow.xaml
    /// </summary>
    internal partial class MultistoreSettingsWindow : ModalWindowBase
    {
        /// <summary>
        /// Set only after the user confirms a Delete key press; every delete request that arrives
        /// while it is false is cancelled, and each permitted delete resets it.
        /// </summary>
        private bool bDeleteRow;
        /// <summary>
        /// Tracks whether a grid cell editor is open; the key handler uses it to choose between
        /// starting and ending an edit.
        /// </summary>
        private bool bIsEditMode;

        /// <summary>
        /// Initializes a new <see cref="MultistoreSettingsWindow"/>.
        /// </summary>
        public MultistoreSettingsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize the columns in the Store Product Availabilities grid
        /// </summary>
        private void DataPresenterBase_OnFieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            XamDataGrid xamDataGrid = sender as XamDataGrid;
            if (xamDataGrid == null) throw new Exception("Could not initialize columns.");

            // Columns come from the member names of the first item only, so every row is assumed
            // to have the same members; with an empty source the layout is left unchanged.
            dynamic dataSourceItem = xamDataGrid.DataSource.Cast<object>().FirstOrDefault() as DynamicObject;

            if (dataSourceItem == null)
                return;

            // Keep track of the number of levels for product availabilities
            int productAvailabilityLevelCount = 0;
            int columnCount = 0;

            // Clear the fields first so the columns are rebuilt only from the dynamic members and
            // never repeated.
            e.FieldLayout.Fields.Clear();

            // Iterate through the dynamic member names to construct the grid series & columns
            foreach (string memberName in ((DynamicObject)dataSourceItem).GetDynamicMemberNames().ToList())
            {
                // "Selected" tracks grid selection for the view model and is not a data column.
                if (memberName.Equals("Selected"))
                    continue;

                Field dataGridColumn = new Field();
                dataGridColumn.Name = memberName;
                dataGridColumn.Label = memberName;
                dataGridColumn.BindingType = BindingType.UseAlternateBinding;
                // The indexer binding path escapes '^' as "^^" and ',' as "^,", because a comma
                // would otherwise split the index into several arguments. For example, "Store A,
                // B" becomes "[Store A^, B]".
                dataGridColumn.AlternateBinding = new Binding(string.Format("[{0}]", memberName.Replace("^", "^^").Replace(",", "^,"))) { Mode = BindingMode.TwoWay };
                dataGridColumn.Width = new FieldLength(1, FieldLengthUnitType.Auto);
                // Data columns go in row 1, leaving row 0 for the "Product Availability" header
                // that spans them.
                dataGridColumn.Row = 1;
                dataGridColumn.Column = columnCount++;

                if (memberName == "Store (Region) Name")
                {
                    dataGridColumn.DataType = typeof(string);
                    dataGridColumn.Settings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;
                }
                else if (memberName == "Aggregate Store Visit Probability")
                {
                    dataGridColumn.Settings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;
                    dataGridColumn.DataType = typeof(double);
                    dataGridColumn.Settings.EditorStyle = (Style)FindResource("PercentageNumericEditorStyle");
                    dataGridColumn.Settings.LabelTextAlignment = System.Windows.TextAlignment.Right;
                }
                else
                {
                    dataGridColumn.DataType = typeof(bool);

                    // Use a style so the check box is shown as a two-state check box
                    Style style = new Style(typeof(XamCheckEditor));
                    style.Setters.Add(new Setter(XamCheckEditor.IsThreeStateProperty, false));
                    style.Setters.Add(new EventSetter(Synetors.Windows.Editors.XamCheckEditor.LoadedEvent, new System.Windows.RoutedEventHandler(XamCheckEditor_Loaded)));

                    dataGridColumn.Settings.EditorStyle = style;
                    // The bool is written to the item on every click, not only when the record is
                    // committed.
                    dataGridColumn.Settings.DataItemUpdateTrigger = DataItemUpdateTrigger.OnCellValueChange;
                    dataGridColumn.Settings.CellClickAction = CellClickAction.Default;
                    // Counts the availability columns so the group header below spans exactly that
                    // many.
                    productAvailabilityLevelCount++;
                }

                e.FieldLayout.Fields.Add(dataGridColumn);
            }

            Field groupField = new Field { BindingType = BindingType.Unbound };
            groupField.Label = "Product Availability";
            // The header starts at column 2, which assumes the name and visit-probability columns
            // are the first two members in order. If the order changes, the header sits over the
            // wrong columns.
            groupField.Column = 2;
            groupField.ColumnSpan = productAvailabilityLevelCount;
            groupField.Row = 0;
            // Zero cell height leaves only the header label, so this unbound field shows no cells
            // of its own.
            groupField.Settings.CellMaxHeight = 0;
            groupField.Settings.LabelTextAlignment = System.Windows.TextAlignment.Center;
            e.FieldLayout.Fields.Add(groupField);
        }

        /// <summary>
        /// Initialize the columns in the Respondnet Hit Probabilities grid
        /// </summary>
        private void RespondentHitProbabilities_OnFieldLayoutInitialized(object sender, FieldLayoutInitializedEventArgs e)
        {
            XamDataGrid xamDataGrid = sender as XamDataGrid;
            if (xamDataGrid == null) throw new Exception("Could not initialize columns.");

            dynamic dataSourceItem = xamDataGrid.DataSource.Cast<object>().FirstOrDefault() as DynamicObject;

            if (dataSourceItem == null)
                return;

            // Iterate through the dynamic member names to construct the grid series & columns
            DynamicObject dynamicObject = dataSourceItem as DynamicObject;
            // The member list is copied before the fields are cleared and rebuilt.
            List<string> dynamicMemberNames = dynamicObject.GetDynamicMemberNames().ToList();

            e.FieldLayout.Fields.Clear();

            foreach (var memberName in dynamicMemberNames)
            {
                if (memberName.Equals("Selected"))
                    continue;

                Field dataGridColumn = new Field();
                dataGridColumn.Name = memberName;
                dataGridColumn.Label = memberName;
                dataGridColumn.BindingType = BindingType.UseAlternateBinding;
                dataGridColumn.AlternateBinding = new Binding(string.Format("[{0}]", memberName.Replace("^", "^^").Replace(",", "^,"))) { Mode = BindingMode.TwoWay };
                dataGridColumn.Width = new FieldLength(1, FieldLengthUnitType.Auto);
                dataGridColumn.Settings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;

                if (memberName == "Respondent ID")
                {
                    dataGridColumn.DataType = typeof(string);
                }
                else
                {
                    dataGridColumn.DataType = typeof(double);

                    dataGridColumn.Settings.EditorStyle = (Style)FindResource("PercentageNumericEditorStyle");
                    dataGridColumn.Settings.LabelTextAlignment = System.Windows.TextAlignment.Right;
                }

                e.FieldLayout.Fields.Add(dataGridColumn);
            }
        }

        /// <summary>
        /// Init parent check box to false since it does not have initial state with the grid's datasource
        /// </summary>
        private void XamCheckEditor_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox parentCheckBox = Synetors.Windows.Utilities.GetDescendantFromType(sender as DependencyObject, typeof(CheckBox), true) as CheckBox;
            if (parentCheckBox != null)
            {
                // Only a null (indeterminate) state is replaced; an existing true or false is
                // kept.
                if (!parentCheckBox.IsChecked.HasValue)
                    parentCheckBox.IsChecked = false;
            }
        }

        /// <summary>
        /// Mark the record so we can validate it when it is committed
        /// </summary>
        private void DataPresenterBase_OnRecordAdded(object sender, RecordAddedEventArgs e)
        {
            if (e.Record.IsAddRecord)
            {
                // The tag marks a record added through the add row, so the duplicate check runs
                // once when the record is first committed.
                e.Record.Tag = "IsAddRecord";
            }
        }

        /// <summary>
        /// Check the stores grid for duplicates when a record has changed. This needs to be done because data table editing doesn't behave correctly otherwise.
        /// </summary>
        private void DataPresenterBase_OnRecordUpdated(object sender, RecordUpdatedEventArgs e)
        {
            // If it is a new record then verify the new dynamic column was not a duplicate since data table editing doesn't prevent dupes
            if (e.Record.Tag is string && (string)e.Record.Tag == "IsAddRecord")
            {
                // Clear the tag so later edits to the same record are not checked again as a new
                // store.
                e.Record.Tag = null;

                // Verify name and product is valid. This is done here because datatable editing doesn't prevent dupes.
                var storeDataItem = (BindableDynamicDictionary)e.Record.DataItem;
                // A missing or null name is compared as an empty string.
                string name = storeDataItem.ContainsKey("Store (Region) Name") && storeDataItem["Store (Region) Name"] != null ? storeDataItem["Store (Region) Name"].ToString() : string.Empty;

                MultistoreSettingsViewModel multistoreSettingsViewModel = (MultistoreSettingsViewModel)DataContext;
                
                // Is there a dupe? Check it against every other item.
                if (Enumerable.Range(0, multistoreSettingsViewModel.GranularStoreInfo.Count).Any(i => !ReferenceEquals(multistoreSettingsViewModel.GranularStoreInfo[i], storeDataItem) && Convert.ToString(multistoreSettingsViewModel.GranularStoreInfo[i]["Store (Region) Name"]) == name))
                {
                    // Cancelling restores the record, but the grid may still show the rejected
                    // value until the property change below is raised.
                    e.Record.CancelUpdate();

                    // This will cause the control to not display the cancelled value
                    multistoreSettingsViewModel.RaisePropertyChanged("StoreProductAvailabilities");

                    MessageBox.Show(this, string.Format("The {0} must be unique.  The name '{1}' already exists. Please choose another name.", "Store (Region) Name", name), SimulatorApp.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                    multistoreSettingsViewModel.RaisePropertyChanged("GranularRespondentStoreProbabilities");
            }
        }

        /// <summary>
        /// prevent row deletion
        /// </summary>
        private void DataPresenterBase_OnRecordsDeleting(object sender, RecordsDeletingEventArgs e)
        {
            // A delete that does not come from a confirmed Delete key press is always cancelled
            // without a prompt.
            if (!bDeleteRow)
            {
                e.DisplayPromptMessage = false;
                e.Cancel = true;
                return;
            }

            // Disable the record deleted message by setting it to False
            if (((XamDataGrid)sender).Name == RespondentDataGrid.Name)
            {
                // In the respondent grid a confirmed delete goes ahead without the grid's own
                // prompt, because the user has already confirmed.
                e.DisplayPromptMessage = false;
                bDeleteRow = false;
                return;
            }

            e.DisplayPromptMessage = false;
            // bDeleteRow is always true here, so the delete proceeds; the flag is then reset so
            // the next delete needs a new confirmation.
            e.Cancel = !bDeleteRow;
            bDeleteRow = false;
        }

        [Obsolete("This event handler should be replaced by the EditModeOnTypeBehavior behavior")]
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key combinations with Ctrl, Alt or Windows, such as copy and paste, are left to the
            // grid.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control) | Keyboard.Modifiers.HasFlag(ModifierKeys.Alt) | Keyboard.Modifiers.HasFlag(ModifierKeys.Windows))
                return;

            // Typing in edit mode doesn't select text properly so try to workaround that.
            XamDataGrid xamDataGrid = sender as XamDataGrid;

            if (!bIsEditMode)
            {
                switch (e.Key)
                {
                    case System.Windows.Input.Key.Delete:
                        // Delete was pressed so handle it
                        BindableDynamicDictionary row = xamDataGrid.ActiveDataItem as BindableDynamicDictionary;
                        // Deletion needs exactly one selected, non-empty row and an explicit Yes;
                        // otherwise the flag stays false and the delete is cancelled.
                        if (row == null || row.IsEmpty() || xamDataGrid.SelectedItems.Records.Count != 1 || MessageBox.Show(this, "Are you sure you want to delete this row?", SimulatorApp.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                            return;

                        bDeleteRow = true;
                        return;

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
                        // Entering edit mode here lets the same key press reach the editor, so
                        // typing over a cell replaces its content.
                        xamDataGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
                        return;
                }

                return;
            }

            switch (e.Key)
            {
                case Key.Return:
                case Key.Up:
                case Key.Down:
                    break;

                default:
                    return;
            }

            // Return, Up and Down commit the record while editing; any other key stays with the
            // editor.
            xamDataGrid.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
        }

        /// <summary>
        /// Determine if the grid is in edit mode
        /// </summary>
        private void DataPresenterBase_OnEditModeStarted(object sender, EditModeStartedEventArgs e)
        {
            bIsEditMode = true;
        }

        /// <summary>
        /// Determine if the grid exits edit mode
        /// </summary>
        private void DataPresenterBase_OnEditModeEnded(object sender, EditModeEndedEventArgs e)
        {
            bIsEditMode = false;

            // if editor type is bool and user removed it and exits the edit mode the value should default back to false
            if ((e.Editor.ValueType == typeof(bool)) && e.Editor.Value == null)
                e.Editor.Value = false;
        }

        /// <summary>
        /// When pasting determine if additional records need to be added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataPresenterBase_OnExecutingCommand(object sender, Synetors.Windows.Controls.Events.ExecutingCommandEventArgs e)
        {
            // Change the cursor to busy
            UIServices.SetBusyState();

            if (e.Command == DataPresenterCommands.Paste)
            {
                XamDataGrid grid = (XamDataGrid)sender;
                int numRecords = RecordsToPasteInClipboard();
                // Counts the rows below the active record. For example, with 10 records and the
                // active record at index 6, there are 3 rows below it.
                int emptyRows = grid.Records.Count - 1 - grid.ActiveRecord.Index;

                if (emptyRows >= numRecords)
                    return;

                // Add a row for each row in the clip board (the grid will already handle amending the last row)
                for (int i = 1; i < numRecords - emptyRows; i++)
                    ((ObservableCollection<BindableDynamicDictionary>)grid.DataSource).Add(new BindableDynamicDictionary());
            }
        }

        private int RecordsToPasteInClipboard()
        {
            // Returns 0 when the clipboard has no text, so nothing is added.
            string iData = System.Windows.Clipboard.GetData(DataFormats.Text) as string;

            // If number of rows exceed title row add a new row for each new line
            if (iData == null)
                return 0;

            // Get the number of cell lines, including a last line with no trailing newline
            return iData.ToCharArray().Count(c => c == '\n') + (iData.Length > 0 && !iData.EndsWith("\n") ? 1 : 0);
        }

        /// <summary>
        /// Rows that are highlighted will be data bound to the ViewModel's
        /// XamDataGrid data source being that the BindableDynamicDictionary implements IDynamicMetaObjectProvide it is possible to data bind
        /// a dynamic property to the UI UI.
        /// </summary>
        private void XamDataGrid_OnSelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            XamDataGrid grid = (XamDataGrid)sender;
            var gridSource = ((ObservableCollection<BindableDynamicDictionary>)grid.DataSource);
            var selectedItems = new List<int>();

            // The selection is matched by record index, so record order must match the order of
            // the source collection.
            for (int i = 0; i < grid.SelectedItems.Records.Count; i++)
                selectedItems.Add(grid.SelectedItems.Records[i].Index);

            for (int i = 0; i < gridSource.Count; i++)
                gridSource[i].Selected = selectedItems.Contains(i);
        }

        private void MarginalProductHitProbabilities_OnSelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            XamDataGrid grid = (XamDataGrid)sender;
            var gridSource = (ObservableCollection<ProductHitProbability>)grid.DataSource;
            var selectedItems = new List<int>();

            for (int i = 0; i < grid.SelectedItems.Records.Count; i++)
                selectedItems.Add(grid.SelectedItems.Records[i].Index);

            for (int i = 0; i < gridSource.Count; i++)
            {
                gridSource[i].Selected = selectedItems.Contains(i);

                // A presenter exists only for rows that are currently displayed, so rows outside
                // the view are skipped and keep their old background.
                var recordPresenter = RecordPresenter.FromRecord(grid.Records[i]);
                if (recordPresenter != null)
                {
                    // The background is set by hand to show the selection in this grid.
                    recordPresenter.Background = selectedItems.Contains(i) ? (SolidColorBrush)new BrushConverter().ConvertFrom("#E8E8E8") : Brushes.White;
                }
            }
        }
    }
}
