/*
 * Creates the cell value generator for a spreadsheet pane and places it on the predefined
 * cell-values layer.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	internal class SpreadsheetPaneCellValueGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
	{
		public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
		{
			return new SpreadsheetPaneCellValueGenerator(sheetPane, PredefinedSpreadsheetLayers.CellValues);
		}
	}
}
