namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Specifies how an individual Node is rendered on-screen. This is an internal enum.
	/// </summary>
	internal enum TreemapNodeDisplayMode
	{
		/// <summary>
		/// The Node will be represented onscreen with a full UIElement
		/// </summary>
		UIElement,

		/// <summary>
		/// The Node will be represented with a small rendered bitmap image
		/// </summary>
		Image,

		/// <summary>
		/// The Node will not be represnted onscreen, because it will be too small to see.
		/// </summary>
		TooSmall,

		/// <summary>
		/// The Node will not be represented onscreen because it is nested too deeply
		/// </summary>
		TooDeep
	}
}
