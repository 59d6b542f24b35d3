/*
 * Creates a new cell background generator for each sheet pane passed in, hosted on the predefined
 * CellBackgrounds layer.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	internal class SpreadsheetPaneCellBackgroundGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
	{
		#region CreateContentGenerator
		public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
		{
			return new SpreadsheetPaneCellBackgroundGenerator(sheetPane, PredefinedSpreadsheetLayers.CellBackgrounds);
		}
		#endregion CreateContentGenerator
	}
}
