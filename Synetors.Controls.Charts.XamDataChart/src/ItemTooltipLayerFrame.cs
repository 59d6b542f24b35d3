using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Describes a ItemTooltipLayer frame of data.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ItemTooltipLayerFrame : Frame
	{
		/// <summary>
		/// Gets or sets a list of tooltip ycoordinates.
		/// </summary>
		public System.Collections.Generic.List<double> TooltipYCoords { get; set; }
		
		/// <summary>
		/// Gets or sets the list of tooltip xcoordinates.
		/// </summary>
		public System.Collections.Generic.List<double> TooltipXCoords { get; set; }
		
		/// <summary>
		/// Gets or sets the list of actual tooltip ycoordiates.
		/// </summary>
		public System.Collections.Generic.List<double> ActualTooltipYCoords { get; set; }

		/// <summary>
		/// Gets or sets the list of actual tooltip xcoordiates.
		/// </summary>
		public System.Collections.Generic.List<double> ActualTooltipXCoords { get; set; }

		/// <summary>
		/// Gets or sets a list of items represented by the tooltips.
		/// </summary>
		public System.Collections.Generic.List<object> TooltipObjects { get; set; }

		/// <summary>
		/// Gets or sets a list of tooltip data contexts. 
		/// </summary>
		public System.Collections.Generic.List<object> TooltipDataContexts { get; set; }

		/// <summary>
		/// Gets or sets a list of tooltip containers. 
		/// </summary>
		public System.Collections.Generic.List<object> TooltipContainers { get; set; }

		/// <summary>
		/// Gets or sets a list of tooltip control widths.
		/// </summary>
		public System.Collections.Generic.List<double> TooltipWidths { get; set; }
		
		/// <summary>
		/// Gets or sets a list of tooltip control heights.
		/// </summary>
		public System.Collections.Generic.List<double> TooltipHeights { get; set; }

		/// <summary>
		/// Stores the list of <see cref="System.Windows.Media.Brush"/> objects to use for leaders.
		/// </summary>
		public System.Collections.Generic.List<System.Windows.Media.Brush> LeaderBrushes { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="ItemTooltipLayerFrame"/> class.
		/// </summary>
		public ItemTooltipLayerFrame()
		{
			TooltipYCoords = new List<double>();
			TooltipXCoords = new List<double>();
			ActualTooltipYCoords = new List<double>();
			ActualTooltipXCoords = new List<double>();
			TooltipObjects = new List<object>();
			TooltipDataContexts = new List<object>();
			TooltipContainers = new List<object>();
			TooltipWidths = new List<double>();
			TooltipHeights = new List<double>();
			LeaderBrushes = new List<System.Windows.Media.Brush>();
		}

		/// <summary>
		/// Interpolates the frame.
		/// </summary>
		/// <param name="p"></param>
		/// <param name="min"></param>
		/// <param name="max"></param>
		public override void Interpolate(float p, Frame min, Frame max)
		{
			// Numeric lists are interpolated by index between the minimum and maximum frames.
			// Brushes are interpolated in RGB.
			ItemTooltipLayerFrame minFrame = (ItemTooltipLayerFrame)min;
			ItemTooltipLayerFrame maxFrame = (ItemTooltipLayerFrame)max;

			Frame.Interpolate(this.TooltipYCoords, p, minFrame.TooltipYCoords, maxFrame.TooltipYCoords);
			Frame.Interpolate(this.TooltipXCoords, p, minFrame.TooltipXCoords, maxFrame.TooltipXCoords);
			Frame.Interpolate(this.ActualTooltipYCoords, p, minFrame.ActualTooltipYCoords, maxFrame.ActualTooltipYCoords);
			Frame.Interpolate(this.ActualTooltipXCoords, p, minFrame.ActualTooltipXCoords, maxFrame.ActualTooltipXCoords);
			Frame.Interpolate(this.TooltipWidths, p, minFrame.TooltipWidths, maxFrame.TooltipWidths);
			Frame.Interpolate(this.TooltipHeights, p, minFrame.TooltipHeights, maxFrame.TooltipHeights);

			this.LeaderBrushes.Interpolate(p, minFrame.LeaderBrushes, maxFrame.LeaderBrushes, InterpolationMode.RGB);
			
			// Objects, data contexts and containers cannot be blended. The max frame's value is
			// always taken, and null fills any slot with no source.
			Synetors.Controls.InterpolationUtil.InterpolateValues<object>(
				this.TooltipObjects,
				p,
				minFrame.TooltipObjects,
				maxFrame.TooltipObjects,
				() => { return null; },
				(ip, iq, minVal, maxVal) => { return maxVal; }); //special interpolate 

			Synetors.Controls.InterpolationUtil.InterpolateValues( this.TooltipDataContexts, p, minFrame.TooltipDataContexts, maxFrame.TooltipDataContexts,
				() => { return null; },
				(ip, iq, minVal, maxVal) => { return maxVal; } ); //special interpolate 

			Synetors.Controls.InterpolationUtil.InterpolateValues<object>(
				this.TooltipContainers,
				p,
				minFrame.TooltipContainers,
				maxFrame.TooltipContainers,
				() => { return null; },
				(ip, iq, minVal, maxVal) => { return maxVal; }); //special interpolate 
		}
	}
}
