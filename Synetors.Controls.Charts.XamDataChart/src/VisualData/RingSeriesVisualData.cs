using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// Provides all of the needed data to create the visual aspect of Pie Chart.
    /// </summary>
    [DontObfuscate]
    public class RingSeriesVisualData
    {
        #region Properties

        /// <summary>
        /// Gets or sets name of the series
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets label extent of the series
        /// </summary>
        public double LabelExtent { get; set; }

        /// <summary>
        /// Gets or sets labels position of the series
        /// </summary>
        public string LabelsPosition { get; set; }

        /// <summary>
        /// Gets or sets leader line type of the series
        /// </summary>
        public string LeaderLineType { get; set; }

        /// <summary>
        /// Gets or sets whether leader line is visible
        /// </summary>
        public bool LeaderLineVisibility { get; set; }

        /// <summary>
        /// Gets or sets leader line margin
        /// </summary>
        public double LeaderLineMargin { get; set; }

        /// <summary>
        /// Gets or sets all of the rings that should be displayed.
        /// </summary>
        public RingVisualDataList Rings { get; set; }
        #endregion

        /// <summary>
        /// Serializes current <see cref="RingSeriesVisualData"/> instance to its string representation.
        /// </summary>
        /// <returns>The string representation of the current <see cref="RingSeriesVisualData"/>.</returns>
        public string Serialize()
        {
            // The string fields are wrapped in single quotes, with backslashes and quotes in the
            // name escaped. NaN numeric fields and null strings are left out of the output.
            StringBuilder sb = new StringBuilder();
            bool first = true;

            sb.AppendLine("{");

            if (Name != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("name: ");
                sb.AppendLine("'" + Name.Replace("\\", "\\\\").Replace("'", "\\'") + "'");
            }
            if (!double.IsNaN(LabelExtent))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("labelExtent: ");
                sb.AppendLine(LabelExtent.ToString(CultureInfo.InvariantCulture));
            }
            if (LabelsPosition != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("labelsPosition: ");
                sb.AppendLine("'" + LabelsPosition + "'");
            }
            if (LeaderLineType != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("leaderLineType: ");
                sb.AppendLine("'" + LeaderLineType + "'");
            }
            // The leading comma is unconditional, so if every earlier field was skipped the object
            // would open with a comma.
            sb.Append(", leaderLineVisibility: ");
            sb.AppendLine(this.LeaderLineVisibility ? "true" : "false");
            if (!double.IsNaN(this.LeaderLineMargin))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("leaderLineMargin: ");
                sb.AppendLine(LeaderLineMargin.ToString(CultureInfo.InvariantCulture));
            }

            // Rings is read without a null check, and rings is always the last key, so its closing
            // "]}" also ends the object.
            sb.AppendLine(", rings: [");
            for (int j = 0; j < Rings.Count; j++)
            {
                if (j != 0) sb.Append(", ");
                sb.Append(Rings[j].Serialize());
            }
            sb.AppendLine("]}");

            return sb.ToString();
        }
    }
}
