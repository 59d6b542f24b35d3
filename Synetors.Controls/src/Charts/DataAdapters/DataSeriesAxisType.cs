using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Describes the kind of scale a series is meant to be plotted against.
	/// </summary>
	[DontHide]
	[TSWidget]
	public enum DataSeriesAxisType
	{
		/// <summary>
		/// Specifies that the series represents category values.
		/// </summary>
		Category,

		/// <summary>
		/// Specifies that the series represents linear numeric values
		/// </summary>
		Linear,

		/// <summary>
		/// Specifies that the series represents logarithmic numeric values.
		/// </summary>
		Logarithmic,

		/// <summary>
		/// Specifies that the series represents date/time values that are spaced continuously.
		/// </summary>
		ContinuousDateTime,

		/// <summary>
		/// Specifies that the series represents date/time values that are not spaced continuously.
		/// </summary>
		DiscreteDateTime,
    
		/// <summary>
		/// Specifies that the series represents angles in circular scale values.
		/// </summary>
		CategoryAngle,

		/// <summary>
		/// Specifies that the series represents angles in proportional circular scale values.
		/// </summary>
		ProportionalCategoryAngle,

		/// <summary>
		/// Specifies that the series represents radii in circular scale values.
		/// </summary>
		RadialLinear,

		/// <summary>
		/// Specifies that the series represents radii in logarithmic circular scale values.
		/// </summary>
		RadialLogarithmic,

		/// <summary>
		/// Specifies that the series is not meant to be plotted against a scale.
		/// </summary>
		NotApplicable
	}
}
