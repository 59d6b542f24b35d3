/*
 * Measures and arranges the data cells of one pivot row, showing only the columns that fit across
 * from the current horizontal scroll position. MeasureOverride finds the first column from the
 * scroll bar value. It then renders cells until the available width is filled, rebuilds
 * VisibleCells and passes the cells it no longer shows to ThrowOutUnusedCells. ArrangeOverride
 * lays out that same VisibleCells list from left to right, so it depends on a measure pass having
 * run first. Both methods use the fractional part of the scroll value, which lets the first column
 * sit partly scrolled out of view.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace Synetors.Controls.Grids
{
    /// <summary>
    /// Provides logic for measure and arrange <see cref="PivotCell"/> controls.
    /// </summary>
    public class PivotDataCellsPanel : PivotCellsPanel
    {
        #region Properties

        /// <summary>
        /// Extra horizontal shift added to the start position of every arranged cell, after the
        /// partial-scroll offset has been subtracted.
        /// </summary>
        internal double LeftOffset { get; set; }

        #endregion

        #region Overrides

        #region ArrangeOverride
        protected override Size ArrangeOverride(Size finalSize)
        {
            base.ArrangeOverride(finalSize);
            if (Row == null)
            {
                return new Size(0, 0);
            }

            var hsb = ScrollInfo.HorizontalScrollBar;
            double gridArrangeOffset = 0;
            if (hsb != null && hsb.Visibility == System.Windows.Visibility.Visible)
            {
                double scrollValue = hsb.Value;
                // Fractional part of the scroll value, the share of the first column scrolled out
                // of view; a value of 3.25 gives 0.25.
                double reisdual = scrollValue - (int)scrollValue;
                
                // The offset uses the first column from the scroll start index that has a positive
                // width, so zero-width columns do not absorb the partial scroll; a width of 80 and
                // a fraction of 0.25 shift the cells 20 to the left.
                for (int i = GridLayout.GetRealColumnStartIndex(scrollValue); i < Grid.DataColumns.Count; i++)
                {
                    if (Grid.DataColumns[i].ColumnWidth > 0)
                    {
                        gridArrangeOffset = Grid.DataColumns[i].ColumnWidth * reisdual;
                        break;
                    }
                }
            }
            double left = -gridArrangeOffset + LeftOffset;
            foreach (PivotCell cell in VisibleCells)
            {
                // Cells without a control add no width, so the cells after them move left into
                // their place.
                if (cell.Control != null)
                {
                    Point point = new Point(left, 0);
                    Rect rect = new Rect(point, new Size(cell.Column.ColumnWidthInternal, cell.Row.Height));
                    cell.Control.Arrange(rect);
                    Panel.SetZIndex(cell.Control, 0);
                    left += cell.Column.ColumnWidthInternal;
                }
            }

            return finalSize;
        }
        #endregion

        #region MeasureOverride
        /// <summary>
        /// Walks the row's cells from the scrolled-to column, rendering each one and summing widths
        /// until the available width is covered or the cells run out; returns that width and the
        /// tallest rendered height.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (Row == null)
            {
                return new Size(0, 0);
            }

            Size cellSize;
            double heightMeasure = 0, widthMeasure = 0;
            var hsb = ScrollInfo.HorizontalScrollBar;
            int startIndex = hsb != null ? GridLayout.GetRealColumnStartIndex(hsb.Value) : 0;

            // The previous cells are copied before the list is cleared, so ThrowOutUnusedCells can
            // release those that are not added again below.
            var oldVisibleCells = new List<PivotCellBase>(VisibleCells);
            VisibleCells.Clear();

            int dataColumnsCount = DataRow.Cells.Count;
            while (widthMeasure < availableSize.Width && startIndex < dataColumnsCount)
            {
                var cell = DataRow.Cells[startIndex];
                // A hidden column is skipped only when the column before it is also hidden, so the
                // first hidden column of a run, and a hidden column at index 0, is still measured.
                if (!cell.DataColumn.IsVisible && startIndex > 0)
                {
                    PivotDataColumn prevColumn = GridLayout.Columns[startIndex - 1];
                    if (!prevColumn.IsVisible)
                    {
                        startIndex++;
                        continue;
                    }
                }
                // A user-set row height and a set column width constrain rendering; otherwise the
                // cell is offered the whole available height or width.
                double height = cell.Row.IsHeightSetFromUser ? cell.Row.Height : availableSize.Height;
                double width = cell.Column.IsColumnWidthSetFrom ? cell.Column.ColumnWidthInternal : availableSize.Width;
                cellSize = RenderCell(cell, width, height);
                if (heightMeasure < cellSize.Height)
                {
                    heightMeasure = cellSize.Height;
                }
                // A cell wider than its column reports its width through
                // MaxColumnWidthFromDataCell instead of widening the column here.
                if (cell.Column.ColumnWidthInternal < cellSize.Width)
                {
                    cell.Column.MaxColumnWidthFromDataCell = cellSize.Width;
                }
                VisibleCells.Add(cell);

                // Only the first cell is shortened by the scrolled-off fraction: a width of 100 at
                // scroll value 2.4 counts 60, which can let one more column in.
                if (widthMeasure == 0 && hsb != null)
                {
                    double residual = hsb.Value - (int)hsb.Value;
                    if (residual == 0)
                    {
                        widthMeasure += cell.Column.ColumnWidthInternal;
                    }
                    else
                    {
                        double val = cell.Column.ColumnWidthInternal * (1 - residual);
                        widthMeasure += val;
                    }
                }
                else
                {
                    widthMeasure += cell.Column.ColumnWidthInternal;
                }
                startIndex++;
            }
            ThrowOutUnusedCells(oldVisibleCells);
            // The row's measured height becomes the tallest cell's height, or 0 when no cell was
            // measured.
            Row.HeightInternal = heightMeasure;
            return new Size(widthMeasure, heightMeasure);
        }
        #endregion

        #region ReleaseCells
        /// <summary>
        /// Releases every visible cell and empties the list, so the next measure starts with
        /// nothing left to throw out.
        /// </summary>
        public override void ReleaseCells()
        {
            foreach (PivotCellBase cell in VisibleCells)
            {
                ReleaseCell(cell);
            }
            VisibleCells.Clear();
        }
        #endregion

        #endregion

    }
}
