/*
 * Holds a four-corner band along a linear scale as public fields: a start and an end value
 * position, inner and outer extents at each end as fractions of the breadth, plus fill, outline
 * and stroke. GetPathGeometry draws it as a closed path, and Interpolate creates a new band
 * blended from two others. The gauge uses it for range bands, the scale background and the needle
 * rectangle.
 */
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public class LinearGraphRectFrame
	{
		public double StartInnerExtent;
		public double StartOuterExtent;
		public double EndInnerExtent;
		public double EndOuterExtent;

		public double StartValue;
		public double EndValue;

		public System.Windows.Media.Brush Brush;
		public System.Windows.Media.Brush Outline;

		public double StrokeThickness;

		/// <summary>
		/// Vertical places x at startPoint.X + breadth * extent and y at length - value, so with
		/// length 200 an EndValue of 150 sits at y = 50. Horizontal puts x at the value itself and
		/// y at breadth * (1 - extent).
		/// </summary>
		public System.Windows.Media.PathGeometry GetPathGeometry(System.Windows.Point startPoint, double breadth, double length, LinearScaleOrientation orientation)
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
					Point = new System.Windows.Point(startPoint.X + breadth * this.EndInnerExtent, length - this.EndValue)
				};
				b2 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(startPoint.X + breadth * this.EndOuterExtent, length - this.EndValue)
				};
				b3 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(startPoint.X + breadth * this.StartOuterExtent, length - this.StartValue)
				};
				b4 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(startPoint.X + breadth * this.StartInnerExtent, length - this.StartValue)
				};
			}
			else
			{
				b1 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(this.StartValue, breadth * (1 - this.StartOuterExtent))
				};
				b2 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(this.EndValue, breadth * (1 - this.EndOuterExtent))
				};
				b3 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(this.EndValue, breadth * (1 - this.EndInnerExtent))
				};
				b4 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(this.StartValue, breadth * (1 - this.StartInnerExtent))
				};
			}

			figure.StartPoint = b1.Point;
			figure.Segments.Add(b2);
			figure.Segments.Add(b3);
			figure.Segments.Add(b4);

			figure.IsClosed = true;
			result.Figures.Add(figure);

			return result;
		}

		/// <summary>
		/// Numbers are q * min + p * max; callers here pass q = 1 - p, which makes this the usual
		/// blend, so StartValue 40 to 80 at p = 0.25 gives 50. Brushes use p alone, and the inputs
		/// are not changed.
		/// </summary>
		public static LinearGraphRectFrame Interpolate(double p, double q, LinearGraphRectFrame min, LinearGraphRectFrame max)
		{
			return new LinearGraphRectFrame()
			{
				Brush = min.Brush.GetInterpolation(p, max.Brush, Synetors.InterpolationMode.RGB),
				Outline = min.Outline.GetInterpolation(p, max.Outline, Synetors.InterpolationMode.RGB),
				StrokeThickness = q * min.StrokeThickness + p * max.StrokeThickness,
				StartInnerExtent = q * min.StartInnerExtent + p * max.StartInnerExtent,
				StartOuterExtent = q * min.StartOuterExtent + p * max.StartOuterExtent,
				StartValue = q * min.StartValue + p * max.StartValue,
				EndValue = q * min.EndValue + p * max.EndValue,
				EndInnerExtent = q * min.EndInnerExtent + p * max.EndInnerExtent,
				EndOuterExtent = q * min.EndOuterExtent + p * max.EndOuterExtent
			};
		}
	}
}
