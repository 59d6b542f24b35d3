namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles mouse move events on <see cref="XamMap"/>.
	/// </summary>
	public delegate void MapMouseEventHandler(object sender, MapMouseEventArgs e);
}
