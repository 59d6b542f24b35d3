/*
 * Public enum of two image formats, Png (0) and Jpeg (1), tagged with widget attributes.
 */
using System.Runtime.CompilerServices;

namespace Synetors
{
    [Widget]
    [WpfIgnoreWidget]
    public enum CaptureImageFormat
    {
        Png,
        Jpeg
    }
}
