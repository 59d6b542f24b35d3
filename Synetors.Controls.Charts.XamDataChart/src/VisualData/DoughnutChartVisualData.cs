using System.Globalization;
using System.Linq;
using System.Text;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// Provides all of the needed data to create the visual aspect of Pie Chart.
    /// </summary>
    [DontObfuscate]
    public class DoughnutChartVisualData
    {
        #region Properties

        /// <summary>
        /// Gets or sets all rings series.
        /// </summary>
        public RingSeriesVisualDataList Series { get; set; }

        /// <summary>
        /// Gets or sets Doughnut chart height (including leader lines)
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// Gets or sets Doughnut chart width (including leader lines)
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// Gets or sets Doughnut chart hole radius
        /// </summary>
        public double HoleRadius { get; set; }

        /// <summary>
        /// Gets or sets the bounds of the visual.
        /// </summary>
        public RectData Viewport { get; set; }

        /// <summary>
        /// Gets or sets the scaling ratio of the chart; This is typically related to the view zoom
        /// that the user has applied to the page in order to enlarge or reduce chart size.
        /// </summary>
        public double DipScalingRatio { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes new instance of the <see cref="DoughnutChartVisualData"/> class.
        /// </summary>
        public DoughnutChartVisualData()
        {
            // Series stays null until it is assigned; ScaleByViewport and Serialize both check for
            // that.
            DipScalingRatio = 1;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Transforms visual data points, which are returned by <see cref="Series"/> in order to use them for
        /// drawing the visual of <see cref="DoughnutChart"/>. <see cref="ScaleByViewport"/> can be used for scaling
        /// visual data returned by <see cref="DoughnutChartVisualData"/>.
        /// </summary>
        public virtual void ScaleByViewport()
        {
            // Only Series is checked for null. Every Rings, Arcs and Slices list below it must be
            // set, or this throws. Each slice is scaled against the chart-level Viewport, which
            // must also be set.
            if (Series != null)
            {
                foreach (var seriesItem in Series)
                {
                    foreach (var ring in seriesItem.Rings)
                    {
                        foreach (var arc in ring.Arcs)
                        {
                            foreach (SliceVisualData slice in arc.Slices)
                                slice.ScaleByViewport(Viewport);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes current <see cref="DoughnutChartVisualData"/> instance to its string representation.
        /// </summary>
        /// <returns>The string representation of the current <see cref="DoughnutChartVisualData"/>.</returns>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;

            sb.AppendLine("{");

            if (!double.IsNaN(Width))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("width: ");
                sb.AppendLine(Width.ToString(CultureInfo.InvariantCulture));
            }
            if (!double.IsNaN(Height))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("height: ");
                sb.AppendLine(Height.ToString(CultureInfo.InvariantCulture));
            }
            if (!double.IsNaN(HoleRadius))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("holeRadius: ");
                sb.AppendLine(HoleRadius.ToString(CultureInfo.InvariantCulture));
            }

            if (Viewport != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.AppendLine("viewport: {");
                sb.Append(string.Format(CultureInfo.InvariantCulture, "left: {0}, top: {1}, width: {2}, height: {3}", Viewport.Left, Viewport.Top, Viewport.Width, Viewport.Height));
                sb.AppendLine("}");
            }

			if (this.Series != null)
			{
				if (first) first = false; else sb.Append(", ");
				sb.AppendLine("series: [");
				for (int i = 0; i < this.Series.Count; i++)
				{
					if (i != 0) sb.Append(", ");
					sb.Append(this.Series[i].Serialize());
				}
				sb.AppendLine("]");
			}
			
            // dipScalingRatio is always the last field, so it takes a comma only when something
            // was written before it.
            if(!first) sb.Append(", ");
            sb.Append("dipScalingRatio: " + DipScalingRatio.ToString(CultureInfo.InvariantCulture));
            sb.AppendLine("}");

            return sb.ToString();
        }
        #endregion
    }
}
