/*
 * Declares internal delegate types that let axis code plug in how a major value is adjusted and
 * how rendering parameters are built from rectangles.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows;
using Synetors.Collections;
using Synetors.Controls;

namespace Synetors.Controls.Charts
{
    internal delegate double AdjustMajorValueHandler(AxisRenderingParametersBase p, double value, int absolueIndex, double interval);

    internal delegate AxisRenderingParametersBase CreateRenderingParamsHandler(Rect viewportRect, Rect windowRect, Rect effectiveViewportRect, Rect contentViewport);
}
