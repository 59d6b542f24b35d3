using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Enumeration of grid modes supported by the <see cref="XamDataChart"/> and <see cref="XamDomainChart"/> grids.
    /// </summary>
    [JAVADontHide()]
    [SwiftWidget]
    [HybridJavaWidget]
    [KotlinWidget]
    [XamWidget]
    [UwpWidget]
    [WFWidget]
    public enum GridMode
    {
       /// <summary>
        /// Grids are hidden.
        /// </summary>
        None = 0,
        /// <summary>
        /// Grids are drawn in front of the series.
        /// </summary>
        BeforeSeries = 1,
        /// <summary>
        /// Grids are drawn behind the series.
        /// </summary>
        BehindSeries = 2
    }

}
