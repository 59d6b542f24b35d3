using Synetors.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Represents a radial gauge scale.
	/// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class RadialGaugeScaleFrame
	{
		#region Constructor
		/// <summary>
		/// Constructs an instance of the RadialGaugeScaleFrame.
		/// </summary>
		public RadialGaugeScaleFrame()
		{
            this.Ranges = new List<RadialGaugeRangeFrame>();
			this.TickAngles = new double[0];
			this.MinorTickAngles = new double[0];
			this.LabelAngles = new double[0];
			this.Labels = new string[0];
			this.LabelWidths = new double[0];
			this.LabelHeights = new double[0];
			this.LabelXOffsets = new double[0];
			this.LabelYOffsets = new double[0];
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets an array of tick angles.
		/// </summary>
		public double[] TickAngles { get; set; }

		/// <summary>
		/// Gets or sets an array of minor tick angles.
		/// </summary>
		public double[] MinorTickAngles { get; set; }

		/// <summary>
		/// Gets or sets an array of label angles.
		/// </summary>
		public double[] LabelAngles { get; set; }

		/// <summary>
		/// Gets or sets an array of labels.
		/// </summary>
		public string[] Labels { get; set; }

		/// <summary>
		/// Gets or sets an array of label widths.
		/// </summary>
		public double[] LabelWidths { get; set; }

		/// <summary>
		/// Gets or sets an array of label heights.
		/// </summary>
		public double[] LabelHeights { get; set; }

		/// <summary>
		/// Gets or sets an array of label x-offsets.
		/// </summary>
		public double[] LabelXOffsets { get; set; }

		/// <summary>
		/// Gets or sets an array of label y-offsets.
		/// </summary>
		public double[] LabelYOffsets { get; set; }

		/// <summary>
		/// Gets or sets the start extent of the scale ticks.
		/// </summary>
		public double ScaleStartExtent { get; set; }

		/// <summary>
		/// Gets or sets the end extent of the scale ticks.
		/// </summary>
		public double ScaleEndExtent { get; set; }

		/// <summary>
		/// Gets or sets the extent of the scale labels.
		/// </summary>
		public double LabelExtent { get; set; }

		/// <summary>
		/// Gets or sets the start extent of the major scale ticks.
		/// </summary>
		public double TickStartExtent { get; set; }

		/// <summary>
		/// Gets or sets the end extent of the major scale ticks.
		/// </summary>
		public double TickEndExtent { get; set; }

		/// <summary>
		/// Gets or sets the start extent of the minor scale ticks.
		/// </summary>
		public double MinorTickStartExtent { get; set; }

		/// <summary>
		/// Gets or sets the end extent of the minor scale ticks.
		/// </summary>
		public double MinorTickEndExtent { get; set; }

		/// <summary>
		/// Gets or sets the scale start angle.
		/// </summary>
		public double ScaleStartAngle { get; set; }

		/// <summary>
		/// Gets or sets the scale end angle.
		/// </summary>
		public double ScaleEndAngle { get; set; }


		/// <summary>
		/// Gets or sets the brush to be used for the tick stroke.
		/// </summary>
		public Brush TickBrush { get; set; }

		/// <summary>
		/// Gets or sets the thickness of the major tick stroke.
		/// </summary>
		public double TickStrokeThickness { get; set; }

		/// <summary>
		/// Gets or sets the thickness of the minor tick stroke.
		/// </summary>
		public double MinorTickStrokeThickness { get; set; }

		/// <summary>
		/// Gets or sets the brush to be used for the minor tick stroke.
		/// </summary>
		public Brush MinorTickBrush { get; set; }

		/// <summary>
		/// Gets or sets the brush to be used for the scale stroke.
		/// </summary>
		public Brush ScaleBrush { get; set; }


		/// <summary>
		/// Gets or sets the brush to be used for the label text color.
		/// </summary>
		public Brush FontBrush { get; set; }

		/// <summary>
		/// Gets or sets the oversweep property of the scale.
		/// </summary>
		public double ScaleOversweep { get; set; }

		/// <summary>
		/// Gets or sets the radial gauge range frames.
		/// </summary>
		public List<RadialGaugeRangeFrame> Ranges { get; set; }
		#endregion

        #region Interpolation

        /// <summary>
        /// Blends two arrays whose lengths may differ. Matching indices are lerped; extra entries
        /// blend toward or away from the shorter array's last value, or 0 if that array is empty.
        /// For example, prev [1,2], next [3] and p = 0.5 give [2, 2.5]. dest is reused when its
        /// length already matches, so callers must store the returned array.
        /// </summary>
        private double[] InterpolateArray(double p, double[] dest, double[] prev, double[] next)
		{
			
			int max = Math.Max(prev.Length, next.Length);
			int min = Math.Min(prev.Length, next.Length);

			if (dest.Length != max)
			{
				dest = new double[max];
			}

			double z1 = 0;
			if (prev.Length > 0)
			{
				z1 = prev[prev.Length - 1];
			}
			double z2 = 0;
			if (next.Length > 0)
			{
				z2 = next[next.Length - 1];
			}

			// With equal lengths this is false, but the tail loop then never runs.
			bool usePrevEnd = prev.Length > next.Length;

			for (int i = 0; i < min; i++)
			{
				dest[i] = prev[i] + (next[i] - prev[i]) * p;
			}

			for (int i = min; i < max; i++)
			{
				double end1;
				double end2;

				// The longer array supplies the tail values, and the shorter array's last value
				// stands in as the other end.
				if (usePrevEnd)
				{
					end1 = prev[i];
					end2 = z2;
				}
				else
				{
					end1 = z1;
					end2 = next[i];
				}

				dest[i] = end1 + (end2 - end1) * p;
			}

			return dest;
		}


		/// <summary>
		/// Strings cannot be blended, so matching indices take the next value outright, whatever p
		/// is. The result is that labels switch immediately when the animation starts.
		/// </summary>
		private string[] InterpolateStringArray(double p, string[] dest, string[] prev, string[] next)
		{
			int max = Math.Max(prev.Length, next.Length);
			int min = Math.Min(prev.Length, next.Length);

			if (dest.Length != max)
			{
				dest = new string[max];
			}

			string z1 = null;
			if (prev.Length > 0)
			{
				z1 = prev[prev.Length - 1];
			}
			string z2 = null;
			if (next.Length > 0)
			{
				z2 = next[next.Length - 1];
			}

			bool usePrevEnd = prev.Length > next.Length;

			for (int i = 0; i < min; i++)
			{
				dest[i] = next[i];
			}

			for (int i = min; i < max; i++)
			{
				string end1;
				string end2;

				if (usePrevEnd)
				{
					end1 = prev[i];
					end2 = z2;
				}
				else
				{
					end1 = z1;
					end2 = next[i];
				}

				// Extra entries prefer the value from the next frame side. They fall back to the
				// other end only when that is null, including when one array is empty.
				if (end2 != null)
				{
					dest[i] = end2;
				}
				else
				{
					dest[i] = end1;
				}
			}

			return dest;
		}


		/// <summary>
		/// Interpolates between two frames.
		/// Used by animation.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="previous"></param>
		/// <param name="next"></param>
		public void Interpolate(double p, RadialGaugeScaleFrame previous, RadialGaugeScaleFrame next)
		{
			this.ScaleBrush = BrushUtil.GetInterpolation(previous.ScaleBrush, p, next.ScaleBrush, InterpolationMode.Linear);
			this.TickBrush = BrushUtil.GetInterpolation(previous.TickBrush, p, next.TickBrush, InterpolationMode.Linear);
			this.MinorTickBrush = BrushUtil.GetInterpolation(previous.MinorTickBrush, p, next.MinorTickBrush, InterpolationMode.Linear);

			// Interpolation is skipped only when both font brushes are null, so that no font
			// colour stays unset.
			if (previous.FontBrush == null && next.FontBrush == null)
			{
				this.FontBrush = null;
			}
			else
			{
				this.FontBrush = BrushUtil.GetInterpolation(previous.FontBrush, p, next.FontBrush, InterpolationMode.Linear);
			}
			
			
			this.ScaleStartExtent = previous.ScaleStartExtent + (next.ScaleStartExtent - previous.ScaleStartExtent) * p;
			this.ScaleEndExtent = previous.ScaleEndExtent + (next.ScaleEndExtent - previous.ScaleEndExtent) * p;

			this.ScaleStartAngle = previous.ScaleStartAngle + (next.ScaleStartAngle - previous.ScaleStartAngle) * p;
			this.ScaleEndAngle = previous.ScaleEndAngle + (next.ScaleEndAngle - previous.ScaleEndAngle) * p;

			this.ScaleOversweep = previous.ScaleOversweep + (next.ScaleOversweep - previous.ScaleOversweep) * p;

			this.LabelExtent = previous.LabelExtent + (next.LabelExtent - previous.LabelExtent) * p;

			this.TickStartExtent = previous.TickStartExtent + (next.TickStartExtent - previous.TickStartExtent) * p;
			this.TickEndExtent = previous.TickEndExtent + (next.TickEndExtent - previous.TickEndExtent) * p;

			this.MinorTickStartExtent = previous.MinorTickStartExtent + (next.MinorTickStartExtent - previous.MinorTickStartExtent) * p;
			this.MinorTickEndExtent = previous.MinorTickEndExtent + (next.MinorTickEndExtent - previous.MinorTickEndExtent) * p;

			this.TickStrokeThickness = previous.TickStrokeThickness + (next.TickStrokeThickness - previous.TickStrokeThickness) * p;
			this.MinorTickStrokeThickness = previous.MinorTickStrokeThickness + (next.MinorTickStrokeThickness - previous.MinorTickStrokeThickness) * p;

			// Each array is reassigned because InterpolateArray may allocate a new array when the
			// lengths change.
			this.TickAngles = InterpolateArray(p, this.TickAngles, previous.TickAngles, next.TickAngles);
			this.MinorTickAngles = InterpolateArray(p, this.MinorTickAngles, previous.MinorTickAngles, next.MinorTickAngles);
			this.LabelAngles = InterpolateArray(p, this.LabelAngles, previous.LabelAngles, next.LabelAngles);
			this.LabelWidths = InterpolateArray(p, this.LabelWidths, previous.LabelWidths, next.LabelWidths);
			this.LabelHeights = InterpolateArray(p, this.LabelHeights, previous.LabelHeights, next.LabelHeights);
			this.LabelXOffsets = InterpolateArray(p, this.LabelXOffsets, previous.LabelXOffsets, next.LabelXOffsets);
			this.LabelYOffsets = InterpolateArray(p, this.LabelYOffsets, previous.LabelYOffsets, next.LabelYOffsets);

			this.Labels = InterpolateStringArray(p, this.Labels, previous.Labels, next.Labels);

			
			// Ranges are updated in place on this frame's list, so no assignment is needed.
			// Missing range frames are created through the factory lambda.
			InterpolateRanges(p, Ranges, previous.Ranges, next.Ranges);

			
		}
        #endregion // Interpolation

		private void InterpolateRanges(double p, List<RadialGaugeRangeFrame> interpolatedRanges, List<RadialGaugeRangeFrame> previousRanges, List<RadialGaugeRangeFrame> nextRanges)
		{
			InterpolationUtil.InterpolateValues(
				interpolatedRanges,
				p,
				previousRanges,
				nextRanges,
				() => { return new RadialGaugeRangeFrame(); },
				RadialGaugeRangeFrame.Interpolate
			);
		}


	}
}
