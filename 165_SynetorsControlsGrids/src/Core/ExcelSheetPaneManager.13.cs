/*
 * Keeps the spreadsheet pane manager's derived state in step with its worksheet and supplies the
 * services its panes call back into. VerifyState runs as one guarded pass: it reads InternalFlags
 * raised elsewhere, does each pending step and clears that step's flag, in a fixed order where
 * earlier steps can raise flags for later ones. VerifyUsedRange and ZoomToSelection turn worksheet
 * geometry into a padded used range and a clamped magnification percentage. The nested
 * IndentHelper reads the effective indents of the selected cells on every selected worksheet, then
 * writes them back one step higher or lower. MergedCellOperationInfo widens selection ranges over
 * merged regions, SetBorderHelper applies border and diagonal settings, and the
 * ISpreadsheetPaneOwner members let panes activate, scroll, select and re-measure through the
 * manager.
 */
namespace Synetors.Controls.Grids.Core
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Linq;
    using Synetors.Documents.Excel;
    using Synetors.Collections;
    using Synetors.Collections.Services;
    using Synetors.Controls.Menus;
    using System.Windows.Automation.Peers;

    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner
    {
        /// <summary>
        /// One static map from each InternalFlags value to a name, built by
        /// CreateInternalFlagNamesMap when the type is initialized and shared by every instance.
        /// </summary>
        private static Dictionary<InternalFlags, string> _internalFlagNames = CreateInternalFlagNamesMap();

        #region Private/internal methods

        /// <summary>
        /// Passes the workbook's MaxRowCount as the upper bound and the worksheet's
        /// GetRowPositionFromOffset as the offset-to-row mapping to the shared VerifyScrollRange,
        /// and returns the offset that method settles on.
        /// </summary>
        private double VerifyRowScrollRange(SpreadsheetScrollRegion item, double newOffset)
        {
            var worksheet = this._worksheet;

            return VerifyScrollRange(item, newOffset, worksheet.Workbook.MaxRowCount, worksheet.GetRowPositionFromOffset);
        }

        /// <summary>
        /// Called Ensure state to make verify state synchronously.
        /// </summary>
        private void VerifyState()
        {
            // Prevent VerifyState from being called in a loop
            if (this.GetFlag(InternalFlags.IsVerifyingState))
                return;

            // Drops any queued deferred operation, since this call does the verification
            // synchronously.
            this._deferredOperation.CancelPendingOperation();

            // The guard is set before the try so the finally always clears it; any call that
            // reaches VerifyState during the steps below returns at once.
            this.SetFlag(InternalFlags.IsVerifyingState, true);

            try
            {
                // The selection is taken from the panes before pending changes are processed and
                // again after rows, columns and scroll bars are rebuilt, so later steps see a
                // selection that matches any pane changes those steps made.
                this.UpdateExcelSelectionFromPanes();

                if (this.GetFlag(InternalFlags.HasPendingChangeNotifications))
                {
                    this.ProcessPendingChanges(true);
                }

                if (this.GetFlag(InternalFlags.HasPaneSettingsChanged))
                {
                    this.InitializeRowsAndColumns();
                }

                if (this.GetFlag(InternalFlags.HasHeaderPropertiesChanged))
                {
                    this.InitializeHeaderProperties();
                }

                this.VerifyScrollBarVisibility();

                this.UpdateExcelSelectionFromPanes();

                #region HasResourceProviderChanged

                // The flag is cleared first, then every row and column scroll region receives the
                // current ResourceProvider.
                if (this.GetFlag(InternalFlags.HasResourceProviderChanged))
                {
                    this.SetFlag(InternalFlags.HasResourceProviderChanged, false);

                    foreach (var item in this.Rows)
                    {
                        item.ResourceProvider = this.ResourceProvider;
                    }

                    foreach (var item in this.Columns)
                    {
                        item.ResourceProvider = this.ResourceProvider;
                    }
                }

                #endregion //HasResourceProviderChanged

                // With no active pane the flag is still cleared, so nothing is retried on the next
                // pass.
                if (this.GetFlag(InternalFlags.HasActiveCellChanged))
                {
                    this.SetFlag(InternalFlags.HasActiveCellChanged, false);

                    var pane = this.ActivePane;
                    if (pane != null)
                    {
                        pane.Selection.VerifyActiveCellResolved();
                    }
                }

                #region HasSelectionChanged

                if (this.GetFlag(InternalFlags.HasSelectionChanged))
                {
                    this.SetFlag(InternalFlags.HasSelectionChanged, false);

                    var pane = this.ActivePane;
                    var selection = pane != null ? pane.Selection : null;

                    // True only for exactly one column range and one row range that each reach
                    // both ends of _maxRangeAddress; with a max range of rows 0–99 and columns
                    // 0–9, rows 0–99 with columns 0–9 give true, while a second column range or
                    // rows 0–98 give false.
                    this.HasSingleSelectionWithAllRowsAndColumns =
                        selection != null
                        && selection.SelectedColumns.Count == 1
                        && selection.SelectedColumns[0].Start <= this._maxRangeAddress.FirstColumn
                        && selection.SelectedColumns[0].End >= this._maxRangeAddress.LastColumn
                        && selection.SelectedRows.Count == 1
                        && selection.SelectedRows[0].Start <= this._maxRangeAddress.FirstRow
                        && !(selection.SelectedRows[0].End < this._maxRangeAddress.LastRow);
                }

                #endregion //HasSelectionChanged

                #region VerifyActiveCellPane

                if (this.GetFlag(InternalFlags.VerifyActiveCellPane))
                {
                    this.SetFlag(InternalFlags.VerifyActiveCellPane, false);

                    // This raises the input-message flag checked in the next block, so a change of
                    // active cell pane also refreshes the input message in this same pass; the
                    // order of the two blocks matters.
                    this.SetFlag(InternalFlags.VerifyActiveCellInputMessage, true);

                    var pane = this.ActivePane;
                    var selection = pane != null ? pane.Selection : null;

                    this.ActiveCellPane = selection != null ? this.GetPaneForCell(selection.ActiveCell) : null;
                }

                #endregion //VerifyActiveCellPane

                #region VerifyActiveCellInputMessage

                if (this.GetFlag(InternalFlags.VerifyActiveCellInputMessage))
                {
                    this.SetFlag(InternalFlags.VerifyActiveCellInputMessage, false);

                    var pane = this.ActivePane;
                    var selection = pane != null ? pane.Selection : null;

                    // A rule is looked up only when there is a selection and the worksheet reports
                    // validation rules; the active cell is converted to a worksheet region address
                    // for FindRule.
                    var rule = selection != null && this._worksheet.HasDataValidationRules ?
                                this._worksheet.DataValidationRules.FindRule(SpreadsheetUtilities.ToWorksheetRegionAddress(selection.ActiveCell)) :
                               null;

                    // A message is published only when the rule asks for one and its description
                    // is non-empty; the title is passed through as is and may be empty.
                    if (rule != null && rule.ShowInputMessage && !String.IsNullOrEmpty(rule.InputMessageDescription))
                    {
                        this.ActiveCellInputMessage = Tuple.Create(rule.InputMessageTitle, rule.InputMessageDescription);
                    }
                    else
                    {
                        this.ActiveCellInputMessage = null;
                    }
                }

                #endregion //VerifyActiveCellInputMessage

                #region HasValidationRulesChanged

                if (this.GetFlag(InternalFlags.HasValidationRulesChanged))
                {
                    this.SetFlag(InternalFlags.HasValidationRulesChanged, false);

                    var cellsWithCircle = this._worksheet.CellsWithInvalidValueCircles;

                    int old = cellsWithCircle.Count;

                    // Walks backward so RemoveAt never shifts an entry that has not been checked
                    // yet; entries whose cell no longer has a DataValidationRule are removed.
                    for (int i = old - 1; i >= 0; i--)
                    {
                        if (cellsWithCircle[i].DataValidationRule == null)
                            cellsWithCircle.RemoveAt(i);
                    }

                    // Layout is marked dirty only if something was removed; for example, three
                    // circled cells where the middle one lost its rule leave a count of 2, which
                    // differs from 3.
                    if (old != cellsWithCircle.Count)
                        this.IsLayoutDirty = true;
                }

                #endregion //HasValidationRulesChanged
            }
            finally
            {
                // Clearing in finally keeps a throwing step from leaving the guard set, which
                // would otherwise make every later VerifyState return immediately.
                this.SetFlag(InternalFlags.IsVerifyingState, false);
            }
        }

        #region VerifyUsedRange

        /// <summary>
        /// Runs only when HasUsedRangeChanged is set and clears it, so repeated calls without a new
        /// change cost nothing.
        /// </summary>
        private void VerifyUsedRange()
        {
            if (this.GetFlag(InternalFlags.HasUsedRangeChanged))
            {
                this.SetFlag(InternalFlags.HasUsedRangeChanged, false);
                
                this._actualUsedRangeAddress = this.CalculateUsedRange();

                // Pads the used range to at least 21 rows and 9 columns from its first cell, but
                // never past _maxRangeAddress; for actual rows 5–7 and columns 2–3, the last row
                // becomes max(7, min(maxLastRow, 25)) = 25 and the last column max(3,
                // min(maxLastColumn, 10)) = 10, while a larger actual range is kept as is.
                this._usedRangeAddress = new SpreadsheetCellRange(this._actualUsedRangeAddress.FirstRow,
                                                                  this._actualUsedRangeAddress.FirstColumn,
                                                                  Math.Max(this._actualUsedRangeAddress.LastRow, Math.Min(this._maxRangeAddress.LastRow, this._actualUsedRangeAddress.FirstRow + 20)),
                                                                  Math.Max(this._actualUsedRangeAddress.LastColumn, Math.Min(this._maxRangeAddress.LastColumn, this._actualUsedRangeAddress.FirstColumn + 8)));

                // Raises HasRangeSizesChanged whenever the used range is recalculated, even if the
                // result equals the previous one.
                this.SetFlag(InternalFlags.HasRangeSizesChanged, true);
            }
        }

        #endregion //VerifyUsedRange

        #region ZoomToSelection

        /// <summary>
        /// With onlyProcessPendingZoom false, the active pane's selection becomes the target and is
        /// recorded as pending on every selected tab's worksheet; with true, only a region recorded
        /// earlier on this worksheet is used, and the method returns if there is none.
        /// </summary>
        private void ZoomToSelection(bool onlyProcessPendingZoom)
        {
            var workbook = this._worksheet.Workbook;

            if (workbook == null)
                return;

            // Requires ActivePane to be non-null; the union of the selection's cell ranges is the
            // default target region.
            var region = this.ActivePane.Selection.GetCellRangeUnion(true);

            // when only processing a pending zoom, use the region stored on the worksheet
            if (onlyProcessPendingZoom)
            {
                if (!this._worksheet._pendingZoomToSelectionRegion.HasValue)
                    return;

                region = SpreadsheetUtilities.ToSheetCellRange(this._worksheet._pendingZoomToSelectionRegion.Value);
            }
            else
            {
                var address = SpreadsheetUtilities.ToWorksheetRegionAddress(region);
                // Each selected tab's worksheet gets the same address; this worksheet's entry is
                // cleared right after because this call applies it now.
                foreach (var item in this._tabManager.SelectedTabs)
                {
                    item.Worksheet._pendingZoomToSelectionRegion = address;
                }
            }

            // Cleared on both paths, so a pending region is applied at most once per worksheet.
            this._worksheet._pendingZoomToSelectionRegion = null;

            // Calculate the total extent of the region
            double start = GetPixelsFromRowItemPosUnits(this._worksheet.GetRowPosition(region.FirstRow).Offset);
            double by = GetPixelsFromRowItemPosUnits(this._worksheet.GetRowPosition(region.LastRow).End);

            double startX = GetPixelsFromColumnItemPosUnits(this._worksheet.GetColumnPosition(region.FirstColumn).Offset);
            double width = GetPixelsFromColumnItemPosUnits(this._worksheet.GetColumnPosition(region.LastColumn).End) - startX;

            double height = by - start;

            var rows = this.Rows[0];
            var columns = this.Columns[0];

            // Frozen rows above the region stay on screen, so their height is added, stopping at
            // the row before the region; with frozen rows 0–2, a region starting at row 10 adds
            // rows 0–2, and one starting at row 1 adds only row 0.
            if (rows.IsFrozen && rows.StartIndex < region.FirstRow)
            {
                var frozenStart = GetPixelsFromRowItemPosUnits(this._worksheet.GetRowPosition(rows.StartIndex).Offset);
                var frozenEnd = GetPixelsFromRowItemPosUnits(this._worksheet.GetRowPosition(Math.Min(rows.EndIndex, region.FirstRow - 1)).End);

                height += (frozenEnd - frozenStart);
            }

            // Same adjustment for frozen columns to the left of the region.
            if (columns.IsFrozen && columns.StartIndex < region.FirstColumn)
            {
                var frozenStart = GetPixelsFromColumnItemPosUnits(this._worksheet.GetColumnPosition(columns.StartIndex).Offset);
                var frozenEnd = GetPixelsFromColumnItemPosUnits(this._worksheet.GetColumnPosition(Math.Min(columns.EndIndex, region.FirstColumn - 1)).End);

                width += (frozenEnd - frozenStart);
            }

            // Add row/column header extents
            var showHeaders = this._worksheet.DisplayOptions.ShowRowAndColumnHeaders;

            var size = this._availableSize;

            if ( showHeaders )
            {
                // measure the row header text of at least row 100
                var index = Math.Max(region.LastRow, 100);
                string rowHeaderText;
                if (workbook.CellReferenceMode == CellReferenceMode.A1)
                    rowHeaderText = GetRowHeaderTextA1(index);
                else
                    rowHeaderText = GetRowHeaderTextR1C1(index);

                double textWidth = OwnerState.RenderCache.CalculateHeaderTextWidth(this.Rows[0], rowHeaderText);

                // The column header extent, divided by ZoomLevel and rounded up, is added to the
                // region height, while the available height grows by the undivided extent.
                double columnHeaderAreaExtent = Math.Ceiling(this.ColumnHeaderAreaExtent / ZoomLevel);

                // Three pixels are added to the measured header text width before it is added to
                // the region width.
                double rowHeaderWidth = textWidth + 3;
                height += columnHeaderAreaExtent;
                width += (rowHeaderWidth);
                size.Height += this.ColumnHeaderAreaExtent;
                size.Width += this.RowHeaderAreaExtent;
            }

            // Each ratio is a whole percentage; for an available 800×600 and a region of 1000×400,
            // ratioX = 80 and ratioY = 150, so the smaller, 80, is used.
            double ratioX = Math.Floor(size.Width / width * 100);
            double ratioY = Math.Floor(size.Height / height * 100);

            // Set before the magnification is assigned below, so it is already on when that
            // assignment runs.
            this.SetFlag(InternalFlags.IsSelectionZoom, true);

            // The percentage is clamped to 10–400; a region eight times wider than the available
            // width gives 12, and a single small cell may give over 400, which becomes 400.
            int ratio = (int)Synetors.CoreUtilities.Clamp(Math.Min(ratioX, ratioY), 10.0, 400.0);

            // When the clamped ratio already equals the current magnification, the assignment is
            // skipped and the zoom change is processed directly, but only if no zoom change is
            // already pending.
            if ( ratio != this._worksheet.DisplayOptions.MagnificationInNormalView )
            {
                this._worksheet.DisplayOptions.MagnificationInNormalView = ratio;
            }
            else if ( false == this.GetFlag(InternalFlags.HasZoomChanged))
            {
                this.SetFlag(InternalFlags.HasZoomChanged, true);

                this.ProcessPendingZoomChange();
            }
        }

        #endregion //ZoomToSelection

        #endregion //Private/internal methods

        #region Nested Types

        #region IndentHelper
        /// <summary>
        /// One-shot helper made by the static ChangeIndent: it captures the active pane, the
        /// available range, the direction and the selected worksheets, then per worksheet runs a
        /// read pass that gathers the effective indents and common alignment of the selected
        /// formats and a write pass that adjusts them.
        /// </summary>
        private class IndentHelper
        {
            private Worksheet[] _worksheets;
            private Worksheet _currentWorksheet;
            private int _maxIndent;
            /// <summary>
            /// Starts at Int32.MaxValue so the first indent read becomes the minimum; _maxIndent
            /// starts at 0.
            /// </summary>
            private int _minIndent = Int32.MaxValue;
            /// <summary>
            /// Format data already read in the current selection range; each distinct data object
            /// counts once, and the set is cleared per range.
            /// </summary>
            private HashSet<WorksheetCellFormatData> _datasRead;
            /// <summary>
            /// Horizontal alignment shared by every format read, or null once two differ; a null
            /// value makes SetIndent assign an alignment.
            /// </summary>
            private HorizontalCellAlignment? _horzAlignment;
            private int _adjustment;
            private HashSet<SpreadsheetCell> _cellsUpdated;
            private bool _increase;
            /// <summary>
            /// First column of the current row not yet read; reset to the range's first column at
            /// the start of each row.
            /// </summary>
            private short _nextColumn = -1;
            private SpreadsheetPane _activePane;
            private SpreadsheetCellRange _availableRange;

            private IndentHelper(ExcelSheetPaneManager manager, bool increase)
            {
                _activePane = manager.ActivePane;
                _availableRange = manager.GetAvailableRange();
                // Added to every written indent: +1 when increasing, -1 when decreasing.
                _adjustment = increase ? 1 : -1;
                _increase = increase;
                // The active pane's selection ranges are applied to the worksheet of every
                // selected tab, not only the one shown.
                _worksheets = manager.TabManager.SelectedTabs.Select(t => t.Worksheet).ToArray();
                _datasRead = new HashSet<WorksheetCellFormatData>();
            }

            private void ChangeIndent()
            {
                SpreadsheetPane pane = _activePane;
                if (pane == null)
                    return;

                SpreadsheetCellRange available = _availableRange;

                foreach (var sheet in _worksheets)
                {
                    _currentWorksheet = sheet;
                    Action<WorksheetRow, WorksheetCellFormatData, short> searchCells = SearchCells;

                    foreach (var range in pane.Selection.CellRanges)
                    {
                        // Clearing here also makes the first format of each range reset
                        // _horzAlignment, so after the loop it reflects only the last range read.
                        _datasRead.Clear();

                        // Each selection range is clipped to the available range before being read
                        // or written.
                        short startCol = (short)Math.Max(range.FirstColumn, available.FirstColumn);
                        short endCol = (short)Math.Min(range.LastColumn, available.LastColumn);
                        int startRow = Math.Max(range.FirstRow, available.FirstRow);
                        int endRow = Math.Min(range.LastRow, available.LastRow);

                        int rowCount = 0;

                        // Rows yielded here are read through cell-format callbacks, and
                        // ReadColumnBlockIndent then covers the columns after the last callback up
                        // to endCol.
                        foreach (var row in sheet.Rows.GetItemsInRange(startRow, endRow))
                        {
                            rowCount++;
                            _nextColumn = startCol;
                            row.GetCellFormatForCellsInRange(startCol, endCol, searchCells);
                            ReadColumnBlockIndent(row, (short)(endCol + 1));
                        }

                        // If fewer rows were yielded than the row span, for example 6 for rows
                        // 0–9, the column-block formats are read once more with no row, so rows
                        // that were not yielded still count.
                        if (rowCount < (endRow + 1 - startRow))
                        {
                            _nextColumn = startCol;
                            ReadColumnBlockIndent(null, (short)(endCol + 1));
                        }

                        // _minIndent and _maxIndent carry over between ranges and worksheets, so
                        // once any read format is at 0 while decreasing, or at 250 while
                        // increasing, the whole operation returns, leaving this and later
                        // worksheets unwritten.
                        if (_minIndent == 0 && !_increase)
                            return;
                        if (_maxIndent == 250 && _increase)
                            return;
                    }

                    this._cellsUpdated = null;

                    // Dedup tracking is created only when selection ranges overlap, so a cell in
                    // two ranges is adjusted once rather than twice.
                    if (pane.Selection.HasOverlappingRanges)
                        this._cellsUpdated = new HashSet<SpreadsheetCell>();

                    Action<WorksheetRow, WorksheetCellFormatData, short> setIndent = SetRowCellIndent;

                    foreach (var range in pane.Selection.CellRanges)
                    {
                        // A range covering every available row updates each column's own format
                        // and then the existing cells of the yielded rows; one covering every
                        // available column updates each row's format plus its cells; any other
                        // range is done cell by cell.
                        bool fullRow = range.FirstRow <= available.FirstRow && range.LastRow >= available.LastRow;

                        short startCol = (short)Math.Max(range.FirstColumn, available.FirstColumn);
                        short endCol = (short)Math.Min(range.LastColumn, available.LastColumn);
                        int startRow = Math.Max(range.FirstRow, available.FirstRow);
                        int endRow = Math.Min(range.LastRow, available.LastRow);

                        if (fullRow)
                        {
                            int i;
                            for (i = startCol; i <= endCol; i++)
                            {
                                // skipMerge is true for column and row formats, so SetIndent
                                // passes SkipMerge to the format setters.
                                SetIndent(sheet.Columns[i].CellFormatInternal, true);
                            }

                            foreach (var row in sheet.Rows.GetItemsInRange(startRow, endRow))
                            {
                                row.GetCellFormatForCellsInRange(startCol, endCol, setIndent);
                            }
                        }
                        else if (range.FirstColumn <= available.FirstColumn && range.LastColumn >= available.LastColumn)
                        {
                            int i;
                            for (i = range.FirstRow; i <= range.LastRow; i++)
                            {
                                WorksheetRow row = sheet.Rows[i];
                                SetIndent(row.CellFormatInternal, true);
                                row.GetCellFormatForCellsInRange(startCol, endCol, setIndent);
                            }
                        }
                        else
                        {
                            int i, j;
                            for (i = range.FirstRow; i <= range.LastRow; i++)
                            {
                                WorksheetRow row = sheet.Rows[i];
                                for (j = range.FirstColumn; j <= range.LastColumn; j++)
                                {
                                    SetCellIndent(row, (short)j);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Returns the indent that actually applies: it counts only with rotation 0 and Left,
            /// Right or Distributed horizontal alignment, or rotation 0xFF and Top, Bottom or
            /// Distributed vertical alignment; otherwise it is 0, so indent 3 with Center alignment
            /// at rotation 0 yields 0.
            /// </summary>
            private static int GetIndent(WorksheetCellFormatData data, HorizontalCellAlignment alignment)
            {
                int indent = data.IndentResolved;
                if (indent != 0)
                {
                    int rotation = data.ComputedRotation;
                    if (rotation == 0)
                    {
                        switch (alignment)
                        {
                            case HorizontalCellAlignment.Left:
                            case HorizontalCellAlignment.Right:
                            case HorizontalCellAlignment.Distributed:
                                break;
                            default:
                                indent = 0;
                                break;
                        }
                    }
                    else if (rotation == 0xFF)
                    {
                        switch (data.ComputedVerticalAlignment)
                        {
                            case VerticalCellAlignment.Top:
                            case VerticalCellAlignment.Bottom:
                            case VerticalCellAlignment.Distributed:
                                break;
                            default:
                                indent = 0;
                                break;
                        }
                    }
                    else
                    {
                        indent = 0;
                    }
                }

                return indent;
            }

            /// <summary>
            /// Reads one format per column block from _nextColumn up to colIndex - 1, preferring
            /// the row's own format, then the block's, then the workbook default; with _nextColumn
            /// 2, colIndex 10 and blocks 0–5 and 6–20, it reads twice and leaves _nextColumn at 21.
            /// </summary>
            private void ReadColumnBlockIndent(WorksheetRow currentRow, short colIndex)
            {
                while (colIndex > _nextColumn)
                {
                    WorksheetColumnBlock block = _currentWorksheet.GetColumnBlock(_nextColumn);

                    if (currentRow != null && currentRow.HasCellFormat)
                        ReadIndentData(currentRow.CellFormatInternal.Element);
                    else if (block.CellFormat != null)
                        ReadIndentData(block.CellFormat);
                    else
                        ReadIndentData(_currentWorksheet.Workbook.CellFormats.DefaultElement);

                    _nextColumn = (short)(block.LastColumnIndex + 1);
                }
            }

            private void ReadIndentData(WorksheetCellFormatData data)
            {
                // HashSet.Add returns false for data already read in this range, so shared formats
                // do not skew the alignment check.
                if (_datasRead.Add(data))
                {
                    var alignment = data.AlignmentResolved;

                    // Once _horzAlignment is null it stays null, because alignment is then
                    // compared with itself; reading Left, Left, Right gives null, and a later Left
                    // keeps it null.
                    if (_datasRead.Count == 1)
                        _horzAlignment = alignment;
                    else if (alignment != (_horzAlignment ?? alignment))
                        _horzAlignment = null;

                    int indent = GetIndent(data, alignment);

                    if (indent < _minIndent)
                        _minIndent = indent;
                    if (indent > _maxIndent)
                        _maxIndent = indent;
                }
            }

            /// <summary>
            /// Callback for each cell that has a format: fills the gap before colIndex with
            /// column-block formats, reads the cell's own data, and moves _nextColumn past the
            /// cell.
            /// </summary>
            private void SearchCells(WorksheetRow currentRow, WorksheetCellFormatData data, short colIndex)
            {
                ReadColumnBlockIndent(currentRow, colIndex);
                ReadIndentData(data);
                _nextColumn = (short)(colIndex + 1);
            }

            private void SetCellIndent(WorksheetRow currentRow, short colIndex)
            {
                SpreadsheetCell cell = new SpreadsheetCell(currentRow.Index, colIndex);
                // With tracking on, a false Add means the cell was already adjusted through
                // another overlapping range, so it is skipped.
                if (this._cellsUpdated == null || this._cellsUpdated.Add(cell))
                {
                    Worksheet sheet = currentRow.Worksheet;
                    SpreadsheetCellRange mergeRegion = ExcelSheetPaneManager.GetCellRange(cell.Row, cell.Column, sheet);
                    // In a merged region only its first visible cell is updated; for a merge over
                    // rows 2–3 and columns 1–2 where that cell is row 2, column 1, the other three
                    // cells return here unchanged.
                    if (!mergeRegion.IsSingleCell)
                    {
                        SpreadsheetCell? first = ExcelSheetPaneManager.GetFirstVisibleCell(mergeRegion, sheet);
                        if (first == null || first != cell) // not the first cell of the merge... so don't update it here
                            return;
                    }

                    var currentFmt = currentRow.GetCellFormatInternal(colIndex);
                    SetIndent(currentFmt, false);
                }
            }

            /// <summary>
            /// Normalizes the format so an indent can apply, then writes the base indent plus
            /// _adjustment; a Left cell with indent 2 becomes 3 when increasing, and a Center cell
            /// with indent 2 becomes Left with indent 1.
            /// </summary>
            private void SetIndent(WorksheetCellFormatProxy fmt, bool skipMerge)
            {
                var data = fmt.Element;

                int rotation = data.RotationResolved;
                // Alignment is also rewritten whenever the read pass found mixed alignments.
                bool setAlignment = !_horzAlignment.HasValue;
                int indent = data.IndentResolved;
                // SkipMerge is passed only for row and column formats, as chosen by the caller
                // through skipMerge.
                CellFormatValueChangedOptions options = skipMerge ? CellFormatValueChangedOptions.SkipMerge : 0;

                if (rotation == 0)
                {
                    switch (data.AlignmentResolved)
                    {
                        case HorizontalCellAlignment.Left:
                        case HorizontalCellAlignment.Right:
                        case HorizontalCellAlignment.Distributed:
                            break;
                        default:
                            indent = 0;
                            setAlignment = true;
                            break;
                    }
                }
                else if (rotation == 0xFF)
                {
                    switch (data.ComputedVerticalAlignment)
                    {
                        case VerticalCellAlignment.Top:
                        case VerticalCellAlignment.Bottom:
                        case VerticalCellAlignment.Distributed:
                            break;
                        default:
                            indent = 0;
                            // A non-indentable vertical alignment at rotation 0xFF is replaced by
                            // Bottom, and the base indent becomes 0.
                            fmt.SetVerticalAlignment(VerticalCellAlignment.Bottom, true, options);
                            break;
                    }
                }
                else
                {
                    // Any other rotation is reset to 0 and the base indent becomes 0; the original
                    // rotation still decides the alignment below.
                    fmt.SetRotation(0, true, options);
                    indent = 0;
                }

                if (setAlignment)
                    fmt.SetAlignment(rotation == 0xFF ? HorizontalCellAlignment.General : HorizontalCellAlignment.Left, true, options);

                fmt.SetIndent(indent + this._adjustment, true, options);
            }

            /// <summary>
            /// Adapter matching the cell-format callback signature; the format data is ignored
            /// because SetCellIndent fetches the format itself.
            /// </summary>
            private void SetRowCellIndent(WorksheetRow currentRow, WorksheetCellFormatData data, short colIndex)
            {
                SetCellIndent(currentRow, colIndex);
            }

            /// <summary>
            /// Entry point: a fresh helper per call, so the min, max, alignment and dedup state
            /// never leak between calls.
            /// </summary>
            internal static void ChangeIndent(ExcelSheetPaneManager manager, bool increase)
            {
                var helper = new IndentHelper(manager, increase);
                helper.ChangeIndent();
            }
        }
        #endregion //IndentHelper

        #region MergedCellOperationInfo

        /// <summary>
        /// Copies the selection ranges, widens each to cover intersecting merged regions and
        /// collects those regions, then records whether any range changed and whether the resulting
        /// ranges overlap.
        /// </summary>
        private class MergedCellOperationInfo
        {
            internal readonly HashSet<WorksheetMergedCellsRegion> SelectedMergedCellRegions = new HashSet<WorksheetMergedCellsRegion>();

            internal readonly bool HasUpdatedSelection;
            internal readonly SpreadsheetCellRange[] RangesToProcess;
            internal readonly Worksheet Worksheet;
            internal readonly bool HasOverlappingRanges;

            internal MergedCellOperationInfo(Worksheet worksheet, SpreadsheetCellRange[] selectionRanges)
            {
                var selectedMergedCellRegions = new HashSet<WorksheetMergedCellsRegion>();

                // for each cell range, get the merged cell ranges that intersect it
                // and add them to the collection
                bool updatedSelection = false;
                SpreadsheetCellRange[] returnValue = new SpreadsheetCellRange[selectionRanges.Length];

                // The copy is what gets rewritten, so the caller's array is left unchanged.
                selectionRanges.CopyTo(returnValue, 0);

                if (worksheet.HasMergedCellRegions)
                {
                    // Ranges are walked from last to first; a range that contains any later range,
                    // which may already have been widened, is left as is, and otherwise it is
                    // extended and replaces its slot.
                    for (int i = returnValue.Length - 1; i >= 0; i--)
                    {
                        var item = returnValue[i];

                        bool skipRange = false;

                        for (int j = i + 1; j < returnValue.Length; j++)
                        {
                            if (item.Contains(returnValue[j]))
                            {
                                skipRange = true;
                                break;
                            }
                        }

                        if (!skipRange)
                        {
                            var newRange = ExcelSheetPaneManager.ExtendRangeForMergedCells(worksheet, item, selectedMergedCellRegions);
                            // Only a range that actually changed sets HasUpdatedSelection.
                            if (newRange != item)
                            {
                                returnValue[i] = newRange;
                                updatedSelection = true;
                            }
                        }
                    }
                }

                this.HasUpdatedSelection = updatedSelection;
                this.RangesToProcess = returnValue;
                // Overlap is checked on the widened ranges, since widening can make separate
                // ranges overlap.
                this.HasOverlappingRanges = SpreadsheetCellRange.HasAnyOverlappingRanges(returnValue);
                // The set filled during widening replaces the one made by the field initializer.
                this.SelectedMergedCellRegions = selectedMergedCellRegions;
                this.Worksheet = worksheet;
            } 
        }

        #endregion //MergedCellOperationInfo

        #region SetBorderHelper
        internal partial class SetBorderHelper
        {
            WorkbookColorInfo _color;
            CellBorderLineStyle _style;
            SpreadsheetCellRangeBorders _borders;

            /// <summary>
            /// Set once in the constructor: whether the style is None, and which diagonals the
            /// requested borders name.
            /// </summary>
            bool _isNoneBorder, _hasDiagonalDown, _hasDiagonalUp;

            internal SetBorderHelper(SpreadsheetCellRangeBorders borders, WorkbookColorInfo color, CellBorderLineStyle style)
            {
                this._color = color;
                this._style = style;
                this._borders = borders;
                this._isNoneBorder = style == CellBorderLineStyle.None;
                this._hasDiagonalDown = (_borders & SpreadsheetCellRangeBorders.DiagonalDown) == SpreadsheetCellRangeBorders.DiagonalDown;
                this._hasDiagonalUp = (_borders & SpreadsheetCellRangeBorders.DiagonalUp) == SpreadsheetCellRangeBorders.DiagonalUp;
            }

            /// <summary>
            /// Sets only the bottom border's style and color; diagonal settings are not touched
            /// here.
            /// </summary>
            public void SetBottom(IWorksheetCellFormat format)
            {
                format.BottomBorderStyle = this._style;
                format.BottomBorderColorInfo = this._color;
            }

            /// <summary>
            /// With style None, the named diagonals are removed and all diagonal settings are
            /// cleared once none remain; otherwise the named diagonals are added to those present,
            /// and the diagonal color and style are set.
            /// </summary>
            public void SetDiagonal(WorksheetCellFormatProxy data)
            {
                DiagonalBorders diag = data.DiagonalBorders;

                // Row and column formats get SkipMerge; cell formats get None.
                CellFormatValueChangedOptions aggregateOptions = (data.Owner is RowColumnBase) ? CellFormatValueChangedOptions.SkipMerge : CellFormatValueChangedOptions.None;

                if (_isNoneBorder)
                {
                    if (diag == DiagonalBorders.None)
                        return;

                    // Removing up: if down is removed too, or only up is present, everything is
                    // cleared; otherwise, unless the value is Default, DiagonalDown is what
                    // remains.
                    if (_hasDiagonalUp)
                    {
                        if (_hasDiagonalDown || diag == DiagonalBorders.DiagonalUp)
                        {
                            data.SetDiagonalBorders(DiagonalBorders.None, true, aggregateOptions);
                            data.SetDiagonalBorderColorInfo(null, true, aggregateOptions);
                            data.SetDiagonalBorderStyle(CellBorderLineStyle.None, true, aggregateOptions);
                        }
                        else if (diag != DiagonalBorders.Default)
                        {
                            data.SetDiagonalBorders(DiagonalBorders.DiagonalDown, true, aggregateOptions);
                        }
                    }
                    else
                    {
                        // Without up named, All becomes DiagonalUp and DiagonalDown is fully
                        // cleared; other values are left alone.
                        if (diag == DiagonalBorders.All)
                        {
                            data.SetDiagonalBorders(DiagonalBorders.DiagonalUp, true, aggregateOptions);
                        }
                        else if (diag == DiagonalBorders.DiagonalDown)
                        {
                            data.SetDiagonalBorders(DiagonalBorders.None, true, aggregateOptions);
                            data.SetDiagonalBorderColorInfo(null, true, aggregateOptions);
                            data.SetDiagonalBorderStyle(CellBorderLineStyle.None, true, aggregateOptions);
                        }
                    }
                }
                else
                {
                    // None is replaced by Default before flags are OR-ed in; for example, None
                    // with DiagonalUp requested becomes Default | DiagonalUp.
                    if(diag == DiagonalBorders.None)
                        diag = DiagonalBorders.Default;

                    if (_hasDiagonalUp)
                    {
                        diag |= DiagonalBorders.DiagonalUp;
                    }

                    if (_hasDiagonalDown)
                    {
                        diag |= DiagonalBorders.DiagonalDown;
                    }

                    data.SetDiagonalBorders(diag, true, aggregateOptions);
                    data.SetDiagonalBorderColorInfo(_color, true, aggregateOptions);
                    data.SetDiagonalBorderStyle(_style, true, aggregateOptions);
                }
            }
        }
        #endregion //SetBorderHelper

        #endregion //Nested Types

        #region Implementation of ISpreadsheetPaneOwner

        /// <summary>
        /// Checks in order: the pane must be activatable, then, only when it differs from the
        /// current active pane and a callback is set, the callback may veto by returning false;
        /// reactivating the current pane returns true.
        /// </summary>
        bool ISpreadsheetPaneOwner.ActivatePane(SpreadsheetPane pane)
        {
            // Ignore if the pane is not visible because only visible panes can become active
            if (!((ISpreadsheetPaneOwner)this)
                    .CanActivatePane(pane))
            {
                return false;
            }

            // Notify listeners
            if (this.ActivePane != pane && this._onActivePaneChanging != null)
            {
                if (this._onActivePaneChanging(pane) == false)
                    return false;
            }

            // Process the activation
            this.ActivePane = pane;

            return true;
        }

        void ISpreadsheetPaneOwner.ScrollRangeIntoView(SpreadsheetPane pane, Range<int>? rowRange, Range<int>? columnRange)
        {
            // Forwards to EnsureIsInView with true as its last argument; either range may be null.
            this.EnsureIsInView(pane, rowRange, columnRange, true);
        }

        bool ISpreadsheetPaneOwner.CanActivatePane(SpreadsheetPane pane)
        {
            // Verify that the panel is not frozen because frozen panels can't become active
            return pane.RowScrollRegion.IsFrozen == false &&
                    pane.ColumnScrollRegion.IsFrozen == false;
        }

        bool ISpreadsheetPaneOwner.CanSelect(SpreadsheetCell cell)
        {
            return this.CanSelect(cell);
        }

        bool ISpreadsheetPaneOwner.CanSelect(SpreadsheetCellRange range)
        {
            return this.CanSelect(range);
        }

        /// <summary>
        /// Linear scan by reference equality on both scroll regions; returns the first match or
        /// null.
        /// </summary>
        public SpreadsheetPane GetPane(SpreadsheetRowScrollRegion rowScrollRegion, SpreadsheetColumnScrollRegion columnScrollRegion)
        {
            foreach (SpreadsheetPane item in this.Panes)
            {
                if (item.RowScrollRegion == rowScrollRegion &&
                    item.ColumnScrollRegion == columnScrollRegion)
                    return item;
            }

            // There should be a pane for each combination of row and column region
            return null;
        }

        SpreadsheetRenderCache ISpreadsheetPaneOwner.RenderCache
        {
            get { return this.OwnerState.RenderCache; }
        }

        SpreadsheetOwnerState ISpreadsheetPaneOwner.SpreadsheetOwnerState
        {
            get { return OwnerState; }
        }

        void ISpreadsheetPaneOwner.VerifyScrollPositions()
        {
            // Re-measures with the last available size; skipped while that size is still empty.
            if (!this._availableSize.IsEmpty)
                this.Measure(this._availableSize);
        }

        #endregion //Implementation of ISpreadsheetPaneOwner
    }
}
