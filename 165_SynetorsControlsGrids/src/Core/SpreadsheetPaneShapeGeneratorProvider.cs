/*
 * Factory whose every call builds a new shape generator for the given sheet pane, attached to the
 * predefined shapes layer.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Core
{
	// <exclude/>
	internal class SpreadsheetPaneShapeGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetPane>
	{
		#region Base class overrides

		// <exclude/>
		public override LayerContentGenerator<SpreadsheetPane> CreateContentGenerator( SpreadsheetPane sheetPane )
		{
			return new SpreadsheetPaneShapeGenerator( sheetPane, PredefinedSpreadsheetLayers.Shapes );
		}
		#endregion // Base class overrides
	}
}
