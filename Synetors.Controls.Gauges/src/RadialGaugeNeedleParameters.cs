using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Provides parameters used for drawing a RadialGaugeNeedle.
	/// </summary>
	[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class RadialGaugeNeedleParameters
	{
		#region Members

		/// <summary>
		/// Units in range of GaugeRadius of how far the needle should be at the radial base
		/// </summary>
		public double MinExtent;

		/// <summary>
		/// Units in range of GaugeRadius of how far the needle should be at the radial tip.
		/// </summary>
		public double MaxExtent;

		/// <summary>
		/// Units in range of GaugeRadius of how wide the needle should be at the radial base.
		/// </summary>
		public double MinWidth;

		/// <summary>
		/// Units in range of GaugeRadius of how wide the needle should be at the radial tip.
		/// </summary>
		public double MaxWidth;

		/// <summary>
		/// Gets or sets units in range of GaugeRadius of how wide the needle should be at the radial base feature (if drawn).
		/// </summary>
		public double BaseFeatureWidth;

		/// <summary>
		/// Units in range of GaugeRadius of where the base feature should be positioned.
		/// </summary>
		public double BaseFeatureExtent;

		/// <summary>
		/// Gets or sets the units in range of GaugeRadius of how wide the needle should be at the radial point feature (if drawn).
		/// </summary>
		public double PointFeatureWidth;

		/// <summary>
		/// Gets or sets the units in range of GaugeRadius of where the point feature should be positioned.
		/// </summary>
		public double PointFeatureExtent;

		/// <summary>
		/// Gets or sets the feature point extent.
		/// </summary>
		public double FeaturePointExtent;

		/// <summary>
		/// Gets or sets the shape of the needle to draw.
		/// </summary>
		public RadialGaugeNeedleShape NeedleShape;

		/// <summary>
		/// Gets or sets the shape of the cap to draw.
		/// </summary>
		public RadialGaugePivotShape CapShape;

		/// <summary>
		/// Gets or sets the range of the GaugeRadius for the cap to draw
		/// </summary>
		public double CapWidth;

		/// <summary>
		/// Gets or sets the fill for the cap.
		/// </summary>
		public Brush CapFill;

		/// <summary>
		/// Gets or sets the outline brush for the needle cap.
		/// </summary>
		public Brush CapOutline;

		/// <summary>
		/// Gets or sets the outline thickness of the needle cap.
		/// </summary>
		public double CapStrokeThickness;

		/// <summary>
		/// Gets or sets the brush of the needle.
		/// </summary>
		public Brush NeedleBrush;

		/// <summary>
		/// Gets or sets the outline brush of the needle.
		/// </summary>
		public Brush NeedleOutline;

		/// <summary>
		/// Gets or sets the outline thickness of the needle.
		/// </summary>
		public double NeedleStrokeThickness;

		/// <summary>
		/// Gets or sets the position of the cap in range of the GaugeRadius.
		/// </summary>
		public double CapPos;

		/// <summary>
		/// Gets or sets the range of the GaugeRadius for the inner cap cutout.
		/// </summary>
		public double CapInnerWidth;
		#endregion


		internal RadialGaugeNeedleParameters Clone()
		{
			// FeaturePointExtent is copied along with the other members.
			return new RadialGaugeNeedleParameters
			{
				MinExtent = this.MinExtent,
				MaxExtent = this.MaxExtent,
				MinWidth = this.MinWidth,
				MaxWidth = this.MaxWidth,
				BaseFeatureWidth = this.BaseFeatureWidth,
				BaseFeatureExtent = this.BaseFeatureExtent,
				PointFeatureWidth = this.PointFeatureWidth,
				PointFeatureExtent = this.PointFeatureExtent,
				FeaturePointExtent = this.FeaturePointExtent,
				NeedleShape = this.NeedleShape,
				CapShape = this.CapShape,
				CapWidth = this.CapWidth,
				CapFill = this.CapFill,
				CapOutline = this.CapOutline,
				CapStrokeThickness = this.CapStrokeThickness,
				NeedleBrush = this.NeedleBrush,
				NeedleOutline = this.NeedleOutline,
				NeedleStrokeThickness = this.NeedleStrokeThickness,
				CapPos = this.CapPos,
				CapInnerWidth = this.CapInnerWidth
			};
		}
	}
}
