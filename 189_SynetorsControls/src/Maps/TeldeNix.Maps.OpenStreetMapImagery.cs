/*
 * OpenStreetMap imagery whose only setting of its own is TilePath. A change to it is pushed into
 * the OpenStreetMapTileSource and marks the view for refresh. The change is then forwarded to
 * OnPropertyUpdated, which raises PropertyChanged.
 */
using System.Windows;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A <see cref="XamGeographicMap"/> wrapper for OpenStreet Map imagery.
    /// </summary>
    [WidgetModule("GeographicMap")]
    public class OpenStreetMapImagery : GeographicMapImagery
    {
        public OpenStreetMapImagery()
            : base(new OpenStreetMapTileSource())
        {
        }

        internal const string TilePathPropertyName = "TilePath";

        public string TilePath
        {
            get { return (string)GetValue(TilePathProperty); }
            set { SetValue(TilePathProperty, value); }
        }

        public static readonly DependencyProperty TilePathProperty = DependencyProperty.Register(
            TilePathPropertyName,
            typeof(string),
            typeof(OpenStreetMapImagery),
            new PropertyMetadata(null, OnTilePathChanged));

        private static void OnTilePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OpenStreetMapImagery)d).OnPropertyChanged(TilePathPropertyName, e.OldValue, e.NewValue);
        }

        private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            // The cast relies on the constructor having passed an OpenStreetMapTileSource to the
            // base; a null path is passed to SetTilePathUrl unchanged.
            if (propertyName == TilePathPropertyName)
            {
                ((OpenStreetMapTileSource)this.TileSource).SetTilePathUrl(newValue == null ? null : (string)newValue);
                this.View.NeedsRefresh();
            }

            this.OnPropertyUpdated(propertyName, oldValue, newValue);
        }
    }
}
