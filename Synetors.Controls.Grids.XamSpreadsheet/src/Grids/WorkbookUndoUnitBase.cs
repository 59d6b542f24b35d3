/*
 * Abstract undo unit that requires every derived unit to report the worksheet it affects, which
 * satisfies IWorksheetUndoUnit.
 */
using System.Diagnostics.CodeAnalysis;
using Synetors.Documents.Excel;
using Synetors.Undo;

namespace Synetors.Controls.Grids
{
	internal abstract class WorkbookUndoUnitBase : UndoUnit, IWorksheetUndoUnit
	{
		#region Constructor

		protected WorkbookUndoUnitBase()
		{
		}

		#endregion // Constructor

		#region Properties

		#region Abstract

		public abstract Worksheet Worksheet { get; }

		#endregion // Abstract

		#endregion // Properties
	}
}
