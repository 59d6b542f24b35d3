using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents a tile source that requests tiles from the tile generator.
	/// </summary>
	public class TileGeneratorTileSource : MapTileSource
	{
		private string GeneratorUri = "tilegen://tile/{Z}/{X}/{Y}.png";

		/// <summary>
		/// Initializes a new instance of the TileGeneratorTileSource class.
		/// </summary>
		public TileGeneratorTileSource()
			: base(1 << 27, 1 << 27, 256, 256, 0)
		{
		}

		protected override void GetTileLayers(int tileLevel, int tilePositionX, int tilePositionY, System.Collections.Generic.IList<object> tileImageLayerSources)
		{
            // Level 9 maps to generator level 1. Levels 8 and below add no layer.
            int level = tileLevel - 8; // XamMap wants some offsets

            if (level > 0)
            {
                string src = "tilegen://tile/" + level + "/" + tilePositionX + "/" + tilePositionY + ".png";

                tileImageLayerSources.Add(new Uri(src));
            }
		}
	}
}
