/*
 * Pane row and column sizing modes: fill, items, or extent.
 */
namespace Synetors.Controls.Grids
{
	internal enum SpreadsheetPaneRowColumnSizingMode
	{
		Fill, 
		SizeToItems,
		SizeToExtent,
	}
}
