using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents the method that will handle the <see cref="XamDomainChart.PlotAreaBackgroundMouseUp"/>
    /// and <see cref="XamDomainChart.PlotAreaBackgroundMouseDown"/> events of the <see cref="XamDomainChart"/> and <see cref="XamDataChart"/>.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="DomainChartPlotAreaPointerEventArgs"/> instance containing the event data.</param>
    [DontObfuscate()]
    [WFWidget]
    [XamWidget]
    [UwpWidget]
    public delegate void DomainChartPlotAreaPointerEventHandler(object sender, DomainChartPlotAreaPointerEventArgs args);
}
