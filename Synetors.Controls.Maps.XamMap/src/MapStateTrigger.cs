namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Specifies The values used as Storyboard triggers when the storyboards run.
	/// </summary>
	internal enum MapStateTrigger
	{
		// shape
		Element_MouseEnter,
		/// <summary>
		/// Element triggers come first and map-wide triggers follow, with Tick last; the integer
		/// values depend on this order.
		/// </summary>
		Element_MouseLeftButtonDown,
		Element_MouseMove,
		Element_MouseLeave,
		Element_MouseLeftButtonUp,
		Element_GotFocus,
		Element_LostFocus,
		Element_LostMouseCapture,

		// map
		MouseLeftButtonDown,
		MouseMove,
		MouseLeftButtonUp,
		MouseEnter,
		MouseLeave,
		MouseWheel,
		KeyDown,
		KeyUp,

		Tick
	}
}
