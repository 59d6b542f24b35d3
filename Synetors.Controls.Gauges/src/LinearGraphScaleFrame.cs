/*
 * Stores one animation keyframe of a linear scale: band extents as fractions of the breadth, tick
 * and label arrays, brushes and range rectangles. GetPathGeometry turns the band extents into a
 * closed rectangle offset from a start point. Interpolate overwrites this instance with a blend of
 * two keyframes. Arrays of unequal length are blended by measuring the extra items against the
 * shorter array's last item, so ticks and labels can appear or vanish during a transition. Range
 * lists go through InterpolationUtil, and subclasses extend Interpolate by overriding it and
 * calling the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Windows.Controls;

namespace Synetors.Controls.Gauges
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class LinearGraphScaleFrame
	{
		public LinearGraphScaleFrame()
		{
			
			
			// Arrays start empty rather than null because Interpolate reads Length on the current,
			// previous and next arrays.
			this.Ranges = new List<LinearGraphRectFrame>();
			this.Ticks = new double[0];
			this.MinorTicks = new double[0];
			this.LabelValues = new double[0];
			this.Labels = new string[0];
			this.LabelWidths = new double[0];
			this.LabelHeights = new double[0];
			this.LabelXOffsets = new double[0];
			this.LabelYOffsets = new double[0];

		}

		
        public List<LinearGraphRectFrame> Ranges { get; set; }
		
		public double ScaleStartExtent { get; set; }

		public double ScaleEndExtent { get; set; }

		public double ScaleInnerExtent { get; set; }

		public double ScaleOuterExtent { get; set; }

		public double[] Ticks { get; set; }

		public double TickStartExtent { get; set; }

		public double TickEndExtent { get; set; }

		
		public Brush TickBrush { get; set; }

		public double TickStrokeThickness { get; set; }

		public double[] MinorTicks { get; set; }

		public double MinorTickStartExtent { get; set; }

		public double MinorTickEndExtent { get; set; }

		
		public Brush MinorTickBrush { get; set; }

		public double MinorTickStrokeThickness { get; set; }

		public double[] LabelValues { get; set; }

		public string[] Labels { get; set; }

		public double[] LabelWidths { get; set; }

		public double[] LabelHeights { get; set; }

		public double[] LabelXOffsets { get; set; }

		public double[] LabelYOffsets { get; set; }

		public double LabelExtent { get; set; }

		
		public Brush FontBrush { get; set; }

		/// <summary>
		/// Vertical: x is scaleStartPoint.X + breadth × extent and y runs from a0Y to a0Y + length.
		/// Horizontal: x runs from a0X to a0X + length, but y is breadth × (1 − extent) measured
		/// from zero without a0Y. For example, breadth 50 with ScaleOuterExtent 0.8 gives y 10.
		/// </summary>
		public PathGeometry GetPathGeometry(Point scaleStartPoint, double breadth, double length, LinearScaleOrientation orientation)
		{
			PathGeometry result = new PathGeometry();
			PathFigure figure = new PathFigure();
			double a0X = scaleStartPoint.X, a0Y = scaleStartPoint.Y;

			LineSegment ls1, ls2, ls3, ls4;
			
			if (orientation == LinearScaleOrientation.Vertical)
			{
				ls1 = new LineSegment() { Point = new Point(a0X + breadth * this.ScaleInnerExtent, a0Y) };
				ls2 = new LineSegment() { Point = new Point(a0X + breadth * this.ScaleOuterExtent, a0Y) };
				ls3 = new LineSegment() { Point = new Point(a0X + breadth * this.ScaleOuterExtent, a0Y + length ) };
				ls4 = new LineSegment() { Point = new Point(a0X + breadth * this.ScaleInnerExtent, a0Y + length) };
			}
			else
			{
                ls1 = new LineSegment() { Point = new Point(a0X, breadth * (1 - this.ScaleOuterExtent)) };
                ls2 = new LineSegment() { Point = new Point(a0X + length, breadth * (1 - this.ScaleOuterExtent)) };
                ls3 = new LineSegment() { Point = new Point(a0X + length, breadth * (1 - this.ScaleInnerExtent)) };
				ls4 = new LineSegment() { Point = new Point(a0X, breadth * (1 - this.ScaleInnerExtent)) };

			}
			
			// ls1 only gives the start point, and IsClosed supplies the fourth edge.
			figure.StartPoint = ls1.Point;
			figure.Segments.Add(ls2);
			figure.Segments.Add(ls3);
			figure.Segments.Add(ls4);
			figure.IsClosed = true;
			result.Figures.Add(figure);
			
			return result;
		}

		public virtual void Interpolate( double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next ) {
			this.TickBrush = BrushUtil.GetInterpolation(previous.TickBrush, p, next.TickBrush);
			this.MinorTickBrush = BrushUtil.GetInterpolation(previous.MinorTickBrush, p, next.MinorTickBrush);
			// When both brushes are null, FontBrush stays null without calling BrushUtil. When
			// only one is null, it is passed to GetInterpolation as is.
			if (previous.FontBrush == null && next.FontBrush == null)
				this.FontBrush = null;
			else
				this.FontBrush = BrushUtil.GetInterpolation(previous.FontBrush, p, next.FontBrush);

			this.ScaleStartExtent = previous.ScaleStartExtent + (next.ScaleStartExtent - previous.ScaleStartExtent) * p;
			this.ScaleEndExtent = previous.ScaleEndExtent + (next.ScaleEndExtent - previous.ScaleEndExtent) * p;
			this.ScaleInnerExtent = previous.ScaleInnerExtent + (next.ScaleInnerExtent - previous.ScaleInnerExtent) * p;
			this.ScaleOuterExtent = previous.ScaleOuterExtent + (next.ScaleOuterExtent - previous.ScaleOuterExtent) * p;
			this.LabelExtent = previous.LabelExtent + (next.LabelExtent - previous.LabelExtent) * p;

			this.TickStartExtent = previous.TickStartExtent + (next.TickStartExtent - previous.TickStartExtent) * p;
			this.TickEndExtent = previous.TickEndExtent + (next.TickEndExtent - previous.TickEndExtent) * p;
			this.MinorTickStartExtent = previous.MinorTickStartExtent + (next.MinorTickStartExtent - previous.MinorTickStartExtent) * p;
			this.MinorTickEndExtent = previous.MinorTickEndExtent + (next.MinorTickEndExtent - previous.MinorTickEndExtent) * p;

			this.TickStrokeThickness = previous.TickStrokeThickness + (next.TickStrokeThickness - previous.TickStrokeThickness) * p;
			this.MinorTickStrokeThickness = (double)(previous.MinorTickStrokeThickness + (next.MinorTickStrokeThickness - previous.MinorTickStrokeThickness) * p);

			// Passing this instance's current array lets InterpolateArray reuse it when its length
			// already matches.
			this.Ticks = this.InterpolateArray(p, this.Ticks, previous.Ticks, next.Ticks);
			this.MinorTicks = this.InterpolateArray(p, this.MinorTicks, previous.MinorTicks, next.MinorTicks);
			this.LabelValues = this.InterpolateArray(p, this.LabelValues, previous.LabelValues, next.LabelValues);
			this.LabelWidths = this.InterpolateArray(p, this.LabelWidths, previous.LabelWidths, next.LabelWidths);
			this.LabelHeights = this.InterpolateArray(p, this.LabelHeights, previous.LabelHeights, next.LabelHeights);
			this.LabelXOffsets = this.InterpolateArray(p, this.LabelXOffsets, previous.LabelXOffsets, next.LabelXOffsets);
			this.LabelYOffsets = this.InterpolateArray(p, this.LabelYOffsets, previous.LabelYOffsets, next.LabelYOffsets);
			// Labels switch rather than blend; see InterpolateStringArray for which text wins.
			this.Labels = this.InterpolateStringArray(p, this.Labels, previous.Labels, next.Labels);


			// Nothing is assigned back here, so the blended ranges reach this.Ranges only through
			// the list passed in.
			this.InterpolateRectFrames(p, this.Ranges, previous.Ranges, next.Ranges);
			

		}

		/// <summary>
		/// Indices present in both arrays are blended pairwise. Each extra index of the longer
		/// array is blended against the shorter array's last item, or 0 if that array is empty. For
		/// example, prev {0, 10, 20}, next {0, 15} and p 0.5 give {0, 12.5, 17.5}. A new array is
		/// allocated only when dest has the wrong length; otherwise dest is overwritten and
		/// returned.
		/// </summary>
		private double[] InterpolateArray(double p, double[] dest, double[] prev, double[] next)
		{
			int len = Math.Max(prev.Length, next.Length), minLen = Math.Min(prev.Length, next.Length);
			if (dest.Length != len)
				dest = new double[len];

			double previous = 0;
			if (prev.Length > 0)
				previous = prev[prev.Length - 1];

			double nextItem = 0;
			if (next.Length > 0)
				nextItem = next[next.Length - 1];

			bool maxIsPrevious = prev.Length > next.Length;

			int i = 0;
			for (i = 0; i < minLen; i++)
				dest[i] = prev[i] + (next[i] - prev[i]) * p;

			for (i = minLen; i < len; i++)
			{
				double prevData, nextData;
				// If prev is longer, its extra items move toward next's last item. If next is
				// longer, its extra items grow out of prev's last item. With equal lengths this
				// loop does not run.
				if (maxIsPrevious)
				{
					prevData = prev[i];
					nextData = nextItem;
				}
				else
				{
					prevData = previous;
					nextData = next[i];
				}
				dest[i] = prevData + (nextData - prevData) * p;
			}

			return dest;
		}
		/// <summary>
		/// Shared indices copy next's label. Each extra index takes nextData when it is non-null,
		/// else prevData. For example, prev {"A","B","C"} and next {"X"} give {"X","X","X"}, while
		/// an empty next keeps prev's labels.
		/// </summary>
		private string[] InterpolateStringArray(double p, string[] dest, string[] prev, string[] next)
		{
			int len = Math.Max(prev.Length, next.Length), minLen = Math.Min(prev.Length, next.Length);
			if (dest.Length != len)
				dest = new string[len];

			string previous = null;
			if (prev.Length > 0)
				previous = prev[prev.Length - 1];

			string nextItem = null;
			if (next.Length > 0)
				nextItem = next[next.Length - 1];

			bool maxIsPrevious = prev.Length > next.Length;

			int i = 0;
			for (i = 0; i < minLen; i++)
				dest[i] = next[i];

			for (i = minLen; i < len; i++)
			{
				string prevData, nextData;
				if (maxIsPrevious)
				{
					prevData = prev[i];
					nextData = nextItem;
				}
				else
				{
					prevData = previous;
					nextData = next[i];
				}
				if (nextData != null)
					dest[i] = nextData;
				else
					dest[i] = prevData;
			}

			return dest;
		}

		

		#region InterpolateItemsMethods
		/// <summary>
		/// Hands the lists to InterpolationUtil with a factory for new LinearGraphRectFrame items
		/// and a per-pair blend through LinearGraphRectFrame.Interpolate.
		/// </summary>
		protected void InterpolateRectFrames(double p, List<LinearGraphRectFrame> interpolatedFrames, List<LinearGraphRectFrame> previousFrames, List<LinearGraphRectFrame> nextFrames)
		{
			InterpolationUtil.InterpolateValues<LinearGraphRectFrame>(interpolatedFrames, p, previousFrames, nextFrames,
				() => { return new LinearGraphRectFrame(); },
				(innerP, innerQ, prevData, nextData) =>
				{
					return LinearGraphRectFrame.Interpolate(innerP, innerQ, prevData, nextData);
				});
		}
		/// <summary>
		/// Follows the same pattern for needle frames, and each pair yields a new frame from
		/// LinearGraphNeedleFrame.Interpolate.
		/// </summary>
		protected void InterpolateNeedleFrames(double p, List<LinearGraphNeedleFrame> interpolatedFrames, List<LinearGraphNeedleFrame> previousFrames, List<LinearGraphNeedleFrame> nextFrames)
		{
			InterpolationUtil.InterpolateValues<LinearGraphNeedleFrame>(interpolatedFrames, p, previousFrames, nextFrames,
				() => { return new LinearGraphNeedleFrame(); },
				(innerP, innerQ, prevData, nextData) =>
				{
					return LinearGraphNeedleFrame.Interpolate(innerP, innerQ, prevData, nextData);
				});
		}

		#endregion //InterpolateItemsMethods

	}
}
