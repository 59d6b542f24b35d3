using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Enumeration of settings is used for <see cref="BarSeriesBase.EnableErrorBars" />.
    /// </summary>
    [JAVADontHide()]
    [SwiftWidget]
    [KotlinWidget]
    [WFWidget]

    public enum EnableErrorBars
    {
        /// <summary>
        /// Do not enable error bars.
        /// </summary>
        None,
        /// <summary>
        /// Allow positive and negative error bars.
        /// </summary>
        Both,
        /// <summary>
        /// Allow positive error bars.
        /// </summary>
        Positive,
        /// <summary>
        /// Allow negative error bars.
        /// </summary>
        Negative
    } ;

}
