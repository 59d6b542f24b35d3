/*
 * Adds one setting to the horizontal anchored category series description: how unknown values are
 * plotted. The value is stored as a string and reported through MarkDirty.
 */
using System;

namespace Synetors.Controls.Description
{
    /// <summary>The description for LineSeries.</summary>
    [global::System.Runtime.CompilerServices.DontHide]
    [global::System.Runtime.CompilerServices.DontObfuscate]
    public class LineSeriesDescription : HorizontalAnchoredCategorySeriesDescription
    {
        /// <summary>
        /// The metadata lists LinearInterpolate and DontPlot for this value, but this class stores
        /// any string it is given.
        /// </summary>
        private String _unknownValuePlotting;

        public override String Type { get { return "LineSeries"; } }

        /// <summary>The unknownValuePlotting.</summary>
        [global::System.Runtime.CompilerServices.ClientName("unknownValuePlotting")]
        public String UnknownValuePlotting { get { return _unknownValuePlotting; } set { _unknownValuePlotting = value; MarkDirty("UnknownValuePlotting"); } }
}
}
