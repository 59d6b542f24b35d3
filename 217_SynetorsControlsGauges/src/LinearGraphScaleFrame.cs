/*
 * Holds the animated state of a linear gauge scale: band extents, major and minor tick positions
 * and styling, label values, texts, sizes and offsets, range bands and a background band.
 * Interpolate overwrites this instance from a previous and a next state at fraction p. Numbers
 * blend linearly, brushes in RGB mode, arrays element by element with rules for unequal lengths,
 * and range bands through InterpolationUtil. GetPathGeometry draws the scale band from its inner
 * and outer extents, and derived classes can extend the virtual Interpolate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public abstract class LinearGraphScaleFrame
	{
		/// <summary>
		/// Arrays start empty rather than null because the array blends read the Length of the
		/// destination and of both inputs.
		/// </summary>
		public LinearGraphScaleFrame()
		{
			this.Ranges = new List<LinearGraphRectFrame>();

			this.Ticks = new double[]{ };
			this.MinorTicks = new double[] { };
			this.LabelValues = new double[] { };

			this.Labels = new string[] { };
			this.LabelWidths = new double[] { };
			this.LabelHeights = new double[] { };
			this.LabelXOffsets = new double[] { };
			this.LabelYOffsets = new double[] { };

			this.ScaleBackgroundFrame = new LinearGraphRectFrame();
		}

		#region Scale

		public List<LinearGraphRectFrame> Ranges
		{
			get;
			set;
		}

		public double ScaleStartExtent
		{
			get;
			set;
		}

		public double ScaleEndExtent
		{
			get;
			set;
		}

		public double ScaleInnerExtent
		{
			get;
			set;
		}

		public double ScaleOuterExtent
		{
			get;
			set;
		}

		public LinearGraphRectFrame ScaleBackgroundFrame
		{
			get;
			set;
		}
		#endregion

		#region Ticks

		public double[] Ticks
		{
			get;
			set;
		}

		public double TickStartExtent
		{
			get;
			set;
		}

		public double TickEndExtent
		{
			get;
			set;
		}

		public System.Windows.Media.Brush TickBrush
		{
			get;
			set;
		}

		public double TickStrokeThickness
		{
			get;
			set;
		}

		#endregion

		#region Minor Ticks

		public double[] MinorTicks
		{
			get;
			set;
		}

		public double MinorTickStartExtent
		{
			get;
			set;
		}

		public double MinorTickEndExtent
		{
			get;
			set;
		}

		public System.Windows.Media.Brush MinorTickBrush
		{
			get;
			set;
		}

		public double MinorTickStrokeThickness
		{
			get;
			set;
		}

		#endregion

		#region Labels

		public double[] LabelValues
		{
			get;
			set;
		}

		public string[] Labels
		{
			get;
			set;
		}

		public double[] LabelWidths
		{
			get;
			set;
		}

		public double[] LabelHeights
		{
			get;
			set;
		}

		public double[] LabelXOffsets
		{
			get;
			set;
		}

		public double[] LabelYOffsets
		{
			get;
			set;
		}

		public double LabelExtent
		{
			get;
			set;
		}

		public System.Windows.Media.Brush FontBrush
		{
			get;
			set;
		}

		#endregion

		/// <summary>
		/// Works like the backing strip but is offset by scaleStartPoint. Vertical shifts x by its
		/// X and y by its Y, while horizontal shifts only x and takes y straight from breadth * (1
		/// - extent), so breadth 50 and ScaleOuterExtent 0.8 give y = 10.
		/// </summary>
		public System.Windows.Media.PathGeometry GetPathGeometry(System.Windows.Point scaleStartPoint, double breadth, double length, LinearScaleOrientation orientation)
		{
			System.Windows.Media.PathGeometry result = new System.Windows.Media.PathGeometry();
			System.Windows.Media.PathFigure figure = new System.Windows.Media.PathFigure();
			double left = scaleStartPoint.X;
			double top = scaleStartPoint.Y;

			System.Windows.Media.LineSegment b1;
			System.Windows.Media.LineSegment b2;
			System.Windows.Media.LineSegment b3;
			System.Windows.Media.LineSegment b4;

			if (orientation == LinearScaleOrientation.Vertical)
			{
				b1 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(left + breadth * this.ScaleInnerExtent, top)
				};
				b2 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(left + breadth * this.ScaleOuterExtent, top)
				};
				b3 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(left + breadth * this.ScaleOuterExtent, top + length)
				};
				b4 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(left + breadth * this.ScaleInnerExtent, top + length)
				};
			}
			else
			{
				b1 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(left, breadth * (1 - this.ScaleOuterExtent))
				};
				b2 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(left + length, breadth * (1 - this.ScaleOuterExtent))
				};
				b3 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(left + length, breadth * (1 - this.ScaleInnerExtent))
				};
				b4 = new System.Windows.Media.LineSegment()
				{
					Point = new System.Windows.Point(left, breadth * (1 - this.ScaleInnerExtent))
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
		/// The arrays of previous and next must be non-null, since their Length is read; FontBrush
		/// is the only brush checked for null.
		/// </summary>
		public virtual void Interpolate(double p, LinearGraphScaleFrame previous, LinearGraphScaleFrame next)
		{
			this.TickBrush = previous.TickBrush.GetInterpolation(p, next.TickBrush, Synetors.InterpolationMode.RGB);
			this.MinorTickBrush = previous.MinorTickBrush.GetInterpolation(p, next.MinorTickBrush, Synetors.InterpolationMode.RGB);
			// A null FontBrush on both sides stays null. When only previous is null, next's brush
			// is taken as is.
			if (previous.FontBrush == null && next.FontBrush == null)
			{
				this.FontBrush = null;
			}
			else if (previous.FontBrush == null)
			{
				this.FontBrush = next.FontBrush;
			}
			else
			{
				this.FontBrush = previous.FontBrush.GetInterpolation(p, next.FontBrush, Synetors.InterpolationMode.RGB);
			}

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
			this.MinorTickStrokeThickness = previous.MinorTickStrokeThickness + (next.MinorTickStrokeThickness - previous.MinorTickStrokeThickness) * p;

			// Results are assigned back because InterpolateArray returns a new array whenever the
			// current one's length differs from the longer input.
			this.Ticks = this.InterpolateArray(p, this.Ticks, previous.Ticks, next.Ticks);
			this.MinorTicks = this.InterpolateArray(p, this.MinorTicks, previous.MinorTicks, next.MinorTicks);
			this.LabelValues = this.InterpolateArray(p, this.LabelValues, previous.LabelValues, next.LabelValues);
			this.LabelWidths = this.InterpolateArray(p, this.LabelWidths, previous.LabelWidths, next.LabelWidths);
			this.LabelHeights = this.InterpolateArray(p, this.LabelHeights, previous.LabelHeights, next.LabelHeights);
			this.LabelXOffsets = this.InterpolateArray(p, this.LabelXOffsets, previous.LabelXOffsets, next.LabelXOffsets);
			this.LabelYOffsets = this.InterpolateArray(p, this.LabelYOffsets, previous.LabelYOffsets, next.LabelYOffsets);
			this.Labels = this.InterpolateStringArray(p, this.Labels, previous.Labels, next.Labels);

			// Ranges is passed as the list to update, while the background is replaced by a new
			// frame built with weights p and 1 - p.
			this.InterpolateRectFrames(p, this.Ranges, previous.Ranges, next.Ranges);
			this.ScaleBackgroundFrame = this.InterpolateRectFrame(p, previous.ScaleBackgroundFrame, next.ScaleBackgroundFrame);
		}

		/// <summary>
		/// The shared prefix blends pairwise. Extra entries of the longer array blend toward the
		/// shorter array's last value, or toward 0 when it is empty, so ticks grow out of or fold
		/// into the last one. At p = 0.5, prev [0, 10, 20] and next [0, 50] give [0, 30, 35], where
		/// 35 comes from blending 20 toward 50.
		/// </summary>
		private double[] InterpolateArray(double p, [SwiftMutableParameter] double[] dest, double[] prev, double[] next)
		{
			int maxlength = Math.Max(prev.Length, next.Length);
			int minLength = Math.Min(prev.Length, next.Length);
			// dest is reused only when its length already equals the longer input; otherwise a new
			// zero-filled array is made, and every slot is then overwritten.
			if (dest.Length != maxlength)
			{
				dest = new double[maxlength];
			}

			double prevLast = 0;
			if (prev.Length != 0)
			{
				prevLast = prev[prev.Length - 1];
			}

			double nextLast = 0;
			if (next.Length != 0)
			{
				nextLast = next[next.Length - 1];
			}

			bool prevExtend = prev.Length > next.Length;
			int i = 0;

			for (i = 0; i < minLength; i++)
			{
				dest[i] = prev[i] + (next[i] - prev[i]) * p;
			}

			// For prev [5] and next [5, 15] at p = 0.5, the new second tick sits at 10, halfway
			// out from prev's last value.
			for (i = minLength; i < maxlength; i++)
			{
				double min;
				double max;
				if (prevExtend)
				{
					min = prev[i];
					max = nextLast;
				}
				else
				{
					min = prevLast;
					max = next[i];
				}

				dest[i] = min + (max - min) * p;
			}

			return dest;
		}

		/// <summary>
		/// Text cannot be blended, so the shared prefix takes next's labels at any p. Extra slots
		/// take max when it is non-null, else min. When prev is longer, every extra slot shows
		/// next's last label, or its own old text if next is empty; when next is longer, each new
		/// slot shows next's text and falls back to prev's last.
		/// </summary>
		private string[] InterpolateStringArray(double p, [SwiftMutableParameter] string[] dest, string[] prev, string[] next)
		{
			int maxlength = Math.Max(prev.Length, next.Length);
			int minLength = Math.Min(prev.Length, next.Length);
			if (dest.Length != maxlength)
			{
				dest = new string[maxlength];
			}

			string prevLast = null;
			if (prev.Length != 0)
			{
				prevLast = prev[prev.Length - 1];
			}

			string nextLast = null;
			if (next.Length != 0)
			{
				nextLast = next[next.Length - 1];
			}

			bool prevExtend = prev.Length > next.Length;
			int i = 0;

			for (i = 0; i < minLength; i++)
			{
				dest[i] = next[i];
			}

			for (i = minLength; i < maxlength; i++)
			{
				string min;
				string max;
				if (prevExtend)
				{
					min = prev[i];
					max = nextLast;
				}
				else
				{
					min = prevLast;
					max = next[i];
				}

				if (max != null)
				{
					dest[i] = max;
				}
				else
				{
					dest[i] = min;
				}
			}

			return dest;
		}

		/// <summary>
		/// Hands the lists to InterpolationUtil with a factory for new frames and the static blend,
		/// so the target list is updated rather than replaced.
		/// </summary>
		protected void InterpolateRectFrames(double p, List<LinearGraphRectFrame> interpolatedFrames, List<LinearGraphRectFrame> previousFrames, List<LinearGraphRectFrame> nextFrames)
		{
			InterpolationUtil.InterpolateValues<LinearGraphRectFrame>(
						interpolatedFrames,
						p,
						previousFrames,
						nextFrames,
						() => { return new LinearGraphRectFrame(); },
						LinearGraphRectFrame.Interpolate);
		}

		/// <summary>
		/// Setting q = 1 - p keeps each blended number between the two inputs when p is between 0
		/// and 1.
		/// </summary>
		protected LinearGraphRectFrame InterpolateRectFrame(double p, LinearGraphRectFrame previousFrame, LinearGraphRectFrame nextFrame)
		{
			double q = 1.0 - p;
			return LinearGraphRectFrame.Interpolate(p, q, previousFrame, nextFrame);
		}

		/// <summary>
		/// Follows the same scheme as InterpolateRectFrames, creating needle frames with their ten
		/// segments and blending through LinearGraphNeedleFrame.Interpolate.
		/// </summary>
		protected void InterpolateNeedleFrames(double p, List<LinearGraphNeedleFrame> interpolatedFrames, List<LinearGraphNeedleFrame> previousFrames, List<LinearGraphNeedleFrame> nextFrames)
		{
			InterpolationUtil.InterpolateValues<LinearGraphNeedleFrame>(
									interpolatedFrames,
									p,
									previousFrames,
									nextFrames,
									() => { return new LinearGraphNeedleFrame(); },
									LinearGraphNeedleFrame.Interpolate);
		}
	}
}
