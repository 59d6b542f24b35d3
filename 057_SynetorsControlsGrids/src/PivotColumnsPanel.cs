using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Grids.Primitives;
using System.Linq;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Synetors.Controls.Grids.AutomationPeers;

namespace Synetors.Controls.Grids
{
    /// <summary>
	/// Arranges and displays the <see cref="PivotHeaderCell"/> of the data column headers. It also helps with scrolling functionality it arranges cells.
	/// </summary>
	/// <remarks>
	/// The <see cref="PivotColumnsPanel"/> class is the main part for the <see cref="XamPivotGrid"/> data headers. The pane content is 
	/// <see cref="PivotHeaderCell"/> who arranges and displays the <see cref="DataHeader"/> infromation in the data headers in the operational data store.
	/// </remarks>
	public class PivotColumnsPanel : PivotHeaderPanel
    {
		#region Members
		PivotRowBaseCollection _rows;
		PivotColumnBaseCollection _columns;
		#endregion // Members

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="PivotColumnsPanel" /> class.
		/// </summary>
		public PivotColumnsPanel()
			: base()
		{
			XamPivotGrid.SetPivotPartType(this, PivotPartType.Columns);
		}
		#endregion // Constructor

		#region Private Properties

		/// <summary>
		/// Gets or sets a value indicating whether measure the headers panel to the top.
		/// </summary>
		/// <value><c>true</c> to measure to the top; otherwise, <c>false</c>.</value>
		protected override bool IsReverseMeasure
		{
			get
			{
				return this.IsReverseCellsMeasure;
			}
			set
			{
				this.IsReverseCellsMeasure = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the index to start measuring headers.
		/// </summary>
		/// <value>The index to start measuring the cells.</value>
		protected override int ReverseAxisStartInxed
		{
			get
			{
				return this.ReverseCellStartIndex;
			}
			set
			{
				this.ReverseCellStartIndex = value;
			}
		}

		/// <summary>
		/// Gets the scroll bar which is the parent for the panel.
		/// </summary>
		/// <value></value>
		protected override ScrollBar PanelScrollBar
		{
			get { return this.ScrollInfo.HorizontalScrollBar; }
		}

		/// <summary>
		/// Gets or sets the overriding demension in pixels to scroll.
		/// </summary>
		/// <value>The override scroll max.</value>
		protected override double OverrideScrollMax
		{
			get { return this.GridLayout.OverrideHorizontalMax; }
			set { this.GridLayout.OverrideHorizontalMax = value; }
		}

		/// <summary>
		/// Gets or sets the visible header demension in pixels.
		/// </summary>
		/// <value>The visible header demension.</value>
		protected override double VisibleHeaderDemension
		{
			get
			{
				return this.GridLayout.VisibleColumnsWidth;
			}
			set
			{
				this.GridLayout.VisibleColumnsWidth = value;
			}
		}

		/// <summary>
		/// Gets the current axis header cells provider (for this panel the column axis).
		/// </summary>
		/// <value>The axis header cells provider.</value>
		protected override AxisProvider AxisHeaderCellProvider
		{
			get
			{
				return this.GridLayout.ColumnHeaderCellsProvider;
			}
		}

		/// <summary>
		/// Gets the rows to use when updating the offset.
		/// </summary>
		/// <value>All visible row cells.</value>
		protected internal override PivotRowBaseCollection PrivateRows
		{
			// Both collections are created lazily and cached on first use; later changes to the
			// layout's lists are not picked up.
			get { return this._rows ?? (this._rows = new PivotRowBaseCollection(this.GridLayout.PrivateRowsForColumnPanel)); }
		}

		/// <summary>
		/// Gets the columns to use when updating offsets.
		/// </summary>
		/// <value>All visible column cells.</value>
		protected override PivotColumnBaseCollection PrivateColumns
		{
			get { return _columns ?? (this._columns = new PivotColumnBaseCollection(this.GridLayout.Columns)); }
		}
		#endregion // Private Properties

		#region Overrides

		/// <summary>
		/// Indicates if the axis has to be visible or otherwise falls into the virtualized and pooled cell. This
		/// takes into account the hidden axis.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected override bool IsAxisVisible(int index)
		{
			return Grid.DataColumns[index].IsVisible;
		}

		/// <summary>
		/// Creates the Row offset to translate the view.
		/// </summary>
		protected override void CreateRowOffset()
		{
			this.RowOffset.Clear();
			this.VisibleRows.Clear();

			double rowOffset = 0;
			foreach (PivotHeaderRow row in this.PrivateRows)
			{
				this.RowOffset[row] = rowOffset;
				rowOffset += row.Height;
				this.VisibleRows.Add(row);
			}
		}

		/// <summary>
		/// Creates the Column offset to translate the view.
		/// </summary>
		protected override void CreateColumnOffset()
		{
			double columnOffset = 0;
			this.ColumnOffset.Clear();
			this.VisibleColumns.Clear();

			// Only the columns in the layout's queried window get offsets; other columns' cells
			// are clipped in ArrangeCell.
			for (int c = this.GridLayout.VisibleColumnStartIndex + this.GridLayout.QueringColumnsCount, i = this.GridLayout.VisibleColumnStartIndex; i < c; i++)
			{
				PivotDataColumn column = (PivotDataColumn)this.PrivateColumns[i];
				this.ColumnOffset[column] = columnOffset;
				this.VisibleColumns.Add(column);
				columnOffset += column.ColumnWidthInternal;
			}
		}

		/// <summary>
		/// Gets a <see cref="PivotHeaderCell"/> which is gattered from current pivot header panels
		/// </summary>
		/// <param name="startIndex"></param>
		/// <param name="queringCount"></param>
		/// <param name="visibleCount"></param>
		/// <returns></returns>
		protected override Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int queringCount, int visibleCount)
		{
			return this.GridLayout.GetVisibleColumnsHeaderCells(startIndex, queringCount, visibleCount);
		}



		/// <summary>
		/// Sets the cell axis and measures.
		/// </summary>
		/// <param name="cell">The cell.</param>
		/// <param name="currentLastAxisIndex">Index of the current last axis.</param>
		/// <param name="cellSize">Size of the cell.</param>
		/// <param name="axis">The axis.</param>
		/// <returns></returns>
		protected override double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex, Size cellSize, out INotifyPropertyChanged axis)
		{
			axis = this.PrivateColumns[currentLastAxisIndex];

			// MaxColumnWidthFromDataCell should be used when estimating the panel desired width since its size doesn't 
			// match the size of the actual column headers, which are given different sizes to keep their layout consistent.
			return Math.Max(((PivotDataColumn)this.PrivateColumns[currentLastAxisIndex]).MaxColumnWidthFromDataCell, cellSize.Width);
		}

