namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Only one state applies at a time, so hot tracking over a selected header needs its own
	/// combined member.
	/// </summary>
	internal enum SpreadsheetHeaderState
	{
		Normal,
		/// <summary>
		/// There are cells in selected rows or columns but no rows or columns are explicitly selected. 
		/// </summary>
		HasCellsWithSelection,
		IsSelected,
		IsHotTracked,
		IsHotTrackedSelected,
	}
}
