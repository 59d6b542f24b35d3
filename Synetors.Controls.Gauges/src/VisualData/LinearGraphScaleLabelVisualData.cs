namespace Synetors.Controls.Gauges.VisualData
{
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Windows;

    /// <summary>
    /// Note that these types are for internal use only and not intended to be used directly outside of the gauges engine.
    /// </summary>
    [DontObfuscate]
    public class LinearGraphScaleLabelVisualData
    {
        #region Properties
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public object LabelValue { get; set; }
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public Size LabelSize { get; set; }
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public Point LabelPosition { get; set; }
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public LabelAppearanceData Appearance { get; set; }
        #endregion // Properties
        #region Methods
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public void ScaleByViewport(Rect viewport)
        {
            // Position becomes a fraction of the viewport, with 0 at the left or top edge and 1 at
            // the right or bottom. A viewport of (100, 50, 200, 100) maps the point (200, 100) to
            // (0.5, 0.5). A zero-size viewport gives infinity or NaN.
            LabelPosition = new Point((LabelPosition.X - viewport.Left) / viewport.Width, (LabelPosition.Y - viewport.Top) / viewport.Height);
            // Size is divided by the viewport size but not offset. Calling this method twice
            // scales the values twice.
            LabelSize = new Size((LabelSize.Width / viewport.Width), (LabelSize.Height / viewport.Height));
        }
        /// <summary>
        /// Note that this type is for internal use only and not intended to be used directly outside of the gauges engine.
        /// </summary>
        public string Serialize()
        {
            // Builds an object literal for the rendering engine. LabelValue is placed inside
            // single quotes without escaping, and numbers use the invariant culture's ToString.
            // Appearance must not be null.
            return "{ " +
                "labelValue: '" + LabelValue + "', " +
                "labelSize: { width: " + LabelSize.Width.ToString(CultureInfo.InvariantCulture) + ", height: " + LabelSize.Height.ToString(CultureInfo.InvariantCulture) + "}, " +
                "labelPosition: { x: " + LabelPosition.X.ToString(CultureInfo.InvariantCulture) + ", y: " + LabelPosition.Y.ToString(CultureInfo.InvariantCulture) + "}, " +
                "appearance: " + Appearance.Serialize() + "}";
        }
        #endregion
    }
}
