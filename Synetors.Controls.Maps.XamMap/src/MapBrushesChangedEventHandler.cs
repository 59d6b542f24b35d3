namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the <see cref="MapElement.BrushesChanged"/> event.
	/// </summary>
	public delegate void MapBrushesChangedEventHandler(object sender, MapBrushesChangedEventArgs e);
}
