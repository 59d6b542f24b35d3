using Synetors.Shared;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Defines the information for creating a <see cref="CalloutLayer"/> PointAnnotation.
    /// </summary>
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
    public class CalloutBadgeInfo
    {
        /// <summary>
        /// Gets or sets the thickness of the callout badge outline.
        /// </summary>
        public double BadgeThickness { get; set; }

		/// <summary>
		/// Gets or sets the width of the callout badge.
		/// </summary>
		public double BadgeWidth { get; set; }

		/// <summary>
		/// Gets or sets the height of the callout badge.
		/// </summary>
		public double BadgeHeight { get; set; }

		/// <summary>
		/// Gets or sets whether the badge is visible.
		/// </summary>
		public bool BadgeVisible { get; set; }

		/// <summary>
		/// Gets or sets the gap between the callout label and badge.
		/// </summary>
		public double BadgeGap { get; set; }

		/// <summary>
		/// Gets or sets the corner radius for the callout badge.
		/// </summary>
		public double BadgeCorner { get; set; }

		/// <summary>
		/// Gets or sets the image for the callout badge.
		/// </summary>
		public string BadgeImage { get; set; }
    }
}
