/*
 * Describes the backing rectangle of a linear graph as fractions of the graph's breadth. It turns
 * that rectangle into a closed four-corner WPF path and blends two such descriptions for
 * animation. Interpolate overwrites this instance's fields from a previous and a next frame, and
 * GetPathGeometry can then draw the blended shape.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Media.Animation;

namespace Synetors.Controls.Gauges
{
	public class LinearGraphBackingFrame
	{
		public LinearGraphBackingFrame()
		{
		}

		
		public System.Windows.Media.Brush Brush { get; set; }

		
		public System.Windows.Media.Brush Outline { get; set; }

		public double StrokeThickness { get; set; }

		public double OuterExtent { get; set; }

		public double InnerExtent { get; set; }

		/// <summary>
		/// Extents are fractions of breadth. Vertical: x = breadth × extent and y runs from 0 to
		/// length, so breadth 40 with InnerExtent 0.25 and OuterExtent 0.75 spans x 10 to 30.
		/// Horizontal: extents count up from the bottom edge, so y = breadth × (1 − extent);
		/// OuterExtent 0.75 gives y 10 and InnerExtent 0.25 gives y 30.
		/// </summary>
		public PathGeometry GetPathGeometry(double breadth, double length, LinearScaleOrientation orientation)
		{
			PathGeometry result = new PathGeometry();
			PathFigure figure = new PathFigure();

			LineSegment ls1, ls2, ls3, ls4;
			if (orientation == LinearScaleOrientation.Vertical)
			{
				ls1 = new LineSegment() { Point = new Point(breadth * this.InnerExtent, 0) };
				ls2 = new LineSegment() { Point = new Point(breadth * this.OuterExtent, 0) };
				ls3 = new LineSegment() { Point = new Point(breadth * this.OuterExtent, length) };
				ls4 = new LineSegment() { Point = new Point(breadth * this.InnerExtent, length) };
			}
			else
			{
				ls1 = new LineSegment() { Point = new Point(0, breadth * (1 - this.OuterExtent)) };
				ls2 = new LineSegment() { Point = new Point(length, breadth * (1 - this.OuterExtent)) };
				ls3 = new LineSegment() { Point = new Point(length, breadth * (1 - this.InnerExtent)) };
				ls4 = new LineSegment() { Point = new Point(0.0, breadth * (1 - this.InnerExtent)) };
			}

			
			// ls1 only supplies the start point. The other three become segments, and IsClosed
			// draws the fourth edge back to the start.
			figure.StartPoint = ls1.Point;
			figure.Segments.Add(ls2);
			figure.Segments.Add(ls3);
			figure.Segments.Add(ls4);
			figure.IsClosed = true;
			result.Figures.Add(figure);
			
			return result;
		}

		/// <summary>
		/// Each value is previous + (next − previous) × p, so p 0 gives previous and p 1 gives
		/// next. For example, StrokeThickness 2 and 6 at p 0.25 gives 3. Both inputs are
		/// dereferenced, so neither may be null.
		/// </summary>
		public void Interpolate( double p, LinearGraphBackingFrame previous, LinearGraphBackingFrame next ) {
			this.StrokeThickness = previous.StrokeThickness + (next.StrokeThickness - previous.StrokeThickness) * p;

			this.Brush = BrushUtil.GetInterpolation(previous.Brush, p, next.Brush);
			this.Outline = BrushUtil.GetInterpolation(previous.Outline, p, next.Outline);

			this.OuterExtent = previous.OuterExtent + (next.OuterExtent - previous.OuterExtent) * p;
			this.InnerExtent = previous.InnerExtent + (next.InnerExtent - previous.InnerExtent) * p;
		}
	}

}
