using System;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Synetors;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// <see cref="TrendLineLayer"/> is an <see cref="AnnotationLayer"/> which plots a <see cref="TrendLineType"/> over a <see cref="TargetSeries"/>.
	/// </summary>
	[HybridJavaSuppressWidget]
	[AutoModuleName("DataChartAnnotation")]
	public class TrendLineLayer : AnnotationLayer
	{
		#region dependency properties

		/// <summary>
		/// Identifies the TargetSeries Dependency Property.
		/// </summary>
		public static readonly DependencyProperty TargetSeriesProperty = DependencyProperty.Register(TargetSeriesPropertyName, typeof(Series),
			typeof(TrendLineLayer), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as TrendLineLayer).RaisePropertyChanged(TargetSeriesPropertyName, e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the ActualTargetSeries read-only dependency property.
		/// This property indicates the actual Series On which the <see cref="TrendLineLayer"/> is calculating.
		/// <para>This property supports data-binding and animations.</para>
		/// </summary>
		public static readonly DependencyProperty ActualTargetSeriesProperty = DependencyProperty.Register(ActualTargetSeriesPropertyName, typeof(Series),
			typeof(TrendLineLayer), new PropertyMetadata(null, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as TrendLineLayer).RaisePropertyChanged(ActualTargetSeriesPropertyName, e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the TrendLineType dependency property.
		/// </summary>
		public static readonly DependencyProperty TrendLineTypeProperty = DependencyProperty.Register("TrendLineType", typeof(TrendLineType),
			typeof(TrendLineLayer), new PropertyMetadata(TrendLineType.None, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as TrendLineLayer).RaisePropertyChanged("TrendLineType", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the TrendLinePeriod dependency property.
		/// </summary>
		public static readonly DependencyProperty TrendLinePeriodProperty = DependencyProperty.Register("TrendLinePeriod", typeof(System.Int32),
			typeof(TrendLineLayer), new PropertyMetadata(7, delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as TrendLineLayer).RaisePropertyChanged("TrendLinePeriod", e.OldValue, e.NewValue);
		}));

		#endregion

		#region properties

		/// <summary>
		/// Gets or sets the series on which the trend line is calculated.
		/// </summary>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[TSWidgetNameBinding("bindSeries:series:Ig*SeriesComponent")]
		public Series TargetSeries
		{
			get { return (Series)this.GetValue(TargetSeriesProperty); }
			set { this.SetValue(TargetSeriesProperty, value); }
		}

		/// <summary>
		/// Gets the series on which the trend line is actually calculated.
		/// </summary>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		public Series ActualTargetSeries
		{
			get { return (Series)this.GetValue(ActualTargetSeriesProperty); }
			private set { this.SetValue(ActualTargetSeriesProperty, value); }
		}

		/// <summary>
		/// Gets or sets the type of trend line to plot.
		/// </summary>
		[WidgetDefaultString("none")]
		public TrendLineType TrendLineType
		{
			get { return (TrendLineType)this.GetValue(TrendLineTypeProperty); }
			set { this.SetValue(TrendLineTypeProperty, value); }
		}

		/// <summary>
		/// Gets or sets the period used by average trend lines.
		/// </summary>
		[WidgetDefaultNumber(7d)]
		public int TrendLinePeriod
		{
			get { return (int)this.GetValue(TrendLinePeriodProperty); }
			set { this.SetValue(TrendLinePeriodProperty, value); }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TrendLineLayer"/> class.
		/// </summary>
		public TrendLineLayer()
			: base()
		{
			this.DefaultStyleKey = typeof(TrendLineLayer);
		}
		#endregion

		#region Member Variables

		#region Private & Internal
		// stores the layer's original brush so it can be restored
		// when there is no target series
		private Brush _originalActualBrush;
		#endregion

		#region Const Strings

		#region PropNames

		internal const string TargetSeriesPropertyName = "TargetSeries";
		internal const string ActualTargetSeriesPropertyName = "ActualTargetSeries";
		#endregion

		#endregion

		#endregion
		#region overrides

		/// <summary>
		/// Creates a new instance of this layer for cloning.
		/// </summary>
		/// <returns>A new TrendLineLayer.</returns>
		protected override Series CreateCloneInstance()
		{
			return new TrendLineLayer();
		}

		/// <summary>
		/// Called when the control template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
		}

		/// <summary>
		/// Called by the base class to create an instance of the Series.View.
		/// This created view is used to surface the Series rendering instructions
		/// and maintain the shape collections used for rendering.
		/// </summary>
		/// <returns>An instance of TrendLineLayerView.</returns>
		protected override SeriesView CreateView()
		{
			return new TrendLineLayerView(this);
		}

		/// <summary>
		/// Called immediately after CreateView, this method allows the type to perform extended operations
		/// or to track worker object references allocated in other classes.
		/// </summary>
		/// <param name="view">This SeriesView instance.</param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			this.TrendLineLayerView = (TrendLineLayerView)view;
		}
		/// <summary>
		/// Gets whether the series represents an annotation layer.
		/// </summary>
		public override bool IsAnnotationLayer
		{
			get { return true; }
		}

		/// <summary>
		/// Gets whether this layer renders only a line.
		/// </summary>
		public override bool IsLineOnly
		{
			get { return true; }
		}

		#endregion
		#region internal

		/// <summary>
		/// Gets whether the TrendLineLayer can use the Legend.
		/// </summary>
		public override bool IsUsableInLegend
		{
			get { return UseLegend && ActualTargetSeries != null; }
		}

		[TSSuppressSynthesizedInitializer]
		protected TrendLineLayerView TrendLineLayerView 
		{ 
			get;
			set;
		}
		#endregion // internal

		#region public methods

		/// <summary>
		/// Renders the <see cref="TrendLineLayer"/> when its ActualTargetSeries renders, or when any
		/// series renders while there is no ActualTargetSeries.
		/// </summary>
		protected override void OnDependentSeriesRender(Series series, bool animate)
		{
			// The layer redraws only after its own target series renders, so the trend line is
			// computed from the target's current points; with no target any series render triggers
			// it.
			if (this.ActualTargetSeries == null || this.ActualTargetSeries == series)
			{
				// Skipped while the content is dirty, because a pending full refresh will redraw
				// the layer anyway.
				if (!this.ContentInfo.IsDirty)
				{
					this.RenderSeries(animate);
				}
			}
		}

		/// <summary>
		/// Returns whether or not the specified <see cref="Series"/> object is a valid
		/// <see cref="TargetSeries"/> object.
		/// </summary>
		/// <param name="series">The series.</param>
		/// <remarks>
		/// This method can be overridden by derrived classes to add additional restrictions
		/// on what series can serve as target series. A call to the base method should always
		/// be made and the override should simply exit with false if the base class returns false.
		/// If the base class returns true, then the override can apply any additional criteria required
		/// for validity.
		/// </remarks>
		protected override bool IsSeriesValid(Series series)
		{
			if (series == null)
			{
				return false;
			}
			// A layer cannot trend itself, and other annotation layers or stacked series are
			// rejected below.
			if (series == this)
			{
				return false;
			}
			// The target must belong to the same viewer, since the trend line manager comes from
			// the target's view.
			if (series.SeriesViewer != this.SeriesViewer)
			{
				return false;
			}
			if (series.IsAnnotationLayer || series.IsStacked)
			{
				return false;
			}
			return true;
		}

		#endregion		

		#region Rendering

		/// <summary>
		/// Renders the layer to the thumbnail surface, rendering the target series thumbnail when needed.
		/// </summary>
		protected internal override void RenderThumbnail(Rect viewportRect, RenderSurface surface)
		{
			base.RenderThumbnail(viewportRect, surface);

			// The thumbnail trend line manager is created from the target's ThumbnailView, so that
			// view must exist before this layer's thumbnail view sets up its manager.
			if (ActualTargetSeries != null)
			{
				if (ActualTargetSeries.ThumbnailView == null)
				{
					ActualTargetSeries.RenderThumbnailFrame();
				}
			}

			View.PrepSurface(surface);

			TrendLineLayerView tlView = this.ThumbnailView as TrendLineLayerView;

			// The target is rendered again once after its thumbnail manager is attached, so the
			// trend points get computed; the flag stops it repeating on later calls.
			if (ActualTargetSeries != null && tlView.TargetThumbnailNeedsRender)
			{
				ActualTargetSeries.RenderThumbnailFrame();
				tlView.TargetThumbnailNeedsRender = false;
			}
		}

		/// <summary>
		/// Renders the layer and its target series to an alternate view.
		/// </summary>
		public override void RenderAlternateView(Rect viewportRect, Rect windowRect, RenderSurface surface, string viewIdentifier, double effectiveScalingRatio)
		{
			base.RenderAlternateView(viewportRect, windowRect, surface, viewIdentifier, effectiveScalingRatio);

			SeriesView thumbView = this.ThumbnailView;

			if (ActualTargetSeries != null)
			{
				// The target is rendered into the same alternate surface so its alternate view can
				// feed this layer's trend line manager.
				ActualTargetSeries.RenderAlternateView(viewportRect, windowRect, surface, viewIdentifier, effectiveScalingRatio);
			}

			View.PrepAltSurface(surface);
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Called when the SeriesCollection changes.
		/// </summary>
		/// <param name="e">The arguments of the event.</param>
		protected override void OnSeriesCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			base.OnSeriesCollectionChanged(e);

			// With no actual target, any collection change may have added the requested
			// TargetSeries, so it is looked up again.
			if (this.ActualTargetSeries == null)
			{
				this.UpdateTargetSeries();
			}
			else if (e.OldItems != null && e.OldItems.Contains(this.ActualTargetSeries))
			{
				this.ActualTargetSeries = null;
			}
		}
		#endregion

		#region Manager Creation
		/// <summary>
		/// Returns the identifier of the trend line manager for the current TrendLineType.
		/// </summary>
		public string GetManagerIdentifier()
		{
			// Returns null for TrendLineType.None and any unlisted value.
			switch (TrendLineType)
			{
				case TrendLineType.CubicFit:
					return "TrendLineLayer_CubicFit";
				case TrendLineType.CumulativeAverage:
					return "TrendLineLayer_CumulativeAverage";
				case TrendLineType.ExponentialAverage:
					return "TrendLineLayer_ExponentialAverage";
				case TrendLineType.ExponentialFit:
					return "TrendLineLayer_ExponentialFit";
				case TrendLineType.LinearFit:
					return "TrendLineLayer_LinearFit";
				case TrendLineType.LogarithmicFit:
					return "TrendLineLayer_LogarithmicFit";
				case TrendLineType.ModifiedAverage:
					return "TrendLineLayer_ModifiedAverage";
				case TrendLineType.PowerLawFit:
					return "TrendLineLayer_PowerLawFit";
				case TrendLineType.QuadraticFit:
					return "TrendLineLayer_QuadraticFit";
				case TrendLineType.QuarticFit:
					return "TrendLineLayer_QuarticFit";
				case TrendLineType.QuinticFit:
					return "TrendLineLayer_QuinticFit";
				case TrendLineType.SimpleAverage:
					return "TrendLineLayer_SimpleAverage";
				case TrendLineType.WeightedAverage:
					return "TrendLineLayer_WeightedAverage";
			}
			return null;
		}

		#endregion

		#region Methods


		/// <summary>
		/// Called when the SeriesViewer, TargetSeries or series collection changes.
		/// Sets the ActualTargetSeries to the TargetSeries when it is valid.
		/// </summary>
		private void UpdateTargetSeries()
		{
			// An invalid or null TargetSeries clears ActualTargetSeries.
			if (this.TargetSeries != null && this.IsSeriesValid(this.TargetSeries))
			{
				this.ActualTargetSeries = this.TargetSeries;

				return;
			}

			this.ActualTargetSeries = null;
		}
		#endregion

		#region Static Property Change Handlers

		private void OnTargetSeriesChanged(Series oldSeries, Series newSeries)
		{
			// The view must swap managers before the new target renders, or the render would not
			// fill the new manager's polyline.
			this.TrendLineLayerView.OnTargetSeriesChanged(oldSeries, newSeries);

			if (newSeries != null)
			{
				newSeries.RenderSeries(true);
			}

			// The same legend is passed as old and new so the legend items are rebuilt, since
			// IsUsableInLegend depends on ActualTargetSeries.
			AssertLegendItems(ActualLegend, ActualLegend);
		}

		private void OnTrendLineTypeChanged()
		{
			// Without a target or manager there is nothing to update; SetupManager copies the
			// current type when a manager is created later.
			if (this.ActualTargetSeries != null && TrendLineLayerView.TrendLineManager != null)
			{
				TrendLineLayerView.TrendLineManager.TrendLineType = this.TrendLineType;

				// The trend points are computed during the target's render, so the target is
				// re-rendered rather than this layer.
				ActualTargetSeries.RenderSeries(true);
			}
		}
		private void OnTrendLinePeriodChanged()
		{
			if (this.ActualTargetSeries != null && TrendLineLayerView.TrendLineManager != null)
			{
				TrendLineLayerView.TrendLineManager.TrendLinePeriod = this.TrendLinePeriod;

				ActualTargetSeries.RenderSeries(true);
			}
		}
		#endregion

		#region Appearance Overrides
		/// <summary>
		/// Updates the indexed properties, then notifies the thumbnail and refreshes the appearance settings.
		/// </summary>
		protected override void UpdateIndexedProperties()
		{
			base.UpdateIndexedProperties();
			NotifyThumbnailAppearanceChanged();
			UpdateAppearanceSettings();
		}

		/// <summary>
		/// Updates all appearance settings
		/// </summary>
		protected override void UpdateAppearanceSettings()
		{
			base.UpdateAppearanceSettings();
			Brush newBrush = ActualBrush;

			// With index-based colouring the base brush is kept; otherwise an explicit Brush wins,
			// then the target's brush.
			if (!this.UseIndex)
			{
				if (ActualTargetSeries != null)
				{
					newBrush = Brush != null ? Brush : ActualTargetSeries.ActualBrush;

					// The layer's own brush is saved only once, before the first tint from a
					// target, so it can be restored when the target goes away.
					if (this._originalActualBrush == null)
					{
						this._originalActualBrush = ActualBrush;
					}
				}
				else if (this._originalActualBrush != null)
				{
					newBrush = this._originalActualBrush;
				}
			}

			// Every mode except DashPattern and any other unlisted mode tints the chosen brush;
			// Auto behaves as a brightness shift here.
			switch (ActualAppearanceMode)
			{
				case AnnotationAppearanceMode.Auto:
				case AnnotationAppearanceMode.BrightnessShift:
					newBrush = TrendLineLayerView.GetBrightenedBrush(newBrush, ActualShiftAmount);
					break;
				case AnnotationAppearanceMode.SaturationShift:
					newBrush = TrendLineLayerView.GetSaturatedBrush(newBrush, ActualShiftAmount);
					break;
				case AnnotationAppearanceMode.OpacityShift:
					newBrush = TrendLineLayerView.GetOpacityShiftedBrush(newBrush, ActualShiftAmount);
					break;
			}

			ActualBrush = newBrush;
		}
		/// <summary>
		/// Returns the default appearance mode when in auto mode.
		/// </summary>
		/// <returns></returns>
		protected override AnnotationAppearanceMode GetDefaultAppearanceMode()
		{
			return AnnotationAppearanceMode.DashPattern;
		}

		/// <summary>
		/// Returns the default shift amount for Brighten mode.
		/// </summary>
		/// <returns></returns>
		protected override double GetDefaultBrightnessShift()
		{
			return 0.30;
		}

		/// <summary>
		/// Returns the default shift amount for Desaturation mode.
		/// </summary>
		/// <returns></returns>
		protected override double GetDefaultSaturationShift()
		{
			return -0.40;
		}
		/// <summary>
		/// Returns the default shift amount for Opacity Fade mode.
		/// </summary>
		/// <returns></returns>
		protected override double GetDefaultOpacityShift()
		{
			return 0.5;
		}
		/// <summary>
		/// Returns the default dash array.
		/// </summary>
		protected override DoubleCollection GetDefaultDashArray()
		{
			// A dash pattern is the default only in DashPattern mode, which is also what Auto
			// resolves to via GetDefaultAppearanceMode.
			if (ActualAppearanceMode != AnnotationAppearanceMode.DashPattern)
			{
				return null;
			}

			return this.GetDefaultDashPattern();
		}
		/// <summary>
		/// Built once and cached; 5 on, 5 off, converted from device-independent units to pixels.
		/// </summary>
		private DoubleCollection GetDefaultDashPattern()
		{
			if (this._defaultDashPattern == null)
			{
				this._defaultDashPattern = new DoubleCollection();
				this._defaultDashPattern.Add(DeviceUtils.ToPixelUnits(5));
				this._defaultDashPattern.Add(DeviceUtils.ToPixelUnits(5));
			}
			return this._defaultDashPattern;
		}
		#endregion AppearanceOverrides

		#region PropertyUpdated
		private DoubleCollection _defaultDashPattern;
		/// <summary>
		/// Called by the base class when a local property value has been changed.
		/// </summary>
		/// <param name="sender">Series which has been updated.</param>
		/// <param name="propertyName">The name of the property.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			if (propertyName == SeriesViewerPropertyName)
			{
				this.UpdateTargetSeries();
			}
			else if (propertyName == TrendLineTypePropertyName)
			{
				this.OnTrendLineTypeChanged();
			}
			else if (propertyName == TrendLinePeriodPropertyName)
			{
				OnTrendLinePeriodChanged();
			}
			else if (propertyName == TargetSeriesPropertyName)
			{
				this.UpdateTargetSeries();
			}
			else if (propertyName == ActualTargetSeriesPropertyName)
			{
				// Order matters: the manager is swapped first, then the brush is recomputed from
				// the new target, then the new polyline gets the stroke settings.
				this.OnTargetSeriesChanged((Series)oldValue, (Series)newValue);
				UpdateAppearanceSettings();
				this.TrendLineLayerView.ConfigurePolyline();
			}
			else if (propertyName == ActualBrushPropertyName
				|| propertyName == ActualThicknessPropertyName
				|| propertyName == ActualDashArrayPropertyName
				|| propertyName == DashCapPropertyName)
			{
				// These properties only change the stroke, so the existing polyline is restyled
				// without recomputing the trend.
				TrendLineLayerView.ConfigurePolyline();
			}
			else if (propertyName == UseItemWiseColorsPropertyName)
			{
				UpdateAppearanceSettings();
			}
		}

		/// <summary>
		/// Exports the visual data of the layer, including the trend line shape.
		/// </summary>
		/// <param name="svd">The series visual data instance</param>
		protected override void ExportVisualDataOverride(object svd)
		{
			base.ExportVisualDataOverride(svd);
			// The trend polyline belongs to the manager, not the base view shapes, so it is
			// exported separately.
			this.TrendLineLayerView.ExportViewShapes(svd);
		}
		#endregion
	}
}
