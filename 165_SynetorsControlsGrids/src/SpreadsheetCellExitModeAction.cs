/*
 * Ways to end cell editing: discard, update cells, or create an array formula.
 */
namespace Synetors.Controls.Grids
{
	internal enum SpreadsheetCellExitModeAction
	{
		DiscardChanges,
		UpdateActiveCell,
		UpdateSelectedCells,
		CreateArrayFormula,
	}
}
