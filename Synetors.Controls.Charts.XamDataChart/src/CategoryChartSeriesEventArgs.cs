/*
 * Wraps the series a chart event concerns, so handlers can read which series raised the event.
 */
namespace Synetors.Controls.Charts
{
    [System.Runtime.CompilerServices.WFWidget]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class CategoryChartSeriesEventArgs
    {
        /// <summary>
        /// The series container of the event
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscate]
        public Series Series { get; private set; }

        /// <summary>
        /// Only this assembly can construct it; Series is set once here and stays read-only to
        /// outside code.
        /// </summary>
        internal CategoryChartSeriesEventArgs(Series series)
        {
            this.Series = series;
        }
    }
}
