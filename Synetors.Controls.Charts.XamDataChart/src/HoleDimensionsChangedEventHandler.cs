using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Delegate for any HoleDimensionsChanged event.
    /// </summary>
    /// <param name="sender">The sender of the HoleDimensionsChanged event.</param>
    /// <param name="e">The event data containing <see cref="Synetors.Controls.Charts.HoleDimensionsChangedEventArgs" />.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public delegate void HoleDimensionsChangedEventHandler(object sender, HoleDimensionsChangedEventArgs e);
}
