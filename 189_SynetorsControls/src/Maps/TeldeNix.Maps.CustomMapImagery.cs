/*
 * Imagery whose tile URIs come from the caller: each GetTileImageUri request from the tile source
 * is re-raised as this control's GetTileImageUri event with the same arguments, so a handler can
 * supply the tile's address.
 */
using System.Windows;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A <see cref="XamGeographicMap"/> wrapper for user defined Map imagery.
	/// </summary>
	public class CustomMapImagery : GeographicMapImagery
	{
		public CustomMapImagery(CustomMapTileSource tileSource)
			: base( tileSource )
		{
			tileSource.GetTileImageUri += this.TileSource_GetTileImageUri;
		}

		private void TileSource_GetTileImageUri(object sender, GetTileImageUriArgs e)
		{
			this.OnGetTileImageUri(e);
		}

		protected virtual void OnGetTileImageUri(GetTileImageUriArgs e)
		{
			if ( null != this.GetTileImageUri )
				this.GetTileImageUri( this, e );
		}

		public event GetTileImageUriEventHandler GetTileImageUri;
	}
}
