/*
 * Lays out one pivot row as a strip of row-header cells followed by the data cells that fit in the
 * viewport. Measure first renders the header chain, starting at the row's leaf header cell and
 * climbing through its parents until it reaches one already claimed by another row, and widens the
 * shared row-panel columns to fit. It then renders data cells from the first horizontally scrolled
 * column until the available width is filled. Arrange places header cells at the layout's column
 * offsets and data cells left to right after the row-header area. The two private lists filled in
 * measure carry the cells into arrange, so arrange relies on a preceding measure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;

using Synetors.Controls.Grids.Primitives;
using Synetors.Collections;

namespace Synetors.Controls.Grids
{
	public class PivotHeaderAndDataCellsPanel : PivotCellsPanel
	{
        public PivotHeaderAndDataCellsPanel()
        {
        }
        #region Base class overrides

        #region Arrange/Measure Overrides

        /// <summary>
        /// Arranges the rows cells.
        /// </summary>
        /// <param name="finalSize">The size available from the ArrangeCols method.</param>
        /// <returns>The final size of the row.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            // The base arrange runs first; its result is discarded and finalSize is returned
            // instead.
            base.ArrangeOverride(finalSize);

            if (this.Row == null)
            {
                return new Size(0, 0);
            }

            //if we have HorizontalScrollbar we must take the width of the partial visible cell
            //and then arrange the next cell depending on this value
            ScrollBar horizontalScrollBar = this.ScrollInfo.HorizontalScrollBar;

            // Stays zero unless a horizontal scroll bar is visible, so data cells then start
            // exactly at the right edge of the row-header area.
            double partialyVisibleCellWidth = 0;

            if (horizontalScrollBar != null && horizontalScrollBar.Visibility == Visibility.Visible)
            {
                double theHrizontalScrollBarValue = horizontalScrollBar.Value;
                // The scroll value is in column units, and its fractional part is the share of the
                // first column scrolled out of view; a value of 3.25 gives 0.25.
                double scrollValue = theHrizontalScrollBarValue - (int)theHrizontalScrollBarValue;

                // The search starts at the column the layout maps the scroll value to and skips
                // zero-width columns, so the fraction applies to the first column that has width;
                // a width of 80 with 0.25 hides 20 pixels.
                for (int i = this.GridLayout.GetRealColumnStartIndex(theHrizontalScrollBarValue); i < this.Grid.DataColumns.Count; i++)
                {
                    if (this.Grid.DataColumns[i].ColumnWidth > 0)
                    {
                        partialyVisibleCellWidth = this.Grid.DataColumns[i].ColumnWidth * scrollValue;
                        break;
                    }
                }
            }

            double widthForColumn = 0;
            // Each header cell gets a z-index one lower than the previous one (0, -1, -2...). The
            // leaf, stored first, therefore sits above its parents, and data cells are set to -2.
            int topPanelHeaderZIndex = 0;

            foreach (PivotHeaderCell cell in _headerCells)
            {
                if (cell.Control != null)
                {                 
						Panel.SetZIndex((UIElement)cell.Control, topPanelHeaderZIndex);                   	

                    topPanelHeaderZIndex--;
                    List<PivotRowBase> rows = new List<PivotRowBase>();

                    // The height is computed for this row alone, and its out value is used as the
                    // top of the arrange rectangle.
                    rows.Add(this.Row);

                    bool ignoreMinMax;

                    double layoutedWidth = cell.GetWidth(null, out ignoreMinMax);

                    double height;

                    double layoutedHeight = cell.GetHeight(rows, out ignoreMinMax, out height);


                    // The horizontal position comes from the layout's per-column offset table,
                    // indexed by the header column, not from a running sum.
                    widthForColumn = this.GridLayout.RowHeaderColumnOffset[cell.Column.Index];


                    Point point = new Point(widthForColumn, height);
                    Rect rectangle = new Rect(point, new Size(layoutedWidth, layoutedHeight));

                    cell.Control.Arrange(rectangle);
                }
            }

            // Data cells start after the row-header area, pulled left by the hidden part of a
            // partly scrolled column. For example, a 300-wide header area with 20 hidden puts the
            // first cell at x = 280.
            widthForColumn = this.GridLayout.RowsHeaderAreaWidth - partialyVisibleCellWidth;

            foreach (PivotCell cell in _dataCells)
            {
                if (cell.Control != null)
                {
                    Point point = new Point(widthForColumn, 0);
                    // The width is the column's internal width and the height is the row's, and
                    // the running x advances by that same width, so cells abut without gaps.
                    Rect rectangle = new Rect(point, new Size(cell.Column.ColumnWidthInternal, cell.Row.Height));

                    cell.Control.Arrange(rectangle);
					
					Panel.SetZIndex((UIElement)cell.Control, -2);

                    widthForColumn = widthForColumn + cell.Column.ColumnWidthInternal;
                }
            }

            return finalSize;
        }

        /// <summary>
        /// Measures the Cells of a row.
        /// </summary>
        /// <param name="availableSize">The available size from the MeasureCols</param>
        /// <returns>The Size of all cells available to render</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.Row == null)
            {
                return new Size(0, 0);
            }

            Size measuredSize;

            double allMeasuredWidth = 0;
            double maxHeight = 0;
            ScrollBar horizontalScrollBar = this.ScrollInfo.HorizontalScrollBar;
            // Without a horizontal scroll bar, data cells start at column 0.
            int startLineIndex = horizontalScrollBar != null ? this.GridLayout.GetRealColumnStartIndex(horizontalScrollBar.Value) : 0;

            // A snapshot of the previous pass's visible cells is taken before the list is cleared,
            // so ThrowOutUnusedCells can compare it against the cells rendered again.
            List<PivotCellBase> cells = new List<PivotCellBase>(this.VisibleCells);

            this.VisibleCells.Clear();
            // _dataCells is rebuilt on every measure, while _headerCells is rebuilt only in one
            // branch of MeasureHeaderCells.
            this._dataCells.Clear();

            // Header cells are measured first and also added to VisibleCells, and their height
            // seeds the row height.
            Size headerMeasureSize = this.MeasureHeaderCells(availableSize);

            maxHeight = headerMeasureSize.Height;

            PivotDataRow pivotDataRow = this.DataRow;

            int dataCellsCount = pivotDataRow.Cells.Count;

            double rowHeadersWidth = this.GridLayout.RowsHeaderAreaWidth;

            // This is the width left for data cells after reserving the row-header area; if it is
            // not positive, the loop below does not run.
            double totalAvailableWidth = availableSize.Width - rowHeadersWidth;

            //we must render the visible Cells
            while (allMeasuredWidth < totalAvailableWidth && startLineIndex < dataCellsCount)
            {
                PivotCell pivotCell = pivotDataRow.Cells[startLineIndex];

                // A hidden cell is skipped only when the previous entry in GridLayout.Columns is
                // also hidden. A hidden cell at index 0, or one after a visible column, is still
                // rendered.
                if (pivotCell.DataColumn.IsVisible == false && startLineIndex > 0)
                {
                    PivotDataColumn dataColumn = this.GridLayout.Columns[startLineIndex - 1];

                    // check for one more time is the column invisible and increment the cell index 
                    if (dataColumn.IsVisible == false)
                    {
                        startLineIndex++;
                        continue;
                    }                    
                }

                // A user-set row height and an explicitly set column width cap the measure;
                // otherwise the full available size is offered.
                double cellAvailableHeight = pivotCell.Row.IsHeightSetFromUser ? pivotCell.Row.Height : availableSize.Height;
                double cellAvailableWidth = pivotCell.Column.IsColumnWidthSetFrom ? pivotCell.Column.ColumnWidthInternal : availableSize.Width;

                measuredSize = this.RenderCell(pivotCell, cellAvailableWidth, cellAvailableHeight);

                if (maxHeight < measuredSize.Height)
                {
                    maxHeight = measuredSize.Height;
                }

                // Content wider than the column is recorded in MaxColumnWidthFromDataCell;
                // ColumnWidthInternal itself is not changed here.
                if (pivotCell.Column.ColumnWidthInternal < measuredSize.Width)
                {
                    pivotCell.Column.MaxColumnWidthFromDataCell = measuredSize.Width;
                }

                this.VisibleCells.Add(pivotCell);
                _dataCells.Add(pivotCell);

                // For the first counted cell, only its visible part counts toward the filled
                // width. A scroll value of 3.25 with width 80 counts 80 × 0.75 = 60.
                if (allMeasuredWidth == 0 && horizontalScrollBar != null)
                {
                    double partialyVisibleCellWidth = horizontalScrollBar.Value - (int)horizontalScrollBar.Value;

                    if (partialyVisibleCellWidth == 0)
                    {
                        allMeasuredWidth += pivotCell.Column.ColumnWidthInternal;
                    }
                    else
                    {
                        double currentWidth = pivotCell.Column.ColumnWidthInternal * (1 - partialyVisibleCellWidth);
                        allMeasuredWidth += currentWidth;
                    }
                }
                else
                {
                    allMeasuredWidth += pivotCell.Column.ColumnWidthInternal;
                }

                startLineIndex++;
            }

            this.ThrowOutUnusedCells(cells);

            // The returned width is the header area plus the data cells, and both width and height
            // are clamped to the available size. The clamped height is also stored on the row.
            double totalWidth = allMeasuredWidth + rowHeadersWidth;

            if (totalWidth > availableSize.Width)
            {
                totalWidth = availableSize.Width;
            }

            if (maxHeight > availableSize.Height)
            {
                maxHeight = availableSize.Height;
            }

            this.Row.HeightInternal = maxHeight;

            return new Size(totalWidth, maxHeight);
        }

        #endregion // Arrange/Measure Overrides

        #region ReleaseCells

        /// <summary>
        /// Releases the <see cref="PivotGridCellBase"/> instances back into cache.
        /// </summary>
        public override void ReleaseCells()
        {
            // Header and data cells alike are handed back through ReleaseCell, and the list is
            // emptied afterwards.
            foreach (PivotCellBase cell in this.VisibleCells)
            {
                this.ReleaseCell(cell as PivotGridCellBase);
            }

            this.VisibleCells.Clear();
        }
        #endregion // ReleaseCells
        #endregion // Base class overrides

        #region Measure methods
        /// <summary>
        /// _headerCells persists across measures. When the chain is not rebuilt, this list is
        /// rendered again as it stands.
        /// </summary>
        private List<PivotHeaderCell> _headerCells = new List<PivotHeaderCell>();
        private List<PivotCell> _dataCells = new List<PivotCell>();
        
        #region MeasureHeaderCells

        /// <summary>
        /// Gets the available size of the headers cell.
        /// </summary>
        /// <param name="availableSize">The size from the grid.</param>
        /// <returns>The size available form the cells.</returns>
        private Size MeasureHeaderCells(Size availableSize)
        {
            double width = 0;
            double height = 0;

            // The header chain starts at the data row's leaf header cell.
            PivotHeaderCell cell = this.DataRow.LeafHeaderCell;

            int tmp;
            // If the leaf is already recorded in RowCreatedHeaderCell, nothing is rendered. The
            // method reports the row-header area width with a fixed height of 25.
            if (this.GridLayout.RowCreatedHeaderCell.TryGetValue(cell, out tmp))
            {
                return new Size(this.GridLayout.RowsHeaderAreaWidth, 25);
            }

            // When IsBlockRowsMeasure is false, the header cells kept from the last walk are
            // rendered again and no column widths change. The chain is walked and rebuilt only
            // when it is true.
            if (((GroupingGridLayout)this.GridLayout).IsBlockRowsMeasure == false)
            {
                foreach (PivotHeaderCell c in _headerCells)
                {
                    double cWidth = availableSize.Width;
                    if (this.GridLayout.PrivateColumnsForRowPanel[c.Column.Index].IsColumnWidthSetFrom)
                    {
                        cWidth = this.GridLayout.PrivateColumnsForRowPanel[c.Column.Index].ColumnWidthInternal;
                    }

                    Size cellSize = this.RenderCell(c, cWidth, availableSize.Height);

                    width += cellSize.Width;

                    if (cellSize.Height > height)
                    {
                        height = cellSize.Height;
                    }

                    this.VisibleCells.Add(c);
                }

                return new Size(width, height);
            }

            _headerCells.Clear();

            while (cell != null)
            {
                double ColumnAvailableWidth = availableSize.Width;
                if (this.GridLayout.PrivateColumnsForRowPanel[cell.Column.Index].IsColumnWidthSetFrom)
                {
                    ColumnAvailableWidth = this.GridLayout.PrivateColumnsForRowPanel[cell.Column.Index].ColumnWidthInternal;
                }

                Size CellSize = this.RenderCell(cell, ColumnAvailableWidth, availableSize.Height);

                // Only cells spanning a single row can raise the height, so a tall multi-row
                // header does not stretch this row.
                if (CellSize.Height > height)
                {
                    if (cell.RowSpan == 1)
                    {
                        height = CellSize.Height;
                    }
                }
				width += CellSize.Width;

                this.VisibleCells.Add(cell);
                _headerCells.Add(cell);

                // In compact layout each rendered cell is recorded as claimed, so a later measure
                // that starts at the same cell takes the early return above.
                if (this.GridLayout.Grid.AllowCompactLayout)
                {
                    this.GridLayout.RowCreatedHeaderCell[cell] = 1;
                }

                // A single-column cell widens its own column to the content width; columns only
                // grow here, never shrink.
                if (cell.ColumnSpan == 1)
                {
                    if (this.GridLayout.PrivateColumnsForRowPanel[cell.Column.Index].ColumnWidthInternal < CellSize.Width)
                    {
                        this.GridLayout.PrivateColumnsForRowPanel[cell.Column.Index].ColumnWidthInternal = CellSize.Width;
                    }
                }
                else
                {
                    double allColumnSpan = 0;

                    int startColSpanIndex = cell.Column.Index;
                    int endColSpanIndex = startColSpanIndex + cell.ColumnSpan;

                    for (; startColSpanIndex < endColSpanIndex; startColSpanIndex++)
                    {
                        allColumnSpan += this.GridLayout.PrivateColumnsForRowPanel[startColSpanIndex].ColumnWidthInternal;
                    }

                    startColSpanIndex = cell.Column.Index;

                    // When a spanning cell is wider than its spanned columns combined, the
                    // shortfall is added to those columns.
                    if (allColumnSpan < CellSize.Width)
                    {
                        double delta = (CellSize.Width - allColumnSpan);
                        // In compact layout the whole shortfall goes to the last spanned column.
                        // Spanned widths of 40 and 60 with content 130 give delta 30, so the last
                        // column becomes 90.
                        if (this.Grid.AllowCompactLayout != false)
                        {
                            this.GridLayout.PrivateColumnsForRowPanel[endColSpanIndex - 1].ColumnWidthInternal = this.GridLayout.PrivateColumnsForRowPanel[endColSpanIndex - 1].ColumnWidthInternal + delta;
                        }
                        else
                        {
                            // Otherwise each spanned column is scaled by its share: 40/100 × 130 =
                            // 52 and 60/100 × 130 = 78. If all spanned widths are zero, the
                            // content is split evenly, 65 each for a span of 2.
                            while (startColSpanIndex < endColSpanIndex)
                            {
                                double newWidth;
                                if (allColumnSpan == 0)
                                {
                                    newWidth = ((1d / cell.ColumnSpan) * CellSize.Width);
                                    this.GridLayout.PrivateColumnsForRowPanel[startColSpanIndex].ColumnWidthInternal = newWidth;
                                }
                                else
                                {
                                    var colSize = this.GridLayout.PrivateColumnsForRowPanel[startColSpanIndex].ColumnWidthInternal;
                                    newWidth = (colSize / allColumnSpan) * CellSize.Width;
                                    this.GridLayout.PrivateColumnsForRowPanel[startColSpanIndex].ColumnWidthInternal = newWidth;
                                }

                                startColSpanIndex++;
                            }
                        }
                    }
                }

                // The walk moves up to the parent header cell.
                cell = cell.ParentCellInternal;

                if (cell != null)
                {
                    // The walk stops at a parent another row already claimed, so each parent is
                    // rendered only by the first row that reaches it; otherwise this row claims
                    // the parent.
                    if (this.GridLayout.RowCreatedHeaderCell.TryGetValue(cell, out tmp))
                    {
                        break;
                    }

                    this.GridLayout.RowCreatedHeaderCell.Add(cell, 1);

                    // If the parent's control belongs to another panel, the parent is removed from
                    // that panel's visible cells and released from it, so this panel can render it
                    // on the next iteration.
                    if (cell.Control != null && cell.Control.OwnerPanel != this)
                    {
                        (cell.Control.OwnerPanel as PivotCellsPanel).VisibleCells.Remove(cell);
                        Synetors.RecyclingManager.Manager.ReleaseElement(cell, cell.Control.OwnerPanel);
                    }
                }

            }

            // The width is the sum of the rendered header widths, and the height is that of the
            // tallest single-row header.
            return new Size(width, height);
        }
        #endregion // MeasureHeaderCells
        #endregion //Measure methods
    
    
	}
}
