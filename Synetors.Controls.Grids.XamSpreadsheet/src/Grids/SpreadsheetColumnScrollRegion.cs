/*
 * Column form of a scroll region: one override returns the active selection's fully selected
 * columns, and the other returns all columns the selection touches.
 */
using System;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Represents a column scroll region in <see cref="XamSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetColumnScrollRegion : SpreadsheetScrollRegion
	{
		#region Constructors
		internal SpreadsheetColumnScrollRegion()
		{
		}
		#endregion // Constructors

		#region Base class overrides
		internal override System.Collections.Generic.IList<Synetors.Range<int>> GetFullySelectedItems()
		{
			// With no active selection, both overrides return null rather than an empty list.
			if ( this.ActiveSelection == null )
				return null;

			return this.ActiveSelection.SelectedColumns;
		}

		internal override System.Collections.Generic.IList<Synetors.Range<int>> GetItemsWithSelection()
		{
			if ( this.ActiveSelection == null )
				return null;

			return this.ActiveSelection.AllColumns;
		}
		#endregion // Base class overrides
	}
}
