using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Synetors.Controls.Grids.Primitives;

namespace Synetors.Controls.Grids
{
    /// <summary>
	/// An abstract class with the shared functionality for the pivot header columns and pivot header rows panels.
	/// </summary>
	public abstract class PivotHeaderPanel : PivotScrollPanel
	{
		#region Members

		/// <summary>
		/// Axes (columns) whose PropertyChanged is hooked to the grid panel during the last-element
		/// measure; unhooked before each re-measure and on Unload so the grid keeps no stale
		/// handlers.
		/// </summary>
		private readonly List<INotifyPropertyChanged> _lastMeasureHeader;
		/// <summary>
		/// Available dimension from the previous measure pass; a change forces the scroll maximum
		/// to be recomputed.
		/// </summary>
		private double _previousDimension;
		/// <summary>
		/// Cells already rendered by the main measure loop, so RenderFakeCells does not render them
		/// a second time.
		/// </summary>
		private readonly List<PivotHeaderCell> _alreadyRendered = new List<PivotHeaderCell>();

		#endregion // Members

		/// <summary>
		/// Initializes a new instance of the <see cref="PivotHeaderPanel"/> class.
		/// </summary>
		protected PivotHeaderPanel()
		{
			// All lookups start empty; ArrangeOverride rebuilds the offsets and visible lists on
			// every arrange.
			this.HeaderCells = new Collection<PivotHeaderCell>();
			this.RowOffset = new Dictionary<PivotRowBase, double>();
			this.ColumnOffset = new Dictionary<PivotColumnBase, double>();
			this.VisibleRows = new Collection<PivotRowBase>();
			this.VisibleColumns = new List<PivotColumnBase>();
			this._lastMeasureHeader = new List<INotifyPropertyChanged>();
		}

		#region Properties


		/// <summary>
		/// Gets a <see cref="PivotHeaderCell"/> list with the visible cells.
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		public Collection<PivotHeaderCell> HeaderCells { get; private set; }


		/// <summary>
		/// Gets a <see cref="PivotHeaderRow"/> list with the visible rows.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		protected Collection<PivotRowBase> VisibleRows { get; set; }

		/// <summary>
		/// Gets a <see cref="PivotColumnBase"/> list with the visible columns.
		/// </summary>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		protected List<PivotColumnBase> VisibleColumns { get; set; }

		/// <summary>
		/// Gets or sets a <see cref="Dictionary{PivotHeaderRow,Double}"/> with the row offsets.
		/// </summary>
		/// <value>The row offset.</value>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		protected Dictionary<PivotRowBase, double> RowOffset { get; set; }

		/// <summary>
		/// Gets or sets a <see cref="PivotHeaderColumn"/> list with the column offsets.
		/// </summary>
		/// <value>The column offset.</value>
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		protected Dictionary<PivotColumnBase, double> ColumnOffset { get; private set; }

		#endregion // Properties

		#region Abstract members

		/// <summary>
		/// Gets or sets a value indicating whether the headers are measured in reverse order.
		/// </summary>
		protected abstract bool IsReverseMeasure { get; set; }

		/// <summary>
		/// Gets or sets the index from which the reverse measure starts.
		/// </summary>
		protected abstract int ReverseAxisStartInxed { get; set; }

		/// <summary>
		/// Gets the scroll bar which scrolls the panel.
		/// </summary>
		protected abstract ScrollBar PanelScrollBar { get; }

		/// <summary>
		/// Gets the provider of the axis header cells.
		/// </summary>
		protected abstract AxisProvider AxisHeaderCellProvider { get; }

		/// <summary>
		/// Gets or sets the overriding maximum scroll value.
		/// </summary>
		protected abstract double OverrideScrollMax { get; set; }

		/// <summary>
		/// Gets or sets the visible header demension in pixels.
		/// </summary>
		protected abstract double VisibleHeaderDemension { get; set; }

		/// <summary>
		/// Gets the rows used when updating the offsets.
		/// </summary>
		protected internal abstract PivotRowBaseCollection PrivateRows { get; }

		/// <summary>
		/// Gets the columns used when updating the offsets.
		/// </summary>
		protected abstract PivotColumnBaseCollection PrivateColumns { get; }

		/// <summary>
		/// Maps a scroll value to the real start index.
		/// </summary>
		/// <param name="scrollValue">The scroll value.</param>
		/// <returns></returns>
		protected abstract int GetRealStartIndex(double scrollValue);

		/// <summary>
		/// Indicates whether the axis at the given index is visible.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected abstract bool IsAxisVisible(int index);

		/// <summary>
		/// Returns the hidden axis count.
		/// </summary>
		/// <returns></returns>
		protected abstract int GetHiddenAxisCount();

		/// <summary>
		/// Returns the hidden axis count before the given index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		protected abstract int GeHiddenAxisCountBeforeIndex(int index);

