/*
 * Binds a geographic polyline series' shape style and style selector onto the scatter polyline
 * series it hosts, each time that hosted series is updated.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Synetors.Controls.Maps
{
    internal class GeographicPolylineSeriesView : GeographicShapeSeriesBaseView
    {
        #region Constructor
        public GeographicPolylineSeriesView(GeographicPolylineSeries model) : base(model) 
        {
            this.PolylineModel = model;
        }
        #endregion

        #region Properties

        protected GeographicPolylineSeries PolylineModel { get; set; }
        #endregion Properties

        #region Methods

        #region Internal Methods

        /// <summary>
        /// Runs the base update first. HostedSeries is used without a null check, so it must be set
        /// before this runs. Each binding names PolylineModel as its Source, so later style changes
        /// flow with no further calls.
        /// </summary>
        internal override void OnHostedSeriesUpdated()
        {
            base.OnHostedSeriesUpdated();
            this.PolylineModel.HostedSeries.SetBinding(
                    Charts.ScatterPolylineSeries.ShapeStyleSelectorProperty,
                        new Binding("ShapeStyleSelector")
                        {
                            Source = this.PolylineModel
                        });

            this.PolylineModel.HostedSeries.SetBinding(
                Charts.ScatterPolylineSeries.ShapeStyleProperty,
                    new Binding("ShapeStyle")
                    {
                        Source = this.PolylineModel
                    });
        }

        /// <summary>
        /// Empty, like ShapeStyleUpdated; style changes already reach the hosted series through the
        /// bindings above.
        /// </summary>
        internal void ShapeStyleSelectorUpdated()
        {

        }

        internal void ShapeStyleUpdated()
        {

        }



        #endregion Internal Methods

        #endregion
    }
}
