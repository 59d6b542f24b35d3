using System.Linq;
using System.Windows;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// Provides all of the needed data to create the visual aspect of Pie Chart.
    /// </summary>
    public class ArcVisualData
    {
        #region Properties

        /// <summary>
        /// Gets or sets all of the slices that should be displayed.
        /// </summary>
        public SliceVisualDataList Slices { get; set; }

        /// <summary>
        /// Gets or sets the path used to build the leader line.
        /// </summary>
        public PrimitiveVisualData LeaderLine { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Transforms visual data points, which are returned by <see cref="Slices"/> in order to use them for
        /// drawing the visual of <see cref="DoughnutChart"/>. <see cref="ScaleByViewport"/> can be used for scaling
        /// visual data returned by <see cref="DoughnutChartVisualData"/>.
        /// </summary>
        public void ScaleByViewport(RectData viewport)
        {
            // Only the slices are rescaled; LeaderLine keeps its original coordinates. Slices must
            // not be null here, although Serialize tolerates null.
            foreach (SliceVisualData slice in Slices)
                slice.ScaleByViewport(viewport);
        }

        /// <summary>
        /// Serializes current <see cref="ArcVisualData"/> instance to its string representation.
        /// </summary>
        /// <returns>The string representation of the current <see cref="ArcVisualData"/>.</returns>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            // The first flag places a ", " before every field except the first one written, so
            // optional fields can be skipped without leaving a stray comma.
            bool first = true;

            sb.AppendLine("{");
            if (LeaderLine != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("leaderLine: ");
                sb.AppendLine(LeaderLine.Serialize());
            }

            if (Slices != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.AppendLine("slices: [");
                for (int i = 0; i < Slices.Count; i++)
                {
                    // The comma goes before each item after the first, which gives a well-formed
                    // list for any count, including an empty list.
                    if (i != 0) sb.Append(", ");
                    sb.Append(Slices[i].Serialize());
                }
                sb.AppendLine("]");
            }
            sb.AppendLine("}");

            return sb.ToString();
        }
        #endregion
    }
}