		/// <summary>
		/// Determinates the available dimension from the given size.
		/// </summary>
		/// <param name="availableSize"></param>
		/// <returns></returns>
		protected abstract double DeterminateAvailableDimension(Size availableSize);

		/// <summary>
		/// Gets the bigger dimension based on a <see cref="Size"/> and the current index used.
		/// </summary>
		/// <param name="currentIndex"></param>
		/// <param name="cellSize"></param>
		/// <returns></returns>
		protected abstract double GetBiggerDimension(int currentIndex, Size cellSize);

		/// <summary>
		/// Estimates the desired size of the panel.
		/// </summary>
		/// <returns></returns>
		protected abstract Size EstimatePanelDesireSize();

		/// <summary>
		/// Resets the hidden axis.
		/// </summary>
		protected abstract void ResetInvisibleAxis();

		/// <summary>
		/// Creates the Row offset to translate the view.
		/// </summary>
		protected abstract void CreateRowOffset();

		/// <summary>
		/// Creates the Column offset to translate the view.
		/// </summary>
		protected abstract void CreateColumnOffset();

		#endregion // Abstract members

		#region Overrides



		/// <summary>
		/// Releases cell and returns to cell pool.
		/// </summary>
		public override void ReleaseCells()
		{
			// Every pooled cell is handed back before the list is emptied, so a cell is never both
			// in HeaderCells and in the pool.
			if (this.HeaderCells != null)
			{
				foreach (PivotHeaderCell cell in this.HeaderCells)
				{
					this.ReleaseCell(cell);
				}
				this.HeaderCells.Clear();
			}
		}

		#endregion // Overrides

		#region Events

		/// <summary>
		/// Occurs when the scroll value changed.
		/// </summary>
	    public event EventHandler<EventArgs> ScrollValueChanged;

		#endregion Events

		#region Measure and Arrange override

		/// <summary>
		/// Renders the cell
		/// </summary>
		/// <param name="headerCell">The header cell.</param>
		/// <returns></returns>
		protected Size RenderCell(PivotHeaderCell headerCell)
		{
			double width = Double.PositiveInfinity;
			double height = Double.PositiveInfinity;

			bool measureWidth = true;
			bool measureHeight = true;

			// A user-set width is only taken as-is for a single-column cell; a spanning cell is
			// measured freely so its width can be spread over its columns.
			if (headerCell.Column.IsColumnWidthSetFrom
                && headerCell.ColumnSpan == 1 /*consider heights will be same for items which are column merged*/)
			{
				width = headerCell.Column.ColumnWidthInternal;
				measureWidth = false;
			}
			// Likewise a user-set height is fixed only when the cell spans one row.
			if (headerCell.Row.IsHeightSetFromUser
                && headerCell.RowSpan == 1/*consider widths will be same for items which are row merged*/)
			{
				height = headerCell.Row.Height;
				measureHeight = false;
			}

			// If either fixed size is zero both are forced to zero, so the cell measures as empty
			// rather than as a zero-by-infinite strip.
			if (height == 0 || width == 0)
			{
                // A zero width or height hides the cell entirely
				height = 0;
				width = 0;
			}

			// Sizes still infinite are measured unconstrained; only those left unconstrained feed
			// back into the row heights and column widths.
			Size result = base.RenderCell(headerCell, width, height);
			if (measureHeight)
			{ //measuring stuff
				this.EstimateHeights(headerCell, result);
			}
			if (measureWidth)
			{ //measuring stuff
				this.EstimateWidths(headerCell, result);
			}
			// Returns the control's desired size after any re-render done by EstimateWidths, not
			// the first measured size.
			return headerCell.Control.DesiredSize;
		}

		/// <summary>
		/// Invoked during the arrange operation. Overrides <see cref="M:System.Windows.Controls.Control.ArrangeOverride(System.Windows.Size)"/>.
		/// </summary>
		/// <param name="finalSize">The size that this element should use to arrange its child elements.</param>
		/// <returns>Actual size that is used after the element is arranged in layout.</returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			base.ArrangeOverride(finalSize);

			// With no cells nothing is arranged, and IsReverseMeasure is left unchanged for the
			// next pass.
			if (this.HeaderCells == null || this.HeaderCells.Count == 0)
			{
				return finalSize;
			}

			// Offsets must exist before CorrectFirstAxis, which may grow the first row and rebuild
			// the row offsets.
			this.CreateColumnOffset();
			this.CreateRowOffset();

			this.CorrectFirstAxis(finalSize);

			double leftOffset, topOffset;
			this.EstimateOffsets(out leftOffset, out topOffset);
			// Runs after the offsets are built, because it adds the clipped columns missing from
			// ColumnOffset with a zero width.
			this.ResetInvisibleAxis();

