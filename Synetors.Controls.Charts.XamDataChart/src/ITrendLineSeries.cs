using System.Windows.Media;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Represents a type for series types that have trendline type, trendline thickness, trendline period and trendline brush.
	internal interface ITrendLineSeries
	{
		//
		// Summary:
		//     Gets or sets the trend line brush.
		Brush TrendLineBrush { get; set; }

		//
		// Summary:
		//     Gets or sets the trend line thickness.
		double TrendLineThickness { get; set; }

		//
		// Summary:
		//     Gets or sets the type of the trend line.
		TrendLineType TrendLineType { get; set; }

		//
		// Summary:
		//     Gets or Sets the Trend Line Peroid.
		//
		int TrendLinePeriod { get; set; }
	}
}
