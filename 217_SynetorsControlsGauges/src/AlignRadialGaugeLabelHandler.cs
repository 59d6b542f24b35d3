using Synetors;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// An event handler for the AlignRadialLabel event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">An <see cref="AlignRadialGaugeLabelEventArgs"/> that contains the event data.</param>
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.JAVAWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.SwiftWidget]
    [System.Runtime.CompilerServices.WFWidget("AlignRadialGaugeLabelHandler")]
    [System.Runtime.CompilerServices.DartWidget]
    public delegate void AlignRadialGaugeLabelHandler(object sender, AlignRadialGaugeLabelEventArgs args);
}
