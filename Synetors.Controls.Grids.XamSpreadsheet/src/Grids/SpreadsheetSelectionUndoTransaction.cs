/*
 * Spreadsheet undo transaction that also restores a saved selection snapshot after it executes. It
 * keeps the snapshot and a callback that applies it, and it copies both into the transaction it
 * creates for re-execution. Execute suspends control synchronization, runs the base execution,
 * then applies the selection and resumes in a finally block.
 */
using Synetors.Documents.Excel;
using System;
using System.Diagnostics.CodeAnalysis;
using Synetors.Undo;

namespace Synetors.Controls.Grids
{
	internal class SpreadsheetSelectionUndoTransaction : SpreadsheetUndoTransaction
	{
		#region Private Members

		private Action<SelectionSnapshot, bool> _setSelection;
		private SelectionSnapshot _selection;

		#endregion // Private Members

		#region Constructor

		internal SpreadsheetSelectionUndoTransaction( XamSpreadsheet control, Worksheet worksheet, SpreadsheetTransactionOperation transaction, string additionalInfo, SpreadsheetCellRange[] affectedRanges, SelectionSnapshot selection, Action<SelectionSnapshot, bool> setSelection )
			: base( control, worksheet, transaction, additionalInfo, affectedRanges )
		{
			// Only the callback is validated, because Execute invokes it unconditionally; the
			// snapshot may be null.
			CoreUtilities.ValidateNotNull( setSelection, "setSelection" );

			this._setSelection = setSelection;
			this._selection = selection;
		}

		#endregion // Constructor

		#region Overrides

		protected override UndoTransaction CreateExecuteTransaction( UndoExecuteContext executeInfo )
		{
			// The inverse transaction carries the same snapshot and callback, so executing it
			// restores this same selection.
			return new SpreadsheetSelectionUndoTransaction( this.Control, this.Worksheet, this.Operation, this.AdditionalInfo, this.AffectedRanges, this._selection, this._setSelection );
		}

		protected override bool Execute( UndoExecuteContext executeInfo )
		{
			var control = this.Control;
			if ( control != null )
				control.SuspendSynchronization();

			try
			{
				// The base execution suspends and resumes again inside this suspension, so the
				// selection is applied before the outer resume.
				var result = base.Execute( executeInfo );

				this._setSelection( this._selection, false );
				return result;
			}
			finally
			{
				if ( control != null )
					control.ResumeSynchronization( true );
			}
		}

		#endregion // Overrides
	}
}
