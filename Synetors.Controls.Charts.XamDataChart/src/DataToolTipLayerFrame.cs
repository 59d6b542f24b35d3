using System.Collections.Generic;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// A frame that represents a snapshot of a <see cref="Synetors.Controls.Charts.DataToolTipLayer"/>.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DataToolTipLayerFrame : Frame
    {
        /// <summary>
        /// Y positions of tooltip display points.
        /// </summary>
        public List<double> TooltipYCoords
        {
            get;
            set;
        }

        /// <summary>
        /// X positions of tooltip display points.
        /// </summary>
        public List<double> TooltipXCoords
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the resolved Y positions, kept apart from TooltipYCoords so both can be animated
        /// on their own.
        /// </summary>
        public List<double> ActualTooltipYCoords
        {
            get;
            set;
        }

        public List<double> ActualTooltipXCoords
        {
            get;
            set;
        }

        /// <summary>
        /// Containers that render the individual tooltips that belong to individual chart points.
        /// </summary>
        public List<object> TooltipContainers
        {
            get;
            set;
        }

        /// <summary>
        /// Widhts of the tooltips.
        /// </summary>
        public List<double> TooltipWidths
        {
            get;
            set;
        }

        /// <summary>
        /// Heights of the tooltips.
        /// </summary>
        public List<double> TooltipHeights
        {
            get;
            set;
        }

        /// <summary>
        /// Brushes for the leader lines, one per tooltip, animated with the other lists.
        /// </summary>
        public List<System.Windows.Media.Brush> LeaderBrushes
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor for DataTooltipLayerFrame
        /// </summary>
        public DataToolTipLayerFrame()
        {
            TooltipYCoords = new List<double>();
            TooltipXCoords = new List<double>();
            ActualTooltipYCoords = new List<double>();
            ActualTooltipXCoords = new List<double>();
            TooltipContainers = new List<object>();
            TooltipWidths = new List<double>();
            TooltipHeights = new List<double>();
            LeaderBrushes = new List<System.Windows.Media.Brush>();
        }

        /// <summary>
        /// This method is required for all Frames now so that it can
        /// interpolate type specific data for it's Current frame based on the values in minFrame and maxFrame
        /// </summary>
        public override void Interpolate(float p, Frame min, Frame max)
        {
            // Both frames are cast without a check, so min and max must be DataToolTipLayerFrame
            // instances or this throws InvalidCastException.
            DataToolTipLayerFrame minFrame = (DataToolTipLayerFrame)min;
            DataToolTipLayerFrame maxFrame = (DataToolTipLayerFrame)max;

            // Each list is interpolated element by element between the min and max frames at
            // progress p, so the lists of one frame should stay index-aligned with one another.
            Frame.Interpolate(this.TooltipYCoords, p, minFrame.TooltipYCoords, maxFrame.TooltipYCoords);
            Frame.Interpolate(this.TooltipXCoords, p, minFrame.TooltipXCoords, maxFrame.TooltipXCoords);

            Frame.Interpolate(this.ActualTooltipYCoords, p, minFrame.ActualTooltipYCoords, maxFrame.ActualTooltipYCoords);
            Frame.Interpolate(this.ActualTooltipXCoords, p, minFrame.ActualTooltipXCoords, maxFrame.ActualTooltipXCoords);

            Frame.Interpolate(this.TooltipWidths, p, minFrame.TooltipWidths, maxFrame.TooltipWidths);
            Frame.Interpolate(this.TooltipHeights, p, minFrame.TooltipHeights, maxFrame.TooltipHeights);

            // Brushes go through FrameExtended rather than Frame.Interpolate because they are not
            // plain doubles.
            FrameExtended.Interpolate(LeaderBrushes, p, minFrame.LeaderBrushes, maxFrame.LeaderBrushes);

            // Containers are objects that cannot be blended, so each slot takes the max frame's
            // value outright and any slot that needs filling starts as null.
            InterpolationUtil.InterpolateValues<object>(this.TooltipContainers, p, minFrame.TooltipContainers, maxFrame.TooltipContainers,
            delegate ()
            {
                return null;
            },
            delegate (double ip, double iq, object minVal, object maxVal)
            {
                return maxVal;
            });
        }
    }
}
