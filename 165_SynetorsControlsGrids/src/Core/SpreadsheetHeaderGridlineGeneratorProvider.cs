using Synetors.Controls.Primitives;
using Synetors.Controls.Primitives.Grid;

namespace Synetors.Controls.Grids.Core
{
	// <exclude/>
	internal class SpreadsheetHeaderGridlineGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetScrollRegion>
	{
		#region Base Class Overrides
		// <exclude/>
		public override LayerContentGenerator<SpreadsheetScrollRegion> CreateContentGenerator(SpreadsheetScrollRegion rowOrColumn)
		{
			// Header gridlines are placed on the Gridlines layer.
			return new SpreadsheetHeaderGridlineGenerator(rowOrColumn, PredefinedSpreadsheetLayers.Gridlines);
		}
		#endregion //Base Class Overrides
	}
}
