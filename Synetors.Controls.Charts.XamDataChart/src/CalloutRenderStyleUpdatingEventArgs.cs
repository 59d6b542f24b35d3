using Synetors.Controls.Interactions.Primitives;
using System.Windows;
using System.Windows.Media;
using Synetors.Shared;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Defines the event data for the Callout's label style updating.
	/// </summary>
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	[System.Runtime.CompilerServices.JAVADontHideAttribute]
	[System.Runtime.CompilerServices.KotlinWidgetAttribute]
	[System.Runtime.CompilerServices.SwiftWidgetAttribute]
	public class CalloutRenderStyleUpdatingEventArgs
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
		///The callout label position X coordinate.
		/// </summary>
		public double LabelPositionX { get; internal set; }

		/// <summary>
		///The callout label position Y coordinate. 
		/// </summary>
		public double LabelPositionY { get; internal set; }

		/// <summary>
		///The callout target position X coordinate.
		/// </summary>
		public double TargetPositionX { get; internal set; }

		/// <summary>
		///The callout target position Y coordinate. 
		/// </summary>
		public double TargetPositionY { get; internal set; }

		/// <summary>
		///The callout target position width. 
		/// </summary>
		public double Width{ get; internal set; }

		/// <summary>
		///The callout target position height. 
		/// </summary>
		public double Height { get; internal set; }

		/// <summary>
		///The callout TargetplacementPosition. 
		/// </summary>
		public CalloutPlacementPositions ActualPosition { get; internal set; }

		/// <summary>
		/// Gets the item to which label belongs.
		/// </summary>
		public object Item { get; internal set; }

		/// <summary>
		/// Gets the series to which label belongs.
		/// </summary>
		public Series Series { get; internal set; }

		/// <summary>
		/// Gets or sets the background to use in the label. This will be rendered as a rectangle or, if the radius is provided, a rounded rectangle.
		/// </summary>
		public Brush Background { get; set; }

		/// <summary>
		/// Gets or sets the corner radius for the callout background rectangle.
		/// </summary>
		public double BackgroundCorner { get; set; }

		/// <summary>
		/// Gets or sets the text color to use for the label.
		/// </summary>
		public Brush TextColor { get; set; }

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
		/// Gets or sets the image for the callout badge.
		/// </summary>
		public string BadgeImage { get; set; }

        /// <summary>
        /// Kept internal, so event handlers never see this context object. The data values above
        /// have internal setters, so only this assembly fills them in. The style values below have
        /// public setters, so a handler can read and change them.
        /// </summary>
        internal object DataContext { get; set; }
	}
}
