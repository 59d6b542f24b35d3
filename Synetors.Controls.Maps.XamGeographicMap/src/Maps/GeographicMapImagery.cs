using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Represents a control capable of rendering a MultiScale Image 
	/// </summary>
	/// <seealso cref="DeepZoomTileImagery"/>
	/// <seealso cref="StreamTileImagery"/>
	[DontObfuscate]
	
	[TemplatePart(Name = MultiScaleImageTemplatePartName, Type = typeof(XamMultiScaleImage))]
	public abstract class GeographicMapImagery : Control, INotifyPropertyChanged
	{
		#region INotifyPropertyChanged members

		private PropertyChangedEventHandler _propertyChanged;

		// Summary:
		//     Occurs when a property has changed.
		public event PropertyChangedEventHandler PropertyChanged
		{
			add { this._propertyChanged += value; }
			remove { this._propertyChanged -= value; }
		}


		#endregion INotifyPropertyChanged members

		/// <summary>
		/// Constructs an instance of GeographicMapImagery
		/// </summary>
		/// <param name="tileSource">The XamMultiScaleTileSource that describes the imagery.</param>
		protected GeographicMapImagery(XamMultiScaleTileSource tileSource )
        {
			this.DefaultStyleKey = typeof(GeographicMapImagery);
			this.TileSource = tileSource;
			this.View = this.CreateView( );
            this.OnViewCreated( this.View );
        }

        /// <summary>
        /// Invoked after the <see cref="View"/> has been created.
        /// </summary>
        protected virtual void OnViewCreated( GeographicMapImageryView view )
        {

        }

        /// <summary>
        /// Creates the GeographicMapImageryView instance.
        /// </summary>
        protected virtual GeographicMapImageryView CreateView( )
        {
            return new GeographicMapImageryView( this );
        }

        /// <summary>
        /// Gets the <see cref="GeographicMapImageryView"/> instance associated with this instance.
        /// </summary>
        protected GeographicMapImageryView View {
            get;
            set;
        }

        #region MultiScaleImageTemplatePartName Members

        private const string MultiScaleImageTemplatePartName = "MultiScaleImage";

        /// <summary>
        /// Builds a visual tree for this instance.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // The template part is optional. Without it, MultiScaleImage stays null and window
            // updates are ignored.
            MultiScaleImage = this.GetTemplateChild(MultiScaleImageTemplatePartName) as XamMultiScaleImage;

			if (this.MultiScaleImage == null)
				return;

			this.MultiScaleImage.Source = this.TileSource;
			// The tile source is assigned before the refresh, so the view redraws with the imagery
			// attached.
			this.UpdateWindowRect( );
        }

        private void UpdateWindowRect()
        {
			if (this.MultiScaleImage != null)
				this.View.NeedsRefresh( );

        }

        #endregion
		#region PropertyUpdated Members

		private const string WindowRectPropertyName = "WindowRect";
		private const string GeographicMapPropertyName = "GeographicMap";

		#region Overrides

		protected void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				case (WindowRectPropertyName):
					UpdateWindowRect();
					break;
				case (GeographicMapPropertyName):
                    NeedsRefresh();
					break;

			}

			// Notification comes after the refresh work, so listeners see an already updated view.
			if (_propertyChanged != null)
			{
				_propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion // Overrides
		#endregion
		#region WindowRect Property

		/// <summary>
		/// Identifies the <see cref="WindowRect"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty WindowRectProperty =
			DependencyProperty.Register(WindowRectPropertyName, typeof(Rect), typeof(GeographicMapImagery),
				new PropertyMetadata(Rect.Empty,
					(sender, e) => (sender as GeographicMapImagery).OnPropertyUpdated(WindowRectPropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets or sets the WindowRect.
		/// </summary>
		public Rect WindowRect
		{
			get
			{
				return (Rect)this.GetValue(WindowRectProperty);
			}
			set
			{
				this.SetValue(WindowRectProperty, value);
			}
		}

		#endregion // WindowRect Property
		#region GeographicMap Property

		/// <summary>
		/// Identifies the <see cref="GeographicMap"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GeographicMapProperty =
			DependencyProperty.Register(GeographicMapPropertyName, typeof(XamGeographicMap), typeof(GeographicMapImagery),
				new PropertyMetadata(null, new PropertyChangedCallback(OnGeographicMapChanged)));

		/// <summary>
		/// Gets or sets the GeographicMap.
		/// </summary>
		public XamGeographicMap GeographicMap
		{
			get
			{
				return (XamGeographicMap)this.GetValue(GeographicMapProperty);
			}
			set
			{
				this.SetValue(GeographicMapProperty, value);
			}
		}

		private static void OnGeographicMapChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((GeographicMapImagery)d).OnGeographicMapChanged((XamGeographicMap)e.OldValue, (XamGeographicMap)e.NewValue);
		}

		private void OnGeographicMapChanged(XamGeographicMap oldValue, XamGeographicMap newValue)
		{
			this.OnPropertyUpdated(GeographicMapPropertyName, oldValue, newValue);
		}

		#endregion // GeographicMap Property
		/// <summary>
		/// Gets or sets the internal Multiscale image that houses the imagery.
		/// </summary>
		internal XamMultiScaleImage MultiScaleImage { get; set; }

		/// <summary>
		/// The XamMultiScaleTileSource that describes the imagery.
		/// </summary>
		protected internal XamMultiScaleTileSource TileSource { get; set; }


		/// <summary>
		/// Invoked when the final size has been computed in an ArrangeOveride call.
		/// </summary>
		/// <param name="finalSize">The size of the panel</param>
		/// <returns></returns>
		protected override Size ArrangeOverride(Size finalSize)
		{
			// Do not calculate the viewport dimension unless the GeographicMap
			// is sufficiently initialized. (IE. ActualWorldRect is greater than 0) 
			if (this.GeographicMap != null &&
				(0 < this.GeographicMap.WorldRect.Width ||
					0 < this.GeographicMap.WorldRect.Height)
				)
			{
				// Refresh is skipped until the map has a non-zero world rect, because the viewport
				// scale divides by world dimensions.
				return this.Refresh(finalSize);
			}

			return finalSize;
		}


		protected internal Size Refresh(Size finalSize)
		{
			if (this.GeographicMap == null ||
				this.MultiScaleImage == null ||
				finalSize.Width < 1 ||
				finalSize.Height < 1)
			{
				return finalSize;
			}

			Rect rect = new Rect(0, 0,
								finalSize.Width, finalSize.Height);

			Rect effectiveViewport = this.GeographicMap.GetEffectiveViewport(rect);

			// Refresh returns early above when OnApplyTemplate has not found the MultiScaleImage,
			// so it is set here.
			this.MultiScaleImage.Arrange(rect);


			Rect defaultWorldRect = XamGeographicMap._defaultWorldRect;
			Rect actualWorldRect = this.GeographicMap.ActualWorldRect;

			// Calculate the viewportWidth of the multiscale image            

			double diameter = Math.Min(
				this.WindowRect.Height,
				this.WindowRect.Width);

			// This ratio makes the imagery scale with how much of the default world the map
			// actually shows. For example, if the actual world is half as wide, difference is 0.5
			// and the viewport width halves.
			double difference = actualWorldRect.Width / defaultWorldRect.Width;

			// MultiScaleImage viewport units are fractions of the image width. For example, if the
			// rect is 800 wide, the effective viewport is 400 wide, diameter is 1 and difference
			// is 1, then ViewportWidth is 2.
			this.MultiScaleImage.ViewportWidth = rect.Width / effectiveViewport.Width * diameter * difference;


			// Calulate the Viewport Center of the Multiscale Image

			// convert the upper left corner of the world rectangle into the viewport's coord system
			// then use it to align the visible map with the actualWindow

			NumericXAxis xAxis = this.GeographicMap.XAxis;
			NumericYAxis yAxis = this.GeographicMap.YAxis;

			ScalerParams xParams = new ScalerParams(this.WindowRect, rect, xAxis.IsInverted);
			xParams.EffectiveViewportRect = effectiveViewport;

			ScalerParams yParams = new ScalerParams(this.WindowRect, rect, yAxis.IsInverted);
			yParams.EffectiveViewportRect = effectiveViewport;


			// The world rect's left and bottom edges are projected to screen pixels with the
			// effective viewport. The image origin is then shifted so the tile corner lands on
			// those pixels.
			double leftCorner = xAxis.GetScaledValue(defaultWorldRect.Left, xParams);
			double bottomCorner = yAxis.GetScaledValue(defaultWorldRect.Bottom, yParams);


			double xOrigin = -leftCorner / rect.Width * this.MultiScaleImage.ViewportWidth;
			// The vertical origin is also expressed in image-width units, hence the
			// height-over-width factor.
			double yOrigin = -bottomCorner / rect.Height * this.MultiScaleImage.ViewportWidth * (rect.Height / rect.Width);

			this.MultiScaleImage.ViewportOrigin = new Point(xOrigin, yOrigin);
			


			return finalSize;
		}

        internal void NeedsRefresh( )
        {
            this.View.NeedsRefresh( );
        }

	}
}
