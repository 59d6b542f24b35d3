using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Synetors.Controls.Charts;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Synetors.Windows.Licensing;
using Synetors.Controls.Charts.VisualData;
using System.Windows.Automation.Peers;
using Synetors.Controls.Maps.AutomationPeers;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// XamGeographicMap Object.
	/// </summary>
	[WidgetModule("GeographicMap")]
	[MainWidgetAttribute("Map")]
	[UltraLicense("XamGeographicMap", UltraLicenseAttribute.WpfProductType.DV)]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[WFWidget("UltraGeographicMap", IsLicensed=true)]
	public class XamGeographicMap : SeriesViewer, IMapRenderDeferralHandler
	{
		#region Members

		#region Zoomable
		/// <summary>
		/// Gets or Sets the property name for <c>Zoomable</c>.
		/// </summary>
		internal const string ZoomablePropertyName = "Zoomable";

		/// <summary>
		/// Returns the dependency property object that backs the <c>Zoomable</c> property.
		/// </summary>
		public static readonly DependencyProperty ZoomableProperty = DependencyProperty.Register(XamGeographicMap.ZoomablePropertyName, typeof(bool), typeof(XamGeographicMap), new PropertyMetadata(true, (sender, e) =>
		{
			(sender as XamGeographicMap).RaisePropertyChanged(XamGeographicMap.ZoomablePropertyName, e.OldValue, e.NewValue);
		}
		));
		#endregion //Zoomable


		#region WorldRect
		/// <summary>
		/// Latitude limit of square spherical Mercator. At about ±85.05 degrees the projected world
		/// is as tall as it is wide.
		/// </summary>
		internal static Rect _defaultWorldRect = new Rect(new Point(-180, -85.05112878), new Point(180, 85.05112878));
		internal double _defaultWorldRect_projectedHeight;

		private const string WorldRectPropertyName = "WorldRect";
		/// <summary>
		/// Identifies the <see cref="WorldRect"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WorldRectProperty = DependencyProperty.Register(WorldRectPropertyName, typeof(Rect), typeof(XamGeographicMap), new PropertyMetadata(_defaultWorldRect, (sender, e) =>
		{
            (sender as XamGeographicMap).RaisePropertyChanged(XamGeographicMap.WorldRectPropertyName, e.OldValue, e.NewValue);
		}));

		#endregion WorldRect

		#region ActualWorldRect

		/// <summary>
		/// Backing field of the <see cref="ActualWorldRect"/> property
		/// </summary>
		private Rect _actualWorldRect;


		/// <summary>
		/// Gets the actual world rect.
		/// </summary>
		/// <value>The actual world rect.</value>
		internal const string ActualWorldRectPropertyName = "ActualWorldRect";
		#endregion



		#region BackgroundContent

        internal const string BackgroundContentPropertyName = "BackgroundContent";
		private UIElement _backgroundContent;

		#endregion BackgroundContent

		#region XAxis

		internal const string XAxisPropertyName = "XAxis";
		private NumericXAxis _xAxis;

		#endregion XAxis

		#region YAxis

		internal const string YAxisPropertyName = "YAxis";
		private NumericYAxis _yAxis;

		#endregion YAxis

		/// <summary>
		/// Location of the Geographic north/west; can differ from the WindowRect.
		/// </summary>
		protected Point _geographicTopLeftPeg = new Point(double.NaN, double.NaN);

		/// <summary>
		/// Identifies the unit rect
		/// </summary>
		private static Rect _unitRect = new Rect(0, 0, 1, 1);

		#region ScaleTilesetRect
		/// <summary>
		/// Identifies the size and location of the tile set used for the background
		/// </summary>
		protected Rect _scaleTilesetRect;
		#endregion

		#region WindowScale
		internal const string WindowScalePropertyName = "WindowScale";

		/// <summary>
		/// Identifies the WindowScale dependency property
		/// </summary>
		public static readonly DependencyProperty WindowScaleProperty =
			DependencyProperty.Register(WindowScalePropertyName, typeof(double), typeof(XamGeographicMap),
				new PropertyMetadata(double.NaN,
					(receiver, e) =>
					{
						(receiver as XamGeographicMap).RaisePropertyChanged(WindowScalePropertyName, e.OldValue, e.NewValue);
					}
				)
			);

		#endregion Dependency Property stuff

		#region ActualWindowScale

		/// <summary>
		/// Identifies the ActualWindowScale dependency property
		/// </summary>
		internal const string ActualWindowScalePropertyName = "ActualWindowScale";
		/// <summary>
		/// Backing field of the ActualWindowScale property
		/// </summary>
		private double _actualWindowScale = 1.0;
		#endregion ActualWindowScale

		private FontInfo _fontInfo;
		#endregion Members

		#region Constructor

		static XamGeographicMap()
		{
			Synetors.Themes.ThemeManager.RegisterControl(typeof(XamGeographicMap));
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public XamGeographicMap()
		{
			// Projected height of the full world rect. PadGeographicRect uses it as the reference
			// aspect, so it must be set before InvalidateActualWorldRect runs below.
			_defaultWorldRect_projectedHeight = SphericalMercatorVerticalScaler.GetProjectedValue(_defaultWorldRect.Bottom) - SphericalMercatorVerticalScaler.GetProjectedValue(_defaultWorldRect.Top);
			Synetors.Windows.Utilities.ValidateLicense(typeof(XamGeographicMap), this);

			this.DefaultStyleKey = typeof(XamGeographicMap);

            GetChartRoot().FlowDirection = FlowDirection.LeftToRight;

			// Default imagery. The BackgroundContent change handler hooks tile events and sets the
			// deferral handler for it.
			this.BackgroundContent = new OpenStreetMapImagery();

			NumericXAxis xAxis = new NumericXAxis()
			{
				SeriesViewer = this,
				IsDisabled = true,
			};
			this.XAxis = xAxis;
            // The scalers are assigned after the axes, so the axis range update below projects
            // with Mercator.
            this.XAxis.Scaler = new SphericalMercatorHorizontalScaler();

			NumericYAxis yAxis = new NumericYAxis()
			{
				SeriesViewer = this,
				IsDisabled = true,
			};
			this.YAxis = yAxis;
            this.YAxis.Scaler = new SphericalMercatorVerticalScaler();


			// The order matters. UpdateAxisRange reads ActualWorldRect, so that must be computed
			// first.
			this.InvalidateActualWorldRect();

			UpdateAxisRange();
			InitializeScalingRatio();
		}

		/// <summary>
		/// Initializes the scaling ratio.
		/// </summary>
		protected override void InitializeScalingRatio()
		{
			base.InitializeScalingRatio();
			this.XamGeographicMapView.PixelScalingRatioChanged(this.ActualPixelScalingRatio);
		}

		#endregion //Constructor

		/// <summary>
		/// Gets whether zooming in the horizontal direction is enabled.
		/// </summary>
		public override bool IsZoomingHorizontallyEnabled()
		{
			return this.Zoomable;
		}

		/// <summary>
		/// Gets whether zooming in the vertical direction is enabled.
		/// </summary>
		public override bool IsZoomingVerticallyEnabled()
		{
			return this.Zoomable;
		}

        #region Zoomable

        /// <summary>
		/// Gets or sets the <c>Zoomable</c> property. <c>True</c> or <c>false</c> to support zooming functionality.
		/// </summary>
        /// <value>True to allow zooming functionality, False to stop zooming functionality.</value>
        /// <seealso cref="XamGeographicMap.ZoomableProperty"/>
        [WidgetDefaultBooleanAttribute(false)]
		public bool Zoomable
        {
            get { return (bool)this.GetValue(XamGeographicMap.ZoomableProperty); }
            set { this.SetValue(XamGeographicMap.ZoomableProperty, value); }
        }
		#endregion // Zoomable
		/// <summary>
		/// Sets or gets the world rectangle (in geospatial coordinates)
		/// </summary>
		/// <value>Rectangle defined by lat/longs of north/west and south/east</value>
		public Rect WorldRect
		{
			get
			{
				return (Rect)GetValue(WorldRectProperty);
			}
			set
			{
				// don't invalidate window rect here, it will get invalidated in the propertychanged event
				SetValue(WorldRectProperty, value);
			}
		}

		/// <summary>
		/// Sets or gets the world rectangle (in geospatial coordinates)
		/// </summary>
		/// <value>Rectangle defined by lat/longs of north/west and south/east</value>
		public Rect ActualWorldRect
		{
			get
			{
				return _actualWorldRect;
			}
			private set
			{
				if (_actualWorldRect != value)
				{
					object oldValue = _actualWorldRect;
					_actualWorldRect = value;
					this.RaisePropertyChanged(ActualWorldRectPropertyName, oldValue, value);
				}
			}
		}

		/// <summary>
		/// Called to recompute the actual world rect
		/// </summary>
		private void InvalidateActualWorldRect()
		{
			if (this.WorldRect.IsEmpty)
				return;

			this.ActualWorldRect = PadGeographicRect(this.WorldRect);
		}

        /// <summary>
        /// Pads a geographic rect so its Mercator-projected aspect matches the full world map's. It
        /// compares projected height per unit of width against the default world rect's projected
        /// height. A result that is too tall is widened about its centre. One that is too short is
        /// extended evenly above and below in projected space and then unprojected back to
        /// latitude.
        /// </summary>
        private Rect PadGeographicRect(Rect input)
        {
            // adjust world rect to stay consistent with image aspect ratio
            // this works for both the world rect inputs as well as the calls from get_zoomfromgeographic
            double projectedRectTop = input.Top;
            double projectedRectLeft = input.Left;
            double projectedRectWidth = input.Width;
            double projectedRectHeight = input.Height;
            double projectedRectBottomProjected = SphericalMercatorVerticalScaler.GetProjectedValue(input.Bottom);
            double projectedRectTopProjected = SphericalMercatorVerticalScaler.GetProjectedValue(input.Top);
            double projectedInputHeight = projectedRectBottomProjected-projectedRectTopProjected;
            // Fraction of the full 360 degree longitude span the input covers, e.g. 90 degrees of
            // width gives 0.25.
            double wid = input.Width / XamGeographicMap._defaultWorldRect.Width;
            // More projected height per unit width than the world map has, so width is added
            // instead of cropping height.
            if (projectedInputHeight / wid > _defaultWorldRect_projectedHeight) // extents actual rect, zoom ratios dictate it want to get cut off bottom/top
            {
                // The width fraction the padded rect must take so its aspect matches the world
                // map. The left edge moves by half the extra width so the centre stays put. With
                // wid 0.25 and ratioVert 0.5, left moves 45 degrees west and the width becomes 180
                // degrees.
                double ratioVert = projectedInputHeight / this._defaultWorldRect_projectedHeight;
                double ratioLeastVert = ratioVert - wid;
                projectedRectLeft -= ratioLeastVert / 2 * _defaultWorldRect.Width;
                projectedRectWidth = ratioVert * _defaultWorldRect.Width;
            }
            else if (projectedInputHeight / wid < _defaultWorldRect_projectedHeight) // cramped actual rect, zoom ratios dictate it want to get padding above/below
            {
                // The missing projected height is split evenly above and below. It must be split
                // in projected space because latitude is not linear under Mercator.
                double delta = _defaultWorldRect_projectedHeight * wid - projectedInputHeight;
                double middleOfRectTopProjected = projectedRectTopProjected - delta / 2;
                double middleOfRectBottomProjected = projectedRectBottomProjected + delta / 2;
                // Converted back to latitude, so the padded rect can be stretched unevenly in
                // degrees while staying centred on the map.
                projectedRectTop = SphericalMercatorVerticalScaler.GetUnprojectedValue(middleOfRectTopProjected);
                projectedRectHeight = SphericalMercatorVerticalScaler.GetUnprojectedValue(middleOfRectBottomProjected) - projectedRectTop;
            }

            return new Rect(projectedRectLeft, projectedRectTop, projectedRectWidth, projectedRectHeight);
        }

		#region BackgroundContent

        /// <summary>
        /// Gets or sets the background content
        /// </summary>
		[WFSuppressWidgetMember]
		public UIElement BackgroundContent
		{
			get
			{
				return _backgroundContent;
			}
			set
			{
				if (value != this.BackgroundContent)
				{
					object oldValue = _backgroundContent;
					_backgroundContent = value;
					RaisePropertyChanged(BackgroundContentPropertyName, oldValue, value);
				}
			}
		}

		#endregion BackgroundContent

		#region XAxis
		/// <summary>
        /// Gets or sets the horizontal axis for the GeographicMap.
		/// </summary>
		[WFSuppressWidgetMember]
		public NumericXAxis XAxis
		{
			get
			{
				return _xAxis;
			}
			set
			{
				if (value != this.XAxis)
				{
					object oldValue = _xAxis;
					_xAxis = value;
					RaisePropertyChanged(XAxisPropertyName, oldValue, value);
				}
			}
		}

		#endregion XAxis

		#region YAxis
		/// <summary>
        /// Gets or sets the vertical axis for the GeographicMap.
		/// </summary>
		[WFSuppressWidgetMember]
		public NumericYAxis YAxis
		{
			get
			{
				return _yAxis;
			}
			set
			{
				if (value != this.YAxis)
				{
					object oldValue = _yAxis;
					_yAxis = value;
					RaisePropertyChanged(YAxisPropertyName, oldValue, value);
				}
			}
		}

		#endregion YAxis

        internal GeographicMapImagery BackgroundImagery
        {
            get;
            set;
        }



		/// <summary>
		/// Converts geospatial coordinates to window coordinates
		/// </summary>
		/// <param name="geographic">Geographic rectangle</param>
		/// <returns>Equivalent window coordinate for the passed in geospatial coordinates which are within WorldRect.  Values outside of WorldRect bounds will be projected outside of window coordinate range</returns>
		[DontObfuscate]
		public Rect GetZoomRectFromGeoRect(Rect geographic)
		{
			return this.GetZoomFromGeographic(geographic);
		}

		/// <summary>
		/// Converts geospatial coordinates to window coordinates
		/// </summary>
		/// <param name="geographic">Geographic rectangle</param>
		/// <returns>Equivalent window coordinate for the passed in geospatial coordinates which are within WorldRect.  Values outside of WorldRect bounds will be projected outside of window coordinate range</returns>
		public Rect GetZoomFromGeographic(Rect geographic)
		{
            // adjust geographic rect to stay consistent with image aspect ratio
            Rect adjustedGeographicRect = PadGeographicRect(geographic);

			NumericXAxis xAxis = this.XAxis;
			NumericYAxis yAxis = this.YAxis;

			// Scaling against the unit rect gives the position on the full-world view. Dividing by
			// the viewport size then yields a window rect in the 0..1 space.
			ScalerParams xParams = new ScalerParams(_unitRect, this.ViewportRect, xAxis.IsInverted);
			xParams.EffectiveViewportRect = this.EffectiveViewport;
			ScalerParams yParams = new ScalerParams(_unitRect, this.ViewportRect, yAxis.IsInverted);
			yParams.EffectiveViewportRect = this.EffectiveViewport;
			double scaledLeft = xAxis.GetScaledValue(adjustedGeographicRect.Left, xParams);
			double scaledRight = xAxis.GetScaledValue(adjustedGeographicRect.Right, xParams);
			double scaledTop = yAxis.GetScaledValue(adjustedGeographicRect.Top, yParams);
			double scaledBottom = yAxis.GetScaledValue(adjustedGeographicRect.Bottom, yParams);

			double retLeft = scaledLeft / this.ViewportRect.Width;
			// The Y scaler runs top-to-bottom on screen, so the scaled Bottom latitude gives the
			// top edge in window space. The height is therefore top minus bottom.
			double retTop = scaledBottom / this.ViewportRect.Height;
			double retWidth = (scaledRight - scaledLeft) / this.ViewportRect.Width;
			double retHeight = (scaledTop - scaledBottom) / this.ViewportRect.Height;

			Rect ret = new Rect(retLeft, retTop, retWidth, retHeight);

			// crudely intersect into unit rect
			ret.Intersect(_unitRect);

			if (ret.IsEmpty)
			{
				ret = _unitRect;
			}

			return ret;
		}

		/// <summary>
		/// Converts geospatial coordinates to window coordinates
		/// </summary>
		/// <param name="northWest">Latitude / longitude of the north/west corner</param>
		/// <param name="southEast">Latitude / longitude of the south/east corner</param>
		/// <returns>Equivalent window coordinate for the passed in geospatial coordinates which are within WorldRect.  Values outside of WorldRect bounds will be projected outside of window coordinate range</returns>
		public Rect GetZoomFromGeographic(Point northWest, Point southEast)
		{
			double left = northWest.X;
			// The rect's Y origin is the southern latitude, so height is north minus south. This
			// matches how WorldRect stores latitudes.
			double top = southEast.Y;
			double width = southEast.X - northWest.X;
			double height = northWest.Y - southEast.Y;

			// A corner order that gives negative extent falls back to showing the whole world.
			if (width < 0 || height < 0)
				return _unitRect;

			Rect geo = new Rect(left, top, width, height);
			return GetZoomFromGeographic(geo);
		}

		/// <summary>
		/// Converts window coordinates to geospatial coordinates
		/// </summary>
		/// <param name="windowRect">Window coordinate window rect</param>
		/// <returns>Geospatial window coordinates</returns>
		public Rect GetGeographicFromZoom(Rect windowRect)
		{
			NumericXAxis xAxis = this.XAxis;
			NumericYAxis yAxis = this.YAxis;

			ScalerParams xParams = new ScalerParams(windowRect, this.ViewportRect, xAxis.IsInverted);
			xParams.EffectiveViewportRect = this.EffectiveViewport;
			ScalerParams yParams = new ScalerParams(windowRect, this.ViewportRect, yAxis.IsInverted);
			yParams.EffectiveViewportRect = this.EffectiveViewport;

			// The map's content viewport is the plain viewport (see GetCurrentContentViewport), so
			// this unprojects the visible corners under the given window rect.
			Rect contentViewport = this.ContentViewport;
			double left = xAxis.GetUnscaledValue(contentViewport.Left, xParams);
			double top = yAxis.GetUnscaledValue(contentViewport.Top, yParams);
			double right = xAxis.GetUnscaledValue(contentViewport.Right, xParams);
			double bottom = yAxis.GetUnscaledValue(contentViewport.Bottom, yParams);

			double width = right - left;
			double height = top - bottom;

			// Anchored at the southern latitude, like WorldRect. The intersect below keeps the
			// result within the Mercator latitude limits, and an empty overlap falls back to the
			// whole world.
			Rect geo = new Rect(left, bottom, width, height);

			// crudely intersect into world rect
			geo.Intersect(_defaultWorldRect);

			if (geo.IsEmpty)
			{
				geo = _defaultWorldRect;
			}

			return geo;
		}

		/// <summary>
		/// Converts window coordinates to geospatial coordinates
		/// </summary>
		/// <param name="windowCoordinate">Window coordinate</param>
		/// <returns>Geospatial representation of window coordinate</returns>
		public Point GetGeographicPoint(Point windowCoordinate)
		{
			double x = this.XAxis.UnscaleValue(windowCoordinate.X);
			double y = this.YAxis.UnscaleValue(windowCoordinate.Y);

			return new Point(x, y);
		}

		/// <summary>
		/// Converts geospatial coordinates to window coordinates
		/// </summary>
		/// <param name="geographicCoordinate">Latitude / longitude</param>
		/// <returns>Equivalent window coordinate for the passed in geospatial coordinates whic are within WorldRect.  Values outside of WorldRect bounds will be projected outside of window coordinate range</returns>
		public Point GetWindowPoint(Point geographicCoordinate)
		{
			double x = this.XAxis.ScaleValue(geographicCoordinate.X);
			double y = this.YAxis.ScaleValue(geographicCoordinate.Y);

			return new Point(x, y);
		}

		/// <summary>
		/// Clears the tile cache which was used for zooming and panning image tiles
		/// </summary>
		public void ClearTileCache()
		{
			GeographicMapImagery src = this.BackgroundContent as GeographicMapImagery;
			if (src != null)
			{
				src.ClearTileCache();
			}
		}

		internal void PrepareBrush(Brush b)
		{
			if (this.ShouldFreezeBrushesCached && b.CanFreeze)
				b.Freeze();
		}

		/// <summary>
		/// Gets a brush by index.
		/// </summary>
		/// <param name="index">The index of the brush.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Brush GetMarkerBrushByIndex(int index)
		{
			return this.XamGeographicMapView.GetMarkerBrushByIndex(index);
		}

		/// <summary>
		/// Gets a brush by index.
		/// </summary>
		/// <param name="index">The index of the brush.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Brush GetMarkerOutlineByIndex(int index)
		{
			return this.XamGeographicMapView.GetMarkerOutlineByIndex(index);
		}

		/// <summary>
		/// Called when the control template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}

		/// <summary>
		/// Gets whether zooming keeps a fixed aspect ratio.
		/// </summary>
		public override bool UseFixedAspectZoom()
		{
			return true;
		}

		#region Peg

		/// <summary>
		/// Establishes a stable geographic location for the peg
		/// </summary>
		protected void UpdateGeographicPeg()
		{
			if (!(this.ViewportRect.IsEmpty))
			{
				if (this.ViewportRect.Width > 0)
				{
					if (this.ViewportRect.Height > 0)
					{
						double lon = XAxis.UnscaleValue(ViewportRect.Left);
						double lat = YAxis.UnscaleValue(ViewportRect.Top);
						this._geographicTopLeftPeg = new Point(lon, lat);
					}
				} // end w>0
			} // end !isempty
		}

		/// <summary>
		/// Moves the actual window so that the peg stays in the upper left corner of the data
		/// </summary>
		protected void SlideActualWindowRectToGeographicPeg()
		{
			// A peg that was never set (NaN) is taken from the current view first. If the viewport
			// is still empty, the peg stays NaN and nothing moves.
			if (double.IsNaN(this._geographicTopLeftPeg.X) || double.IsNaN(this._geographicTopLeftPeg.Y))
				UpdateGeographicPeg();
			double lon = _geographicTopLeftPeg.X;
			double lat = _geographicTopLeftPeg.Y;
			if (!(double.IsNaN(lon) | double.IsNaN(lat)))
			{
				double l, t, w, h;
				l = this.ActualWindowRect.Left;
				t = this.ActualWindowRect.Top;
				w = this.ActualWindowRect.Width;
				h = this.ActualWindowRect.Height;

				// A window wider than the map itself is left where it is.
				// CalculateActualWindowRect centres it instead.
				if (!(w > this._scaleTilesetRect.Width))
				{
					ScalerParams xParams = new ScalerParams(_unitRect, this.ViewportRect, XAxis.IsInverted);
					xParams.EffectiveViewportRect = this.EffectiveViewport;
					l = XAxis.GetScaledValue(lon, xParams) / this.ViewportRect.Width;

					if (l + w > this._scaleTilesetRect.Right)
					{
						l = this._scaleTilesetRect.Right - w;
					}
					else if (l < this._scaleTilesetRect.Left)
					{
						l = this._scaleTilesetRect.Left;
					}
				}


				if (!(h > this._scaleTilesetRect.Height))
				{
					ScalerParams yParams = new ScalerParams(_unitRect, this.ViewportRect, YAxis.IsInverted);
					yParams.EffectiveViewportRect = this.EffectiveViewport;
					t = YAxis.GetScaledValue(lat, yParams) / this.ViewportRect.Height;

					if (t + h > this._scaleTilesetRect.Bottom)
					{
						t = this._scaleTilesetRect.Bottom - h;
					}
					else if (t < this._scaleTilesetRect.Top)
					{
						t = this._scaleTilesetRect.Top;
					}
				}


				// Sent as a non-animated change so the resize does not produce a visible pan.
				WindowNotify(new Rect(l, t, w, h), false);
			}
		}
		#endregion //Peg
		#region SeriesViewer overrides

		/// <summary>
		/// Gets a value whether we're working with a map.
		/// </summary>
		public override bool IsMap
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the ActualWindowRect.
		/// </summary>
		/// <returns></returns>
		protected override Rect CalculateActualWindowRect()
		{
            Rect result = base.CalculateActualWindowRect();

			if (this.XAxis == null || this.YAxis == null)
			{
				// we may have possibly been called too early in initialization
				return result;
			}

			ScalerParams xParams = new ScalerParams(_unitRect, this.ViewportRect, XAxis.IsInverted);
			xParams.EffectiveViewportRect = this.EffectiveViewport;
			ScalerParams yParams = new ScalerParams(_unitRect, this.ViewportRect, YAxis.IsInverted);
			yParams.EffectiveViewportRect = this.EffectiveViewport;

			double scaledLeft = XAxis.GetScaledValue(_defaultWorldRect.Left, xParams);
			double scaledRight = XAxis.GetScaledValue(_defaultWorldRect.Right, xParams);
			double scaledTop = YAxis.GetScaledValue(_defaultWorldRect.Top, yParams);
			double scaledBottom = YAxis.GetScaledValue(_defaultWorldRect.Bottom, yParams);

			// The world's extent in 0..1 window space. Because the effective viewport is square,
			// this can be narrower than the unit rect on a wide control. Both the peg slide and
			// the clamping below use it.
			this._scaleTilesetRect = new Rect(scaledLeft / this.ViewportRect.Width, scaledBottom / this.ViewportRect.Height, (scaledRight - scaledLeft) / this.ViewportRect.Width, (scaledTop - scaledBottom) / this.ViewportRect.Height);



			double l = result.Left, t = result.Top;

			// When the window is larger than the map, it is centred on 0.5. Otherwise it is
			// clamped so that no area beyond the map edges shows.
			if (this.WindowRect.Width > this._scaleTilesetRect.Width)
			{
				l = 0.5 - this.WindowRect.Width / 2;
			}
			else if (l + result.Width > this._scaleTilesetRect.Right)
			{
				l = this._scaleTilesetRect.Right - this.WindowRect.Width;
			}
			else if (l < this._scaleTilesetRect.Left)
			{
				l = this._scaleTilesetRect.Left;
			}

			if (this.WindowRect.Height > this._scaleTilesetRect.Height)
			{
				t = 0.5 - this.WindowRect.Height / 2;
			}
			else if (t + this.WindowRect.Height > this._scaleTilesetRect.Bottom)
			{
				t = this._scaleTilesetRect.Bottom - this.WindowRect.Height;
			}
			else if (t < this._scaleTilesetRect.Top)
			{
				t = this._scaleTilesetRect.Top;
			}



			return new Rect(l, t, result.Width, result.Height);
		}

		/// <summary>
		/// Computes the square effective viewport centered in the given viewport.
		/// </summary>
		/// <returns></returns>
		protected override Rect ComputeEffectiveViewport(Rect viewportRect)
		{
            // The base result is discarded. This override always returns its own square rect.
            base.ComputeEffectiveViewport(this.ViewportRect);
			if (viewportRect.IsEmpty)
			{
				return Rect.Empty;
			}
			
			Rect trueRatio;
			if (viewportRect.Width > viewportRect.Height)
			{
				// Integer division keeps the square on whole pixels, e.g. an 800x600 viewport
				// gives a 600x600 square offset by 100.
				int horizontalDif = (int)(viewportRect.Width - viewportRect.Height) / 2;
				trueRatio = new Rect(viewportRect.Left + horizontalDif, viewportRect.Top, viewportRect.Height, viewportRect.Height);
			}
			else
			{
				int verticalDif = (int)(viewportRect.Height - viewportRect.Width) / 2;
				trueRatio = new Rect(viewportRect.Left, viewportRect.Top + verticalDif, viewportRect.Width, viewportRect.Width);
			}
			
			return trueRatio;
		}

		internal Rect GetEffectiveViewport(Rect viewportRect)
		{
			return this.ComputeEffectiveViewport(viewportRect);
		}




		/// <summary>
		/// Creates the view.
		/// </summary>
		/// <returns></returns>
		protected override SeriesViewerView CreateView()
		{

			SeriesViewerView view = new XamGeographicMapView(this);
			return view;
		}

		/// <summary>
		/// Gets the brush by index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		protected override Brush GetBrushByIndex(int index)
		{
			return this.XamGeographicMapView.GetBrushByIndex(index);
		}

		/// <summary>
		/// Gets the outline by index.
		/// </summary>
		/// <param name="index">The index.</param>
		/// <returns></returns>
		protected override Brush GetOutlineByIndex(int index)
		{
			return this.XamGeographicMapView.GetOutlineByIndex(index);
		}

		private void InitializeAxis(Axis axis)
		{
			if (axis != null)
			{
				axis.SeriesViewer = this;
			}
		}

		/// <summary>
		/// Called when [view created].
		/// </summary>
		/// <param name="view">The view.</param>
		protected override void OnViewCreated(SeriesViewerView view)
		{
			base.OnViewCreated(view);

			// manage the reference to the strongly typed view
			this.XamGeographicMapView = (XamGeographicMapView)view;
		}

		/// <summary>
		/// When implemented in a derived class, returns generated automation peers.
		/// </summary>
		/// <returns></returns>
		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new XamGeographicMapAutomationPeer(this);
		}

		/// <summary>
		/// Implements base behavior when the content area changes
		/// </summary>
		/// <param name="oldGridAreaRect">Old size of the content area</param>
		/// <param name="newGridAreaRect">New size of the content area</param>
		protected override void ProcessPlotAreaSizeChanged(Rect oldGridAreaRect, Rect newGridAreaRect)
		{
			// The axis viewports are updated before the peg slide, because the slide scales
			// through the axes with the new viewport.
			base.ProcessPlotAreaSizeChanged(oldGridAreaRect, newGridAreaRect);

			this.UpdateAxisViewport(this.XAxis);
			this.UpdateAxisViewport(this.YAxis);

			// maintain peg only if the chart size has changed
			if (oldGridAreaRect != newGridAreaRect)
			{
				this.SlideActualWindowRectToGeographicPeg();
			}

            // Applies any zoom that was requested before the viewport had a size.
            this.ZoomImmediate();
		}


		#region WindowScale

		/// <summary>
		/// Sets or gets the window scale
		/// </summary>
		[WidgetDefaultNumber(1)]
		public double WindowScale
		{
			get
			{
				return (double)GetValue(WindowScaleProperty);
			}
			set
			{
				SetValue(WindowScaleProperty, value);
			}
		}

		/// <summary>
		/// Sets or gets the actual window scale
		/// </summary>
		public double ActualWindowScale
		{
			get
			{
				return this._actualWindowScale;
			}
			protected set
			{
				double oldValue = this._actualWindowScale;
				this._actualWindowScale = value;
				this.RaisePropertyChanged(XamGeographicMap.ActualWindowScalePropertyName,
					oldValue, this._actualWindowScale);
			}
		}

		#endregion WindowScale

		/// <summary>
		/// Gets actual window rect scale in the horizontal direction.
		/// </summary>
		/// <returns>Tthe actual window rect scale.</returns>
		public override double GetActualWindowScaleHorizontal()
		{
			return this.ActualWindowScale;
		}

		/// <summary>
		/// Gets actual window rect scale in the vertical direction.
		/// </summary>
		/// <returns>Tthe actual window rect scale.</returns>
		public override double GetActualWindowScaleVertical()
		{
			return this.ActualWindowScale;
		}

		/// <summary>
		/// Updates all of SeriesViewer's 'Actual' window properties
		/// </summary>
		protected override void UpdateAcutalWindowProperties()
		{
			base.UpdateAcutalWindowProperties();

			// The smaller side is used, because zooming keeps a fixed aspect (UseFixedAspectZoom).
			double min = Math.Min(this.ActualWindowRect.Width, this.ActualWindowRect.Height);
			this.ActualWindowScale = min;

		}

		/// <summary>
		/// Handles properties updated in SeriesViewer
		/// </summary>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			if (propertyName == XamGeographicMap.XAxisPropertyName || propertyName == XamGeographicMap.YAxisPropertyName)
			{
				this.UnInitializeAxis(oldValue as Axis);
				this.InitializeAxis(newValue as Axis);
			}
			else if (propertyName == XamGeographicMap.WorldRectPropertyName)
			{
				// Changing WorldRect resets the zoom to the whole map. The steps below run in
				// dependency order: world rect, then axis range, then peg, then actual window.
				this.WindowRect = _unitRect;
				this.InvalidateActualWorldRect();
				this.UpdateAxisRange();
				this.UpdateGeographicPeg();
				this.ActualWindowRect = this.CalculateActualWindowRect();
				this.XamGeographicMapView.BackgroundContentNeedsRefresh();
			}
            else if (propertyName == XamGeographicMap.BackgroundContentPropertyName)
            {
                // The handlers are detached from the previous imagery before switching, so it no
                // longer raises events into this map or defers through it.
                if (this.BackgroundImagery != null)
                {
                    this.BackgroundImagery.ImageTilesReady -= new EventHandler<EventArgs>(msi_ImageTilesReady);
                    this.BackgroundImagery.DeferralHandler = null;
                }

				this.BackgroundImagery = this.BackgroundContent as GeographicMapImagery;
                if (this.BackgroundImagery != null)
                {
                    this.BackgroundImagery.ImageTilesReady += new EventHandler<EventArgs>(msi_ImageTilesReady);
                    this.BackgroundImagery.DeferralHandler = this;
                }

                this.XamGeographicMapView.OnBackgroundImageryProvided(oldValue as GeographicMapImagery, newValue as GeographicMapImagery);

				if (this.BackgroundImagery != null)
				{
					this.BackgroundImagery.GeographicMap = this;
					this.XamGeographicMapView.ActualWindowRectUpdated(this.ActualWindowRect);
					this.XamGeographicMapView.PixelScalingRatioChanged(this.ActualPixelScalingRatio);
				}
			}
			else if (propertyName == "ActualWindowRect")
			{
				this.XamGeographicMapView.ActualWindowRectUpdated(this.ActualWindowRect);
			}
			else if (propertyName == XamGeographicMap.ActualWorldRectPropertyName)
			{
				// re-render the data
				foreach (Series series in this.Series)
				{
					series.RenderSeries(false);
				}
			}
			else if (propertyName == XamGeographicMap.WindowScalePropertyName)
			{
				this.ActualWindowScale = this.WindowScale;
			}
			else if (propertyName == XamGeographicMap.ActualWindowScalePropertyName)
			{
				if (!this.SuspendWindowRect)
				{
					// SuspendWindowRect blocks this update, so scale changes made while the window
					// rect is being set do not feed back into it.
					this.UpdateWindowRect(this.GetActualWindowScaleHorizontal(), this.GetActualWindowScaleVertical());
				}
			}
			else if (propertyName == "ActualPixelScalingRatio")
			{
				this.XamGeographicMapView.PixelScalingRatioChanged(this.ActualPixelScalingRatio);
			}
            else if (propertyName == XamGeographicMap.ZoomablePropertyName)
            {
				this.UpdateOverviewPlusDetailPaneControlPanelVisibility();
            }
			else if (propertyName == "WindowRect")
			{
				// Every window rect change re-takes the peg, so the next resize keeps the latest
				// top-left place.
				this.UpdateGeographicPeg();
			}
		}

		#region Background Content support for multiple sources

		#region ImageTilesReady
		/// <summary>
		/// Occurs when image tiles are ready
		/// </summary>
		public event EventHandler<EventArgs> ImageTilesReady;

		private void msi_ImageTilesReady(object sender, EventArgs e)
		{
			if (this.ImageTilesReady != null)
			{
				this.ImageTilesReady(this, new EventArgs());
			}
		}
		#endregion ImageTilesReady

		#endregion Background Content support for multiple sources


		#region Xaxis, Yaxis

		private void UnInitializeAxis(Axis axis)
		{
			if (axis != null)
			{
				axis.SeriesViewer = null;
			}
		}
		#endregion Xaxis, Yaxis

		/// <summary>
		/// Both minimums are set before UpdateRange is called. This way each axis recomputes once,
		/// with a consistent minimum and maximum.
		/// </summary>
		private void UpdateAxisRange()
		{
			if (this.XAxis != null)
			{
				this.XAxis.MinimumValue = this.ActualWorldRect.Left;
				this.XAxis.MaximumValue = this.ActualWorldRect.Right;
			}

			if (this.YAxis != null)
			{
				this.YAxis.MinimumValue = this.ActualWorldRect.Top;
				this.YAxis.MaximumValue = this.ActualWorldRect.Bottom;
			}

			if (this.XAxis != null)
				XAxis.UpdateRange(true);
			if (this.YAxis != null)
				YAxis.UpdateRange(true);
		}
		#endregion SeriesViewer overrides
		#region Properties

		#region Internal Properties


		[TSSuppressSynthesizedInitializer]
		internal XamGeographicMapView XamGeographicMapView { get; set; }

		/// <summary>
		/// Returns a FontInfo object.
		/// </summary>
		/// <returns></returns>
		protected override FontInfo GetFontInfo()
		{
			// One FontInfo instance is reused and refreshed from the current font properties on
			// every call.
			if (null == this._fontInfo)
			{
				this._fontInfo = new FontInfo();
			}
			this._fontInfo.FontFamily = this.FontFamily;
			this._fontInfo.FontSize = this.FontSize;
			this._fontInfo.FontStyle = this.FontStyle;
			this._fontInfo.FontStretch = this.FontStretch;
			this._fontInfo.FontWeight = this.FontWeight;
			return this._fontInfo;

		}
		#endregion Internal Properties

		#endregion Properties

		#region Deferral Methods

		/// <summary>
		/// Register the content associated with the object that requires a callback after rendering.
		/// </summary>
		/// <param name="source">The object that requires a callback after rendering.</param>
		/// <param name="handler">The action to execute upon callback.</param>
		[WFSuppressWidgetMember]
		public void Register(DependencyObject source, Action<bool> handler)
		{
			this.RegisterBackgroundContent(source, handler);
		}

		/// <summary>
		/// Unregisters the content associated with the object that requires a callback after rendering.
		/// </summary>
		/// <param name="source">The object that required a callback after rendering.</param>
		[WFSuppressWidgetMember]
		public void UnRegister(DependencyObject source)
		{
			this.UnRegisterBackgroundContent(source);
		}

		/// <summary>
		/// Issues a command to refresh any deferred background content.
		/// </summary>
		public void DeferredRefresh()
		{
			this.DeferBackgroundRefresh();
		}
		#endregion Deferral Methods


		#region OPDMobileMode
		internal void DoUpdateOPDMobileMode(bool mobileMode)
		{
			this.UpdateOPDMobileMode(mobileMode);
		}
		#endregion


		/// <summary>
		/// Exports the visual data.
		/// </summary>
		public ChartVisualData ExportVisualData()
		{
			ChartVisualData result = new ChartVisualData();
			AxisVisualData primaryX = this.XAxis.ExportVisualData();
			AxisVisualData primaryY = this.YAxis.ExportVisualData();
			result.Axes.Add(primaryX);
			result.Axes.Add(primaryY);

			for (int i = 0; i < this.Series.Count; i++)
			{
				SeriesVisualData data = this.Series[i].ExportVisualData();
				result.Series.Add(data);
			}

			result.Name = this.Name;

			// The map has no separate axis or title area, so all three areas are reported as the
			// viewport.
			result.ContentArea = RectData.FromRect(this.ViewportRect);
			result.CentralArea = RectData.FromRect(this.ViewportRect);
			result.PlotArea = RectData.FromRect(this.ViewportRect);

			return result;
		}

		/// <summary>
		/// Does nothing in this class (which doesn't use the content viewport.)
		/// </summary>
		protected override Rect GetCurrentContentViewport(Rect viewportRect, Rect effectiveViewportRect, Rect windowRect)
		{
			// completely negates any ContentViewport stuff (which isn't pertainted or useful, anyway)
			return viewportRect;
		}

        internal void OnImageTilesReady()
        {
        }

		#region Friendly Zooming
		// instead of WindowRect deal with the concept of PendingZoomChange
		/// <summary>
		/// Determines the location that the zoom will perform to
		/// </summary>
		protected Rect PendingZoomChange
		{
			get
			{
				return this._pendingZoomChange;
			}
			set
			{
				this._pendingZoomChange = value;
			}
		}
		private Rect _pendingZoomChange = Rect.Empty;
		/// <summary>
		/// Zoom to the specified rect.
		/// </summary>
		/// <param name="geographic"></param>
		public void ZoomToGeographic(Rect geographic)
		{
			this.PendingZoomChange = geographic;
			this.ZoomImmediate();
		}

		private void ZoomImmediate()
		{
			if (this.ZoomIsReady)
			{
				if (!this.PendingZoomChange.IsEmpty)
				{
					Rect winRect = this.GetZoomFromGeographic(this.PendingZoomChange);
					// The pending zoom is cleared before notifying, so a re-entrant ZoomImmediate
					// call cannot apply it twice.
					this.PendingZoomChange = Rect.Empty;
					this.WindowNotify(winRect, false);
				}
			}
		}

		/// <summary>
		/// Gets whether or not this control is 'ready' to zoom
		/// </summary>
		public bool ZoomIsReady
		{
			get
			{
				// Converting a geographic rect needs a viewport with size, and both rects must be
				// non-empty.
				if (!(this.ViewportRect.IsEmpty) && !(this.EffectiveViewport.IsEmpty))
				{
					return true;
				}
				return false;
			}
		}
		#endregion // friendly zooming
	}
}
