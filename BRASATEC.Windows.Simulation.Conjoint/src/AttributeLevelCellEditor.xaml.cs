/*
 * A drop-down combo editor hosted in a data grid cell for picking an attribute level. On load it
 * opens its drop-down and fills its text box either from the PreviewKey text or from the cell's
 * current value. Picking an item writes that level's Value or Label into the cell. Closing the
 * drop-down, Tab, Return and Escape each end the cell's edit mode through grid commands. Three
 * flags link the handlers: one stops the closing handler from ending edit while a key is being
 * handled, one blocks cell writes during a discard, and one records arrow-key moves in continuous
 * mode.
 */
using System;
using System.Linq;
using System.Windows;
using System.Collections;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using Synetors.Windows;
using Synetors.Windows.Themes;
using Synetors.Windows.DataPresenter;
using Synetors.Windows.DataPresenter.Events;
using Synetors.Controls.Editors;
using Synetors.Controls.Editors.Primitives;
using Synetors.Windows.Editors;
using Synetors.Windows.Controls;
using BRASATEC.Desktop.Wpf.Application;
using System.ComponentModel;
using Synetors.Controls.Menus;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// Interaction logic for AttributeLevelCellEditor.xaml
    /// </summary>
    internal partial class AttributeLevelCellEditor : XamMultiColumnComboEditor
    {
        #region Fields

        /// <summary>
        /// discardnewvalue is true only while Escape discards the edit. processingkeydownevent is
        /// true for the whole run of OnPreviewKeyDown. manualselection is set by Up/Down in
        /// continuous mode and cleared by selection changes, drop-down closing, or a Tab/Return
        /// sync.
        /// </summary>
        private bool discardnewvalue, processingkeydownevent, manualselection;

        #endregion

        #region Constructor
        public AttributeLevelCellEditor()
        {
            this.InitializeComponent();

            // Exit if the control is loaded in design mode.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
        }

        #endregion // Constructor

        #region Event Handlers

        /// <summary>
        /// Finds the inner text box in the editor's visual tree and the hosting grid among its
        /// ancestors. It then seeds the text so typing continues naturally, and gives the text box
        /// keyboard focus.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Opens the editor's drop-down portion when the editor is loaded.
            this.IsDropDownOpen = true;
            SpecializedTextBox editorTextBox = Synetors.Windows.Utilities.GetDescendantFromType(this, typeof(SpecializedTextBox), false) as SpecializedTextBox;
            XamDataGridEx grid = Synetors.Windows.Utilities.GetAncestorFromType(this, typeof(XamDataGridEx), false) as XamDataGridEx;

            if (!string.IsNullOrEmpty(this.PreviewKey))
            {
                // A multi-character PreviewKey is fully selected so the next keystroke replaces
                // it. A single character, e.g. "A", gets the caret at index 1 so further typing
                // appends to it.
                if (this.PreviewKey.Length > 1)
                {
                    editorTextBox.Text = this.PreviewKey;
                    editorTextBox.SelectAll();
                }
                else
                {
                    editorTextBox.Text = this.PreviewKey;
                    editorTextBox.CaretIndex = editorTextBox.Text.Length;
                }
            }
            else
            {
                if (grid.ActiveDataItem != null)
                {
                    string currentVal = null;
                    object dynamicDict = grid.ActiveDataItem;
                    if (dynamicDict is BindableDynamicDictionary)
                    {
                        // The cell's value is looked up by field name in the dynamic row. A value
                        // that isn't a string becomes null here and leaves the text box unchanged.
                        currentVal = (dynamicDict as BindableDynamicDictionary)[(grid.ActiveCell.Field as Synetors.Windows.DataPresenter.FieldItem).Name] as string;
                    }
                    if (!string.IsNullOrEmpty(currentVal))
                    {
                        editorTextBox.Text = currentVal;
                    }
                }
                // Whatever text is present, the cell's value or the default, is selected so that
                // typing overwrites it.
                editorTextBox.SelectAll();
            }
            editorTextBox.Focus();
        }

        private void OnSelectionChanged(object sender, Synetors.Controls.Editors.SelectionChangedEventArgs e)
        {
            // Any selection change uses up a pending arrow-key navigation.
            manualselection = false;
            // While Escape discards the edit, the selection change raised by reverting must not
            // write a value back into the cell.
            if (discardnewvalue)
                return;

            if (e.AddedItems.Count > 0)
            {
                var attributeEditor = sender as XamMultiColumnComboEditor;
                var viewModel = this.Tag as AttributeHelperEditorViewModel;
                var dataitempresenter = Synetors.Windows.Utilities.GetAncestorFromType(attributeEditor, typeof(CellValuePresenter), false) as CellValuePresenter;
                var attriblevel = e.AddedItems[0] as AttributeHelperEditorViewModel.AttributeHelperInfo.LevelInfoItem;
                // The cell is set directly on the record. For example, a continuous attribute
                // whose level has Value "2.5" and Label "High" writes "2.5". If Value is empty, or
                // the attribute is not continuous, the Label is written.
                dataitempresenter.Record.Cells[dataitempresenter.Field].Value = viewModel.IsContinuous && !string.IsNullOrEmpty(attriblevel.Value) ? attriblevel.Value : attriblevel.Label;
            }
        }

        /// <summary>
        /// Commits the cell when the drop-down closes by any means other than a handled key.
        /// </summary>
        private void OnDropDownClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            XamMultiColumnComboEditor attributeEditor = sender as XamMultiColumnComboEditor;
            var viewModel = this.Tag as AttributeHelperEditorViewModel;
            XamDataGridEx grid = Synetors.Windows.Utilities.GetAncestorFromType(attributeEditor, typeof(XamDataGridEx), false) as XamDataGridEx;

            manualselection = false;

            // Exit if the cell is no longer in edit mode or if the PreviewKeyDown event got fired and handled the end edit process.
            if (grid.ActiveCell == null || !grid.ActiveCell.IsInEditMode || processingkeydownevent)
                return;

            // resets the selected row to the first row
            if (!viewModel.IsContinuous && (attributeEditor.Items as IEnumerable<ComboRow>).Count() > 0)
            {
                // Picks the row that has keyboard focus. If no row is focused, the first row is
                // selected, so a discrete attribute always commits one of its listed levels. For
                // example, focus on row 3 sets SelectedIndex to 3.
                int selectedIndex = (attributeEditor.Items as IEnumerable<ComboRow>).IndexOf(i => i.IsFocused);
                if (selectedIndex != -1)
                    attributeEditor.SelectedIndex = selectedIndex;
                else
                    attributeEditor.SelectedIndex = 0;
            }

            // Defering the cell edit mode end call to the dropdown closing event becasue it seems to cause a crash when invoked in the cell's LostFocus event.
            Action action = delegate ()
            {
                grid.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                if (grid.ActiveRecord.IsSpecialRecord)
                {
                    grid.RecordManager.CommitAddRecord();
                }
            };
            // Dispatcher.Invoke called from the UI thread runs the action right away. If the
            // active record is special, the record manager's add record is committed after the
            // edit ends.
            this.Dispatcher.Invoke(action);
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            XamMultiColumnComboEditor attributeEditor = sender as XamMultiColumnComboEditor;
            var viewModel = this.Tag as AttributeHelperEditorViewModel;
            XamDataGridEx grid = Synetors.Windows.Utilities.GetAncestorFromType(attributeEditor, typeof(XamDataGridEx), false) as XamDataGridEx;

            if (grid.ActiveCell == null || !grid.ActiveCell.IsInEditMode)
                return;

            // This flag makes the closing handler, raised when the handler closes the drop-down
            // itself, return early. The finally block clears it even if a grid command throws.
            processingkeydownevent = true;
            try
            {
                switch (e.Key)
                {
                    // In discrete mode the focused row, or the first row, is always selected
                    // before commit. In continuous mode the selection is synced only after
                    // arrow-key navigation, so typed free text is otherwise kept.
                    case Key.Tab:

                        // resets the selected row to the first row
                        if (!viewModel.IsContinuous)
                        {
                            if ((attributeEditor.Items as IEnumerable<ComboRow>).Count() > 0)
                            {
                                int selectedIndex = (attributeEditor.Items as IEnumerable<ComboRow>).IndexOf(i => i.IsFocused);
                                if (selectedIndex != -1)
                                    attributeEditor.SelectedIndex = selectedIndex;
                                else
                                    attributeEditor.SelectedIndex = 0;
                            }
                        }
                        else if (manualselection)
                        {
                            // Sync back the top selected item with the text type attribute type
                            if ((attributeEditor.Items as IEnumerable<ComboRow>).Count() > 0)
                            {
                                int selectedIndex = (attributeEditor.Items as IEnumerable<ComboRow>).IndexOf(i => i.IsFocused);
                                if (selectedIndex != -1)
                                {
                                    // If no row has focus, SelectedIndex is left as it is and the
                                    // typed value stands.
                                    attributeEditor.SelectedIndex = selectedIndex;
                                }
                                manualselection = false;
                            }
                        }

                        // Marking the key handled stops the default Tab movement. The commit
                        // command and the move to the next cell below replace it.
                        e.Handled = true;
                        attributeEditor.IsDropDownOpen = false;
                        Action action = delegate ()
                        {
                            grid.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                            if (grid.ActiveRecord.IsSpecialRecord)
                            {
                                grid.RecordManager.CommitAddRecord();
                            }
                            // Focus moves to the next cell only after the edit is committed. That
                            // way the move does not leave the cell still in edit mode.
                            grid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                        };
                        this.Dispatcher.Invoke(action);
                        break;
                    case Key.Return:

                        // resets the selected row to the first row
                        if (!viewModel.IsContinuous)
                        {
                            if ((attributeEditor.Items as IEnumerable<ComboRow>).Count() > 0)
                            {
                                int selectedIndex = (attributeEditor.Items as IEnumerable<ComboRow>).IndexOf(i => i.IsFocused);
                                if (selectedIndex != -1)
                                    attributeEditor.SelectedIndex = selectedIndex;
                                else
                                    attributeEditor.SelectedIndex = 0;
                            }
                        }
                        else if (manualselection)
                        {
                            // Sync back the top selected item with the text type attribute type
                            if ((attributeEditor.Items as IEnumerable<ComboRow>).Count() > 0)
                            {
                                int selectedIndex = (attributeEditor.Items as IEnumerable<ComboRow>).IndexOf(i => i.IsFocused);
                                if (selectedIndex != -1)
                                {
                                    attributeEditor.SelectedIndex = selectedIndex;
                                }
                                manualselection = false;
                            }
                        }

                        // Return follows the same sync and commit steps as Tab but moves to the
                        // cell below instead of the next cell.
                        e.Handled = true;
                        attributeEditor.IsDropDownOpen = false;
                        Action action2 = delegate ()
                        {
                            grid.ExecuteCommand(DataPresenterCommands.EndEditModeAndCommitRecord);
                            if (grid.ActiveRecord.IsSpecialRecord)
                            {
                                grid.RecordManager.CommitAddRecord();
                            }
                            grid.ExecuteCommand(DataPresenterCommands.CellBelow);
                        };
                        this.Dispatcher.Invoke(action2);
                        break;
                    case Key.Escape:
                        e.Handled = true;
                        attributeEditor.IsDropDownOpen = false;
                        Action action1 = delegate ()
                        {
                            // The flag brackets the discard command, so any selection change it
                            // causes is ignored by OnSelectionChanged.
                            discardnewvalue = true;
                            grid.ExecuteCommand(DataPresenterCommands.EndEditModeAndDiscardChanges);
                            discardnewvalue = false;
                        };
                        this.Dispatcher.Invoke(action1);
                        break;
                    case Key.Up:
                    case Key.Down:
                        // Only continuous attributes track arrow keys. Discrete attributes always
                        // sync from the focused row on Tab or Return.
                        if (viewModel.IsContinuous)
                        {
                            manualselection = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            finally
            {
                processingkeydownevent = false;
            }
        }

        #endregion // Event Handlers

        #region Properties    
        #region PreviewKey
        /// <summary>
        /// The text to show when the editor opens, with a default of null. Null or empty makes
        /// OnLoaded fall back to the cell's current value.
        /// </summary>
        public static readonly DependencyProperty PreviewKeyProperty =
            DependencyProperty.Register("PreviewKey", typeof(string), typeof(AttributeLevelCellEditor),
            new PropertyMetadata(null));
        public string PreviewKey
        {
            get { return (string)GetValue(PreviewKeyProperty); }
            set { SetValue(PreviewKeyProperty, value); }
        }
        #endregion // PreviewKey
        #endregion //Properties
    }
}
