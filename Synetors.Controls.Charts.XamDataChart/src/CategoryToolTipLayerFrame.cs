using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Charts
{
	///<summary>
	/// Defines the display settings for each frame of an animation.
	///</summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CategoryToolTipLayerFrame : Frame
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CategoryToolTipLayerFrame"/> class.
		/// </summary>
		public CategoryToolTipLayerFrame()
			: base()
		{
			// Every value starts as NaN to mark it as not yet known, so the first interpolation
			// from a fresh frame jumps straight to the target instead of blending from zero.
			this.TooltipXCoord = double.NaN;
			this.TooltipYCoord = double.NaN;
			this.PointerPositionXCoord = double.NaN;
			this.PointerPositionYCoord = double.NaN;
			this.TooltipWidth = double.NaN;
			this.TooltipHeight = double.NaN;
		}

		/// <summary>
		/// The Y coordinate is kept in an explicit field while the other values use
		/// auto-properties; both hold a plain double with no checks.
		/// </summary>
		private double _y;

		/// <summary>
		/// The Y-coordinate on the screen that the tooltip should be rendered at.
		/// It represents the cumulation of the effect of all possible adjustments 
		/// that needed to be made due to positioning settings and collisions with other tooltips.
		/// </summary>
		public double TooltipYCoord
		{
			get	{ return this._y; }
			set	{ this._y = value; }
		}

		/// <summary>
		/// The X-coordinate on the screen that the tooltip should be rendered at.
		/// It represents the cumulation of the effect of all possible adjustments 
		/// that needed to be made due to positioning settings and collisions with other tooltips.
		/// </summary>
		public double TooltipXCoord
		{
			get;
			set;
		}

		/// <summary>
		/// The Y-coordinate on the screen that the pointer should be rendered at.
		/// </summary>
		public double PointerPositionYCoord
		{
			get;
			set;
		}

		/// <summary>
		/// The X-coordinate on the screen that the pointer should be rendered at.
		/// </summary>
		public double PointerPositionXCoord
		{
			get;
			set;
		}

		/// <summary>
		/// The width of the <see cref="CategoryToolTipLayer"/>.
		/// </summary>
		public double TooltipWidth
		{
			get;
			set;
		}

		/// <summary>
		/// The height of the <see cref="CategoryToolTipLayer"/>.
		/// </summary>
		public double TooltipHeight
		{
			get;
			set;
		}

		/// <summary>
		/// Provides a custom implementation of interpolation.
		/// </summary>
		/// <param name="p">A value between 0 and 1, representing the percentage of interpolation to perform.</param>
		/// <param name="min">The frame representing the beginning of the interpolation.</param>
		/// <param name="max">The frame representing the end of the interpolation.</param>
		public override void Interpolate(float p, Frame min, Frame max)
		{
			// The casts throw InvalidCastException if either frame is not a
			// CategoryToolTipLayerFrame, so only frames of this type may be paired.
			CategoryToolTipLayerFrame minFrame = (CategoryToolTipLayerFrame)min;
			CategoryToolTipLayerFrame maxFrame = (CategoryToolTipLayerFrame)max;

			// A NaN start means no prior position exists; blending with NaN would give NaN, so the
			// target value is taken as is.
			if (double.IsNaN(minFrame.TooltipXCoord) == true)
			{
				this.TooltipXCoord = maxFrame.TooltipXCoord;
			}
			else
			{
				// Linear blend: with a start of 100, a target of 200 and p of 0.25, the result is
				// 100 + 100 * 0.25 = 125. A NaN target still gives NaN here.
				this.TooltipXCoord = minFrame.TooltipXCoord + (maxFrame.TooltipXCoord - minFrame.TooltipXCoord) * p;
			}

			if (double.IsNaN(minFrame.TooltipYCoord) == true)
			{
				this.TooltipYCoord = maxFrame.TooltipYCoord;
			}
			else
			{
				this.TooltipYCoord = minFrame.TooltipYCoord + (maxFrame.TooltipYCoord - minFrame.TooltipYCoord) * p;
			}

			if (double.IsNaN(minFrame.PointerPositionXCoord) == true)
			{
				this.PointerPositionXCoord = maxFrame.PointerPositionXCoord;
			}
			else
			{
				this.PointerPositionXCoord = minFrame.PointerPositionXCoord + (maxFrame.PointerPositionXCoord - minFrame.PointerPositionXCoord) * p;
			}

			if (double.IsNaN(minFrame.PointerPositionYCoord) == true)
			{
				this.PointerPositionYCoord = maxFrame.PointerPositionYCoord;
			}
			else
			{
				this.PointerPositionYCoord = minFrame.PointerPositionYCoord + (maxFrame.PointerPositionYCoord - minFrame.PointerPositionYCoord) * p;
			}

			// Width and height follow the same rule as the coordinates, so a tooltip that first
			// appears takes its full size at once rather than growing from nothing.
			if (double.IsNaN(minFrame.TooltipWidth) == true)
			{
				this.TooltipWidth = maxFrame.TooltipWidth;
			}
			else
			{
				this.TooltipWidth = minFrame.TooltipWidth + (maxFrame.TooltipWidth - minFrame.TooltipWidth) * p;
			}

			if (double.IsNaN(minFrame.TooltipHeight) == true)
			{
				this.TooltipHeight = maxFrame.TooltipHeight;
			}
			else
			{
				this.TooltipHeight = minFrame.TooltipHeight + (maxFrame.TooltipHeight - minFrame.TooltipHeight) * p;
			}
		}
	}
}
