/*
 * Wires a geographic proportional symbol series to the series it hosts. When the hosted series is
 * updated, twelve of its properties are bound to the model. When the series viewer changes, the
 * hosted series' X and Y axes are bound to the viewer's axes. The per-property update hooks have
 * empty bodies, since values reach the hosted series through these bindings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
    internal class GeographicProportionalSymbolSeriesView : HostSeriesView
    {
        #region Constructor
        public GeographicProportionalSymbolSeriesView(GeographicProportionalSymbolSeries model) : base(model) 
        {
            this.ProportionalModel = model;
        }
        #endregion

        #region Properties

        private GeographicProportionalSymbolSeries ProportionalModel { get; set; }


        #endregion Properties

        #region Methods

        #region Internal Methods

        internal override void OnHostedSeriesUpdated()
        {
            base.OnHostedSeriesUpdated();

			// Every binding uses the model as its explicit Source, so changes on the model flow to
			// the hosted series with no further calls. HostedSeries must be set before this runs.
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.MaximumMarkersProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("MaximumMarkers")
			});
			// Longitude drives the X member path and latitude drives the Y member path, so X runs
			// east-west and Y runs north-south in the hosted series.
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.XMemberPathProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("LongitudeMemberPath")
			});
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.YMemberPathProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("LatitudeMemberPath")
			});

			// The marker and bubble property identifiers come from MarkerSeries and BubbleSeries,
			// while the earlier ones come from ScatterBase. Each is bound on the same hosted
			// series.
			this.ProportionalModel.HostedSeries.SetBinding(MarkerSeries.MarkerTypeProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("MarkerType")
			});


			this.ProportionalModel.HostedSeries.SetBinding(MarkerSeries.MarkerTemplateProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("MarkerTemplate")
			});


			this.ProportionalModel.HostedSeries.SetBinding(MarkerSeries.MarkerBrushProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("MarkerBrush")
			});

			this.ProportionalModel.HostedSeries.SetBinding(MarkerSeries.MarkerOutlineProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("MarkerOutline")
			});

			this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.RadiusMemberPathProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("RadiusMemberPath")
			});
			this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.RadiusScaleProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("RadiusScale")
			});
			this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.LabelMemberPathProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("LabelMemberPath")
			});
			this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.FillMemberPathProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("FillMemberPath")
			});
			this.ProportionalModel.HostedSeries.SetBinding(BubbleSeries.FillScaleProperty, new Binding()
			{
				Source = this.ProportionalModel,
				Path = new PropertyPath("FillScale")
			});

        }

		/// <summary>
		/// Empty; the longitude path already reaches the hosted series through the XMemberPath
		/// binding.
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

        /// <summary>
        /// Empty, as is OnYAxisUpdated; the axes are bound from the series viewer in
        /// OnSeriesViewerUpdated.
        /// </summary>
        internal void OnXAxisUpdated()
        {

        }

        internal void OnYAxisUpdated()
        {

        }

        /// <summary>
        /// The bindings capture the SeriesViewer present at this call, so a new viewer needs this
        /// method to run again to rebind XAxis and YAxis. HostedSeries must already exist.
        /// </summary>
        internal void OnSeriesViewerUpdated()
        {
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.XAxisProperty, new Binding()
			{
				Source = this.ProportionalModel.SeriesViewer,
				Path = new PropertyPath("XAxis")
			});
			this.ProportionalModel.HostedSeries.SetBinding(ScatterBase.YAxisProperty, new Binding()
			{
				Source = this.ProportionalModel.SeriesViewer,
				Path = new PropertyPath("YAxis")
			});
        }

		internal void OnMarkerBrushUpdated()
		{
		}

		internal void OnMarkerOutlineUpdated()
		{
		}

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
        #endregion Internal Methods

        #endregion
    }
}
