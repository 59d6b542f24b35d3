using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a custom tile source containing generic URI strings that will point to tiles.
	/// </summary>
	public class CustomMapTileSource : MapTileSource
	{
		/// <summary>
		/// Initializes a new instance of the CustomMapTileSource class.
		/// </summary>
		public CustomMapTileSource(int imageWidth, int imageHeight, int tileWidth, int tileHeight, int tileOverlap)
			: base(imageWidth, imageHeight, tileWidth, tileHeight, tileOverlap)
		{
		}

		/// <summary>
		/// Gets the list of tile layers. The first layer is at the lowest
		/// </summary>
		/// <param name="tileLevel">The current tileLevel.</param>
		/// <param name="tilePositionX">The X position.</param>
		/// <param name="tilePositionY">The Y position.</param>
		/// <param name="tileImageLayerSources">
		/// The list of 'sources' to add to. These can be any value that 
		/// can be set to the Source property of an Image.
		/// </param>
		protected override void GetTileLayers(int tileLevel, int tilePositionX, int tilePositionY, System.Collections.Generic.IList<object> tileImageLayerSources)
		{
			// The handler receives the level exactly as passed in, with no offset applied, unlike
			// the other tile sources.
			var e = new GetTileImageUriArgs(tileLevel, tilePositionX, tilePositionY);
			// Handlers run synchronously, so TileImageUri must be set before the handler returns.
			// A later assignment is never read.
			this.OnGetTileImageUri(e);

			// With no subscriber, or a null URI, the tile gets no layer. With several subscribers,
			// the last value assigned wins.
			if (e.TileImageUri != null)
			{
				Uri src = e.TileImageUri;
				tileImageLayerSources.Add(src);
			}
		}

		/// <summary>
		/// Occurs when the tile source requests an image Uri.
		/// </summary>
		[WidgetHighFrequencyEvent]
		public event GetTileImageUriEventHandler GetTileImageUri;

		/// <summary>
		/// Called when the tile source requests an image Uri.
		/// </summary>
		/// <param name="e">The <see cref="GetTileImageUriArgs">GetTileImageUriArgs</see> instance containing the event parameters.</param>
		protected virtual void OnGetTileImageUri(GetTileImageUriArgs e)
		{
			// When nobody is subscribed, TileImageUri keeps its default of null.
			if (this.GetTileImageUri != null)
			{
				this.GetTileImageUri(this, e);
			}
		}
	}

	/// <summary>
	/// Specifies the positional information of a tile and requests the Uri of it's image.
	/// </summary>
	[TSWidget]
	[HybridJavaWidget]
	public class GetTileImageUriArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of the GetTileImageUriArgs class.
		/// </summary>
		/// <param name="tileLevel">The level of the tile.</param>
		/// <param name="tilePositionX">The tile position X.</param>
		/// <param name="tilePositionY">The tile position Y.</param>
		public GetTileImageUriArgs(int tileLevel, int tilePositionX, int tilePositionY)
		{
			// The position setters are public, but CustomMapTileSource reads back only
			// TileImageUri. Changing the level or position in a handler has no effect on which
			// tile is filled.
			this.TileLevel = tileLevel;
			this.TilePositionX = tilePositionX;
			this.TilePositionY = tilePositionY;
		}

		/// <summary>
		/// Gets the tile level.
		/// </summary>
		public int TileLevel
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the tile position X.
		/// </summary>
		public int TilePositionX
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the tile position Y.
		/// </summary>
		public int TilePositionY
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the URI of the tile image.
		/// </summary>
		public Uri TileImageUri
		{
			get;
			set;
		}
	}
}
