/*
 * Describes one zoom tile: its Info, pixel position and size, content, numeric ID, and a Touch
 * method.
 */
using System;
using System.Windows;

namespace Synetors.Controls.Charts
{
	public interface ITileZoomTile
	{
		ITileZoomTileInfo Info { get; set; }

		void Touch();

		Object Content { get; set; }
		double XPosition { get; set; }

		double Width { get; set; }
		double YPosition { get; set; }

		double Height { get; set; }
		int ID { get; set; }
	}
}
