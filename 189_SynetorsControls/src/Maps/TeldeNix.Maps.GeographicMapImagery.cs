using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Synetors;
using System.Runtime.Serialization.Json; // From System.Runtime.Serialization.dll
using Synetors.Controls.Charts;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// The lowest level interface for displaying raster images as imagery in the <see cref="XamGeographicMap"/>.
	/// </summary>
	[TemplatePart(Name = MultiScaleImageTemplatePartName, Type = typeof(XamMultiScaleImage))]
	[DontObfuscateAttribute]
	[WFWidget]
	[WfWidgetDescription(true)]
	public abstract class GeographicMapImagery : Control, INotifyPropertyChanged
	{
		private const string MultiScaleImageTemplatePartName = "MultiScaleImage";

        private IMapRenderDeferralHandler _deferralHandler;

		/// <summary>
		/// <see cref="GeographicMapImagery"/>
		/// </summary>
		protected GeographicMapImagery(XamMultiScaleTileSource tileSource)
		{
			// The order matters: the tile source must exist before CreateView, since derived views
			// may read it.
			this.DefaultStyleKey = typeof(GeographicMapImagery);
			
			this.TileSource = tileSource;

			// After creating the source, we need to create the view.
			this.View = this.CreateView();
			this.OnViewCreated(this.View);
		}

		protected virtual void OnViewCreated(GeographicMapImageryView view) {}

		protected virtual GeographicMapImageryView CreateView()
		{
			return new GeographicMapImageryView(this);
		}

		protected GeographicMapImageryView View { get; set; }

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// The template part may be missing; OnMSIProvided below then dereferences a null
			// image.
			this.MultiScaleImage = this.GetTemplateChild(GeographicMapImagery.MultiScaleImageTemplatePartName) as XamMultiScaleImage;
			this.OnMSIProvided();

			// We need to assign the TileSource here as well because it won't have been assigned during XamGeographicMap.OnApplyTemplate.
			// This is because it occurs before the GeographicMapImagery.OnApplyTemplate which will occur after XamGeographicMap has already been loaded.
			if (this.MultiScaleImage != null)
			{
				// The tile source is assigned here too because the map's template may be applied
				// before this control's template.
				this.MultiScaleImage.Source = this.TileSource;
                this.UpdateWindowRect();
			}
		}

		/// <summary>
		/// Gets or sets the new handler to use during creation of new BitmapSource objects.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[WFSuppressWidgetMember]
		public IMapRenderDeferralHandler DeferralHandler
		{
			get
			{
				return _deferralHandler;
			}
			set
			{
				_deferralHandler = value;

				if (this.MultiScaleImage != null)
					this.MultiScaleImage.DeferralHandler = value;
			}
		}


		/// <summary>
		/// Notifies listeners that the MultiScaleImage's ImageTiles are ready for export.
		/// </summary>
		public event EventHandler<EventArgs> ImageTilesReady;

		private void MultiScaleImage_ImageTilesReady(object sender, EventArgs e)
		{
			if (this.ImageTilesReady != null)
				this.ImageTilesReady(this, new EventArgs());
		}

		internal protected XamMultiScaleImage MultiScaleImage
		{
			get
			{
                return _multiScaleImage;
			}
            set
            {
                _multiScaleImage = value;

                // Applies the stored cache size to a newly supplied image so a size set before
                // templating is not lost.
                if (this.MultiScaleImage != null)
                {
                    this.MultiScaleImage.CacheSize = this.CacheSize;
                }

                if (this.PropertyChanged != null)
                    this.PropertyChanged(this, new PropertyChangedEventArgs(MultiScaleImageTemplatePartName));
            }
		}

		internal protected XamMultiScaleTileSource TileSource { get; set; }

		internal protected virtual void OnMSIProvided()
		{
			this.MultiScaleImage.ImageTilesReady += new EventHandler<EventArgs>(this.MultiScaleImage_ImageTilesReady);
            this.MultiScaleImage.DeferralHandler = this.DeferralHandler;
			this.MultiScaleImage.DownloadingImage += this.MultiScaleImage_DownloadingImage;
		}

		private void MultiScaleImage_DownloadingImage(object sender, DownloadingMultiScaleImageEventArgs args)
		{
			if (this.DownloadingImage != null)
				this.DownloadingImage(this, args);
		}

		private void UpdateWindowRect()
		{
			if (this.MultiScaleImage == null)
				return;

			 View.NeedsRefresh();
		}

		/// <summary>
		/// Reacts to an updated property and notifies the listeners of <see cref="PropertyChanged"/>.
		/// </summary>
		protected void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				case WindowRectPropertyName:
					this.UpdateWindowRect();
					break;
				case GeographicMapPropertyName:
					this.View.NeedsRefresh();
					break;
			}

			if (this.PropertyChanged != null)
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Raised when a property of the <see cref="GeographicMapImagery"/> has updated.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private const string WindowRectPropertyName = "WindowRect";

		/// <summary>
		/// This should not be settable by users, but is public for FM data binding.
		/// </summary>
		public Rect WindowRect
		{
			get { return (Rect)GetValue(WindowRectProperty); }
			set { SetValue(WindowRectProperty, value); }
		}

		public static readonly DependencyProperty WindowRectProperty = DependencyProperty.Register(
			"WindowRect",
			typeof(Rect),
			typeof(GeographicMapImagery),
			new PropertyMetadata(Rect.Empty, (sender, e) =>
			{
				((GeographicMapImagery)sender).OnPropertyUpdated(
					GeographicMapImagery.WindowRectPropertyName,
					e.OldValue, e.NewValue);
			}));

		private const string GeographicMapPropertyName = "GeographicMap";

		public XamGeographicMap GeographicMap
		{
			get { return (XamGeographicMap)GetValue(GeographicMapProperty); }
			set { SetValue(GeographicMapProperty, value); }
		}

		public static readonly DependencyProperty GeographicMapProperty = DependencyProperty.Register(
			GeographicMapImagery.GeographicMapPropertyName,
			typeof(XamGeographicMap),
			typeof(GeographicMapImagery),
			new PropertyMetadata(null, OnGeographicMapChanged));

		private static void OnGeographicMapChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((GeographicMapImagery)d).OnGeographicMapChanged((XamGeographicMap)e.OldValue, (XamGeographicMap)e.NewValue);
		}

		private void OnGeographicMapChanged(XamGeographicMap oldValue, XamGeographicMap newValue)
		{
			this.OnPropertyUpdated(GeographicMapPropertyName, oldValue, newValue);
		}

		XamMultiScaleImage _multiScaleImage;

		/// <summary>
		/// The default of Int32.MaxValue puts no practical limit on the tile cache.
		/// </summary>
		int _CacheSize = Int32.MaxValue;

		public int CacheSize
		{
			get { return _CacheSize; }
			set
			{
				this._CacheSize = value;
				if (this.MultiScaleImage != null)
					this.MultiScaleImage.CacheSize = this.CacheSize;
			}
		}

		/// <summary>
		/// Clears the cache for all tiles.
		/// </summary>
		public void ClearTileCache()
		{
			// Invalidating layer 0 at tile 0,0 clears all cached tiles.
			if (this.MultiScaleImage != null)
				this.MultiScaleImage.InvalidateTileLayer(0, 0, 0, 0);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			// Layout skips refresh only when both world dimensions are non-positive; one positive
			// dimension still refreshes.
			if (this.GeographicMap == null || (this.GeographicMap.WorldRect.Width <= 0 && this.GeographicMap.WorldRect.Height <= 0))
				return finalSize;

			return this.Refresh(finalSize);
		}

		internal protected Size Refresh(Size finalSize)
		{
			// Sizes below one pixel are skipped so the divisions by width and height below never
			// divide by zero.
			if (this.GeographicMap == null || finalSize.Width < 1 || finalSize.Height < 1)
				return finalSize;

			XamGeographicMap gm = this.GeographicMap;

			Rect finalRect = new Rect(0, 0, finalSize.Width, finalSize.Height);
			Rect viewport = gm.GetEffectiveViewport(finalRect);

			this.MultiScaleImage.Arrange(finalRect);

			double w = viewport.Width;

            Rect indexUnitRect = XamGeographicMap._defaultWorldRect;
            Rect actualWorldRect = gm.ActualWorldRect;

            // The smaller window side drives the scale, so the map never zooms beyond the narrower
            // window dimension.
            double windowMin = Math.Min(WindowRect.Height, WindowRect.Width);
            // For example, an actual world 180 wide against a 360-wide default gives a ratio of
            // 0.5, halving the viewport width.
            double indexXRatio = actualWorldRect.Width / indexUnitRect.Width;
            //
            // Calculate the new dimensions of the MultiScaleImage, defined by the viewport width/height.
            //
            // By calculating the difference between the unit rect that represents the 1:1 size of the map (using lat/lon that usually means 360x180)
            // and the actual world rect (using the lat/lon values of the Map displayed which could be any subset of 360x180), we can determine the ratio needed
            // to adjust the default width/height of the MultiScaleImage view.
            MultiScaleImage.ViewportWidth = (finalRect.Width / w) * windowMin * indexXRatio;

            // Scaling changes the origin of the MultiScaleImage. Since the desired Viewport (WindowRect) is
            // always smaller than the actual world rect, it's an easy calculation to see how the map has to be re-scaled since the ratio will never be greater than 1.0.

            // Need to offset the image as the size for the viewport uses different heights/widths for the edges.
            // New calculation is necessary to translate (x,y) = { Actual Xaxis/Yaxis Scaling Positions - Default Xaxis/Yaxis Scaling Position } * The Scaling Ratio

            NumericXAxis xaxis = this.GeographicMap.XAxis;
            NumericYAxis yaxis = (NumericYAxis)this.GeographicMap.YAxis;

            ScalerParams scalerParamsX = new ScalerParams(this.WindowRect, finalRect, xaxis.IsInverted) { EffectiveViewportRect = viewport };
            ScalerParams scalerParamsY = new ScalerParams(this.WindowRect, finalRect, yaxis.IsInverted) { EffectiveViewportRect = viewport };

            double xaxisDefaultOffset = xaxis.GetScaledValue(indexUnitRect.Left, scalerParamsX);
            double yacisDefaultOffset = yaxis.GetScaledValue(indexUnitRect.Bottom, scalerParamsY);
            
            // The origin calculation is performed on the "WindowRect" space which is the Window that MSI displays when the viewport = MultiScaleImage,ViewportWidth x MultiScaleImage.Viewport/Width (* HeightRatio).
            // Same Width but a new Height.
            double posXRatio = - xaxisDefaultOffset / finalRect.Width;
            double posYRatio = - yacisDefaultOffset / finalRect.Height;

            double posX = posXRatio * MultiScaleImage.ViewportWidth;
            // Y uses the same ViewportWidth scaled by the panel's aspect ratio, since the image
            // keeps one width and derives its height.
            double posY = posYRatio * MultiScaleImage.ViewportWidth * (finalRect.Height / finalRect.Width);

            Point newCoordinate = new Point(posX, posY);
            MultiScaleImage.ViewportOrigin = newCoordinate;
            
            return finalSize;
		}

		internal void NeedsRefresh()
		{
			this.View.NeedsRefresh();
		}

		internal void PixelScalingRatioChanged(double pixelRatio)
		{
			this.View.PixelScalingRatioChanged(pixelRatio);
		}

		/// <summary>
		/// Occurs when an image in the <see cref="XamMultiScaleImage"/> is downloading.
		/// </summary>
		public event DownloadingMultiScaleImageEventHandler DownloadingImage;
	}
}
