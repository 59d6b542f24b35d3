/*
 * A smart text block whose GetSmartPositions returns a fixed list of eight placements around its
 * origin.
 */
using Synetors;

namespace Synetors.Controls.Maps
{
    internal class SymbolText : SmartTextBlock
    {
        private static SmartPosition[] smartPositions;

        static SymbolText()
        {
            // One static array is built once and returned to every caller, so any change to it
            // affects all instances.
            smartPositions = new SmartPosition[8] { SmartPosition.NearTopRight, 
                                                    SmartPosition.NearBottomLeft, 
                                                    SmartPosition.NearBottomRight, 
                                                    SmartPosition.NearLeftBottom, 
                                                    SmartPosition.NearLeftTop, SmartPosition.NearTopLeft, SmartPosition.NearRightBottom, SmartPosition.NearRightTop };
        }

        public override SmartPosition[] GetSmartPositions()
        {
            return smartPositions;
        }
    }
}
