/*
 * Gives each spreadsheet scroll region a SpreadsheetHeaderContentGenerator, which draws its header
 * labels, and places that generator in the CellValues layer.
 */
using Synetors.Controls.Primitives;


namespace Synetors.Controls.Grids.Primitives 
{
	#region SpreadsheetHeaderContentGeneratorProvider Class

	internal class SpreadsheetHeaderContentGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetScrollRegion>
	{
		#region Base class overrides

		public override LayerContentGenerator<SpreadsheetScrollRegion> CreateContentGenerator( SpreadsheetScrollRegion rowOrColumn )
		{
			return new SpreadsheetHeaderContentGenerator( rowOrColumn, PredefinedSpreadsheetLayers.CellValues );
		}

		#endregion // Base class overrides
	}
	#endregion // SpreadsheetHeaderContentGeneratorProvider Class
}
