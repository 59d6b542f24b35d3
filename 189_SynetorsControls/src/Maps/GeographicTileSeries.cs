namespace Synetors.Controls.Maps
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using Synetors.Controls.Charts;
    using System.Runtime.CompilerServices;



    /// <summary>
    /// A series that renders a <see cref="GeographicMapImagery"/>.
    /// 
    /// </summary>
    [WidgetModule("GeographicMap")]
    public class GeographicTileSeries : GeographicShapeSeriesBase
    {

        #region Events

        #region Public Events

        /// <summary>
        /// Raised again whenever the hosted tile series reports that its image tiles are ready,
        /// with this series as the sender.
        /// </summary>
        public event EventHandler<EventArgs> ImageTilesReady;

        #endregion Public Events

        #endregion Events

        #region Fields

        #region Private Fields

        internal const string TileImageryPropertyName = "TileImagery";

        private GeographicMapImagery _tileImagery;

        private TileSeries _tilesSoruce;

        #endregion //Private Fields
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="GeographicTileSeries"/>.
        /// </summary>
        public GeographicTileSeries()
        {
            this.DefaultStyleKey = typeof(GeographicTileSeries);
        }
        #endregion Constructor

        #region Properties
        #region TileImagery

        /// <summary>
        /// Gets or sets the tile imagery that will be used to actually create the tiles for the series.
        /// </summary>
        /// <value>
        /// The <see cref="GeographicMapImagery" /> used to create the tiles for this series.
        /// </value>
        public GeographicMapImagery TileImagery
        {
            get
            {
                return _tileImagery;
            }
            set
            {
                // Reference comparison, so setting the same imagery again raises no change and
                // causes no re-push to the hosted series.
                if (value != this.TileImagery)
                {
                    object oldValue = this.TileImagery;
                    this._tileImagery = value;
                    RaisePropertyChanged(TileImageryPropertyName, oldValue, value);
                }
            }
        }

        #endregion //TileImagery

        #region ClippingFillRule

        /// <summary>
        /// Identifies the <see cref="ClippingFillRule"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ClippingFillRuleProperty = DependencyProperty.Register("ClippingFillRule", typeof(FillRule), typeof(GeographicTileSeries), new PropertyMetadata(FillRule.Nonzero, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e) { (sender as GeographicTileSeries).RaisePropertyChanged(ClippingFillRulePropertyName, e.OldValue, e.NewValue); }));
        private const string ClippingFillRulePropertyName = "ClippingFillRule";
        /// <summary>
        /// Gets or sets the fill rule used by image tiles rendered by the <see cref="TileSeries"/> as a clipping region.
        /// </summary>
        /// <value>
        /// The <see cref="FillRule"/> that determines the clipping area of the image tiles.
        /// </value>
        /// <remarks>
        /// <para class="note"><b>Note:</b> Consider the <see cref="FillRule.EvenOdd"/> behavior if the image tile has pixels with transparency or separate geometry intersections 
        /// and the tile’s exacted outline is required. Use the default <see cref="FillRule.Nonzero"/> if slightly less accurate pixel clipping outcomes can be tolerated in favor of creating single inflated tile outlines. 
        /// With either clipping option, artifacts should not be noticeable between rendered tiles on the map.</para>
        /// <para class="note"><b>Note:</b> This property is a dependency property.</para>
        /// </remarks>
        public FillRule ClippingFillRule
        {
            get { return (FillRule)GetValue(ClippingFillRuleProperty); }
            set { SetValue(ClippingFillRuleProperty, value); }
        }

        #endregion //ClippingFillRule

        #endregion //Properties

        #region Methods

        #region Public Methods
        /// <summary>
        /// Clears the image cache so previously rendered images will come straight from the source instead of the cache. 
        /// </summary>
        public void ClearTileCache()
        {
            // Does nothing when no imagery is set.
            if (this.TileImagery != null)
            {
                this.TileImagery.ClearTileCache();
            }
        }

        #endregion Public Methods

        #region Protected Methods
        #region PropertyUpdatedOverride
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            switch (propertyName)
            {
                case TileImageryPropertyName:
                    // The hosted series may not exist yet; OnHostedSeriesUpdated pushes the
                    // current imagery when it is created.
                    if (HostedSeries != null)
                    {
                        ((TileSeries)HostedSeries).TileImagery = this.TileImagery;
                    }
                    break;

                case ClippingFillRulePropertyName:
                    // The hosted series may not exist yet; OnHostedSeriesUpdated pushes the
                    // current ClippingFillRule when it is created.
                    if (HostedSeries != null)
                    {
                        ((TileSeries)HostedSeries).ClippingFillRule = this.ClippingFillRule;
                    }
                    break;

            }
#endregion
        }

        #region OnHostedSeriesUpdated
        protected override void OnHostedSeriesUpdated()
        {
            base.OnHostedSeriesUpdated();

            ((TileSeries)HostedSeries).TileImagery = this.TileImagery;
            ((TileSeries)HostedSeries).ClippingFillRule = this.ClippingFillRule;

            if (this._tilesSoruce != null)
            {
                // Unsubscribes from the previous hosted series, so an old series can no longer
                // raise ImageTilesReady through this one.
                this._tilesSoruce.ImageTilesReady -= new EventHandler<EventArgs>(_tilesSoruce_ImageTilesReady);
            }

            this._tilesSoruce = (TileSeries)HostedSeries;

            if (this._tilesSoruce != null)
            {
                this._tilesSoruce.ImageTilesReady += new EventHandler<EventArgs>(_tilesSoruce_ImageTilesReady);
            }
        }
        #endregion
#endregion

        #region Private Methods
        #region CreateSeries
        /// <summary>
        /// Every hosted series is a TileSeries; the casts in this class depend on that.
        /// </summary>
        protected override Series CreateSeries()
        {
            return new TileSeries();
        }
        #endregion

        #endregion Private Methods

        #endregion Methods

        #region Event Handlers
        private void _tilesSoruce_ImageTilesReady(object sender, EventArgs e)
        {
            if (ImageTilesReady != null)
            {
                ImageTilesReady(this, new EventArgs());
            }
        }

        #endregion

    }

}
