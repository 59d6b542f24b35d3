/*
 * Passes a GeographicShapeSeries' marker settings on to the shape series it hosts. The constructor
 * keeps the model as ShapeModel. When the hosted series is updated, OnHostedSeriesUpdated runs the
 * base handling and then binds six marker properties of the hosted series to the same-named
 * properties on the model, so later changes on the model reach the hosted series through the
 * bindings. The model's property-change switch calls the Marker...Updated methods here.
 */
using Synetors.Controls.Charts;
using System.Windows.Data;

namespace Synetors.Controls.Maps
{	
    internal class GeographicShapeSeriesView : GeographicShapeSeriesBaseView
    {
		#region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="GeographicShapeSeriesView"/> class.
        /// </summary>
        public GeographicShapeSeriesView(GeographicShapeSeries model)
            : base(model)
        {
            // Kept with its own type so the marker bindings can use it as their Source without a
            // cast.
            this.ShapeModel = model;
        }
		#endregion

		#region ShapeModel
        protected GeographicShapeSeries ShapeModel
        {
            get;
            set;
        }
		#endregion

		#region OverrideMethods
		internal override void OnHostedSeriesUpdated()
		{
			base.OnHostedSeriesUpdated();

			// Only the marker settings are bound here; the shape settings are already bound by the
			// base call above.
			this.ShapeModel.HostedSeries.SetBinding(ShapeSeries.MarkerBrushProperty, new Binding("MarkerBrush") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ShapeSeries.MarkerOutlineProperty, new Binding("MarkerOutline") { Source = this.ShapeModel });
			// Each binding path must match the model's registered property name, here
			// "MarkerType"; a mismatched name leaves the binding unresolved without an exception.
			this.ShapeModel.HostedSeries.SetBinding(ShapeSeries.MarkerTypeProperty, new Binding("MarkerType") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ShapeSeries.MarkerStyleProperty, new Binding("MarkerStyle") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ShapeSeries.MarkerTemplateProperty, new Binding("MarkerTemplate") { Source = this.ShapeModel });
			this.ShapeModel.HostedSeries.SetBinding(ShapeSeries.MarkerCollisionAvoidanceProperty, new Binding("MarkerCollisionAvoidance") { Source = this.ShapeModel });
		}
		#endregion

		#region GeographicShapeSeries methods
		internal void MarkerTemplatePropertyUpdated()
		{
		}

		internal void MarkerCollisionAvoidanceUpdated()
		{
		}

		internal void MarkerTypeUpdated()
		{
		}

		internal void MarkerBrushUpdated()
		{
		}

		internal void MarkerOutlineUpdated()
		{
		}

		internal void MarkerStyleUpdated()
		{
		}
		#endregion
    }
}
