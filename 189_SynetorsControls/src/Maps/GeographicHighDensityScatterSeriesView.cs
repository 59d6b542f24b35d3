/*
 * Mirrors a geographic high-density scatter series model onto the chart series it hosts by binding
 * each model setting to the matching property of the hosted series. When the hosted series
 * changes, OnHostedSeriesUpdated binds the member paths, loading options, mouse-over and heat-map
 * settings from the model. When the series viewer changes, OnSeriesViewerUpdated binds the axes
 * from the viewer. Because values travel through bindings, the per-property update callbacks have
 * nothing to push by hand.
 */
using System.Windows;
using Synetors.Controls.Charts;
using System.Windows.Data;
using Synetors.Collections;

namespace Synetors.Controls.Maps
{
    internal class GeographicHighDensityScatterSeriesView : HostSeriesView
    {
        // *** PUBLIC CONSTRUCTOR ***
        public GeographicHighDensityScatterSeriesView(GeographicHighDensityScatterSeries model)
            : base(model)
        {
            // Kept as the concrete model type so the hosted series and the geographic-only
            // properties can be reached without casting the base model.
            this.GeographicHighDensityScatterModel = model;
        }

        // *** PRIVATE PROPERTY ***
        private GeographicHighDensityScatterSeries GeographicHighDensityScatterModel { get; set; }

        // *** INTERNAL METHODS ***

		internal override void OnHostedSeriesUpdated()
		{
			// The base handling runs first. The bindings below then target the current
			// HostedSeries, which must be non-null here or the calls throw.
			base.OnHostedSeriesUpdated();
			// Longitude feeds the X member path and latitude the Y member path, so a record with
			// longitude 10 and latitude 50 is placed at x = 10, y = 50 on the hosted series' axes.
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.XMemberPathProperty, new Binding("LongitudeMemberPath") { Source = this.GeographicHighDensityScatterModel });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.YMemberPathProperty, new Binding("LatitudeMemberPath") { Source = this.GeographicHighDensityScatterModel });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.UseBruteForceProperty, new Binding("UseBruteForce") { Source = this.GeographicHighDensityScatterModel });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.ProgressiveLoadProperty, new Binding("ProgressiveLoad") { Source = this.GeographicHighDensityScatterModel });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(Series.MouseOverEnabledProperty, new Binding("MouseOverEnabled") { Source = this.GeographicHighDensityScatterModel });
			// The heat range and its colors use four separate bindings, so changing HeatMinimum on
			// the model updates only the hosted HeatMinimum.
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.HeatMinimumProperty, new Binding("HeatMinimum") { Source = this.GeographicHighDensityScatterModel });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.HeatMaximumProperty, new Binding("HeatMaximum") { Source = this.GeographicHighDensityScatterModel });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.HeatMinimumColorProperty, new Binding("HeatMinimumColor") { Source = this.GeographicHighDensityScatterModel });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.HeatMaximumColorProperty, new Binding("HeatMaximumColor") { Source = this.GeographicHighDensityScatterModel });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.PointExtentProperty, new Binding("PointExtent") { Source = this.GeographicHighDensityScatterModel });

		}

		internal void OnLongitudeMemberPathUpdated() { }
		internal void OnLatitudeMemberPathUpdated() { }
		internal void OnUseBruteForceUpdated() { }
		internal void OnProgressiveLoadUpdated() { }
		internal void OnMouseOverEnabledUpdated() { }
		internal void OnHeatMinimumPropertyUpdated() { }
		internal void OnHeatMaximumPropertyUpdated() { }


		internal void OnSeriesViewerUpdated()
		{

			// The axes come from the series viewer rather than the model, so this must run again
			// when the model moves to another viewer. Calling SetBinding again replaces the
			// earlier binding on the same property.
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.XAxisProperty, new Binding("XAxis") { Source = this.GeographicHighDensityScatterModel.SeriesViewer });
			this.GeographicHighDensityScatterModel.HostedSeries.SetBinding(HighDensityScatterSeries.YAxisProperty, new Binding("YAxis") { Source = this.GeographicHighDensityScatterModel.SeriesViewer });
		}
		internal void OnXAxisUpdated()
		{
		}
		internal void OnYAxisUpdated()
		{
		}
		internal void OnHeatMinimumColorPropertyUpdated() { }
		internal void OnHeatMaximumColorPropertyUpdated() { }
		internal void OnPointExtentPropertUpdated() { }
			
        }
}
