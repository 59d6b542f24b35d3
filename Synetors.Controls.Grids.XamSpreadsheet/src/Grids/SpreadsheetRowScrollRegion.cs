/*
 * Row-axis scroll region whose selection queries read the active selection. Fully selected items
 * come from SelectedRows, and items with any selection come from AllRows. Both return null when
 * there is no active selection.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Collections;
using Synetors.Documents.Excel;

namespace Synetors.Controls.Grids
{
	public class SpreadsheetRowScrollRegion : SpreadsheetScrollRegion
	{ 

		#region Constructor

		internal SpreadsheetRowScrollRegion() : base()
		{
		
		}

		#endregion //Constructor

		#region Methods

		#region Internal Methods

		internal override IList<Range<int>> GetFullySelectedItems()
		{
			if (null == this.ActiveSelection)
				return null;

			return this.ActiveSelection.SelectedRows;
		}

		internal override IList<Range<int>> GetItemsWithSelection()
		{
			if (null == this.ActiveSelection)
				return null;

			return this.ActiveSelection.AllRows;
		}


		#endregion //Internal Methods

		#endregion //Methods

	}
}
