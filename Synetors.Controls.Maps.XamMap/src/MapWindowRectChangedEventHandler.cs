namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the window rect changed event.
	/// </summary>
	public delegate void MapWindowRectChangedEventHandler(object sender, MapWindowRectChangedEventArgs e);
}
