/*
 * Supplies a header background generator for a given row or column scroll region and places it on
 * the predefined cell-backgrounds layer.
 */
using Synetors.Controls.Primitives;

namespace Synetors.Controls.Grids.Primitives
{
    internal class SpreadsheetHeaderBackgroundGeneratorProvider : LayerContentGeneratorProvider<SpreadsheetScrollRegion>
    {
        public override LayerContentGenerator<SpreadsheetScrollRegion> CreateContentGenerator( SpreadsheetScrollRegion rowOrColumn )
        {
            return new SpreadsheetHeaderBackgroundGenerator(rowOrColumn, PredefinedSpreadsheetLayers.CellBackgrounds);
        }
    }
}
