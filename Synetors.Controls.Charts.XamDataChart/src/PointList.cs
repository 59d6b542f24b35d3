using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// A list of points.
	/// </summary>
	public class PointList : List<Point> 
	{
	}
}
