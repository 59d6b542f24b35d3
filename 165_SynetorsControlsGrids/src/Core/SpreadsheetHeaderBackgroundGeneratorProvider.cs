/*
 * Factory whose every call builds a new header background generator for the given row or column
 * scroll region, attached to the predefined cell-backgrounds layer.
 */
using Synetors.Controls.Primitives;
using Synetors.Controls.Primitives.Grid;

namespace Synetors.Controls.Grids.Core
{
	// <exclude/>
	internal class SpreadsheetHeaderBackgroundGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetScrollRegion>
	{
		#region Base Class Overrides
		// <exclude/>
		public override LayerContentGenerator<SpreadsheetScrollRegion> CreateContentGenerator(SpreadsheetScrollRegion rowOrColumn)
		{
			return new SpreadsheetHeaderBackgroundGenerator(rowOrColumn, PredefinedSpreadsheetLayers.CellBackgrounds );
		}
		#endregion //Base Class Overrides
	}
}
