/*
 * Adapts the generic selection behaviour to a XamSpreadsheet control and the pane that owns this
 * selection. Cell-range and merged-cell lookups are passed to the pane's owner, and the vetoable
 * hooks combine the base result with the control's answer. Selection changes are raised as control
 * events unless the pane suppresses them.
 */
using System;
namespace Synetors.Controls.Grids.Primitives
{
	internal class XamSpreadsheetSelection : SpreadsheetSelection
	{
		private XamSpreadsheet _control;
		private SpreadsheetPane _owningPane;

		internal XamSpreadsheetSelection(XamSpreadsheet control, SpreadsheetPane owningPane)
		{
			this._control = control;
			this._owningPane = owningPane;
		}

		internal override IDisposable CreateSelectionLock()
		{
			// The lock suspends the control's synchronization until the returned object is
			// disposed.
			return new XamSpreadsheet.SynchronizationSuspender(_control);
		}

		internal override SpreadsheetCellRange GetCellRange(SpreadsheetCell cell)
		{
			return this._owningPane.Owner.GetCellRange(cell);
		}

		internal override void ExtendRangeForMergedCells(ref SpreadsheetCellRange range)
		{
			range = this._owningPane.Owner.ExtendRangeForMergedCells(range);
		}

		internal override bool OnActiveCellChanging(SpreadsheetCell newActiveCell)
		{
			// The && short-circuits, so the control is asked only when the base allows the change.
			return base.OnActiveCellChanging(newActiveCell) &&
				this._control.OnActiveCellChanging(newActiveCell);
		}

		internal override bool OnBeforeSelectionMouseDown()
		{
			// Edit mode is left only when the base allows the mouse down; if exiting fails, the
			// mouse down is cancelled.
			return base.OnBeforeSelectionMouseDown() &&
				this._control.TryExitEditMode(true);
		}

		internal override void OnSelectionChanged()
		{
			base.OnSelectionChanged();

			// The pane flag lets the selection be updated without raising the control's event.
			if (!this._owningPane.SuppressSelectionChanged)
				this._control.RaiseSelectionChanged(new SpreadsheetSelectionChangedEventArgs(this._owningPane));
		}

		public XamSpreadsheet Control { get { return _control; } }
	}
}
