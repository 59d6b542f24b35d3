/*
 * Public delegate for image capture events; it takes a sender and an ImageCapturedEventArgs.
 */
using System.Runtime.CompilerServices;

namespace Synetors
{
    [Widget]
    [WpfIgnoreWidget]
    public delegate void ImageCapturedEventHandler(object sender, ImageCapturedEventArgs args);
}
