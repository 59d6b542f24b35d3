/*
 * Internal delegate for button clicks; it takes a sender and a NativeUIButtonClickedEventArgs.
 */
namespace Synetors
{
    internal delegate void NativeUIButtonClickedEventHandler(object sender, NativeUIButtonClickedEventArgs args);
}
