/*
 * A panel that hands its measure and arrange passes to an attached View and drives the grid's
 * vertical and horizontal scroll bars from the maxima and counts held by the grid layout. The
 * Grid, GridLayout and ScrollInfo properties all read through PivotView, so that view must be set
 * before the scrolling methods run. ScrollCellIntoView either moves a scroll bar directly or
 * stores a reverse-measure flag and start index, then invalidates measure so the next measure
 * pass, which goes to PivotView.Measure, happens. Header width or height changes set the layout's
 * maximum to -1 and request a new measure.
 */
using System.Windows;
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;

using Synetors.Controls.Scrolling;
using Synetors.Controls.Layouts;
using System.Linq;

namespace Synetors.Controls.Grids
{
	[DesignTimeVisible(false)]
	public class PivotGridPanel : Panel
	{
		public PivotGridPanel()
		{
		}

		/// <summary>
		/// Attached flag that marks a child as the top-left corner control; it defaults to false.
		/// </summary>
		public static void SetIsTopLeftCornerControl(DependencyObject obj, bool objValue) { obj.SetValue(IsTopLeftCornerControlProperty, objValue); }

		public static bool GetIsTopLeftCornerControl(DependencyObject obj) { return (bool)obj.GetValue(IsTopLeftCornerControlProperty); }

		public static readonly DependencyProperty IsTopLeftCornerControlProperty = DependencyProperty.RegisterAttached("IsTopLeftCornerControl", typeof(bool), typeof(PivotGridPanel), new PropertyMetadata(false, null));

		public static readonly DependencyProperty TopLeftCornerControlProperty = DependencyProperty.Register("TopLeftCornerControl", typeof(FrameworkElement), typeof(PivotGridPanel), new PropertyMetadata(TopLeftCornerControlChanged));

		public FrameworkElement TopLeftCornerControl
		{
			get
			{
				return (FrameworkElement)GetValue(TopLeftCornerControlProperty);
			}
			set
			{
				SetValue(TopLeftCornerControlProperty, value);
			}
		}

		private static void TopLeftCornerControlChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
		}

		public XamPivotGrid Grid
		{
			get
			{
                return this.PivotView.Grid;
			}
		}

		public PivotGridLayout GridLayout
		{
			get
			{
                return this.PivotView.GridLayout;
			}
		}

		public static readonly DependencyProperty SharedSizeColumnProperty = DependencyProperty.Register("SharedSizeColumn", typeof(ColumnDefinition), typeof(PivotGridPanel), new PropertyMetadata(SharedSizeColumnChanged));

		public ColumnDefinition SharedSizeColumn
		{
			get
			{
				return (ColumnDefinition)GetValue(SharedSizeColumnProperty);
			}
			set
			{
                this.SetValue(SharedSizeColumnProperty, value);
			}
		}

