using System.Globalization;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// Provides all of the needed data to create the visual aspect of Pie Chart labels.
    /// </summary>
    [DontObfuscate]
    public class DoughnutChartLabelVisualData
    {
        /// <summary>
        /// Gets or sets the values of the labels.
        /// </summary>
        public object LabelValue { get; set; }

        /// <summary>
        /// Gets or sets the sizes of the labels.
        /// </summary>
        public SizeData LabelSize { get; set; }

        /// <summary>
        /// Gets or sets the center points of the labels that should be displayed.
        /// </summary>
        public PointData LabelPosition { get; set;}

        /// <summary>
        /// Transforms visual data points, which are returned by <see cref="LabelPosition"/> in order to use them for
        /// drawing the visual of <see cref="DoughnutChart"/>. <see cref="ScaleByViewport"/> can be used for scaling
        /// visual data returned by <see cref="DoughnutChartVisualData"/>.
        /// </summary>
        public void ScaleByViewport(RectData viewport)
        {
            // Both LabelPosition and LabelSize must be set first. The position is shifted by the
            // viewport origin, but the size is only divided, because a size has no origin. For
            // example, a 40 by 20 label in a 400 by 200 viewport becomes 0.1 by 0.1.
            LabelPosition = new PointData((LabelPosition.X - viewport.Left) / viewport.Width, (LabelPosition.Y - viewport.Top) / viewport.Height);
            LabelSize = new SizeData(LabelSize.Width / viewport.Width, LabelSize.Height / viewport.Height);
        }

        /// <summary>
        /// Serializes current <see cref="DoughnutChartLabelVisualData"/> instance to its string representation.
        /// </summary>
        /// <returns>The string representation of the current <see cref="DoughnutChartLabelVisualData"/>.</returns>
        public string Serialize()
        {
            // Single quotes wrap the value, and a null LabelValue writes an empty string. Backslashes
            // and single quotes inside the value are escaped.
            string serializedString = "{ labelValue: '";
            string labelText = LabelValue == null ? string.Empty : (LabelValue.ToString() ?? string.Empty);
            serializedString += labelText.Replace("\\", "\\\\").Replace("'", "\\'");
            serializedString += "', labelSize: { width: " + LabelSize.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + LabelSize.Height.ToString(CultureInfo.InvariantCulture) +
                "}, labelPosition: { x: " + this.LabelPosition.X.ToString(CultureInfo.InvariantCulture) + ", y: " + this.LabelPosition.Y.ToString(CultureInfo.InvariantCulture) + "}}";
            return serializedString;
        }
    }
}
