namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Specifies the map symbol to render.
	/// </summary>
	public enum MapSymbolType
	{
		/// <summary>
		/// No symbol visual will be rendered.
		/// </summary>
		None,

		/// <summary>
		/// A geometric sphere.
		/// </summary>
		Bubble,

		/// <summary>
		/// A geometric pyramid.
		/// </summary>
		Pyramid,

		/// <summary>
		/// A geometric triangle.
		/// </summary>
		Triangle,

		/// <summary>
		/// A geometric square.
		/// </summary>
		Square,

		/// <summary>
		/// A geometric diamond.
		/// </summary>
		Diamond,

		/// <summary>
		/// A geometric pentagon.
		/// </summary>
		Pentagon,

		/// <summary>
		/// A geometric hexagon.
		/// </summary>
		Hexagon,

		/// <summary>
		/// A geometric tetragram.
		/// </summary>
		Tetragram,

		/// <summary>
		/// A geometric pentagram.
		/// </summary>
		Pentagram,

		/// <summary> 
		/// A geometric star.
		/// </summary>
		Star,

		/// <summary> 
		/// A geometric tube with a rounded, ball like end. This shape looks like a thermometer.
		/// </summary>
		Thermometer,

		/// <summary> 
		/// A geometric hourglass. This shape looks like an hourglass.
		/// </summary>
		Hourglass,

		/// <summary> 
		/// A geometric tube. This shape is a cylinder.
		/// </summary>
		Tube,

		/// <summary> 
		/// A geometric raindrop. This shape looks like a raindrop can be used as a pin type marker.
		/// </summary>
		Raindrop,

		/// <summary> 
		/// A geometric smiley, or face. This shape looks like a smiley face with eyes and a mouth.
		/// </summary>
		Smiley
	}
}
