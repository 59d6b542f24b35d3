/*
 * Positions the rows-area items of an ItemsControl so each lines up with the row-header column it
 * belongs to. Only children whose items are rows but not row groups take part, each paired with a
 * column picked through the row axis MaxDepthAxis array. Measure sizes each such child and widens
 * its shared row-panel column to fit. Arrange then builds a table of column left offsets from
 * those widths and places each child at its column's offset. Both passes fall back early while
 * there is no layout, result or state, or while there are more children than MaxDepthAxis entries.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Synetors.Collections;
using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Grouping;
using Synetors.Olap;
using System.Linq;

namespace Synetors.Controls.Grids.Primitives
{
    /// <summary>
    /// Represents and element used by the associated XamPivotGrid during rows area arrange rendering.
    /// </summary>
    public class RowHeaderAlignPanel : Panel
    {
        /// <summary>
        /// GridLayout must be assigned before layout; while it is null, both passes take their
        /// fallback.
        /// </summary>
        internal PivotGridLayout GridLayout { get; set; }

        internal GroupingFlatDataSource.DataSourceState DataSourceState
        {
            get
            {
                // This is a direct cast: a null state passes through as null, while a state of
                // another type throws an InvalidCastException.
                return (GroupingFlatDataSource.DataSourceState)this.GridLayout.Grid.DataSourceState;
            }
        }
        
        /// <summary>
        /// Maps a row-panel column index to its left x offset; it is rebuilt on every arrange.
        /// </summary>
        internal Dictionary<int, double> ColumnOffset = new Dictionary<int, double>();
        
        private void CreateColumnOffset()
        {
            this.ColumnOffset.Clear();

            double widthForColumn = 0;
            int i = 0;
            Size groupColumnSize = new Size(0, 0);
            // The shifted column is normally the first MaxDepthAxis entry; with row groups and at
            // least two entries, it is the second.
            var maxDepthColumnIndex = this.GridLayout.Result.RowAxis.MaxDepthAxis.Length > 0 ? this.GridLayout.Result.RowAxis.MaxDepthAxis[0] : 0;

            if (this.GridLayout.Grid.DataSourceState != null && this.DataSourceState.RowsGroups.Count > 0 && this.GridLayout.Result.RowAxis.MaxDepthAxis.Length > 1)
            {
                maxDepthColumnIndex = this.GridLayout.Result.RowAxis.MaxDepthAxis[1];
            }

            foreach (PivotHeaderColumn column in this.GridLayout.PrivateColumnsForRowPanel)
            {
                if (i == maxDepthColumnIndex)
                {
                    // At that column the running offset is pulled back by groupColumnSize.Width,
                    // which stays zero here, and by the left margin. This matches the margin that
                    // measure adds to that column's width. With widths 100 and 150 and a margin of
                    // 10, column 2 starts at 250 - 10 = 240.
                    widthForColumn = widthForColumn - groupColumnSize.Width - this.Margin.Left;
                }

                this.ColumnOffset[i] = widthForColumn;

                widthForColumn += column.ColumnWidthInternal;
                i++;
            }
        }

        /// <summary>
        /// Arranges the elements of the rows area.
        /// </summary>
        /// <param name="finalSize">The size of the area.</param>
        /// <returns>The finalize size of the area.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            //// The GridLayout.Result can be null here because we can try to Arrange the control
            //// before it has initiated the layout request
            if (this.GridLayout == null ||
                this.GridLayout.Result == null ||
                this.Children.Count > this.GridLayout.Result.RowAxis.MaxDepthAxis.Length ||
                this.DataSourceState == null)
            {
                return finalSize;
            }

            this.CreateColumnOffset();

            double widthForColumn = 0;

            int columnIndex = 0;

            // Without row groups the first child goes to column 0 and later ones to
            // MaxDepthAxis[columnIndex - 1]; with row groups the first child already maps to
            // MaxDepthAxis[0].
            if (this.GridLayout.Grid.DataSourceState != null && this.DataSourceState.RowsGroups.Count > 0)
            {
                columnIndex = 1;
            }

            // Children whose items are not in this list are neither measured nor arranged by this
            // panel.
            var refreshItems = this.DataSourceState.Rows.Except(this.DataSourceState.RowsGroups).ToList();

            ItemsControl owner = ItemsControl.GetItemsOwner(this);

            foreach (UIElement element in this.Children)
            {
                IAreaItemViewModel dataContext = owner.ItemContainerGenerator.ItemFromContainer(element) as IAreaItemViewModel;

                if (dataContext != null && refreshItems.Contains(dataContext))
                {
                    int columnIndexByDepth = (columnIndex == 0) ? 0 : this.GridLayout.Result.RowAxis.MaxDepthAxis[columnIndex - 1];

                    double elementWidth = element.DesiredSize.Width;

                    widthForColumn = this.ColumnOffset[columnIndexByDepth];

                    // Each element gets the full panel height and the width it asked for during
                    // measure.
                    Rect rectangle = new Rect(widthForColumn, 0, elementWidth,
                        finalSize.Height);

                    widthForColumn = widthForColumn + elementWidth;

                    element.Arrange(rectangle);

                    columnIndex++;
                }
            }


            return finalSize;
        }

        /// <summary>
        /// Measures the area of the rows area.
        /// </summary>
        /// <param name="availableSize">The available size from the grid.</param>
        /// <returns>The size of the area of the rows.</returns>
        protected override Size MeasureOverride(Size availableSize)
        {
            if (this.GridLayout == null ||
                this.GridLayout.Result == null ||
                this.Children.Count > this.GridLayout.Result.RowAxis.MaxDepthAxis.Length ||
                this.DataSourceState == null)
            {
                return base.MeasureOverride(availableSize);
            }

            Size groupColumnSize = new Size(0, 0);
            int columnIndex = 0;
            double height = 0;
            double width = 0;

            int maxDepthColumnIndex = 0;

            // With row groups, the max-depth column that arrange shifts left receives the extra
            // left-margin allowance, and child matching starts at the second entry.
            if (this.GridLayout.Grid.DataSourceState != null && this.DataSourceState.RowsGroups.Count > 0 && this.GridLayout.Result.RowAxis.MaxDepthAxis.Length > 0)
            {
                maxDepthColumnIndex = this.GridLayout.Result.RowAxis.MaxDepthAxis[this.GridLayout.Result.RowAxis.MaxDepthAxis.Length > 1 ? 1 : 0];
                columnIndex = 1;
            }

            var refreshItems = this.DataSourceState.Rows.Except(this.DataSourceState.RowsGroups).ToList();

            ItemsControl owner = ItemsControl.GetItemsOwner(this);

            foreach (UIElement element in this.Children)
            {
                IAreaItemViewModel dataContext = owner.ItemContainerGenerator.ItemFromContainer(element) as IAreaItemViewModel;

                if (dataContext != null && refreshItems.Contains(dataContext))
                {
                    int columnIndexByDepth = (columnIndex == 0) ? 0 : this.GridLayout.Result.RowAxis.MaxDepthAxis[columnIndex - 1];

                    Size measureSize = availableSize;
                    // A column with an explicitly set width caps the width offered to its element.
                    if (this.GridLayout.PrivateColumnsForRowPanel[columnIndexByDepth].IsColumnWidthSetFrom)
                    {
                        measureSize.Width = this.GridLayout.PrivateColumnsForRowPanel[columnIndexByDepth].ColumnWidthInternal;
                    }

                    element.Measure(measureSize);

                    Size size = element.DesiredSize;
                    // The returned width sums all matched children, and the height is the tallest
                    // of them.
                    width += size.Width;

                    if (size.Height > height)
                    {
                        height = size.Height;
                    }

                    // The column that arrange shifts left gets the margin added to its required
                    // width, so its element still fits after the shift.
                    if(columnIndexByDepth == maxDepthColumnIndex)
                    {
                        size.Width = size.Width + (groupColumnSize.Width + this.Margin.Left);
                    }

                    // Shared column widths only grow, so the widest element seen across passes
                    // decides the width.
                    if (this.GridLayout.PrivateColumnsForRowPanel[columnIndexByDepth].ColumnWidthInternal < size.Width)
                    {
                        this.GridLayout.PrivateColumnsForRowPanel[columnIndexByDepth].ColumnWidthInternal = size.Width;
                    }

                    columnIndex++;
                }
            }

            return new Size(width, height);
        }


    }
}
