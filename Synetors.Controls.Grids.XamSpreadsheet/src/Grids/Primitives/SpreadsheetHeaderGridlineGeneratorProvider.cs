/*
 * Gives each spreadsheet scroll region a SpreadsheetHeaderGridlineGenerator, which draws its
 * header separator lines, and places it in the Gridlines layer.
 */
using Synetors.Controls.Primitives;


namespace Synetors.Controls.Grids.Primitives 
{
	#region SpreadsheetHeaderGridlineGeneratorProvider Class

	internal class SpreadsheetHeaderGridlineGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetScrollRegion>
	{
		#region CreateContentGenerator

		public override LayerContentGenerator<SpreadsheetScrollRegion> CreateContentGenerator( SpreadsheetScrollRegion rowOrColumn )
		{
			return new SpreadsheetHeaderGridlineGenerator( rowOrColumn, PredefinedSpreadsheetLayers.Gridlines );
		}

		#endregion // CreateContentGenerator

	}

	#endregion // SpreadsheetHeaderGridlineGeneratorProvider Class
}
