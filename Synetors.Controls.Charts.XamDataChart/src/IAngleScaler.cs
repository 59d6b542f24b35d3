/*
 * Converts angles between scaled and unscaled form and reports the angle range for given window
 * and viewport rectangles.
 */
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    internal interface IAngleScaler
    {
		double GetScaledAngle(double unscaledAngle);
		double GetUnscaledAngle(double scaledAngle);
        [KotlinClientName("getScalerMinMaxAngle")]
        void GetMinMaxAngle(Rect windowRect, Rect viewportRect, Rect effectiveViewportRect, out double minAngle, out double maxAngle);
    }

}
