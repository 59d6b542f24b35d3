/*
 * Declares three delegate shapes that take axis rendering parameters, so axes can plug in
 * crossing, label-placement and snapping logic.
 */
using System.Windows;
using Synetors;

namespace Synetors.Controls.Charts
{
    delegate void DetermineCrossingValueHandler(AxisRenderingParametersBase p);

    delegate LabelPosition GetLabelLocationHandler(AxisRenderingParametersBase p, double value);

    delegate void GetSnapperInfoStrategy(AxisRenderingParametersBase renderingParams, out double interval, out int minorCount, out int first, out int last);

}
