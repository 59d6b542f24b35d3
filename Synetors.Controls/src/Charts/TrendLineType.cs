namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Describes the kind of trend line drawn for a series.
	/// </summary>
    [System.Runtime.CompilerServices.JAVADontHideAttribute]
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.DartWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    [System.Runtime.CompilerServices.HybridJavaWidgetAttribute]
	public enum TrendLineType
	{
		/// <summary>
		/// No trend line.
		/// </summary>
		None,

		/// <summary>
		/// Linear fit.
		/// </summary>
		LinearFit,

		/// <summary>
		/// Quadratic polynomial fit.
		/// </summary>
		QuadraticFit,

		/// <summary>
		/// Cubic polynomial fit.
		/// </summary>
		CubicFit,

		/// <summary>
		/// Quartic polynomial fit.
		/// </summary>
		QuarticFit,

		/// <summary>
		/// Quintic polynomial fit.
		/// </summary>
		QuinticFit,

		/// <summary>
		/// Logarithmic fit.
		/// </summary>
		LogarithmicFit,

		/// <summary>
		/// Exponential fit.
		/// </summary>
		ExponentialFit,

		/// <summary>
		/// Power law fit.
		/// </summary>
		PowerLawFit,

		/// <summary>
		/// Simple moving average.
		/// </summary>
		SimpleAverage,

		/// <summary>
		/// Exponential moving average.
		/// </summary>
		ExponentialAverage,

		/// <summary>
		/// Modified moving average.
		/// </summary>
		ModifiedAverage,

		/// <summary>
		/// Cumulative moving average.
		/// </summary>
		CumulativeAverage,

		/// <summary>
		/// Weighted moving average.
		/// </summary>
		WeightedAverage
	}
}
