using System;
using System.Windows;
using Synetors.Controls.Charts;
using System.Windows.Controls;
using Synetors.Controls.Charts.VisualData;
using Synetors.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// This is the base class for a Geographic Optimized series.  
	/// </summary>
	/// <seealso cref="GeographicContourLineSeries"/>
	/// <seealso cref="GeographicPolygonSeries"/>
	/// <seealso cref="GeographicPolylineSeries"/>
    public abstract class GeographicMapSeriesHost : Series
    {
		/// <summary>
		/// Set once from CreateSeries in the constructor; the setter is private so the hosted
		/// series never changes afterwards.
		/// </summary>
		private Series _hostedSeries;

		#region Member Variables

		private const string VisibleFromScalePropertyName = "VisibleFromScale";
		
		#endregion // Member Variables

		#region Constructor

        /// <summary>
        /// Creates a new GeographicMapSeriesHost instance, ensuring that the HostedSeries property has a value, by calling "CreateSeries".
        /// </summary>
        public GeographicMapSeriesHost()
        {
			// Calls a virtual method from the constructor, so subclass overrides run before their
			// own constructors and field initializers.
			this.HostedSeries = CreateSeries();
        }
        #endregion // Constructor

        #region Subclass Interface

        protected abstract Series CreateSeries();

        #endregion // Subclass Interface

        #region Public Properties

        /// <summary>
        /// Returns true since this series is a geographic series.
        /// </summary>
        public override bool IsGeographic
		{
			get { return true; }
		}

		/// <summary>
		/// Resolves the hosted series.
		/// </summary>
		/// <returns>The Series for host.</returns>
		protected override Series ResolveHostedSeries()
		{
			return this.HostedSeries;
		}

		/// <summary>
		/// Gets the hosted series instance. Sets the actual value of the hosted series.
		/// </summary>
		protected internal Series HostedSeries
		{
			get
			{
				return this._hostedSeries;
			}
			private set
			{
                // Skips rebinding when the same instance is assigned again.
                if (this.HostedSeries == value)
                    return;

				this._hostedSeries = value;

				// Applies bindings and cursor settings only after the field is set, since the
				// handlers read HostedSeries.
				OnHostedSeriesUpdated();
			}
		}

		/// <summary>
		/// Called when the hosted series is updated. Ensures that <see cref="DisableCursorEventsForSeries"/> is called and notifies the host view.
		/// </summary>
		protected virtual void OnHostedSeriesUpdated()
		{
			// Pointer events are handled by the host, so the hosted series is kept from raising
			// its own.
			this.DisableCursorEventsForSeries(this.HostedSeries);

			// HostView must already exist here; this runs from the constructor via the
			// HostedSeries setter.
			this.HostView.OnHostedSeriesUpdated();	
		}

        #endregion // Public Properties

        #region SeriesSelection

        /// <summary>
		/// Gets the geographic map series hosted item for the provided world coordinates.
		/// </summary>
		/// <param name="world">The world coordinates.</param>
		/// <returns>The item of the hosted series at the given coordinates.</returns>
		public override object GetItem(Point world)
		{
			return this.GetSeriesItem(this.HostedSeries, world);
		}
		#endregion // SeriesSelection

        #region SeriesView

        /// <summary>
		/// Creates a new HostSeriesView instance, and ensures that the view is assigned to HostView.
		/// </summary>
		/// <returns>Newly created series view instance.</returns>
        protected override SeriesView CreateView()
		{
			return new HostSeriesView(this);
		}

        /// <summary>
        /// Called after the "View" is created.
        /// </summary>
        /// <param name="view">The created view.</param>
        protected override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);

            // Uses "as", so a view not derived from HostSeriesView leaves HostView null and later
            // notifications throw.
            this.HostView = view as HostSeriesView;
        }

        #region NonPublic Properties

        /// <summary>
        /// Gets or sets the view associated with this Geographic Map Series host.
        /// </summary>
        [TSSuppressSynthesizedInitializer]
        internal HostSeriesView HostView { get; set; }
		#endregion // NonPublic Properties

		#endregion // SeriesView

		#region Public Properties

		/// <summary>
		/// Gets or sets the scale the map is zoomed to, under which this series will not be displayed.
		/// </summary>
		[WidgetDefaultNumber(1)]
		public double VisibleFromScale
		{
			get { return (double)this.GetValue(VisibleFromScaleProperty); }
			set { this.SetValue(VisibleFromScaleProperty, value); }
		}

		#endregion // Public Properties

		#region Property Updated

		/// <summary>
		/// Called when the series hosts property has been changed. 
		/// </summary>
		/// <param name="sender">The sender series.</param>
		/// <param name="propertyName">The name of the updated property.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void PropertyUpdatedOverride(
			object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case "SeriesViewer":
					// Handlers are moved from the old viewer to the new one so a series leaving a
					// map stops reacting to its zoom.
					this.HostedSeries.SeriesViewer = this.SeriesViewer;
					SeriesViewer oldSeriesViewer = oldValue as SeriesViewer;
					if (oldSeriesViewer != null)
					{
						oldSeriesViewer.ActualWindowRectChanged -= this.SeriesViewer_ActualWindowRectChanged;
					}

					if (this.SeriesViewer != null)
					{
						this.SeriesViewer.ActualWindowRectChanged += this.SeriesViewer_ActualWindowRectChanged;
					}

					// Re-evaluated at once so visibility matches the new viewer's current zoom
					// without waiting for the next change.
					this.ApplyVisibleFromScale();
					break;

				case "SyncLink":
					this.HostedSeries.SyncLink = this.SyncLink;
					break;

				case "VisibleFromScale":
					this.ApplyVisibleFromScale();
					break;

				case "Index":
					this.HostedSeries.Index = this.Index;
					break;
				case "ItemsSource":
					this.HostView.OnItemsSourceUpdated();
					break;
				case "Resolution":
					this.HostView.OnResolutionUpdated();
					break;
				case "TransitionDuration":
					this.HostView.OnTransitionDurationUpdated();
					break;
				case "Opacity":
					this.HostView.OnOpacityUpdated();
					break;
			}
		}

		/// <summary>
		/// Does nothing until both a viewer and a hosted series exist; it is re-run when the viewer
		/// is set.
		/// </summary>
		private void ApplyVisibleFromScale()
		{
			if (this.SeriesViewer == null || this.HostedSeries == null)
				return;

			// ActualWindowRect width is the fraction of the world in view, so smaller means more
			// zoomed in. With VisibleFromScale 0.25, a width of 0.5 hides the series and 0.2 shows
			// it; the default 1.0 shows it at full extent.
			if (this.SeriesViewer.ActualWindowRect.Width > this.VisibleFromScale)
			{
				this.HostedSeries.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.HostedSeries.Visibility = Visibility.Visible;
			}
		}

		void SeriesViewer_ActualWindowRectChanged(object sender, RectChangedEventArgs e)
		{
			this.ApplyVisibleFromScale();
		}

		#endregion // Property Updated

		#region Render

		/// <summary>
		/// Renders this series and its hosted series implementation.
		/// </summary>
		/// <param name="animate">Whether the change should be animated.</param>
		public override void RenderSeries(bool animate)
		{
			// The host renders its own part first, then the hosted series draws the actual
			// content.
			base.RenderSeries(animate);
			if (this.HostedSeries != null)
			{
				this.HostedSeries.RenderSeries(animate);
			}
		}

		/// <summary>
		/// Renders this series and associated hosted series implementation.
		/// </summary>
		/// <param name="viewportRect">The viewport rectangle.</param>
		/// <param name="windowRect">The window rectangle.</param>
		/// <param name="surface">The surface to render to.</param>
		/// <param name="viewIdentifier">The identifier of the alternate view.</param>
		/// <param name="effectiveScalingRatio">The effective scaling ratio.</param>
		public override void RenderAlternateView(Rect viewportRect, Rect windowRect, RenderSurface surface, string viewIdentifier, double effectiveScalingRatio)
		{
			if (this.HostedSeries != null)
			{
				this.HostedSeries.RenderAlternateView(viewportRect, windowRect, surface, viewIdentifier,effectiveScalingRatio);
			}
		}

		#endregion // Render

		#region SVD

		/// <summary>
		/// Exports the visual data of this series, including that of the hosted series.
		/// </summary>
		/// <param name="svd">The visual data to fill.</param>
		protected override void ExportVisualDataOverride(object svd)
		{
			// The hosted series' visual data is copied into the host's, so exports describe what
			// is actually drawn.
			base.ExportVisualDataOverride(svd);
			if (this.HostedSeries != null)
			{
				// make temp reference to the hosted series' version of the series visual data
				SeriesVisualData sd = this.HostedSeries.ExportVisualData();

				// copy the data to the geographic series visual data we have been passed.
				this.CopyVisualData(svd, sd);
			}
		}

		#endregion // SVD

		#region Dependency Properties

		/// <summary>
		/// Identifies the VisibleFromScale dependency property.
		/// </summary>
		public static readonly DependencyProperty VisibleFromScaleProperty =
			DependencyProperty.Register(VisibleFromScalePropertyName, typeof(double), typeof(GeographicMapSeriesHost), new PropertyMetadata(1.0, (sender, e) =>
			{
				((GeographicMapSeriesHost)sender).
					 RaisePropertyChanged(GeographicMapSeriesHost.VisibleFromScalePropertyName, e.OldValue, e.NewValue);
			}));

		#endregion // Dependency Properties
	}
}
