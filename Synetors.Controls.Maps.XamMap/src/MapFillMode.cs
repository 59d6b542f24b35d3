using System;
using System.Linq;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Chloropleth shares Choropleth's value, so both names compare equal and a switch cannot list
	/// both. Only RandomInterpolate and Choropleth take the item value into account or calculate
	/// it; the other modes overwrite it with the shape fill.
	/// </summary>
	public enum MapFillMode
	{
		// The shape fill brush is taken from the FillBrush property.
		// The map item value will be overridden to be the same as the shape fill.
		None,

		// The shape fill brush is taken randomly from the FillBrushes collection.
		// The map item value will be overridden to be the same as the shape fill.
		RandomSelect,

		// The shape fill brush is taken randomly from the FillBrushes collection
		// (using linear interpolation to blend between brushes) and used to calculate a map item value.
		// This value might be used for anything from making the map a kind of randomized choropleth map to
		// letting the user figure out which brush they like best.
		RandomInterpolate,

		// The shape fill brush is based on the map item value and the FillBrushes collection.
		Choropleth,

		//Typo - Obsolete
		[Obsolete("Please use Choropleth instead.")]
        Chloropleth = Choropleth
	};
}
