namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// SpreadsheetPaneCellValueGeneratorProvider provides the <see cref="Synetors.Controls.Primitives.LayerContentGenerator&lt;TSource&gt;"/> for the <see cref="PredefinedSpreadsheetLayers.CellValues"/>
	/// </summary>
	internal class SpreadsheetPaneCellValueGeneratorProvider : Synetors.Controls.Primitives.LayerContentGeneratorProvider<SpreadsheetPane>
	{
		/// <summary>
		/// Creates the <see cref="Synetors.Controls.Primitives.LayerContentGenerator&lt;TSource&gt;"/> for a source object.
		/// </summary>
		/// <param name="sheetPane">The relevant <see cref="SpreadsheetPane"/> object.</param>
		/// <returns>The <see cref="Synetors.Controls.Primitives.LayerContentGenerator&lt;TSource&gt;"/> instance.</returns>
		public override Synetors.Controls.Primitives.LayerContentGenerator<SpreadsheetPane> CreateContentGenerator(SpreadsheetPane sheetPane)
		{
			// Creates the cell value generator for the given pane on the predefined cell values
			// layer.
			return new SpreadsheetPaneCellValueGenerator(sheetPane, PredefinedSpreadsheetLayers.CellValues);
		}
	}
}
