/*
 * Binds a geographic shape control series' shape style and style selector onto the scatter control
 * series it hosts, each time that hosted series is updated.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Synetors.Controls.Maps
{
    internal class GeographicShapeControlSeriesView : GeographicShapeSeriesBaseView
    {
        #region Constructor
        public GeographicShapeControlSeriesView(GeographicShapeControlSeries model) : base(model) 
        {
            this.ShapeControlModel = model;
        }
        #endregion

        #region Properties

        protected GeographicShapeControlSeries ShapeControlModel { get; set; }

        #endregion Properties

        #region Methods

        #region Internal Methods

        /// <summary>
        /// Runs the base update first. HostedSeries is used without a null check, so it must be set
        /// before this runs. Each binding names ShapeControlModel as its Source, so later style
        /// changes flow with no further calls.
        /// </summary>
        internal override void OnHostedSeriesUpdated()
        {
            base.OnHostedSeriesUpdated();

            this.ShapeControlModel.HostedSeries.SetBinding(
                    Charts.ScatterControlSeries.ShapeStyleSelectorProperty,
                        new Binding("ShapeStyleSelector")
                        {
                            Source = this.ShapeControlModel
                        });

            this.ShapeControlModel.HostedSeries.SetBinding(
                Charts.ScatterControlSeries.ShapeStyleProperty,
                    new Binding("ShapeStyle")
                    {
                        Source = this.ShapeControlModel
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
