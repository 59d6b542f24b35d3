using Synetors.Controls.Interactions.Primitives;
using System.Windows;
using System.Windows.Media;
using Synetors.Shared;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines the event data for the callout's style updating event.
	/// </summary>
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.DontHideAttribute]
	[System.Runtime.CompilerServices.JAVADontHideAttribute]
	[System.Runtime.CompilerServices.KotlinWidgetAttribute]
	[System.Runtime.CompilerServices.SwiftWidgetAttribute]
	public class CalloutStyleUpdatingEventArgs
	{
		/// <summary>
		/// Gets the X axis label value.
		/// </summary>
		public object XValue { get; internal set; }

		/// <summary>
		/// Gets the Y axis label value. 
		/// </summary>
		public object YValue { get; internal set; }

		/// <summary>
		/// Gets the item to which label belongs.
		/// </summary>
		public object Item { get; internal set; }

		/// <summary>
		/// Gets the series to which label belongs.
		/// </summary>
		public Series Series { get; set; }

		/// <summary>
		/// Gets or sets the background to use in the label. This will be rendered as a rectangle or, if the radius is provided, a rounded rectangle.
		/// </summary>
		public Brush Background { get; set; }

		/// <summary>
		/// Gets or sets the text color to use for the label.
		/// </summary>
		public Brush Foreground { get; set; }

		/// <summary>
		/// Gets or sets the outline color to use for the label.
		/// </summary>
		public Brush Outline { get; set; }

		/// <summary>
		/// Gets or sets the leader line color to use for the label.
		/// </summary>
		public Brush LeaderBrush { get; set; }

		/// <summary>
		/// Gets or sets the stroke thickness in pixels of the outline and leader lines.
		/// </summary>
		public double StrokeThickness { get; set; }


		/// <summary>
		/// Gets or sets the background of the callout badge.
		/// </summary>
		public Brush BadgeBackground { get; set; }

		/// <summary>
		/// Gets or sets the outline of the callout badge..
		/// </summary>
		public Brush BadgeOutline { get; set; }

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
		/// Gets or sets if the badge is visible.
		/// </summary>
		public bool BadgeVisible { get; set; }

		/// <summary>
		/// Gets or sets the gap between the callout label and badge.
		/// </summary>
		public double BadgeGap { get; set; }

		/// <summary>
		/// Gets or sets the image for the callout badge.
		/// </summary>
		public string BadgeImage { get; set; }

		/// <summary>
		/// Gets or sets the corner radius for the callout badge.
		/// </summary>
		public double BadgeCorner { get; internal set; }

		/// <summary>
		/// Gets or sets the corner radius for the callout background rectangle.
		/// </summary>
		public double BackgroundCorner { get; internal set; }

		/// <summary>
		/// Gets or sets the padding that will be used between the Background and inside text on the left side.
        /// Defaults to CalloutLayer.BackgroundPaddingLeft.
		/// </summary>
		public double BacgkroundPaddingLeft { get; internal set; }

		/// <summary>
		/// Gets or sets the padding that will be used between the Background and inside text on the top side.
		/// Defaults to CalloutLayer.BackgroundPaddingTop.
		/// </summary>
		public double BacgkroundPaddingTop { get; internal set; }

		/// <summary>
		/// Gets or sets the padding that will be used between the Background and inside text on the right side.
		/// Defaults to CalloutLayer.BackgroundPaddingRight.
		/// </summary>
		public double BacgkroundPaddingRight { get; internal set; }

		/// <summary>
		/// Gets or sets the padding that will be used between the Background and inside text on the bottom side.
		/// Defaults to CalloutLayer.BackgroundPaddingBottom.
		/// </summary>
		public double BacgkroundPaddingBottom { get; internal set; }

        /// <summary>
        /// Kept internal, so handlers never see the user annotation context. Series, the brushes
        /// and the badge sizing values can be set by a handler. The corner and padding values have
        /// internal setters, so a handler can read them but only this assembly assigns them.
        /// </summary>
        internal object UserAnnotationDataContext { get; set; }
	}
}
