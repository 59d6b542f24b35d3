using Synetors;
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;

namespace Synetors.Controls.Charts.VisualData
{
	/// <summary>
	///		Represents <see cref="FunnelSliceView"/> in a serialized form. It contains all places and sizes needed
	///		to reconstruct the visual aspect of the FunnelSlice.
	/// </summary>
	[DontObfuscate]
	public class FunnelSliceVisualData
	{
		#region Constructors

		/// <summary>
		///		Initializes new instance of the <see cref="FunnelSliceVisualData"/> class.
		/// </summary>
		public FunnelSliceVisualData()
		{
			// Defaults keep Serialize and ScaleByViewport from meeting null appearance, points or
			// label bounds on a fresh instance; OuterLabelAppearance and the label positions start
			// null and are skipped when serializing.
			Appearance = new PrimitiveAppearanceData();
			SlicePoints = new PointData[0];
			InnerLabelAppearance = new LabelAppearanceData();
			// Rect.Empty has infinite size, so bounds that were never set scale to non-finite
			// numbers rather than zero.
			OuterLabelBounds = RectData.FromRect(Rect.Empty);
			InnerLabelBounds = RectData.FromRect(Rect.Empty);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets if the slice is selected.
		/// </summary>
		public bool IsSelected { get; set; }

		/// <summary>
		/// Gets or sets index of the slice.
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// Gets or sets top Y value of the slice.
		/// </summary>
		public double Top { get; set; }

		/// <summary>
		/// Gets or sets bottom Y value of the slice.
		/// </summary>
		public double Bottom { get; set; }

		/// <summary>
		/// Gets or sets point that represents the central point of the slice.
		/// </summary>
		public PointData SliceCenterPoint { get; set; }

		/// <summary>
		/// Gets or sets point that represents the upper right corner of the slice.
		/// </summary>
		public PointData UpperRight { get; set; }

		/// <summary>
		/// Gets or sets point that represents the lower right corner of the slice.
		/// </summary>
		public PointData LowerRight { get; set; }

		/// <summary>
		/// Gets or sets point that represents the upper left corner of the slice.
		/// </summary>
		public PointData UpperLeft { get; set; }

		/// <summary>
		/// Gets or sets point that represents the lower left corner of the slice.
		/// </summary>
		public PointData LowerLeft { get; set; }

		/// <summary>
		/// Gets or sets height of the slice.
		/// </summary>
		public double Height { get; set; }

		/// <summary>
		/// Gets or sets the width of the slice upper line. 
		/// </summary>
		public double UpperWidth { get; set; }

		/// <summary>
		/// Gets or sets the width of the slice underline line. 
		/// </summary>
		public double LowerWidth { get; set; }

		/// <summary>
		/// Gets or sets inner label content of the slice.
		/// </summary>
		public string InnerLabel { get; set; }

		/// <summary>
		/// Gets or sets outer label content of the slice.
		/// </summary>
		public string OuterLabel { get; set; }

		/// <summary>
		///		Gets or sets the border brush for the slice.
		/// </summary>
		public BrushAppearanceData SliceBorderBrush { get; set; }

		/// <summary>
		///		Gets or sets the border thickness for the slice.
		/// </summary>
		public double SliceBorderThickness { get; set; }

		/// <summary>
		/// Gets or sets appearance properties of the slice.
		/// </summary>
		public PrimitiveAppearanceData Appearance { get; set; }

		/// <summary>
		/// Gets or sets appearance properties of the inner label of the slice.
		/// </summary>
		public LabelAppearanceData InnerLabelAppearance { get; set; }

		/// <summary>
		/// Gets or sets appearance properties of the outer label of the slice.
		/// </summary>
		public LabelAppearanceData OuterLabelAppearance { get; set; }

		/// <summary>
		/// Gets or sets all points of the slice.
		/// </summary>
		public PointData[] SlicePoints { get; set; }

		/// <summary>
		///		Gets or sets inner label position in the <see cref="FunnelChartVisualData"/> scale coordinates.
		/// </summary>
		public PointData InnerLabelPosition { get; set; }

		/// <summary>
		///		Gets or sets outer label position in the <see cref="FunnelChartVisualData"/> scale coordinates.
		/// </summary>
		public PointData OuterLabelPosition { get; set; }

		/// <summary>
		///		Gets or sets outer label actual size and position in the <see cref="FunnelChartVisualData"/> scale coordinates.
		/// </summary>
		public RectData OuterLabelBounds { get; set; }

		/// <summary>
		///		Gets or sets inner label actual size and position in the <see cref="FunnelChartVisualData"/> scale coordinates.
		/// </summary>
		public RectData InnerLabelBounds { get; set; }

		/// <summary>
		/// Gets or sets whether slice is visible.
		/// </summary>
		public bool IsVisibile { get; set; }

		#endregion

		#region Methods

		// Transforms coordinates from pixels to <see cref="FunnelChartVisualData"/> scale coordinates.
		public void ScaleByViewport(RectData viewport)
		{
			// Rescales every pixel value to fractions of the viewport, where 0 is the viewport's
			// left or top edge and 1 its right or bottom edge. With viewport left 100 and width
			// 400, x = 300 becomes (300 - 100) / 400 = 0.5. A zero width or height gives infinity
			// or NaN, and calling this twice rescales values that are already fractions.
			if (Appearance != null)
				Appearance.ScaleByViewport(viewport);

			if (OuterLabelBounds != null)
			{
				// Both edges are converted and the width is taken from their difference, so a rect
				// 50 wide in a 400-wide viewport ends up 0.125 wide.
				double outerLabelBoundsLeft = (OuterLabelBounds.Left - viewport.Left) / viewport.Width;
				double outerLabelBoundsright = (OuterLabelBounds.Left + OuterLabelBounds.Width - viewport.Left) / viewport.Width;
				double outerLabelBoundsTop = (OuterLabelBounds.Top - viewport.Top) / viewport.Height;
				double outerLabelBoundsBottom = (OuterLabelBounds.Top + OuterLabelBounds.Height - viewport.Top) / viewport.Height;
				OuterLabelBounds = new RectData(outerLabelBoundsLeft, outerLabelBoundsTop, outerLabelBoundsright - outerLabelBoundsLeft,
					outerLabelBoundsBottom - outerLabelBoundsTop);
			}
			
			if (OuterLabelPosition != null)
			{
				double outerLabelPositionLeft = (OuterLabelPosition.X - viewport.Left) / viewport.Width;
				double outerLabelPositionTop = (OuterLabelPosition.Y - viewport.Top) / viewport.Height;
				OuterLabelPosition = new PointData(outerLabelPositionLeft, outerLabelPositionTop);
			}

			if (InnerLabelBounds != null)
			{
				double innerLabelBoundsLeft = (InnerLabelBounds.Left - viewport.Left) / viewport.Width;
				double innerLabelBoundsright = (InnerLabelBounds.Left + InnerLabelBounds.Width - viewport.Left) / viewport.Width;
				double innerLabelBoundsTop = (InnerLabelBounds.Top - viewport.Top) / viewport.Height;
				double innerLabelBoundsBottom = (InnerLabelBounds.Top + InnerLabelBounds.Height - viewport.Top) / viewport.Height;
				InnerLabelBounds = new RectData(innerLabelBoundsLeft, innerLabelBoundsTop, innerLabelBoundsright - innerLabelBoundsLeft,
					innerLabelBoundsBottom - innerLabelBoundsTop);
			}
			
			if (InnerLabelPosition != null)
			{
				double innerLabelPositionLeft = (InnerLabelPosition.X - viewport.Left) / viewport.Width;
				double innerLabelPositionTop = (InnerLabelPosition.Y - viewport.Top) / viewport.Height;
				InnerLabelPosition = new PointData(innerLabelPositionLeft, innerLabelPositionTop);
			}

			// A new array is filled and then assigned, so the old SlicePoints array itself is
			// never changed. SlicePoints must not be null here, although Serialize tolerates null.
			PointData[] SlicesPointsScaled = new PointData[SlicePoints.Length];
			int idx = 0;
			foreach (PointData s in SlicePoints)
			{
				double x = (s.X - viewport.Left) / viewport.Width;
				double y = (s.Y - viewport.Top) / viewport.Height;

				SlicesPointsScaled[idx] = new PointData(x, y);
				idx++;
			}

			SlicePoints = SlicesPointsScaled;
		}

		/// <summary>
		///		Serializes current <see cref="FunnelSliceVisualData"/> instance to its string representation.
		/// </summary>
		/// <returns>The string representation of the current <see cref="FunnelSliceVisualData"/>.</returns>
		public string Serialize()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendLine("{");
			// The output is script-object text with unquoted keys, not strict JSON. Labels are
			// written between quotes, with backslashes and quotes inside a label escaped.
			sb.AppendLine("index: " + Index + ", ");
			if (InnerLabel != null)
				sb.AppendLine("innerLabel: \"" + InnerLabel.Escape() + "\", ");
			if (OuterLabel != null)
				sb.AppendLine("outerLabel: \"" + OuterLabel.Escape() + "\", ");
			if (Appearance != null)
				sb.AppendLine("appearance: " + Appearance.Serialize() + ", ");
			if (InnerLabelAppearance != null)
				sb.AppendLine("innerLabelAppearance: " + InnerLabelAppearance.Serialize() + ", ");
			if (OuterLabelAppearance != null)
				sb.AppendLine("outerLabelAppearance: " + OuterLabelAppearance.Serialize() + ", ");
			if (SlicePoints != null)
			{
				sb.AppendLine("slicePoints: [");
				for (int stop = 0; stop < SlicePoints.Length; stop++)
				{
					// Numbers are written with the invariant culture, so the decimal separator is
					// always a point.
					sb.AppendLine("{ x: " + SlicePoints[stop].X.ToString(CultureInfo.InvariantCulture) + ", y: " + SlicePoints[stop].Y.ToString(CultureInfo.InvariantCulture) + " }");
					// The separating comma lands at the start of the next line because AppendLine
					// has already ended this entry.
					if (stop < SlicePoints.Length - 1)
						sb.Append(",");
				}
				sb.AppendLine("], ");
			}
			if (InnerLabelBounds != null)
				sb.AppendLine("innerLabelBounds: { left: " + InnerLabelBounds.Left.ToString(CultureInfo.InvariantCulture) + ", top: " + InnerLabelBounds.Top.ToString(CultureInfo.InvariantCulture) + ", width: " + InnerLabelBounds.Width.ToString(CultureInfo.InvariantCulture) +
							 ", height: " + InnerLabelBounds.Height.ToString(CultureInfo.InvariantCulture) + "}, ");
			if (OuterLabelBounds != null)
				sb.AppendLine("outerLabelBounds: { left: " + OuterLabelBounds.Left.ToString(CultureInfo.InvariantCulture) + ", top: " + OuterLabelBounds.Top.ToString(CultureInfo.InvariantCulture) + ", width: " + OuterLabelBounds.Width.ToString(CultureInfo.InvariantCulture) +
							 ", height: " + OuterLabelBounds.Height.ToString(CultureInfo.InvariantCulture) + "}, ");
			if (InnerLabelPosition != null)
				sb.AppendLine("innerLabelPosition: { x: " + InnerLabelPosition.X.ToString(CultureInfo.InvariantCulture) + ", y: " + InnerLabelPosition.Y.ToString(CultureInfo.InvariantCulture) + "}, ");
			if (OuterLabelPosition != null)
				sb.AppendLine("outerLabelPosition: { x: " + OuterLabelPosition.X.ToString(CultureInfo.InvariantCulture) + ", y: " + OuterLabelPosition.Y.ToString(CultureInfo.InvariantCulture) + "}, ");
			// isSelected is written last and has no trailing comma, which keeps the object closed
			// cleanly however many optional fields came before it.
			sb.AppendLine("isSelected: " + (IsSelected ? "true" : "false"));
			sb.AppendLine("}");

			return sb.ToString();
		}
		#endregion
	}
}
