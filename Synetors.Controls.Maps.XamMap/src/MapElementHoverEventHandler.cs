namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the <see cref="MapElement.HoverChanged"/> event.
	/// </summary>
	public delegate void MapElementHoverEventHandler(object sender, MapElementHoverEventArgs e);
}
