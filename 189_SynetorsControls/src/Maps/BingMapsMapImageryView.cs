/*
 * Links a Bing Maps imagery model to its tile source: the view keeps the typed model, and OnInit
 * binds three tile source properties to it.
 */
using System.Windows.Controls;
using System.Windows.Data;

namespace Synetors.Controls.Maps
{
    internal class BingMapsMapImageryView : GeographicMapImageryView
    {
        #region Constructor
        public BingMapsMapImageryView(BingMapsMapImagery model) : base(model) 
        {
            this.BingModel = model;
        }
        #endregion

        #region Properties

        protected BingMapsMapImagery BingModel {get; set; }

        #endregion Properties

        #region Methods

        #region Internal Methods

        /// <summary>
        /// Binds the tile path, subdomains and culture. Each binding names BingModel as its Source,
        /// so it needs no DataContext. TileSource must be non-null here, since
        /// BindingOperations.SetBinding rejects a null target.
        /// </summary>
        internal void OnInit() 
        {
            BindingOperations.SetBinding(
                BingModel.TileSource, 
                BingMapsTileSource.TilePathProperty,
                new Binding("ActualTilePath") { Source = BingModel });

            BindingOperations.SetBinding(
                BingModel.TileSource,
                BingMapsTileSource.SubDomainsProperty,
                new Binding("ActualSubDomains") { Source = BingModel });

            BindingOperations.SetBinding(
                BingModel.TileSource,
                BingMapsTileSource.CultureNameProperty,
                new Binding("CultureName") { Source = BingModel});
        }

        /// <summary>
        /// Empty, like the two hooks below; these values already reach the tile source through the
        /// bindings made in OnInit.
        /// </summary>
        internal void OnTilePathPropertyChanged() 
        {
        }

        internal void OnCultureNamePropertyChanged() 
        {
        }

        internal void OnSubDomainsPropertyChanged() 
        {
        }

        #endregion Internal Methods

        #endregion

    }
}
