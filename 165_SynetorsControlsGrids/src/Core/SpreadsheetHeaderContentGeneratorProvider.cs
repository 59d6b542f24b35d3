/*
 * Factory whose every call builds a new SpreadsheetHeaderContentGenerator for the given scroll
 * region, attached to the predefined cell-values layer.
 */
using Synetors.Controls.Primitives;
using Synetors.Controls.Primitives.Grid;

namespace Synetors.Controls.Grids.Core
{
	// <exclude/>
	internal class SpreadsheetHeaderContentGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetScrollRegion>
	{
		#region Base Class Overrides
		// <exclude/>
		public override LayerContentGenerator<SpreadsheetScrollRegion> CreateContentGenerator(SpreadsheetScrollRegion rowOrColumn)
		{
			return new SpreadsheetHeaderContentGenerator(rowOrColumn, PredefinedSpreadsheetLayers.CellValues );
		}
		#endregion //Base Class Overrides
	}
}
