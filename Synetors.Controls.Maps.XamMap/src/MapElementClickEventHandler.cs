namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the <see cref="MapElement.Click"/> event.
	/// </summary>
	public delegate void MapElementClickEventHandler(object sender, MapElementClickEventArgs e);
}
