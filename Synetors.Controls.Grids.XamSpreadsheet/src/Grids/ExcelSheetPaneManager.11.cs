namespace Synetors.Controls.Grids {
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Collections;
    using System.Collections.Specialized;
    using System.Windows;
    using Synetors.Primitives;
    using Synetors.Documents.Excel;
    using Synetors.Documents.Excel.CalcEngine;
    using Synetors.Collections;
    using Synetors.CalcEngine;
    using System.Diagnostics.CodeAnalysis;
    using Synetors.Controls.Grids.Primitives;

    /// <summary>
    /// Manages an Excel pane that is managing the worksheet.
    /// </summary>
    /// <remarks>
    /// This class maintains mappings back and forth between rows in the spreadsheet
    /// and rows in the ExcelSheetPaneManager.Rows (known as 'scroll rows') and the
    /// same for columns and ExcelSheetPaneManager.Columns. The number of
    /// scroll columns and rows always matches the number of panes that the
    /// ExcelSheetPaneManager is managing. This enables items from the spreadsheet
    /// to be at pixel offsets that are arbitrary. Just use the extents on the scroll
    /// columns for the widths of the panes.
    /// </remarks>
    internal partial class ExcelSheetPaneManager : PropertyChangeNotifierExtended, ISpreadsheetPaneOwner {
        #region private

        void OnPrivateObjectPropertyChanged(object sender, string property, object extraInfo) {
            // A collection change on the tab infos triggers a selection update only when more than
            // one tab is selected.
            if (extraInfo is NotifyCollectionChangedEventArgs &&
                sender is IEnumerable<SpreadsheetTabInfo> &&
                this._tabManager.SelectedTabs.Count > 1) 
            {
                this.QueueInvalidation(InternalFlags.NeedsExcelSelectionUpdate);
            }
        }


        /// <summary>
        /// Writes information about the current layout pass to the debug log. This method
        /// doesn't do anything if the conditional compilation symbol OUTPUT_LAYOUT isn't
        /// defined in project properties.
        /// </summary>
        /// <param name="message">The message to indent under our layout message.</param>
        /// <param name="args">An optional list of arguments to use as substitution parameters
        /// with the message.
        /// </param>
        [Conditional("OUTPUT_LAYOUT")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "Conditional compile")]
        private void OutputLayout( string message, params object[] args ) {
            if (args != null && args.Length > 0) {
                message = string.Format(message, args);
            }
        }

        /// <summary>
        /// Returns false when there is no row or column region to split, so callers can stop.
        /// </summary>
        private bool PrepareForSplitChange() {
            this.ProcessPendingChanges(false);
            if (this.GetFlag(InternalFlags.HasPaneSettingsChanged)) {
                this.InitializeRowsAndColumns();
            }

            if (this.Rows.Count == 0 || this.Columns.Count == 0) {
                // This should never happen. InitializeRowsAndColumns should always create at least one regular column.
                return false;
            }
            return true;
        }

        #region ProcessPendingChanges

        /// <summary>
        /// Pending actions are applied before any zoom correction. The zoom correction needs the
        /// layout flags that those actions set.
        /// </summary>
        private void ProcessPendingChanges(bool verifyIfZoomChanges = true ) {
            bool processingPending = this.GetFlag(InternalFlags.ProcessingPendingChanges);
            // A reentrant call returns at once, because the outer call is already applying the
            // changes.
            if (processingPending) {
                // ProcessPendingChanges gets called recursively when setting up some extents so just return
                // because things are already being taken care of at a different level for these cases.
                return;
            }

            try {
                this.SetFlag(InternalFlags.ProcessingPendingChanges, true);
                
                this.ProcessPendingChangesImpl();
            } finally {
                this.SetFlag(InternalFlags.ProcessingPendingChanges, false);
            }

            // If the zoom has changed, we want to attempt to maintain the same scroll offset parameters as before the
            // zoom change. Unfortunately, because of unequal row/column extents due to excel cells being resizeable,
            // it isn't possible to do this in the various parts of change handling and logic. Fortunately, we can wait
            // until all the internal changes have been processed, including user actions that are a result of changing
            // the zoom value, and change various row/column parameters after the fact to get the same relationships. 
            if (this.ProcessPendingZoomChange()) {
                // The zoom correction writes new pane settings, which can queue more changes. A
                // single follow-up pass with verification turned off applies them, and that pass
                // cannot cause any further recursion.
                if (verifyIfZoomChanges) {
                    // Since ProcessPendingZoomChange modifies row/column parameters, it may have changed more that might need
                    // processing. So just recursively call ProcessPendingChanges().
                    this.ProcessPendingChanges(false);
                }
            }

            // Make sure the flag is set correctly according to the pending change actions. In some cases there
            // can be no actual change, even though there were notifications generated.
            this.SetFlag(InternalFlags.HasPendingChangeNotifications,
                this._pendingChangeActions != ChangeActions.None);
        }

        private void ProcessPendingChangesImpl() {
            // The pending actions are cleared before any of them are applied, so actions queued
            // while applying are kept for the next pass rather than lost.
            ChangeActions actions = this._pendingChangeActions;
            this._pendingChangeActions = ChangeActions.None;
            if (ChangeActions.None != actions) {
                if ((actions & ChangeActions.ClearCellInfos) == ChangeActions.ClearCellInfos) {
                    this._cachedCellInfos.Clear();
                    this._cachedMergedInfos.Clear();
                }
                if ((actions & ChangeActions.DirtyUsedRange) == ChangeActions.DirtyUsedRange) {
                    this.QueueInvalidation(InternalFlags.HasUsedRangeChanged);
                }
                if ((actions & ChangeActions.DirtyActiveCell) == ChangeActions.DirtyActiveCell) {
                    this.QueueInvalidation(InternalFlags.HasActiveCellChanged);
                }
                if ((actions & ChangeActions.HeaderSettings) == ChangeActions.HeaderSettings) {
                    this.QueueInvalidation(InternalFlags.HasHeaderPropertiesChanged);
                }
                if ((actions & ChangeActions.DirtyRangeSizes) == ChangeActions.DirtyRangeSizes) {
                    this.SetFlag(InternalFlags.HasRangeSizesChanged, true);
                }
                if ((actions & ChangeActions.DirtyPaneSettings) == ChangeActions.DirtyPaneSettings) {
                    this.SetFlag(InternalFlags.HasPaneSettingsChanged, true);
                }
                if ((actions & ChangeActions.ZoomChanged) == ChangeActions.ZoomChanged) {
                    this.SetFlag(InternalFlags.HasZoomChanged, true);
                }
                if ((actions & ChangeActions.StyleChanged) == ChangeActions.StyleChanged) {
                    this.QueueInvalidation(InternalFlags.HasHeaderPropertiesChanged);
                }

                if ((actions & ChangeActions.RedrawShapes) == ChangeActions.RedrawShapes) {
                    this.SetFlag(InternalFlags.RedrawShapes, true);
                }
                if ((actions & ChangeActions.UpdateCachedProperties) == ChangeActions.UpdateCachedProperties) {
                    this.UpdateCachedProperties();
                }
                if ((actions & ChangeActions.SelectUnlockedCell) == ChangeActions.SelectUnlockedCell) {
                    this.EnforceUnlockedCellSelectionMode();
                }

                if ((actions & ChangeActions.DirtyLayout) == ChangeActions.DirtyLayout) {
                    this.IsLayoutDirty = true;
                }
            }
        }

        private bool ProcessPendingZoomChange() {
            bool processZoom = this.GetFlag(InternalFlags.HasZoomChanged);
            if (processZoom) {
                this.ProcessPendingZoomChangeImpl();
            }

            // Regardless of whether we processed the zoom change or not, this flag is only used to
            // use the selection to determine the layout midpoint. Thus, it only applies ONCE - at the
            // immediately following time when we may need to change the zoom. Thereafter the value of the
            // selection has no meaning as far as the zoom is concerned, since the layout changes as the
            // selection changes afterwards...
            this.SetFlag(InternalFlags.IsSelectionZoom, false);
            return processZoom;
        }


        private void ProcessPendingZoomChangeImpl() {
            // The flag is cleared first so that a reentrant call does not repeat the zoom
            // correction.
            this.SetFlag(InternalFlags.HasZoomChanged, false);

            double availableHeight = this._availableSize.Height;
            double availableWidth = this._availableSize.Width;
            WorksheetDisplayOptions displayOptions = this._worksheet.DisplayOptions;

            // CachedScrollMidpoints need to be in "same zoom terms" as the spreadsheet. Since the last zoom
            // amount is what is currently reflected in ScrollInfo.Viewport settings, then we use that for the
            // conversion...
            double lastZoomForActiveCells = this._worksheet.DisplayOptions.MagnificationInNormalView / 100.0;
            // This is the old magnification factor minus the current zoom level. Header and frozen
            // extents are corrected by this difference. Example: a magnification of 100 with a
            // zoom level of 1.5 gives -0.5, which adds back half of the extent.
            double diffZoom = lastZoomForActiveCells - ZoomLevel;

            // Since the scroll column headers scroll with the rows, and the row headers scroll with the columns
            // then we need to handle their extents here...
            availableHeight -= (this.ColumnHeaderAreaExtent * diffZoom);
            // Row headers scroll together with the columns, so their extent change reduces the
            // width that is still available for the unfrozen columns.
            availableWidth -= (this.RowHeaderAreaExtent * diffZoom);

            foreach (SpreadsheetRowScrollRegion row in this.Rows) {
                if (row.IsFrozen == false) {
                    if (row.ActiveSelection == null) {
                        availableHeight -= row.ActualExtent;
                        continue;
                    }

                    SpreadsheetSelection selection = row.ActiveSelection;
                    SpreadsheetCellRange selectedRange = selection.GetCellRangeUnion(true/*bounded*/);
                    SpreadsheetCell activeCell = selection.ActiveCell;

                    bool activeCellInView = row.StartIndex <= activeCell.Row && activeCell.Row <= row.EndIndex &&
                        selectedRange.Contains(activeCell);

                    // The panel size isn't zoomed based on the magnification so
                    // we need to convert the available height into zoom terms by dividing by the magnification factor
                    double itemExtentToUseForZoomLocation = Math.Max(Math.Min(availableHeight, row.ActualExtent) /
                        (displayOptions.MagnificationInNormalView / 100.0), 0);
                    WorksheetItemPosition positionToUseForZoomLocation;
                    // On a selection zoom, the view is anchored to the top of the pane when the
                    // active cell is in view, and to the first selected row otherwise. The cached
                    // midpoint is not used in that case.
                    if (this.GetFlag(InternalFlags.IsSelectionZoom)) {
                        if (activeCellInView) {
                            positionToUseForZoomLocation = this._worksheet.GetRowPosition(row.StartIndex);
                        }
                        else {
                            positionToUseForZoomLocation = this._worksheet.GetRowPosition(selectedRange.FirstRow);
                        }
                    }
                    else {
                        // Half of the visible extent is subtracted from the cached midpoint so
                        // that the same row stays centred at the new zoom. The result is limited
                        // at zero.
                        long zoomPositionToUse = Math.Max(((long)row.CachedScrollMidpoint -
                            this.GetItemPosUnitFromRowPixels(itemExtentToUseForZoomLocation / 2)), 0);

                        // In synchronous scrolling, we'll be in middle of both row and column and above we are in middle of a
                        // row; so check to see whether % 50 of the column was visible at the beginning, if it is,
                        // then we'll use the end - item i.e., don't move the layout.
                        positionToUseForZoomLocation =
                            this._worksheet.GetRowPositionFromOffset(zoomPositionToUse);
                        // When the computed offset lies past the middle of the row found there,
                        // the next row is used as the first row. This never goes beyond the last
                        // row of the maximum range.
                        if (zoomPositionToUse > positionToUseForZoomLocation.Offset + positionToUseForZoomLocation.Extent / 2 &&
                            positionToUseForZoomLocation.Index < this._maxRangeAddress.LastRow) {
                            // check the next position
                            positionToUseForZoomLocation =
                                this._worksheet.GetRowPositionFromOffset(positionToUseForZoomLocation.End + 1);
                        }
                    }

                    // The first visible row is the one that we should use to set in the worksheet walkthrough.
                    int firstVisibleRowIndex = positionToUseForZoomLocation.Index;
                    // The following adjustments keep the selected range, and then the active cell,
                    // inside the view of the new layout.
                    if (activeCellInView) {
                        // if selected range isn't visible completely, then adjust the item.
                        if (selectedRange.FirstRow < firstVisibleRowIndex) {
                            firstVisibleRowIndex = selectedRange.FirstRow;
                            positionToUseForZoomLocation = this._worksheet.GetRowPosition(firstVisibleRowIndex);
                        }
                        else if (selectedRange.FirstRow > firstVisibleRowIndex) {
                            // now for available height we need to be in transform terms so transform only that part
                            // The panel size isn't zoomed based on the magnification so
                            // don't transform the whole available height - just the part we are adding
                            long visibleEndOffset = positionToUseForZoomLocation.Offset +
                                this.GetItemPosUnitFromRowPixels(itemExtentToUseForZoomLocation);
                            WorksheetItemPosition visibleEnd = this._worksheet.GetRowPositionFromOffset(visibleEndOffset);
                            // If the visible end falls partway into a row, that row is not fully
                            // visible, so the end moves back one row. This never moves back to or
                            // before the first visible row.
                            if (visibleEndOffset < visibleEnd.End && visibleEnd.Index > firstVisibleRowIndex) {
                                visibleEnd = this._worksheet.GetRowPositionFromOffset(visibleEnd.Offset - 1);
                            }

                            if (selectedRange.LastRow > visibleEnd.Index) {
                                visibleEnd = this._worksheet.GetRowPosition(selectedRange.LastRow);

                                // The panel size isn't zoomed based on the magnification so
                                // don't transform the whole available height - just the part we are subtracting - also 
                                // its important that we limit at zero so check it against that
                                long newOffset = Math.Max(visibleEnd.End - this.GetItemPosUnitFromRowPixels(itemExtentToUseForZoomLocation), 0);

                                // Set this as new position
                                positionToUseForZoomLocation = this._worksheet.GetRowPositionFromOffset(newOffset);
                                // A row that would be cut off at the top is skipped in favour of
                                // the next one, so the target row stays fully visible.
                                if (positionToUseForZoomLocation.Offset < newOffset) {
                                    // check the next item
                                    positionToUseForZoomLocation =
                                        this._worksheet.GetRowPositionFromOffset(positionToUseForZoomLocation.End + 1);
                                }
                                firstVisibleRowIndex = positionToUseForZoomLocation.Index;
                            }
                        }

                        // The active cell is brought into view last, so it wins over the selected
                        // range when both cannot fit.
                        if (activeCell.Row < firstVisibleRowIndex) {
                            firstVisibleRowIndex = activeCell.Row;
                        }
                        else if (activeCell.Row > firstVisibleRowIndex) {
                            // now for available height we need to be in transform terms so transform only that part
                            // The panel size isn't zoomed based on the magnification so
                            // don't transform the whole available height - just the part we are adding
                            long visibleEndOffset = positionToUseForZoomLocation.Offset +
                                this.GetItemPosUnitFromRowPixels(itemExtentToUseForZoomLocation);
                            WorksheetItemPosition visibleEnd = this._worksheet.GetRowPositionFromOffset(visibleEndOffset);
                            if (visibleEnd.End < visibleEndOffset && visibleEnd.Index > positionToUseForZoomLocation.Index) {
                                visibleEnd = this._worksheet.GetRowPositionFromOffset(visibleEnd.Offset - 1);
                            }

                            if (activeCell.Row > visibleEnd.Index) {
                                // The panel size isn't zoomed based on the magnification so
                                // don't transform the whole available height - just the part we are subtracting - also 
                                // its important that we limit at zero so check it against that
                                long newOffset = Math.Max(visibleEnd.End - this.GetItemPosUnitFromRowPixels(itemExtentToUseForZoomLocation), 0);
                                positionToUseForZoomLocation = this._worksheet.GetRowPositionFromOffset(newOffset);
                                if (positionToUseForZoomLocation.Offset < newOffset) {
                                    // check the next item
                                    positionToUseForZoomLocation =
                                        this._worksheet.GetRowPositionFromOffset(positionToUseForZoomLocation.End + 1);
                                }
                                firstVisibleRowIndex = positionToUseForZoomLocation.Index;
                            }
                        }
                    }

                    // Update the appropriate scroll offset - but we cannot change that for the scrol columns. For
                    // the scroll columns, the offset and extents need to stay the same because they map to 
                    // row and column header extents...
                    if (row == this.Rows[0]) {
                        displayOptions.UnfrozenPaneSettings.FirstRowInTopPane = firstVisibleRowIndex;
                    }
                    else if (this.Rows[0].IsFrozen) {
                        displayOptions.FrozenPaneSettings.FirstRowInBottomPane = firstVisibleRowIndex;
                    }
                    else {
                        displayOptions.UnfrozenPaneSettings.FirstRowInBottomPane = firstVisibleRowIndex;
                    }
                }

                // Every pane uses up available height. Frozen panes also lose their zoom
                // difference, because their extent has not yet been rescaled.
                availableHeight -= row.ActualExtent;
                if (row.IsFrozen) {
                    availableHeight -= row.ActualExtent * diffZoom;
                }
            }


            foreach (SpreadsheetColumnScrollRegion column in this.Columns) {
                if (column.IsFrozen == false) {
                    if (column.ActiveSelection == null) {
                        availableWidth -= column.ActualExtent;
                        continue;
                    }

                    SpreadsheetSelection selection = column.ActiveSelection;
                    SpreadsheetCellRange selectedRange = selection.GetCellRangeUnion(true/*bounded*/);
                    SpreadsheetCell activeCell = selection.ActiveCell;

                    // The column pass mirrors the row pass above, using column positions and the
                    // width that is left over.
                    bool activeCellInView = column.StartIndex <= activeCell.Column && activeCell.Column <= column.EndIndex &&
                        selectedRange.Contains(activeCell);

                    // The panel size isn't zoomed based on the magnification so
                    // we need to convert the available width into zoom terms by dividing by the magnification factor
                    double itemExtentToUseForZoomLocation = Math.Max(Math.Min(availableWidth, column.ActualExtent) /
                        (displayOptions.MagnificationInNormalView / 100.0), 0);

                    WorksheetItemPosition positionToUseForZoomLocation;

                    if (this.GetFlag(InternalFlags.IsSelectionZoom)) {
                        if (activeCellInView) {
                            positionToUseForZoomLocation = this._worksheet.GetColumnPosition(column.StartIndex);
                        }
                        else {
                            positionToUseForZoomLocation = this._worksheet.GetColumnPosition(selectedRange.FirstColumn);
                        }
                    }
                    else {
                        long zoomPositionToUse = Math.Max(((long)column.CachedScrollMidpoint -
                            this.GetItemPosUnitFromColumnPixels(itemExtentToUseForZoomLocation / 2)), 0);
                        // In synchronous scrolling, we'll be in middle of both row and column and above we are in middle of a
                        // column; so check to see whether % 50 of the column was visible at the beginning, if it is,
                        // then we'll use the end - item i.e., don't move the layout.
                        positionToUseForZoomLocation =
                            this._worksheet.GetColumnPositionFromOffset((int)zoomPositionToUse);
                        if (zoomPositionToUse > positionToUseForZoomLocation.Offset + positionToUseForZoomLocation.Extent / 2 &&
                            positionToUseForZoomLocation.Index < this._maxRangeAddress.LastColumn) {
                            // check the next position
                            positionToUseForZoomLocation =
                                this._worksheet.GetColumnPositionFromOffset((int)positionToUseForZoomLocation.End + 1);
                        }
                    }

                    // The first visible column is the one that we should use to set in the worksheet walkthrough.
                    int firstVisibleColumnIndex = positionToUseForZoomLocation.Index;
                    if (activeCellInView) {
                        // if selected range isn't visible completely, then adjust the item.
                        if (selectedRange.FirstColumn < firstVisibleColumnIndex) {
                            firstVisibleColumnIndex = selectedRange.FirstColumn;
                            positionToUseForZoomLocation = this._worksheet.GetColumnPosition(firstVisibleColumnIndex);
                        }
                        else if (selectedRange.FirstColumn > firstVisibleColumnIndex) {
                            // now for available width we need to be in transform terms so transform only that part
                            // The panel size isn't zoomed based on the magnification so
                            // don't transform the whole available width - just the part we are adding
                            long visibleEndOffset = positionToUseForZoomLocation.Offset +
                                this.GetItemPosUnitFromColumnPixels(itemExtentToUseForZoomLocation);
                            WorksheetItemPosition visibleEnd = this._worksheet.GetColumnPositionFromOffset((int)visibleEndOffset);
                            if (visibleEndOffset < visibleEnd.End && visibleEnd.Index > firstVisibleColumnIndex) {
                                visibleEnd = this._worksheet.GetColumnPositionFromOffset((int)visibleEnd.Offset - 1);
                            }

                            if (selectedRange.LastColumn > visibleEnd.Index) {
                                visibleEnd = this._worksheet.GetColumnPosition(selectedRange.LastColumn);

                                // The panel size isn't zoomed based on the magnification so
                                // don't transform the whole available width - just the part we are subtracting - also 
                                // its important that we limit at zero so check it against that
                                long newOffset = Math.Max(visibleEnd.End - this.GetItemPosUnitFromColumnPixels(itemExtentToUseForZoomLocation), 0);

                                // Set this as new position
                                positionToUseForZoomLocation = this._worksheet.GetColumnPositionFromOffset((int)newOffset);
                                if (positionToUseForZoomLocation.Offset < newOffset) {
                                    // check the next item
                                    positionToUseForZoomLocation =
                                        this._worksheet.GetColumnPositionFromOffset((int)positionToUseForZoomLocation.End + 1);
                                }
                                firstVisibleColumnIndex = positionToUseForZoomLocation.Index;
                            }
                        }

                        if (activeCell.Column < firstVisibleColumnIndex) {
                            firstVisibleColumnIndex = activeCell.Column;
                        }
                        else if (activeCell.Column > firstVisibleColumnIndex) {
                            // now for available width we need to be in transform terms so transform only that part
                            // The panel size isn't zoomed based on the magnification so
                            // don't transform the whole available width - just the part we are adding
                            long visibleEndOffset = positionToUseForZoomLocation.Offset +
                                this.GetItemPosUnitFromColumnPixels(itemExtentToUseForZoomLocation);
                            WorksheetItemPosition visibleEnd = this._worksheet.GetColumnPositionFromOffset((int)visibleEndOffset);
                            if (visibleEnd.End < visibleEndOffset && visibleEnd.Index > positionToUseForZoomLocation.Index) {
                                visibleEnd = this._worksheet.GetColumnPositionFromOffset((int)visibleEnd.Offset - 1);
                            }

                            if (activeCell.Column > visibleEnd.Index) {
                                // The panel size isn't zoomed based on the magnification so
                                // don't transform the whole available width - just the part we are subtracting - also 
                                // its important that we limit at zero so check it against that
                                long newOffset = Math.Max(visibleEnd.End - this.GetItemPosUnitFromColumnPixels(itemExtentToUseForZoomLocation), 0);

                                // Set this as new position
                                positionToUseForZoomLocation = this._worksheet.GetColumnPositionFromOffset((int)newOffset);
                                if (positionToUseForZoomLocation.Offset < newOffset) {
                                    // check the next item
                                    positionToUseForZoomLocation =
                                        this._worksheet.GetColumnPositionFromOffset((int)positionToUseForZoomLocation.End + 1);
                                }
                                firstVisibleColumnIndex = positionToUseForZoomLocation.Index;
                            }
                        }
                    }

                    // Update the appropriate row/column
                    if (column == this.Columns[0]) {
                        displayOptions.UnfrozenPaneSettings.FirstColumnInLeftPane = firstVisibleColumnIndex;
                    }
                    else if (this.Columns[0].IsFrozen) {
                        displayOptions.FrozenPaneSettings.FirstColumnInRightPane = firstVisibleColumnIndex;
                    }
                    else {
                        displayOptions.UnfrozenPaneSettings.FirstColumnInRightPane = firstVisibleColumnIndex;
                    }
                }

                availableWidth -= column.ActualExtent;
                if (column.IsFrozen) {
                    availableWidth -= column.ActualExtent * diffZoom;
                }
            }

            // After a scale change that is not a selection zoom, the next scroll snapshot is
            // skipped. This keeps the first-visible indices set above from being treated as a full
            // scroll.
            if (false == (GetFlag(InternalFlags.IsSelectionZoom))) {
                // Since the zoom has changed, and the Row/ColumnVisibleIndexChanged events have been raised above
                // as a result of changing the DrawWindow (FirstRowInTopPane and/or FirstColumnInLeftPane) and those
                // have been auto applied by the main scroller (while synchronizing scrolling) then we need to make
                // sure they are not interpreted by the default processing as scrolling completely. This can 
                // happen when changing the Scale property externally. The values are auto-applied to the main scroller,
                // but we need the auto-applied values to be honored EXACTLY as well - they aren't really during
                // interactive zooming(since we don't want synchronized scrolling there) but they are now...
                this.SetFlag(InternalFlags.SkipNextScrollSnapshot, true);
            }
        }

        #endregion //ProcessPendingChanges

        internal void QueueAsyncVerification() {
            // During verification, no new asynchronous pass is started.
            if (false == this.GetFlag(InternalFlags.IsVerifyingState))
                this._deferredOperation.StartAsyncOperation();
        }

        private void QueueInvalidation(InternalFlags flag) {
            // Asynchronous verification is started only when this flag is being newly set, so
            // repeated requests for the same flag do not queue extra work.
            if ((_flags & flag) != flag) {
                this.SetFlag(flag, true);
                this.QueueAsyncVerification();
            }
        }

        private bool RemoveHyperlinks(bool removeHyperlinkStyle, bool testOnly, out bool hasHyperlinks, LockedEditRangeInfoForOperation lockedRangeInfo, bool testUnlockedEvenIfNoHyperlinks = false) {
            SpreadsheetPane pane = this.ActivePane;
            SpreadsheetSelection selection = pane != null ? pane.Selection : null;

            hasHyperlinks = false;
            if (selection != null) {
                foreach (SpreadsheetTabInfo tab in this._tabManager.SelectedTabs) {
                    var worksheet = tab.Worksheet;
                    // In test mode, protected sheets that do not allow inserting hyperlinks are
                    // skipped.
                    if (testOnly && worksheet.IsProtected && false == worksheet.Protection.AllowInsertingHyperlinks) {
                        // Skip if worksheet protected and insert of hyperlinks not allowed.
                        continue;
                    }
                    ExcelSheetPaneManager.RemoveHyperlinks(removeHyperlinkStyle, testOnly, out hasHyperlinks,
                        worksheet, selection.CellRanges);

                    // In test mode, the first sheet that has a hyperlink, or any sheet when
                    // testUnlockedEvenIfNoHyperlinks is set, decides the result through the
                    // unlocked-cell check.
                    if (testOnly && (hasHyperlinks || testUnlockedEvenIfNoHyperlinks)) {
                        return this.IsUnlocked(worksheet, selection, lockedRangeInfo);
                    }
                }
            }
            // Each sheet overwrites hasHyperlinks, so this result reflects only the last sheet
            // that was processed.
            return hasHyperlinks;
        }

        internal static void RemoveHyperlinks(bool removeHyperlinkStyle, bool testOnly, out bool hasHyperlinks,
            Worksheet ws, IList<SpreadsheetCellRange> ranges)
        {
            hasHyperlinks = false;
            if (ws.HasHyperlinks) {
                foreach (SpreadsheetCellRange range in ranges) {
                    WorksheetRegionAddress selectionRegion = SpreadsheetUtilities.ToWorksheetRegionAddress(range);
                    // Hyperlinks are walked from the end because matching ones are removed inside
                    // the loop, and walking backwards keeps the lower indices valid.
                    for (int i = ws.Hyperlinks.Count - 1; i >= 0; i--) {
                        WorksheetHyperlink h = ws.Hyperlinks[i];
                        WorksheetRegionAddress region = h.SourceRegion.Address;
                        // A hyperlink matches when its region contains the selection or the
                        // selection contains it. A partial overlap does not match.
                        if (selectionRegion.Contains(region) ||
                            region.Contains(selectionRegion))
                        {
                            hasHyperlinks = true;
                            // Test mode returns at the first match and removes nothing.
                            if (testOnly) {
                                return;
                            }

                            ws.Hyperlinks.RemoveAtHelper(i, removeHyperlinkStyle);
                        }
                    }
                }
            }
        }

        private bool ReplaceActiveSelectionRange(SpreadsheetCellRange range) {
            SpreadsheetSelection selection = this.ActivePane.Selection;
            if (selection != null &&
                this.CanSelect(range) &&
                selection.ReplaceActiveCellRange(range, selection.ActiveCell, true))
            {
                return true;
            }
            return false;
        }

        private void ReplaceActiveSelectionRangeInDirection(Direction direction,
            SpreadsheetCell activeCell, SpreadsheetCellRange selectedRange,
            SpreadsheetCell targetCell) {
            Direction normalizedDirection;
            SpreadsheetCellRange newSelectedRange = this.GetNewSelectionRange(direction, activeCell,
                selectedRange, targetCell, out normalizedDirection);

            this.ReplaceActiveSelectionRange(newSelectedRange);

            this.BringDirectionInView(normalizedDirection, newSelectedRange, null);
        }

        private void ResetUsedRange() {
            this._actualUsedRangeAddress = this._usedRangeAddress = SpreadsheetCellRange.Empty;
        }

        private void ResizeAllColumns(int newExtent) {
            foreach (var tab in this._tabManager.SelectedTabs) {
                var ws = tab.Worksheet;
                var columns = ws.Columns;
                // A width of zero hides every column, while a negative width auto-fits the used
                // range.
                if (newExtent == 0) {
                    for (int i = 0, count = columns.MaxCount; i < count; i++)
                        columns[i].Hidden = true;
                }
                else if (newExtent < 0) // autoresize
                {
                    using (TextMetricsProviderBase tmp = this.CreateDisplayTextMetricsProvider()) {
                        CellSizeMeasurementContext context = new CellSizeMeasurementContext(ws.Workbook, tmp);

                        SpreadsheetCellRange maxRangeAddress = this._maxRangeAddress;
                        WorksheetRegionAddress usedRange = ws.GetUsedRange(
                            maxRangeAddress.FirstRow, maxRangeAddress.LastRow, 
                            (short)maxRangeAddress.FirstColumn, (short)maxRangeAddress.LastColumn,
                            false);

                        bool visible = false;
                        // The upper bound is inclusive, so the last used column is auto-fitted
                        // here.
                        for (int i = usedRange.FirstColumnIndex; i <= usedRange.LastColumnIndex; i++) {
                            var column = columns[i];
                            
                            column.Width = column.CalculateAutoFitWidth(usedRange.FirstRowIndex, usedRange.LastRowIndex, context, ref visible);
                            // An auto-fit only ever unhides a column; a column that stays hidden
                            // is never hidden again by this code.
                            if (visible)
                                column.Hidden = false;
                            
                        }
                    }
                }
                else {
                    // A positive width becomes the default and is applied to every existing
                    // column, unhiding each one.
                    ws.DefaultColumnWidth = newExtent;
                    foreach (WorksheetColumn column in columns.GetAllItemsEnumerator()) {
                        column.Hidden = false;
                        column.Width = newExtent;
                    }
                }
            }
        }

        private void ResizeAllRows(int newExtent) {
            foreach (var tab in this._tabManager.SelectedTabs) {
                var ws = tab.Worksheet;

                if (newExtent == 0) {
                    // The default row setting is updated as well, so rows that have not been
                    // created yet follow the same hidden state and height.
                    ws.DefaultRowHidden = true;
                    foreach (WorksheetRow wsRow in ws.Rows) {
                        wsRow.Hidden = true;
                    }
                }
                else {
                    ws.DefaultRowHidden = false;
                    ws.DefaultRowHeight = newExtent;
                    foreach (WorksheetRow wsRow in ws.Rows) {
                        wsRow.Hidden = false;
                        wsRow.Height = newExtent;
                    }
                }
            }
        }

        private void ResizeColumn(int newExtent, int index) {
            foreach (var tab in this._tabManager.SelectedTabs) {
                int extent = newExtent;
                var ws = tab.Worksheet;
                WorksheetColumn column = ws.Columns[index];

                if (extent == 0) {
                    column.Hidden = true;
                }
                else {
                    // A negative width auto-fits the column over all rows. Sheets where the column
                    // shows nothing are left unchanged.
                    if (extent < 0) {
                        bool visible = false;
                        using (TextMetricsProviderBase tmp = this.CreateDisplayTextMetricsProvider()) {
                            extent = column.CalculateAutoFitWidth(0, ws.Rows.MaxCount, new CellSizeMeasurementContext(ws.Workbook, tmp), ref visible);
                        }
                        if (false == visible) {
                            continue;
                        }
                    }
                    column.Hidden = false;
                    column.Width = extent;
                }
            }
        }

        private void ResizeColumns(int newExtent, Range<int>[] ranges) {
            // Negative widths are auto-sized together over the full row span, and all other widths
            // are set one column at a time.
            if (newExtent < 0) {
                SpreadsheetCellRange[] cellRanges = new SpreadsheetCellRange[ranges.Length];
                for (int i = 0; i < ranges.Length; i++) {
                    cellRanges[i] = new SpreadsheetCellRange(this._maxRangeAddress.FirstRow, ranges[i].Start,
                        this._maxRangeAddress.LastRow, ranges[i].End);
                }

                this.AutoSizeColumns(cellRanges, false);
            }
            else {
                foreach (Range<int> range in ranges) {
                    for (int index = range.Start; index <= range.End; index++) {
                        this.ResizeColumn(newExtent, index);
                    }
                }
            }
        }

        /// <summary>
        /// A height of zero hides the row on every selected sheet, and any other height unhides the
        /// row and sets that height.
        /// </summary>
        private void ResizeRow(int newExtent, int index) {
            foreach (var tab in this._tabManager.SelectedTabs) {
                var ws = tab.Worksheet;
                WorksheetRow wsRow = ws.Rows[index];

                if (newExtent == 0) {
                    wsRow.Hidden = true;
                }
                else {
                    wsRow.Hidden = false;
                    wsRow.Height = newExtent;
                }
            }
        }

        private void ResizeRows(int newExtent, Range<int>[] ranges) {
            foreach (Range<int> range in ranges) {
                for (int index = range.Start; index <= range.End; index++) {
                    this.ResizeRow(newExtent, index);
                }
            }
        }

        private double ScreenToLogicalPixels(double screenPixels) {
            // This converts device pixels to 96-DPI logical units. Example: 144 pixels at 144 DPI
            // gives 96.
            return screenPixels * (96 / this._dpiX);
        }

        #region Scroll helpers

        private bool ScrollItems(SpreadsheetScrollRegion item, Synetors.Controls.Primitives.ScrollInfoAmount scrollAmount, double currentOffset,
            int firstUnfrozenIndex, int maxItemCount, double maxRangeExtent,
            Func<int, bool, int?> getAdjacentVisibleItem,
            Func<long, WorksheetItemPosition> getItemPosFromOffset,
            Func<int, WorksheetItemPosition> getItemPosFromIndex) {
            int newIndex = item.StartIndex;
            double currentOffsetInItems;

            switch (scrollAmount) {
                case Synetors.Controls.Primitives.ScrollInfoAmount.SmallIncrement:
                    newIndex = getAdjacentVisibleItem(item.StartIndex, true /*forward*/) ?? item.StartIndex;
                    break;
                case Synetors.Controls.Primitives.ScrollInfoAmount.SmallDecrement:
                    newIndex = getAdjacentVisibleItem(item.StartIndex, false /*backward*/) ?? item.StartIndex;
                    break;
                case Synetors.Controls.Primitives.ScrollInfoAmount.LargeIncrement:
                    {
                        int itemsInView = item.EndIndex - item.StartIndex + 1;
                        // A last item that is only partly visible is not counted as a full page
                        // item, so it becomes the first item of the next page. A single visible
                        // item is always counted, so the page moves forward by at least one item.
                        if (false == CoreUtilities.AreClose(item.EndIndexOutOfViewExtent, 0d) && item.EndIndex != item.StartIndex)
                            --itemsInView;
                        // When no visible item is found after the page, the fallback index is the
                        // start plus the page size. ScrollItemsImpl clamps that value later.
                        newIndex = getAdjacentVisibleItem(item.StartIndex + itemsInView - 1, true /*forward*/) ?? item.StartIndex + itemsInView;
                        break;
                    }
                case Synetors.Controls.Primitives.ScrollInfoAmount.LargeDecrement:
                    {
                        WorksheetItemPosition currentItem = getItemPosFromIndex(item.StartIndex);
                        // When the view is already aligned to the start of the current item and is
                        // not at the minimum, the page is measured from the previous item. Without
                        // this, a large decrement could land back on the same start.
                        if (CoreUtilities.AreClose(item.ScrollInfo.Offset, currentItem.Offset) && CoreUtilities.GreaterThan(item.ScrollInfo.Offset, item.ScrollInfo.Minimum))
                            currentItem = getItemPosFromIndex(item.StartIndex - 1);
						
                        // This is the offset that puts the current item's end at the bottom of the
                        // viewport, limited so it never goes below the scroll minimum. Example: an
                        // item ending at 1500 with a viewport of 600 gives 900.
                        currentOffsetInItems = Math.Max(currentItem.End - item.ScrollInfo.Viewport, item.ScrollInfo.Minimum);
                        WorksheetItemPosition lastCompletePage = getItemPosFromOffset((long)Math.Round(currentOffsetInItems, MidpointRounding.AwayFromZero));
                        // If the item at that offset would be cut off at the top, the next item is
                        // used instead. That choice is capped at one before the current start so
                        // the view always moves back by at least one item.
                        if (CoreUtilities.GreaterThan(currentOffsetInItems, lastCompletePage.Offset))
                            lastCompletePage = getItemPosFromIndex(Math.Min(lastCompletePage.Index + 1, item.StartIndex - 1));
						
                        newIndex = lastCompletePage.Index;
                        break;
                    }
                default:
                    // Only small and large increments and decrements are handled. Any other amount
                    // returns false and leaves the start index as it is.
                    return false;
            }

            return this.ScrollItemsImpl(item, newIndex, firstUnfrozenIndex, maxItemCount, maxRangeExtent,
                getItemPosFromOffset, getItemPosFromIndex);
        }

        private bool ScrollItemsImpl(SpreadsheetScrollRegion item, int newIndex, int firstUnfrozenIndex, int maxItemCount, double maxRangeExtent,
            Func<long, WorksheetItemPosition> getItemPosFromOffset,
            Func<int, WorksheetItemPosition> getItemPosFromIndex
            ) {
            // A scroll always snaps to an item boundary, so any partial offset into the first item
            // is dropped. This happens even when the index itself does not change.
            item.StartIndexOutOfViewExtent = 0;
            if (newIndex >= 0) {
                // The index is clamped first to the item count minus one and then raised to the
                // first unfrozen index, so frozen items can never become the scrolling start. When
                // the two limits conflict, the unfrozen minimum wins.
                newIndex = Math.Max(Math.Min(newIndex, maxItemCount - 1), firstUnfrozenIndex);

                if (newIndex != item.StartIndex) {
                    PageStartScrollCache cache = item.MaxScrollPageCache;
                    SpreadsheetScrollInfo scrollInfo = item.ScrollInfo;
                    if (cache == null ||
                        cache.Viewport != scrollInfo.Viewport ||
                        cache.CalculatedExtent != maxRangeExtent) {
                        // The last-page cache is rebuilt only when the viewport or the total
                        // extent differs from the cached values, and only when the target starts
                        // inside the final viewport-sized stretch. Otherwise it is cleared.
                        // Example: an extent of 10000 with a viewport of 800 gives a cutoff offset
                        // of 9200.
                        if (getItemPosFromIndex(newIndex).Offset >= maxRangeExtent - scrollInfo.Viewport) {
                            double offsetForLastPossibleStartRow = maxRangeExtent - scrollInfo.Viewport;
                            WorksheetItemPosition lastPossibleStartPosition = getItemPosFromOffset((long)Math.Round(
                                offsetForLastPossibleStartRow, MidpointRounding.AwayFromZero));
                            int lastPossibleStartRow = lastPossibleStartPosition.Index;
                            // If the item found at the cutoff offset starts before the cutoff,
                            // showing it would leave empty space after the last item, so the next
                            // item becomes the last allowed start. The stored offset then moves to
                            // that item's end.
                            if (lastPossibleStartPosition.Offset < offsetForLastPossibleStartRow) {
                                lastPossibleStartRow++;
                                offsetForLastPossibleStartRow = lastPossibleStartPosition.End;
                            }
                            item.MaxScrollPageCache = cache = new PageStartScrollCache(scrollInfo.Viewport, maxRangeExtent, offsetForLastPossibleStartRow, lastPossibleStartRow);
                        }
                        else
                            item.MaxScrollPageCache = cache = null;
                    }
					
                    // This clamps the new start so that scrolling never goes past the last full
                    // page. Only a cache built by the check above can lower the index.
                    if (cache != null && newIndex > cache.ItemIndex)
                        newIndex = cache.ItemIndex;
                }
            }
            else {
                // A negative target index resets scrolling to the very first item. In that case no
                // clamping to the unfrozen minimum is applied.
                newIndex = 0;
            }
            item.StartIndex = newIndex;
            return true;
        }

        private bool ScrollColumns(SpreadsheetScrollRegion item, Synetors.Controls.Primitives.ScrollInfoAmount scrollAmount, double currentOffset
            ) {
            return this.ScrollItems(item, scrollAmount, currentOffset, this._firstUnfrozenColumnIndex, this._worksheet.Workbook.MaxColumnCount, this._maxRangeSize.Width,
                GetAdjacentVisibleColumn, this.GetColumnPositionFromOffset, this._worksheet.GetColumnPosition);
        }

        private bool ScrollRows(SpreadsheetScrollRegion item, Synetors.Controls.Primitives.ScrollInfoAmount scrollAmount, double currentOffset
            ) {
            return this.ScrollItems(item, scrollAmount, currentOffset, this._firstUnfrozenRowIndex, this._worksheet.Workbook.MaxRowCount, this._maxRangeSize.Height,
                this.GetAdjacentVisibleRow, this._worksheet.GetRowPositionFromOffset, this._worksheet.GetRowPosition);
        }
        private void SetActiveCellAndSelection(SpreadsheetCell newActiveCell, bool honorAddToSelection = true) {
            // The new active cell becomes the whole selection, using the range that GetCellRange
            // gives for it.
            SpreadsheetCellRange? range = new SpreadsheetCellRange?(
                this.GetCellRange(newActiveCell.Row, newActiveCell.Column));

            this.SetActiveCellAndSelection(newActiveCell, honorAddToSelection, range);
        }

        #endregion //Scroll helpers

        #endregion //private
    }
}
