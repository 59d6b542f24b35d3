namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the <see cref="XamMap.SelectionChanged"/> event.
	/// </summary>
	public delegate void MapSelectionChangedEventHandler(object sender, MapSelectionChangedEventArgs e);
}
