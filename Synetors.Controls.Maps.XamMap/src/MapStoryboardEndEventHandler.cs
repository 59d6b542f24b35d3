namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Represents the method that hands a notification that the current map storyboard is about to end.
	/// </summary>
	internal delegate void MapStoryboardEndEventHandler(object sender, MapStoryboardEndEventArgs e);
}
