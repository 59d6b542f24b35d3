using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// Provides all of the needed data to create the visual aspect of Funnel Chart.
    /// </summary>
    [DontObfuscate]
    public class FunnelChartVisualData
    {
        #region Constructors

        /// <summary>
        /// Initializes new instance of the <see cref="FunnelChartVisualData"/> class.
        /// </summary>
        public FunnelChartVisualData()
        {
            // A ratio of 1 means no extra zoom. Unlike the doughnut chart, Slices is created here,
            // so a fresh funnel chart serializes without any slices entry.
            DipScalingRatio = 1;
            Slices = new FunnelSliceVisualDataList();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets all visual data for each <see cref="FunnelSliceVisualData"/> item.
        /// </summary>
        public FunnelSliceVisualDataList Slices { get; set; }

        /// <summary>
        /// Gets or sets the title of the chart.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the bounding rectangle of the chart data viewport.
        /// This value should be used to scale the visual data items to fit the destination client area.
        /// </summary>
        public RectData Viewport { get; set; }

        /// <summary>
        /// Gets or sets whether the <see cref="FunnelSliceVisualData"/> items are inverted.
        /// </summary>
        public bool IsInverted { get; set; }

        /// <summary>
        /// Gets or sets the background color of the <see cref="FunnelSliceVisualData"/> items.
        /// </summary>
        public ColorData BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the foreground color of the <see cref="FunnelSliceVisualData"/> items.
        /// </summary>
        public ColorData ForegroundColor { get; set; }

        /// <summary>
        /// Gets or sets the opacity of the <see cref="FunnelSliceVisualData"/> items.
        /// </summary>
        public double Opacity { get; set; }

        /// <summary>
        /// Gets or sets the border color of the <see cref="FunnelSliceVisualData"/> items.
        /// </summary>
        public ColorData BorderBrush { get; set; }

        /// <summary>
        /// Gets the items that the user has selected in the chart.
        /// </summary>
        public System.Collections.Generic.IList<Object> SelectedItems { get; internal set; }

        /// <summary>
        /// Gets or sets the scaling ratio of the chart; This is typically related to the view zoom
        /// that the user has applied to the page in order to resize chart.
        /// </summary>
        public double DipScalingRatio { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Transforms visual data points, which are returned by <see cref="Slices"/>, to coordinates
        /// relative to the <see cref="Viewport"/>.
        /// </summary>
        public void ScaleByViewport()
        {
            // Every slice is scaled by the same chart Viewport, which must be set before this
            // runs. Running it twice scales the values a second time.
            foreach (FunnelSliceVisualData slice in Slices)
                slice.ScaleByViewport(Viewport);
        }

        /// <summary>
        /// Serializes current <see cref="FunnelChartVisualData"/> instance to its string representation.
        /// </summary>
        /// <returns>The string representation of the current <see cref="FunnelChartVisualData"/>.</returns>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("{");
    
            if (Name != null)
            {
                sb.AppendLine("name: \"" + Name.Escape() + "\", ");
            }
            else
            {
                // The name key is always written, as an empty string when Name is null, so
                // consumers can rely on it being present. Backslashes and quotes in the name are escaped.
                sb.AppendLine("name: \"\", ");
            }

            // An empty or null slice list leaves out the slices key entirely; it is not written as
            // an empty array.
            if (Slices != null && Slices.Count > 0)
            {
                sb.AppendLine("slices: [");
                for (int stop = 0; stop < Slices.Count; stop++)
                {
                    string slicesString = Slices[stop].Serialize();
                    sb.Append(slicesString);
                    if (stop < Slices.Count - 1)
                    {
                        sb.AppendLine(", ");
                    }
                }
                sb.AppendLine("],");
            }

            sb.AppendLine("viewport: {");
            // Viewport is read without a null check, so a chart with no viewport throws here.
            sb.Append(string.Format(CultureInfo.InvariantCulture, "left: {0}, top: {1}, width: {2}, height: {3}", Viewport.Left, Viewport.Top, Viewport.Width, Viewport.Height));
            sb.AppendLine("},");
            // This value follows "}," on a new line, so the object ends without a trailing comma.
            sb.Append("dipScalingRatio: " + DipScalingRatio.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine("}");

            return sb.ToString();
        }
        #endregion
    }
}
