using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Synetors.Controls.Charts;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;


namespace Synetors.Controls.Maps
{
    /// <summary>
    /// This class represents an instance of the standard geographic map view.
    /// </summary>
    public class XamGeographicMapView : Synetors.Controls.SeriesViewerView
    {

        #region Constructor/Destructor
        /// <summary>
        /// Constructs a geographic map view instance that binds to the given map.
        /// </summary>
        /// <param name="model">The map model to bind to.</param>
        public XamGeographicMapView(XamGeographicMap model)
            : base(model)
        {
            // Stores the typed model, so map-specific members are available without casting the
            // base model.
            this.MapModel = model;
        }
        #endregion // Constructor/Destructor

        /// <summary>
        /// Gets the model of the XamGeographicMapView.
        /// </summary>
        protected XamGeographicMap MapModel { get; set; }


        /// <summary>
        /// Fires once the template has been provided.
        /// </summary>
        public override void OnTemplateProvided()
        {
            base.OnTemplateProvided();
            // The map background follows the model's BackgroundContent through a binding, so
            // replacing the content updates the view.
            this.PlotAreaBackgroundPresenter.SetBinding(ContentPresenter.ContentProperty, new Binding("BackgroundContent") { Source = this.Model });
        }


        /// <summary>
        /// Determines whether or not the zoombars are supported, but they are not supported for the geographic one.
        /// </summary>
        /// <returns></returns>
        protected override bool ZoombarsSupported()
        {
            // Zooming is driven through the map's fixed-aspect window instead of zoombars.
            return false;
        }

        #region Public Methods

        /// <summary>
        /// Gets the marker brush that will be used for a series at a certain index.
        /// </summary>
        /// <param name="index">The integer index of the series on which the brush should be chosen.</param>
        /// <returns></returns>
        public Brush GetMarkerBrushByIndex(int index)
        {
            // Every index gets the same opaque black marker; the index is not used in this method.
            var toret = new SolidColorBrush(Color.FromArgb(0xFF, 0, 0, 0));
            this.MapModel.PrepareBrush(toret);
            return toret;
        }

        /// <summary>
        /// Gets the marker outline color that will be used for a series at a certain index.
        /// </summary>
        /// <param name="index">The integer index of the series on which the outline should be chosen.</param>
        /// <returns></returns>
        public Brush GetMarkerOutlineByIndex(int index)
        {
            var toret = new SolidColorBrush(Colors.White);
            this.MapModel.PrepareBrush(toret);
            return toret;
        }

        /// <summary>
        /// Gets the marker brush that will be used for a series at a certain index.
        /// </summary>
        /// <param name="index">The integer index of the series on which the brush should be chosen.</param>
        /// <returns></returns>
        public Brush GetBrushByIndex(int index)
        {
            // A translucent grey fill for all series, so the map tiles underneath stay visible.
            var toret = new SolidColorBrush(Color.FromArgb(50, 50, 50, 50));
            this.MapModel.PrepareBrush(toret);
            return toret;
        }

        /// <summary>
        /// Gets the marker outline color that will be used for a series at a certain index.
        /// </summary>
        /// <param name="index">The integer index of the series on which the outline should be chosen.</param>
        /// <returns></returns>
        public Brush GetOutlineByIndex(int index)
        {
            var toret = new SolidColorBrush(Colors.White);
            this.MapModel.PrepareBrush(toret);
            return toret;
        }

        #endregion

        /// <summary>
        /// Gets the viewport of the actual geographic map.
        /// </summary>
        public Rect GetViewport()
        {
            return new Rect(0, 0,
                this.MapModel.RenderSize.Width, this.MapModel.RenderSize.Height);
        }


        #region Internal

        internal void BackgroundContentNeedsRefresh()
        {
            if (this.MapModel.BackgroundImagery != null)
            {
                this.MapModel.BackgroundImagery.NeedsRefresh();
            }
        }

        internal void ActualWindowRectUpdated(Rect actualWindowRect)
        {
        }

        internal void OnBackgroundImageryProvided(GeographicMapImagery oldImagery, GeographicMapImagery newImagery)
        {
            if (this.MapModel.BackgroundImagery != null)
            {
                // The imagery's window follows ActualWindowRect, which is clamped to the tile
                // area, rather than the raw WindowRect.
                this.MapModel.BackgroundImagery.SetBinding(GeographicMapImagery.WindowRectProperty, new Binding("ActualWindowRect") { Source = this.MapModel });
            }
        }



        #endregion
    }
}
