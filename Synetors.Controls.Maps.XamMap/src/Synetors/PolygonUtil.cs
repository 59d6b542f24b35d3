using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls;

namespace Synetors
{
    internal static class PolygonUtil
    {
		/// <summary>
		/// Checks whether a polygon contains a given point.
		/// </summary>
		public static bool PolygonContainsPoint( this IList<Point> points, Point pt )
		{
			if ( points == null )
				return false;

			int nPoints = points.Count;

			if ( nPoints < 3 )
				return false;

			bool odd = false;

			for ( int i = 0, j = nPoints - 1; i < nPoints; j = i++ )
				if ( ( points[ i ].Y > pt.Y ) != ( points[ j ].Y > pt.Y ) && pt.X < ( points[ j ].X - points[ i ].X ) * ( pt.Y - points[ i ].Y ) / ( points[ j ].Y - points[ i ].Y ) + points[ i ].X )
					odd = !odd;

			return odd;
		}

		/// <summary>
		/// Checks if two rectangles intersect. A more lightweight version of Rect.IntersectsWith.
		/// </summary>
		internal static bool RectIntersectsRect( Rect a, Rect b )
		{
			return !( b.Right < a.Left || b.Left > a.Right || b.Bottom < a.Top || b.Top > a.Bottom );
		}

		/// <summary>
		/// Points exactly on a vertex or on a horizontal or vertical edge count as inside. Other
		/// boundary points follow ray-cast parity. A non-empty polygonRect inflated by 0.1 on each
		/// side rejects distant points early.
		/// </summary>
		internal static bool PolygonHoldsPoint( IList<Point> points, Point point, Rect polygonRect )
		{
			// ignore points which are very far away
			if ( !polygonRect.IsEmpty && !polygonRect.GetInflated( .1, .1 ).Contains( point ) )
				return false;


			bool odd = false;

			for ( int i = 0, j = points.Count - 1; i < points.Count; j = i++ )
			{
				// if the point is equal to one of the polygon's vertices, return early
				if ( point == points[ i ] || point == points[ j ] )
				{
					// we consider these points as belonging to the polygon
					odd = true;
					break;
				}

				// if the point lies on a horizontal edge, return early
				if( points[ i ].Y == points[ j ].Y && points[ i ].Y == point.Y && point.X >= Math.Min( points[ i ].X, points[ j ].X ) && point.X <= Math.Max( points[ i ].X, points[ j ].X ) )
				{
					// the point falls on the horizontal edge, which makes it a part of the polygon
					odd = true;
					break;
				}

				// if the point lies on a vertical edge, return early
				if( points[ i ].X == points[ j ].X && points[ i ].X == point.X && point.Y >= Math.Min(points[ i ].Y, points[ j ].Y) && point.Y <= Math.Max(points[ i ].Y, points[ j ].Y) )
				{
					// the point falls on the vertical edge, which makes it a part of the polygon
					odd = true;
					break;
				}

				// skip segments completely at one side
				if( points[ i ].X < point.X && points[ j ].X < point.X )
					continue;

				// quickly skip checks
				if ( ( points[ i ].Y > point.Y ) == ( points[ j ].Y > point.Y ) )
				{
					continue;
				}

				// The earlier straddle test excludes horizontal edges, so the slope is never zero.
				// A vertical edge gives an infinite slope, and the intercept becomes 0, which puts
				// the crossing at points[i].X.
				double slope = ( points[ j ].Y - points[ i ].Y ) / ( points[ j ].X - points[ i ].X );
				double yIntercept = ( point.Y - points[ i ].Y ) / slope;
				double intersection = yIntercept + points[ i ].X;

				// If the intersection is to the right, flip the oddities
				if( intersection > point.X )
					odd = !odd;
			}

			return odd;
		}

