/*
 * Holds parallel lists of highlight points and their colors, where entry i of each list belongs
 * together.
 */
using System.Collections.Generic;
using System.Windows.Media;


namespace Synetors.Controls.Barcodes
{
	internal struct ImageData
	{
		
		internal List<PointInt> Points;
		internal List<Color> Colors;

		public ImageData(List<PointInt> points, List<Color> colors)
		{
			this.Points = points;
			this.Colors = colors;
		}
	}
}
