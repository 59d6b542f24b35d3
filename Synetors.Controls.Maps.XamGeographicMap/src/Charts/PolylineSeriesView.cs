/*
 * Draws each shape of a polyline series as an open, unfilled Path on top of the shared pooled-Path
 * machinery of ShapeSeriesViewBase. Styling runs in two steps: the selected or default style
 * first, then the series brush and outline fill in any Fill or Stroke the style left unset.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
    public class PolylineSeriesView : ShapeSeriesViewBase
    {
        public PolylineSeriesView(PolylineSeries model)
            : base(model)
        { }

        /// <summary>
        /// Gets the shape.
        /// </summary>
        /// <param name="i">The i.</param>
        /// <param name="points">The points.</param>
        /// <returns></returns>
        protected override PathGeometry GetShapeGeometry(int i, List<PointCollection> points)
        {
            // Passing false gives open, unfilled figures, so even one- and two-point collections
            // still draw.
            return this.GetShapeGeometry(i, points, false);
        }

        protected override void ApplyStyling(FrameworkElement shape, object item)
        {
            base.ApplyStyling(shape, item);
            // This runs after the base style has been set, so the series brush and outline only
            // fill the gaps the style left.
            ApplyStyling(this, shape as Path, item);
        }

        /// <summary>
        /// Applies the data.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="data">The data.</param>
        protected override void ApplyData(FrameworkElement element, PathGeometry data)
        {
            Path path = element as Path;
            if (path == null)
                return;
            path.Data = data;
        }

        /// <summary>
        /// Fill and Stroke are cleared as well because pooled elements are reused; otherwise the
        /// previous shape's fallback colors would survive and block the fallback for this one.
        /// </summary>
        protected override void ClearValues(FrameworkElement element)
        {
            base.ClearValues(element);
            element.ClearValue(Path.FillProperty);
            element.ClearValue(Path.StrokeProperty);
        }

        protected internal override bool ShouldRenderShape(Rect bounds)
        {
            // Either side is enough here, where the base class needs both. For example, with a
            // resolution of 2, bounds of 10 by 0.5 still render as a line.
            return
                bounds.Width >= ShapeModel.ShapeFilterResolutionCached ||
                bounds.Height >= ShapeModel.ShapeFilterResolutionCached;
        }
    }
}
