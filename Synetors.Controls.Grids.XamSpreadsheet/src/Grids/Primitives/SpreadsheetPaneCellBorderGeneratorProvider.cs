/*
 * Creates, for each pane it is given, a SpreadsheetPaneCellBorderGenerator bound to the predefined
 * CellBorders layer, which is how that layer gets its content.
 */
using Synetors.Collections;
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
	internal class SpreadsheetPaneCellBorderGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
	{
		#region Base class overrides

		public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
		{
			return new SpreadsheetPaneCellBorderGenerator(sheetPane, PredefinedSpreadsheetLayers.CellBorders);
		}
		#endregion
	}
}
