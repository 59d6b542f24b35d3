/*
 * Numbers date-period wrappers explicitly from 0 to 25, so each value stays fixed regardless of
 * member order; Q1 through Q4 are consecutive, 16 to 19.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.DataSource
{
	[JsonAPIWidget]
	[DontHide]
	[DontObfuscate]
	public enum FilterExpressionWrapperType
	{
		Today = 0,
		Tomorrow = 1,
		Yesterday = 2,
		ThisWeek = 3,
		NextWeek = 4,
		LastWeek = 5,
		ThisMonth = 6,
		NextMonth = 7,
		LastMonth = 8,
		ThisYear = 9,
		NextYear = 10,
		LastYear = 11,
		ThisQuarter = 12,
		NextQuarter = 13,
		LastQuarter = 14,
		YearToDate = 15,
		Q1 = 16,
		Q2 = 17,
		Q3 = 18,
		Q4 = 19,
		QuarterToDate = 20,
		TrailingTwelveMonths = 21,
		MonthToDate = 22,
		Last7 = 23,
		Last30 = 24,
		Last365 = 25
	}
}
