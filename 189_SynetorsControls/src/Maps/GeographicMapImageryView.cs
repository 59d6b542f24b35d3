using System.Windows;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// This GeographicMapImageryView class is charged with rendering the Tiles for the GeographicMapImagery model
    /// when the GeographicMapImagery is set as the base map for the XamGeographicMap.
    /// </summary>
    public class GeographicMapImageryView
    {
        #region Constructor
        public GeographicMapImageryView(GeographicMapImagery model)
        {
            this.Model = model;
        }
        #endregion Constructor

        #region Properties

        protected GeographicMapImagery Model { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// A zero size in either dimension skips the refresh, so a map that has not yet been
        /// measured requests no tiles.
        /// </summary>
        internal void NeedsRefresh()
        {
            if (Model.ActualWidth > 0.0 && Model.ActualHeight > 0.0)
            {
                Model.Refresh(new Size(Model.ActualWidth, Model.ActualHeight));
            }
        }

        /// <summary>
        /// Called when the pixel scaling ratio changes.
        /// </summary>
        /// <param name="pixelRatio">The new pixel scaling ratio.</param>
        public void PixelScalingRatioChanged(double pixelRatio)
        {
        }




        #endregion Methods
    }
}
