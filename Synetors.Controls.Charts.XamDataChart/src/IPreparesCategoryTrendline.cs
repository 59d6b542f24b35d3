using System;
using System.Collections.Generic;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Defines a method for an object that provides preparation
	//     of trendline data for category series. This interface sits in the middle
	//     (and mediates between) category series and specific series types.
	internal interface IPreparesCategoryTrendline
	{
		//
		// Summary:
		//     Called to prepare the data to be used for the trendLine.
		//
		// Parameters:
		//   p:
		//     The preparation params.
		//
		//   h:
		//     The value holder.
		//
		//   offset:
		//     The offset.
		void PrepareLine(IHasCategoryTrendline trendlineHost, PreparationParams p, ValuesHolder h, double offset);
		/// <summary>
		/// This overload also fills the given list with the flattened points of the line.
		/// </summary>
		void PrepareLine(IHasCategoryTrendline trendlineHost, List<System.Windows.Point> flattenedPoints, PreparationParams p, ValuesHolder h, double offset);
		/// <summary>
		/// Computes the trend points from the value column, mapping each x and y through the given
		/// scaling callbacks, and appends them to flattenedPoints.
		/// </summary>
		void PrepareLineCore(List<System.Windows.Point> flattenedPoints, TrendLineType trendLineType,
	 System.Collections.Generic.IList<double> valueColumn, int period, Func<double, double> GetScaledXValue, Func<double, double> GetScaledYValue, TrendResolutionParams trendResolutionParams);
	}
}
