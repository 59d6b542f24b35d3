namespace Synetors.Controls.Charts
{
	// Summary:
	//     defines the object that indicates the location and scale of the tile
	public interface ITileZoomTileInfo
	{
		// Summary:
		//     gets or sets the zoom level of the tile.
		int ZoomLevel { get; set; }
		// Summary:
		//     the X coordinate representing the location (in tile units). Not pixels.
		int XPosition { get; set; }
		// Summary:
		//     the Y coordinate representing the location (in tile units). Not pixels.
		int YPosition { get; set; }

		// Summary:
		//     help function for debugging
		[System.Runtime.CompilerServices.NonNullableMember]
		[System.Runtime.CompilerServices.KotlinClientName("stringValue")]
		string ToString();
	}
}
