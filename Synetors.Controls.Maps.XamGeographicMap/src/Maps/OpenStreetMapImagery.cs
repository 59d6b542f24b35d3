/*
 * Map imagery that uses an OpenStreetMapTileSource and adds no settings of its own.
 */
using System.Windows;

namespace Synetors.Controls.Maps
{
	[System.Runtime.CompilerServices.WidgetModule("GeographicMap")]
	public class OpenStreetMapImagery : GeographicMapImagery
	{
		public OpenStreetMapImagery()
			: base(new OpenStreetMapTileSource())
		{
		}
	}
}
