using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;

namespace Synetors.Controls.Charts.VisualData
{
    /// <summary>
    /// Provides all of the needed data to create the visual aspect of Pie Chart item.
    /// </summary>
    [DontObfuscate]
    public class SliceVisualData
    {
        #region Properties

        /// <summary>
        /// Gets or sets the path used to draw the slice.
        /// </summary>
        public PieSliceVisualData PieSlice { get; set; }

        /// <summary>
        /// Gets or sets the outline data for the slice.
        /// </summary>
        public BrushAppearanceData Outline { get; set; }

        /// <summary>
        /// Gets or sets the label's visual data.
        /// </summary>
        public DoughnutChartLabelVisualData LabelVisualData { get; set; }

        /// <summary>
        /// Gets or sets the path used to draw hole background.
        /// </summary>
        public PrimitiveVisualData BackgroundPath { get; set; }

        /// <summary>
        /// Gets or sets the original origin of the slice in the <see cref="DataChart"/> scale.
        /// </summary>
        public PointData Origin { get; set; }

        /// <summary>
        /// Gets or sets the exploded origin of the slice in the <see cref="DataChart"/> scale.
        /// </summary>
        public PointData ExplodedOrigin { get; set; }

        /// <summary>
        /// Gets or sets whether slice is exploded.
        /// </summary>
        public bool IsExploded { get; set; }

        /// <summary>
        /// Gets or sets whether slice is selected.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets slice's index.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets radius in the <see cref="DataChart"/> scale.
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// Gets or sets start angle of the slice in radians.
        /// </summary>
        public double StartAngle { get; set; }

        /// <summary>
        /// Gets or sets end angle of the slice in radians.
        /// </summary>
        public double EndAngle { get; set; }

        /// <summary>
        /// Gets or sets whether is slice visible.
        /// </summary>
        public bool Visibility { get; set; }
        #endregion

        /// <summary>
        /// Transforms visual data points, which are returned by <see cref="Origin"/> and
        /// <see cref="ExplodedOrigin"/> in order to use them for drawing the visual data
        /// of <see cref="DoughnutChart"/>. <see cref="ScaleByViewport"/> can be used for scaling
        /// visual data returned by <see cref="DoughnutChartVisualData"/>.
        /// </summary>
        /// <param name="viewport"></param>
        public void ScaleByViewport(RectData viewport)
        {
            // Only Origin and ExplodedOrigin are rescaled. Radius and the angles stay unchanged,
            // and both origins must already be set.
            Origin = new PointData((Origin.X - viewport.Left) / viewport.Width, (Origin.Y - viewport.Top) / viewport.Height);
            ExplodedOrigin = new PointData((ExplodedOrigin.X - viewport.Left) / viewport.Width, (ExplodedOrigin.Y - viewport.Top) / viewport.Height);
        }

        /// <summary>
        /// Serializes current <see cref="SliceVisualData"/> instance to its string representation.
        /// </summary>
        /// <returns>The string representation of the current <see cref="SliceVisualData"/>.</returns>
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;

            sb.AppendLine("{");

            if (PieSlice != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("pieSlice: ");
                sb.AppendLine(PieSlice.Serialize());
            }

            if (LabelVisualData != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("labelVisualData: ");
                sb.AppendLine(LabelVisualData.Serialize());
            }

            if (BackgroundPath != null)
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("backgroundPath: ");
                sb.AppendLine(BackgroundPath.Serialize());
            }

            // isExploded and isSelected are always written, so in practice every field after them
            // gets a leading comma.
            if (first) first = false; else sb.Append(", ");
            sb.Append("isExploded: ");
            sb.AppendLine(this.IsExploded.ToString().ToLowerInvariant());

            if (first) first = false; else sb.Append(", ");
            sb.Append("isSelected: ");
            sb.AppendLine(this.IsSelected.ToString().ToLowerInvariant());

            // A NaN coordinate on either axis leaves out the whole point, so a consumer must
            // handle a missing origin or explodedOrigin.
            if (!double.IsNaN(this.ExplodedOrigin.X) && !double.IsNaN(this.ExplodedOrigin.Y))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("explodedOrigin: ");
                sb.AppendLine("{ x: " + ExplodedOrigin.X.ToString(CultureInfo.InvariantCulture) + ", y: " + ExplodedOrigin.Y.ToString(CultureInfo.InvariantCulture) + "}");
            }

            if (!double.IsNaN(this.Origin.X) && !double.IsNaN(this.Origin.Y))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("origin: ");
                sb.AppendLine("{ x: " + Origin.X.ToString(CultureInfo.InvariantCulture) + ", y: " + Origin.Y.ToString(CultureInfo.InvariantCulture) + "}");
            }

            // Index is an int and can never be NaN, so index is always written.
            if (!double.IsNaN(this.Index))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("index: ");
                sb.AppendLine(this.Index.ToString());
            }

            if (!double.IsNaN(this.Radius))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("radius: ");
                sb.AppendLine(this.Radius.ToString(CultureInfo.InvariantCulture));
            }

            // This separator is written unconditionally rather than through the first flag, which
            // is sound only because isExploded has always been written before it.
            sb.Append(", visibility: ");
            sb.AppendLine(this.Visibility ? "true" : "false");

            if (!double.IsNaN(this.StartAngle))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("startAngle: ");
                sb.AppendLine(this.StartAngle.ToString(CultureInfo.InvariantCulture));
            }

            if (!double.IsNaN(this.EndAngle))
            {
                if (first) first = false; else sb.Append(", ");
                sb.Append("endAngle: ");
                sb.AppendLine(this.EndAngle.ToString(CultureInfo.InvariantCulture));
            }

            sb.AppendLine("}");

            return sb.ToString();
        }
    }
}
