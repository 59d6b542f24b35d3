namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that handles the <see cref="XamMap.MapLayerCollectionChanged"/> event.
	/// </summary>
	public delegate void MapLayersChangedEventHandler(object sender, MapLayersChangedEventArgs e);
}
