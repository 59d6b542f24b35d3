/*
 * Runs in-place editing of pivot data cells through static state shared by every registered grid:
 * the current edit cell, one reusable text editor and an optional custom editor. A cell click
 * checks whether the cell's measure is editable and, if so, ChangeEditCell raises the enter-edit
 * event and attaches the text or custom editor to the cell control. Enter commits through
 * ProcessUserEdit, which parses the text against the type of the existing cell value, writes a new
 * Cell into the result and raises the editing events. Escape, or focus leaving the grid, ends the
 * edit without committing.
 */
namespace Synetors.Controls.Grids
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using Synetors.Olap;
    using Synetors.Collections;
    using Synetors.Olap.Data;
    using Synetors.Olap.Data.Base;
    using System.Windows.Input;
    using System.Collections.ObjectModel;
    using System.Linq;

    internal static class PivotCellEditController
    {
        #region Members
        /// <summary>
        /// Set by GetObject and read right after by ProcessUserEdit; true means the parsed value
        /// may be written. It is static, so it is shared across all grids and calls.
        /// </summary>
        private static bool _isValidValue;
        #endregion //Members

        #region Constructor
        /// <summary>
        /// Builds the single text editor once. Its handlers stay attached for the life of the type,
        /// whereas custom editor handlers are added per edit and removed in DettachEditor.
        /// </summary>
        static PivotCellEditController()
        {
            TextEditor = new PivotEditControl();
            TextEditor.Loaded += TextEditor_Loaded;
            TextEditor.KeyDown += TextEditor_KeyDown;
            TextEditor.LostFocus += TextEditor_LostFocus;
        }
        #endregion //Constructor

        #region Internal
        /// <summary>
        /// Cell currently in edit mode, or null when no edit is running; only one cell across all
        /// grids is edited at a time.
        /// </summary>
        internal static PivotCell CurrentEditCell { get; set; }
        internal static TextBox TextEditor { get; set; }
        /// <summary>
        /// Editor supplied by an enter-edit handler for the current edit; null means the shared
        /// TextEditor is used.
        /// </summary>
        internal static Control CustomEditor { get; set; }

        /// <summary>
        /// A grid must be registered before its clicks can start editing.
        /// </summary>
        internal static void RegisterGrid(XamPivotGrid grid)
        {
            grid.CellClicked += Grid_CellClicked;
        }

        internal static void UnregisterGrid(XamPivotGrid grid)
        {
            grid.CellClicked -= Grid_CellClicked;
        }

        /// <summary>
        /// Commits the editor's value into the current cell. Returns true only when the
        /// cell-editing handler returns true; nothing is then written and the caller keeps the cell
        /// in edit mode. Otherwise it returns false after the write or rejection, and the caller
        /// leaves edit mode.
        /// </summary>
        internal static bool ProcessUserEdit(XamPivotGrid pivotGrid)
        {
            // Checks if we have a valid edit cell
            PivotCell editCell = CurrentEditCell;
            if (editCell == null)
            {
                return false;
            }

            // The cell's position in the grid's data columns and rows is also its index into the
            // result axes and the cell matrix; a cell no longer in the grid returns false with
            // nothing written.
            var columnIndex = pivotGrid.DataColumns.IndexOf(CurrentEditCell.DataColumn);
            var rowIndex = pivotGrid.DataRows.IndexOf(CurrentEditCell.DataRow);
            if (columnIndex < 0 || rowIndex < 0)
            {
                return false;
            }

            var m = 0;
            if (pivotGrid.DataSource.Measures.Count < 0)
            {
                return false;
            }

            // With several measures, the measure list takes a position inside each axis tuple, and
            // MeasureListIndex is that position. With one measure, m stays 0 and GetTupleMeasures
            // does not use it.
            if (pivotGrid.DataSource.Measures.Count > 1)
            {
                m = (pivotGrid.DataSource as DataSourceBase).MeasureListIndex;
            }

            // The measure is read from whichever axis carries the measure list: column tuples or
            // row tuples.
            var measure = (pivotGrid.DataSource.MeasureListLocation == MeasureListLocation.Columns) ?
                GetTupleMeasures(pivotGrid.DataSource.Result.ColumnAxis.Tuples[columnIndex], pivotGrid.DataSource.Measures, m) :
                GetTupleMeasures(pivotGrid.DataSource.Result.RowAxis.Tuples[rowIndex], pivotGrid.DataSource.Measures, m);
            
            IPivotEditor customEditor;
            if (CustomEditor == null)
            {
                customEditor = TextEditor as IPivotEditor;
            }
            else
            {
                customEditor = CustomEditor as IPivotEditor;
            }
            
            // Throws when a custom editor was supplied that does not implement IPivotEditor; the
            // shared TextEditor always implements it.
            if (customEditor == null)
            {
                throw new InvalidOperationException("The submitted editor does not implement IPivotEditor interface.");
            }
            
            // Editor always refers to the shared text editor, even when a custom editor is in use.
            var args = new PivotCellEditingEventArgs
            {
                Cell = CurrentEditCell,
                ColumnIndex = columnIndex,
                RowIndex = rowIndex,
                EditedValue = customEditor.Value,
                Measure = measure,
                Editor = TextEditor,
                CustomEditor = CustomEditor,
            };

            if (pivotGrid.OnCellEditing(args))
            {
                return true;
            }

            string displayFormat = string.Empty;
            object newValue = customEditor.Value;

            // An empty target cell skips parsing, so the flag stays true and the editor value is
            // stored unconverted.
            _isValidValue = true;
            if (pivotGrid.DataSource.Result.Cells[rowIndex, columnIndex] != null)
            {
                displayFormat = pivotGrid.DataSource.Result.Cells[rowIndex, columnIndex].DisplayFormat;
                // Example: an existing int value 5 with typed text 12 stores the int 12; typed 1.5
                // fails int parsing, clears the flag, and the cell keeps its old value.
                newValue = GetObject(customEditor.Value == null ? string.Empty : customEditor.Value.ToString(), pivotGrid.DataSource.Result.Cells[rowIndex, columnIndex].Value);
            }
            
            if (_isValidValue)
            {
                // A new Cell replaces the result entry and is also given to the visible cell, so
                // the display updates without rebuilding the result.
                var cell = new Cell(newValue, (string)null, displayFormat);
                pivotGrid.DataSource.Result.Cells[rowIndex, columnIndex] = cell;
                CurrentEditCell.Data = cell;

                // Reset the flag
                _isValidValue = false;
            }

            // Raised whether or not the value was accepted; EditedValue is the raw editor value,
            // not the parsed one.
            pivotGrid.OnCellEdited(new PivotCellEditedEventArgs
            {
                Cell = CurrentEditCell,
                ColumnIndex = columnIndex,
                RowIndex = rowIndex,
                EditedValue = customEditor.Value,
                Measure = measure
            });

            // Remove the Text binding if is exist in the text editor
            BindingOperations.ClearBinding(TextEditor, TextBlock.TextProperty);

            return false;
        }

        /// <summary>
        /// Walks up from the source element using the visual parent, falling back to the logical
        /// Parent when there is none, and reports whether the root is reached; a null or
        /// non-DependencyObject source returns false.
        /// </summary>
        internal static bool IsObjectFromPivotGrid(DependencyObject root, object originalSource)
        {
            DependencyObject parent = originalSource as DependencyObject;
            while (parent != null)
            {
                if (Object.ReferenceEquals(parent, root))
                {
                    return true;
                }

                var next = VisualTreeHelper.GetParent(parent);
                if (next == null)
                {
                    var fe = parent as FrameworkElement;
                    if (fe != null)
                    {
                        next = fe.Parent;
                    }
                }

                parent = next;
            }

            return false;
        }

        /// <summary>
        /// A cell is editable only when the grid allows editing and the cell's measure appears, by
        /// unique name, in EditableMeasures; an empty list makes nothing editable.
        /// </summary>
        internal static bool ShouldGoInEditMode(PivotCell pivotCell)
        {
            if (pivotCell != null)
            {
                var grid = pivotCell.Grid;
                if (!grid.EditSettings.AllowCellEdit)
                {
                    return false;
                }

                var oLAPViewModel = pivotCell.Grid.DataSource;
                if (oLAPViewModel.Measures.Count < 1)
                {
                    return false;
                }

                // With a single measure, that measure alone is compared and the axis tuples are
                // not read.
                if (oLAPViewModel.Measures.Count == 1)
                {
                    if (pivotCell.Grid.EditSettings.EditableMeasures.Count > 0)
                    {
                        return pivotCell.Grid.EditSettings.EditableMeasures.Any((measure) => { return measure.UniqueName == ((IMeasureViewModel)oLAPViewModel.Measures[0]).Measure.UniqueName; });
                    }

                    return false;
                }

                // With several measures, the tuple on the measure-list axis for this cell's row or
                // column gives the member that names its measure.
                var measureListIndex = oLAPViewModel.MeasureListIndex;
                var cellDataColumnIndex = pivotCell.DataColumn.Index;
                var pivotCellDataRowIndex = pivotCell.DataRow.Index;

                if (oLAPViewModel.MeasureListViewModel.MeasureListLocation != MeasureListLocation.Columns)
                {
                    return IsMeasureEditable(oLAPViewModel.Result.RowAxis.Tuples[pivotCellDataRowIndex], measureListIndex, pivotCell.Grid.EditSettings.EditableMeasures);
                }
               
                return IsMeasureEditable(oLAPViewModel.Result.ColumnAxis.Tuples[cellDataColumnIndex], measureListIndex, pivotCell.Grid.EditSettings.EditableMeasures);
            }

            return false;
        }

        /// <summary>
        /// Starts editing the given cell and also makes it the active cell.
        /// </summary>
        internal static void ChangeEditCell(PivotCell pivotCell)
        {
            ChangeEditCell(pivotCell, pivotCell);
        }

        /// <summary>
        /// Ends any current edit, then starts editing pivotCell when it is not null. Passing null
        /// only leaves edit mode while newActiveCell still becomes the grid's active cell; Enter,
        /// Escape and lost focus use this to keep the selection on the edited cell.
        /// </summary>
        internal static void ChangeEditCell(PivotCell pivotCell, PivotCell newActiveCell)
        {
            if (CurrentEditCell != null)
            {
                CurrentEditCell.IsEditing = false;
                if (CurrentEditCell.Control != null)
                {
                    DettachEditor();
                }
            }

            XamPivotGrid pivotGrid = null;
            if (pivotCell != null)
            {
                pivotGrid = pivotCell.Grid;

                var columnIndex = pivotGrid.DataColumns.IndexOf(pivotCell.DataColumn);
                var rowIndex = pivotGrid.DataRows.IndexOf(pivotCell.DataRow);
                // Early returns here happen after the old editor was detached but before
                // CurrentEditCell and ActiveCell are updated.
                if (columnIndex < 0 || rowIndex < 0)
                {
                    return;
                }

                var m = 0;
                if (pivotGrid.DataSource.Measures.Count < 0)
                {
                    return;
                }

                if (pivotGrid.DataSource.Measures.Count > 1)
                {
                    m = (pivotGrid.DataSource as DataSourceBase).MeasureListIndex;
                }
                
                var cellTupleMeasure = pivotGrid.DataSource.MeasureListLocation == MeasureListLocation.Columns ?
                    GetTupleMeasures(pivotGrid.DataSource.Result.ColumnAxis.Tuples[columnIndex], pivotGrid.DataSource.Measures, m) :
                    GetTupleMeasures(pivotGrid.DataSource.Result.RowAxis.Tuples[rowIndex], pivotGrid.DataSource.Measures, m);

                var args = new PivotCellEnterEditEventArgs
                {
                    Cell = pivotCell,
                    ColumnIndex = columnIndex,
                    RowIndex = rowIndex,
                    Measure = cellTupleMeasure,
                };

                // Go into Edit state
                pivotGrid.OnCellEnterEdit(args);
                pivotCell.IsEditing = true;

                // Enter-edit handlers may set args.CustomEditor, so the event is raised before
                // this choice.
                if (args.CustomEditor == null)
                {
                    // The text editor is restyled on each edit because one instance is shared by
                    // all grids.
                    TextEditor.Style = pivotCell.Grid.EditorStyle;
                    ((PivotCellControl)pivotCell.Control).AttachEditor(TextEditor);
                }
                else
                {
                    // The custom editor gets the same key, focus and load handlers as the text
                    // editor, so Enter, Escape and focus loss behave the same; DettachEditor
                    // removes them.
                    CustomEditor = args.CustomEditor;
                    CustomEditor.LostFocus += TextEditor_LostFocus;
                    CustomEditor.KeyDown += TextEditor_KeyDown;
                    CustomEditor.Loaded += TextEditor_Loaded;
                    ((PivotCellControl)pivotCell.Control).AttachEditor(args.CustomEditor);
                }
            }

            CurrentEditCell = pivotCell;
            if (newActiveCell != null)
            {
                pivotGrid = newActiveCell.Grid;
            }

            if (pivotGrid != null)
            {
                pivotGrid.ActiveCell = newActiveCell;
            }
        }

        /// <summary>
        /// Converts text to the runtime type of the cell's current value and records success in
        /// _isValidValue. A null current value returns the text unchanged as valid. Int, long,
        /// double, float and decimal use TryParse with the current culture. On a parse failure, or
        /// for any other type, the flag is cleared and 0 is returned, which ProcessUserEdit then
        /// discards.
        /// </summary>
        private static object GetObject(string text, object value)
        {
            _isValidValue = true;
            if (value == null)
            {
                return text;
            }

            var type = value.GetType();
            if (type == typeof(int) || type == typeof(int?))
            {
                int result;
                if (int.TryParse(text, out result))
                {
                    return result;
                }
                
                _isValidValue = false;
                return 0;
            }
            else if (type == typeof(long) || type == typeof(long?))
            {
                long result;
                if (long.TryParse(text, out result))
                {
                    return result;
                }
                
                _isValidValue = false;
                return 0;
            }
            else if (type == typeof(double) || type == typeof(double?))
            {
                double result;
                if (double.TryParse(text, out result))
                {
                    return result;
                }
                
                _isValidValue = false;
                return 0;
            }
            else if (type == typeof(float) || type == typeof(float?))
            {
                float result;
                if (float.TryParse(text, out result))
                {
                    return result;
                }
                
                _isValidValue = false;
                return 0;
            }
            else if (type == typeof(decimal) || type == typeof(decimal?))
            {
                decimal result;
                if (decimal.TryParse(text, out result))
                {
                    return result;
                }
                
                _isValidValue = false;
                return 0;
            }

            _isValidValue = false;
            return 0;
        }
        #endregion //Internal

        #region Helpers Methods
        #region Event Handlers

        // Gets focus in the editor when it became visible also select the entire text
        private static void TextEditor_Loaded(object sender, RoutedEventArgs e)
        {
            if (CustomEditor != null)
            {
                CustomEditor.Focus();
            }
            else
            {
                TextEditor.Focus();
                TextEditor.SelectAll();
            }
        }

        /// <summary>
        /// Leaves edit mode when focus moves outside the edited cell's grid; focus moving to
        /// another element of the same grid is left to click handling.
        /// </summary>
        private static void TextEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CurrentEditCell == null || CurrentEditCell.Grid == null)
            {
                return;
            }

            DependencyObject focusElement = null;
            var grid = PlatformProxy.GetRootVisual(CurrentEditCell.Grid); 
            // Without a root visual the focused element cannot be found, so edit mode ends
            // directly without changing the active cell.
            if (grid != null)
            {
                focusElement = System.Windows.Input.FocusManager.GetFocusedElement(grid) as DependencyObject;
            }
            else
            {
                // Leave Edit Mode
                if (CurrentEditCell != null)
                {
                    CurrentEditCell.IsEditing = false;
                    if (CurrentEditCell.Control != null)
                    {
                        DettachEditor();
                    }

                    CurrentEditCell = null;
                }

                return;
            }

            var originalSource = focusElement as DependencyObject;
            if (!IsObjectFromPivotGrid(CurrentEditCell.Grid, originalSource))
            {
                // Ends the edit without committing and keeps the edited cell active.
                ChangeEditCell(null, CurrentEditCell);
            }
        }
        
        /// <summary>
        /// Enter commits and leaves edit mode unless the editing handler returned true; Escape
        /// leaves without committing. Other keys pass through to the editor.
        /// </summary>
        private static void TextEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (CurrentEditCell == null)
            {
                return;
            }

            // Kept so the edited cell stays the grid's active cell after edit mode ends.
            PivotCell activeCell = CurrentEditCell;
            switch (e.Key)
            {
                case Key.Enter:
                    {
                        if (ProcessUserEdit(CurrentEditCell.Grid))
                        {
                            e.Handled = true;
                            break;
                        }

                        ChangeEditCell(null, activeCell);
                        e.Handled = true;
                        break;
                    }

                case Key.Escape:
                    {
                        ChangeEditCell(null, activeCell);
                        e.Handled = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Clicking an editable cell moves editing to it; clicking any other cell ends the current
        /// edit without committing and without changing the active cell.
        /// </summary>
        private static void Grid_CellClicked(object sender, PivotCellClickedEventArgs e)
        {
            // Enter cell edit mode
            if (ShouldGoInEditMode(e.Cell))
            {
                ChangeEditCell(e.Cell);
                return;
            }

            // Leave edit mode
            if (CurrentEditCell != null)
            {
                CurrentEditCell.IsEditing = false;
                if (CurrentEditCell.Control != null)
                {
                    DettachEditor();
                }

                CurrentEditCell = null;
            }
        }
        #endregion //Event Handlers

        /// <summary>
        /// Expects CurrentEditCell and its control to be non-null, which callers check. Clears the
        /// custom editor and its handlers so the next edit uses the text editor unless a new custom
        /// editor is supplied.
        /// </summary>
        private static void DettachEditor()
        {
            ((PivotCellControl) CurrentEditCell.Control).DettachEditor();
            if (CustomEditor != null)
            {
                CustomEditor.KeyDown -= TextEditor_KeyDown;
                CustomEditor.Loaded -= TextEditor_Loaded;
                CustomEditor.LostFocus -= TextEditor_LostFocus;
                CustomEditor = null;
            }
        }

        /// <summary>
        /// With several measures, the tuple member at measureListIndex is matched by unique name
        /// against the measure view models, giving null when none matches. With one measure, that
        /// measure is returned directly.
        /// </summary>
        private static IMeasure GetTupleMeasures(ITuple axisTuple, AreaItemsCollection measures, int measureListIndex)
        {
            IMeasure measure = null;
            if (measures.Count > 1)
            {
                var measureName = axisTuple.Members[measureListIndex].UniqueName;
                foreach (IMeasureViewModel m in measures)
                {
                    if (measureName.Equals(m.Measure.UniqueName))
                    {
                        measure = m.Measure;
                        break;
                    }
                }
            }
            else
            {
                var m = measures[0] as IMeasureViewModel;
                measure = m.Measure;
            }

            return measure;
        }

        /// <summary>
        /// True when the tuple member at measureListIndex names a measure in editableMeasures; an
        /// empty list returns false without reading the tuple.
        /// </summary>
        private static bool IsMeasureEditable(ITuple axisTuple, int measureListIndex, Collection<IMeasure> editableMeasures)
        {
            if (editableMeasures.Count > 0)
            {
                var measureName = axisTuple.Members[measureListIndex].UniqueName;
                return editableMeasures.Any((measure) => { return measureName.Equals(measure.UniqueName); });
            }

            return false;
        }
        #endregion //Methods
    }
}
