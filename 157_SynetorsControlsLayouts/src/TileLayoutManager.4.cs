/*
 * Builds the grid-bag layouts that position tiles in the tile area and maps a tile back to its row
 * or column. GenerateNormalElements dispatches to one of three strategies: a single grid,
 * per-section grids for explicit row/column constraints, or variable-length rows or columns.
 * GenerateMinimizedElements lays out the minimized strip beside the maximized area. Each generator
 * sets a GridBagLayoutManager from the panel's spacing and alignment and the owner's settings,
 * then fills it through a generator enumerator or by adding layout items directly. They update
 * shared state such as _totalRowsDisplayed, _totalColumnsDisplayed, _scrollPosition and
 * _scrollLogicalOffset. GetContainingGridBagLayoutManager and GetCurrenRowColumnHelper read back
 * the managers filled by the last generation pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Synetors.Controls.Layouts.Primitives;

namespace Synetors.Controls.Layouts
{
    internal partial class TileLayoutManager : ILayoutContainer
    {
        #region Other Methods

        #region Generation

        #region GenerateMinimizedElements

        /// <summary>
        /// Lays out the minimized tiles as a strip beside the maximized area, using
        /// GridBagLayoutMinimized. For Left and Right, width always shrinks to fit and height
        /// shrinks only when every minimized tile must be shown; Top, Bottom and any other value do
        /// the reverse. It then adds the strip to the row and column totals already computed for
        /// the display.
        /// </summary>
        private void GenerateMinimizedElements(TileAreaPanel.GenerationCache genCache)
        {
            GridBagLayoutManager layoutManager = this.GridBagLayoutMinimized;

            layoutManager.InterItemSpacingHorizontal =
                this._panel.GetInterTileSpacing(false, TileState.Minimized);
            layoutManager.InterItemSpacingVertical =
                this._panel.GetInterTileSpacing(true, TileState.Minimized);

            int columnCount;
            int rowCount;

            Orientation orientation;

            bool showAllTiles = this._owningManager.MaximizedModeSettingsSafe.ShowAllMinimizedTiles;
            // ShowAllMinimizedTiles switching on resets both scroll values to the start. The
            // generator below starts at _scrollPosition, so an old offset would otherwise leave
            // leading tiles out of a layout meant to show them all.
            if (showAllTiles != this._lastShowAllTiles)
            {
                this._lastShowAllTiles = showAllTiles;
                if (showAllTiles)
                {
                    this._scrollPosition = 0;
                    this._scrollLogicalOffset = 0;
                }
            }

            // Both shrink flags are cleared on every pass because the manager instance is reused.
            // The switch below then sets only the flags its location needs, so a flag set for a
            // previous location does not carry over.
            layoutManager.ShrinkToFitHeight = null;
            layoutManager.ShrinkToFitWidth = null;

            switch (this._maximizedTileLocation)
            {
                case MaximizedTileLocation.Left:
                case MaximizedTileLocation.Right:
                    columnCount = 0;
                    rowCount = 1;
                    orientation = Orientation.Horizontal;

                    if (showAllTiles)
                    {
                        layoutManager.ShrinkToFitHeight = true;
                    }
                    layoutManager.ShrinkToFitWidth = true;
                    break;
                case MaximizedTileLocation.Top:
                case MaximizedTileLocation.Bottom:
                default:
                    columnCount = 1;
                    rowCount = 0;
                    orientation = Orientation.Vertical;
                    if (showAllTiles)
                    {
                        layoutManager.ShrinkToFitWidth = true;
                    }
                    layoutManager.ShrinkToFitHeight = true;
                    break;
            }

            layoutManager.HorizontalContentAlignment =
                this._panel.GetHorizontalTileAreaAlignment();

            layoutManager.VerticalContentAlignment =
              this._panel.GetVerticalTileAreaAlignment();

            // Expanding to fill is tied to the panel alignment: only a Stretch alignment lets the
            // grid grow beyond its measured size in that direction.
            layoutManager.ExpandToFitWidth =
                layoutManager.HorizontalContentAlignment == HorizontalAlignment.Stretch;

            layoutManager.ExpandToFitHeight =
                layoutManager.VerticalContentAlignment == VerticalAlignment.Stretch;

            // Generation walks forward from the current _scrollPosition. The two 1s fill the
            // minimum row and column slots, and columnCount and rowCount fill the slots where
            // GenerateNormalElements passes MaxRows and MaxColumns.
            GridBagLayoutItemDimensionsCollection gridLayoutDimensions =
                this.CalculateAutoLayoutHelper(layoutManager, genCache,
                    new LayoutItemGeneratorEnumerator(this, genCache, false,  this._scrollPosition,
                    orientation, ScrollDirection.Increment),
                    showAllTiles, this._panel.TileAreaSize,
                    1, 1, columnCount, rowCount, orientation);

            this._minimizedTileArea.InitializeCachedSizes(gridLayoutDimensions);

            // Unlike the other generators, this switch adds to the totals already held in the
            // fields rather than replacing them. A side strip adds one column; a top or bottom
            // strip adds one row. The other dimension takes the larger of the strip and the
            // maximized area. Dimension arrays hold one entry more than the count, so RowDims of
            // length 4 means 3 rows.
            switch (this._maximizedTileLocation)
            {
                case MaximizedTileLocation.Left:
                case MaximizedTileLocation.Right:
                    this._totalColumnsDisplayed++;
                    this._totalRowsDisplayed = Math.Max(gridLayoutDimensions.RowDims.Length - 1, this._totalMaximizedRows);
                    break;
                case MaximizedTileLocation.Top:
                case MaximizedTileLocation.Bottom:
                default:
                    this._totalRowsDisplayed++;
                    this._totalColumnsDisplayed = Math.Max(gridLayoutDimensions.ColumnDims.Length - 1, this._totalMaximizedColumns);
                    break;

            }

        }

        #endregion // GenerateMinimizedElements
        #region GenerateNormalElements

        /// <summary>
        /// Chooses the normal-mode strategy. VerticalVariable and HorizontalVariable go to
        /// GenerateNormalVariableElements, and UseExplicitRowColumnOnTile goes to
        /// GenerateNormalExplicitElements; each returns at once. Vertical and Horizontal, and any
        /// value the switch does not list, fall through to the single-grid layout below.
        /// </summary>
        private void GenerateNormalElements(TileAreaPanel.GenerationCache genCache)
        {
            switch (this._tileLayoutOrder)
            {
                case TileLayoutOrder.Vertical:
                case TileLayoutOrder.VerticalVariable:
                    if (this._tileLayoutOrder == TileLayoutOrder.VerticalVariable)
                    {
                        this.GenerateNormalVariableElements(genCache, false);
                        return;
                    }
                    break;
                case TileLayoutOrder.Horizontal:
                case TileLayoutOrder.HorizontalVariable:
                    if (this._tileLayoutOrder == TileLayoutOrder.HorizontalVariable)
                    {
                        this.GenerateNormalVariableElements(genCache, true);
                        return;
                    }
                    break;
                case TileLayoutOrder.UseExplicitRowColumnOnTile:
                    this.GenerateNormalExplicitElements(genCache);
                    return;
            }

            // Only Horizontal generates across rows. Vertical, and any unlisted order that reaches
            // this point, fills down columns.
            Orientation generationOrientation =
                this._tileLayoutOrder == TileLayoutOrder.Horizontal ?
                Orientation.Horizontal :
                Orientation.Vertical;

            // The previous items-per-row/column value is kept before this pass may change
            // _normalModeItemsPerRowColumn, so the old and new values can be compared.
            this._lastNormalModeItemsPerRowColumn = this._normalModeItemsPerRowColumn;
            GridBagLayoutManager layoutManager = this.GridBagLayoutNormal;
            layoutManager.InterItemSpacingHorizontal =
                this._panel.GetInterTileSpacing(false, TileState.Normal);
            layoutManager.InterItemSpacingVertical =
                this._panel.GetInterTileSpacing(true, TileState.Normal);

            GridBagLayoutItemDimensionsCollection gridBagLayoutDims = null;

            // Same reset as in minimized mode: turning ShowAllTiles on returns scrolling to the
            // first item so the full set is generated from the start.
            bool showAllTiles = this._owningManager.NormalModeSettingsSafe.ShowAllTiles;
            if (showAllTiles != this._lastShowAllTiles)
            {
                this._lastShowAllTiles = showAllTiles;
                if (showAllTiles)
                {
                    this._scrollPosition = 0;
                    this._scrollLogicalOffset = 0;
                }
            }

            // When all tiles must show, the grid shrinks in both directions to fit the area.
            // Otherwise the flags are set to null rather than false, leaving shrinking unset.
            if (showAllTiles)
            {
                layoutManager.ShrinkToFitHeight = true;
                layoutManager.ShrinkToFitWidth = true;
            }
            else
            {
                layoutManager.ShrinkToFitHeight = null;
                layoutManager.ShrinkToFitWidth = null;
            }

            layoutManager.HorizontalContentAlignment =
                this._panel.GetHorizontalTileAreaAlignment();

            layoutManager.VerticalContentAlignment =
              this._panel.GetVerticalTileAreaAlignment();

            layoutManager.ExpandToFitWidth =
                layoutManager.HorizontalContentAlignment == HorizontalAlignment.Stretch;

            layoutManager.ExpandToFitHeight =
                layoutManager.VerticalContentAlignment == VerticalAlignment.Stretch;

            layoutManager.LayoutMode = GridBagLayoutManager.GridBagLayoutMode.Normal;


            NormalModeSettings nms = this._owningManager.NormalModeSettingsSafe;

            // Row and column limits come straight from NormalModeSettings, in the order min rows,
            // min columns, max rows, max columns.
            GridBagLayoutItemDimensionsCollection gridLayoutDimensions =
                this.CalculateAutoLayoutHelper(layoutManager, genCache,
                    new LayoutItemGeneratorEnumerator(this, genCache, false, this._scrollPosition,
                    generationOrientation, ScrollDirection.Increment),
                    showAllTiles, this._panel.TileAreaSize,
                    nms.MinRows,
                    nms.MinColumns,
                    nms.MaxRows,
                    nms.MaxColumns,
                    generationOrientation);

            // In Vertical order tiles fill down a column, so columns are the row/columns in view
            // and rows are the items in each. For example, ColumnDims of length 3 and RowDims of
            // length 5 give 2 columns in view with 4 items each.
            if (generationOrientation == Orientation.Vertical)
            {
                this._normalModeRowColumnsInViewActual = gridLayoutDimensions.ColumnDims.Length - 1;
                this._normalModeItemsPerRowColumnActual = gridLayoutDimensions.RowDims.Length - 1;
            }
            else
            {
                this._normalModeRowColumnsInViewActual = gridLayoutDimensions.RowDims.Length - 1;
                this._normalModeItemsPerRowColumnActual = gridLayoutDimensions.ColumnDims.Length - 1;
            }

            // gridBagLayoutDims is still null at this point, so it always takes the dimensions
            // just calculated.
            if (gridBagLayoutDims == null)
            {
                gridBagLayoutDims = gridLayoutDimensions;
            }

            int columns = gridBagLayoutDims.ColumnDims.Length;
            int rows = gridBagLayoutDims.RowDims.Length;

            this._totalColumnsDisplayed = columns - 1;
            this._totalRowsDisplayed = rows - 1;

            int itemsPerRowColumn;
            int allowedRowColumns;

            if (generationOrientation == Orientation.Vertical)
            {
                itemsPerRowColumn = this._totalRowsDisplayed;
                allowedRowColumns = this._totalColumnsDisplayed;

                // When the grid does not stretch and shows more than one column, the last entry of
                // ColumnDims is the grid's total width. If it overruns the area, the last column
                // is only partly visible and is not counted. For example, width 500 with a final
                // offset of 620 and 3 columns leaves 2 allowed.
                if (!layoutManager.ExpandToFitWidth && allowedRowColumns > 1)
                {
                    if (gridBagLayoutDims.ColumnDims[columns - 1] > this._panel.TileAreaSize.Width)
                    {
                        allowedRowColumns--;
                    }
                }
            }
            else
            {
                itemsPerRowColumn = this._totalColumnsDisplayed;
                allowedRowColumns = this._totalRowsDisplayed;

                // Same rule for Horizontal order along the height: a last row that ends past the
                // area height is dropped from the allowed count when the grid does not stretch and
                // more than one row is shown.
                if (!layoutManager.ExpandToFitHeight && allowedRowColumns > 1)
                {
                    if (gridBagLayoutDims.RowDims[rows - 1] > this._panel.TileAreaSize.Height)
                    {
                        allowedRowColumns--;
                    }
                }
            }

            // The in-view counts are taken fresh in four cases: at the start of scrolling, when
            // the last scrollable item was not generated, or when either stored count is not yet
            // valid (below 1). Otherwise, scrolled to the end, the previous item count per
            // row/column is kept so the layout does not jump.
            if (this._scrollLogicalOffset == 0 ||
                this._wasLastScrollableItemGened == false ||
                this._normalModeRowColumnsInView < 1 ||
                this._normalModeItemsPerRowColumn < 1)
            {
                this._normalModeItemsPerRowColumn = itemsPerRowColumn;
                this._normalModeRowColumnsInView = allowedRowColumns;

                // If no valid previous value existed, the new value becomes the previous one, so
                // later comparisons never see a count below 1.
                if (this._lastNormalModeItemsPerRowColumn < 1)
                {
                    this._lastNormalModeItemsPerRowColumn = this._normalModeItemsPerRowColumn;
                }
            }
            else
            {
                // At the end of the scroll range the in-view count can only grow, and it stays one
                // below the allowed count. With 2 in view and 4 allowed it becomes 3; with 3 in
                // view and 4 allowed it stays 3.
                if (allowedRowColumns > this._normalModeRowColumnsInView)
                {
                    this._normalModeRowColumnsInView = allowedRowColumns - 1;
                }
            }
        }

        #endregion //GenerateNormalElements
        #region GenerateNormalExplicitElements

        /// <summary>
        /// Lays out tiles by the row and column each tile carries. With the default size behavior
        /// every tile goes into GridBagLayoutNormal. With the two synchronizing behaviors, tiles
        /// are grouped into sections of overlapping columns (widths) or rows (heights). Each
        /// section gets its own ExplicitRowColumnLayoutItem with its own grid, and those items are
        /// placed in GridBagLayoutNormalModeOverall.
        /// </summary>
        private void GenerateNormalExplicitElements(TileAreaPanel.GenerationCache genCache)
        {
            bool overallLayout = false;
            ExplicitLayoutTileSizeBehavior eb = this._explicitTileSizeBehavior;
            switch (eb)
            {
                case ExplicitLayoutTileSizeBehavior.SynchronizeTileWidthsAcrossRows:
                case ExplicitLayoutTileSizeBehavior.SynchronizeTileHeightsAcrossColumns:
                    overallLayout = true;
                    break;
            }

            double horizontalGap = this._panel.GetInterTileSpacing(false, TileState.Normal);
            double verticalGap = this._panel.GetInterTileSpacing(true, TileState.Normal);

            GridBagLayoutManager layoutManager;
            if (overallLayout)
            {
                layoutManager = this.GridBagLayoutNormalModeOverall;
            }
            else
            {
                layoutManager = this.GridBagLayoutNormal;
            }

            layoutManager.InterItemSpacingHorizontal = horizontalGap;
            layoutManager.InterItemSpacingVertical = verticalGap;

            layoutManager.HorizontalContentAlignment =
                this._panel.GetHorizontalTileAreaAlignment();

            layoutManager.VerticalContentAlignment =
              this._panel.GetVerticalTileAreaAlignment();

            layoutManager.ExpandToFitWidth =
                layoutManager.HorizontalContentAlignment == HorizontalAlignment.Stretch;

            layoutManager.ExpandToFitHeight =
                layoutManager.VerticalContentAlignment == VerticalAlignment.Stretch;

            layoutManager.LayoutMode = GridBagLayoutManager.GridBagLayoutMode.Explicit;

            Primitives.LayoutItemsCollection outerItems = layoutManager.LayoutItems;

            IList items = this.Items;
            int count = items.Count;

            List<IGridBagConstraint>
                sortedExplicitItems = null;
            List<ExplicitRowColumnLayoutItem>
                previousSections = null;

            if (overallLayout)
            {
                sortedExplicitItems = new List<IGridBagConstraint>(count);
                previousSections = new List<ExplicitRowColumnLayoutItem>();
                // Section items from the previous overall layout are collected so that equivalent
                // sections can be reused below instead of recreated.
                if (genCache._previousGridBagLayoutNormalModeOverall != null)
                {
                    LayoutItemsCollection items2 = genCache._previousGridBagLayoutNormalModeOverall.LayoutItems;
                    for (int i = 0; i < items2.Count; i++)
                    {
                        ExplicitRowColumnLayoutItem erc = items2[i] as ExplicitRowColumnLayoutItem;
                        if (erc != null)
                        {
                            previousSections.Add(erc);
                        }
                    }
                }
            }
            // The outer manager is emptied before refilling, so only tiles generated in this pass
            // remain in it.
            outerItems.Clear();

            for (int i = 0; i < count; i++)
            {
                // Null tiles and collapsed tiles get no layout item and no grid cell, and they do
                // not affect the row and column totals.
                XamTile tile = genCache.GenerateElement(i);

                UIElement element = tile as UIElement;
                if (tile == null ||
                    (element != null &&
                     element.Visibility == Visibility.Collapsed))
                {
                    continue;
                }

                object item = this.GetItem(i, false);

                Dock dock = Dock.Right;
                TileLayoutManager.LayoutItem layoutItem = this.InitializeLayoutItem(tile, item, dock);

                // Every placed tile is registered for arranging and counted as in view, whichever
                // grid it ends up in.
                this.AddItemToBeArranged(layoutItem);
                this._itemsInView.Add(layoutItem.ItemInfo);

                this.UpdateGenCacheOnItemAdded(genCache, layoutItem);

                // In synchronized mode tiles are held back for sorting and sectioning. They reach
                // the outer manager only through their section's item.
                if (overallLayout)
                {
                    sortedExplicitItems.Add(layoutItem);
                }
                else
                {
                    outerItems.Add(layoutItem, layoutItem);
                }

                IGridBagConstraint constraint = layoutItem;
                // The totals grow to the furthest extent of any tile. A tile at column 2 spanning
                // 3 columns makes the column total at least 5.
                this._totalColumnsDisplayed = Math.Max(constraint.Column + constraint.ColumnSpan, this._totalColumnsDisplayed);
                this._totalRowsDisplayed = Math.Max(constraint.Row + constraint.RowSpan, this._totalRowsDisplayed);
            }
            // From here on only the synchronized modes with at least one tile continue; the flat
            // layout is already complete.
            if (!(overallLayout && sortedExplicitItems.Count > 0))
            {
                return;
            }

            if (sortedExplicitItems.Count > 1)
            {
                sortedExplicitItems.Sort(new ExplicitLayoutItemComparer(this._explicitTileSizeBehavior));
            }

            // break sorted items into sections
            List<ExplicitRowColumnSection> sections = new List<ExplicitRowColumnSection>();
            int sectionCount = 0;
            int previousEndRowCol = -1;
            int startRowCol;
            int endRowCol;

            // Sections follow rows when heights are synchronized across columns and columns
            // otherwise. count is reused here to hold the item's span, since the item count is no
            // longer needed.
            foreach (IGridBagConstraint loop in sortedExplicitItems)
            {
                if (this._explicitTileSizeBehavior == ExplicitLayoutTileSizeBehavior.SynchronizeTileHeightsAcrossColumns)
                {
                    startRowCol = loop.Row;
                    count = loop.RowSpan;
                }
                else
                {
                    startRowCol = loop.Column;
                    count = loop.ColumnSpan;
                }

                endRowCol = startRowCol + count - 1;

                ExplicitRowColumnSection section = null;
                // An item can overlap an existing section only if it starts at or before the
                // furthest end seen so far. For example, after an item covering 0–1, an item at 1
                // spanning 2 (1–2) joins that section. A later item starting at 3 opens a new
                // section.
                if (startRowCol <= previousEndRowCol)
                {
                    // Sections are searched newest first, and the item joins only the first
                    // section it intersects, even if it touches more than one.
                    for (int i = sectionCount - 1; i >= 0; i--)
                    {
                        if (sections[i].Intersects(startRowCol, endRowCol))
                        {
                            section = sections[i];
                            section.Add(loop, startRowCol, endRowCol);
                            break;
                        }
                    }
                }
                if (section == null)
                {
                    section = new ExplicitRowColumnSection();
                    section._endRowCol = endRowCol;
                    section._startRowCol = startRowCol;
                    section._span = count;
                    section._items.Add(loop);
                    sections.Add(section);
                    sectionCount++;
                }

                // The running end is the maximum over all items, not just the last one, so a short
                // item cannot hide the reach of a longer item before it.
                previousEndRowCol = Math.Max(previousEndRowCol, endRowCol);
            }

            // A previous section item that matches a new section is reused and removed from the
            // list. Each previous item can therefore be matched at most once, and prevCount is
            // kept equal to the list length.
            int prevCount = previousSections.Count;
            foreach (ExplicitRowColumnSection section in sections)
            {
                ExplicitRowColumnLayoutItem erli = null;
                for (int i = 0; i < prevCount; i++)
                {
                    if (previousSections[i].isEquivalent(section))
                    {
                        erli = previousSections[i];
                        previousSections.RemoveAt(i);
                        prevCount--;
                        break;
                    }
                }
                if (erli == null)
                {
                    erli = new ExplicitRowColumnLayoutItem(this, section);
                }
                else
                {
                    // A reused section's grid is invalidated because its tiles and spans may have
                    // changed since it was last measured.
                    erli.GridBagManager.InvalidateLayout();
                }
                // Each section grid copies spacing and alignment from the outer manager, so tiles
                // inside sections match the overall layout.
                GridBagLayoutManager gblm = erli.GridBagManager;
                gblm.InterItemSpacingHorizontal = horizontalGap;
                gblm.InterItemSpacingVertical = verticalGap;

                gblm.HorizontalContentAlignment =
                    layoutManager.HorizontalContentAlignment;

                gblm.VerticalContentAlignment =
                  layoutManager.VerticalContentAlignment;

                gblm.ExpandToFitWidth =
                    layoutManager.HorizontalContentAlignment == HorizontalAlignment.Stretch;

                gblm.ExpandToFitHeight =
                    layoutManager.VerticalContentAlignment == VerticalAlignment.Stretch;

                gblm.LayoutMode = GridBagLayoutManager.GridBagLayoutMode.Explicit;
                // Sizes are calculated before the section item is added to the outer manager that
                // will arrange it.
                erli.CalculateminMaxPreffered();

                outerItems.Add(erli, erli);
            }
        }

        #endregion // GenerateNormalExplicitElements

        #region GenerateNormalVariableElements

        /// <summary>
        /// Performs the layout/generation of tiles when TileLayoutOrder is set to HorizontalVariable or VerticalVariable.
        /// </summary>
        /// <param name="genCache">Generate cache instance. Contains the XamTile cache and tile manager data source information.</param>
        private void GenerateNormalVariableElements(TileAreaPanel.GenerationCache genCache, bool createRows)
        {
            // Lays out tiles as a sequence of row or column items (TileRowColumnLayoutItem), each
            // holding its own grid of tiles; createRows selects rows. _scrollLogicalOffset counts
            // rows or columns, while _scrollPosition indexes items. When scrolled, the code first
            // converts the logical offset into an item position using the previous layout, or by
            // generating rows step by step from its nearest edge.
            GridBagLayoutManager mainLayoutManager = this.GridBagLayoutNormalModeOverall;

            mainLayoutManager.HorizontalContentAlignment =
                this._panel.GetHorizontalTileAreaAlignment();

            mainLayoutManager.VerticalContentAlignment =
              this._panel.GetVerticalTileAreaAlignment();

            mainLayoutManager.ExpandToFitWidth =
                mainLayoutManager.HorizontalContentAlignment == HorizontalAlignment.Stretch;

            mainLayoutManager.ExpandToFitHeight =
                mainLayoutManager.VerticalContentAlignment == VerticalAlignment.Stretch;

            mainLayoutManager.LayoutMode = GridBagLayoutManager.GridBagLayoutMode.Normal;

            bool showAllTiles = this._owningManager.NormalModeSettingsSafe.ShowAllTiles;
            if (showAllTiles)
            {
                mainLayoutManager.ShrinkToFitHeight = true;
                mainLayoutManager.ShrinkToFitWidth = true;
            }
            else
            {
                // Here shrinking is turned off explicitly with false, unlike the null used in
                // GenerateNormalElements.
                mainLayoutManager.ShrinkToFitHeight = false;
                mainLayoutManager.ShrinkToFitWidth = false;
                if (this._scrollLogicalOffset > 0)
                {
                Primitives.LayoutItemsCollection prevItems =
                    genCache._previousGridBagLayoutNormalModeOverall != null ?
                    genCache._previousGridBagLayoutNormalModeOverall.LayoutItems : null;

                if (prevItems != null && prevItems.Count > 0)
                {
                    // The previous overall items are cast directly to TileRowColumnLayoutItem, so
                    // that layout must hold only row/column items.
                    TileRowColumnLayoutItem firstRowCol = (TileRowColumnLayoutItem)prevItems[0];
                    TileRowColumnLayoutItem lastRowCol = (TileRowColumnLayoutItem)prevItems[prevItems.Count - 1];

                    TileLayoutManager.LayoutItem firstNormalLayoutItem = firstRowCol.FirstChildLayoutItem;
                    // A previous first row with no child tile gives no usable scroll position, so
                    // the previous layout is dropped and the target row is not resolved from it.
                    if (firstNormalLayoutItem == null)
                    {
                        genCache._previousGridBagLayoutNormalModeOverall = null;
                    }
                    else if (this._scrollLogicalOffset >= firstRowCol.ScrollOffset &&
                       this._scrollLogicalOffset <= lastRowCol.ScrollOffset)
                    {
                        // When the target offset falls inside the previous layout, its row is
                        // found by index. For example, a first ScrollOffset of 10 and a target of
                        // 12 pick prevItems[2], and scrolling resumes at that row's first item.
                        TileRowColumnLayoutItem rc = (TileRowColumnLayoutItem)prevItems[this._scrollLogicalOffset - firstRowCol.ScrollOffset];
                        this._scrollPosition = rc.GetFirstScrollPosition();
                    }
                    else
                    {
                        int distance;
                        if (this._scrollLogicalOffset < firstRowCol.ScrollOffset)
                        {
                            distance = (firstRowCol.ScrollOffset - this._scrollLogicalOffset);
                        }
                        else
                        {
                            distance = (this._scrollLogicalOffset - lastRowCol.ScrollOffset);
                        }

                        // Estimates how many items lie between the previous layout and the target.
                        // Walking row by row happens only when this is at most the larger of the
                        // average times (rows + 1) and 20. For example, 3 rows away at 4 items
                        // each gives 12, within 24 for 5 previous rows. Otherwise the scroll
                        // position is left as it is.
                        double avgRowColSize = distance * this._variableAvgItemsPerRowColumn;
                        

                        if (avgRowColSize <= Math.Max((this._variableAvgItemsPerRowColumn * (prevItems.Count + 1)), 20))
                        {
                            int scrollOffset;
                            int increment;
                            ScrollDirection direction;
                            int prevScrollPosition;

                            // Walking backward starts from the first previous row's first item;
                            // walking forward starts from the last row's last item.
                            if (this._scrollLogicalOffset < firstRowCol.ScrollOffset)
                            {
                                scrollOffset = firstRowCol.ScrollOffset;
                                increment = -1;
                                direction = ScrollDirection.Decrement;
                                prevScrollPosition = firstRowCol.GetFirstScrollPosition();
                            }
                            else
                            {
                                scrollOffset = lastRowCol.ScrollOffset;
                                increment = 1;
                                direction = ScrollDirection.Increment;
                                prevScrollPosition = lastRowCol.GetLastScrollPosition();
                            }

                            int originalScrollPosition = prevScrollPosition;
                            bool hadValidArrangement = false;
                            // The walk ends when the target row is reached, or when the logical
                            // offset or item position reaches 0, or when the position reaches the
                            // sparse array's ScrollCount.
                            while (scrollOffset != this._scrollLogicalOffset &&
                               scrollOffset > 0 &&
                               prevScrollPosition > 0 &&
                               prevScrollPosition < this._sparseArray.ScrollCount)
                            {
                                // Each step advances one row or column and one item position, then
                                // generates exactly one row or column (limits 1,1,1,1) from that
                                // position.
                                scrollOffset += increment;
                                prevScrollPosition += increment;
                                hadValidArrangement = true;

                                GridBagLayoutItemDimensionsCollection d =
                                    mainLayoutManager.CalculateAutoLayout(
                                    new TileRowColumnGeneratorEnumerator(this, genCache,
                                        createRows,
                                        prevScrollPosition,
                                        scrollOffset,
                                        direction),
                                    createRows ? Orientation.Vertical : Orientation.Horizontal,
                                    false, this._panel.TileAreaSize,
                                    1, 1, 1, 1,
                                    default(Orientation?));

                                this._wasLastScrollableItemGened = false;
                                TileRowColumnLayoutItem rowCol = null;
                                // Only the last row or column produced is needed, so the loop
                                // keeps overwriting rowCol.
                                foreach (TileRowColumnLayoutItem rc in d)
                                {
                                    rowCol = rc;
                                }

                                // If nothing was generated there are no items left in this
                                // direction, so the walk stops early.
                                if (rowCol == null)
                                {
                                    break;
                                }

                                // the scroll position computed for a list could be inaccurate
                                // in lists that have and end. so find out the actual scroll position
                                // of the appended item.
                                if (direction == ScrollDirection.Decrement)
                                {
                                    prevScrollPosition = rowCol.LastScrollPositionGenerated;
                                }
                                else if (scrollOffset != this._scrollLogicalOffset)
                                {
                                    // When walking forwards, the next step starts after the last
                                    // item of the generated row or column.
                                    prevScrollPosition = rowCol.LastScrollPositionGenerated;
                                }

                                // If the position did not move, it is nudged by one in the walk
                                // direction so the next step cannot repeat the same row.
                                if (prevScrollPosition == originalScrollPosition)
                                {
                                    if (direction == ScrollDirection.Increment)
                                    {
                                        ++prevScrollPosition;
                                    }
                                    else
                                    {
                                        --prevScrollPosition;
                                    }
                                }

                                originalScrollPosition = prevScrollPosition;
                            }

                            // This branch runs when the loop body never ran, for example when the
                            // starting offset or position is already 0.
                            if (hadValidArrangement == false)
                            {
                                // revert back to the last valid arrangement
                                prevScrollPosition += increment;
                                scrollOffset += increment;
                            }

                            // The position is clamped into the range 0 to ScrollCount − 1. For
                            // example, 57 with ScrollCount 50 becomes 49.
                            if (prevScrollPosition < 0)
                            {
                                prevScrollPosition = 0;
                            }

                            prevScrollPosition = Math.Min(prevScrollPosition, this._sparseArray.ScrollCount - 1);

                            // Landing on the first item also resets the logical offset to 0, so
                            // both scroll values agree on the first row.
                            if (prevScrollPosition == 0)
                            {
                                scrollOffset = 0;
                            }

                            this._scrollPosition = prevScrollPosition;
                            this._scrollLogicalOffset = scrollOffset;
                        }
                    }
                }
                }
            }

            mainLayoutManager.InterItemSpacingHorizontal =
                this._panel.GetInterTileSpacing(false, TileState.Normal);
            mainLayoutManager.InterItemSpacingVertical =
                this._panel.GetInterTileSpacing(true, TileState.Normal);

            {
                NormalModeSettings nms = this._owningManager.NormalModeSettingsSafe;
                // The main pass generates from the resolved position and offset. Rows vary between
                // MinRows and MaxRows in a single column, or columns vary between MinColumns and
                // MaxColumns in a single row.
                var rcDims =
                    this.CalculateAutoLayoutHelper(mainLayoutManager, genCache,
                        new TileRowColumnGeneratorEnumerator(this, genCache,
                        createRows, this._scrollPosition, this._scrollLogicalOffset,
                        ScrollDirection.Increment),
                        showAllTiles,
                        this._panel.TileAreaSize,
                        createRows ? nms.MinRows : 1,
                        createRows ? 1 : nms.MinColumns,
                        createRows ? nms.MaxRows : 1,
                        createRows ? 1 : nms.MaxColumns,
                        createRows ? Orientation.Horizontal : Orientation.Vertical);

                double lastSize;
                // As in GenerateNormalElements, a last row or column that ends beyond the area is
                // not counted when more than one is shown. Here this applies regardless of the
                // stretch setting. For example, 4 rows whose end offset is 530 in a height of 500
                // count as 3.
                if (createRows)
                {
                    this._totalRowsDisplayed = rcDims.RowDims.Length - 1;
                    if (this._totalRowsDisplayed > 1)
                    {
                        lastSize = rcDims.RowDims[this._totalRowsDisplayed];
                        if (lastSize > this._panel.TileAreaSize.Height)
                        {
                            this._totalRowsDisplayed--;
                        }
                    }
                }
                else
                {
                    this._totalColumnsDisplayed = rcDims.ColumnDims.Length - 1;
                    if (this._totalColumnsDisplayed > 1)
                    {
                        lastSize = rcDims.ColumnDims[this._totalColumnsDisplayed];
                        if (lastSize > this._panel.TileAreaSize.Width)
                        {
                            this._totalColumnsDisplayed--;
                        }
                    }
                }
            }
        }

        #endregion // GenerateNormalVariableElements

        #endregion // Generation

        #region GetContainingGridBagLayoutManager

        /// <summary>
        /// Returns the grid-bag manager whose LayoutItems directly contain the given item, or null
        /// if none does. For tile items in nested layouts, the inner grids of the maximized-area,
        /// row/column or section items are searched first. In the row/column and section cases the
        /// containing item is also returned through sectionContainer; in maximized mode it stays
        /// null. Otherwise the top-level manager is checked.
        /// </summary>
        private GridBagLayoutManager GetContainingGridBagLayoutManager(ILayoutItem layoutItem,
            out ILayoutItem sectionContainer)
        {
            sectionContainer = null;

            GridBagLayoutManager retValue = null;

            if (this._isInMaximizedMode)
            {
                retValue = this.GridBagLayoutMaximizedModeOverall;
                if (retValue != null && layoutItem is LayoutItem)
                {
                    // foreach casts each element, so the overall maximized collection must hold
                    // only TileAreaLayoutItem elements or nulls.
                    foreach (TileAreaLayoutItem loop in retValue.LayoutItems)
                    {
                        if (loop == null)
                        {
                            continue;
                        }

                        if (loop.GridBagManager.LayoutItems.Contains(layoutItem))
                        {
                            return loop.GridBagManager;
                        }
                    }
                }
            }
            else
            {
                switch (this._tileLayoutOrder)
                {
                    case TileLayoutOrder.Vertical:
                        retValue = this.GridBagLayoutNormal;
                        break;
                    case TileLayoutOrder.VerticalVariable:
                        retValue = this.GridBagLayoutNormalModeOverall;

                        if (retValue != null && layoutItem is LayoutItem)
                        {
                            foreach (TileRowColumnLayoutItem loop in retValue.LayoutItems)
                            {
                                if (loop == null)
                                {
                                    continue;
                                }

                                if (loop.GridBagManager.LayoutItems.Contains(layoutItem))
                                {
                                    sectionContainer = loop;
                                    return loop.GridBagManager;
                                }
                            }
                        }
                        break;
                    case TileLayoutOrder.Horizontal:
                        retValue = this.GridBagLayoutNormal;
                        break;
                    case TileLayoutOrder.HorizontalVariable:
                        retValue = this.GridBagLayoutNormalModeOverall;

                        if (retValue != null && layoutItem is LayoutItem)
                        {
                            foreach (TileRowColumnLayoutItem loop in retValue.LayoutItems)
                            {
                                if (loop == null)
                                {
                                    continue;
                                }

                                if (loop.GridBagManager.LayoutItems.Contains(layoutItem))
                                {
                                    sectionContainer = loop;
                                    return loop.GridBagManager;
                                }
                            }
                        }
                        break;
                    case TileLayoutOrder.UseExplicitRowColumnOnTile:
                        // The default size behavior uses the flat GridBagLayoutNormal, matching
                        // how GenerateNormalExplicitElements places tiles when it does not build
                        // sections.
                        if (this._explicitTileSizeBehavior == default(ExplicitLayoutTileSizeBehavior))
                        {
                            retValue = this.GridBagLayoutNormal;
                            break;
                        }

                        retValue = this.GridBagLayoutNormalModeOverall;

                        if (retValue != null && layoutItem is LayoutItem)
                        {
                            foreach (ExplicitRowColumnLayoutItem loop in retValue.LayoutItems)
                            {
                                if (loop == null)
                                {
                                    continue;
                                }

                                if (loop.GridBagManager.LayoutItems.Contains(layoutItem))
                                {
                                    sectionContainer = loop;
                                    return loop.GridBagManager;
                                }
                            }
                        }
                        break;
                }
            }

            // This fallback also covers nested modes when the item is not found in any inner grid,
            // such as a section or row/column item itself.
            if (retValue != null &&
                retValue.LayoutItems.Contains(layoutItem))
            {
                return retValue;
            }

            return null;
        }

        #endregion // GetContainingGridBagLayoutManager

        #region GetCurrenRowColumnHelper

        /// <summary>
        /// Returns the zero-based row (isColumn false) or column (isColumn true) of the item's tile
        /// in the current layout, or -1 when the item has no layout item or cannot be placed. In
        /// maximized mode it adds the offset of the minimized strip or the maximized area. Explicit
        /// order reads the tile's own constraint; variable orders combine the container's slot with
        /// the slot inside it.
        /// </summary>
        private int GetCurrenRowColumnHelper(ItemTileInfo info, bool isColumn)
        {
            TileLayoutManager.LayoutItem li = this.GetLayoutItem(info.Item);
            if (li == null)
            {
                return -1;
            }

            GridBagLayoutManager manager;
            int rcSlot;

            if (this._isInMaximizedMode)
            {
                if (info.IsMaximized)
                {
                    manager = this.GridBagLayoutMaximized;
                    rcSlot = this.GetRowColumnSlot(isColumn, li, manager);

                    if (rcSlot < 0)
                    {
                        return -1;
                    }

                    // With the maximized area on the Right, the minimized strip occupies column 0,
                    // so maximized columns shift by one. With it at the Bottom, rows shift by one.
                    // For example, slot 0 at Right becomes column 1.
                    switch (this._maximizedTileLocation)
                    {
                        case MaximizedTileLocation.Right:
                            if (isColumn)
                            {
                                return rcSlot + 1;
                            }
                            break;
                        case MaximizedTileLocation.Bottom:
                            if (!isColumn)
                            {
                                return rcSlot + 1;
                            }
                            break;
                    }
                    return rcSlot;
                }

                // For a minimized tile the slot is its index in the strip's item list. On the Left
                // side its column is offset by the maximized columns: index 0 with 3 maximized
                // columns gives column 3. On the Right its column is 0. Top and Bottom behave the
                // same way for rows.
                manager = this.GridBagLayoutMinimized;
                rcSlot = manager.LayoutItems.IndexOf(li);
                if (rcSlot < 0)
                {
                    return -1;
                }

                switch (this._maximizedTileLocation)
                {
                    case MaximizedTileLocation.Left:
                        if (isColumn)
                        {
                            rcSlot += this._totalMaximizedColumns;
                        }
                        break;
                    case MaximizedTileLocation.Right:
                        if (isColumn)
                        {
                            return 0;
                        }
                        break;
                    case MaximizedTileLocation.Top:
                        if (!isColumn)
                        {
                            rcSlot += this._totalMaximizedRows;
                        }
                        break;
                    case MaximizedTileLocation.Bottom:
                        if (!isColumn)
                        {
                            return 0;
                        }
                        break;
                }
                return rcSlot;
            }

            // Explicit order returns the row or column stored on the tile's constraint, without
            // consulting any grid.
            if (this._tileLayoutOrder == TileLayoutOrder.UseExplicitRowColumnOnTile)
            {
                IGridBagConstraint constraint = li;
                if (!isColumn)
                {
                    return constraint.Row;
                }
                else
                {
                    return constraint.Column;
                }
            }

            ILayoutItem containingGridRowColumn;

            manager = this.GetContainingGridBagLayoutManager(li, out containingGridRowColumn);

            if (manager == null)
            {
                return -1;
            }

            manager.GetLayoutItemDimensions(this, manager);

            // In VerticalVariable order the column is the slot of the containing column item in
            // the overall grid, and the row comes from the inner grid. HorizontalVariable swaps
            // these.
            TileRowColumnLayoutItem l = containingGridRowColumn as TileRowColumnLayoutItem;
            if (l != null)
            {
                switch (this._tileLayoutOrder)
                {
                    case TileLayoutOrder.VerticalVariable:
                        if (isColumn)
                        {
                            return GetRowColumnSlot(isColumn, l, this.GridBagLayoutNormalModeOverall);
                        }
                        break;
                    case TileLayoutOrder.HorizontalVariable:
                        if (!isColumn)
                        {
                            return GetRowColumnSlot(isColumn, l, this.GridBagLayoutNormalModeOverall);
                        }
                        break;
                }
            }
            return GetRowColumnSlot(isColumn, li, manager);
        }

        #endregion // GetCurrenRowColumnHelper

        #region GetItemConstraints

        /// <summary>
        /// Returns the constraints for a tile, using _lastTile as a one-entry cache. Repeated calls
        /// for the same tile return the stored constraints without asking the panel. Default
        /// constraints for a state are fetched again only when the tile's state differs from the
        /// last one seen.
        /// </summary>
        private ITileConstraints GetItemConstraints(XamTile tile)
        {
            if (this._lastTile != tile)
            {
                this._lastTile = tile;
                TileState state = tile.State;

                if (!this._lastElementState.HasValue ||
                    state != this._lastElementState.Value)
                {
                    this._lastElementState = state;
                    this._lastElementDefaultConstraints =
                        this._panel.GetDefaultConstraints(state);
                }

                this._lastElementConstraints =
                    this._panel.GetContainerConstraints(tile, state);
            }
            return this._lastElementConstraints;
        }
        #endregion // GetItemConstraints

        #endregion // Other Methods
    }
}
