namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the world rect changed event.
	/// </summary>
	public delegate void MapWorldRectChangedEventHandler(object sender, MapWorldRectChangedEventArgs e);
}
