namespace Synetors.Controls.Gauges
{
	/// <summary>
	/// Set of needle parameters that are pre computed for the frame.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class RadialGaugeNeedleParameters
	{

		/// <summary>
		/// Min extent of the needle.
		/// </summary>
		public double MinExtent;

		/// <summary>
		/// Max extent of the needle.
		/// </summary>
		public double MaxExtent;

		/// <summary>
		/// Min width of the needle.
		/// </summary>
		public double MinWidth;

		/// <summary>
		/// Max width of the needle.
		/// </summary>
		public double MaxWidth;

		/// <summary>
		/// Width of the bulb.
		/// </summary>
		public double BaseFeatureWidth;

		/// <summary>
		/// Extent of the bulb.
		/// </summary>
		public double BaseFeatureExtent;

		/// <summary>
		/// Width of the point bulb.
		/// </summary>
		public double PointFeatureWidth;

		/// <summary>
		/// Points extent of the point bulb.
		/// </summary>
		public double PointFeatureExtent;

		/// <summary>
		/// Point extent of the needle.
		/// </summary>
		public double FeaturePointExtent;

		/// <summary>
		/// Shape of the needle.
		/// </summary>
		public Synetors.Controls.Gauges.RadialGaugeNeedleShape NeedleShape;

		/// <summary>
		/// Shape of the pivot cap.
		/// </summary>
		public Synetors.Controls.Gauges.RadialGaugePivotShape CapShape;

		/// <summary>
		/// Width of the pivot cap.
		/// </summary>
		public double CapWidth;

		/// <summary>
		/// Brush of the pivot cap.
		/// </summary>
		public System.Windows.Media.Brush CapFill;

		/// <summary>
		/// Stroke of the pivot cap.
		/// </summary>
		public System.Windows.Media.Brush CapOutline;

		/// <summary>
		/// Stroke thickness of the pivot cap.
		/// </summary>
		public double CapStrokeThickness;

		/// <summary>
		/// Brush of the needle.
		/// </summary>
		public System.Windows.Media.Brush NeedleBrush;

		/// <summary>
		/// Stroke of the needle.
		/// </summary>
		public System.Windows.Media.Brush NeedleOutline;

		/// <summary>
		/// Stroke thickness of the needle.
		/// </summary>
		public double NeedleStrokeThickness;

		/// <summary>
		/// Extent of the pivot cap.
		/// </summary>
		public double CapPos;

		/// <summary>
		/// Inner hole width of the cap.
		/// </summary>
		public double CapInnerWidth;

		/// <summary>
		/// Shallow copy; the brushes are shared rather than duplicated.
		/// </summary>
		internal RadialGaugeNeedleParameters Clone()
		{
			return new RadialGaugeNeedleParameters() { 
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
