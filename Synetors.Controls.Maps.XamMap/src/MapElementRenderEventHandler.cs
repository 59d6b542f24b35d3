namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the map element render event.
	/// </summary>
	public delegate void MapElementRenderEventHandler(object sender, MapElementRenderEventArgs e);
}
