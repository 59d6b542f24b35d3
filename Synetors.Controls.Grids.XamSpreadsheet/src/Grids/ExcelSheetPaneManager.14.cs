/*
 * Changes the indent of the selected cells across every selected worksheet, precomputes how a
 * selection grows to cover merged cells, applies border settings to cell formats, and runs the
 * pane manager's deferred verification, used-range and zoom-to-selection steps. The indent helper
 * makes two passes over the active pane's selection for each worksheet. The first pass reads the
 * effective indents and alignments, and it may stop the whole operation early. The second pass
 * writes the new values to column, row or cell formats. VerifyState is guarded against reentry and
 * consumes change flags that other members set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Synetors.Windows.Helpers;
using System.Windows;

namespace Synetors.Controls.Grids
{
	internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, Primitives.ISpreadsheetPaneOwner
	{
		#region Nested Types

        /// <summary>
        /// Built once for the type by CreateInternalFlagNamesMap, so every instance shares the same
        /// flag-to-name map.
        /// </summary>
        private static Dictionary<InternalFlags, string> _internalFlagNames = CreateInternalFlagNamesMap();

#region IndentHelper

        /// <summary>
        /// One-shot worker created by the static ChangeIndent. Its fields hold scan state that
        /// SearchCells, ReadColumnBlockIndent and ReadIndentData share while the reading pass walks
        /// a row.
        /// </summary>
        private class IndentHelper
        {
            private Worksheet _currentWorksheet;
            /// <summary>
            /// Starts at int.MaxValue so the first indent read always lowers it. Neither bound is
            /// reset between ranges or worksheets, so both accumulate over the whole operation.
            /// </summary>
            private int _minIndent = int.MaxValue;
            private int _maxIndent;
            /// <summary>
            /// Formats already examined in the current range. It is cleared per range, so each
            /// distinct format is measured only once per range even if many cells share it.
            /// </summary>
            private HashSet<WorksheetCellFormatData> _datasRead;
            /// <summary>
            /// The horizontal alignment shared by every format read so far, or null once two
            /// differing alignments are seen.
            /// </summary>
            private HorizontalCellAlignment? _horzAlignment;
            /// <summary>
            /// Either +1 or -1. It is added to each format's resolved indent when writing.
            /// </summary>
            private int _adjustment;
            /// <summary>
            /// Created only when the selection has overlapping ranges. It stops a cell that lies in
            /// two ranges from being adjusted twice.
            /// </summary>
            private HashSet<SpreadsheetCell> _cellsUpdated;
            /// <summary>
            /// First column of the current row not yet examined. Any gap between it and the next
            /// reported cell is read from row, column-block or default formats.
            /// </summary>
            private short _nextColumn = -1;
            private bool _increase;
            private Worksheet[] _worksheets;
            private SpreadsheetPane _activePane;
            private SpreadsheetCellRange _availableRange;

            /// <summary>
            /// Snapshots the active pane, the available range and the worksheets of all selected
            /// tabs at construction. Later changes to the selection or tabs do not affect this
            /// helper.
            /// </summary>
            private IndentHelper(ExcelSheetPaneManager manager, bool increase)
            {
                _activePane = manager.ActivePane;
                _availableRange = manager.GetAvailableRange();
                _adjustment = increase ? 1 : -1;
                _increase = increase;

                _worksheets = manager.TabManager.SelectedTabs.Select(t => t.Worksheet).ToArray();
                _datasRead = new HashSet<WorksheetCellFormatData>();
            }

            /// <summary>
            /// Runs the reading pass and then the writing pass for each worksheet in turn. Returns
            /// immediately when there is no active pane.
            /// </summary>
            private void ChangeIndent()
            {
                var pane = _activePane;
                if (pane == null) return;

                var ava = _availableRange;

                foreach (Worksheet worksheet in _worksheets)
                {
                    _currentWorksheet = worksheet;
                    Action<WorksheetRow, WorksheetCellFormatData, short> searchAction = SearchCells;

                    foreach (SpreadsheetCellRange range in pane.Selection.CellRanges)
                    {
                        _datasRead.Clear();

                        // Every range is clipped to the available range before reading. For
                        // example, with available columns 0..100 and a range over columns 50..500,
                        // only columns 50..100 are scanned.
                        short startColIndex = (short)Math.Max(range.FirstColumn, ava.FirstColumn);
                        short endColIndex = (short)Math.Min(range.LastColumn, ava.LastColumn);
                        int startRowIndex = Math.Max(range.FirstRow, ava.FirstRow);
                        int endRowIndex = Math.Min(range.LastRow, ava.LastRow);

                        int rowN = 0; // rows accessed in reading
                        // GetItemsInRange yields only rows that exist. For each one, the per-cell
                        // callback reads cells with their own format, and the trailing
                        // ReadColumnBlockIndent covers columns after the last reported cell.
                        foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(startRowIndex, endRowIndex))
                        {
                            rowN++;
                            _nextColumn = startColIndex;
                            row.GetCellFormatForCellsInRange(startColIndex, endColIndex, searchAction);
                            this.ReadColumnBlockIndent(row, (short)(endColIndex + 1));
                        }

                        // If fewer row objects were returned than the span holds, some rows don't
                        // exist. Those rows take column-block or default formats, so one read with
                        // a null row accounts for them. For example, rows 0..9 with only 4
                        // existing rows gives rowN 4 < rows 10.
                        int rows = endRowIndex + 1 - startRowIndex;
                        if (rowN < rows)
                        {
                            _nextColumn = startColIndex;
                            this.ReadColumnBlockIndent(null, (short)(endColIndex + 1));
                        }

                        // If the minimum indent for all cells found in the selection
                        // is zero and they want to decrease, it's not allowed to decrease
                        // further.....no need to continue.  Similarly, if indent is
                        // max and they ask to increase, continue no further.
                        if (_minIndent == 0 && !_increase)
                            return; // We're done!!!!!!!!!!!!!!!!!!!!!!!!!!
                        // These early returns leave ChangeIndent entirely, not just the current
                        // worksheet, so no worksheet is written. The limit checked for an increase
                        // is 250.
                        if (_maxIndent == 250 &&
                            _increase)
                            return; // We're done!!!!!!!!!!!!!!!!!!!!!!!!!!
                    }// cellrange

                    // Reset for each worksheet, so the deduplication of overlapping cells applies
                    // within one worksheet only.
                    _cellsUpdated = null;

                    if (pane.Selection.HasOverlappingRanges)
                        _cellsUpdated = new HashSet<SpreadsheetCell>();

                    var setCellAction = new Action<WorksheetRow, WorksheetCellFormatData, short>(this.SetRowCellIndent);

                    foreach (SpreadsheetCellRange range in pane.Selection.CellRanges)
                    {
                        // True when the range spans every available row, that is, whole columns
                        // are selected. In that case column formats are changed together with the
                        // formats of existing row cells.
                        bool rangeStartIsAvailable = range.FirstRow <= ava.FirstRow && range.LastRow >= ava.LastRow;
                        // True when the range spans every available column, that is, whole rows
                        // are selected.
                        bool rangeStartColumnIsAvailable = range.FirstColumn <= ava.FirstColumn && range.LastColumn >= ava.LastColumn;

                        short startColIndex = (short)Math.Max(range.FirstColumn, ava.FirstColumn);
                        short endColIndex = (short)Math.Min(range.LastColumn, ava.LastColumn);
                        int startRowIndex = Math.Max(range.FirstRow, ava.FirstRow);
                        int endRowIndex = Math.Min(range.LastRow, ava.LastRow);

                        if (rangeStartIsAvailable)
                        {
                            // Set the column's indent...
                            for (int n = startColIndex; n <= endColIndex; n++)
                            {
                                // Passes true for skipMerge at column level, while cell-level
                                // changes go through SetCellIndent with merge handling.
                                SetIndent(worksheet.Columns[n].CellFormatInternal, true);
                            }

                            // Set the rows' indent
                            foreach (WorksheetRow row in worksheet.Rows.GetItemsInRange(startRowIndex, endRowIndex))
                            {
                                row.GetCellFormatForCellsInRange(startColIndex, endColIndex, setCellAction);
                            }
                        }
                        else
						{
							// For whole rows, each row's own format is changed, and then the cells
							// in that row that the row reports for the clipped columns. This loop
							// walks the unclipped row bounds of the range.
							if (rangeStartColumnIsAvailable)
							{
								for (int r = range.FirstRow; r <= range.LastRow; r++)
								{
									WorksheetRow row = worksheet.Rows[r];
									SetIndent(row.CellFormatInternal, true);
									row.GetCellFormatForCellsInRange(startColIndex, endColIndex, setCellAction);
								}
							}
							else
							{
								// Otherwise every cell of the unclipped range is visited one by
								// one, so cells without their own format are also reached.
								for (int r = range.FirstRow; r <= range.LastRow; r++)
								{
									var row = worksheet.Rows[r];

									for (int c = range.FirstColumn; c <= range.LastColumn; c++)
									{
										SetCellIndent(row, (short)c);
									}
								}
							}
						}
                    }// cellrange
                }// worksheet
            }

            /// <summary>
            /// Returns the resolved indent only where it takes effect. At rotation 0 the horizontal
            /// alignment must be Left, Right or Distributed. At rotation 255 the vertical alignment
            /// must be Top, Bottom or Distributed. Any other rotation gives 0. For example, indent
            /// 3 with Center alignment at rotation 0 counts as 0.
            /// </summary>
            private static int GetIndent(WorksheetCellFormatData data, HorizontalCellAlignment alignment)
            {
                int indent = data.IndentResolved;
                if (indent != 0) switch (data.ComputedRotation)
                {
                    case 0:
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
                        break;
                    case 255:
                        switch (data.VerticalAlignmentResolved)
                        {
                            case VerticalCellAlignment.Top:
                            case VerticalCellAlignment.Bottom:
                            case VerticalCellAlignment.Distributed:
                                break;
                            default:
                                indent = 0;
                                break;
                        }
                        break;
                    default:
                        indent = 0;
                        break;
                }

                return indent;
            }

            /// <summary>
            /// Reads formats for every column block from _nextColumn up to, but not including,
            /// colIndex. A row with its own format takes precedence over the column block's format,
            /// which takes precedence over the workbook default. _nextColumn jumps past each block,
            /// so a block is read once however many columns it covers.
            /// </summary>
            private void ReadColumnBlockIndent(WorksheetRow currentRow, short colIndex)
            {
                while (colIndex > _nextColumn)
                {
                    var ciBlock = _currentWorksheet.GetColumnBlock(_nextColumn);
                    if (currentRow != null && currentRow.HasCellFormat)
                    {
                        ReadIndentData(currentRow.CellFormatInternal.Element);
                    }
                    else if (ciBlock.CellFormat != null)
                    {
                        ReadIndentData(ciBlock.CellFormat);
                    }
                    else
                    {
                        ReadIndentData(_currentWorksheet.Workbook.CellFormats.DefaultElement);
                    }

                    _nextColumn = (short)(ciBlock.LastColumnIndex + 1); // the column's beyond the end of the columnblock

                }
            }

            /// <summary>
            /// HashSet.Add returning false means this format was already measured in the range, so
            /// nothing is recomputed.
            /// </summary>
            private void ReadIndentData(WorksheetCellFormatData data)
            {
                if (_datasRead.Add(data))
                {
                    var horz = data.AlignmentResolved;
                    // The first format of each range sets the alignment again. After that, any
                    // differing alignment, for example Left then Right, turns it to null, and it
                    // stays null for the rest of the range.
                    if (_datasRead.Count == 1)
                    {
                        // then it's the first one
                        _horzAlignment = horz;
                    }
                    else if (horz != _horzAlignment.GetValueOrDefault() || _horzAlignment == null)
                    {
                        _horzAlignment = null;
                    }

                    int indent = GetIndent(data, horz);
                    if (indent < _minIndent) _minIndent = indent;
                    if (indent > _maxIndent) _maxIndent = indent;
                }
            }

            /// <summary>
            /// Callback for each cell the row reports. It first fills the column gap before
            /// colIndex from block or row formats, then reads the cell's own format, then moves the
            /// scan past it.
            /// </summary>
            private void SearchCells(WorksheetRow currentRow, WorksheetCellFormatData data, short colIndex)
            {
                ReadColumnBlockIndent(currentRow, colIndex);

                this.ReadIndentData(data);

                _nextColumn = (short)(colIndex + 1);
            }

            /// <summary>
            /// Both the merge and overlap checks are skipped when no overlap set exists.
            /// </summary>
            private void SetCellIndent(WorksheetRow currentRow, short colIndex)
            {
                var cell = new SpreadsheetCell(currentRow.Index, colIndex);
                if (_cellsUpdated == null || _cellsUpdated.Add(cell))
                {
                    var worksheet = currentRow.Worksheet;
                    SpreadsheetCellRange cellRange = ExcelSheetPaneManager.GetCellRange(cell.Row, cell.Column, worksheet);
                    // For a merged region only its first visible cell is changed. Every other cell
                    // of the region returns without writing, so the region is indented once.
                    if (cellRange.IsSingleCell == false)
                    {
                        SpreadsheetCell? firstVisible = ExcelSheetPaneManager.GetFirstVisibleCell(cellRange, worksheet);
                        if (firstVisible == null || firstVisible.Value != cell)
                            return;
                    }

                    var fmt = currentRow.GetCellFormatInternal(colIndex);
                    SetIndent(fmt, false);
                }
            }

            /// <summary>
            /// Normalizes the format so its indent can apply, then writes resolved indent +
            /// adjustment. With mixed alignments, or at rotation 0 with an alignment that can't
            /// carry indent, the alignment becomes Left (General at rotation 255). For example,
            /// Center with indent 0 and increase gives Left with indent 1.
            /// </summary>
            private void SetIndent(WorksheetCellFormatProxy fmt, bool skipMerge)
            {
                var data = fmt.Element;
                int rotResolved = data.RotationResolved;
                bool resetAlignment = _horzAlignment == null;

                int indent = data.IndentResolved;

                CellFormatValueChangedOptions changedOption = skipMerge ? CellFormatValueChangedOptions.SkipMerge : CellFormatValueChangedOptions.Standard;
                if (rotResolved == 0) switch (data.AlignmentResolved)
                {
                    case HorizontalCellAlignment.Left:
                    case HorizontalCellAlignment.Right:
                    case HorizontalCellAlignment.Distributed:
                        break;
                    default:
                        indent = 0;
                        resetAlignment = true;
                        break;
                }
                else if (rotResolved == 255) switch (data.VerticalAlignmentResolved)
                {
                    case VerticalCellAlignment.Top:
                    case VerticalCellAlignment.Bottom:
                    case VerticalCellAlignment.Distributed:
                        break;
                    default:
                        indent = 0;
                        fmt.SetVerticalAlignment(VerticalCellAlignment.Bottom, true, changedOption);
                        break;
                }
                else
                {
                    fmt.SetRotation(0, true, changedOption);
                    indent = 0;
                }

                if (resetAlignment)
                {
                    fmt.SetAlignment(
                        rotResolved == 255 ?
                            HorizontalCellAlignment.General :
                            HorizontalCellAlignment.Left, true, changedOption);
                }

                fmt.SetIndent(indent + _adjustment, true, changedOption);
            }

            /// <summary>
            /// Adapter that gives SetCellIndent the signature of the row's per-cell callback. The
            /// format data passed in is not used.
            /// </summary>
            private void SetRowCellIndent(WorksheetRow currentRow, WorksheetCellFormatData data, short colIndex)
            {
                this.SetCellIndent(currentRow, colIndex);
            }

            #region Static Methods

            /// <summary>
            /// Entry point. Each call builds a fresh helper, so no scan state carries over between
            /// calls.
            /// </summary>
            internal static void ChangeIndent(ExcelSheetPaneManager manager, bool increase)
            {
                var helper = new IndentHelper(manager, increase);
                helper.ChangeIndent();
            }

            #endregion //Static Methods

        }
#endregion //IndentHelper

        #region MergedCellOperationInfo

        /// <summary>
        /// Snapshot of a worksheet's selection after each range has been widened to fully include
        /// any merged regions it touches. It also records which merged regions were involved and
        /// whether the result overlaps.
        /// </summary>
        private class MergedCellOperationInfo
        {
            internal readonly bool HasUpdatedSelection;
            internal readonly SpreadsheetCellRange[] RangesToProcess;
            internal readonly Worksheet Worksheet;
            internal readonly bool HasOverlappingRanges;
            internal readonly HashSet<WorksheetMergedCellsRegion> SelectedMergedCellRegions = new HashSet<WorksheetMergedCellsRegion>();

            internal MergedCellOperationInfo(Worksheet worksheet, SpreadsheetCellRange[] selectionRanges)
            {
                var mergedCellRegions = new HashSet<WorksheetMergedCellsRegion>();
                bool hasUpdatedSelection = false;
                var rangesToProcess =
                    new SpreadsheetCellRange[selectionRanges.Length];
                // The ranges are copied so that widening them never alters the caller's array.
                selectionRanges.CopyTo(rangesToProcess, 0);

                if (worksheet.HasMergedCellRegions)
                {
                    // Make sure we remove the ranges that intersect with a merged cell region as those will be merged. Do not use the ranges that are contained in other ranges.
                    for (int i = rangesToProcess.Length - 1; i >= 0; i--)
                    {
                        SpreadsheetCellRange range = rangesToProcess[i];

                        bool contained = false;

                        for (int j = i + 1; j < rangesToProcess.Length; j++)
                        {
                            if (rangesToProcess[j].Contains(range))
                            {
                                contained = true;
                                break;
                            }
                        }

                        if (contained == false)
                        {
                            // Widens the range and adds every merged region it touches to
                            // mergedCellRegions. Only a range that actually changes marks the
                            // selection as updated.
                            SpreadsheetCellRange modifiedRange = ExcelSheetPaneManager.ExtendRangeForMergedCells(worksheet, range, mergedCellRegions);

                            if (modifiedRange != range)
                            {
                                rangesToProcess[i] = modifiedRange;
                                hasUpdatedSelection = true;
                            }
                        }
                    }
                }

                this.HasUpdatedSelection = hasUpdatedSelection;
                this.RangesToProcess = rangesToProcess;
                // Computed on the widened ranges, since widening can create overlaps that the
                // original selection lacked.
                this.HasOverlappingRanges = SpreadsheetCellRange.HasAnyOverlappingRanges(rangesToProcess);
                // Replaces the set created by the field initializer with the one filled while
                // extending.
                this.SelectedMergedCellRegions = mergedCellRegions;
                this.Worksheet = worksheet;
            }
        }

        #endregion //MergedCellOperationInfo

        #region SetBorderHelper
        internal partial class SetBorderHelper
        {
            private WorkbookColorInfo _color;
            private CellBorderLineStyle _style;
            private SpreadsheetCellRangeBorders _borders;

            // caches
            private bool _isNoneBorder;
            /// <summary>
            /// The diagonal and none-style flags are computed once from the constructor arguments,
            /// so callers don't re-mask the border flags for each cell.
            /// </summary>
            private bool _hasDiagonalDown;
            private bool _hasDiagonalUp;

            internal SetBorderHelper(SpreadsheetCellRangeBorders borders, WorkbookColorInfo color, CellBorderLineStyle style)
            {
                _color = color;
                _style = style;
                _borders = borders;
                _isNoneBorder = style == CellBorderLineStyle.None;
                _hasDiagonalDown = (_borders & SpreadsheetCellRangeBorders.DiagonalDown) == SpreadsheetCellRangeBorders.DiagonalDown;
                _hasDiagonalUp = (_borders & SpreadsheetCellRangeBorders.DiagonalUp) == SpreadsheetCellRangeBorders.DiagonalUp;
            }

            /// <summary>
            /// Writes the configured style and color to the bottom edge of the given format.
            /// </summary>
            public void SetBottom(IWorksheetCellFormat format)
            {
                format.BottomBorderStyle = _style;
                format.BottomBorderColorInfo = _color;
            }
        }
        #endregion //SetBorderHelper
        #endregion //Nested Types

		#region Methods

		#region VerifyState

		/// <summary>
		/// Applies all pending changes marked by flags, in a fixed order. A nested call made while
		/// verifying returns at once, and the finally block restores the guard flag even if a step
		/// throws.
		/// </summary>
		private void VerifyState()
		{
			bool wasVerifying = this.GetFlag(InternalFlags.IsVerifyingState);

			if (wasVerifying)
				return;

			// Justification - We don't want to risk a reentrancy problem caused by the pending operation to be processed again
			//					unexpectedly.
			_deferredOperation.CancelPendingOperation();

			this.SetFlag(InternalFlags.IsVerifyingState, true);

			try
			{
				// The selection is read from the panes before the steps that rebuild rows, columns
				// and headers. It is read again after them, so it matches the final pane layout.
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

				if (this.GetFlag(InternalFlags.HasResourceProviderChanged))
				{
					// Each of these flags is cleared before its work runs, so work that raises the
					// flag again is kept for the next verification.
					this.SetFlag(InternalFlags.HasResourceProviderChanged, false);

					foreach (SpreadsheetRowScrollRegion rsr in this.Rows)
						rsr.ResourceProvider = this.ResourceProvider;

					foreach (SpreadsheetColumnScrollRegion csr in this.Columns)
						csr.ResourceProvider = this.ResourceProvider;
				}

				if (this.GetFlag(InternalFlags.HasActiveCellChanged))
				{
					this.SetFlag(InternalFlags.HasActiveCellChanged, false);

					SpreadsheetPane activePane = this.ActivePane;

					if(activePane != null)
						activePane.Selection.VerifyActiveCellResolved();
				}

				if (this.GetFlag(InternalFlags.HasSelectionChanged))
				{
					this.SetFlag(InternalFlags.HasSelectionChanged, false);
					
					// see if the selection has a single
					// region that contains all of the rows and columns
					var activePane = this.ActivePane;
					var selection = activePane != null ? activePane.Selection : null;

					// since we now limit the max range of an excel worksheet, we need 
					// to make sure that we don't consider the "max limits" of the 
					// worksheet prior to the smallest applicable limit.
					this.HasSingleSelectionWithAllRowsAndColumns = selection != null &&
						selection.SelectedColumns.Count == 1 && selection.SelectedColumns[0].Start <= _maxRangeAddress.FirstColumn && selection.SelectedColumns[0].End >= _maxRangeAddress.LastColumn &&
						selection.SelectedRows.Count == 1 && selection.SelectedRows[0].Start <= _maxRangeAddress.FirstRow && selection.SelectedRows[0].End >= _maxRangeAddress.LastRow;
				}

				if (this.GetFlag(InternalFlags.VerifyActiveCellPane))
				{
					this.SetFlag(InternalFlags.VerifyActiveCellPane, false);

					var activePane = this.ActivePane;
					var selection = activePane != null ? activePane.Selection : null;

					// ActiveCellPane becomes null when there is no active pane.
					this.ActiveCellPane = selection != null ? this.GetPaneForCell(selection.ActiveCell) : null;
				}
			}
			finally
			{
				this.SetFlag(InternalFlags.IsVerifyingState, wasVerifying);
			}
		}

		#endregion //VerifyState

		#region VerifyUsedRange

		/// <summary>
		/// Does nothing unless HasUsedRangeChanged is set.
		/// </summary>
		private void VerifyUsedRange()
		{
			if (this.GetFlag(InternalFlags.HasUsedRangeChanged))
			{
				this.SetFlag(InternalFlags.HasUsedRangeChanged, false);

				// always calculate the actual used range
				this._actualUsedRangeAddress = this.CalculateUsedRange();

				// calc a thumb that encompasses the real used range as well as the data around the specified extent.
				this._usedRangeAddress = new SpreadsheetCellRange(
					_actualUsedRangeAddress.FirstRow,
					_actualUsedRangeAddress.FirstColumn,
					System.Math.Max(_actualUsedRangeAddress.LastRow, System.Math.Min(_maxRangeAddress.LastRow, this._actualUsedRangeAddress.FirstRow + 20)),
					System.Math.Max(_actualUsedRangeAddress.LastColumn, System.Math.Min(_maxRangeAddress.LastColumn, this._actualUsedRangeAddress.FirstColumn + 8)));

				// discard sizes
				this.SetFlag(InternalFlags.HasRangeSizesChanged, true);
			}
		}

		#endregion //VerifyUsedRange

		#region ZoomToSelection
		/// <summary>
		/// Picks a magnification that fits the selection, plus frozen panes and headers, into the
		/// available size. With onlyProcessPendingZoom it uses the active worksheet's stored
		/// region, and returns if none is stored. Otherwise it stores the current selection as
		/// pending on every selected tab's worksheet.
		/// </summary>
		private void ZoomToSelection(bool onlyProcessPendingZoom)
		{
			// get the active pane's workbook and bail if not in a workbook.
			Workbook workbook = this._worksheet.Workbook;
			if (workbook == null)
				return;

			// the only reason this should be called is if we validated a 
			// pending operation. That means that the selection was 
			// changed since then. So lets validate the selection.
			SpreadsheetCellRange selectionRange = this.ActivePane.Selection.GetCellRangeUnion(true);
			if ( onlyProcessPendingZoom )
			{
				if ( false == this._worksheet._pendingZoomToSelectionRegion.HasValue )
					return;

				selectionRange = SpreadsheetUtilities.ToSheetCellRange(this._worksheet._pendingZoomToSelectionRegion.Value);
			}
			else
			{
                var region = SpreadsheetUtilities.ToWorksheetRegionAddress(selectionRange);

                foreach (var tab in _tabManager.SelectedTabs)
                {
                    tab.Worksheet._pendingZoomToSelectionRegion = region;
                }
			}

			// clear the region of the selection to zoom to
			this._worksheet._pendingZoomToSelectionRegion = null;

			// cell rect in item space
			double itemL = GetPixelsFromRowItemPosUnits(_worksheet.GetRowPosition(selectionRange.FirstRow).Offset);
			double itemR = GetPixelsFromRowItemPosUnits(_worksheet.GetRowPosition(selectionRange.LastRow).End);
			double itemT = GetPixelsFromColumnItemPosUnits(_worksheet.GetColumnPosition(selectionRange.FirstColumn).Offset);
			double itemB = GetPixelsFromColumnItemPosUnits(_worksheet.GetColumnPosition(selectionRange.LastColumn).End);

			// cell rect in pixels; measured in device independent pixels
			double width = itemB - itemT;
			double height = itemR - itemL;

			// if the selection is frozen the row and/or column frozen _and_ partially visible
			double frozenDeltaWidth = 0;
			double frozenDeltaHeight = 0;

			// Frozen rows above the selection stay on screen, so their height is added. Only rows
			// up to the one before the selection count. For example, frozen rows 0..2 with a
			// selection starting at row 1 adds only row 0.
			if (Rows[0].IsFrozen && Rows[0].StartIndex < selectionRange.FirstRow)
			{
				double frozenL = GetPixelsFromRowItemPosUnits(_worksheet.GetRowPosition(Rows[0].StartIndex).Offset);
				double frozenR = GetPixelsFromRowItemPosUnits(_worksheet.GetRowPosition(Math.Min(Rows[0].EndIndex, selectionRange.FirstRow - 1)).End);
				frozenDeltaHeight = frozenR - frozenL;

				height += frozenDeltaHeight;
			}

			if (Columns[0].IsFrozen && Columns[0].StartIndex < selectionRange.FirstColumn)
			{
				double frozenL = GetPixelsFromColumnItemPosUnits(_worksheet.GetColumnPosition(Columns[0].StartIndex).Offset);
				double frozenR = GetPixelsFromColumnItemPosUnits(_worksheet.GetColumnPosition(Math.Min(Columns[0].EndIndex, selectionRange.FirstColumn - 1)).End);
				frozenDeltaWidth = frozenR - frozenL;

				width += frozenDeltaWidth;
			}

			// Take the row/columns headers into account
			bool showRowAndColumnHeaders = this._worksheet.DisplayOptions.ShowRowAndColumnHeaders;

			// adjust the availableSize in case there are headers
			Size availableSize = this._availableSize;

			if (showRowAndColumnHeaders)
			{
                // The row header is measured using at least row 100's header text, so a selection
                // near the top still reserves room for a wider header.
                int rowIndex = Math.Max(selectionRange.LastRow, 100);
				string headerText = workbook.CellReferenceMode == CellReferenceMode.A1 ? GetRowHeaderTextA1(rowIndex) : GetRowHeaderTextR1C1(rowIndex);

				double headerWidth = this._renderCache.CalculateTextWidth(this.Rows[0].HeaderFont, headerText);

				// The header extent is divided by the zoom level to convert it to unzoomed units,
				// matching the selection size it is added to.
				double columnHeaderAreaExtent = Math.Ceiling(this.ColumnHeaderAreaExtent / this.ZoomLevel);

				double rowHeaderWidth = headerWidth + 3;

                height += columnHeaderAreaExtent;
                width += rowHeaderWidth;

				availableSize.Height += this.ColumnHeaderAreaExtent;
				availableSize.Width += this.RowHeaderAreaExtent;
			}

			// width scale -
			double sw = Math.Floor(100 * (availableSize.Width / width));
			// height scale -
			double sh = Math.Floor(100 * (availableSize.Height / height));

			// see which axis fits tightest assign it to the magnification 
			this.SetFlag(InternalFlags.IsSelectionZoom, true);

			int desiredMagnification = (int)Synetors.CoreUtilities.Clamp(Math.Min(sh, sw), 10d, 400d);

            if (desiredMagnification != _worksheet.DisplayOptions.MagnificationInNormalView)
            {
                this._worksheet.DisplayOptions.MagnificationInNormalView = desiredMagnification;
            }
            else if (!this.GetFlag(InternalFlags.HasZoomChanged))
            {
                // Justification: Changing the Zoom will cause a new layout pass via the
                // HasZoomChanged flag and since changing zoom from code does not take into
                // consideration the _pendingZoomToSelectionRegion the scroll will not be done
                // in such situations so we must ensure we hit this code in those cases.
                this.SetFlag(InternalFlags.HasZoomChanged, true);
                ProcessPendingZoomChange();
            }

			return;
		}
		#endregion //ZoomToSelection

		#endregion //Methods

		#region Interface implementation

		#region ISpreadsheetPaneOwner interface

		SpreadsheetPane Primitives.ISpreadsheetPaneOwner.ActivePane
		{
			get { return this.ActivePane; }
		}

		/// <summary>
		/// Refuses a frozen pane. The changing callback is consulted only when the pane actually
		/// differs from the current one, and its false result cancels the change.
		/// </summary>
		bool Primitives.ISpreadsheetPaneOwner.ActivatePane(SpreadsheetPane pane)
		{
			// Validate the scroll regions are not frozen. If they are not frozen, make it the active pane. If the active pane is being changed,
			// call the event to determine whether we should continue.
            if (((Primitives.ISpreadsheetPaneOwner)this).CanActivatePane(pane) == false ||
                (this.ActivePane != pane && this._onActivePaneChanging != null &&
                !this._onActivePaneChanging(pane)))
            {
                return false;
            }

			this.ActivePane = pane;

			return true;
        }

		bool Primitives.ISpreadsheetPaneOwner.CanActivatePane(SpreadsheetPane pane)
		{
			// A pane can be activated only when neither its row region nor its column region is
			// frozen.
			return pane.RowScrollRegion.IsFrozen == false && pane.ColumnScrollRegion.IsFrozen == false;
		}

		bool Primitives.ISpreadsheetPaneOwner.CanSelect(SpreadsheetCell cell)
		{
			return this.CanSelect(cell);
		}

		bool Primitives.ISpreadsheetPaneOwner.CanSelect(SpreadsheetCellRange range)
		{
			return this.CanSelect(range);
		}

        /// <summary>
        /// Linear search over Panes. Returns null when no pane pairs these two scroll regions.
        /// </summary>
        SpreadsheetPane Primitives.ISpreadsheetPaneOwner.GetPane(SpreadsheetRowScrollRegion rowScrollRegion, SpreadsheetColumnScrollRegion columnScrollRegion)
        {
            foreach (var pane in Panes)
            {
                if (pane.RowScrollRegion == rowScrollRegion && pane.ColumnScrollRegion == columnScrollRegion)
                    return pane;
            }
            return null;
        }

		SpreadsheetRenderCache Primitives.ISpreadsheetPaneOwner.RenderCache 
		{ 
			get { return _renderCache; } 
		}

		SpreadsheetOwnerState Primitives.ISpreadsheetPaneOwner.SpreadsheetOwnerState { get { return this.OwnerState; } }

		/// <summary>
		/// Re-measures with the last available size so scroll positions are revalidated. Skipped
		/// until a size has been set.
		/// </summary>
		void Primitives.ISpreadsheetPaneOwner.VerifyScrollPositions()
		{
			if (_availableSize.IsEmpty)
				return;

			this.Measure(_availableSize);
		}
		#endregion //ISpreadsheetPaneOwner interface

		#endregion //Interface implementation
	}
}
