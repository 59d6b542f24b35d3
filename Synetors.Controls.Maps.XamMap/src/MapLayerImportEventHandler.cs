namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method to handle MapLayer import events
	/// </summary>
	public delegate void MapLayerImportEventHandler(object sender, MapLayerImportEventArgs e);
}
