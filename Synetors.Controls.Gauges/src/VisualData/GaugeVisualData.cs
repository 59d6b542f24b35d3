using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;

namespace Synetors.Controls.Gauges.VisualData
{
	/// <summary>
	/// Represents a serializable element that holds all visual data for a gauge.
	/// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
	public class GaugeVisualData
	{
		/// <summary>
		/// Gets or sets visual data describing the Scale Path.
		/// </summary>
        public PrimitiveVisualData ScalePath { get; set; }
		/// <summary>
		/// Gets or sets visual data describing the Needle Path.
		/// </summary>
		public PrimitiveVisualData NeedlePath { get; set; }
		/// <summary>
		/// Gets or sets visual data describing the Backing Path.
		/// </summary>
		public PrimitiveVisualData BackingPath { get; set; }
		/// <summary>
		/// Gets or sets visual data describing the Underlay Path.
		/// </summary>
		public PrimitiveVisualData UnderlayPath { get; set; }
		/// <summary>
		/// Gets or sets visual data describing the Overlay Path.
		/// </summary>
        public PrimitiveVisualData OverlayPath { get; set; }
        /// <summary>
		/// Gets or sets visual data describing the Scale.
		/// </summary>
		public ScaleVisualData Scale { get; set; }
        /// <summary>
        /// Gets or sets visual data describing the Scale Labels.
        /// </summary>
        public ScaleLabelVisualDataList ScaleLabels { get; set; }
        /// <summary>
        /// Gets or sets visual data describing the Scale Tickmarks.
        /// </summary>
		public ScaleTickmarkVisualDataList ScaleTickmarks { get; set; }
        /// <summary>
        /// Gets or sets visual data describing the Needle.
        /// </summary>
        public NeedleVisualData Needle { get; set; }
        /// <summary>
        /// Gets or sets visual data describing the Ranges.
        /// </summary>
		public RangeVisualDataList Ranges { get; set; }
		/// <summary>
		/// Gets or sets a name of the populated visual data set.
		/// </summary>
		public string Name { get; set; }

        /// <summary>
        /// Inits viewport and scales all primitives appropriately.
        /// </summary>
        public void ScaleByViewport()
        {
            if (this.ScalePath != null) this.ScalePath.ScaleByViewport(this.Viewport);
            if (this.NeedlePath != null) this.NeedlePath.ScaleByViewport(this.Viewport);
            if (this.BackingPath != null) this.BackingPath.ScaleByViewport(this.Viewport);
            if (this.UnderlayPath != null) this.UnderlayPath.ScaleByViewport(this.Viewport);
            if (this.OverlayPath != null) this.OverlayPath.ScaleByViewport(this.Viewport);
            if (this.ScaleLabels != null)
            {
                foreach (var scaleLabel in this.ScaleLabels) scaleLabel.ScaleByViewport(this.Viewport);
            }
            if (this.ScaleTickmarks != null)
            {
                // Tickmark and range entries without a path are skipped; scale labels are not
                // null-checked.
                foreach (var scaleTickmarksItem in this.ScaleTickmarks) if (scaleTickmarksItem.TickPath != null) scaleTickmarksItem.TickPath.ScaleByViewport(this.Viewport);
            }
            if (this.Ranges != null)
            {
                foreach (var range in this.Ranges) if (range.RangePath != null) range.RangePath.ScaleByViewport(this.Viewport);
            }
        }

        /// <summary>
        /// Outputs a string in JS format that could be used for the current visual data structure.
        /// </summary>
        public string Serialize()
        {
            StringBuilder data = new StringBuilder();
            bool first = true;

            data.AppendLine("{");
            if (ScalePath != null)
            {
                // The "first" flags put separators only between entries, never before the first.
                if (first) first = false; else data.Append(", ");
                data.Append("scalePath: ");
                data.AppendLine(ScalePath.Serialize());
            }
            if (NeedlePath != null)
            {
                if (first) first = false; else data.Append(", ");
                data.Append("needlePath: ");
                data.AppendLine(NeedlePath.Serialize());
            }
            if (BackingPath != null)
            {
                if (first) first = false; else data.Append(", ");
                data.Append("backingPath: ");
                data.AppendLine(BackingPath.Serialize());
            }
            if (UnderlayPath != null)
            {
                if (first) first = false; else data.Append(", ");
                data.Append("underlayPath: ");
                data.AppendLine(UnderlayPath.Serialize());
            }
            if (OverlayPath != null)
            {
                if (first) first = false; else data.Append(", ");
                data.Append("overlayPath: ");
                data.AppendLine(OverlayPath.Serialize());
            }
            if (ScaleLabels != null)
            {
                if (first) first = false; else data.Append(", ");
                bool first2 = true;
                data.Append("scaleLabels: [");
                foreach (ScaleLabelVisualData scaleLabel in ScaleLabels)
                {
                    if (first2) first2 = false; else data.Append(", ");
                    data.AppendLine(scaleLabel.Serialize());
                }
                data.AppendLine("]");
            }
            if (ScaleTickmarks != null)
            {
                if (first) first = false; else data.Append(", ");
                bool first2 = true;
                data.Append("scaleTickmarks: [");
                foreach (ScaleTickmarkVisualData scaleTickmark in ScaleTickmarks)
                {
                    if (first2) first2 = false; else data.Append(", ");
                    data.AppendLine(scaleTickmark.Serialize());
                }
                data.AppendLine("]");
            }
            if (Needle != null)
            {
                if (first) first = false; else data.Append(", ");
                data.Append("needle: ");
                data.AppendLine(Needle.Serialize());
            }
            if (Ranges != null)
            {
                if (first) first = false; else data.Append(", ");
                bool first2 = true;
                data.Append("ranges: [");
                foreach (RangeVisualData range in Ranges)
                {
                    if (first2) first2 = false; else data.Append(", ");
                    data.AppendLine(range.Serialize());
                }
                data.AppendLine("]");
            }

            if (Name != null)
            {
                if (first) first = false; else data.Append(", ");
                data.Append("name: '");
                // The name is written between single quotes as it is, with no escaping.
                data.Append(Name);
                data.AppendLine("'");
            }
            if (first) first = false; else data.Append(", ");
            data.Append("viewport: {");
            // Numbers are formatted with the invariant culture, so a decimal point is always used in the
            // output.
            data.Append("left: " + Viewport.Left.ToString(CultureInfo.InvariantCulture) + ", top: " + Viewport.Top.ToString(CultureInfo.InvariantCulture) + ", width: " + Viewport.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + Viewport.Height.ToString(CultureInfo.InvariantCulture));
            data.AppendLine("}");

            data.AppendLine("}");

            return data.ToString();
        }

        /// <summary>
        /// Gets or sets a container with scaling values for the populated visual data set. Width and length are reflected in percent, and offset left and right are in pixels.
        /// </summary>
        public Rect Viewport { get; set; }
    }
}
