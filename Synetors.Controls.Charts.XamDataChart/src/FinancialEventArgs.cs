using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Defines a handler for financial announcement events.
    /// </summary>
    /// <param name="sender">The sender for the event.</param>
    /// <param name="e">The event data for the announcement.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public delegate void FinancialEventHandler(object sender, FinancialEventArgs e);

    /// <summary>
    /// Defines a handler for changes of the selected items of a funnel chart.
    /// </summary>
    /// <param name="sender">The sender for the event.</param>
    /// <param name="e">The event data for the change.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    [TSWidget]
    public delegate void FunnelChartSelectedItemsChangedEventHandler(object sender, FunnelChartSelectedItemsChangedEventArgs e);
}
