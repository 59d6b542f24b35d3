/*
 * Public delegate that takes a sender and a DoubleValueChangedEventArgs, and is tagged with widget
 * attributes.
 */
using System.Runtime.CompilerServices;

namespace Synetors
{
    [XamWidget]
    [UwpWidget]
    public delegate void DoubleValueChangedEventHandler(object sender, DoubleValueChangedEventArgs e);
}
