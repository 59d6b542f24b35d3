/*
 * Handler signature for series events, receiving the sender and the argument object that carries
 * the series.
 */
namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.XamWidget]
    public delegate void CategoryChartSeriesEventHandler(object sender, CategoryChartSeriesEventArgs args);
}