			foreach (PivotHeaderCell cell in this.HeaderCells)
			{
				if (cell.Control != null)
				{
					this.ArrangeCell(cell, leftOffset, topOffset);

					// The reason why this is no longer inside arrange cell is, that here we will
					// define the ZIndex when arranging the elements. Performance for scrolling scenario.
					if (cell.IsFake)
					{
						// Fake cells go behind real ones, and a larger row span goes further back,
						// so a tall spanning cell never covers a shorter one.
						Panel.SetZIndex(cell.Control, -cell.RowSpan);
					}
					else
					{
						Panel.SetZIndex(cell.Control, 0);
					}
				}
			}

			// A reverse measure is a one-shot request; after one arrange the next measure runs
			// forward from the scroll value again.
			this.IsReverseMeasure = false;
			return finalSize;
		}

		/// <summary>
		/// Invoked during the measure operation. Overrides <see cref="M:System.Windows.Controls.Control.MeasureOverride(System.Windows.Size)"/>.
		/// </summary>
		/// <param name="availableSize">The available size that this element can give to child elements. Indicates an upper limit that child elements should not exceed.</param>
		/// <returns>The size that this element determines it needs during layout, based on its calculations of child element sizes.</returns>
		protected override Size MeasureOverride(Size availableSize)
		{
			bool dimensionChanged = false;
			int queringCount, startIndex;
			int visibleCount = 0;
			int queringCounter = 0;
			double demension = 0;

			double biggerDimension;

			Size cellSize;

			int totalDemensions = this.AxisHeaderCellProvider.GetAxisDemension();
			double availableDemension = this.DeterminateAvailableDimension(availableSize);

			// No axes means nothing to measure and an empty desired size.
			if (totalDemensions == 0)
			{
				return new Size(0, 0);
			}
			// A zero extent would stop the loops before any cell is rendered; 0.1 keeps at least
			// one cell in view so sizes can be learned.
			if (availableDemension == 0)
			{
				availableDemension = 0.1;
			}

			double currentScrollValue = (this.PanelScrollBar != null) ? this.PanelScrollBar.Value : 0;

			// OverrideScrollMax of -1 means no override. While the scroll value is within the
			// override range it is mapped to a real index, which skips hidden axes.
			if (this.OverrideScrollMax >= currentScrollValue || this.OverrideScrollMax == -1)
			{//mapping the range to real index values.
				startIndex = this.GetRealStartIndex(currentScrollValue);
			}
			else
			{ //we are in the overrided scroll max
				// Beyond the override range the integer part of the scroll value is used directly
				// as the index.
				startIndex = (int)currentScrollValue;
			}

			// this case happens when hide all parents and AllowCompactLayout == true
			if (startIndex >= totalDemensions)
			{
				// The scroll value is reset and a fresh pass is queued; this pass reports an empty
				// size.
				startIndex = 0;
				if (this.PanelScrollBar != null)
					this.PanelScrollBar.Value = 0;

				InvalidateMeasure();
				return new Size(0, 0);
			}

			// Kept apart from startIndex because GetVisibleHeaderCells needs the index the forward
			// walk began at.
			int startIndexSafeForVisible = startIndex;

			if (this._previousDimension != availableDemension)
			{
				dimensionChanged = true;
			}
			this._previousDimension = availableDemension;

			// measure the panel. also estimate queringCount, visibleCount
			_alreadyRendered.Clear();
			if (!this.IsReverseMeasure)
			{
				// Forward walk: render cells from the start index until the extent is filled or
				// the axes run out. queringCounter counts hidden axes too, visibleCount only the
				// rendered ones.
				for (queringCount = startIndex; demension < availableDemension && queringCount < totalDemensions; queringCount++)
				{
					if (this.IsAxisVisible(queringCount))
					{
						PivotHeaderCell cell = this.AxisHeaderCellProvider.GetCell(queringCount);
						if (cell == null)
						{
							// A missing cell stops the whole measure with an empty size.
							return new Size(0, 0);
						}
						cellSize = this.RenderCell(cell);
						biggerDimension = this.GetBiggerDimension(queringCount, cellSize);

						// The first iteration in the header, we normalize the offset
						if (visibleCount == 0 && this.PanelScrollBar != null)
						{
							// Fractional part of the scroll value: the first column is partly
							// scrolled out. E.g. value 3.25 and width 100 adds only 75 to the
							// filled extent.
							double offsetDemension = currentScrollValue - (int)this.PanelScrollBar.Value;
							if (offsetDemension == 0)
							{
								demension += biggerDimension;
							}
							else
							{
								double demensionToCalculate = biggerDimension * (1 - offsetDemension);
								demension += demensionToCalculate;
							}
						}
						else
						{
							demension += biggerDimension;
						}

						this._alreadyRendered.Add(cell);
						visibleCount++;
					}
					queringCounter++;
				}

				// The content ran out before filling the view, so the scroll maximum must be
				// recomputed below.
				if (demension < availableDemension && queringCount == totalDemensions)
				{
					dimensionChanged = true;
				}
			}
			else
			{
				// Reverse walk: fill backwards from ReverseAxisStartInxed so that axis ends flush
				// with the far edge; the scroll value is then derived from the overflow.
				biggerDimension = 0;
				queringCount = this.ReverseAxisStartInxed;
				for (; demension < availableDemension && queringCount > -1; queringCount--)
				{
					if (this.IsAxisVisible(queringCount))
					{
						PivotHeaderCell cell = this.AxisHeaderCellProvider.GetCell(queringCount);
						cellSize = this.RenderCell(cell);
						biggerDimension = GetBiggerDimension(queringCount, cellSize);
						demension += biggerDimension;
						this._alreadyRendered.Add(cell);
						visibleCount++;
					}
					queringCounter++;
				}
				// The loop leaves queringCount one below the last visited axis; this moves it back
				// to the first axis in view.
				queringCount++;
				int hiddenAxisCount = GeHiddenAxisCountBeforeIndex(queringCount);

				double hiddenDemension = demension - availableDemension;
				if (hiddenDemension >= 0 && biggerDimension > 0 && this.PanelScrollBar != null)
				{
					// Scroll value = overflow as a fraction of the last measured width + first
					// index − hidden axes before it. E.g. overflow 30, width 120, index 5, one
					// hidden gives 4.25. The result is clamped to [0, Maximum].
					currentScrollValue = (hiddenDemension / biggerDimension) + queringCount - hiddenAxisCount;
					if (this.PanelScrollBar.Maximum < currentScrollValue)
						currentScrollValue = this.PanelScrollBar.Maximum;

					if (currentScrollValue < 0)
						currentScrollValue = 0;

					// This causes issues when resizing the columns. If we've shifted
					// the scroll without a measure, then we should invalidate it.
					if (this.PanelScrollBar.Value != currentScrollValue && !Grid.IsColumnResizing)
					{
						this.PanelScrollBar.Value = currentScrollValue;
						ScrollValueChanged(this, null);
					}
				}
				else if (hiddenDemension < 0 && this.PanelScrollBar != null && this.PanelScrollBar.Visibility == Visibility.Visible)
				{
					currentScrollValue = 0;
					if (this.PanelScrollBar.Value != currentScrollValue && !Grid.IsColumnResizing)
					{
						this.PanelScrollBar.Value = currentScrollValue;
						ScrollValueChanged(this, null);
					}
				}
			}
			// Snapshot taken before HeaderCells is replaced, so the cells that drop out of view
			// can be released afterwards.
			List<PivotHeaderCell> previousVisibleCells = new List<PivotHeaderCell>(this.HeaderCells);

			this.HeaderCells = this.GetVisibleHeaderCells(startIndexSafeForVisible, queringCounter, visibleCount);
			// Visible cells that the walk did not render (for example spanning parents) are
			// rendered here. A copy is passed so that replacing HeaderCells in an override does
			// not break the loop.
			RenderFakeCells(new List<PivotHeaderCell>(this.HeaderCells));
			this.ThrowOutUnusedCells(previousVisibleCells);

			// We measure the last element to determine the Max value. This was added because when 
			// the demensions of headercells change (for example changing the column text) then the
			// scrollbar needs to scroll into that last element and be able to measure it properly. 
			// These checks are to avoid a performance hit. We don't need to measure again in the parts we already did.

			#region Measure the last element

			if (this.OverrideScrollMax < 0 && !double.IsPositiveInfinity(availableDemension) &&
				Math.Round(demension, 3) >= Math.Round(availableDemension, 3)
				|| dimensionChanged)
			{
				double demensionForLastElement = 0;
				double estimatedDimension = 0;
				int indexStart = totalDemensions - 1;
				int castVisibleCount = 0;

				// Handlers from the previous pass are removed before new ones are added, so each
				// axis is subscribed at most once.
				foreach (INotifyPropertyChanged cell in this._lastMeasureHeader)
				{
					cell.PropertyChanged -= Grid.GridPanel.HeaderCellPropertyChanged;
				}
				this._lastMeasureHeader.Clear();

				// Walks back from the last axis until the tail covers one available extent.
				for (; demensionForLastElement < availableDemension && indexStart >= 0; indexStart--)
				{
					if (this.IsAxisVisible(indexStart))
					{
						PivotHeaderCell cell = this.AxisHeaderCellProvider.GetCell(indexStart);
						Size cellSize2 = this.RenderCell(cell);
						INotifyPropertyChanged axis;
						estimatedDimension = this.SetCellAxisAndMeasure(cell, indexStart, cellSize2, out axis);
						// A later property change on these tail axes notifies the grid panel,
						// which can then re-measure the scroll maximum.
						axis.PropertyChanged += Grid.GridPanel.HeaderCellPropertyChanged;
						this._lastMeasureHeader.Add(axis);
						demensionForLastElement += estimatedDimension;
						// Cells rendered only for this estimate go back to the pool unless they
						// are on screen.
						if (!this.HeaderCells.Contains(cell))
						{
							ReleaseCell(cell);
						}
						castVisibleCount++;
					}
				}

				// Fraction of the first tail axis that sticks out past the view. E.g. tail 550 in
				// a 500 view with a first axis of 100 gives 0.5.
				double relation = 0;
				if (estimatedDimension != 0)
					relation = (demensionForLastElement - availableDemension) / estimatedDimension;

				// Maximum = total − axes fitting in the tail − hidden axes + fraction. E.g. 20
				// axes, 5 in the tail, 2 hidden, 0.5 gives 13.5.
				this.OverrideScrollMax = totalDemensions - (castVisibleCount) - this.GetHiddenAxisCount() + relation;

				if (this.OverrideScrollMax < 0)
				{
					// Everything fits; only the fractional overflow remains scrollable.
					this.OverrideScrollMax = relation;
				}
				else if (this.OverrideScrollMax < currentScrollValue && !Grid.IsColumnResizing)
				{
					// The current scroll value is past the new maximum, so it is pulled back to
					// the maximum.
					this.PanelScrollBar.Value = this.OverrideScrollMax;
					ScrollValueChanged(this, null);
				}

				this.VisibleHeaderDemension = availableDemension;
			}

			#endregion // Measure the last element

			Size panelDesireSize = this.EstimatePanelDesireSize();

			// A negative override means the content fits; it is stored as the -1 "no override"
			// marker and the visible extent is taken from the desired size.
			if (this.OverrideScrollMax < 0)
			{
				this.OverrideScrollMax = -1;
				this.VisibleHeaderDemension = this.DeterminateAvailableDimension(panelDesireSize);
			}

			// The desired size is capped to the available size so the panel never asks for more
			// than it is offered.
			if (panelDesireSize.Width > availableSize.Width)
				panelDesireSize.Width = availableSize.Width;

			if (panelDesireSize.Height > availableSize.Height)
				panelDesireSize.Height = availableSize.Height;

			return panelDesireSize;
		}

