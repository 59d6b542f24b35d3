using System.Collections.Generic;
using System.Windows;


namespace Synetors
{
    internal static class PolylineUtil
    {
		#region ClipPolylineTo
		/// <summary>
		/// Clips a polyline to a specified rectangle using an initial bounds rectangle as a hint.
		/// </summary>
		/// <param name="points">A list of points representing a polyline</param>
		/// <param name="list">The list points returned by this method</param>
		/// <param name="rect">A bounds hint for the polyline</param>
		/// <param name="window">The window used to clip the polyline</param>
		public static void ClipPolylineTo( this IList<Point> points, IList<Point> list, Rect rect, Rect window )
		{
			Clipper clipper;
			if ( rect.IsEmpty )
			{
				clipper = new Clipper( window, false ) { Target = list  };
			}
			else
			{
				double left = rect.Left < window.Left ? window.Left : double.NaN;
				double top = rect.Top < window.Top ? window.Top : double.NaN;
				double right = rect.Right > window.Right ? window.Right : double.NaN;
				double bottom = rect.Bottom > window.Bottom ? window.Bottom : double.NaN;

				clipper = new Clipper( left, bottom, right, top, false ) { Target = list };
			}

			foreach ( Point p in points )
				clipper.Add( p );

			clipper.Target = null;
		}
		#endregion // ClipPolylineTo

		/// <summary>
		/// Calculates the length of the polyline formed by linking and measuring the distance of each point included in the collection
		/// </summary>
		public static double GetPolylineLength( this IList<Point> points )
		{
			double sum = 0;

			for ( int i = 1; i < points.Count; i++ )
				sum += MathUtil.Hypot( points[ i ].X - points[ i - 1 ].X, points[ i ].Y - points[ i - 1 ].Y );

			return sum;
		}

		/// <summary>
		/// Quickly determines whether the polyline length exceeds a certain value
		/// </summary>
		/// <param name="points">The points which make up the polyline</param>
		/// <param name="len">The minimum amount of length we should wait for</param>
		public static bool PolylineLengthExceeds( this IList<Point> points, double len )
		{
			double sum = 0;

			for ( int i = 1; i < points.Count; i++ )
			{
				sum += MathUtil.Hypot( points[ i ].X - points[ i - 1 ].X, points[ i ].Y - points[ i - 1 ].Y );

				if ( sum > len )
					return true;
			}

			return false;
		}

    }
}
