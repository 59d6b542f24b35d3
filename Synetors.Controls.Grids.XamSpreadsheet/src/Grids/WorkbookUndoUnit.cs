/*
 * Undo unit that restores one previously captured value. The constructor stores the context, the
 * old value and the ChangeInfo, and resolves the workbook and worksheet at that moment. Execute
 * writes the old value back through ChangeInfo.SetValue, and the description is built from the
 * change type and name.
 */
using System.Diagnostics.CodeAnalysis;
using Synetors.Documents.Excel;
using Synetors.Undo;

namespace Synetors.Controls.Grids
{
	internal class WorkbookUndoUnit<TContext, TValue> : WorkbookUndoUnitBase
		where TContext : IChangeInfoContext
	{
		private TContext _context;
		private TValue _oldValue;
		private Workbook _target;
		private ChangeInfo<TContext, TValue> _changeInfo;
		private Worksheet _worksheet;

		internal WorkbookUndoUnit( TContext context, TValue oldValue, ChangeInfo<TContext, TValue> changeInfo )
		{
			this._context = context;
			this._oldValue = oldValue;
			this._changeInfo = changeInfo;

			// Resolved once at construction, so Target and Worksheet show where the change was
			// recorded even if the context changes later.
			this._target = changeInfo.GetWorkbook( context );
			this._worksheet = changeInfo.GetWorksheet( context );
		}

		protected override bool Execute( UndoExecuteContext executeInfo )
		{
			this._changeInfo.SetValue( this._context, this._oldValue );

			return false;
		}

		public override string GetDescription( UndoHistoryItemType itemType, bool detailed )
		{
			return SpreadsheetUtilities.GetChangeDescription( this._changeInfo.ChangeType, this._changeInfo.Name );
		}

		public override object Target
		{
			get { return this._target; }
		}

		public override Worksheet Worksheet
		{
			get { return this._worksheet; }
		}
	}
}
