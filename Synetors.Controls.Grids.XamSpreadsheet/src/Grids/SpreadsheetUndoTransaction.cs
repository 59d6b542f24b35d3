/*
 * Base undo transaction for spreadsheet edits. It records the worksheet, the operation, extra text
 * and the affected ranges, and keeps the control only through a weak reference so that undo
 * history does not hold the control alive. Execute wraps the base execution in a suspend and
 * resume of control synchronization and then makes this transaction's worksheet the selected one.
 * The description comes from a resource keyed on the operation, formatted with the affected ranges
 * and the extra text. It implements IWorksheetUndoUnit so that enclosing transactions can find the
 * worksheet it affects.
 */
using Synetors.Documents.Excel;
using System;
using System.Diagnostics.CodeAnalysis;
using Synetors.Undo;

namespace Synetors.Controls.Grids
{
	internal class SpreadsheetUndoTransaction : UndoTransaction, IWorksheetUndoUnit
	{
		#region Private Members

		/// <summary>
		/// Null when no control was given.
		/// </summary>
		private readonly WeakReference _control;

		#endregion // Private Members

		#region Protected Members

		protected readonly SpreadsheetCellRange[] AffectedRanges;
		protected readonly Worksheet Worksheet;
		protected readonly SpreadsheetTransactionOperation Operation;
		protected readonly string AdditionalInfo;

		#endregion // Protected Members

		#region Constructor

		internal SpreadsheetUndoTransaction( XamSpreadsheet control, Worksheet worksheet, SpreadsheetTransactionOperation transaction, string additionalInfo, SpreadsheetCellRange[] affectedRanges )
			: base( null, null )
		{
			// Only the worksheet is required; the control, the ranges and the extra text may be
			// null.
			CoreUtilities.ValidateNotNull( worksheet, "worksheet" );

			this._control = control == null ? null : new WeakReference( control );
			this.AdditionalInfo = additionalInfo;
			this.Operation = transaction;
			this.AffectedRanges = affectedRanges;
			this.Worksheet = worksheet;
		}

		#endregion // Constructor

		#region Methods
		
		#region Protected/Internal

		protected override UndoTransaction CreateExecuteTransaction( UndoExecuteContext executeInfo )
		{
			// Uses the control as it is now, so if it has been collected the new transaction has
			// none.
			return new SpreadsheetUndoTransaction( this.Control, this.Worksheet, this.Operation, this.AdditionalInfo, this.AffectedRanges );
		}

		protected override bool Execute( UndoExecuteContext executeInfo )
		{
			var control = this.Control;
			// The resume in finally runs even when the base execution throws, so the suspension is
			// always balanced.
			if ( control != null )
				control.SuspendSynchronization();

			try
			{
				var result = base.Execute( executeInfo );

				// when re-executing, select the worksheet last modified by this transaction
				var workbook = this.Worksheet.Workbook;
				if ( workbook != null )
					workbook.WindowOptions.SelectedWorksheet = this.Worksheet;

				return result;
			}
			finally
			{
				if ( control != null )
					control.ResumeSynchronization( true );
			}
		}

		protected XamSpreadsheet Control
		{
			// Callers check for null, since the reference may be missing or its target collected.
			get { return CoreUtilities.GetWeakReferenceTargetSafe( this._control ) as XamSpreadsheet; }
		}

		protected string GetRangesString( SpreadsheetCellRange[] ranges )
		{
			var workbook = this.Worksheet.Workbook;
			// A worksheet detached from any workbook is formatted in A1 mode.
			var mode = workbook != null ? workbook.CellReferenceMode : CellReferenceMode.A1;//Default

			return SpreadsheetCellRange.ToString( ranges, mode );
		}

		#endregion // Protected/Internal

		#region IWorksheetUndoUnit

		Worksheet IWorksheetUndoUnit.Worksheet
		{
			get { return this.Worksheet; }
		}

		#endregion // IWorksheetUndoUnit

		#endregion // Methods

		#region Overrides

		#region GetDescription

		public override string GetDescription( UndoHistoryItemType itemType, bool detailed )
		{
			// The resource key is "Undo_" followed by the operation's string form, and it is
			// formatted with the range text and AdditionalInfo.
			string resource = "Undo_" + this.Operation;
			return SpreadsheetUtilities.GetResourceString( resource, this.GetRangesString( this.AffectedRanges ), this.AdditionalInfo );
		}

		#endregion // GetDescription

		#endregion // Overrides
	}
}
