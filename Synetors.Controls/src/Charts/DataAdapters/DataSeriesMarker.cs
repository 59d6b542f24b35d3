using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Describes the kind of markers drawn for a series. Automatic leaves the choice to the chart,
	/// None draws no markers, Hidden means markers never show, and Smart shows or hides them
	/// depending on the resolution of the data relative to the plot area.
	/// </summary>
	[DontHide]
	[TSWidget]
	public enum DataSeriesMarker
	{
		/// <summary>
		/// Specifies that the series markers will be automatically selected by the chart.
		/// </summary>
		Automatic,

		/// <summary>
		/// Specifies that the series has no markers.
		/// </summary>
		None,

		/// <summary>
		/// Specifies that the series has circle markers.
		/// </summary>
		Circle,

		/// <summary>
		/// Specifies that the series has triangle markers.
		/// </summary>
		Triangle,

		/// <summary>
		/// Specifies that the series has pyramid markers.
		/// </summary>
		Pyramid,

		/// <summary>
		/// Specifies that the series has square markers.
		/// </summary>
		Square,

		/// <summary>
		/// Specifies that the series has diamond markers.
		/// </summary>
		Diamond,

		/// <summary>
		/// Specifies that the series has pentagon markers.
		/// </summary>
		Pentagon,

		/// <summary>
		/// Specifies that the series has hexagon markers.
		/// </summary>
		Hexagon,

		/// <summary>
		/// Specifies that the series has star 4 markers.
		/// </summary>
		Tetragram,

		/// <summary>
		/// Specifies that the series has star 5 markers.
		/// </summary>
		Pentagram,

		/// <summary>
		/// Specifies that the series has star 6 markers.
		/// </summary>
		Hexagram,

		/// <summary>
		/// Specifies that the series has checkmark markers.
		/// </summary>
		Checkmark,

		/// <summary>
		/// Specifies that the series has markers that will never show.
		/// </summary>
		Hidden,

		/// <summary>
		/// Specifies that the series has markers that will automatically show/hide depending on the resolution of the data relative to available plot area.
		/// </summary>
        Smart
	}
}
