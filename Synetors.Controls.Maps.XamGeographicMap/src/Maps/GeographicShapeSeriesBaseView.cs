/*
 * Keeps a hosted ShapeSeriesBase in step with its map-level model through data bindings. When the
 * hosted series is updated, six shape properties on it are bound to the model properties of the
 * same names. When the series viewer changes, its XAxis and YAxis are bound onto the hosted
 * series. The per-property hooks at the end are empty.
 */
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	internal class GeographicShapeSeriesBaseView : HostSeriesView<ShapeSeriesBase>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicShapeSeriesBaseView"/> class.
		/// </summary>
		public GeographicShapeSeriesBaseView(GeographicShapeSeriesBase model)
			: base(model)
		{
			// The typed reference gives access to HostedSeries and SeriesViewer without casting
			// the base model.
			this.ShapeBaseModel = model;
		}

		private GeographicShapeSeriesBase ShapeBaseModel
		{
			get;
			set;
		}

		#region OverrideMethods
		internal override void OnHostedSeriesUpdated()
		{
			base.OnHostedSeriesUpdated();

			// Each binding uses the model as Source, so later changes on the model flow to the
			// hosted series without calls to the hooks below. HostedSeries must be set before this
			// runs.
			ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.ShapeMemberPathProperty, new System.Windows.Data.Binding("ShapeMemberPath") { Source = this.ShapeBaseModel });
			ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.ShapeStyleSelectorProperty, new System.Windows.Data.Binding("ShapeStyleSelector") { Source = this.ShapeBaseModel });
			ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.ShapeStyleProperty, new System.Windows.Data.Binding("ShapeStyle") { Source = this.ShapeBaseModel });
			ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.ActualBrushProperty, new System.Windows.Data.Binding("ActualBrush") { Source = this.ShapeBaseModel });
			ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.ActualOutlineProperty, new System.Windows.Data.Binding("ActualOutline") { Source = this.ShapeBaseModel });
			ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.ShapeFilterResolutionProperty, new System.Windows.Data.Binding("ShapeFilterResolution") { Source = this.ShapeBaseModel });
		}

		internal void OnSeriesViewerUpdated()
		{
			// Source is the SeriesViewer at the moment of the call. For a different viewer, this
			// method has to run again to point the axis bindings at it.
			ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.XAxisProperty, new System.Windows.Data.Binding("XAxis") { Source = this.ShapeBaseModel.SeriesViewer });
			ShapeBaseModel.HostedSeries.SetBinding(ShapeSeriesBase.YAxisProperty, new System.Windows.Data.Binding("YAxis") { Source = this.ShapeBaseModel.SeriesViewer });
		}
		#endregion

		#region model properties
		internal void ActualBrushUpdated()
		{
		}


		internal void ActualOutlineUpdated()
		{
		}


		internal void ShapeMemberPathUpdated()
		{
		}

		internal void ShapeStyleSelectorUpdated()
		{
		}

		internal void ShapeStyleUpdated()
		{
		}

		internal void ThicknessUpdated()
		{
		}

		internal void ShapeFilterResolutionUpdated()
		{
		}
		#endregion
	}
}
