/*
 * Sets high and low member paths, a numeric X axis and a category Y axis on a series of the
 * matching type.
 */
namespace Synetors.Controls.Charts
{
	internal interface IVerticalRangeCategorySeriesProxy
	{
		bool MatchesType(Series series);
		void SetHighMemberPath(Series series, string highMemberPath);
		void SetLowMemberPath(Series series, string lowMemberPath);
		void SetXAxis(Series series, NumericAxisBase xAxis);
		void SetYAxis(Series series, CategoryAxisBase yAxis);
	}
}