		internal void Unload()
		{
			if (this._lastMeasureHeader != null)
			{
				// When the grid is unloaded release the refences to the INPC events to the grid
				foreach (INotifyPropertyChanged header in this._lastMeasureHeader)
				{
					if (Grid.GridPanel != null)
						header.PropertyChanged -= Grid.GridPanel.HeaderCellPropertyChanged;
				}

				this._lastMeasureHeader.Clear();
			}
		}

		/// <summary>
		/// Renders the cells which were not rendered during the measure pass.
		/// </summary>
		/// <param name="cells">The cells.</param>
		protected virtual void RenderFakeCells(IEnumerable<PivotHeaderCell> cells)
		{
			foreach (PivotHeaderCell cell in cells)
			{
				// Only cells outside _alreadyRendered are rendered, so cells from this measure
				// pass are not measured twice.
				if (!this._alreadyRendered.Contains(cell))
				{
					this.RenderCell(cell);
				}
			}
		}

		/// <summary>
		/// Corrects the first axis.
		/// </summary>
		/// <param name="finalSize">Size of the final.</param>
		protected abstract void CorrectFirstAxis(Size finalSize);

		/// <summary>
		/// Evaluates the translation offset from the scroll offset to translate the cells using that offset.
		/// </summary>
		protected abstract void EstimateOffsets(out double leftOffset, out double topOffset);

