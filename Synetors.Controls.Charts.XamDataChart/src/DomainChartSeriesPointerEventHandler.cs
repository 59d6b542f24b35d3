using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents the method that will handle the <see cref="XamDomainChart.SeriesMouseLeftButtonUp"/>
    /// and <see cref="XamDomainChart.SeriesMouseLeftButtonDown"/> events of the <see cref="XamDomainChart"/>.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="DomainChartSeriesPointerEventArgs"/> instance containing the event data.</param>
    [DontObfuscate()]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public delegate void DomainChartSeriesPointerEventHandler(object sender, DomainChartSeriesPointerEventArgs args);
}