		/// <summary>
		/// Corrects the first axis.
		/// </summary>
		/// <param name="finalSize">Size of the final.</param>
		protected override void CorrectFirstAxis(Size finalSize)
		{
			if (finalSize.Height > this.DesiredSize.Height)
			{
				// Extra vertical space goes to the first header row, and the row offsets are
				// rebuilt to match.
				this.PrivateRows[0].HeightInternal += finalSize.Height - this.DesiredSize.Height;
				this.CreateRowOffset();
			}
		}

		/// <summary>
		/// Evaluates the translation offset from the scroll offset to translate the cells using that offset.
		/// </summary>
		protected override void EstimateOffsets(out double leftOffset, out double topOffset)
		{
			topOffset = 0;
			leftOffset = 0;

			if (this.PanelScrollBar != null)
			{
				double tempValue = this.PanelScrollBar.Value;
				// moving content is horizontsl thus offset accordingly.
				double offsetVal = (tempValue - (int)tempValue);
				for (int i = 0; i < this.VisibleColumns.Count; i++)
				{
					// The fraction is applied to the first column with a non-zero width, skipping
					// collapsed hidden columns.
					if (this.VisibleColumns[i].ColumnWidthInternal > 0)
					{
						leftOffset = this.VisibleColumns[i].ColumnWidthInternal * offsetVal;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Determinates the mean value of the <see cref="Grid.ActualWidth"/>.
		/// </summary>
		/// <returns>
		/// Returns a <see cref="Grid.ActualWidth"/>.
		/// </returns>
		protected override double DeterminateAvailableDimension(Size availableSize)
		{
			return availableSize.Width;
		}

		/// <summary>
		/// Gets the bigger dimension based on a <see cref="Size"/> and the current index used.
		/// </summary>
		/// <param name="currentIndex"></param>
		/// <param name="cellSize"></param>
		/// <returns></returns>
		protected override double GetBiggerDimension(int currentIndex, Size cellSize)
		{
			PivotDataColumn currentColumn = (PivotDataColumn)this.PrivateColumns[currentIndex];

			// A hidden column keeps its stored width and ignores the measured cell.
			if (!currentColumn.IsVisible)
			{
				return currentColumn.ColumnWidthInternal;
			}

			return Math.Max(currentColumn.ColumnWidthInternal, cellSize.Width);
		}

		/// <summary>
		/// Estimates the desired size of the panel based on all current visible items (cells).
		/// </summary>
		/// <returns></returns>
		protected override Size EstimatePanelDesireSize()
		{
			double trialPanelyDesireSize = 0;
			foreach (PivotHeaderRow row in this.PrivateRows)
			{
				trialPanelyDesireSize += row.Height;
			}

			double trialPanelxDesireSize = 0;
			for (int c = this.GridLayout.VisibleColumnStartIndex + this.GridLayout.QueringColumnsCount, i = this.GridLayout.VisibleColumnStartIndex; i < c; i++)
			{
				var column = (PivotDataColumn)this.PrivateColumns[i];

				trialPanelxDesireSize += column.ColumnWidthInternal;
			}

			return new Size(trialPanelxDesireSize, trialPanelyDesireSize);
		}

		/// <summary>
		/// Resets column width and ordered columns to hidden columns
		/// </summary>
		protected override void ResetInvisibleAxis()
		{
			// With parents in front, spanning cells may sit on columns outside the queried window.
			// Those columns get zero width and offset and are inserted into VisibleColumns in
			// index order, so spans stay aligned.
			if (this.GridLayout.Grid.ParentInFrontForColumns)
			{
				PivotColumnBase clearedColumn;
				foreach (PivotHeaderCell cell in HeaderCells)
				{
					clearedColumn = cell.Column;
					int indexValue = this.PrivateColumns.IndexOf(clearedColumn);

					double bias;
					if (!this.ColumnOffset.TryGetValue(clearedColumn, out bias))
					{
						clearedColumn.ColumnWidthInternal = 0;
						clearedColumn.MaxColumnWidthFromDataCell = 0;
						this.ColumnOffset[clearedColumn] = 0;

						for (int i = 0; i < this.VisibleColumns.Count; i++)
						{
							int tempIndex = this.PrivateColumns.IndexOf(this.VisibleColumns[i]);
							// If no visible column comes after it, the cleared column is not
							// inserted.
							if (indexValue < tempIndex)
							{
								this.VisibleColumns.Insert(i, clearedColumn);
								break;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
        /// Gets the real start index.
        /// </summary>
        /// <param name="scrollValue">The scroll value.</param>
        /// <returns></returns>
        protected override int GetRealStartIndex(double scrollValue)
        {
            return this.GridLayout.GetRealColumnStartIndex(scrollValue);
        }

        /// <summary>
        /// Returns <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> for <see cref="Synetors.Controls.Grids.PivotColumnsPanel"/> object
        /// </summary>
        /// <returns>
        /// The object that is returned to <see cref="PivotColumnsPanelAutomationPeer"/>
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new PivotColumnsPanelAutomationPeer(this);
        }
        #endregion

		/// <summary>
		/// Returns Hidden axis count.
		/// </summary>
		/// <returns>Returns Hidden axis count.</returns>
		protected override int GetHiddenAxisCount()
		{
			return GridLayout.HiddenColumns.Count;
		}

		/// <summary>
		/// Returns hidden axis count before current index
		/// </summary>
		/// <param name="index">index</param>
		/// <returns>Hidden axis count before current index.</returns>
		protected override int GeHiddenAxisCountBeforeIndex(int index)
		{
			// Counts hidden columns before the index; used in MeasureOverride to turn an axis
			// index back into a scroll value.
			return GridLayout.HiddenColumns.Count(column => !column.IsVisible && column.Index < index);
		}
	}
}
