/*
 * Lays out a rows view with an extra separator element in the first column, left of the row
 * headers and below the column headers. The separator is as wide as the field chooser panel.
 * InitView takes the separator from the grouping grid layout and adds it to the panel once.
 * Measure reserves its width and passes the remaining width to the base measure.
 * EstimateSharedColumnWidth includes that width in the shared header column, and Arrange places
 * the corner control, separator, column headers, data rows, choosers and row headers around that
 * shared column width.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using Synetors.Olap.Data;
using Synetors.Olap;
using Synetors.Olap.Core;

namespace Synetors.Controls.Grids
{
	public class RowsViewGrouping:RowsView
	{

        /// <summary>
        /// Separator placed at the far left of the rows area; when the layout supplies none it
        /// stays null and Measure and Arrange skip it.
        /// </summary>
        public UIElement FirstSeparator
        {
            get;
            set;
        }

		public override void InitView()
		{
            // Without a panel there is nothing to host the separator, so even the base
            // initialization is skipped.
            if (this.Panel == null)
                return;

            base.InitView();

            // GridLayout is expected to be a GroupingGridLayout, whose FirstColumnSeparator is
            // filled from the grid template.
            FirstSeparator = (this.GridLayout as GroupingGridLayout).FirstColumnSeparator;
            // The Contains check keeps repeated InitView calls from adding the same element to the
            // panel twice.
            if (FirstSeparator != null && !this.Panel.Children.Contains(FirstSeparator))
                this.Panel.Children.Add(FirstSeparator);            
		}

        protected internal override Size Arrange(Size finalSize)
        {
            // Clips the panel to the final size so children arranged beyond it are not drawn.
            this._clipRg.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
            this.Panel.Clip = this._clipRg;

            this.Panel.UpdateScrollInfo();

            // The shared column width, set by EstimateSharedColumnWidth, is the left edge of the
            // column headers and data rows.
            double colWidth = this.Panel.SharedSizeColumn.Width.Value;
            // The header row is as tall as the taller of the corner control and the column
            // headers; for example 24 and 30 give 30.
            double rowHeight = Math.Max(this.GetTopLeftCornerControlHeight(), this.ColumnsHeaderPanel.DesiredSize.Height);

            if (this.Panel.TopLeftCornerControl != null)
            {
                this.Panel.TopLeftCornerControl.Arrange(new Rect(0, 0, colWidth, rowHeight));
            }

            Point pos = new Point(0, 0);
            Size size = new Size(0, 0);

            // The separator sits below the header row with the field chooser's width and the row
            // headers' desired height; for example width 40 at (0, 30).
            if (FirstSeparator != null)
            {
                pos.X = 0;
                pos.Y = rowHeight;
                Size sizeRowHeader = this.RowsHeaderPanel.DesiredSize;
                double height = sizeRowHeader.Height;
                double firstSeparatorWidth = this.FieldChooserPanel != null ? this.FieldChooserPanel.DesiredSize.Width : 0;

                Rect firstSepatorRect = new Rect(pos.X, pos.Y, firstSeparatorWidth, height);
                FirstSeparator.Arrange(firstSepatorRect);
                
            }

            pos.X = colWidth;
            pos.Y = 0;

            // Column headers get the width left right of the shared column, capped at the wider of
            // column headers and data rows; for example final width 800, column 200 and desired
            // 900 give min(600, 900) = 600. A shared column wider than the final size gives zero.
            size.Width = colWidth > finalSize.Width ? 0 : Math.Min(finalSize.Width - colWidth, Math.Max(this.ColumnsHeaderPanel.DesiredSize.Width, this.DataRowsPanel.DesiredSize.Width));
            size.Height = rowHeight;

            if (this.ColumnChooser != null)
            {
                if (this.GridLayout.HiddenColumns.Count > 0 && this.Grid.HiddenAxisSettings.AllowColumnChooser)
                {
                    // An unset (NaN) chooser width falls back to a 3-pixel strip at the start of
                    // the column headers.
                    double wd = double.IsNaN(ColumnChooser.Width) ? 3 : ColumnChooser.Width;

                    ColumnChooser.Arrange(new Rect() { X = pos.X, Y = pos.Y, Width = wd, Height = size.Height });
                }
                else
                {
                    // With no hidden columns or the chooser not allowed, the chooser is arranged
                    // off screen at zero size.
                    ColumnChooser.Arrange(new Rect(-1000, -1000, 0, 0));
                }
            }


            if (size.Width >= 0 && size.Height >= 0)
                this.ColumnsHeaderPanel.Arrange(new Rect(pos, size));

            pos.Y = rowHeight;
            pos.X = colWidth;

            size.Width = colWidth > finalSize.Width ? 0 : Math.Min(finalSize.Width - colWidth, Math.Max(this.ColumnsHeaderPanel.DesiredSize.Width, this.DataRowsPanel.DesiredSize.Width));
            // Height is what remains below the header row, capped at the taller of row headers and
            // data rows, or zero when the header row alone exceeds the final height.
            size.Height = pos.Y>finalSize.Height ? 0 : Math.Min(finalSize.Height - pos.Y, Math.Max(this.RowsHeaderPanel.DesiredSize.Height, this.DataRowsPanel.DesiredSize.Height));


            if (size.Width >= 0 && size.Height >= 0)
                this.DataRowsPanel.Arrange(new Rect(pos, size));

            // Row headers start right of the separator, since both use the field chooser width,
            // and fill the rest of the shared column.
            pos.X = this.FieldChooserPanel != null ? this.FieldChooserPanel.DesiredSize.Width : 0;
            pos.Y = rowHeight;
            // If the field chooser is wider than the shared column this width is negative and the
            // size check below skips arranging the row headers.
            size.Width = colWidth - pos.X;
            size.Height = pos.Y>finalSize.Height ? 0 : Math.Min(finalSize.Height - pos.Y, Math.Max(this.RowsHeaderPanel.DesiredSize.Height, this.DataRowsPanel.DesiredSize.Height));

            if (this.RowChooser != null)
            {
                if (this.GridLayout.HiddenRows.Count > 0 && this.Grid.HiddenAxisSettings.AllowRowChooser)
                {
                    // An unset (NaN) height falls back to 3 pixels, spanning the row header width
                    // at its top.
                    double ht = double.IsNaN(RowChooser.Height) ? 3 : RowChooser.Height;
                    RowChooser.Arrange(new Rect() { X = pos.X, Y = pos.Y, Width = size.Width, Height = ht });
                }
                else
                {
                    RowChooser.Arrange(new Rect(-1000, -1000, 0, 0));
                }
            }

            if (size.Width >= 0 && size.Height >= 0)
                this.RowsHeaderPanel.Arrange(new Rect(pos, size));

            return finalSize;
        }

		protected internal override Size Measure(Size availableSize)
		{
            // The field chooser is measured first so its desired width is known before the
            // separator is sized.
            double firstSeparatorWidth = 0;
            if (this.FieldChooserPanel != null)
            {
                this.FieldChooserPanel.Measure(availableSize);
                firstSeparatorWidth = this.FieldChooserPanel.DesiredSize.Width;
            }

            Size resultSize = availableSize;
            if (FirstSeparator != null)
            {
                FirstSeparator.Measure(new Size(firstSeparatorWidth, availableSize.Height));
                // The base gets the width minus the separator; for example 800 available with a
                // 40-wide chooser leaves 760.
                resultSize.Width = availableSize.Width - firstSeparatorWidth;
            }


            return base.Measure(resultSize);
		}

		protected override void EstimateSharedColumnWidth(double avaiableWidth)
		{
            // Starts from the row headers' width and adds the field chooser width, which is also
            // the separator width.
            double headerWidth = GridLayout.RowsHeaderAreaWidth;
            double firstSeparatorWidth = 0;

            if (this.FieldChooserPanel != null)
            {
                headerWidth += this.FieldChooserPanel.DesiredSize.Width;
                firstSeparatorWidth = this.FieldChooserPanel.DesiredSize.Width;
            }

            {
                // With no data source or no rows, the column is at least
                // Grid.MinEmptyRowsHeaderWidth wide.
                if (this.Grid.DataSource == null || this.Grid.DataSource.Rows.Count == 0)
                {
                    this.Panel.SharedSizeColumn.Width = new GridLength(Math.Max(headerWidth, Grid.MinEmptyRowsHeaderWidth));
                    return;
                }

                if (this.Grid.AllowCompactLayout)
                {
                    // Compact layout uses exactly the header width plus separator width.
                    this.Panel.SharedSizeColumn.Width = new GridLength(headerWidth);
                }
                else
                {
                    // Otherwise the width is at least the minimum but at most the available width
                    // plus separator; for example headers 150, minimum 200, available 180 and
                    // separator 40 give min(220, 200) = 200.
                    this.Panel.SharedSizeColumn.Width = new GridLength(Math.Min(avaiableWidth + firstSeparatorWidth, Math.Max(headerWidth, Grid.MinEmptyRowsHeaderWidth)));
                }

                
            }
		}


        #region CreateCells

        /// <summary>
        /// Row headers in this view use the grouping header cell type.
        /// </summary>
        protected internal override PivotHeaderCell CreateRowHeaderCell()
        {
            return new PivotRowGroupingHeaderCell();
        }
        #endregion //CreateCells
    }
}
