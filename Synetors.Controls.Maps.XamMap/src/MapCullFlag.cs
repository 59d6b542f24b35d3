namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Members run from fully hidden to fully shown without clipping.
	/// </summary>
	internal enum MapCullFlag
	{
        Culled, // element cannot be seen because it is outside of the map's window rectangle.
        Clipped, // element is partially visible, needs clipping region
        Visible // element has no clipping region
	}
}
