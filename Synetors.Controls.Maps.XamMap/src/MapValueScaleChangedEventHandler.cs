namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the ValueScaleChanged event.
	/// </summary>
	public delegate void MapValueScaleChangedEventHandler(object sender, MapValueScaleChangedEventArgs e);
}
