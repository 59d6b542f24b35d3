using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls
{
	/// <summary>
	/// Base of the tile sources of a multi-scale (tiled, zoomable) image: the full image size, the
	/// tile size and overlap, and the tile layers a subclass supplies for a tile position.
	/// </summary>
	public abstract class XamMultiScaleTileSource : DependencyObject
	{
		protected XamMultiScaleTileSource(int imageWidth, int imageHeight, int tileWidth, int tileHeight, int tileOverlap)
		{
			this.ImageWidth = imageWidth;
			this.ImageHeight = imageHeight;
			this.TileWidth = tileWidth;
			this.TileHeight = tileHeight;
			this.TileOverlap = tileOverlap;
		}

		public int ImageWidth { get; private set; }

		public int ImageHeight { get; private set; }

		public int TileWidth { get; private set; }

		public int TileHeight { get; private set; }

		public int TileOverlap { get; private set; }

		/// <summary>
		/// Raised when the tiles of a layer must be fetched again (the tile source's settings
		/// changed); the image showing the tiles drops the ones it holds.
		/// </summary>
		public event System.EventHandler TileLayerInvalidated;

		protected void InvalidateTileLayer(int level, int tilePositionX, int tilePositionY, int tileLayer)
		{
			if (this.TileLayerInvalidated != null)
			{
				this.TileLayerInvalidated(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Adds the sources (image URIs) of the tile at the level and position to the list.
		/// </summary>
		protected abstract void GetTileLayers(int tileLevel, int tilePositionX, int tilePositionY, IList<object> tileImageLayerSources);
	}
}