		/// <summary>
		/// Gets the visible header cells.
		/// </summary>
		/// <param name="startIndex">Start index.</param>
		/// <param name="queringCount">Quering count.</param>
		/// <param name="visibleCount">Visible count.</param>
		/// <returns></returns>
		protected abstract Collection<PivotHeaderCell> GetVisibleHeaderCells(int startIndex, int queringCount, int visibleCount);
		#endregion // Measure and Arrange override

		#region Pivot header panels measures
		/// <summary>
		/// When overriden, estimates a <see cref="PivotHeaderCell"/> cell and his <see name="DataColumn"/>
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="currentLastAxisIndex"></param>
		/// <param name="cellSize"></param>
		/// <param name="axis"></param>
		/// <returns></returns>
		protected abstract double SetCellAxisAndMeasure(PivotHeaderCell cell, int currentLastAxisIndex, Size cellSize, out INotifyPropertyChanged axis);

		/// <summary>
		/// Releases all cell and row used by unused off cells
		/// </summary>
		/// <param name="previousVisibleCells"></param>
		protected void ThrowOutUnusedCells(IEnumerable<PivotHeaderCell> previousVisibleCells)
		{
			foreach (PivotHeaderCell previousHeader in previousVisibleCells)
			{
				// Cells with no control have nothing to return to the pool.
				if (!this.HeaderCells.Contains(previousHeader) && previousHeader.Control != null)
				{
					this.ReleaseCell(previousHeader);
				}
			}
		}

