/*
 * Links a GeographicProportionalSymbolSeries to the BubbleSeries it hosts, mainly through data
 * bindings rather than copied values. OnHostedSeriesUpdated binds the hosted series' marker,
 * member-path, radius, label and fill properties to the model, with longitude feeding X and
 * latitude feeding Y. After that, model changes flow through the bindings without further code.
 * OnSeriesViewerUpdated binds the hosted axes to the current viewer's axes. The remaining methods
 * are called by the model's PropertyUpdatedOverride, one per changed property.
 */
using System.Windows;
using System.Windows.Data;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	#region GeographicProportionalSymbolSeriesView
	/// <summary>
	/// Provides a view for <see cref="GeographicProportionalSymbolSeries"/>.
	/// </summary>
    internal class GeographicProportionalSymbolSeriesView : HostSeriesView<BubbleSeries>
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="GeographicProportionalSymbolSeriesView"/> class.
        /// </summary>
        /// <param name="model">
		/// The <see cref="GeographicProportionalSymbolSeries"/> that is the model for the view.
		/// </param>
		public GeographicProportionalSymbolSeriesView(GeographicProportionalSymbolSeries model)
			: base(model)
		{
			// The model is kept so that every binding can name it explicitly as Source instead of
			// relying on a DataContext.
			this.ProportionalModel = model;
		}

		#region Properties

		private GeographicProportionalSymbolSeries ProportionalModel
		{
			get;
			set;
		}

		#endregion
		internal override void OnHostedSeriesUpdated()
		{
			// The base runs first. The bindings below then target whatever series HostedSeries
			// holds at that moment, so they must be remade whenever the hosted series changes.
			base.OnHostedSeriesUpdated();
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.MarkerCollisionAvoidanceProperty, new Binding("MarkerCollisionAvoidance") { Source = this.ProportionalModel });
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.MaximumMarkersProperty, new Binding("MaximumMarkers") { Source = this.ProportionalModel });
			// Longitude is bound to XMemberPath and latitude to YMemberPath. Swapping them would
			// plot every marker transposed across the map.
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.XMemberPathProperty, new Binding("LongitudeMemberPath") { Source = this.ProportionalModel });
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.YMemberPathProperty, new Binding("LatitudeMemberPath") { Source = this.ProportionalModel });
			this.ProportionalModel.HostedSeries.SetBinding(MarkerSeries.MarkerTypeProperty, new Binding("MarkerType") { Source = this.ProportionalModel });
			this.ProportionalModel.HostedSeries.SetBinding(MarkerSeries.MarkerTemplateProperty, new Binding("MarkerTemplate") { Source = this.ProportionalModel });
            this.ProportionalModel.HostedSeries.SetBinding(MarkerSeries.MarkerBrushProperty, new Binding("MarkerBrush") { Source = this.ProportionalModel });
            this.ProportionalModel.HostedSeries.SetBinding(MarkerSeries.MarkerOutlineProperty, new Binding("MarkerOutline") { Source = this.ProportionalModel });
            
            // These five bindings target properties defined on BubbleSeries itself rather than on
            // ScatterBase or MarkerSeries.
            this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.RadiusMemberPathProperty, new Binding("RadiusMemberPath") { Source = this.ProportionalModel });
            this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.RadiusScaleProperty, new Binding("RadiusScale") { Source = this.ProportionalModel });            
            this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.LabelMemberPathProperty, new Binding("LabelMemberPath") { Source = this.ProportionalModel });
            this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.FillMemberPathProperty, new Binding("FillMemberPath") { Source = this.ProportionalModel });
            this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.FillScaleProperty, new Binding("FillScale") { Source = this.ProportionalModel });
		}

		/// <summary>
		/// Notification hook for a longitude path change. The value itself travels through the
		/// XMemberPath binding.
		/// </summary>
		internal void OnLongitudeMemberPathUpdated()
		{

		}

		internal void OnLatitudeMemberPathUpdated()
		{

		}

		internal void OnMarkerCollisionAvoidanceUpdated()
		{

		}

		internal void OnMarkerTypeUpdated()
		{

		}

		internal void OnMarkerTemplateUpdated()
		{

		}

		internal void OnMaximumMarkersUpdated()
		{

		}


		internal void OnXAxisUpdated()
		{

		}

		internal void OnYAxisUpdated()
		{
		}

		internal void OnSeriesViewerUpdated()
		{
			// Source is the viewer object held when this runs, not a path through the model. A
			// later viewer change therefore needs this method called again, which the model does
			// for "SeriesViewer".
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.XAxisProperty, new Binding("XAxis") { Source = this.ProportionalModel.SeriesViewer });
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.YAxisProperty, new Binding("YAxis") { Source = this.ProportionalModel.SeriesViewer });
		}

        internal void OnMarkerBrushUpdated()
        {
        }

        internal void OnMarkerOutlineUpdated()
        {
        }

        /// <summary>
        /// The radius, label and fill hooks below are called from the model's switch. Their values
        /// reach the hosted series through the bindings set in OnHostedSeriesUpdated.
        /// </summary>
        internal void RadiusMemberPathUpdated()
		{
		}

		internal void RadiusScaleUpdated()
		{
		}

		internal void LabelMemberPathUpdated()
		{
		}

		internal void FillScaleUpdated()
		{
		}

		internal void FillMemberPathUpdated()
		{
		}
	}

	#endregion //GeographicProportionalSymbolSeriesView
}
