using System.Collections.Generic;
using System.Windows;

namespace Synetors.Controls.Gauges.VisualData
{
    /// <summary>
    /// Represents a serializable element that holds all visual data for a label.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ScaleLabelVisualDataList: List<ScaleLabelVisualData>
    {
    }
    /// <summary>
    /// Represents a serializable element that holds all visual data for a label.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class ScaleLabelVisualData
    {
        /// <summary>
        /// Gets or sets the value of the label, i.e. what it displays.
        /// </summary>
        public string LabelValue { get; set; }
        /// <summary>
        /// Gets or sets the size of the label.
        /// </summary>
        public Size LabelSize { get; set; }
        /// <summary>
        /// Gets or sets the position of the label on the canvas.
        /// </summary>
        public Point LabelPosition { get; set; }
        /// <summary>
        /// Gets or sets the label appearance.
        /// </summary>
        public LabelAppearanceData Appearance { get; set; }

        /// <summary>
        /// Scales element primitives according to the passed viewport.
        /// </summary>
        /// <param name="viewport">Reference to the viewport.</param>
        public void ScaleByViewport(Rect viewport)
        {
            // Maps the canvas position into the viewport as a fraction. For example, a viewport
            // left of 10 and width 200 turns X = 110 into 0.5. A zero width or height gives
            // infinity or NaN.
            this.LabelPosition = new Point((this.LabelPosition.X - viewport.Left) / viewport.Width, (this.LabelPosition.Y - viewport.Top) / viewport.Height);
            // The size is divided by the viewport extent but not offset, since a size has no
            // origin.
            this.LabelSize = new Size(this.LabelSize.Width / viewport.Width, this.LabelSize.Height / viewport.Height);
        }

        /// <summary>
        /// Outputs a string in JS format that could be used for the current visual data structure.
        /// </summary>
        public string Serialize()
        {
            // The label text is placed between single quotes without escaping. Appearance must not
            // be null.
            return "{ labelValue: '" + LabelValue + "', labelSize: { width: " + LabelSize.Width.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", height: " + LabelSize.Height.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}, labelPosition: { x: " + LabelPosition.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + ", y: " + LabelPosition.Y.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}, appearance: " + Appearance.Serialize() + "}";
        }
    }
}
