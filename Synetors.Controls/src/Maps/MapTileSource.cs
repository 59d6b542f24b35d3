using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents an abstract tile source for map implementations.
	/// </summary>
	[DontObfuscate]
	public abstract class MapTileSource : XamMultiScaleTileSource
	{
		/// <summary>
		/// Initializes a new instance of the MapTileSource class.
		/// </summary>
		protected MapTileSource(int imageWidth, int imageHeight, int tileWidth, int tileHeight, int tileOverlap)
			: base(imageWidth, imageHeight, tileWidth, tileHeight, tileOverlap)
		{
		}
	}
}
