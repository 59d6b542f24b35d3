using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// Determines whether to interpolate between colors using RGB or HSV.
    /// </summary>
    [SwiftWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    [JAVADontHide]
    public enum InterpolationMode
    {
        /// <summary>
        /// Performs linear interpolation between colors using the RGB color space.
        /// </summary>
        RGB,

        /// <summary>
        /// Performs linear interpolation between colors using the HSV color space.
        /// </summary>
        HSV,
    }
}
