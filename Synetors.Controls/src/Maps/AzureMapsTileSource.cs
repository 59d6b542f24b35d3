using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a tile source for Azure Maps.
    /// </summary>
    public sealed class AzureMapsTileSource : MapTileSource
    {
		/// <summary>
		/// Cached culture used for the language parameter. It starts from the constructing thread's
		/// culture and is replaced only when CultureName changes, so CultureName reads null until
		/// set while tiles still carry a language.
		/// </summary>
		private string _cultureName;

        /// <summary>
        /// Each placeholder name must match a Replace call in GetTileLayers, or it stays in the URL
        /// as literal text.
        /// </summary>
        private string _tilePath = "https://atlas.microsoft.com/map/tile?subscription-key={subscriptionKey}&api-version={apiVersion}&tilesetId={tilesetId}&zoom={zoom}&x={x}&y={y}";

        /// <summary>
        /// Initializes a new instance of AzureMapsTileSource.
        /// </summary>
        public AzureMapsTileSource()
            : base(1 << 30, 1 << 30, 256, 256, 0)
        {
			// Captured once here, so a later change of the thread culture does not affect tile
			// URLs.
			_cultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;
        }

        /// <summary>
        /// Gets or sets the API key of the Azure Maps subscription.
        /// </summary>
        public string ApiKey
        {
            get { return (string)GetValue(ApiKeyProperty); }
            set { SetValue(ApiKeyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the culture name of the map.
        /// </summary>
        public string CultureName
        {
            get { return (string)GetValue(CultureNameProperty); }
            set { SetValue(CultureNameProperty, value); }
        }

        /// <summary>
        /// Gets or sets the version of the API.
        /// </summary>
        /// <remarks>
        /// The value is found in the URL path of the REST API. For example, https://us.atlas.microsoft.com/search/poi/json/1.0.
        /// </remarks>
        public string ApiVersion
        {
            get { return (string)GetValue(ApiVersionProperty); }
            set { SetValue(ApiVersionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tileset ID. 
        /// </summary>
        /// <remarks>
        /// Use this parameter to specify which tileset your tile server should request tiles from [e.g. "microsoft.base.road", "microsoft.imagery", "microsoft.terra.main"].
        /// </remarks>
        public string TilesetId
        {
            get { return (string)GetValue(TilesetIdProperty); }
            set { SetValue(TilesetIdProperty, value); }
        }

        /// <summary>
        /// Gets or sets the the IANA region ID that makes it easy for you to return tiles for a disputed area.
        /// </summary>
        public string LocalizedView
        {
            get { return (string)GetValue(LocalizedViewProperty); }
            set { SetValue(LocalizedViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Datetime optional parameter to request tiles at a specific moment in time.
        /// </summary>
        public DateTime Timestamp
        {
            get { return (DateTime)GetValue(TimestampProperty); }
            set { SetValue(TimestampProperty, value); }
        }

        /// <summary> 
        /// XamTile 0 is 256 * 2^8 * 2^8. The azure map tile server tile 0 is 256 * 2^0 * 2^0 = 256.
		/// This function converts an XamTile level to an Azure tile level.
        /// </summary>
        /// <param name="tileLevel">The xamTile level</param>
        /// <param name="tilePositionX">The X index</param>
        /// <param name="tilePositionY">The Y index</param>
        /// <param name="tileImageLayerSources">The list of the layer sources</param>
        protected override void GetTileLayers(int tileLevel, int tilePositionX, int tilePositionY, System.Collections.Generic.IList<object> tileImageLayerSources)
        {
            // Without a key or version, the list is emptied so the tile gets no layer rather than
            // a request without credentials.
            if (!ValidateTileSourceProperties())
            {
                tileImageLayerSources.Clear();
                return;
            }

            // XamTile 0 is 256 * 2^8 * 2^8
            // Azure tile 0 is 256 * 2^0 * 2^0 = 256 
            tileLevel -= 8;

            if (tileLevel > 0)
            {
                string src = _tilePath;
				// A null TilesetId falls back to the road tileset in the URL.
				string tilesetId = TilesetId == null ? "microsoft.base.road" : TilesetId.ToString();

                src = src.Replace("{subscriptionKey}", ApiKey);
                src = src.Replace("{apiVersion}", ApiVersion);
                src = src.Replace("{tilesetId}", tilesetId);
                src = src.Replace("{zoom}", tileLevel.ToString());
                src = src.Replace("{x}", tilePositionX.ToString());
                src = src.Replace("{y}", tilePositionY.ToString());

				// This compares TilesetId itself, not the fallback, so a null TilesetId still gets
				// tileSize=256. Only the terra tileset omits it.
				if (TilesetId != "microsoft.terra.main")
                {
                    src += "&tileSize=256";
                }
                // This reads the cache, not the CultureName getter. Setting CultureName to null or
                // empty drops the language parameter.
                if (!string.IsNullOrEmpty(_cultureName))
                {
                    src += "&" + "language=" + _cultureName;
                }
                // MinValue is the registered default and means no timestamp is sent. The "O"
                // round-trip format with the invariant culture keeps the text independent of the
                // current culture.
                if (Timestamp != DateTime.MinValue)
                {
                    src += "&" + "timeStamp=" + Timestamp.ToString("O", CultureInfo.InvariantCulture);
                }
                if (!string.IsNullOrEmpty(LocalizedView))
                {
                    src += "&" + "view=" + LocalizedView;
                }

                // A string that is not a well-formed absolute URI adds nothing and leaves the list
                // as it was.
                if (!Uri.IsWellFormedUriString(src, UriKind.Absolute))
                {
                    return;
                }
                    tileImageLayerSources.Add(new Uri(src));
                }
        }

        /// <summary>
        /// Requires a local, non-empty value for both ApiKey and ApiVersion. Because a metadata
        /// default is not a local value, the registered ApiVersion default alone does not pass.
        /// </summary>
        private bool ValidateTileSourceProperties()
        {
            bool valid = true;

            if (this.ReadLocalValue(ApiKeyProperty) == DependencyProperty.UnsetValue || string.IsNullOrEmpty(ApiKey))
            {
                valid = false;
            }

            if (this.ReadLocalValue(ApiVersionProperty) == DependencyProperty.UnsetValue || string.IsNullOrEmpty(ApiVersion))
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// Registered only for this class's own properties, so d is always an AzureMapsTileSource.
        /// Every listed property invalidates the tile layer; CultureName also refreshes the cache
        /// first.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AzureMapsTileSource tileSource = d as AzureMapsTileSource;

            if (e.Property == TilesetIdProperty ||
                e.Property == ApiKeyProperty ||
                e.Property == CultureNameProperty ||
                e.Property == LocalizedViewProperty ||
                e.Property == TimestampProperty ||
                e.Property == ApiVersionProperty)
            {
                if(e.Property == CultureNameProperty)
                { 
                    tileSource._cultureName = (string)e.NewValue;
                }
                tileSource.InvalidateTileLayer(0, 0, 0, 0);
            }

        }

        /// <summary>
        /// Identifies the AzureMapsTileSource.ApiKey dependency property.
        /// </summary>
        public static readonly DependencyProperty ApiKeyProperty =
            DependencyProperty.Register("ApiKey", typeof(string), typeof(AzureMapsTileSource),
                new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Identifies the AzureMapsTileSource.CultureName dependency property.
        /// </summary>
        public static readonly DependencyProperty CultureNameProperty =
           DependencyProperty.Register("CultureName", typeof(string), typeof(AzureMapsTileSource),
               new PropertyMetadata(null, OnPropertyChanged));


        /// <summary>
        /// Identifies the AzureMapsTileSource.ApiVersion dependency property.
        /// </summary>
        public static readonly DependencyProperty ApiVersionProperty =
            DependencyProperty.Register("ApiVersion", typeof(string), typeof(AzureMapsTileSource),
                new PropertyMetadata("2024-04-01", OnPropertyChanged));

        /// <summary>
        /// Identifies the AzureMapsTileSource.TilesetId dependency property.
        /// </summary>
        public static readonly DependencyProperty TilesetIdProperty =
            DependencyProperty.Register("TilesetId", typeof(string), typeof(AzureMapsTileSource),
                new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Identifies the AzureMapsTileSource.LocalizedView dependency property.
        /// </summary>
        public static readonly DependencyProperty LocalizedViewProperty =
            DependencyProperty.Register("LocalizedView", typeof(string), typeof(AzureMapsTileSource),
                new PropertyMetadata(null, OnPropertyChanged));

        /// <summary>
        /// Identifies the AzureMapsTileSource.Timestamp dependency property.
        /// </summary>
        public static readonly DependencyProperty TimestampProperty =
            DependencyProperty.Register("Timestamp", typeof(DateTime), typeof(AzureMapsTileSource),
                new PropertyMetadata(DateTime.MinValue, OnPropertyChanged));
    }
}
