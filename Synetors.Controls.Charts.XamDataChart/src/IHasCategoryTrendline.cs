/*
 * Extends IHasTrendline with a trendline preparer, period and orientation flag for category
 * series.
 */
namespace Synetors.Controls.Charts
{
	#region IHasCategoryTrendline
	internal interface IHasCategoryTrendline : IHasTrendline
	{
		#region Methods
		IPreparesCategoryTrendline TrendlinePreparer { get; }
		int TrendLinePeriod { get; }
		bool IsVertical { get; }
        #endregion // Methods
    }
	#endregion // IHasCategoryTrendline
}