		/// <summary>
		/// Estimates a <see cref="PivotHeaderCell"/> height from his <see cref="DataHeader"/> row.
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="cellSize"></param>
		protected virtual void EstimateHeights(PivotHeaderCell cell, Size cellSize)
		{
			// Compact layout with the parent not in front: a fake cell sizes its real data row,
			// and the height only ever grows.
			if (this.Grid.AllowCompactLayout && !this.Grid.ParentInFrontForRows && cell.IsFake)
			{
				// We don't apply the height of the fake panel, as each row in the compact layout should have its proper height
				PivotDataRow row = ((PivotRowHeaderCell)cell).RealRow;

				double currentHeight = row.HeightInternal;
				if (currentHeight < cellSize.Height)
				{
					row.HeightInternal = cellSize.Height;
				}

				return;
			}

			double rowHeight = cell.Row.Height;

			if (rowHeight < cellSize.Height)
			{
				// In super compact layout, or for a fake cell in compact layout, the cell's own
				// row simply takes the cell height.
				if ((this.Grid.AllowCompactLayout && cell.IsFake) ||
					this.Grid.AllowSuperCompactLayout)
				{
					cell.Row.HeightInternal = cellSize.Height;
					return;
				}
				else if (cell.RowSpan > 1)
				{
					rowHeight = 0;
					int rowStartIndex = this.PrivateRows.IndexOf(cell.Row);
					int rowEndIndex = rowStartIndex + cell.RowSpan;

					// We need to add up all of the row heights before changing the heights of the rows. 
					// Otherwise, the narrower rows get all of the size of the cell and there is no difference.
					for (; rowStartIndex < rowEndIndex; rowStartIndex++)
					{
						// The spanned heights are summed before any row changes, so the extra
						// height is shared in proportion.
						rowHeight += this.PrivateRows[rowStartIndex].Height;
					}

					if (rowHeight == 0)
					{
						rowStartIndex = this.PrivateRows.IndexOf(cell.Row);
						double tmpHeight = cellSize.Height;

						int totalRowSpan = rowEndIndex - rowStartIndex;

						for (; rowStartIndex < rowEndIndex; rowStartIndex++)
						{
							// All spanned rows are zero-height, so the cell height is split
							// evenly. E.g. 60 over 3 rows gives 20 each.
							this.PrivateRows[rowStartIndex].HeightInternal = tmpHeight / totalRowSpan;
						}

						return;
					}
					else if (rowHeight < cellSize.Height)
					{
						rowStartIndex = this.PrivateRows.IndexOf(cell.Row);
						double tmpHeight = cellSize.Height - rowHeight;

						for (; rowStartIndex < rowEndIndex; rowStartIndex++)
						{
							double rowDimension = this.PrivateRows[rowStartIndex].Height;
							// Each row grows in proportion to its share. E.g. rows 10 and 30
							// (total 40) with a 60 cell become 15 and 45.
							this.PrivateRows[rowStartIndex].HeightInternal = rowDimension + (rowDimension / rowHeight * tmpHeight);
						}
						return;
					}
				}
				else
				{
					//applies the grid longest dimension to each row/column in cell if row/column span greater than 1
					if (cell is PivotRowHeaderCell && (cell as PivotRowHeaderCell).RealRowSpan > 1)
						return;

					cell.Row.HeightInternal = cellSize.Height;
				}
			}


		}

