using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Describes the intent of how this series will be used and in what context.
	/// </summary>
	[DontHide]
	[TSWidget]
	public enum DataSeriesIntent
	{
		/// <summary>
		/// Specifies that the series represents a primary values for charting and will be plotted against a category and value scale.
		/// </summary>
		PrimarySeriesValue,

		/// <summary>
		/// Specifies that the series represents desired X values for charting and will be plotted against a value scale.
		/// </summary>
		SeriesX,

		/// <summary>
		/// Specifies that the series represents desired Y values for charting and will be plotted against a value scale.
		/// </summary>
		SeriesY,

		/// <summary>
		/// Specifies that the series represents desired fill mappings for series that support it.
		/// </summary>
		SeriesFill,

		/// <summary>
		/// Specifies that the series represents data intended to be a label for a series.
		/// </summary>
		SeriesLabel,

		/// <summary>
		/// Specifies that the series represents radii in circular scale values.
		/// </summary>
		SeriesRadius,

		/// <summary>
		/// Specifies that the series represents angles in circular scale values for series that support it.
		/// </summary>
		SeriesAngle,

		/// <summary>
		/// Specifies that the series represents desired shape mappings for series that support it.
		/// </summary>
		SeriesShape,
		
		/// <summary>
		/// Specifies that the series represents desired values for charting and will be plotted against a value scale.
		/// </summary>
		SeriesValue,

		/// <summary>
		/// Specifies that the series represents a grouping value for charting and will be used in data mappings for various series types.
		/// </summary>
		SeriesGroup,

		/// <summary>
		/// Specifies that the series represents a title for a series.
		/// </summary>
		SeriesTitle,

		/// <summary>
		/// Specifies that the series represents open price values for financial charting and will be plotted against a category and value scale.
		/// </summary>
		OpenSeriesValue,

		/// <summary>
		/// Specifies that the series represents high price values for financial charting and will be plotted against a category and value scale.
		/// </summary>
		HighSeriesValue,

		/// <summary>
		/// Specifies that the series represents low price values for financial charting and will be plotted against a category and value scale.
		/// </summary>
		LowSeriesValue,

		/// <summary>
		/// Specifies that the series represents close price values for financial charting and will be plotted against a category and value scale.
		/// </summary>
		CloseSeriesValue,

		/// <summary>
		/// Specifies that the series represents volume values for financial charting and will be plotted against a category and value scale.
		/// </summary>
		VolumeSeriesValue,

		/// <summary>
		/// Specifies that the series represents axis label values for a category axis in financial charting, which will be plotted as a label on the axis.
		/// </summary>
		AxisLabelValue,

		/// <summary>
		/// Specifies that the series represents continuous date/time values for financial charting.
		/// </summary>
		AxisDateValue,

		/// <summary>
		/// Specifies that the series is not meant to be plotted against a scale.
		/// </summary>
		DontPlot,

		///<summary>
		/// Specifies that the series represents number of sale units of the products.
		/// </summary>
		SalesUnit,

		///<summary>
		/// Specifies that the series represents cost of products.
		/// </summary>
		SalesFixedCost,

		///<summary>
		/// Specifies that the series represents variable cost per unit.
		/// </summary>
		SalesVariableCost,

		///<summary>
		/// Specifies that the series represents total cost of all units sold.
		/// </summary>
		SalesTotalCost,

		///<summary>
		/// Specifies that the series represents total revenue earned by selling products.
		/// </summary>
		SalesRevenue,

		///<summary>
		/// Specifies that the series represents marginal profit per unit, which is the difference between variable cost and average price per unit.
		/// </summary>
		SalesMarginalProfit,

		/// <summary>
		/// Specifies that the series represents input used for generating data.
		/// </summary>
		GenerationInput
	}
}
