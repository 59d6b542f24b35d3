namespace Synetors.Controls.Gauges
{
	using System.Windows;
	using System.Windows.Media;
	using System.ComponentModel;

	#region LinearGraphRectFrame
    /// <summary>
    /// Holds morphable properties for the rendering of a CustomRange in a linear graph.
    /// </summary>
    /// <example>
    /// If one is going to create a custom linear range class and a non-default morpher for it, 
    /// it's a good idea to create it derived from this class. In the case you don't want to create your own preparer or
    /// you are not interested in any specific features the morphing process, it's ok to use this class instead of deriving from it.
    /// </example>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearGraphRectFrame
	{
		#region Members

		/// <summary>
		/// The StartInnerExtent of the rendered LinearGraphRange.
		/// </summary>
		public double StartInnerExtent;

		/// <summary>
		/// The StartOuterExtent of the rendered LinearGraphRange.
		/// </summary>
		public double StartOuterExtent;

		/// <summary>
		/// The EndInnerExtent of the rendered LinearGraphRange.
		/// </summary>
		public double EndInnerExtent;

		/// <summary>
		/// The EndOuterExtent of the rendered LinearGraphRange.
		/// </summary>
		public double EndOuterExtent;

		/// <summary>
		/// The StartValue of the rendered LinearGraphRange.
		/// </summary>
		public double StartValue;

		/// <summary>
		/// The EndValue of the rendered LinearGraphRange.
		/// </summary>
		public double EndValue;

		/// <summary>
		/// The StrokeThickness of the rendered LinearGraphRange.
		/// </summary>
		public double StrokeThickness;

		/// <summary>
		/// The Brush of the rendered LinearGraphRange.
		/// </summary>
		public Brush Brush;

		/// <summary>
		/// The Outline of the rendered LinearGraphRange.
		/// </summary>
		public Brush Outline;
        #endregion

        #region Public Methods

        #region GetPathGeometry
        /// <summary>
        /// Returns a Path Geometry representing the shape of the LinearGraphRectFrame.
        /// </summary>
        /// <param name="startPoint">The start point, from which the geometry will be built.</param>
        /// <param name="breadth">Assumed infinite, currently is LinearGraphPanel.DataHeight.</param>
        /// <param name="length">Represents the InnerRadius as distance from the origin. Currently is LinearGraphPanel.DataWidth.</param>
        /// <param name="orientation">The LinearScaleOrientation in which LinearGraphRectFrame should be drawn.</param>
        /// <returns>Path Geometry representing the shape of the LinearGraphRectFrame that is passed.</returns>
        public PathGeometry GetPathGeometry(Point startPoint, double breadth, double length, LinearScaleOrientation orientation)
        {
			// Builds one closed four-corner figure. Extents are fractions of breadth, and values
			// are positions along the scale in screen units.
			PathGeometry path = new PathGeometry();
			PathFigure square = new PathFigure();

			LineSegment endSegmentInner;
			LineSegment endSegmentOuter;
			LineSegment startSegmentOuter;
			LineSegment startSegmentInner;

			// On a vertical scale the value axis runs up the screen, so y is length minus the
			// value. A value of 30 with length 200 lands at y = 170.
			if (orientation == LinearScaleOrientation.Vertical)
			{
				// Across the scale, x starts at startPoint.X and moves by breadth times the
				// extent. With breadth 40 and extent 0.5 the corner sits 20 units right of
				// startPoint.X.
				endSegmentInner = new LineSegment()
				{
					Point = new Point(startPoint.X + (breadth * this.EndInnerExtent), length - this.EndValue)
				};

				endSegmentOuter = new LineSegment()
				{
					Point = new Point(startPoint.X + (breadth * this.EndOuterExtent), length - this.EndValue)
				};

				startSegmentOuter = new LineSegment()
				{
					Point = new Point(startPoint.X + (breadth * this.StartOuterExtent), length - this.StartValue)
				};

				startSegmentInner = new LineSegment()
				{
					Point = new Point(startPoint.X + (breadth * this.StartInnerExtent), length - this.StartValue)
				};
			}
			else
			{
				// In this branch the variable names do not match the corners they hold. The
				// corners are still listed in the order start-outer, end-outer, end-inner,
				// start-inner, so the outline goes round the shape without crossing itself.
				endSegmentInner = new LineSegment()
				{
					Point = new Point(this.StartValue, breadth * (1 - this.StartOuterExtent))
				};

				endSegmentOuter = new LineSegment()
				{
					Point = new Point(this.EndValue, breadth * (1 - this.EndOuterExtent))
				};

				startSegmentOuter = new LineSegment()
				{
					Point = new Point(this.EndValue, breadth * (1 - this.EndInnerExtent))
				};

				startSegmentInner = new LineSegment()
				{
					Point = new Point(this.StartValue, breadth * (1 - this.StartInnerExtent))
				};
			}

			// The figure starts at the first corner and adds the other three in turn. IsClosed
			// draws the fourth edge back to the start, so the segment order sets the outline
			// order.
			square.StartPoint = endSegmentInner.Point;
			square.Segments.Add(endSegmentOuter);
			square.Segments.Add(startSegmentOuter);
			square.Segments.Add(startSegmentInner);
			square.IsClosed = true;

			path.Figures.Add(square);

			return path;
		}
		#endregion // GetPathGeometry

		#region Interpolate
        /// <summary>
        /// Creates a new LinearGraphRectFrame with values equal to those of its parent class by interpolating between the passed in LinearGraphRectFrames.
        /// </summary>
        /// <param name="p">Value [0,1] indicating the fraction between the parameters that the result should reflect.</param>
        /// <param name="q">Equal to 1-p.</param>
        /// <param name="min">Represents the beginning state of the morphing animation.</param>
        /// <param name="max">Represents the end state of the morphing animation.</param>
        /// <returns>A new LinearGraphRectFrame created by interpolation.</returns>
        public static LinearGraphRectFrame Interpolate(double p, double q, LinearGraphRectFrame min, LinearGraphRectFrame max)
        {
            // p weights max and q weights min. Callers must pass q = 1 - p, or the result drifts
            // outside the two frames. With p = 0.25, q = 0.75, and values 100 and 200, the result
            // is 125. Brushes blend through BrushUtil using p alone.
            return new LinearGraphRectFrame
            {
                Brush = BrushUtil.GetInterpolation(min.Brush, p, max.Brush, InterpolationMode.Linear),
                Outline = BrushUtil.GetInterpolation(min.Outline, p, max.Outline, InterpolationMode.Linear),
                StrokeThickness = q * min.StrokeThickness + p * max.StrokeThickness,
                StartInnerExtent = q * min.StartInnerExtent + p * max.StartInnerExtent,
                StartOuterExtent = q * min.StartOuterExtent + p * max.StartOuterExtent,
                StartValue = q * min.StartValue + p * max.StartValue,
                EndValue = q * min.EndValue + p * max.EndValue,
                EndInnerExtent = q * min.EndInnerExtent + p * max.EndInnerExtent,
                EndOuterExtent = q * min.EndOuterExtent + p * max.EndOuterExtent,
            };
        }
        #endregion // Interpolate

        #endregion // Public Methods
    } // LinearGraphRectFrame
	#endregion // LinearGraphRectFrame
} // Synetors.Controls.Gauges