		/// <summary>
		/// Estimates a <see cref="PivotHeaderCell"/> width from his <see cref="DataHeader"/> column.
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="cellSize"></param>
		protected virtual void EstimateWidths(PivotHeaderCell cell, Size cellSize)
		{
			if (cell == null)
			{
				return;
			}

			bool hasSetFromUser = false;
			// Despite its name this flag is true for column header cells; only they account for
			// the scrolled start column.
			bool isRowHeaderPanel = cell is PivotColumnHeaderCell;
			int columnSpan = (isRowHeaderPanel) ? (cell as PivotColumnHeaderCell).RealColumnSpan : cell.ColumnSpan;

			double scrVal;
			bool startColumnMoved;
			if (columnSpan > 1)
			{
				int startColumnIndex = this.PrivateColumns.IndexOf(cell.Column);
				int endColumnIndex = startColumnIndex + cell.ColumnSpan;
				double columnWidth = 0;

				scrVal = this.PanelScrollBar.Value;
				// Visible fraction of the partly scrolled first column. E.g. scroll 4.3 leaves 0.7
				// of it in view.
				double offsetRemoveVal = (1 - (scrVal - (int)scrVal));
				startColumnMoved = (isRowHeaderPanel) ?
					(scrVal - startColumnIndex > 0)
					: false;

				if (startColumnMoved)
				{
					startColumnIndex = (int)scrVal;

					// The scrolled start index may be past the last column; the widths are then
					// left as they are.
					if (startColumnIndex >= this.PrivateColumns.Count)
						return;

					columnWidth = this.PrivateColumns[startColumnIndex].ColumnWidthInternal * offsetRemoveVal;
					hasSetFromUser = this.PrivateColumns[startColumnIndex].IsColumnWidthSetFrom;

					++startColumnIndex;
				}

				for (; startColumnIndex < endColumnIndex; startColumnIndex++)
				{
					columnWidth += this.PrivateColumns[startColumnIndex].ColumnWidthInternal;
					hasSetFromUser = hasSetFromUser || this.PrivateColumns[startColumnIndex].IsColumnWidthSetFrom;
				}

				if (columnWidth == 0)
				{ 
					// When the cell has set from user, then just forward the call to our other helper method.
					// It will ensure that the column spanned column (e.g. parents) are given the proper 
					// widths.
					if (hasSetFromUser || startColumnMoved)
					{
						// User-set or scroll-clipped widths are not redistributed. The cell is
						// re-rendered at the summed width instead.
						this.RenderCell(cell, columnWidth, cell.Row.Height);
						return;
					}

					startColumnIndex = this.PrivateColumns.IndexOf(cell.Column);
					double tempSize = cellSize.Width;
					int delta = endColumnIndex - startColumnIndex;

					for (; startColumnIndex < endColumnIndex; startColumnIndex++)
					{
						// All spanned columns are zero-width, so the cell width is split evenly
						// across them.
						this.PrivateColumns[startColumnIndex].ColumnWidthInternal = tempSize / delta;
					}
					return;
				}
				else if (columnWidth < cellSize.Width)
				{
					// When the cell has set from user, then just forward the call to our other helper method.
					// It will ensure that the column spanned column (e.g. parents) are given the proper 
					// widths.
					if (hasSetFromUser || startColumnMoved)
					{
						this.RenderCell(cell, columnWidth, cell.Row.Height);
						return;
					}

					startColumnIndex = this.PrivateColumns.IndexOf(cell.Column);
					double tempSize = cellSize.Width - columnWidth;

					for (; startColumnIndex < endColumnIndex; startColumnIndex++)
					{
						double columnDimension = this.PrivateColumns[startColumnIndex].ColumnWidthInternal;
						// Each column grows in proportion to its width. E.g. 50 and 150 (total
						// 200) with a 300 cell become 75 and 225.
						this.PrivateColumns[startColumnIndex].ColumnWidthInternal = columnDimension + (columnDimension / columnWidth * tempSize);
					}

					return;
				}
			}
			else
			{
				if (cell.Column.IsColumnWidthSetFrom)
				{
					//applies the column user set dimension if sets from user
					this.RenderCell(cell, cell.Column.ColumnWidthInternal, cell.Row.Height);
					return;
				}

				if (cell.Column.ColumnWidthInternal < cellSize.Width)
				{
					//and applies the longest dimension if the column has not set from user
					cell.Column.ColumnWidthInternal = cellSize.Width;
				}
			}
		}
		#endregion // Pivot header panels measures

		#region Pivot header panels arranges

		/// <summary>
		/// Gets the visible width of the cell.
		/// </summary>
		/// <param name="columns">The columns.</param>
		/// <param name="cell">The cell.</param>
		/// <param name="gridLayout">The grid layout.</param>
		/// <param name="hasToRemoveLeftOffset">if set to <c>true</c> [has to remove left offset].</param>
		/// <param name="leftOffset">The left offset.</param>
		/// <param name="left">The left.</param>
		/// <returns></returns>
		private static double GetCellWidth(IList<PivotColumnBase> columns, PivotHeaderCell cell, PivotGridLayout gridLayout, out bool hasToRemoveLeftOffset, double leftOffset, double left)
		{
			double cellWidith = 0;
			hasToRemoveLeftOffset = false;

			int columnSpan = (cell is PivotColumnHeaderCell) ? (cell as PivotColumnHeaderCell).RealColumnSpan : cell.ColumnSpan;
			if (columnSpan > 1)
			{
				// Columns before the start of the list are not counted; the span is summed from
				// the cell's own column.
				int columnStartIndex = columns.IndexOf(cell.Column);
				int columnEndIndex = columnStartIndex + cell.ColumnSpan;

				// Don't let the column end index go beyond the last column. If it goes beyond the last column, just give it the width up to the last column.
				if (columnEndIndex > columns.Count)
					columnEndIndex = columns.Count;

				for (; columnStartIndex < columnEndIndex; columnStartIndex++)
				{
					cellWidith += columns[columnStartIndex].ColumnWidthInternal;
				}

				if (cell is PivotColumnHeaderCell)
				{
					// When the parent is at the left and spanning all the way, this will ensure the 
					// proper dimensions (up to the right most boundary).
					if (left - leftOffset < 0)
					{
						if (cellWidith - leftOffset >= gridLayout.VisibleColumnsWidth)
						{
							hasToRemoveLeftOffset = true;
							cellWidith = gridLayout.VisibleColumnsWidth;
						}
						else if (left - leftOffset < 0)
						{
							hasToRemoveLeftOffset = true;
							cellWidith -= leftOffset;
						}
					}
					else if (left - leftOffset + cellWidith >= gridLayout.VisibleColumnsWidth)
					{
						cellWidith = gridLayout.VisibleColumnsWidth - (left - leftOffset);
					}
				}
			}
			else
			{
				cellWidith = cell.Column.ColumnWidthInternal;
			}
			return cellWidith;
		}

