using Synetors;
using System.Runtime.CompilerServices;
namespace Synetors
{
    /// <summary>
    /// Represents the method that handles focus events.
    /// </summary>
    /// <param name="sender">The source object triggering the event.</param>
    /// <param name="args">The event arguments for the event.</param>
    [XamWidget]
    [UwpWidget]
    [WpfWidget]
    [BlazorIgnore]
    public delegate void FocusEventHandler(object sender, FocusEventArgs args);
}
