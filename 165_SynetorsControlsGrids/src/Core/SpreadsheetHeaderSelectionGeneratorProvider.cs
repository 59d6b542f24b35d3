/*
 * Creates a new header selection generator for each scroll region passed in, hosted on the
 * predefined Selection layer.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	internal class SpreadsheetHeaderSelectionGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetScrollRegion>
	{
		#region CreateContentGenerator
		public override LayerContentGenerator<SpreadsheetScrollRegion> CreateContentGenerator(SpreadsheetScrollRegion rowOrColumn)
		{
			return new SpreadsheetHeaderSelectionGenerator(rowOrColumn, PredefinedSpreadsheetLayers.Selection);
		} 
		#endregion // CreateContentGenerator
	}
}
