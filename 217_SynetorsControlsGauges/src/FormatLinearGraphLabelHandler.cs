using Synetors;


namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// An event handler for the FormatLinearGraphLabel event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="args">An <see cref="FormatLinearGraphLabelEventArgs"/> that contains the event data.</param>
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.TSWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.SwiftWidget]
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.JAVAWidget]
    [System.Runtime.CompilerServices.DartWidget]
    public delegate void FormatLinearGraphLabelHandler(object sender, FormatLinearGraphLabelEventArgs args);
}
