namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the map rect changed event.
	/// </summary>
	public delegate void MapRectChangedEventHandler(object sender, MapRectChangedEventArgs e);
}