		/// <summary>
		/// Clips the polygon to the specified rectangle.
		/// </summary>
		public static void ClipPolygonTo( this IList<Point> points, IList<Point> list, Rect window )
		{
			ClipPolygonTo( points, list, points.GetBounds(), window );
		}
		/// <summary>
		/// Clips the polygon to the specified rectangle using a clip rect as a hint.
		/// </summary>
		/// <param name="points">A list of points which represents a polygon</param>
		/// <param name="list">A list used to store the clipped polygon</param>
		/// <param name="rect">A hint on the area occupied by the polygon</param>
		/// <param name="window">The area used to clip the polygon</param>
		public static void ClipPolygonTo( this IList<Point> points, IList<Point> list, Rect rect, Rect window )
		{
			Clipper clipper;
			if ( rect.IsEmpty )
			{
				clipper = new Clipper( window, true ) { Target = list };
			}
			else
			{
				// Pick only the edges which may be intersected by the polygon
				double left = rect.Left < window.Left ? window.Left : double.NaN;
				double top = rect.Top < window.Top ? window.Top : double.NaN;
				double right = rect.Right > window.Right ? window.Right : double.NaN;
				double bottom = rect.Bottom > window.Bottom ? window.Bottom : double.NaN;

				clipper = new Clipper( left, bottom, right, top, true ) { Target = list };
			}

			foreach ( Point p in points )
				clipper.Add( p );

			clipper.Target = null;
		}

		/// <summary>
		/// Gets the centroid of the polygon defined by the points
		/// </summary>
		public static Point GetPolygonCentroid( this IList<Point> points )
		{
			//this is a valid algebraic solution to find the centroid of non-convex, clockwise or counterclockwise polygons

			int cornerCount = points.Count;
			double A = 0;
			double CX = 0;
			double CY = 0;

			int indexPrevious = cornerCount - 1;
			for ( int indexCurrent = 0; indexCurrent < cornerCount; indexCurrent++ )
			{
				double temp = ( points[ indexPrevious ].X * points[ indexCurrent ].Y )
					- ( points[ indexCurrent ].X * points[ indexPrevious ].Y );

				A = A + temp;
				CX = CX + ( ( points[ indexCurrent ].X + points[ indexPrevious ].X ) * ( temp ) );
				CY = CY + ( ( points[ indexCurrent ].Y + points[ indexPrevious ].Y ) * ( temp ) );
				indexPrevious = indexCurrent;
			}

			//if we have a valid area for the shape
			if ( A != 0.0 )
			{
				return new Point(CX / ( 3 * A ), CY / ( 3 * A ));
			}
			else //in case of degenerate points (polygon with no area) return the centroid of the points
				return points.GetCentroid();
		}

		/// <summary>
		/// Computes the signed area of the given ring.
		/// </summary>
		public static double GetPolygonSignedArea( this IList<Point> C )
		{
			int count = C.Count;

			// Computes twice the oriented area of a planar polygon (in 2D) -- ignoring all z coordinates.

			double area = 0;

			if ( count > 2 )
			{

				int indexPrevious = count - 2;
				int indexCurrent = count - 1;

				for ( int i = 0; i < count; i++ )
				{
					area += C[ indexCurrent ].X * ( C[ i ].Y - C[ indexPrevious ].Y );

					indexPrevious = indexCurrent;
					indexCurrent = i;
				}
			}
			return area;
		}

		/// <summary>
		/// Computes the area of the given ring.
		/// </summary>
		public static double GetPolygonArea( this IList<Point> C )
		{
			return Math.Abs( GetPolygonSignedArea( C ) / 2.0 );
		}

		/// <summary>
		/// Returns the winding direction of the polygon defined by the given points.
		/// </summary>
		public static SweepDirection GetPolygonSweepDirection( this IList<Point> C )
		{
			// A negative signed area is reported as clockwise. Which way that looks on screen
			// depends on the orientation of the y axis.
			bool clockwise = GetPolygonSignedArea( C ) < 0;

			return clockwise ? SweepDirection.Clockwise : SweepDirection.Counterclockwise;
		}
    }
}
