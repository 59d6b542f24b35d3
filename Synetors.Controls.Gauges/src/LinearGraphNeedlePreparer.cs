namespace Synetors.Controls.Gauges
{
	using System;
	using System.Collections.Generic;
    using System.Windows;
	using System.ComponentModel;

	#region LinearGraphNeedlePreparer
    /// <summary>
    /// Contains the rendering properties of the LinearGraphNeedle that have to be morphed.
    /// </summary>
    /// <example>
    /// If you are not interested in any specific features the morphing process, it's ok to use this class without modifications.
    /// If you need custom morphing (different from the one the RadialGauge applies), you can inherit
    /// the LinearGraphNeedlePreparer and provide your own one.
    /// 
    /// The following examples shows inheriting the LinearGraphNeedlePreparer and a calling a version of the 
    /// base "PrepareNeedle(LinearGraphNeedleFrame frame)" method, which is exposed with the Morph(NeedleFrame frame) one.
    /// This sample can be used for applying updates with the base morphing process.
    /// 
    /// <para The following are important members used in LinearGraphNeedlePreparer: </para>
    /// 
    /// <para The LinearGraphNeedleParameters Type contains all of the values for Needle Rendering.</para>
    /// 
    /// <para The LinearGraphNeedleFrame Type contains the path data that represents the graphic for the Needle.</para>
    /// 
    /// <code language= "CLI">
    /// 
    /// void LinearGraph_PrepareFrame(object sender, MorphEventArgs e)
    /// {
    ///     MyNeedlePreparer preparer = e.Preparer as MyNeedlePreparer;
    ///     LinearGraphNeedleFrame frame = e.PreparerContext as LinearGraphNeedleFrame;
    ///     if (preparer != null)
    ///     {
    ///         preparer.PrepareNeedle(frame);
    ///     }
    ///     
    /// }
    /// </code>
    /// </example>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class LinearGraphNeedlePreparer
	{
		#region Members
        
        #endregion // Members

        #region Public Methods

        #region Properties

        #region Parameters
        /// <summary>
        /// Gets or sets the LinearGraphNeedleParameters.
        /// </summary>
        public LinearGraphNeedleParameters Parameters { get; set; }
        #endregion // Parameters

        #endregion // Properties

        #endregion // Public Methods

        #region Private Methods

        #region PrepareNeedle
        /// <summary>
        /// Sets LinearGraphNeedleFrame properties based on the members of the LinearGraphNeedleParameters object.
        /// </summary>
        /// <param name="frame">The LinearGraphNeedleFrame to prepare.</param>
        public void PrepareNeedle(LinearGraphNeedleFrame frame)
        {
            // This public entry point only forwards to the helper. Its name is the one a custom
            // preparer calls from a morph event.
            this.PrepareNeedleHelper(frame);
        }

        private void PrepareNeedleHelper(LinearGraphNeedleFrame frame)
        {
			// Segment point lists are appended to further down, so the frame is reset first.
			// Without the reset, points from an earlier preparation would build up.
			this.ResetFrame(frame);
			// This fills in defaults and writes the resolved values back into Parameters. After
			// this call, Parameters no longer holds NaN for extents or widths, unless DefaultWidth
			// was NaN.
			LinearGraphNeedleParameters parameters = this.GetNeedleParameters();

			frame.NeedleStartExtent = parameters.OuterExtent;
			frame.NeedleEndExtent = parameters.InnerExtent;
			// NeedleWidth becomes the larger base width and stays 0 when both are NaN. Math.Max
			// would pass a NaN through, so NaN is checked for first.
			frame.NeedleWidth = 0;

			if (!double.IsNaN(parameters.OuterBaseWidth))
			{
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, parameters.OuterBaseWidth);
			}

			if (!double.IsNaN(parameters.InnerBaseWidth))
			{
				frame.NeedleWidth = Math.Max(frame.NeedleWidth, parameters.InnerBaseWidth);
			}

			// Seven segments need eight points. Segment i runs from point i to point i + 1, so the
			// seven segments trace a chain around the needle outline.
			int arrayLength = 7;
			MorphSegment[] segments = new MorphSegment[arrayLength];
			Point[] segmentPoints = new Point[arrayLength + 1];

			this.PrepareSegmentsAndPoints(frame, segments, segmentPoints, parameters);

			for (int i = 0; i < arrayLength; i++)
			{
				// Each segment receives exactly two points, its start and its end.
				// PrepareSegmentsAndPoints must fill all seven entries, or this lookup throws on a
				// null.
				List<Point> currentList = segments[i].SegmentPoints;
				currentList.Add(segmentPoints[i]);
				currentList.Add(segmentPoints[i + 1]);
			}
		}

		private void PrepareSegmentsAndPoints(LinearGraphNeedleFrame frame, MorphSegment[] segments, Point[] segmentPoints, LinearGraphNeedleParameters p)
		{
			double innerExtent = p.InnerExtent;
			double outerExtent = p.OuterExtent;
			double innerPointExtent = p.InnerPointExtent;
			double outerPointExtent = p.OuterPointExtent;

			// A horizontal scale measures extents downward from the top, so every extent is
			// flipped to 1 - extent. The width goes on x and the extent on y. Extent 0.85 becomes
			// 0.15.
			if (p.ScaleOrientation == LinearScaleOrientation.Horizontal)
			{
				innerExtent = 1.0 - innerExtent;
				outerExtent = 1.0 - outerExtent;
				innerPointExtent = 1.0 - innerPointExtent;
				outerPointExtent = 1.0 - outerPointExtent;

				segments[0] = frame.OuterBase;
				segments[1] = frame.OuterPoint;
				segments[2] = frame.Feature;
				segments[3] = frame.InnerPoint;
				segments[4] = frame.InnerBase;
				segments[5] = frame.InnerPointUnderside;
				segments[6] = frame.FeatureUnderside;

				// The points go down one side of the needle with positive widths, then back up the
				// other side with negative widths. The needle is mirrored about its centre line,
				// and width is measured as a half-width from that line.
				segmentPoints[0] = new Point(-1.0 * p.OuterBaseWidth, outerExtent);
				segmentPoints[1] = new Point(p.OuterBaseWidth, outerExtent);
				segmentPoints[2] = new Point(p.OuterPointWidth, outerPointExtent);
				segmentPoints[3] = new Point(p.InnerPointWidth, innerPointExtent);
				segmentPoints[4] = new Point(p.InnerBaseWidth, innerExtent);
				segmentPoints[5] = new Point(-1.0 * p.InnerBaseWidth, innerExtent);
				segmentPoints[6] = new Point(-1.0 * p.InnerPointWidth, innerPointExtent);
				segmentPoints[7] = new Point(-1.0 * p.OuterPointWidth, outerPointExtent);

				return;
			}

			// Vertical scale: the extent goes on x and the width on y. The segment order and width
			// signs match the horizontal branch.
			segments[0] = frame.OuterBase;
			segments[1] = frame.OuterPoint;
			segments[2] = frame.Feature;
			segments[3] = frame.InnerPoint;
			segments[4] = frame.InnerBase;
			segments[5] = frame.InnerPointUnderside;
			segments[6] = frame.FeatureUnderside;

			segmentPoints[0] = new Point(outerExtent, -1.0 * p.OuterBaseWidth);
			segmentPoints[1] = new Point(outerExtent, p.OuterBaseWidth);
			segmentPoints[2] = new Point(outerPointExtent, p.OuterPointWidth);
			segmentPoints[3] = new Point(innerPointExtent, p.InnerPointWidth);
			segmentPoints[4] = new Point(innerExtent, p.InnerBaseWidth);
			segmentPoints[5] = new Point(innerExtent, -1.0 * p.InnerBaseWidth);
			segmentPoints[6] = new Point(innerPointExtent, -1.0 * p.InnerPointWidth);
			segmentPoints[7] = new Point(outerPointExtent, -1.0 * p.OuterPointWidth);
		}

		private LinearGraphNeedleParameters GetNeedleParameters()
		{
			// This works on the shared Parameters object itself, not a copy, so the defaults
			// written at the end persist. A null Parameters throws here.
			LinearGraphNeedleParameters p = this.Parameters;

			const double defInnerPointExtent = .85;
			const double defInnerExtent = .25;
			const double defOuterPointExtent = .45;
			// Every unset width falls back to DefaultWidth. If DefaultWidth is also NaN, those
			// widths stay NaN.
			double defaultWidth = p.DefaultWidth;
			const double defaultTrapezoidFactor = .5;

			double innerExtent = p.InnerExtent;
			double outerExtent = p.OuterExtent;
			double innerPointExtent = p.InnerPointExtent;
			double outerPointExtent = p.OuterPointExtent;

			double innerBaseWidth = p.InnerBaseWidth;
			double outerBaseWidth = p.OuterBaseWidth;
			double innerPointWidth = p.InnerPointWidth;
			double outerPointWidth = p.OuterPointWidth;

			if (double.IsNaN(innerExtent))
			{
				innerExtent = defInnerExtent;
			}

			if (double.IsNaN(outerExtent))
			{
				// Unset outer extents default to 0.85 and the inner extent defaults to 0.25. The
				// needle therefore spans from 0.25 to 0.85 across the scale.
				outerExtent = defInnerPointExtent;
			}

			if (double.IsNaN(innerPointExtent))
			{
				// Only the Needle shape places its inner point part way, at 0.45. Other shapes
				// default the inner point to the inner extent, 0.25.
				if (p.NeedleShape == LinearGraphNeedleShape.Needle)
				{
					innerPointExtent = defOuterPointExtent;
				}
				else
				{
					innerPointExtent = defInnerExtent;
				}
			}

			if (double.IsNaN(outerPointExtent))
			{
				outerPointExtent = defInnerPointExtent;
			}

			if (double.IsNaN(outerBaseWidth))
			{
				outerBaseWidth = defaultWidth;
			}

			if (double.IsNaN(innerBaseWidth))
			{
				if (p.NeedleShape == LinearGraphNeedleShape.Trapezoid)
				{
					// A Trapezoid's inner base defaults to half the outer base. An outer base of
					// 10 gives an inner base of 5.
					innerBaseWidth = outerBaseWidth * defaultTrapezoidFactor;
				}
				else
				{
					innerBaseWidth = defaultWidth;
				}
			}

			if (double.IsNaN(innerPointWidth))
			{
				innerPointWidth = defaultWidth;
			}

			if (double.IsNaN(outerPointWidth))
			{
				outerPointWidth = defaultWidth;
			}

			// Rectangle, Triangle and Trapezoid have no separate point section. Their point
			// extents are pinned to the base extents whatever was set, so those segments collapse
			// to zero length.
			switch (p.NeedleShape)
			{
				case LinearGraphNeedleShape.Rectangle:
				case LinearGraphNeedleShape.Triangle:
				case LinearGraphNeedleShape.Trapezoid:
					outerPointExtent = outerExtent;
					innerPointExtent = innerExtent;
					break;
			}

			// The shape-specific overrides run after the defaults, so they win over any explicit
			// width or extent the caller set for these members.
			if (p.NeedleShape == LinearGraphNeedleShape.Needle)
			{
				// The inner base width is 0, so the inner end closes to a point. The point widths
				// equal the outer base, which keeps the shaft straight out to the point extent.
				innerBaseWidth = 0;
				innerPointWidth = outerBaseWidth;
				outerPointWidth = outerBaseWidth;
				outerPointExtent = outerExtent;
			}

			if (p.NeedleShape == LinearGraphNeedleShape.Triangle)
			{
				innerBaseWidth = 0;
				innerPointWidth = 0;
				outerPointWidth = outerBaseWidth;
			}

			if (p.NeedleShape == LinearGraphNeedleShape.Trapezoid)
			{
				innerPointWidth = innerBaseWidth;
				outerPointWidth = outerBaseWidth;
			}

			if (p.NeedleShape == LinearGraphNeedleShape.Rectangle)
			{
				// A Rectangle uses the larger of the two base widths for every width. With inner 4
				// and outer 6, every width becomes 6.
				double maxWidth = Math.Max(innerBaseWidth, outerBaseWidth);
				innerBaseWidth = maxWidth;
				outerBaseWidth = maxWidth;
				innerPointWidth = maxWidth;
				outerPointWidth = maxWidth;
			}

			// Writing back through the setters raises PropertyChanged for every value that
			// changed. The defaults then show up on Parameters itself.
			p.InnerExtent = innerExtent;
			p.OuterExtent = outerExtent;
			p.InnerPointExtent = innerPointExtent;
			p.OuterPointExtent = outerPointExtent;
			p.InnerBaseWidth = innerBaseWidth;
			p.OuterBaseWidth = outerBaseWidth;
			p.InnerPointWidth = innerPointWidth;
			p.OuterPointWidth = outerPointWidth;

			return p;
		}

		private void ResetFrame(LinearGraphNeedleFrame frame)
		{
			// Every segment is reset, including the Cutout and OuterPointUnderside parts that
			// PrepareSegmentsAndPoints never fills. Those stay empty.
			frame.InnerBase.Reset();
			frame.InnerPoint.Reset();
			frame.Feature.Reset();
			frame.OuterPoint.Reset();
			frame.OuterBase.Reset();
			frame.OuterPointUnderside.Reset();
			frame.FeatureUnderside.Reset();
			frame.InnerPointUnderside.Reset();
			frame.Cutout.Reset();
			frame.CutoutUnderside.Reset();
		}
        #endregion // PrepareNeedle

        #endregion //Private Methods
    } // LinearGraphNeedlePreparer
	#endregion // LinearGraphNeedlePreparer

	#region LinearGraphNeedleParameters
    /// <summary>
    /// Contains the Rendering Properties of the LinearGraphNeedle that are not Morphed.
    /// </summary>
    /// <example>
    /// In the following C# example we want to use the LinearGraphNeedleParameters to prepare a rendering for a Needle.
    /// <code language= "CS">
    /// public void PrepareNeedle(LinearGraphNeedleFrame frame)
    /// {
    ///     ResetFrame(frame);
    ///     LinearGraphNeedleParameters parameters = Parameters;
    ///     frame.NeedleStartExtent = parameters.OuterExtent;
    ///     frame.NeedleEndExtent = parameters.InnerExtent;
    ///
    ///     if (!double.IsNaN(parameters.OuterBaseWidth))
    ///     {
    ///         frame.NeedleWidth = Math.Max(frame.NeedleWidth, parameters.OuterBaseWidth);
    ///     }
    ///
    ///     if (!double.IsNaN(parameters.InnerBaseWidth))
    ///     {
    ///         frame.NeedleWidth = Math.Max(frame.NeedleWidth, parameters.InnerBaseWidth);
    ///     }
    ///
    ///     int arrayLength = 7;
    ///     MorphSegment[] segments = new MorphSegment[arrayLength];
    ///     Point[] segmentPoints = new Point[arrayLength + 1];
    ///     PrepareSegmentsAndPoints(frame, segments, segmentPoints, parameters);
    /// 
    ///     for (int i = 0; i &lt; arrayLength; i++)
    ///     {
    ///         List&lt;Point&gt; currentList = segments[i].SegmentPoints;
    ///         currentList.Add(segmentPoints[i]);
    ///         currentList.Add(segmentPoints[i+1]);
    ///     }
    /// }
    /// </code>
    /// </example>
    /// <example>
    /// In the following code snippet, we return a spanned LinearGraphNeedleParameters for default rendering of the needle.
    /// 
    /// <code language= "CLI">
    ///private Synetors.Controls.Gauges.LinearGraphNeedleParameters GetNeedleParameters()
    ///{
    ///    LinearGraphNeedleParameters p = this.Parameters;
    ///    const double defInnerPointExtent = .85;
    ///    const double defInnerExtent = .25;
    ///    const double defOuterPointExtent = .45;
    ///    double defaultWidth = p.DefaultWidth;
    ///    const double defaultTrapezoidFactor = .5;
    ///    double innerExtent = p.InnerExtent;
    ///    double outerExtent = p.OuterExtent;
    ///    double innerPointExtent = p.InnerPointExtent;
    ///    double outerPointExtent = p.OuterPointExtent;
    /// 
    ///    double innerBaseWidth = p.InnerBaseWidth;
    ///    double outerBaseWidth = p.OuterBaseWidth;
    ///    double innerPointWidth = p.InnerPointWidth;
    ///    double outerPointWidth = p.OuterPointWidth;
    ///
    ///    if (double.IsNaN(innerExtent))
    ///    {
    ///        innerExtent = defInnerExtent;
    ///    }
    ///
    ///    if (double.IsNaN(outerExtent))
    ///    {
    ///        outerExtent = defInnerPointExtent;
    ///    }
    ///
    ///    if (double.IsNaN(innerPointExtent))
    ///    {
    ///        if (p.NeedleShape == LinearGraphNeedleShape.Needle)
    ///        {
    ///            innerPointExtent = defOuterPointExtent;
    ///        }
    ///        else
    ///        {
    ///            innerPointExtent = defInnerExtent;
    ///        }
    ///    }
    ///
    ///    if (double.IsNaN(outerPointExtent))
    ///    {
    ///        outerPointExtent = defInnerPointExtent;
    ///    }
    ///
    ///    if (double.IsNaN(outerBaseWidth))
    ///    {
    ///        outerBaseWidth = defaultWidth;
    ///    }
    ///
    ///    if (double.IsNaN(innerBaseWidth))
    ///    {
    ///        if (p.NeedleShape == LinearGraphNeedleShape.Trapezoid)
    ///        {
    ///            innerBaseWidth = outerBaseWidth * defaultTrapezoidFactor;
    ///        }
    ///        else
    ///        {
    ///            innerBaseWidth = defaultWidth;
    ///        }
    ///    }
    ///
    ///    if (double.IsNaN(innerPointWidth))
    ///    {
    ///        innerPointWidth = defaultWidth;
    ///    }
    ///
    ///    if (double.IsNaN(outerPointWidth))
    ///    {
    ///        outerPointWidth = defaultWidth;
    ///    }
    ///
    ///    switch (p.NeedleShape)
    ///    {
    ///        case LinearGraphNeedleShape.Rectangle:
    ///        case LinearGraphNeedleShape.Triangle:
    ///        case LinearGraphNeedleShape.Trapezoid:
    ///            outerPointExtent = outerExtent;
    ///            innerPointExtent = innerExtent;
    ///            break;
    ///    }
    ///
    ///    if (p.NeedleShape == LinearGraphNeedleShape.Needle)
    ///    {
    ///        innerBaseWidth = 0;
    ///        innerPointWidth = outerBaseWidth;
    ///        outerPointWidth = outerBaseWidth;
    ///        outerPointExtent = outerExtent;
    ///    }
    ///
    ///    if (p.NeedleShape == LinearGraphNeedleShape.Triangle)
    ///    {
    ///        innerBaseWidth = 0;
    ///        innerPointWidth = 0;
    ///        outerPointWidth = outerBaseWidth;
    ///    }
    ///
    ///    if (p.NeedleShape == LinearGraphNeedleShape.Trapezoid)
    ///    {
    ///        innerPointWidth = innerBaseWidth;
    ///        outerPointWidth = outerBaseWidth;
    ///    }
    ///
    ///    if (p.NeedleShape == LinearGraphNeedleShape.Rectangle)
    ///    {
    ///        double maxWidth = Math.Max(innerBaseWidth, outerBaseWidth);
    ///        innerBaseWidth = maxWidth;
    ///        outerBaseWidth = maxWidth;
    ///        innerPointWidth = maxWidth;
    ///        outerPointWidth = maxWidth;
    ///    }
    ///
    ///    p.InnerExtent = innerExtent;
    ///    p.OuterExtent = outerExtent;
    ///    p.InnerPointExtent = innerPointExtent;
    ///    p.OuterPointExtent = outerPointExtent;
    ///    p.InnerBaseWidth = innerBaseWidth;
    ///    p.OuterBaseWidth = outerBaseWidth;
    ///    p.InnerPointWidth = innerPointWidth;
    ///    p.OuterPointWidth = outerPointWidth;
    ///    return p;
    ///}
    /// </code>
    /// </example>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class LinearGraphNeedleParameters : System.ComponentModel.INotifyPropertyChanged
	{
		#region Members
		
		/// <summary>
		/// All numeric settings start as NaN, which means unset. GetNeedleParameters replaces NaN
		/// with defaults, so NaN must stay the only marker for unset.
		/// </summary>
		private double _minExtent = double.NaN;
		private double _maxExtent = double.NaN;
		private double _innerBaseWidth = double.NaN;
		private double _outerBaseWidth = double.NaN;
		private double _innerPointWidth = double.NaN;
		private double _outerPointWidth = double.NaN;
		private double _innerPointExtent = double.NaN;
		private double _outerPointExtent = double.NaN;
		private double _defaultWidth = double.NaN;
		private LinearGraphNeedleShape _needleShape = LinearGraphNeedleShape.Needle;
        #endregion // Members

        #region Internal Methods

        #region Properties

        #region ScaleOrientation
        /// <summary>
        /// Gets or sets the orientation of the scale.
        /// </summary>
        public LinearScaleOrientation ScaleOrientation { get; set; }
        #endregion // ScaleOrientation

        #region IsScaleInverted
        /// <summary>
        /// Gets or sets whether the scale is inverted.
        /// </summary>
        public bool IsScaleInverted { get; set; }
        #endregion // IsScaleInverted

        #region OuterExtent
        /// <summary>
        /// Gets or sets the OuterExtent.
        /// </summary>
        public double OuterExtent
		{
			// OuterExtent is stored in _minExtent and InnerExtent in _maxExtent. The field names
			// are swapped on purpose to line up with the min and max ends of the shape.
			get { return _minExtent; }
			set
			{
				// The event is raised only on a real change. Because NaN != NaN is true, assigning
				// NaN over NaN still raises PropertyChanged.
				if (_minExtent != value)
				{
					_minExtent = value;
					this.OnPropertyChanged("OuterExtent");
				}
			}
		}
        #endregion // OuterExtent

        #region InnerExtent
        /// <summary>
        /// Gets or sets the InnerExtent.
        /// </summary>
        public double InnerExtent
		{
			get { return _maxExtent; }
			set
			{
				if (_maxExtent != value)
				{
					_maxExtent = value;
					this.OnPropertyChanged("InnerExtent");
				}
			}
		}
        #endregion // InnerExtent

        #region InnerBaseWidth
        /// <summary>
        /// Gets or sets the width of InnerBaseWidth (the base of the Needle's "point" shape).
        /// </summary>
        public double InnerBaseWidth
		{
			get { return _innerBaseWidth; }
			set
			{
				if (_innerBaseWidth != value)
				{
					_innerBaseWidth = value;
					this.OnPropertyChanged("InnerBaseWidth");
				}
			}
		}
        #endregion // InnerBaseWidth

        #region OuterBaseWidth
        /// <summary>
        /// Gets or sets the width of OuterBaseWidth (the base of the Needle).
        /// </summary>
        public double OuterBaseWidth
		{
			get { return _outerBaseWidth; }
			set
			{
				if (_outerBaseWidth != value)
				{
					_outerBaseWidth = value;
					this.OnPropertyChanged("OuterBaseWidth");
				}
			}
		}
        #endregion // OuterBaseWidth

        #region InnerPointWidth
        /// <summary>
        /// Gets or sets the width of InnerPointWidth.
        /// </summary>
        public double InnerPointWidth
		{
			get { return _innerPointWidth; }
			set
			{
				if (_innerPointWidth != value)
				{
					_innerPointWidth = value;
					this.OnPropertyChanged("InnerPointWidth");
				}
			}
		}
        #endregion // InnerPointWidth

        #region OuterPointWidth
        /// <summary>
        /// Gets or sets the OuterPointWidth.
        /// </summary>
        public double OuterPointWidth
		{
			get { return _outerPointWidth; }
			set
			{
				if (_outerPointWidth != value)
				{
					_outerPointWidth = value;
					this.OnPropertyChanged("OuterPointWidth");
				}
			}
		}
        #endregion // OuterPointWidth

        #region InnerPointExtent
        /// <summary>
        /// Gets or sets the InnerPointExtent.
        /// </summary>
        public double InnerPointExtent
		{
			get { return _innerPointExtent; }
			set
			{
				if (_innerPointExtent != value)
				{
					_innerPointExtent = value;
					this.OnPropertyChanged("InnerPointExtent");
				}
			}
		}
        #endregion // InnerPointExtent

        #region OuterPointExtent
        /// <summary>
        /// Gets or sets the OuterPointExtent.
        /// </summary>
        public double OuterPointExtent
		{
			get { return _outerPointExtent; }
			set
			{
				if (_outerPointExtent != value)
				{
					_outerPointExtent = value;
					this.OnPropertyChanged("OuterPointExtent");
				}
			}
		}
        #endregion // OuterPointExtent

        #region DefaultWidth
        /// <summary>
        /// Gets or sets the DefaultWidth to be used with all non-specified widths.
        /// </summary>
        public double DefaultWidth
		{
			get { return _defaultWidth; }
			set
			{
				if (_defaultWidth != value)
				{
					_defaultWidth = value;
					this.OnPropertyChanged("DefaultWidth");
				}
			}
		}
        #endregion // DefaultWidth

        #region NeedleShape
        /// <summary>
        /// Gets or sets the NeedleShape.
        /// </summary>
        public LinearGraphNeedleShape NeedleShape
		{
			get { return _needleShape; }
			set
			{
				if (_needleShape != value)
				{
					_needleShape = value;
					this.OnPropertyChanged("NeedleShape");
				}
			}
		}
		#endregion // NeedleShape

		#endregion // Properties

		#region Clone
        /// <summary>
        /// Returns a cloned instance of the LinearGraphNeedleParameters.
        /// </summary>
        /// <returns>Clone of the LinearGraphNeedleParameters.</returns>
		internal LinearGraphNeedleParameters Clone()
		{
			// ScaleOrientation and IsScaleInverted are not copied, so the clone keeps their
			// default values. Assigning through the setters raises no events because the new
			// object has no subscribers yet.
			LinearGraphNeedleParameters clone = new LinearGraphNeedleParameters()
			{
				OuterExtent = this.OuterExtent,
				InnerExtent = this.InnerExtent,
				InnerBaseWidth = this.InnerBaseWidth,
				OuterBaseWidth = this.OuterBaseWidth,
				InnerPointExtent = this.InnerPointExtent,
				OuterPointExtent = this.OuterPointExtent,
				InnerPointWidth = this.InnerPointWidth,
				OuterPointWidth = this.OuterPointWidth,
				NeedleShape = this.NeedleShape,
				DefaultWidth = this.DefaultWidth,
			};

			return clone;
		}
		#endregion // Clone

        #endregion // Internal Methods

        #region PropertyChanged
        private PropertyChangedEventHandler propertyChanged;
		private void OnPropertyChanged(string propertyName)
		{
			if (this.propertyChanged != null)
			{
				this.propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			// The event wraps a private delegate field so OnPropertyChanged can invoke it
			// directly.
			add { this.propertyChanged += value; }
			remove { this.propertyChanged -= value; }
		}
		#endregion // PropertyChanged
	} // LinearGraphNeedleParameters
	#endregion // LinearGraphNeedleParameters
} // Synetors.Controls.Gauges
