/*
 * Contract for items that offer candidate SmartPositions, give bounds for each position, and hold
 * a chosen position and an opacity.
 */
using System.Windows;

namespace Synetors
{
    public interface ISmartPlaceable
    {
        SmartPosition[] GetSmartPositions();
        Rect GetSmartBounds(SmartPosition position);

        SmartPosition SmartPosition { get; set; }
        double Opacity { get; set; }
    }
}
