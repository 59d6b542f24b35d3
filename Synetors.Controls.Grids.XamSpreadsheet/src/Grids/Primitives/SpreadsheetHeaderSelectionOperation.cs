using System;

using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using Synetors.Controls.Primitives;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Primitives
{
	internal class SpreadsheetHeaderSelectionOperation : SpreadsheetHeaderMouseOperation
	{
		#region Private/Internal methods

		/// <summary>
		/// Extends the selection to the whole row or column under the pointer while dragging over a
		/// header.
		/// </summary>
		private void OnMouseMoveImpl(InputProxy input)
		{
			Point pos = input.GetRelativePoint();

			double zoomFactor = this.View.ZoomLevel;
			bool isRow = this.IsRowHeader;
			double relativeOffset = isRow ? pos.Y : pos.X;

			// complex layout will return estimated row so we will have complete visible dimensions to
			// send to mouse down/up
			//
			WorksheetItemPosition currentCell = this.View.GetItemFromRelativeOffset(relativeOffset / zoomFactor);

			// and extend selection
			SpreadsheetSelection selection = this.View.ActiveSelection;
			// A header item spans every available cell in the other direction, e.g. row 5 covers
			// all available columns of row 5.
			SpreadsheetCellRange range = isRow
				? new SpreadsheetCellRange(currentCell.Index, selection.AvailableColumnRange.Start, currentCell.Index, selection.AvailableColumnRange.End)
				: new SpreadsheetCellRange(selection.AvailableRowRange.Start, currentCell.Index, selection.AvailableRowRange.End, currentCell.Index);

			SpreadsheetPane selectionPane = this.View.SheetPaneOwner;
			// The range is dropped silently when the owning pane forbids selecting it.
			if (selectionPane.CanSelect(range) == false)
				return;

			selection.ExtendActiveCellRange(range, false);
		}

		#endregion // Private/Internal methods

		#region Overrides

		#region AllowScrollColumns

		protected override bool AllowScrollColumns
		{
			get
			{
				// In a split scenario, we shouldn't scroll in the panes that are not linked, just
				// the active one.
				//
				if (this.ColumnScrollRegion == null)
					return false;
				// A header compares itself with the active pane's region, so only the active
				// pane's headers auto-scroll.
				return this.View == this.View.SheetPaneOwner.ActivePane.ColumnScrollRegion;
			}
		}

		#endregion // AllowScrollColumns

		#region AllowScrollRows

		protected override bool AllowScrollRows
		{
			get
			{
				// In a split scenario, we shouldn't scroll in the panes that are not linked, just
				// the active one.
				//
				if (this.RowScrollRegion == null)
					return false;
				return this.View == this.View.SheetPaneOwner.ActivePane.RowScrollRegion;
			}
		}

		#endregion // AllowScrollRows

		#region Cursor

		public override SpreadsheetCursor Cursor
		{
			get { return this.IsRowHeader ? SpreadsheetCursor.SelectRow : SpreadsheetCursor.SelectColumn; }
		}

		#endregion // Cursor

		#region OnAttached

		protected override void OnAttached(SpreadsheetScrollRegion newView)
		{
			base.OnAttached(newView);
			// Pushes the cached hot-tracked index onto the newly attached region so it shows at
			// once.
			newView.HotTrackedIndex = _hotTrackedItemIndex;
		}

		#endregion // OnAttached

		#region OnMouseDown

		protected override bool OnMouseDownOverride(InputProxy input)
		{
			// note we use an estimated row. this is a complex layout so the 
			// row extent is just an estimate but we will try and get a complete set
			// of visible data
			//
			Point pos = input.GetRelativePoint();

			double zoomFactor = this.View.ZoomLevel;
			bool isRow = this.IsRowHeader;
			double relativeOffset = isRow ? pos.Y : pos.X;

			// complex layout will return estimated row so we will have complete visible dimensions to
			// send to mouse down/up
			//
			WorksheetItemPosition currentCell = this.View.GetItemFromRelativeOffset(relativeOffset / zoomFactor);

			// note, we don't call activate pane here because we need to ensure we can start a new
			// selection before we do so...
			//
			SpreadsheetSelection selection = this.View.ActiveSelection;
			if (selection.OnBeforeSelectionMouseDown() == false)
				return false; // the user may have cancelled this operation - they should not be able to start a new one.

			ModifierKeys modifiers = input.GetModifierKeys();

			// check the cell selection mode as well
			//
			int adjacentValue = this.View.AdjacentRowColumn.StartIndex;
			// The active cell for a header click sits at the first adjacent index of the other
			// direction, while the selection covers the whole row or column.
			SpreadsheetCell activatedCell = isRow ? new SpreadsheetCell(currentCell.Index, adjacentValue) : new SpreadsheetCell(adjacentValue, currentCell.Index);

			SpreadsheetCellRange activatedCellRange =					
				isRow ? new SpreadsheetCellRange(currentCell.Index, selection.AvailableColumnRange.Start, currentCell.Index, selection.AvailableColumnRange.End)
				: new SpreadsheetCellRange(selection.AvailableRowRange.Start, currentCell.Index, selection.AvailableRowRange.End, currentCell.Index);

			SpreadsheetCellSelectionMode selectionMode = selection.CellSelectionMode;
			bool canSelectCell = this.View.SheetPaneOwner.CanSelect(activatedCellRange);
			bool expandSelection = (modifiers & ModifierKeys.Shift) != 0 ||
				selectionMode == SpreadsheetCellSelectionMode.ExtendSelection;
			bool expandRange = (modifiers & ModifierKeys.Control) != 0 ||
				selectionMode == SpreadsheetCellSelectionMode.AddToSelection;

			bool selectionChanged = false;

			// Both or neither of Shift and Ctrl start a new full row or column selection; exactly
			// one of them adds or extends.
			if (expandRange == expandSelection)
			{
				// we want to start a new selection or clicked from outside the control
				if (ActivatePane() == false)
					return false;

				selection = this.View.ActiveSelection;
				if (canSelectCell)
					selectionChanged = selection.ResetSelection(activatedCellRange, activatedCell, false);
			}
			else if (canSelectCell)
			{
				// if the expand range and shift are different then refine the selection.
				if (expandRange)
                    selectionChanged = selection.AddActiveCellRange(activatedCellRange, activatedCell, false);
				else
				{
					// Extending to the already active cell is skipped, leaving the selection
					// unchanged.
					if (activatedCell != selection.ActiveCell)
                        selectionChanged = selection.ExtendActiveCellRange(activatedCellRange, false);
				}
			}

			return selectionChanged;
		}

		#endregion // OnMouseDown

		#region OnMouseEnter

		internal override void OnMouseEnter(InputProxy input)
		{
			base.OnMouseEnter(input);
		}

		#endregion // OnMouseEnter

		#region OnMouseLeave

		internal override void OnMouseLeave(InputProxy input)
		{
			this.View.HotTrackedIndex = null;

			base.OnMouseLeave(input);
		}

		#endregion // OnMouseLeave

		#region OnMouseMove

		protected internal override void OnMouseMove(InputProxy input)
		{
			if (this.CurrentState == MouseOperationState.Started)
			{
				// extend the active range...
				this.OnMouseMoveImpl(input);
			}

			base.OnMouseMove(input);
		}

		#endregion // OnMouseMove

		#region OnMouseUp

		protected override void OnMouseUpOverride(InputProxy input)
		{
			// do nothing - dont' notify the base object
		}

		#endregion // OnMouseUp

		#region OnPreMouseDown

		internal override MouseDownInProgressResult OnPreMouseDown(InputProxy proxy)
		{
			return MouseDownInProgressResult.CancelOperationAndSkip;
		}

		#endregion // OnPreMouseDown

		#region OnReleased

		protected override void OnReleased(SpreadsheetScrollRegion oldView)
		{
			base.OnReleased(oldView);
			// Clearing after the base release leaves no stale highlight on the region being
			// detached.
			oldView.HotTrackedIndex = null;
		}

		#endregion // OnReleased

		#endregion // Overrides

		#region Internal Properties

		/// <summary>
		/// Gets/sets the value of the item that is hot tracked.
		/// </summary>
		internal int? HotTrackedItemIndex
		{
			get { return _hotTrackedItemIndex; }
			set
			{
				// Only pushed to the view on change and while attached; OnAttached applies it
				// later otherwise.
				if (_hotTrackedItemIndex != value)
				{
					_hotTrackedItemIndex = value;

					if (this.View != null)
						this.View.HotTrackedIndex = value;
				}
			}
		} 

		#endregion Internal Properties

		#region Private Members

		private const bool AllowExtendRangeForMergedCells = false;
		private int? _hotTrackedItemIndex;

		#endregion Private Members
	}
}
