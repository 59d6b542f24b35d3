using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Synetors.Controls.Grids.AutomationPeers;
using Synetors.Collections;
using Synetors;
using System.Linq;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Represents panel for rendering rows which are actually contains values in data field.
	/// </summary>
	public class PivotDataRowsPanel : PivotScrollPanel
	{
		#region Fields

		/// <summary>
		/// Rows whose controls were placed by the last measure pass, in top-to-bottom order;
		/// arrange walks this list to stack them.
		/// </summary>
		private readonly IList<PivotDataRow> _visibleRows;
		/// <summary>
		/// Rows the recycling manager refused to take back; the next arrange parks them off-screen
		/// and then forgets them.
		/// </summary>
		private readonly Collection<PivotDataRow> _nonReleasedRows;
		/// <summary>
		/// One geometry kept for the panel's lifetime so each arrange only updates its Rect instead
		/// of allocating a new clip.
		/// </summary>
		private readonly RectangleGeometry _clipRg;

		#endregion // Fields

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="PivotDataRowsPanel"/> class.
		/// </summary>
		public PivotDataRowsPanel()
		{
			// Tags this panel as the measures part of the pivot grid.
			XamPivotGrid.SetPivotPartType(this, PivotPartType.Measures);

			this._visibleRows = new List<PivotDataRow>();
			this._nonReleasedRows = new Collection<PivotDataRow>();

			this._clipRg = new RectangleGeometry();
			this.Clip = this._clipRg;
		}

		#endregion // Constructor

		#region Properties

		#region Grid [internal]

		internal override XamPivotGrid Grid
		{
			get
			{
				return base.Grid;
			}
			set
			{
				// Guarded so assigning the same grid again does not add a second empty-cell
				// control to Children.
				if (value != null && base.Grid != value)
				{
					// set grid to base
					base.Grid = value;

					// The placeholder shown when no measure is selected is bound to the first
					// visible row and column, so those indexes must be valid when the grid is
					// assigned.
					this.EmptyPivotCell = new PivotCell
					{
						Row = this.GridLayout.Rows[this.GridLayout.VisibleRowStartIndex],
						Column = this.GridLayout.Columns[this.GridLayout.VisibleColumnStartIndex],
						Data = this.Grid.StringSetting.EmptyMeasuresAreaText,
						Grid = this.Grid
					};

					// set default control for empty cell
					this.EmptyPivotCell.Control = new PivotCellControl();
					// The control is attached before it is added so it already carries the cell's
					// data on its first measure.
					this.EmptyPivotCell.Control.OnAttached(this.EmptyPivotCell);
					this.Children.Add(this.EmptyPivotCell.Control);
				}
			}
		}

		#endregion // Grid

		#region VisibleRows [internal]

		internal IList<PivotDataRow> VisibleRows
		{
			get
			{
				return this._visibleRows;
			}
		}

		#endregion // VisibleRows

		#region EmptyPivotCell [protected internal]

		/// <summary>
		/// Gets <see cref="T:EmptyPivotCell"/> instance.
		/// </summary>
		/// <value>The empty pivot cell.</value>
		protected internal virtual PivotCell EmptyPivotCell { get; private set; }

		#endregion // EmptyPivotCell

		#endregion Properties

		#region Base class overrides

		#region ArrangeOverride
		/// <summary>
		/// Override for setting layout logic.
		/// </summary>
		/// <param name="finalSize">The final size.</param>
		/// <returns></returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			base.ArrangeOverride(finalSize);

			// The clip may have changed as a result of another grid resizing, scroll, etc.
			//
			this._clipRg.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);

			// With no measure selected only the placeholder is arranged, filling the whole panel;
			// rows are skipped.
			if (this.Grid.GridLayout.IsMeasureSelectedInternal == false)
				return this.ArrangeEmptyCell(finalSize);

			// otherwise ensure that no cell ths is visible
			if (this.EmptyPivotCell.Control != null)
				this.EmptyPivotCell.Control.Arrange(new Rect(-1000, -1000, 0, 0));

			// Move the rows that could not be released out of view
			foreach (PivotDataRow row in _nonReleasedRows)
				if (row.Control != null)
					row.Control.Arrange(new Rect(
						-1000,
						-1000,
						0,
						0));

			// Cleared after parking so each refused row is moved out of view once, not on every
			// later arrange.
			this._nonReleasedRows.Clear();

			var vScroll	= ScrollInfo.VerticalScrollBar;
			
			double offset = 0;

			if (vScroll != null && vScroll.Visibility == System.Windows.Visibility.Visible)
			{
				double realValue = vScroll.Value;
				// The scroll value is a row index with a fractional part; for 12.25 the first row
				// is scrolled a quarter out of view.
				double fragment  = realValue - (int)realValue;

				int rowIndex = this.GridLayout.GetRealRowStartIndex(realValue);

				var dataRows = this.Grid.DataRows;
				int dataRowsCount = dataRows.Count;

				// Hidden rows have height 0, so the fraction is applied to the first row that
				// actually has height; with no such row the offset stays 0.
				while (rowIndex < dataRowsCount)
				{
					var rd = dataRows[rowIndex];

					// find the first non-hidden PivotDataRow
					if (rd.Height > 0)
					{
						offset = rd.Height * fragment;
						break;
					}

					rowIndex++;
				}
			}

			// Starting above zero pushes the partly scrolled first row up, e.g. a 20-pixel row at
			// fraction 0.25 starts at -5.
			double y = -offset;

			// let's arrange
			foreach (var pair in this._visibleRows)
			{
				// Set the ZIndex to -1 to make sure they appear below 
				// the other chrome elements so that we don't leave artifacts of the
				// chrome.
				pair.Control.Arrange(new Rect(0, y, finalSize.Width, pair.Height));
				
				// A negative ZIndex keeps the row controls below the panel's other chrome so
				// scrolling leaves no artifacts.
				Canvas.SetZIndex(pair.Control, -1);
				y += pair.Height;
			}

			return finalSize;
		}

		#endregion // ArrangeOverride

		#region MeasureOverride

		/// <summary>
		/// Override for setting measure logic.
		/// </summary>
		/// <param name="availableSize">Size available to render in.</param>
		/// <returns></returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			Size resultSize = availableSize;

			// if measures are not selected, show the empty cell
			if (this.GridLayout.IsMeasureSelectedInternal == false)
			{
				// The previous rows are copied before clearing because ThrowoutUnusedRows releases
				// every old row not in the new visible list; here that list is empty, so all are
				// released.
				List<PivotDataRow> previousVisibleRows = new List<PivotDataRow>(this._visibleRows);
				this._visibleRows.Clear();
				this.ThrowoutUnusedRows(previousVisibleRows);

				resultSize = this.RenderEmptyCell(availableSize);
			}
			else
			{
				List<PivotDataRow> previousVisibleRows = new List<PivotDataRow>(this._visibleRows);

				this._visibleRows.Clear();

				var vScroll = ScrollInfo.VerticalScrollBar;
				// Without a scrollbar the panel always starts from the first real row.
				double offset = vScroll != null ? vScroll.Value : 0;

				int rowIndex = this.GridLayout.GetRealRowStartIndex(offset);

				var dataRows = this.Grid.DataRows;
				int dataRowsCount = dataRows.Count;

				double y = 0;
				double width = 0;

				// Stops as soon as the available height is filled or rows run out, so only rows
				// that can be seen get controls.
				while (y < availableSize.Height && rowIndex < dataRowsCount)
				{
					// The pivot grid may be hiding some rows so make sure the row is visible
					// otherwise skip it and increment the rowIndex
					if (!this.GridLayout.Rows[rowIndex].IsVisible && rowIndex > 0 && !this.GridLayout.Rows[rowIndex - 1].IsVisible)
						rowIndex++;
					else
					{
						PivotDataRow row = dataRows[rowIndex];

						var size = this.RenderRow(row, availableSize);

						width = Math.Max(size.Width, width);

						if (y == 0 && vScroll != null)
						{
							double fragment = vScroll.Value - (int)vScroll.Value;

							// Only the first rendered row is shortened by the scroll fraction,
							// e.g. a 20-pixel row at fraction 0.25 counts as 15.
							if (fragment == 0)
								y += row.Height;
							else
							{
								double offsetY = row.Height * (1 - fragment);

								y += offsetY;
							}
						}
						else
							y += row.Height;

						rowIndex++;

						this._visibleRows.Add(row);
					}
				}

				// release the row controls that are no longer visible, but only after
				// we have processed the current measure
				this.ThrowoutUnusedRows(previousVisibleRows);

				// The height may exceed availableSize because the last row can be cut off at the
				// bottom.
				resultSize = new Size(width, y);
			}

			return resultSize;
		}

		#endregion // MeasureOverride

		#region OnCreateAutomationPeer

		/// <summary>
		/// Returns a <see cref="PivotDataRowsPanelAutomationPeer"/>.
		/// </summary>
		/// <returns></returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new PivotDataRowsPanelAutomationPeer(this);
		}

		#endregion // OnCreateAutomationPeer

		#endregion // Base class overrides

		#region Methods

		#region RenderRow

		/// <summary>
		/// Renders the row.
		/// </summary>
		/// <param name="row">The row.</param>
		/// <param name="availableSize">Size of the available.</param>
		/// <returns></returns>
		protected virtual Size RenderRow(PivotDataRow row, Size availableSize)
		{
			// A null row takes no space.
			if (row == null)
				return Size.Empty;

			// Let the entire row be attached before we measure it.
			//
			// try to create cell if it does not exist
			if (null == row.Control)
				RecyclingManager.Manager.AttachElement(row, this);

			if (row.Control != null)
			{
				// Invalidated first so the row re-measures even when availableSize matches the
				// last call.
				row.Control.InvalidateMeasure();
				row.Control.Measure(availableSize);

				return row.Control.DesiredSize;
			}


			// When no control could be attached the row claims the whole available size.
			return availableSize;
		}

		#endregion RenderRow

		private Size RenderEmptyCell(Size availableSize)
		{
			// When column widths are already known, the placeholder is measured against the summed
			// widths of the visible columns instead of the full panel width.
			if (this.GridLayout.IsColumnDimensionSelected ||
				this.Grid.IsColumnResizing ||

				this.GridLayout.Columns[this.GridLayout.VisibleColumnStartIndex].IsColumnWidthSetFrom)
			{
				double width = 0;

				var gridLayout = GridLayout;

				// The upper bound is clamped to Columns.Count so a visible count past the end does
				// not index out of range.
				for (int i = Math.Min(gridLayout.VisibleColumnsCount + gridLayout.VisibleColumnStartIndex, gridLayout.Columns.Count), j = gridLayout.VisibleColumnStartIndex; j < i; j++)
					width += gridLayout.Columns[j].ColumnWidthInternal;

				this.EmptyPivotCell.Control.Measure(new Size(width, availableSize.Height));
			}
			else
				this.EmptyPivotCell.Control.Measure(availableSize);

			var cellDesiredSize = this.EmptyPivotCell.Control.DesiredSize;

			// Grows the first visible row and column to fit the placeholder; they are never shrunk
			// here.
			if (this.GridLayout.Rows[this.GridLayout.VisibleRowStartIndex].Height < cellDesiredSize.Height)
				this.GridLayout.Rows[this.GridLayout.VisibleRowStartIndex].HeightInternal = cellDesiredSize.Height;

			if (this.GridLayout.Columns[this.GridLayout.VisibleColumnStartIndex].ColumnWidthInternal < cellDesiredSize.Width && !this.GridLayout.IsColumnDimensionSelected)
				this.GridLayout.Columns[this.GridLayout.VisibleColumnStartIndex].MaxColumnWidthFromDataCell = cellDesiredSize.Width;

			return cellDesiredSize;
		}

		/// <summary>
		/// Gives the placeholder the whole panel.
		/// </summary>
		private Size ArrangeEmptyCell(Size finalSize)
		{
			Rect rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
			this.EmptyPivotCell.Control.Arrange(rect);

			return finalSize;
		}

		#region ThrowoutUnusedRows
		/// <summary>
		/// Throws the out unused rows.
		/// </summary>
		/// <param name="previousVisibleRows">The previous visible rows.</param>
		private void ThrowoutUnusedRows(IEnumerable<PivotDataRow> previousVisibleRows)
		{
			foreach (var rowPair in previousVisibleRows)
			{
				// A row still in the new visible list keeps its control; only rows that dropped
				// out and still hold a control are released.
				if (!this._visibleRows.Contains(rowPair))
				{
					if (rowPair.Control != null)
					{
						this.ReleaseRow(rowPair);
					}
				}
			}
		}

		#endregion // ThrowoutUnusedRows

		#region ReleaseRow

		internal void ReleaseRow(PivotDataRow row)
		{
			// A row the recycling manager does not take back is kept so arrange can move it out of
			// view.
			if (!RecyclingManager.Manager.ReleaseElement(row, this))
				this._nonReleasedRows.Add(row);
		}

		#endregion // ReleaseRow

		#endregion // Methods
	}
}
