/*
 * Adds polygon styling and marker bindings on top of the shape base view. Its
 * OnHostedSeriesUpdated lets the base bind the member path, brushes and filter resolution first.
 * It then binds the shape style, the style selector and the marker settings from the model to the
 * hosted ScatterPolygonSeries.
 */
using System.Windows;
using Synetors.Controls.Charts;
using System.Windows.Data;
using Synetors.Collections;

namespace Synetors.Controls.Maps
{
    internal class GeographicShapeSeriesView : GeographicShapeSeriesBaseView
    {
        // *** PUBLIC CONSTRUCTOR ***
        public GeographicShapeSeriesView(GeographicShapeSeries model)
            : base(model)
        {
            // The model is stored a second time under the derived type so that
            // GeographicShapeSeries-only properties such as MarkerType can be bound. The base
            // keeps its own reference, typed as the base model.
            this.ShapeModel = model;
        }

        // *** PROTECTED PROPERTY ***
        protected GeographicShapeSeries ShapeModel { get; set; }

        // *** INTERNAL METHODS ***


        internal override void OnHostedSeriesUpdated()
        {
            base.OnHostedSeriesUpdated();
			// Both the selector and the explicit style are bound, and the hosted series decides
			// which one takes effect when both are set.
			this.ShapeModel.HostedSeries.SetBinding(ScatterPolygonSeries.ShapeStyleSelectorProperty, new Binding("ShapeStyleSelector") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ScatterPolygonSeries.ShapeStyleProperty, new Binding("ShapeStyle") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ScatterPolygonSeries.MarkerBrushProperty, new Binding("MarkerBrush") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ScatterPolygonSeries.MarkerOutlineProperty, new Binding("MarkerOutline") { Source = this.ShapeModel });
        	this.ShapeModel.HostedSeries.SetBinding(ScatterPolygonSeries.MarkerTypeProperty, new Binding("MarkerType") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ScatterPolygonSeries.MarkerTemplateProperty, new Binding("MarkerTemplate") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ScatterPolygonSeries.MarkerCollisionAvoidanceProperty, new Binding("MarkerCollisionAvoidance") { Source = this.ShapeModel });
		}

		internal void MarkerTemplatePropertyUpdated() { }
		internal void MarkerCollisionAvoidanceUpdated() { }
		internal void MarkerTypeUpdated() { }

		internal void MarkerBrushUpdated() { }
		internal void MarkerOutlineUpdated() { }
		internal void MarkerStyleUpdated() { }
		internal void ShapeStyleSelectorUpdated() { }
		internal void ShapeStyleUpdated() { }
	}
}
