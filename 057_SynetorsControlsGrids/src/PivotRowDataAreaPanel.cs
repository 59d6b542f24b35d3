using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Synetors.Collections;
using Synetors;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Represents panel for rendering rows which are actually contains values in data field.
	/// </summary>
	public class PivotRowDataAreaPanel : PivotScrollPanel
	{
		#region Fields

		/// <summary>
		/// Rows laid out by the last measure pass, in display order, from both data rows and other
		/// row kinds.
		/// </summary>
		private readonly IList<PivotRowBase> _visibleRows;
		private readonly Collection<PivotRowBase> _nonReleasedRows;
		private readonly RectangleGeometry _clipRg;
		/// <summary>
		/// Last measured height; a change forces the bottom-up pass that recomputes
		/// OverrideVerticalMax.
		/// </summary>
		private double _previousDimension;
		private double previousAverageRowHeight;
		private bool scrollDown;

		#endregion // Fields

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="PivotRowDataAreaPanel"/> class.
		/// </summary>
		public PivotRowDataAreaPanel()
		{
			this._visibleRows = new List<PivotRowBase>();
			this._nonReleasedRows = new Collection<PivotRowBase>();

			this._clipRg = new RectangleGeometry();
			this.Clip = this._clipRg;
		}

		#endregion // Constructor

		#region Properties

		#region RowsManager [protected internal]
		/// <summary>
		/// Gets or sets the rows manager.
		/// </summary>
		/// <value>The rows manager.</value>
		protected internal PivotRowsManager RowsManager { get; set; }
		#endregion // RowsManager

		#region Grid [internal]

		internal override XamPivotGrid Grid
		{
			get
			{
				return base.Grid;
			}
			set
			{
				base.Grid = value;

				if (value != null)
				{
					// Unlike the data rows panel, this rebuilds and adds a new empty cell on every
					// non-null assignment, even for the same grid.
					this.EmptyPivotCell = new PivotCell
					{
						Row = this.GridLayout.Rows[this.GridLayout.VisibleRowStartIndex],
						Column = this.GridLayout.Columns[this.GridLayout.VisibleColumnStartIndex],
						Data = this.Grid.StringSetting.EmptyMeasuresAreaText,
						Grid = this.Grid
					};

					// set default control for empty cell
					this.EmptyPivotCell.Control = new PivotCellControl();
					this.EmptyPivotCell.Control.OnAttached(this.EmptyPivotCell);
					this.Children.Add(this.EmptyPivotCell.Control);

					// Row access and count go through the grid's rows manager.
					this.RowsManager = Grid.RowsManager;
				}
			}
		}

		#endregion // Grid

		#region VisibleRows [internal]

		internal IList<PivotRowBase> VisibleRows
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

			// The header cells recorded for rows during measure are cleared here before the row
			// header column widths are corrected.
			this.GridLayout.RowCreatedHeaderCell.Clear();
			this.GridLayout.CorrectLastRowHeaderColumnWidth();
			this.GridLayout.EstimateRowHeaderColumnOffset();

			if (this.EmptyPivotCell.Control != null)
				this.EmptyPivotCell.Control.Arrange(new Rect(-1000, -1000, 0, 0));

			foreach (var item in this._nonReleasedRows)
			{
				if (item.Control != null)
				{
					item.Control.Arrange(new Rect(-1000, -1000, 0, 0));
				}
			}

			this._nonReleasedRows.Clear();

			var vScroll = ScrollInfo.VerticalScrollBar;

			double offset = 0;

			if (vScroll != null && vScroll.Visibility == System.Windows.Visibility.Visible)
			{
				double realValue = vScroll.Value;
				double fragment  = realValue - (int)realValue;

				int rowIndex = this.GridLayout.GetRealRowStartIndex(realValue);

				var rowsManager = this.RowsManager;
				int dataRowsCount = rowsManager.RowsCount;

				while (rowIndex < dataRowsCount)
				{
					var rd = rowsManager.GetRow(rowIndex);

					// find the first non-hidden PivotDataRow
					if (rd.Height > 0)
					{
						offset = rd.Height * fragment;
						break;
					}

					rowIndex++;
				}
			}

			double y = -offset;
			int z = 0;

			// let's arrange
			foreach (var pair in this._visibleRows)
			{
				// Rows are stacked from the negative offset so the first row is partly hidden by
				// the scroll fraction.
				pair.Control.Arrange(new Rect(0, y, finalSize.Width, pair.Height));

				Canvas.SetZIndex(pair.Control, z);
				y += pair.Height;
				// Each lower row gets a smaller ZIndex, so a row draws above the rows beneath it.
				z--;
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
			// Since the vertical scrollbar position is based on the height of the visible row data, we need
			// set a windows while we are doing the measure so that various areas don't attempt to estimate
			// based on the estimated row height. if we did then we may give a more incorrect scroll extent
			// for the vertical scrollbar.
			//
			this.GridLayout.IsBlockRowsMeasure = true;

			// compare the availableSize to the _previousDimension
			// if different then the vertical maximum is recalculated
			bool needsAltMeasure = false;
			if (this._previousDimension != availableSize.Height)
			{
				needsAltMeasure = true;
			}
			// Stored after the comparison so the bottom-up pass runs only once per height change.
			this._previousDimension = availableSize.Height;

			this.GridLayout.RowCreatedHeaderCell.Clear();

			var vScroll = ScrollInfo.VerticalScrollBar;
			double offset = vScroll != null ? vScroll.Value : 0;

			int rowIndex = this.GridLayout.GetRealRowStartIndex(offset);

			// Set before rows render so rendering rows see the new start index.
			this.GridLayout.VisibleRowStartIndex = rowIndex;

			// Copy of the old rows; rows rendered by the bottom-up pass are added to it too, so
			// ones that end up unseen get released.
			var assistList = new List<PivotRowBase>(this._visibleRows);// used later
			this._visibleRows.Clear();

			var rowsManager = this.RowsManager;
			int dataRowsCount = rowsManager.RowsCount;

			double y = 0;
			double y2 = 0;
			double width = 0;
			Size rowSize = Size.Empty;

			bool isLastRow = false;

			while (y < availableSize.Height && rowIndex < dataRowsCount)
			{
				var row = rowsManager.GetRow(rowIndex);

				var dataRow = row as PivotDataRow;

				// Only data rows can be hidden; other row kinds are always rendered.
				if (dataRow != null && !dataRow.IsVisible)
					rowIndex++;
				else
				{
					rowSize = row.Render(availableSize, this);

					width = Math.Max(rowSize.Width, width);

					if (y == 0 && vScroll != null)
					{
						double fragment = vScroll.Value - (int)vScroll.Value;

						// Assigned, not added, since y is still 0 here: a 20-pixel row at fraction
						// 0.25 gives 15.
						y = rowSize.Height * (1 - fragment);
					}
					else
						y += rowSize.Height;

					// Full unclipped height of the rendered rows, without the scroll fraction.
					y2 += rowSize.Height;

					rowIndex++;

					this._visibleRows.Add(row);
				}
			}

			int addedToEnd = 0;
			double addedRowsHeight = 0;

			// when we go past the bottom we need to adjust the overridemax property
			if ((this.GridLayout.OverrideVerticalMax < 0 && y >= availableSize.Height)
				|| (needsAltMeasure && !double.IsInfinity(availableSize.Height)))
			{
				addedToEnd = 0;
				addedRowsHeight = 0;

				int index = rowsManager.RowsCount - 1;

				while (index > -1 && addedRowsHeight < availableSize.Height)
				{
					var row = rowsManager.GetRow(index);

					var dataRow = row as PivotDataRow;

					if (dataRow != null && !dataRow.IsVisible)
					{
						index--;
						continue;
					}

					// Rows that were not rendered in the visible area are rendered here;
					// for the others the already established control size is used.
					// Since we walk the rows in reverse order we start with the last row
					// and keep going until we fill the available height.
					if (index >= rowIndex || row.Control == null)
					{
						rowSize = row.Render(availableSize, this);

						assistList.Add(row);
					}

					// Read after rendering, so a row whose Render attached no control would fail
					// here.
					rowSize = row.Control.DesiredSize;

					addedRowsHeight += rowSize.Height;
					addedToEnd++;
					index--;
				}

				// on the last item in the list
				var difference = (addedRowsHeight - availableSize.Height) / rowSize.Height;

				// Scroll maximum in rows: the rows before those filling the last page, less hidden
				// rows, plus the fraction, so the last row ends at the bottom edge.
				this.GridLayout.OverrideVerticalMax = rowsManager.RowsCount - addedToEnd - this.GridLayout.HiddenRows.Count + difference;
			}
			
			this.GridLayout.QueringRowsCount = this._visibleRows.Count;
			// Counts skipped hidden rows too, since it spans from the start index to the index
			// past the last row examined.
			this.GridLayout.VisibleRowsCount = rowIndex - this.GridLayout.VisibleRowStartIndex;

			this.ThrowoutUnusedRows(assistList);
			
			// The desired size is clamped to what is available so the parent never gets more than
			// it offered.
			if (width > availableSize.Width)
				width = availableSize.Width;

			if (y > availableSize.Height)
				y = availableSize.Height;
			
			// Reset only on normal return; an exception during rendering would leave row
			// estimation blocked.
			this.GridLayout.IsBlockRowsMeasure = false;
			return new Size(width, y);
		}
		#endregion // MeasureOverride

		#endregion // Base class overrides

		#region Methods

		#region RenderEmptyCell

		private Size RenderEmptyCell(Size availableSize)
		{
			if (this.GridLayout.IsColumnDimensionSelected ||
				this.Grid.IsColumnResizing ||
				this.GridLayout.Columns[this.GridLayout.VisibleColumnStartIndex].IsColumnWidthSetFrom)
			{
				double width = 0;

				var gridLayout = this.GridLayout;

				for (int i = Math.Min(gridLayout.VisibleColumnsCount + gridLayout.VisibleColumnStartIndex, gridLayout.Columns.Count), j = gridLayout.VisibleColumnStartIndex; j < i; j++)
					width += gridLayout.Columns[j].ColumnWidthInternal;

				this.EmptyPivotCell.Control.Measure(new Size(width, availableSize.Height));
			}
			else
				this.EmptyPivotCell.Control.Measure(availableSize);

			var cellDesiredSize = this.EmptyPivotCell.Control.DesiredSize;

			if (this.GridLayout.Rows[this.GridLayout.VisibleRowStartIndex].Height < cellDesiredSize.Height)
				this.GridLayout.Rows[this.GridLayout.VisibleRowStartIndex].HeightInternal = cellDesiredSize.Height;

			if (this.GridLayout.Columns[this.GridLayout.VisibleColumnStartIndex].ColumnWidthInternal < cellDesiredSize.Width && !this.GridLayout.IsColumnDimensionSelected)
				this.GridLayout.Columns[this.GridLayout.VisibleColumnStartIndex].MaxColumnWidthFromDataCell = cellDesiredSize.Width;

			return cellDesiredSize;
		}

		#endregion // RenderEmptyCell 

		#region ArrangeEmptyCell

		private Size ArrangeEmptyCell(Size finalSize)
		{
			Rect rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
			this.EmptyPivotCell.Control.Arrange(rect);
			return finalSize;
		}

		#endregion // ArrangeEmptyCell

		#region ThrowoutUnusedRows
		/// <summary>
		/// Throws the out unused rows.
		/// </summary>
		/// <param name="previousVisibleRows">The previous visible rows.</param>
		private void ThrowoutUnusedRows(IEnumerable<PivotRowBase> previousVisibleRows)
		{
			foreach (var rowPair in previousVisibleRows)
			{
				// Short-circuits in order: rows still visible and rows with no control are
				// skipped, and Release is called only for the rest.
				if (!this._visibleRows.Contains(rowPair) &&
					rowPair.Control != null &&
				    !rowPair.Release( this ) )
						this._nonReleasedRows.Add(rowPair);
			}
		}

		#endregion // ThrowoutUnusedRows

		#endregion // Methods

		#region Events

		#region ScrollValueChanged

		/// <summary>
		/// Invoked whenever the vertical scroll info changes or the scrollbar state changes
		/// </summary>
		public event EventHandler<EventArgs> ScrollValueChanged;

		#endregion // ScrollValueChanged

		#endregion // Events
	}
}
