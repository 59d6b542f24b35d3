/*
 * Undo transaction with a fixed description. After its units execute, it selects the affected
 * worksheet in that worksheet's workbook. The worksheet is taken from the transaction itself when
 * it implements IWorksheetUndoUnit, otherwise from the first contained unit that does.
 */
using System.Diagnostics.CodeAnalysis;
using Synetors.Documents.Excel;
using Synetors.Undo;

namespace Synetors.Controls.Grids
{
	internal class WorksheetUndoTransaction : UndoTransaction
	{
		#region Constructor

		internal WorksheetUndoTransaction( string description )
			: base( description, description )
		{
		}

		#endregion // Constructor

		#region Overrides

		#region CreateExecuteTransaction

		protected override UndoTransaction CreateExecuteTransaction( UndoExecuteContext executeInfo )
		{
			// The inverse transaction gets the same description.
			return new WorksheetUndoTransaction( base.Description );
		}

		#endregion // CreateExecuteTransaction

		#region Execute

		protected override bool Execute( UndoExecuteContext executeInfo )
		{
			// The base runs first so that the units are applied before the worksheet is selected.
			bool result = base.Execute( executeInfo );

			// determine the worksheet this undo transaction (should) affect
			Worksheet worksheet = null;
			// True only for a derived type that implements the interface, since this class does
			// not.
			if ( this is IWorksheetUndoUnit )
			{
				worksheet = ( ( IWorksheetUndoUnit )this ).Worksheet;
			}
			else
			{
				// The first matching unit wins, and later units on other sheets are ignored; if
				// none matches, the selected worksheet is left unchanged.
				for ( int i = 0; i < this.Units.Count; i++ )
				{
					IWorksheetUndoUnit iwsc = this.Units[ i ] as IWorksheetUndoUnit;

					if ( iwsc != null )
					{
						worksheet = iwsc.Worksheet;
						break;
					}
				}
			}

			// when undoing and re-executing, select the worksheet to last execute/unexecute
			if ( worksheet != null )
			{
				Workbook workbook = worksheet.Workbook;

				// A worksheet detached from its workbook is not selected.
				if ( workbook != null )
					workbook.WindowOptions.SelectedWorksheet = worksheet;
			}

			return result;
		}

		#endregion // Execute
		#endregion // Overrides
	}
}
