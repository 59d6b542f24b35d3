/*
 * Binds a geographic shape series model onto its hosted chart shape series. On a hosted-series
 * change it binds the shape member path, the resolved brush and outline, and the shape filter
 * resolution. On a viewer change it binds the axes from the series viewer. Derived views extend
 * OnHostedSeriesUpdated and add their bindings after these.
 */
using System.Windows;
using Synetors.Controls.Charts;
using System.Windows.Data;
using Synetors.Collections;

namespace Synetors.Controls.Maps
{
	internal class GeographicShapeSeriesBaseView : HostSeriesView
	{
		// *** PUBLIC CONSTRUCTOR ***
		public GeographicShapeSeriesBaseView(GeographicShapeSeriesBase model) : base(model)
		{
			this.ShapeBaseModel = model;
		}

		// *** PRIVATE PROPERTY ***
		private GeographicShapeSeriesBase ShapeBaseModel { get; set; }

		// *** INTERNAL METHODS ***

		internal override void OnHostedSeriesUpdated()
		{
			base.OnHostedSeriesUpdated();
			this.ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.ShapeMemberPathProperty, new Binding("ShapeMemberPath") { Source = this.ShapeBaseModel });
			// The Actual values are bound rather than the user-set Brush and Outline, so the
			// hosted series draws with the model's ActualBrush and ActualOutline.
			this.ShapeBaseModel.HostedSeries.SetBinding(Charts.Series.ActualBrushProperty, new Binding("ActualBrush") { Source = this.ShapeBaseModel });
			this.ShapeBaseModel.HostedSeries.SetBinding(Charts.Series.ActualOutlineProperty, new Binding("ActualOutline") { Source = this.ShapeBaseModel });
			this.ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.ShapeFilterResolutionProperty, new Binding("ShapeFilterResolution") { Source = this.ShapeBaseModel });
		}

		internal void OnSeriesViewerUpdated()
		{

			// Rebinding replaces any earlier axis bindings, so after a viewer switch the hosted
			// series follows the new viewer's XAxis and YAxis.
			this.ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.XAxisProperty, new Binding("XAxis") { Source = this.ShapeBaseModel.SeriesViewer });
			this.ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.YAxisProperty, new Binding("YAxis") { Source = this.ShapeBaseModel.SeriesViewer });
		}

		internal void ActualBrushUpdated() { }

		internal void ActualOutlineUpdated() { }

		internal void ShapeMemberPathUpdated() { }

		internal void ThicknessUpdated() { }

		internal void ShapeFilterResolutionUpdated() { }
	}
}
