namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Describes how colors are chosen between the entries of a color scale.
    /// </summary>
    public enum ColorScaleInterpolationMode
    {
        /// <summary>
        /// Selects the nearest color without blending.
        /// </summary>
        Select = 0,

        /// <summary>
        /// Blends colors in RGB space.
        /// </summary>
        InterpolateRGB = 1,

        /// <summary>
        /// Blends colors in HSV space.
        /// </summary>
        InterpolateHSV = 2,
    }
}
