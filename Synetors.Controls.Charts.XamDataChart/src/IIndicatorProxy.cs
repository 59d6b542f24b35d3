using System;
using System.Windows.Media;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Defines a set of methods for communicating between Indicator series and their
	//     type-specific Indicator implementation classes.
	internal interface IIndicatorProxy
	{
		// Summary:
		//     Sets the XAxis to the specified Indicator object.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific type information.
		//
		//   categoryAxisBase:
		//     XAxis of your Chart.
		void SetXAxis(Series indicator, CategoryAxisBase categoryAxisBase);

		//
		// Summary:
		//     Sets the YAxis to the specified Indicator object.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific information.
		//
		//   numericYAxis:
		//     YAxis of your Chart.
		void SetYAxis(Series indicator, NumericYAxis numericYAxis);

		// Summary:
		//     Sets the Open value member path for Series with OHLC values type.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific information.
		//
		//   p:
		//     Open value member path for Series with OHLC values type.
		void SetOpenMemberPath(Series indicator, string p);

		//
		// Summary:
		//     Sets the High value member path for Series with OHLC values type.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific information.
		//
		//   p:
		//     High value member path for Series with OHLC values type.
		void SetHighMemberPath(Series indicator, string p);

		//
		// Summary:
		//     Sets the Low value member path for Series with OHLC values type.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific information.
		//
		//   p:
		//     Low value member path for Series with OHLC values type.
		void SetLowMemberPath(Series indicator, string p);

		//
		// Summary:
		//     Sets the Close value member path for Series with OHLC values type.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific information.
		//
		//   p:
		//     Close value member path for Series with OHLC values type.
		void SetCloseMemberPath(Series indicator, string p);

		//
		// Summary:
		//     Sets the Volume value member path for Series with OHLC values type.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific information.
		//
		//   p:
		//     Volume value member path for Series with OHLC values type.
		void SetVolumeMemberPath(Series indicator, string p);


		//
		// Summary:
		//     Sets the display type.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific information.
		//
		//   indicatorDisplayType:
		//     Display type of the indicator series
		void SetDisplayType(Series indicator, IndicatorDisplayType indicatorDisplayType);

		//
		// Summary:
		//     Sets negative color brush to the series.
		//
		// Parameters:
		//   indicator:
		//     Series object with type-specific information.
		//
		//   brush:
		//     negative color brush.
		void SetNegativeBrush(Series indicator, Brush brush);

		//
		// Summary:
		//     Returns True if indicator and series are same type.
		//
		// Parameters:
		//   series:
		//     Series object with type-specific information.
		bool MatchesType(Series series);

		//
		// Summary:
		//     Set indicator period in order to get period.
		//
		// Parameters:
		//   indicatorPeriod:
		//     Indicator period
		//
		//   series:
		//     Series object with type-specific information.
		void SetPeriodOverride(Series series, int indicatorPeriod);

		//
		// Summary:
		//     Set indicator smoothing period in order to get smoothing period.
		//
		// Parameters:
		//   indicatorSmoothingPeriod:
		//     Indicator smoothing period
		//
		//   series:
		//     Series object with type-specific information.
		void SetSmoothingPeriod(Series series, int indicatorSmoothingPeriod);

		//
		// Summary:
		//     Set indicator short period in order to get short period.
		//
		// Parameters:
		//   indicatorShortPeriod:
		//     Indicator short period.
		//
		//   series:
		//     Series object with type-specific information.
		void SetShortPeriod(Series series, int indicatorShortPeriod);

		//
		// Summary:
		//     Set indicator long period in order to get Long period.
		//
		// Parameters:
		//   indicatorLongPeriod:
		//     Indicator long period.
		//
		//   series:
		//     Series object with type-specific information.
		void SetLongPeriod(Series series, int indicatorLongPeriod);

		//
		// Summary:
		//     Set indicator signal period in order to get signal period.
		//
		// Parameters:
		//   indicatorSignalPeriod:
		//     Indicator signal period.
		//
		//   series:
		//     Series object with type-specific information.
		void SetSignalPeriod(Series series, int indicatorSignalPeriod);

		//
		// Summary:
		//    subscribe  and unsubscribe custom indicator event.
		//
		// Parameters:
		//   indicator,handler:
		//		Series object with type-specific information.
		//
		void HandleCustomIndicatorEvent(Series indicator,EventHandler<EventArgs> handler);

		//
		// Summary:
		//     Sets the multiplier to the specified indicator series.
		//
		// Parameters:
		//   series:
		//     Series object with type-specific information.
		//
		//   indicatorMultiplier:
		//     Multiplier
		void SetMultiplier(Series series, double indicatorMultiplier);
	}
}
