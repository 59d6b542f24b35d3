/*
 * Creates the cell border generator for a spreadsheet pane and places it on the predefined
 * cell-borders layer.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	internal class SpreadsheetPaneCellBorderGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
	{
		public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
		{
			return new SpreadsheetPaneCellBorderGenerator(sheetPane, PredefinedSpreadsheetLayers.CellBorders);
		}
	}
}