		/// <summary>
		/// Gets the visible height of the cell.
		/// </summary>
		/// <param name="rows">The rows.</param>
		/// <param name="cell">The cell.</param>
		/// <param name="gridLayout">The grid layout.</param>
		/// <param name="hasToRemoveTopOffset">if set to <c>true</c> [has to remove top offset].</param>
		/// <param name="topOffset">The top offset.</param>
		/// <param name="topPos">The top pos.</param>
		/// <returns></returns>
		private static double GetCellHeight(IList<PivotRowBase> rows, PivotHeaderCell cell, PivotGridLayout gridLayout, out bool hasToRemoveTopOffset, double topOffset, double topPos)
		{
			double cellHeight = 0;
			hasToRemoveTopOffset = false;

			if (cell.RowSpan > 1)
			{
				// Same clipping rules as GetCellWidth, applied to rows against the visible rows
				// height.
				int rowStartIndex = rows.IndexOf(cell.Row);
				int rowEndIndex = rowStartIndex + cell.RowSpan;

				// Don't let the row end index go beyond the last row. If it goes beyond the last row, just give it the height up to the last row.
				if (rowEndIndex > rows.Count)
					rowEndIndex = rows.Count;

				for (; rowStartIndex < rowEndIndex; rowStartIndex++)
				{
					cellHeight += rows[rowStartIndex].Height;
				}

				if (cell is PivotRowHeaderCell)
				{
					// When the parent is at the top and spanning all the way, this will ensure the 
					// proper dimensions (up to the bottom most boundary).
					if (topPos - topOffset < 0)
					{
						if (cellHeight - topOffset >= gridLayout.VisibleRowsHeight)
						{
							hasToRemoveTopOffset = true;
							cellHeight = gridLayout.VisibleRowsHeight;
						}
						else if (topPos - topOffset < 0)
						{
							hasToRemoveTopOffset = true;
							cellHeight -= topOffset;
						}
					}
					else if (topPos - topOffset + cellHeight >= gridLayout.VisibleRowsHeight)
					{
						cellHeight = gridLayout.VisibleRowsHeight - (topPos - topOffset);
					}
				}
			}
			else
			{
				cellHeight = cell.Row.Height;
			}

			return cellHeight;
		}

		/// <summary>
		/// Arranges the cell using the calculated offsets.
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="leftOffset"></param>
		/// <param name="topOffset"></param>
		protected Size ArrangeCell(PivotHeaderCell cell, double leftOffset, double topOffset)
		{
			if (cell != null && cell.Control != null)
			{
				double left, top;
				// A cell whose row or column has no offset is outside the arranged range. It is
				// parked off-screen with zero size rather than left at a stale position.
				if (!this.RowOffset.TryGetValue(cell.Row, out top))
				{ // if the cell row is cliped
					cell.Control.Arrange(new Rect(-1000, -1000, 0, 0));
					return new Size(0, 0);
				}


				if (!this.ColumnOffset.TryGetValue(cell.Column, out left))
				{// if the cell column is cliped
					cell.Control.Arrange(new Rect(-1000, -1000, 0, 0));
					return new Size(0, 0);
				}

				bool responsableOfRowOffsetClean, responsableOfColumnOffsetClean;
				double parentTopOffset;
				double cellWidth = cell.GetWidth(this.VisibleColumns, out responsableOfColumnOffsetClean, leftOffset, left);
				double cellHeight = cell.GetHeight(this.VisibleRows, out responsableOfRowOffsetClean, out parentTopOffset, topOffset, top);
				Point resultingPoint = new Point(left - leftOffset, top - topOffset);

				// offsets for parent row when the cell is clipped and supposed to be shown further down
				if (responsableOfRowOffsetClean)
				{
					// A clipped parent row is moved to the offset that GetHeight computed, so its
					// text stays in view.
					resultingPoint.Y = parentTopOffset;
				}

				// offset for parent cell when the cell is clipped and supposed to be shown further to the right
				if (responsableOfColumnOffsetClean)
				{
					// A parent clipped on the left is pinned to the left edge of the panel.
					resultingPoint.X = 0;
				}

				Rect cellRect;

				// A negative width or height means the cell is hidden; it is arranged off-screen.
				if (cellWidth < 0 || cellHeight < 0)
				{ // if the cell is hidden
					cellRect = new Rect(-10000, -10000, 0, 0);
				}
				else
				{
					cellRect = new Rect(resultingPoint, new Size(cellWidth, cellHeight));
				}

				cell.Control.Arrange(cellRect);
				return new Size(cellRect.Width, cellRect.Height);
			}

			return new Size(0, 0);
		}

		#endregion // Pivot header panels arranges
	}
}
