using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors
{
    /// <summary>
    /// Represents the method that handles image load events.
    /// </summary>
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public delegate void ImageLoadEventHandler(object sender, ImageLoadEventArgs args);
}