		private static void SharedSizeColumnChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
		}

        internal View PivotView
        {
            get;
            set;
        }

		internal bool IsReverseRowsMeasure
		{
			get;
			set;
		}

		internal int ReverseRowStartIndex
		{
			get;
			set;
		}

		internal int ReverseCellStartIndex
		{
			get;
			set;
		}

		internal bool IsReverseCellMeasure
		{
			get;
			set;
		}

		/// <summary>
		/// The grid object also serves as the scroll-info source, so the scroll bars used here
		/// belong to the grid.
		/// </summary>
		protected IPivotScrollInfo ScrollInfo
		{
			get
			{
                return this.PivotView.Grid;
			}
		}

		/// <summary>
		/// Without a view, Panel's default arrange is used, which returns finalSize unchanged.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize)
		{
            if (this.PivotView == null)
            {
                return base.ArrangeOverride(finalSize);
            }
            return this.PivotView.Arrange(finalSize);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
            // While the layout is expanding, Panel's default measure is used, which reports a zero
            // size, instead of asking the view. The null check comes first through the
            // short-circuit, so GridLayout is only read when a view exists.
            if (this.PivotView != null && this.GridLayout.IsExpanding)
            {
                return base.MeasureOverride(availableSize);
            }

            if (this.PivotView == null)
            {
                return base.MeasureOverride(availableSize);
            }
            return this.PivotView.Measure(availableSize);
		}

		/// <summary>
		/// Brings a cell into view on each visible axis, then always invalidates measure. The
		/// reverse flags and start indices set here are not cleared in this class.
		/// </summary>
		internal void ScrollCellIntoView(PivotCellBase cell, PivotCellAlignment pivotCellAlignment)
		{
			if (((IPivotScrollInfo)this.Grid).VerticalScrollBar.Visibility == Visibility.Visible)
			{
				int rowIndex = this.Grid.RowsManager.GetRowVisibleIndex(cell.Row);
				
				// When the layout has a real-scroll mapping, the visible row index is translated
				// into the scroll position whose entry has that value. Without a mapping, the two
				// are the same.
				var realRowIndex = GridLayout.RowRealScrollIndexies.Count == 0 ? rowIndex : GridLayout.RowRealScrollIndexies.Where(k => k.Value == rowIndex).Select(k => k.Key).FirstOrDefault();

				if (pivotCellAlignment == PivotCellAlignment.Top)
				{
					// Top alignment scrolls directly, clamping positions outside 0 to
					// OverrideVerticalMax to that maximum.
					if (realRowIndex >= 0 && realRowIndex < GridLayout.OverrideVerticalMax)
					{
						this.ScrollInfo.VerticalScrollBar.Value = realRowIndex;
					}
					else
					{
						this.ScrollInfo.VerticalScrollBar.Value = GridLayout.OverrideVerticalMax;
					}
				}
				else if (pivotCellAlignment == PivotCellAlignment.Bottom)
				{
					// Bottom alignment does not move the bar. It asks for a reverse measure
					// starting at the visible row index, and only when that row lies beyond the
					// first VisibleRowsCount rows.
					if (rowIndex >= GridLayout.VisibleRowsCount)
					{
						this.IsReverseRowsMeasure = true;
						this.ReverseRowStartIndex = rowIndex;
					}
				}
				else
				{
					// Example: with the bar at 10 and 5 visible rows, maxRowIndex is 15. A row at
					// 8 scrolls up to 8, a row at 14 triggers a reverse measure, and rows 10 to 13
					// leave the bar unchanged.
					int maxRowIndex = (int)this.ScrollInfo.VerticalScrollBar.Value + GridLayout.VisibleRowsCount;

					if (realRowIndex < this.ScrollInfo.VerticalScrollBar.Value)
					{
						// скроллим вверх.
						this.ScrollInfo.VerticalScrollBar.Value = realRowIndex;
					}
					else if (realRowIndex + 1 >= maxRowIndex)
					{
						// скроллим вниз.
						this.IsReverseRowsMeasure = true;
						this.ReverseRowStartIndex = rowIndex;
					}
				}
			}

			if (((IPivotScrollInfo)this.Grid).HorizontalScrollBar.Visibility == Visibility.Visible)
			{
				// Column position comes from the data-column list. A cell whose column is not a
				// PivotDataColumn is looked up as null.
				int columnIndex = this.Grid.DataColumns.IndexOf(cell.Column as PivotDataColumn);

				var realColumnIndex = GridLayout.ColumnRealScrollIndexies.Count == 0 ? columnIndex : GridLayout.ColumnRealScrollIndexies.Where(k => k.Value == columnIndex).Select(k => k.Key).FirstOrDefault();

				// Uses the same rule as the default vertical case: scroll left directly, or
				// reverse-measure from the column index when the cell touches the right edge.
				int maxRowIndex = (int)this.ScrollInfo.HorizontalScrollBar.Value + GridLayout.VisibleColumnsCount;

				if (realColumnIndex < this.ScrollInfo.HorizontalScrollBar.Value)
				{
					this.ScrollInfo.HorizontalScrollBar.Value = realColumnIndex;
				}
				else if (realColumnIndex + 1 >= maxRowIndex)
				{
					this.IsReverseCellMeasure = true;
					ReverseCellStartIndex = columnIndex;
				}
			}

			this.InvalidateMeasure();
		}

		/// <summary>
		/// Pushes the layout's maxima into the scroll bars. A maximum of zero or less, including
		/// the -1 set by HeaderCellPropertyChanged, collapses the bar and zeroes all of its values.
		/// </summary>
		internal protected virtual void UpdateScrollInfo()
		{
			IPivotScrollInfo scrollInfo = this.ScrollInfo;
			ScrollBar vertical = scrollInfo.VerticalScrollBar;

			if (vertical != null)
			{
				if (GridLayout.OverrideVerticalMax <= 0)
				{
					vertical.Visibility = Visibility.Collapsed;
					vertical.Value = 0;
					vertical.Maximum = 0;
					vertical.ViewportSize = 0;
					vertical.LargeChange = 0;
					vertical.SmallChange = 0;
				}
				else
				{
					double oldVertMax = vertical.Maximum;

					vertical.Maximum = GridLayout.OverrideVerticalMax;

					// The viewport is reset to the queried row count only when the maximum
					// changes; otherwise the current viewport is kept.
					if (oldVertMax != GridLayout.OverrideVerticalMax)
					{
						vertical.ViewportSize = GridLayout.QueringRowsCount;
					}

					// A page step equals the viewport, and an arrow step moves half a position.
					vertical.LargeChange = vertical.ViewportSize;
					vertical.SmallChange = 0.5;

					vertical.Visibility = Visibility.Visible;
				}
			}

			ScrollBar horizontal = scrollInfo.HorizontalScrollBar;

			if (horizontal != null)
			{
				if (GridLayout.OverrideHorizontalMax <= 0)
				{
					horizontal.Visibility = Visibility.Collapsed;
					horizontal.Value = 0;
					horizontal.Maximum = 0;
					horizontal.ViewportSize = 0;
					horizontal.LargeChange = 0;
					horizontal.SmallChange = 0;
				}
				else
				{
					if (GridLayout.OverrideHorizontalMax > 0)
					{
						double oldHorMax = horizontal.Maximum;

						horizontal.Maximum = GridLayout.OverrideHorizontalMax;

						if (oldHorMax != GridLayout.OverrideHorizontalMax)
						{
							horizontal.ViewportSize = GridLayout.QueringColumnsCount;
						}

						horizontal.LargeChange = horizontal.ViewportSize;
						horizontal.SmallChange = 0.5;

						horizontal.Visibility = Visibility.Visible;
					}
				}
			}
		}

		/// <summary>
		/// A column width change invalidates the horizontal maximum and a height change invalidates
		/// the vertical one, each followed by a new measure.
		/// </summary>
		internal void HeaderCellPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ColumnWidth")
			{
				GridLayout.OverrideHorizontalMax = -1;
				this.InvalidateMeasure();
			}

			if (e.PropertyName == "Height")
			{
				GridLayout.OverrideVerticalMax = -1;
				this.InvalidateMeasure();
			}
		}

		/// <summary>
		/// Clears the computed widths of at most 50 columns, starting at the horizontal scroll
		/// position. Example: a position of 120 with 100 columns is clamped to 99, so only column
		/// 99 is reset.
		/// </summary>
		private void ResetVisibleAxis()
		{
			double val = this.ScrollInfo.HorizontalScrollBar != null ? this.ScrollInfo.HorizontalScrollBar.Value : 0;

			int i = (int)val;

			if (i >= Grid.DataColumns.Count && Grid.DataColumns.Count > 0)
			{
				i = Grid.DataColumns.Count - 1;
			}

			int c = Math.Min(i + 50, Grid.DataColumns.Count);

			for (; i < c; i++)
			{
				PivotDataColumn column = Grid.DataColumns[i];

				// Columns flagged by IsColumnWidthSetFrom keep their widths.
				if (!column.IsColumnWidthSetFrom)
				{
					column.ColumnWidthInternal = 0;
					column.MaxColumnWidthFromDataCell = 0;
				}
			}
		}
	}
}
