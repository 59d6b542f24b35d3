namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Specifies how to determine the next target cell.
	/// </summary>
	internal enum SpreadsheetCellNavigationType
	{
		/// <summary>
		/// This will get the next visible cell by moving in 1 row or column using the specified direction.
		/// </summary>
		VisibleCells,

		/// <summary>
		/// This will get the first visible cell following the specified direction that has data in it.
		/// </summary>
		VisibleCellsWithData,

		/// <summary>
		/// Like VisibleCellsWithData, but stops at the edge of a block of populated cells instead
		/// of at the first cell with data.
		/// </summary>
		EdgeVisibleCellsWithData
	}
}
