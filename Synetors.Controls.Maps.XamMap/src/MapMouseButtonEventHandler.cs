namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles mouse button events on <see cref="XamMap"/>.
	/// </summary>
	public delegate void MapMouseButtonEventHandler(object sender, MapMouseButtonEventArgs e);
}
