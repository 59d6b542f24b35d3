using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Configures financial price series without needing their concrete types. Each call applies to
    /// the series passed in, so check MatchesType before using it.
    /// </summary>
    internal interface IFinancialPriceSeriesProxy
    {
        #region SetOpenMemberPath

        /// <summary>
        /// Set the OpenMemberPath of the underlying financial series.
        /// </summary>
        /// <param name="priceSeries">The series whose OpenMemberPath property will be set.</param>
        /// <param name="value">The Open member path to use.</param>
        void SetOpenMemberPath(Series priceSeries, string v);
        #endregion //SetOpenMemberPath
        
        #region SetHighMemberPath

        /// <summary>
        /// Sets the HighMemberPath of the underlying collection.
        /// </summary>
        /// <param name="priceSeries">The series whose HighMemberPath property will be set.</param>
        /// <param name="value">The high member path to use.</param>
        void SetHighMemberPath(Series priceSeries, string v);
        #endregion //SetHighMemberPath

        #region SetLowMemberPath

        /// <summary>
        /// Sets the Low MemberPath of the underlying collection.
        /// </summary>
        /// <param name="priceSeries">The series whose LowMemberPath property will be set.</param>
        /// <param name="value">The low member path to use.</param>
        void SetLowMemberPath(Series priceSeries, string v);
        #endregion //SetLowMemberPath

        #region SetCloseMemberPath

        /// <summary>
        /// Sets the CloseMemberPath of the underlying collection.
        /// </summary>
        /// <param name="priceSeries">The series whose ClosedMemberPath property will be set.</param>
        /// <param name="value">The closed member path to use.</param>
        void SetCloseMemberPath(Series priceSeries, string v);
        #endregion //SetCloseMemberPath

        #region SetVolumeMemberPath

        /// <summary>
        /// Sets the VolumeMemberPath of the underlying collection.
        /// </summary>
        /// <param name="priceSeries">The series whose VolumeMemberPath property will be set.</param>
        /// <param name="value">The volume member path to use.</param>
        void SetVolumeMemberPath(Series priceSeries, string v);
        #endregion //SetVolumeMemberPath

        #region SetXAxis

        /// <summary>
        /// Sets the XAxis property on the financial series.
        /// </summary>
        /// <param name="priceSeries">The series whose XAxis property will be set.</param>
        /// <param name="value">The XAxis to use for plotting the series.</param>
		void SetXAxis(Series priceSeries, CategoryAxisBase xAxis);
		#endregion //SetXAxis

		#region SetYAxis

		/// <summary>
		/// Sets the YAxis on the financial series.
		/// </summary>
		/// <param name="priceSeries">The series whose YAxis property will be set.</param>
		/// <param name="value">The YAxis to use for plotting the series.</param>
		void SetYAxis(Series priceSeries, NumericYAxis yAxis);
        #endregion //SetYAxis

        #region SetDisplayType

        /// <summary>
        /// Sets the price's display type.
        /// </summary>
        /// <param name="priceSeries">The series whose PriceDisplayType property will be set.</param>
        /// <param name="value">The display type for the price series.</param>
        void SetDisplayType(Series priceSeries, PriceDisplayType priceDisplayType);
        #endregion //SetDisplayType

        #region SetCategoryMode

        /// <summary>
        /// Sets the CategoryMode of the financial series.
        /// </summary>
        /// <param name="priceSeries">The series whose CategoryMode property will be set.</param>
        /// <param name="value">The mode with which the series will represent its categories.</param>
        void SetCategoryMode(Series priceSeries, CategoryMode mode);
        #endregion //SetCategoryMode

        #region SetTrendLineType

        /// <summary>
        /// Sets the type of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <param name="trendLineType">The trend line type.</param>
        void SetTrendLineType(Series series, TrendLineType trendLineType);
        #endregion // SetTrendLineType

        #region MatchesType
        /// <summary>
        /// Determines whetehr the association's proxy is being used for a particular series instances.
        /// </summary>
        /// <param name="series">The series to consider support for.</param>
        /// <returns>True of the series is supported by this proxy instance.</returns>
        bool MatchesType(Series ss);
#endregion // MatchesType

        /// <summary>
        /// Each member path getter returns the value set by its matching setter.
        /// </summary>
        string GetOpenMemberPath(Series financialSeries);
        /// <summary>
        /// Returns the high member path.
        /// </summary>
        string GetHighMemberPath(Series financialSeries);
        /// <summary>
        /// Returns the low member path.
        /// </summary>
        string GetLowMemberPath(Series financialSeries);
        /// <summary>
        /// Returns the close member path.
        /// </summary>
        string GetCloseMemberPath(Series financialSeries);
        /// <summary>
        /// Returns the volume member path.
        /// </summary>
        string GetVolumeMemberPath(Series financialSeries);

        #region GetTrendLineType

        /// <summary>
        /// Gets the type of the trend line.
        /// </summary>
        /// <param name="series">The series that owns the trend line.</param>
        /// <returns>The trend line type.</returns>
        TrendLineType GetTrendLineType(Series series);
        #endregion // GetTrendLineType
    }
}
