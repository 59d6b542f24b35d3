using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	/// <summary>
	/// Makes the gridline layer generator for a pane.
	/// </summary>
	internal class SpreadsheetPaneGridlineGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
	{
		public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
		{
			return new SpreadsheetPaneGridlineGenerator(sheetPane, PredefinedSpreadsheetLayers.Gridlines);
		}
	}
}
