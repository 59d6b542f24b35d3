/*
 * Lays out the grouped-rows grid: a top-left corner control and a columns header panel along the
 * top, a separator as wide as the field chooser on the left, and the rows area panel below the
 * header. InitView brings the grid's RowsManager in line with the grouping state and adds the
 * separator, header panel and rows panel to Panel once each. Measure repeats MeasureInternal while
 * its validity flag says so and returns a desired size clamped to the available size. Arrange then
 * positions the children from their DesiredSize values and the shared column width that measuring
 * set, so it depends on Measure having run first.
 */
using System;
using System.Linq;
using Synetors.Controls.Grids;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Grids
{
    public class RowsGroupView : View
    {
        private PivotRowDataAreaPanel _pivotRowsAreaPanel;

        public UIElement FirstSeparator
        {
            get;
            set;
        }

        /// <summary>
        /// Setting a non-null panel gives it this view's Grid and subscribes
        /// HeaderPanelScrollValueChanged to its ScrollValueChanged event; setting null only clears
        /// the field.
        /// </summary>
        public PivotRowDataAreaPanel PivotRowsAreaPanel
        {
            get
            {
                return _pivotRowsAreaPanel;
            }
            set
            {
                _pivotRowsAreaPanel = value;

                if (_pivotRowsAreaPanel != null)
                {

                    _pivotRowsAreaPanel.Grid = Grid;
                    _pivotRowsAreaPanel.ScrollValueChanged += HeaderPanelScrollValueChanged;
                }
            }
        }

        public override void InitView()
        {
            if(Panel == null)
                return;
            base.InitView();
            // Grid must be a XamPivotGridGrouping and GridLayout a GroupingGridLayout; the casts
            // throw InvalidCastException otherwise.
            XamPivotGridGrouping grid = (XamPivotGridGrouping)Grid;
            // With row groups present the RowsManager list is rebuilt; with no grouping state or
            // no row groups it is emptied.
            if (grid.GroupingDataSourceState != null && grid.GroupingDataSourceState.RowsGroups.Count > 0)
            {
                if (grid.RowsManager != null)
                {
                    grid.RowsManager.Initialize();
                }
            }
            else if (grid.RowsManager != null)
            {
                grid.RowsManager.Clear();
            }
            FirstSeparator = ((GroupingGridLayout)GridLayout).FirstColumnSeparator;
            // Each element is added only when it is not already a child of Panel, so repeated
            // InitView calls do not add it twice.
            if (FirstSeparator != null && !Panel.Children.Contains(FirstSeparator))
            {
                Panel.Children.Add(FirstSeparator);
            }
            if (ColumnsHeaderPanel != null && !Panel.Children.Contains(ColumnsHeaderPanel))
            {
                // Elements held by the panel are released through RecyclingManager before the
                // panel is attached to Panel.
                RecyclingManager.Manager.ReleaseAll(ColumnsHeaderPanel);
                Panel.Children.Add(ColumnsHeaderPanel);
            }
            PivotRowsAreaPanel = ((GroupingGridLayout)GridLayout).PivotRowsAreaPanel;
            if (PivotRowsAreaPanel != null && !Panel.Children.Contains(PivotRowsAreaPanel))
            {
                RecyclingManager.Manager.ReleaseAll(PivotRowsAreaPanel);
                Panel.Children.Add(PivotRowsAreaPanel);
            }
        }

        protected internal override Size Arrange(Size finalSize)
        {
            base.Arrange(finalSize);

            // The shared column width is the rows header column; the header band height is the
            // taller of the corner control and the columns header panel.
            double width = Panel.SharedSizeColumn.Width.Value;

            double height = Math.Max(GetTopLeftCornerControlHeight(), ColumnsHeaderPanel.DesiredSize.Height);

            if (Panel.TopLeftCornerControl != null)
            {
                Panel.TopLeftCornerControl.Arrange(new Rect(0, 0, width, height));
            }

            Point childLocation = new Point(width, 0);
            Size childSize = new Size();
            // The header panel starts right of the shared column and gets the remaining width
            // capped at its desired width, e.g. final 800, shared 200, desired 700 gives min(600,
            // 700) = 600; a shared column wider than the final width gives 0.
            childSize.Width = width > finalSize.Width ? 0 : Math.Min(finalSize.Width - width, ColumnsHeaderPanel.DesiredSize.Width);
            childSize.Height = height;
           
            if (ColumnChooser != null)
            {
                if (GridLayout.HiddenColumns.Count > 0 && Grid.HiddenAxisSettings.AllowColumnChooser)
                {
                    // A chooser with no explicit Width is given 3; when there are no hidden
                    // columns or the chooser is not allowed, it is arranged off screen at -1000,
                    // -1000 with zero size.
                    var columnChooserWidth = double.IsNaN(ColumnChooser.Width) ? 3 : ColumnChooser.Width;
                    ColumnChooser.Arrange(new Rect
                                              {
                                                  X = childLocation.X,
                                                  Y = childLocation.Y,
                                                  Width = columnChooserWidth,
                                                  Height = childSize.Height
                                              });
                }
                else
                {
                    ColumnChooser.Arrange(new Rect(-1000, -1000, 0, 0));
                }
            }
            if (childSize.Width >= 0 && childSize.Height >= 0)
            {
                ColumnsHeaderPanel.Arrange(new Rect(childLocation, childSize));
            }
            {
                double firstColumnSeparatorWidth = 0;
                if (FieldChooserPanel != null)
                {
                    Size size = FieldChooserPanel.RenderSize;
                    firstColumnSeparatorWidth = size.Width;
                }
                

                if (FirstSeparator != null)
                {
                    // The separator sits under the header band at x = 0, as wide as the field
                    // chooser's rendered width (0 without one), and as tall as the remaining
                    // height capped by the rows panel's desired height.
                    var rect = new Rect(0, height, firstColumnSeparatorWidth,
                                        height > finalSize.Height
                                            ? 0
                                            : Math.Min(finalSize.Height - height,
                                                       PivotRowsAreaPanel.DesiredSize.Height));
                    FirstSeparator.Arrange(rect);
                    firstColumnSeparatorWidth = rect.Width;
                }
                childLocation.Y = height;
                childLocation.X = firstColumnSeparatorWidth;
                childSize.Width = 0;

                if (finalSize.Width - firstColumnSeparatorWidth > 0)
                {
                    childSize.Width = finalSize.Width - firstColumnSeparatorWidth;
                }
                // Example: final 800x600, header band 40, separator 20, rows desired 1000 puts the
                // rows panel at (20, 40) with size 780x560.
                childSize.Height = childLocation.Y > finalSize.Height
                                       ? 0
                                       : Math.Min(finalSize.Height - childLocation.Y, PivotRowsAreaPanel.DesiredSize.Height);
                if (RowChooser != null)
                {
                    if (GridLayout.HiddenRows.Count > 0 && Grid.HiddenAxisSettings.AllowRowChooser )
                    {
                        // The row chooser spans the shared column minus the separator, clamped to
                        // 0, and defaults to height 3 when Height is NaN.
                        double rowChooserWidth = Panel.SharedSizeColumn.ActualWidth - firstColumnSeparatorWidth;
                        if (rowChooserWidth < 0) rowChooserWidth = 0;
                        double rowChooserHeight = double.IsNaN(RowChooser.Height) ? 3 : RowChooser.Height;
                        RowChooser.Arrange(new Rect
                                               {
                                                   X = childLocation.X,
                                                   Y = childLocation.Y,
                                                   Width = rowChooserWidth,
                                                   Height = rowChooserHeight
                                               });
                    }
                    else
                    {
                        RowChooser.Arrange(new Rect(-1000, -1000, 0, 0));
                    }
                }
                if (childSize.Width >= 0 && childSize.Height >= 0)
                {
                    PivotRowsAreaPanel.Arrange(new Rect(childLocation, childSize));
                }
                return finalSize;
            }
        }

        protected internal override Size Measure(Size availableSize)
        {
            base.Measure(availableSize);

            double firstColumnSeparatorWidth = 0;
            if (FieldChooserPanel != null)
            {
                // The field chooser is measured first because its desired width becomes the
                // separator width and is taken off the width handed to MeasureInternal.
                FieldChooserPanel.Measure(availableSize);
                Size size = FieldChooserPanel.DesiredSize;
                firstColumnSeparatorWidth = size.Width;
            }

            Size finalSize = availableSize;
            if (FirstSeparator != null)
            {
                FirstSeparator.Measure(new Size(firstColumnSeparatorWidth, availableSize.Height));
                finalSize.Width = availableSize.Width - firstColumnSeparatorWidth;
            }
            // MeasureInternal runs again for as long as the flag is false after a pass; resetting
            // it to false afterwards makes the next Measure call run at least one pass.
            while (!_isMeasureValid)
            {
                _isMeasureValid = true;
                MeasureInternal(finalSize);
            }
            _isMeasureValid = false;
            // Example: shared 200 + header 500 + separator 20 = 720, rows panel 650 keeps 720, and
            // an available width of 600 clamps it to 600.
            double width = Panel.SharedSizeColumn.Width.Value + ColumnsHeaderPanel.DesiredSize.Width +
                           (firstColumnSeparatorWidth);

            width = Math.Max(width, PivotRowsAreaPanel.DesiredSize.Width);
            if (width > availableSize.Width)
            {
                width = availableSize.Width;
            }
            double height = Math.Max(GetTopLeftCornerControlHeight(), ColumnsHeaderPanel.DesiredSize.Height) +
                            PivotRowsAreaPanel.DesiredSize.Height;
            if (height > availableSize.Height)
            {
                height = availableSize.Height;
            }
            return new Size(width, height);
           

        }


        private void MeasureInternal(Size availableSize)
        {
            ColumnsHeaderPanel.InvalidateMeasure();
            PivotRowsAreaPanel.InvalidateMeasure();
                        
            if (Panel.TopLeftCornerControl != null)
            {
                Panel.TopLeftCornerControl.Measure(new Size(availableSize.Width, availableSize.Height));
            }
            // A layout with no rows header width falls back to the grid's minimum empty rows
            // header width for this pass.
            double rowsHeaderWidth = GridLayout.RowsHeaderAreaWidth;
            if (rowsHeaderWidth == 0)
            {
                rowsHeaderWidth = Grid.MinEmptyRowsHeaderWidth;
            }

            double width = availableSize.Width;
            if (!Double.IsPositiveInfinity(availableSize.Width))
            {
                // With a finite width the header panel gets what remains after the rows header,
                // clamped to 0; an infinite width is passed on unchanged.
                width = availableSize.Width - rowsHeaderWidth;
                if (width < 0)
                {
                    width = 0;
                }
                if (GridLayout.HiddenColumns.Count > 0 && ColumnChooser != null)
                {
                    if (Grid.HiddenAxisSettings.HiddenColumnChooserStyle != null)
                        ColumnChooser.Style = Grid.HiddenAxisSettings.HiddenColumnChooserStyle;
                    var columnChooserWidth = double.IsNaN(ColumnChooser.Width) ? 3 : ColumnChooser.Width;
                    ColumnChooser.Measure(new Size(columnChooserWidth, 1));
                }
            }
            Size size = new Size(width, availableSize.Height);
            ColumnsHeaderPanel.InvalidateMeasure();
            ColumnsHeaderPanel.Measure(size);
            
            double height = availableSize.Height;
            if (!Double.IsPositiveInfinity(availableSize.Height))
            {
                
                if (GridLayout.HiddenRows.Count > 0 && RowChooser != null)
                {
                    if (Grid.HiddenAxisSettings.HiddenRowChooserStyle != null)
                        RowChooser.Style = Grid.HiddenAxisSettings.HiddenRowChooserStyle;
                    var rowChooserHeight = double.IsNaN(RowChooser.Height) ? 3 : RowChooser.Height;
                    RowChooser.Measure(new Size(Panel.SharedSizeColumn.ActualWidth, rowChooserHeight));
                }
                
                // The rows panel gets the height left under the header band, clamped to 0, or
                // infinity when the available height is infinite.
                height = availableSize.Height -
                         Math.Max(GetTopLeftCornerControlHeight(), ColumnsHeaderPanel.DesiredSize.Height);
                if (height < 0)
                {
                    height = 0;
                }
            }

            Size size2 = new Size(availableSize.Width, height);
            PivotRowsAreaPanel.Measure(size2);
            // The shared column width is set only after the rows panel is measured, and the corner
            // control is then measured again at that width.
            EstimateSharedColumnWidth(availableSize.Width);
            if (Panel.TopLeftCornerControl != null)
            {
                Panel.TopLeftCornerControl.InvalidateMeasure();
                Panel.TopLeftCornerControl.Measure(new Size(Panel.SharedSizeColumn.Width.Value, availableSize.Height));
            }
            // When the shared column came out narrower than the rows header width used above, the
            // header panel is re-measured with the extra room, e.g. available 800, rows header
            // 150, shared 120 gives 680 instead of 650.
            if (Panel.SharedSizeColumn.Width.Value < rowsHeaderWidth)
            {
                size.Width = availableSize.Width - Panel.SharedSizeColumn.Width.Value;
                ColumnsHeaderPanel.InvalidateMeasure();
                ColumnsHeaderPanel.Measure(size);
            }
        }

        protected override void EstimateSharedColumnWidth(double avaiableWidth)
        {
           
            // The width is the rows header area plus the field chooser's desired width, e.g. 100 +
            // 30 = 130. With no data source or no rows, or in the non-compact layout, the minimum
            // empty width applies (150 gives 150); compact layout keeps 130 exactly.
            double rowsHeaderAreaWidth = GridLayout.RowsHeaderAreaWidth;
            if (FieldChooserPanel != null)
            {
                rowsHeaderAreaWidth += FieldChooserPanel.DesiredSize.Width;
            }

            if (Grid.DataSource == null || Grid.DataSource.Rows.Count == 0)
            {
                Panel.SharedSizeColumn.Width = new GridLength(Math.Max(rowsHeaderAreaWidth, Grid.MinEmptyRowsHeaderWidth));
                return;
            }
            

            if (Grid.AllowCompactLayout)
            {
                Panel.SharedSizeColumn.Width = new GridLength(rowsHeaderAreaWidth);
                return;
            }

            Panel.SharedSizeColumn.Width = new GridLength(Math.Max(rowsHeaderAreaWidth, Grid.MinEmptyRowsHeaderWidth));            
        }

        

        /// <summary>
        /// The recycling factory and DataRowRecyclingElementType must name the same panel type.
        /// </summary>
        protected internal override PivotCellsPanel DataRowCreateInstanceOfRecyclingElement()
        {
            return new PivotHeaderAndDataCellsPanel();
        }

        protected internal override Type DataRowRecyclingElementType()
        {
            return typeof(PivotHeaderAndDataCellsPanel);
        }

        protected internal override PivotHeaderCell CreateRowHeaderCell()
        {
            return new PivotRowGroupingHeaderCellGroupBy();
        }
        
    }
}
