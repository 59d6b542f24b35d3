namespace Synetors.Controls.Charts
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using System.Windows.Controls;
    using Synetors.Controls.Charts.Util;

    /// <summary>
    /// Renders the polyline series.
    /// </summary>
    public class PolylineSeriesView : ShapeSeriesViewBase
    {
        /// <summary>
        /// Initializes a new instance of the PlolylineSeriesView class.
        /// </summary>
        /// <param name="model">The polyline series to use as the model.</param>
        public PolylineSeriesView(PolylineSeries model) : base(model)
        {
        }

        /// <summary>
        /// Gets the geometry for a shape.
        /// </summary>
        /// <param name="i">Zero based index of the shape</param>
        /// <param name="points">Regular points defining the shapes.</param>
        /// <returns>The geometry for the shape.</returns>
        protected override PathGeometry GetShapeGeometry(int i, List<PointCollection> points)
        {
            // Passing false produces open figures, so polylines are not closed back to their start
            // point.
            return this.GetShapeGeometry(i, points, false);
        }

        /// <summary>
        /// Applies styling to a shape.
        /// </summary>
        /// <param name="shape">The shape on which to apply the styling.</param>
        /// <param name="item">A reference to the data item for the shape.</param>
        protected override void ApplyStyling(FrameworkElement shape, object item)
        {
            base.ApplyStyling(shape, item);

            // handle brushes
            Path p = shape as Path;
            // The cast result may be null when the shape is not a Path. The shared styling helper
            // receives it unchecked.
            ShapeSeriesViewBase.ApplyStyling(this, p, item);
        }

        /// <summary>
        /// Applies the data to the UIElement.  
        /// </summary>
        /// <param name="element">The element to receive the data.</param>
        /// <param name="data">The plotted data for the element.</param>
        protected override void ApplyData(FrameworkElement element, PathGeometry data)
        {
            Path marker = element as Path;
            if (null == marker)
                return;
            marker.Data = data;
        }

        /// <summary>
        /// Clears any applied values on the FrameworkElement, generally called prior to reuse.
        /// </summary>
        /// <param name="element">The element to clear.</param>
        protected override void ClearValues(FrameworkElement element)
        {
            base.ClearValues(element);

            // Fill and Stroke are cleared so that a recycled element does not keep the brushes of
            // its earlier item.
            element.ClearValue(Shape.FillProperty);
            element.ClearValue(Shape.StrokeProperty);
        }

        internal protected override bool ShouldRenderShape(Rect bounds)
        {
            // A shape is filtered out only when both its width and its height fall below the
            // resolution. For example, with a resolution of 2, a shape 0.5 wide and 10 tall is
            // still drawn.
            return bounds.Width >= ShapeModel.ShapeFilterResolutionCached ||
                   bounds.Height >= ShapeModel.ShapeFilterResolutionCached;
        }
    }
}
