/*
 * Row header panel of the pivot grid: it adapts the shared header panel logic to the vertical
 * axis. Its overrides point to the vertical scroll bar, the row header cell provider, the layout's
 * rows and the header columns of the row area. It builds column x offsets and row y offsets for
 * the rows queried from VisibleRowStartIndex, and it derives the fractional scroll offset from the
 * first visible row with a height. It also widens header columns so that single and spanning cells
 * fit.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Grids.AutomationPeers;


namespace Synetors.Controls.Grids
{
	public class PivotRowsPanel : PivotHeaderPanel
	{
		public PivotRowsPanel()
		{
			XamPivotGrid.SetPivotPartType(this, PivotPartType.Rows);
		}

		#region Overrides
		protected override bool IsReverseMeasure
		{
			get
			{
				return IsReverseRowsMeasure;
			}

			set
			{
				IsReverseRowsMeasure = value;
			}
		}

		protected override int ReverseAxisStartInxed
		{
			get
			{
				return ReverseRowStartIndex;
			}

			set
			{
				ReverseRowStartIndex = value;
			}
		}

		protected override ScrollBar PanelScrollBar
		{
			get
			{
				return ScrollInfo.VerticalScrollBar;
			}
		}

		protected override AxisProvider AxisHeaderCellProvider
		{
			get
			{
				return GridLayout.RowHeaderCellsProvider;
			}
		}

		protected override double OverrideScrollMax
		{
			get
			{
				return GridLayout.OverrideVerticalMax;
			}

			set
			{
				GridLayout.OverrideVerticalMax = value;
			}
		}

		protected override double VisibleHeaderDemension
		{
			get
			{
				return GridLayout.VisibleRowsHeight;
			}

			set
			{
				GridLayout.VisibleRowsHeight = value;
			}
		}

		private PivotRowBaseCollection _rows;
		protected internal override PivotRowBaseCollection PrivateRows
		{
			get
			{
				return _rows ?? (_rows = new PivotRowBaseCollection(GridLayout.Rows));
			}
		}

		private PivotColumnBaseCollection _columns;
		protected override PivotColumnBaseCollection PrivateColumns
		{
			get
			{
				return _columns ?? (_columns = new PivotColumnBaseCollection(GridLayout.PrivateColumnsForRowPanel));
			}
		}

		/// <summary>
		/// Visibility is read from the grid's DataRows at the axis index.
		/// </summary>
		protected override bool IsAxisVisible(int index)
		{
			return Grid.DataRows[index].IsVisible;
		}

		/// <summary>
		/// Hands back the row as the axis and returns the larger of the row's Height and the
		/// measured cell height.
		/// </summary>
		protected override double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex, Size cellSize, out INotifyPropertyChanged axis)
		{
			axis = PrivateRows[currentLastAxisIndex];
			return PrivateRows[currentLastAxisIndex].Height < cellSize.Height ? cellSize.Height : PrivateRows[currentLastAxisIndex].Height;
		}

		/// <summary>
		/// Lays columns out from 0 in collection order, so widths 120 and 80 give offsets 0 and
		/// 120; every column is added as visible.
		/// </summary>
		protected override void CreateColumnOffset()
		{
			ColumnOffset.Clear();
			VisibleColumns.Clear();
			double left = 0;
			foreach (PivotHeaderColumn col in PrivateColumns)
			{
				ColumnOffset[col] = left;
				left += col.ColumnWidthInternal;
				VisibleColumns.Add(col);
			}
		}

		/// <summary>
		/// Stacks the Height of QueringRowsCount rows starting at VisibleRowStartIndex; each row in
		/// that range must be a PivotDataRow for the cast.
		/// </summary>
		protected override void CreateRowOffset()
		{
			RowOffset.Clear();
			VisibleRows.Clear();
			double top = 0;
			int max = GridLayout.VisibleRowStartIndex + GridLayout.QueringRowsCount;
			for (int i = GridLayout.VisibleRowStartIndex; i < max; i++)
			{
				var row = (PivotDataRow)PrivateRows[i];
				RowOffset[row] = top;
				VisibleRows.Add(row);
				top += row.Height;
			}
		}

		protected override System.Collections.ObjectModel.Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int queringCount, int visibleCount)
		{
			return GridLayout.GetVisibleRowsHeaderCells(startIndex, queringCount, visibleCount);
		}

		/// <summary>
		/// Gives any extra final width to the first column unless that column would become wider
		/// than the panel, then rebuilds the offsets; a desired width of 300 and a final width of
		/// 340 grow a 100-wide first column to 140.
		/// </summary>
		protected override void CorrectFirstAxis(Size finalSize)
		{
			if (finalSize.Width > DesiredSize.Width)
			{
				double diff = finalSize.Width - DesiredSize.Width;
				if (PrivateColumns[0].ColumnWidthInternal + diff > finalSize.Width)
				{
					return;
				}

				PrivateColumns[0].ColumnWidthInternal += finalSize.Width - DesiredSize.Width;
				CreateColumnOffset();
			}
		}

		/// <summary>
		/// Only a vertical offset is produced: the fraction of the scroll value times the height of
		/// the first visible row with positive height, so 5.5 and 30 give 15.
		/// </summary>
		protected override void EstimateOffsets(out double leftOffset, out double topOffset)
		{
			leftOffset = 0;
			topOffset = 0;
			if (PanelScrollBar != null)
			{
				double value = PanelScrollBar.Value;
				double resudual = value - (int)value;
				for (var i = 0; i < VisibleRows.Count; i++)
				{
					if (VisibleRows[i].Height > 0)
					{
						topOffset = VisibleRows[i].Height * resudual;
						break;
					}
				}
			}
		}

		protected override double DeterminateAvailableDimension(Size availableSize)
		{
			return availableSize.Height;
		}

		/// <summary>
		/// Hidden rows keep their stored height; visible rows grow to the cell height when it is
		/// larger.
		/// </summary>
		protected override double GetBiggerDimension(int currentIndex, Size cellSize)
		{
			if (!((PivotDataRow)PrivateRows[currentIndex]).IsVisible)
			{
				return PrivateRows[currentIndex].HeightInternal;
			}

			return System.Math.Max(PrivateRows[currentIndex].HeightInternal, cellSize.Height);
		}

		protected override Size EstimatePanelDesireSize()
		{
			double widthMeasure = 0, heightMeasure = 0;
			foreach (PivotHeaderColumn col in PrivateColumns)
			{
				widthMeasure += col.ColumnWidthInternal;
			}
			int max = GridLayout.VisibleRowStartIndex + GridLayout.QueringRowsCount;
			for (int i = GridLayout.VisibleRowStartIndex; i < max; i++)
			{
				var row = (PivotDataRow)PrivateRows[i];
				heightMeasure += row.Height;
			}

			var result = new Size(widthMeasure, heightMeasure);
			return result;
		}

		#endregion

		/// <summary>
		/// A header cell whose row has no offset gets height 0 and offset 0, and the row is
		/// inserted before the first visible row with a higher PrivateRows index; if there is no
		/// such row, it is not added to VisibleRows.
		/// </summary>
		protected override void ResetInvisibleAxis()
		{
			if (GridLayout.Grid.ParentInFrontForRows)
			{
				foreach (PivotHeaderCell cell in HeaderCells)
				{
					var row = (PivotDataRow)cell.Row;
					int index = PrivateRows.IndexOf(row);
					double value;
					if (!RowOffset.TryGetValue(row, out value))
					{
						row.HeightInternal = 0;
						RowOffset[row] = 0;
						for (int i = 0; i < VisibleRows.Count; i++)
						{
							int visibleIndex = PrivateRows.IndexOf(VisibleRows[i]);
							if (index < visibleIndex)
							{
								VisibleRows.Insert(i, row);
								break;
							}
						}
					}
				}
			}
		}

		#region Automation
		#region Automation

		// Summary:
		//     Returns class-specific System.Windows.Automation.Peers.AutomationPeer subclass
		//     to support UI Automation.
		//
		// Returns:
		//     The class-specific System.Windows.Automation.Peers.AutomationPeer subclass
		//     that should be used to implement UI Automation.
		protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
		{
			return new Synetors.Controls.Grids.AutomationPeers.PivotRowsPanelAutomationPeer(this);
		}

		protected override int GetHiddenAxisCount()
		{
			return GridLayout.HiddenRows.Count;
		}

		protected override int GetRealStartIndex(double scrollValue)
		{
			return GridLayout.GetRealRowStartIndex(scrollValue);
		}

		/// <summary>
		/// Counts hidden rows whose Index is below the given index.
		/// </summary>
		protected override int GeHiddenAxisCountBeforeIndex(int index)
		{
			return GridLayout.HiddenRows.Count(row => !row.IsVisible && row.Index < index);
		}

		/// <summary>
		/// Widens header columns so the measured cell width fits, except where set column widths
		/// fix them, in which case the cell is rendered at the existing width.
		/// </summary>
		protected override void EstimateWidths(PivotHeaderCell cell, Size cellSize)
		{
			if (cell == null)
			{
				return;
			}
			bool isWidthSet = false;
			int colSpan = cell.ColumnSpan;
			// Spanning cells use this branch only when super compact layout is off; otherwise they
			// are treated like single-column cells below.
			if (colSpan > 1 && !Grid.AllowSuperCompactLayout)
			{
				double curColumnsWidth = 0;
				int index = PrivateColumns.IndexOf(cell.Column);
				int stop = index + cell.ColumnSpan;
				double scrollValue = PanelScrollBar.Value;
				for (; index < stop; index++)
				{
					curColumnsWidth += PrivateColumns[index].ColumnWidthInternal;
					// In compact layout this stays false; otherwise it becomes true as soon as any
					// spanned column has a set width.
					isWidthSet = !Grid.AllowCompactLayout && (isWidthSet || PrivateColumns[index].IsColumnWidthSetFrom);
				}

				// When all spanned columns have width 0, compact layout gives the whole cell width
				// to the last spanned column, and other layouts split it evenly, so 90 over three
				// columns gives 30 each.
				if (curColumnsWidth == 0)
				{
					if (isWidthSet)
					{
						RenderCell(cell, curColumnsWidth, cell.Row.Height);
						return;
					}
					index = PrivateColumns.IndexOf(cell.Column);
					double cellWidth = cellSize.Width;
					if (Grid.AllowCompactLayout)
					{
						PrivateColumns[stop - 1].ColumnWidthInternal += cellWidth;
					}
					else
					{
						int colSpanCount = stop - index;
						for (; index < stop; index++)
						{
							PrivateColumns[index].ColumnWidthInternal = cellWidth / colSpanCount;
						}
					}
				}
				else if (curColumnsWidth < cellSize.Width)
				{
					if (isWidthSet)
					{
						RenderCell(cell, curColumnsWidth, cell.Row.Height);
						return;
					}
					index = PrivateColumns.IndexOf(cell.Column);
					// A shortfall goes to the last spanned column in compact layout, or is spread
					// in proportion to current widths, so columns of 40 and 60 under a cell of 150
					// gain 20 and 30.
					double recalculated = cellSize.Width - curColumnsWidth;
					if (Grid.AllowCompactLayout)
					{
						PrivateColumns[stop - 1].ColumnWidthInternal += recalculated;
					}
					else
						for (; index < stop; index++)
						{
							double val = PrivateColumns[index].ColumnWidthInternal;
							PrivateColumns[index].ColumnWidthInternal = val + (val / curColumnsWidth * recalculated);
						}
				}
			}
			else
			{
				// A column with a set width renders the cell at that width instead of growing.
				if (cell.Column.IsColumnWidthSetFrom)
				{
					RenderCell(cell, cell.Column.ColumnWidthInternal, cell.Row.Height);
					return;
				}
				if (cell.Column.ColumnWidthInternal < cellSize.Width)
				{
					cell.Column.ColumnWidthInternal = cellSize.Width;
				}
			}
		}
		#endregion //Automation
		#endregion //Automation

	}
}
