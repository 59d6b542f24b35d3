namespace Synetors.Controls.Maps
{
	/// <summary>
	/// An enumeration of modes that will be used to animate the WindowRect
	/// when the API <see cref="XamMap.AnimateWindowRect"/> is called.
	/// </summary>
	public enum MapWindowAnimationMode
	{
		/// <summary>
		/// The Map will not be animated.
		/// </summary>
		None = 0,

		/// <summary>
		/// The Map will be animated based on linear interpolation.
		/// </summary>
		Linear,

		/// <summary>
		/// The Map will be animated based on logarithmic interpolation.
		/// </summary>
		Logarithmic,

		/// <summary>
		/// The Map will be animated based on trigonometric interpolation.
		/// </summary>
		Trigonometric
	}
}
