/*
 * Keeps the spreadsheet panes and the worksheet model in step with each other. It applies a new
 * active cell to the active pane's selection, writes pane scroll positions and selections back
 * into the worksheet display options, and resolves the border shared by neighbouring cells for
 * rendering. It also refreshes cached drawing state such as the background brush, the gridline pen
 * and the formatted text. State lives in the _flags bit field: SetNotificationFlag raises a
 * property change, while SetFlag changes a bit silently. Several methods save a flag, set it while
 * they work and restore the saved value in a finally block, so nested or reentrant calls leave the
 * outer state intact.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, Primitives.ISpreadsheetPaneOwner
    {
        #region Methods
        #region SetActiveCellAndSelection

        /// <summary>
        /// Does nothing when there is no active pane or CanSelect rejects the cell. In
        /// AddToSelection mode, with honorAddToSelection true, the first call adds a new range and
        /// later calls replace that same range. So moving repeatedly moves the added range rather
        /// than piling up new ones. Outside that mode, or when honorAddToSelection is false, the
        /// selection is reset or replaced. Scrolling happens only when the selection actually
        /// changed and a range was supplied.
        /// </summary>
        private void SetActiveCellAndSelection(SpreadsheetCell newActiveCell, bool honorAddToSelection, SpreadsheetCellRange? rangeToBringIntoView)
        {
            var activePane = this.ActivePane;
            var selection = activePane != null ? activePane.Selection : null;

            if (selection != null && this.CanSelect(newActiveCell))
            {
                bool isAddToSelectionMode = selection.CellSelectionMode == SpreadsheetCellSelectionMode.AddToSelection;

                bool anySelectionChanged = false;

                if (isAddToSelectionMode)
                {
                    if (honorAddToSelection)
                    {
                        // HasCreatedRangeForAddToSelection marks that the range for this
                        // add-to-selection gesture already exists, so the next call goes to the
                        // replace branch.
                        if (selection.HasCreatedRangeForAddToSelection == false)
                        {
                            selection.HasCreatedRangeForAddToSelection = true;

                            anySelectionChanged = selection.AddActiveCellRange(newActiveCell);
                        }
                        else
                        {
                            // replace the active range
                            anySelectionChanged = selection.ReplaceActiveCellRange(newActiveCell);
                        }
                    }
                    else
                    {
                        // replace the active range
                        anySelectionChanged = selection.ReplaceActiveCellRange(newActiveCell);
                    }
                }
                else
                {
                    // this will replace the one range with the new active cell
                    anySelectionChanged = selection.ResetSelection(newActiveCell);
                }

                // The supplied range, not the single cell, is what gets scrolled into view.
                if (anySelectionChanged && rangeToBringIntoView != null)
                {
                    // we are bringing a range, presumably merged, into view so the "cell" will be rendered as expected
                    this.EnsureIsInView(null, rangeToBringIntoView.Value, true);
                }
            }
        }

        #endregion // SetActiveCellAndSelection

        #region SetNotificationFlag
        /// <summary>
        /// Computes the new bit mask and returns false without raising anything when it is
        /// unchanged. Otherwise it stores the mask and raises PropertyChanged with the name mapped
        /// to the flag in _internalFlagNames. For example, with flags A|B, clearing B stores A and
        /// notifies; clearing B again returns false.
        /// </summary>
        private bool SetNotificationFlag(InternalFlags flag, bool set)
        {
            InternalFlags flags = _flags;

            if (set)
                flags = flags | flag;
            else
                flags = (InternalFlags)((int)flags & ~((int)flag));

            if (flags == _flags)
                return false;

            _flags = flags;

            this.OnPropertyChanged(_internalFlagNames[flag]);

            return true;
        }
        #endregion // SetNotificationFlag

        #region SetFlag

        /// <summary>
        /// Unlike SetNotificationFlag, this performs no change check and raises no notification, so
        /// it suits internal bookkeeping flags.
        /// </summary>
        private void SetFlag(InternalFlags flag, bool set)
        {
            if (set)
                this._flags |= flag;
            else
                this._flags &= (~((InternalFlags)((int)flag)));
        }

        #endregion // SetFlag

        #region UpdateCachedProperties

        /// <summary>
        /// _showFormulasInCells is a snapshot, so it stays stale until this is called again after
        /// the display option changes.
        /// </summary>
        private void UpdateCachedProperties()
        {
            _showFormulasInCells = _worksheet.DisplayOptions.ShowFormulasInCells;
        } 
        #endregion // UpdateCachedProperties

        #region UpdateEndIndexOutOfViewExtent

        /// <summary>
        /// Computes how many unzoomed pixels of the last item extend past the visible end of the
        /// region. ActualExtent is divided by the zoom level to turn on-screen pixels into the same
        /// units getItemPosPixels returns. Example: last item ending at 1000, first offset at 200,
        /// start extent 10, ActualExtent 600 at zoom 1.5 gives 1000 - (10 + 200 + 400) = 390.
        /// Frozen or empty regions get 0.
        /// </summary>
        private void UpdateEndIndexOutOfViewExtent(SpreadsheetScrollRegion item, Func<long, double> getItemPosPixels)
        {
            if (item.IsFrozen || item.ItemPositions.Count == 0)
            {
                item.EndIndexOutOfViewExtent = 0;
                return;
            }

            WorksheetItemPosition targetPosition = item.ItemPositions.Last();

            double endOut = getItemPosPixels(targetPosition.End) -
                (item.StartIndexOutOfViewExtent + getItemPosPixels(item.ItemPositions[0].Offset) + item.ActualExtent / _zoomLevel);

            // A negative result means the content fits, so it is clamped to 0.
            item.EndIndexOutOfViewExtent = Math.Max(endOut, 0);
        }

        #endregion // UpdateEndIndexOutOfViewExtent

        #region UpdateExcelScrollOffsets
        /// <summary>
        /// Writes the first visible index of each scroll region into the worksheet display options.
        /// The first column and row region always go to the unfrozen settings. The second region
        /// goes to the frozen or the unfrozen settings depending on PanesAreFrozen.
        /// IsUpdatingExcelScrollOffsets is set during the writes, and the previous value is
        /// restored afterwards so a nested call does not clear an outer one.
        /// </summary>
        private void UpdateExcelScrollOffsets()
        {
            WorksheetDisplayOptions dispOpts = _worksheet.DisplayOptions;

            UnfrozenPaneSettings unfrozenPaneSettings = dispOpts.UnfrozenPaneSettings;
            FrozenPaneSettings frozenPaneSettings = dispOpts.FrozenPaneSettings;
            PaneSettingsBase settings = dispOpts.PanesAreFrozen ? (PaneSettingsBase)frozenPaneSettings : unfrozenPaneSettings;

            bool fromPanes = this.GetFlag(ExcelSheetPaneManager.InternalFlags.IsUpdatingExcelScrollOffsets);
            
            try
            {
                this.SetFlag(InternalFlags.IsUpdatingExcelScrollOffsets, true);

                if (this.Columns.Count > 0)
                {
                    // Written to the unfrozen settings even when panes are frozen; only the
                    // right-pane and bottom-pane values follow the chosen settings.
                    unfrozenPaneSettings.FirstColumnInLeftPane = this.Columns[0].StartIndex;

                    if (this.Columns.Count > 1)
                        settings.FirstColumnInRightPane = this.Columns[1].StartIndex;
                }

                if (this.Rows.Count > 0)
                {
                    unfrozenPaneSettings.FirstRowInTopPane = this.Rows[0].StartIndex;

                    if (this.Rows.Count > 1)
                        settings.FirstRowInBottomPane = this.Rows[1].StartIndex;
                }
            }
            finally
            {
                this.SetFlag(InternalFlags.IsUpdatingExcelScrollOffsets, fromPanes);
            }
        }

        #endregion // UpdateExcelScrollOffsets

        #region UpdateExcelSelectionFromPanes

        /// <summary>
        /// Runs only when NeedsExcelSelectionUpdate is set, and clears it first so a repeat call is
        /// a no-op. It records the active pane location, then copies each pane's location, active
        /// cell, active range index and ranges into the worksheet's pane selection at the same
        /// index.
        /// </summary>
        private void UpdateExcelSelectionFromPanes()
        {
            if (false == this.GetFlag(ExcelSheetPaneManager.InternalFlags.NeedsExcelSelectionUpdate))
                return;

            this.SetFlag(ExcelSheetPaneManager.InternalFlags.NeedsExcelSelectionUpdate, false);

            WorksheetDisplayOptions dispOptions = _worksheet.DisplayOptions;

            PaneLocation? location = this.GetPaneLocation(this.ActivePane);

            if (location.HasValue)
                dispOptions.ActivePane = location.Value;

            IList<WorksheetPaneSelection> paneSelections = dispOptions.Selection.PaneSelections;

            // make sure we have enough pane selection info structures
            if (paneSelections.Count != this.Panes.Count)
            {
                // Trimming from the end and padding with new entries keeps paneSelections[i]
                // paired with Panes[i] for the loop below.
                while (paneSelections.Count > this.Panes.Count)
                    paneSelections.RemoveAt(paneSelections.Count - 1);

                while (paneSelections.Count < this.Panes.Count)
                    paneSelections.Add(new WorksheetPaneSelection());
            }

            WorksheetPaneSelection actualEditorPaneSelection = null;

            for (int i = 0; i < this.Panes.Count; i++)
            {
                var pane = this.Panes[i];
                var sel = pane.Selection;

                var paneSelection = paneSelections[i];

                if (pane == this.ActivePane)
                    actualEditorPaneSelection = paneSelection;

                // Depends on GetPaneLocation returning a value for every pane in Panes.
                paneSelection.Location = this.GetPaneLocation(pane).Value;
                paneSelection.ActiveCell = SpreadsheetUtilities.ToWorksheetCellAddress(sel.ActiveCell);
                paneSelection.ActiveCellRangesId = sel.ActiveCellRangeIndex;

                IList<SpreadsheetCellRange> selectedRanges = sel.CellRanges;
                IList<WorksheetRegionAddress> selectedAddresses = paneSelection.Ranges;

                // Cleared and rebuilt so ranges no longer selected in the pane do not remain in
                // the model.
                selectedAddresses.Clear();

                foreach (var selectedRange in selectedRanges)
                    selectedAddresses.Add(SpreadsheetUtilities.ToWorksheetRegionAddress(selectedRange));
            }

            // Copy over the pane selection details to any selected worksheets.
            if (null != actualEditorPaneSelection)
            {
                // The active pane's selection is mirrored onto every other selected tab. Each pane
                // selection of those sheets is initialized from it, regardless of pane location.
                foreach (Primitives.SpreadsheetTabInfo tab in _tabManager.SelectedTabs)
                {
                    // skip/ignore the active worksheet - that's where we copied the details from
                    if (tab.Worksheet == _worksheet)
                        continue;

                    var ws = tab.Worksheet;

                    var wsDispOptions = ws.DisplayOptions;
                    var wsSel = wsDispOptions.Selection;
                    // Called before PaneSelections of the other sheet is enumerated.
                    wsDispOptions.VerifySelectionInfo();

                    // Reset the pane selection state to match the
                    // details from the one in the active worksheet
                    foreach (WorksheetPaneSelection paneSelection in wsSel.PaneSelections)
                        paneSelection.InitializeFrom(actualEditorPaneSelection);
                }
            }
        }

        #endregion // UpdateExcelSelectionFromPanes

        #region UpdateLeftBorder

        /// <summary>
        /// Resolves the line between this cell and its left neighbour. GetBorderLineStyle compares
        /// this cell's left style with the neighbour's right style and may overwrite borderStyle
        /// through ref. When it returns true, the neighbour's colour goes with its style. A
        /// negative colIndexBefore means there is no neighbour, so only the cell's own left border
        /// is used. Resolved formats are shared across calls through resolvedFormatCache.
        /// </summary>
        private void UpdateLeftBorder(Primitives.SpreadsheetCellRenderInfoArray renderInfo, int targetRow, int targetCol, WorksheetRow rowBefore, int rowForColumnBefore, short colIndexBefore, WorksheetRow row, int rowIndex, short colIndex, Dictionary<WorksheetCellFormatData, Primitives.SpreadsheetResolvedRenderFormat> resolvedFormatCache)
        {
            Primitives.SpreadsheetResolvedRenderFormat format = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(row, rowIndex, colIndex), resolvedFormatCache);
            CellBorderLineStyle borderStyle = format.LeftBorderStyle;
            Color borderColor = format.LeftBorderColor;

            if (colIndexBefore >= 0)
            {
                Primitives.SpreadsheetResolvedRenderFormat formatBefore = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(rowBefore, rowForColumnBefore, colIndexBefore), resolvedFormatCache);
                CellBorderLineStyle styleBefore = formatBefore.RightBorderStyle;

                if (SpreadsheetUtilities.GetBorderLineStyle(ref borderStyle, styleBefore))
                    borderColor = formatBefore.RightBorderColor;
            }

            renderInfo.SetLeftBorder(targetRow, targetCol, borderStyle, borderColor);
        }

        #endregion // UpdateLeftBorder

        #region UpdateTopBorder

        /// <summary>
        /// The vertical counterpart of UpdateLeftBorder. This cell's top border is weighed against
        /// the bottom border of the cell above, and a negative rowBeforeIndex means there is no row
        /// above to compare.
        /// </summary>
        private void UpdateTopBorder(Primitives.SpreadsheetCellRenderInfoArray renderInfo, int targetRow, int targetCol, WorksheetRow row, int rowIndex, short colIndex, WorksheetRow rowBefore, int rowBeforeIndex, short colIndexAbove, Dictionary<WorksheetCellFormatData, Primitives.SpreadsheetResolvedRenderFormat> resolvedFormatCache)
        {
            Primitives.SpreadsheetResolvedRenderFormat format = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(row, rowIndex, colIndex), resolvedFormatCache);
            CellBorderLineStyle borderStyle = format.TopBorderStyle;
            Color borderColor = format.TopBorderColor;

            if (rowBeforeIndex >= 0)
            {
                Primitives.SpreadsheetResolvedRenderFormat formatAbove = this.GetResolvedRenderFormat(this.GetCellFormatElementReadOnly(rowBefore, rowBeforeIndex, colIndexAbove), resolvedFormatCache);
                CellBorderLineStyle styleAbove = formatAbove.BottomBorderStyle;

                if (SpreadsheetUtilities.GetBorderLineStyle(ref borderStyle, styleAbove))
                    borderColor = formatAbove.BottomBorderColor;
            }

            renderInfo.SetTopBorder(targetRow, targetCol, borderStyle, borderColor);
        }

        #endregion // UpdateTopBorder

        #region VerifyActiveSelection

        /// <summary>
        /// Pushes the active pane's selection, or null when there is no active pane, to every row
        /// and column region, so they all refer to the same selection. Then it verifies that
        /// selection.
        /// </summary>
        private void VerifyActiveSelection()
        {
            SpreadsheetSelection selection = this.ActivePane != null ? this.ActivePane.Selection : null;

            foreach (var column in this.Columns)
                column.ActiveSelection = selection;

            foreach (var row in this.Rows)
                row.ActiveSelection = selection;

            if (selection != null)
                selection.Verify();
        }

        #endregion // VerifyActiveSelection

        #region VerifyBackgroundBrush
        /// <summary>
        /// Rebuilds the brush only when the worksheet's image differs by reference from the one
        /// last seen. A null image still produces a brush built with null.
        /// </summary>
        private void VerifyBackgroundBrush()
        {
            var image = _worksheet.ImageBackground;

            object oldImage = CoreUtilities.GetWeakReferenceTargetSafe(this._originalImageBackground);

            if (oldImage != image)
            {
                // A weak reference is used for the comparison, so this cache does not by itself
                // keep the image alive.
                this._originalImageBackground = image != null ? new WeakReference(image) : null;
                _backgroundBrush = new Primitives.SpreadsheetImageBackground(image, _worksheet.PreferredImageBackgroundFormat);
            }
        }
        #endregion // VerifyBackgroundBrush

        #region VerifyFormatterInfo
        /// <summary>
        /// Lazily builds the formatted text only for cells that have a value but no formatted text
        /// yet. It looks up the cell's hyperlink so the formatter can reflect whether it was
        /// visited.
        /// </summary>
        private void VerifyFormatterInfo(SpreadsheetCellValueInfo info)
        {
            // we may start off w/o trying to initialize the formatting info
            if (info != null && info.Value != null && info.FormattedText == null)
            {
                var hyperlink = _worksheet
                    .GetCellHyperlink(info.RowWithValue, info.StartRowIndex, (int)info.StartColumnIndex);

                this.InitializeFormatter(info, GetHasVisitedHyperlink(hyperlink));
            }
        }
        #endregion // VerifyFormatterInfo

        #region VerifyFormatterInfoAfterHyperlinkPassword

        /// <summary>
        /// This overload takes the visited state from the caller instead of looking up the
        /// hyperlink.
        /// </summary>
        private void VerifyFormatterInfo(SpreadsheetCellValueInfo info, bool? hasVisitedWorksheetHyperlink)
        {
            // we may start off w/o trying to initialize the formatting info
            if (info != null && info.Value != null && info.FormattedText == null)
            {
                this.InitializeFormatter(info, hasVisitedWorksheetHyperlink);
            }
        }
        #endregion // VerifyFormatterInfo

        #region VerifyGridlinePen
        // might be better to handle on the pane but they share the same sheet... until we have multiple panes per grid
        // it's probably easier to keep another cache
        private void VerifyGridlinePen()
        {
            // Hidden gridlines drop the pen. Otherwise a pen is created once and reused until it
            // is set back to null. With automatic gridline colour, a null colour is passed.
            var dispOptions = _worksheet.DisplayOptions;

            if (dispOptions.ShowGridlines == false)
            {
                _gridlinePen = null;
                return;
            }

            if (_gridlinePen == null)
            {
                Color? gridlineColor = null;
                if (dispOptions.UseAutomaticGridlineColor == false)
                    gridlineColor = dispOptions.GridlineColor;

                _gridlinePen = new Primitives.SpreadsheetGridLinePen(gridlineColor);
            }
        }
        #endregion // VerifyGridlinePen
        #region VerifyHasCellValueChanged
        /// <summary>
        /// When a cell value changed, it reads the value of every cell in view that has a
        /// calculation, so those results are brought up to date. It then increments
        /// _cellValueChangedVersion. The flag is cleared whether or not it was set.
        /// </summary>
        private void VerifyHasCellValueChanged()
        {
            if (this.GetFlag(InternalFlags.HadCellValueChanged))
            {
                // ensure all cells in view with calcs are recalculated
                foreach (var cell in _cellsInViewWithCalculations)
                {
                    _worksheet.Rows[cell.Row].GetCellValue((int)cell.Column);
                }

                _cellValueChangedVersion++;
            }

            this.SetFlag(InternalFlags.HadCellValueChanged, false);
        }
        #endregion // VerifyHasCellValueChanged
        #region VerifyPaneInfo
        /// <summary>
        /// Gives VerifyPaneInfoImpl a fresh per-pass cell format cache. It saves IsVerifyPaneInfo
        /// and restores that saved value, so a reentrant call returns the flag to its outer state
        /// instead of clearing it.
        /// </summary>
        private void VerifyPaneInfo()
        {
            this._cachedFormats = new Dictionary<SpreadsheetCell, WorksheetCellFormatData>();
            bool verifyPaneInfoFlag = this.GetFlag(InternalFlags.IsVerifyPaneInfo);

            this.SetFlag(InternalFlags.IsVerifyPaneInfo, true);

            try
            {
                this.VerifyPaneInfoImpl();
            }
            finally
            {
                // we may be reentrant due to hyperlink policy events...
                this.SetFlag(InternalFlags.IsVerifyPaneInfo, verifyPaneInfoFlag);
                // The cache is dropped so format data does not carry over into the next pass.
                this._cachedFormats = null;
            }
        }
        #endregion // VerifyPaneInfo
        #endregion //Methods
    }
}
