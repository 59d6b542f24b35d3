using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Describes the series type of series
	/// </summary>
	[DontHide]
	[SwiftWidget]
	[KotlinWidget]
	[TSWidget]
	public enum DataSeriesType
	{
		/// <summary>
		/// Specifies a line series.
		/// </summary>
		Line,

		/// <summary>
		/// Specifies a column series.
		/// </summary>
		Column,

		/// <summary>
		/// Specifies an area series.
		/// </summary>
		Area,

		/// <summary>
		/// Specifies a bar series.
		/// </summary>
		Bar,

		/// <summary>
		/// Specifies a step line series.
		/// </summary>
		StepLine,

		/// <summary>
		/// Specifies a step area series.
		/// </summary>
		StepArea,

		/// <summary>
		/// Specifies a spline line series.
		/// </summary>
		Spline,

		/// <summary>
		/// Specifies a spline area series.
		/// </summary>
		SplineArea,

		/// <summary>
		/// Specifies a waterfall series.
		/// </summary>
		Waterfall,

		/// <summary>
		/// Specifies a stacked series.
		/// </summary>
		Stacked,

		/// <summary>
		/// Specifies a point series.
		/// </summary>
		Point,

		/// <summary>
		/// Specifies a scatter point series.
		/// </summary>
		ScatterPoint,

		/// <summary>
		/// Specifies a scatter line series.
		/// </summary>
		ScatterLine,

		/// <summary>
		/// Specifies a scatter spline series.
		/// </summary>
		ScatterSpline,

		/// <summary>
		/// Specifies a scatter area series.
		/// </summary>
		ScatterArea,

		/// <summary>
		/// Specifies a scatter contour series.
		/// </summary>
		ScatterContour,

		/// <summary>
		/// Specifies a scatter high density series.
		/// </summary>
		ScatterHighDensity,

		/// <summary>
		/// Specifies a scatter bubble series.
		/// </summary>
		ScatterBubble,

		/// <summary>
		/// Specifies a scatter polygon series.
		/// </summary>
		ScatterPolygon,

		/// <summary>
		/// Specifies a scatter polyline series.
		/// </summary>
		ScatterPolyline,

		/// <summary>
		/// Specifies a financial price series.
		/// </summary>
		FinancialPrice,

		/// <summary>
		/// Specifies a financial indicator series.
		/// </summary>
		FinancialIndicator,

		/// <summary>
		/// Specifies a financial overlay series.
		/// </summary>
		FinancialOverlay,

		/// <summary>
		/// Specifies a value overlay series.
		/// </summary>
		ValueOverlay,

		/// <summary>
		/// Specifies an unknown series type.
		/// </summary>
		Unknown,

		/// <summary>
		/// Specifies a tooltip series.
		/// </summary>
		ItemToolTipLayer,

		/// <summary>
		/// Specifies a category tooltip series.
		/// </summary>
		CategoryToolTipLayer,

		/// <summary>
		/// Specifies a crosshair series.
		/// </summary>
		CrosshairLayer,

		/// <summary>
		/// Specifies a callout series.
		/// </summary>
		CalloutLayer,

		/// <summary>
		/// Specifies a final value series.
		/// </summary>
		FinalValueLayer,

		/// <summary>
		/// Specifies a static category highlight series.
		/// </summary>
		CategoryHighlightLayer,

		/// <summary>
		/// Specifies a static category item highlight series.
		/// </summary>
		CategoryItemHighlightLayer,

		/// <summary>
		/// Specifies a tooltip of any type series.
		/// </summary>
		DataToolTipLayer,

		/// <summary>
		/// Specifies a value layer of any type series.
		/// </summary>
		ValueLayer,

		/// <summary>
		/// Specifies a trend line layer series.
		/// </summary>
		TrendLineLayer,

		/// <summary>
		/// Specifies a pie series.
		/// </summary>
		Pie,

		/// <summary>
		/// Specifies a radial line series.
		/// </summary>
		RadialLine,

		/// <summary>
		/// Specifies a radial gauge series.
		/// </summary>
		RadialGauge,

		/// <summary>
		/// Specifies a linear gauge series.
		/// </summary>
		LinearGauge,

		/// <summary>
		/// Specifies a geographic scatter series.
		/// </summary>
		GeographicScatter,

		/// <summary>
		/// Specifies a geographic polyline series.
		/// </summary>
		GeographicPolyline,

		/// <summary>
		/// Specifies a geographic scatter area series.
		/// </summary>
		GeographicScatterArea,

		/// <summary>
		/// Specifies a geographic contour series.
		/// </summary>
		GeographicContour,

		/// <summary>
		/// Specifies a geographic high density series.
		/// </summary>
		GeographicHighDensity,

		/// <summary>
		/// Specifies a geographic bubble series.
		/// </summary>
		GeographicBubble,

		/// <summary>
		/// Specifies a geographic polygon series.
		/// </summary>
		GeographicPolygon,

		/// <summary>
		/// Specifies a geographic heat series.
		/// </summary>
		GeographicHeat,

		/// <summary>
		/// Specifies a tooltip of user defined annotation series.
		/// </summary>
		UserAnnotationToolTipLayer
	}
}
