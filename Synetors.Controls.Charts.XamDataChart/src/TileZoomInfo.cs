/*
 * Holds the zoom geometry that TileZoomManager computes for each update: the visible rect in
 * actual and zoomed pixels, the integer zoom level, and the widths and heights that scale
 * fractional window coordinates.
 */
using System.Windows;
namespace Synetors.Controls.Charts
{
	public class TileZoomInfo
	{
		#region after

		

			public Rect ActualRect
			{
				get;
				set;
			}
			public Rect ZoomRect
			{
				get;
				set;
			}
			public int CurrentZoomLevel
			{
				get;
				set;
			}
		
			public double ZoomWidth
			{
				get;
				set;
			}
			public double ZoomHeight
			{
				get;
				set;
			}
			public double ActualWidth
			{
				get;
				set;
			}
			public double ActualHeight
			{
				get;
				set;
			}
		#endregion
	}
}
