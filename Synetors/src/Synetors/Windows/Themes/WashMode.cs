namespace Synetors.Windows.Themes
{
	/// <summary>
	/// How <see cref="ResourceWasher"/> recolours a colour by the wash colour.
	/// </summary>
	public enum WashMode
	{
		/// <summary>
		/// Each channel is soft-light blended with the wash colour, so lights and darks keep their contrast.
		/// </summary>
		SoftLightBlend,

		/// <summary>
		/// The colour takes the wash colour's hue and saturation and keeps its own lightness.
		/// </summary>
		HueSaturationReplacement,
	}
}
