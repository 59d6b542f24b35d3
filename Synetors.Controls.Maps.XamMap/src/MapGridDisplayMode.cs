namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Describes the display mode of the map grid.
	/// </summary>
	public enum MapGridDisplayMode
	{
		/// <summary>
		/// Default value. The grid will not be displayed.
		/// </summary>
		None,

		/// <summary>
		/// Specifies that the grid will be displayed in front of all map layers.
		/// </summary>
		Front,

		/// <summary>
		/// Specifies that the grid will be displayed behind all map layers.
		/// </summary>
		Back
	}
}
