using Synetors.Controls.Charts.Util;
using Synetors.Collections;
using System.Windows;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Configures anchored category series without needing their concrete types. Each call applies
    /// to the series passed in, so check MatchesType before using it. It covers the value path,
    /// both axes, category mode, trend line type and marker type.
    /// </summary>
    interface IHorizontalAnchoredCategorySeriesProxy
    {
          #region MatchesType
        /// <summary>
        /// Determines whetehr the association's proxy is being used for a particular series instances.
        /// </summary>
        /// <param name="series">The series to consider support for.</param>
        /// <returns>True of the series is supported by this proxy instance.</returns>
            bool MatchesType(Series series);
        #endregion // MatchesType

        #region SetValueMemberPath

        /// <summary>
        /// Sets the ValueMemberPath of the underlying AreaSeries.
        /// </summary>
        /// <param name="series">The series whose ValueMemberPath property will be set.</param>
        /// <param name="value">The value member path to use.</param>
        void SetValueMemberPath(Series series, string valueMemberPath);
        #endregion //SetValueMemberPath

        #region SetXAxis

        /// <summary>
        /// Sets the XAxis property on the area series.
        /// </summary>
        /// <param name="series">The series whose XAxis property will be set.</param>
        /// <param name="value">The XAxis to use for plotting the series.</param>
        void SetXAxis(Series series, CategoryAxisBase xAxis);
        #endregion //SetXAxis

        #region SetYAxis

        /// <summary>
        /// Sets the YAxis on the area series.
        /// </summary>
        /// <param name="series">The series whose YAxis property will be set.</param>
        /// <param name="value">The YAxis to use for plotting the series.</param>
        void SetYAxis(Series series, NumericYAxis yAxis);
        #endregion //SetYAxis

        #region SetCategoryMode

        /// <summary>
        /// Sets the CategoryMode of the areaseries.
        /// </summary>
        /// <param name="series">The series whose CategoryMode property will be set.</param>
        /// <param name="value">The mode with which the series will represent its categories.</param>
        void SetCategoryMode(Series series, CategoryMode mode);
        #endregion //SetCategoryMode

        #region SetTrendLineType

        /// <summary>
        /// Sets the type of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <param name="trendLineType">The trend line type.</param>
        void SetTrendLineType(Series series, TrendLineType trendLineType);
        #endregion // SetTrendLineType

        #region SetMarkerType

        /// <summary>
        /// Sets the marker type of the series.
        /// </summary>
        /// <param name="series">The series that owns the marker type.</param>
        /// <param name="markerType">The marker type of the series.</param>
        void SetMarkerType(Series series, MarkerType markerType);
        #endregion // SetMarkerType
        
        #region GetTrendLineType
        /// <summary>
        /// Gets the trend line type of the series.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <returns>The type of the trend line.</returns>
        TrendLineType GetTrendLineType(Series series);
        #endregion // GetTrendLineType

        #region GetMarkerType

        /// <summary>
        /// Gets the marker type of the series.
        /// </summary>
        /// <param name="series">The series that owns the marker type.</param>
        /// <returns>The marker type of the series.</returns>
        MarkerType GetMarkerType(Series series);
        #endregion // GetMarkerType
    }
}
