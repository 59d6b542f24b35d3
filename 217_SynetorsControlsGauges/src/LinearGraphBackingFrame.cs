/*
 * Describes the backing strip behind a linear gauge as a fill brush, an outline brush, a stroke
 * thickness and two extents given as fractions of the gauge's breadth. GetPathGeometry turns those
 * fractions into a closed four-corner figure for a given breadth, length and orientation.
 * Interpolate sets this frame's values to a blend of two other frames, so a caller can animate
 * between states and then redraw.
 */
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public class LinearGraphBackingFrame
	{
		public LinearGraphBackingFrame()
		{
		}

		public System.Windows.Media.Brush Brush
		{
			get;
			set;
		}

		public System.Windows.Media.Brush Outline
		{
			get;
			set;
		}

		public double StrokeThickness
		{
			get;
			set;
		}

		public double OuterExtent
		{
			get;
			set;
		}

		public double InnerExtent
		{
			get;
			set;
		}

		/// <summary>
		/// The vertical case measures extents from the left edge and runs the strip from y = 0 to
		/// length. The horizontal case measures them up from the bottom through 1 - extent, so with
		/// breadth 100 an OuterExtent of 0.9 puts the outer edge at y = 10.
		/// </summary>
		public System.Windows.Media.PathGeometry GetPathGeometry(double breadth, double length, LinearScaleOrientation orientation)
		{
			System.Windows.Media.PathGeometry result = new System.Windows.Media.PathGeometry();
			System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();

			System.Windows.Media.LineSegment b1;
			System.Windows.Media.LineSegment b2;
			System.Windows.Media.LineSegment b3;
			System.Windows.Media.LineSegment b4;

			if (orientation == LinearScaleOrientation.Vertical)
			{
				b1 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(breadth * this.InnerExtent, 0)
				};
				b2 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(breadth * this.OuterExtent, 0)
				};
				b3 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(breadth * this.OuterExtent, length)
				};
				b4 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(breadth * this.InnerExtent, length)
				};
			}
			else
			{
				b1 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(0, breadth * (1 - this.OuterExtent))
				};
				b2 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(length, breadth * (1 - this.OuterExtent))
				};
				b3 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(length, breadth * (1 - this.InnerExtent))
				};
				b4 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(0, breadth * (1 - this.InnerExtent))
				};
			}

			// b1 only supplies the start point, and IsClosed then draws the fourth edge from b4
			// back to it.
			figure.StartPoint = b1.Point;
			figure.Segments.Add(b2);
			figure.Segments.Add(b3);
			figure.Segments.Add(b4);

			figure.IsClosed = true;
			result.Figures.Add(figure);

			return result;
		}

		/// <summary>
		/// Each number is previous + (next - previous) * p, so p = 0 copies previous and p = 1
		/// copies next; StrokeThickness 2 to 4 at p = 0.25 gives 2.5. Brushes blend in RGB mode.
		/// </summary>
		public void Interpolate(double p, LinearGraphBackingFrame previous, LinearGraphBackingFrame next)
		{
			this.StrokeThickness = previous.StrokeThickness + (next.StrokeThickness - previous.StrokeThickness) * p;
			this.Brush = previous.Brush.GetInterpolation(p, next.Brush, Synetors.InterpolationMode.RGB);
			this.Outline = previous.Outline.GetInterpolation(p, next.Outline, Synetors.InterpolationMode.RGB);
			this.OuterExtent = previous.OuterExtent + (next.OuterExtent - previous.OuterExtent) * p;
			this.InnerExtent = previous.InnerExtent + (next.InnerExtent - previous.InnerExtent) * p;
		}
	}
}
