/*
 * Connects a geographic symbol series model to the scatter series it hosts. On a hosted-series
 * change it binds marker appearance, the marker limit and collision avoidance, and maps longitude
 * and latitude to the X and Y member paths. On a series-viewer change it binds the axes from the
 * viewer.
 */
using System.Windows;
using Synetors.Controls.Charts;
using System.Windows.Data;
using Synetors.Collections;

namespace Synetors.Controls.Maps
{
    internal class GeographicSymbolSeriesView : HostSeriesView
    {
        // *** PUBLIC CONSTRUCTOR ***
        public GeographicSymbolSeriesView(GeographicSymbolSeries model)
            : base(model)
        {
            this.SymbolModel = model;
        }

        // *** PRIVATE PROPERTY ***
        private GeographicSymbolSeries SymbolModel { get; set; }

        // *** INTERNAL METHODS ***

        internal override void OnHostedSeriesUpdated()
        {
            // Runs after the base handling and targets the current HostedSeries, which has to be
            // set or the calls below throw.
            base.OnHostedSeriesUpdated();
			this.SymbolModel.HostedSeries.SetBinding(ScatterBase.MarkerCollisionAvoidanceProperty, new Binding("MarkerCollisionAvoidance") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(ScatterBase.MaximumMarkersProperty, new Binding("MaximumMarkers") { Source = this.SymbolModel });
			// Longitude becomes X and latitude becomes Y, so a record with longitude -0.1 and
			// latitude 51.5 is plotted at x = -0.1, y = 51.5 in the hosted series.
			this.SymbolModel.HostedSeries.SetBinding(ScatterBase.XMemberPathProperty, new Binding("LongitudeMemberPath") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(ScatterBase.YMemberPathProperty, new Binding("LatitudeMemberPath") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(MarkerSeries.MarkerTypeProperty, new Binding("MarkerType") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(MarkerSeries.MarkerTemplateProperty, new Binding("MarkerTemplate") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(MarkerSeries.MarkerBrushProperty, new Binding("MarkerBrush") { Source = this.SymbolModel });
			this.SymbolModel.HostedSeries.SetBinding(MarkerSeries.MarkerOutlineProperty, new Binding("MarkerOutline") { Source = this.SymbolModel });
		}

		internal void OnLongitudeMemberPathUpdated() { }
		internal void OnLatitudeMemberPathUpdated() { }
		internal void OnMarkerCollisionAvoidanceUpdated() { }
		internal void OnMarkerTypeUpdated() { }
		internal void OnMarkerTemplateUpdated() { }
		internal void OnMaximumMarkersUpdated() { }

		internal void OnXAxisUpdated()
		{
		}

		internal void OnYAxisUpdated()
		{
		}

		internal void OnSeriesViewerUpdated()
		{
			// The axes live on the series viewer, not on the model, so these bindings have to be
			// redone when the model is moved to another viewer.
			this.SymbolModel.HostedSeries.SetBinding(ScatterBase.XAxisProperty, new Binding("XAxis") { Source = this.SymbolModel.SeriesViewer });
			this.SymbolModel.HostedSeries.SetBinding(ScatterBase.YAxisProperty, new Binding("YAxis") { Source = this.SymbolModel.SeriesViewer });
		}

		internal void OnMarkerBrushUpdated() { }
		internal void OnMarkerOutlineUpdated() { }
	}
}
