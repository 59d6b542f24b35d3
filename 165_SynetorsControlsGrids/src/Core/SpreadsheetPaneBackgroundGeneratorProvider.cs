/*
 * Creates a new background generator for each sheet pane passed in, hosted on the predefined
 * Background layer.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	internal class SpreadsheetPaneBackgroundGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
	{
		#region CreateContentGenerator
		public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
		{
			return new SpreadsheetPaneBackgroundGenerator(sheetPane, PredefinedSpreadsheetLayers.Background);
		}
		#endregion CreateContentGenerator
	}
}
