using Synetors.Controls.Charts.Util;
using Synetors.Collections;
using System.Windows;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Configures range category series through their high and low member paths and their axes.
    /// Each call applies to the series passed in, so check MatchesType before using it.
    /// </summary>
    interface IHorizontalRangeCategorySeriesProxy
    {
        #region MatchesType

        /// <summary>
        /// Determines whetehr the association's proxy is being used for a particular series instances. 
        /// </summary>
        /// <param name="series">The series to consider support for.</param>
        /// <returns>True of the series is supported by this proxy instance.</returns>
        bool MatchesType(Series series);
        #endregion // MatchesType

        #region SetHighMemberPath

        /// <summary>
        /// Sets the HighMemberPath of the underlying RangeSeries.
        /// </summary>
        /// <param name="series">The series whose high member path property will be set.</param>
        /// <param name="value">The high member path to use.</param>
        void SetHighMemberPath(Series series, string highMemberPath);
        #endregion //SetHighMemberPath

        #region SetLowMemberPath

        /// <summary>
        /// Sets the LowMemberPath of the underlying RangeSeries.
        /// </summary>
        /// <param name="series">The series whose low member path property will be set.</param>
        /// <param name="value">The low member path to use.</param>
        void SetLowMemberPath(Series series, string lowMemberPath);
        #endregion //SetLowMemberPath

        #region SetXAxis

        /// <summary>
        /// Sets the XAxis property on the range series.
        /// </summary>
        /// <param name="series">The series whose XAxis property will be set.</param>
        /// <param name="value">The XAxis to use for plotting the series.</param>
        void SetXAxis(Series series, CategoryAxisBase xAxis);
        #endregion //SetXAxis


        #region SetYAxis

        /// <summary>
        /// Sets the YAxis on the range series.
        /// </summary>
        /// <param name="series">The series whose YAxis property will be set.</param>
        /// <param name="value">The YAxis to use for plotting the series.</param>
        void SetYAxis(Series series, NumericYAxis yAxis);
        #endregion //SetYAxis
    }
}
