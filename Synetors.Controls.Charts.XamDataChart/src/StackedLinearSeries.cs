using System;
using System.Collections.Generic;
using Synetors.Shared;
using System.Linq;
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts.Util;

#if !SILVERLIGHT && !WINDOWS_PHONE
using System.Windows;
using System.Windows.Controls;
#else
using System.Windows;
using System.Windows.Controls;
#if WINDOWS_PHONE
using Synetors.Silverlight.Primitives;
using Synetors.Silverlight.ComponentModel;
#endif
#endif

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents a data series containing clustered vertical lines where the quantitative wholes are the sums of the quantitative fractions of the locations along the independent axis. 
    /// In addition it can come in percent , and stackable-fraction types.
    /// </summary>
    [WidgetCreatableNonLeaf]
    public class StackedLineSeries : HorizontalStackedSeriesBase
#if SILVERLIGHT && !WINDOWS_PHONE   && !PLATFORM_A_MOBILE 
        , ISupportCategoryViewPortingSL
#endif
	{

        #region Methods
        /// <summary>
        /// Protected override for the instantiation of a clone of this series
        /// </summary>
        /// <returns></returns>
        protected override Series CreateCloneInstance()
        {
            return new StackedLineSeries();
        }
        #endregion

        public override bool IsLineOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StackedLineSeries"/> class.
        /// </summary>
        public StackedLineSeries()
        {
#if SILVERLIGHT && WINDOWS_PHONE
			this.DefaultStyleKey = typeof( StackedLineSeries );
#else
			this.DefaultStyleKey = typeof( StackedLineSeries );
#endif
        }

        /// <summary>
        /// Builds visual tree for the series when style is applied.
        /// </summary>
        [JAVASuppressWidgetMemberAttribute]
        public override void OnApplyTemplate()
        {
			base.OnApplyTemplate( );
            RenderSeries(false);
        }

		protected override SeriesView CreateView()
		{
			return new StackedLineSeriesView(this);
		}

        [TSSuppressSynthesizedInitializer]
        internal StackedLineSeriesView StackedLineView { get; set; }
        protected internal override void OnViewCreated(SeriesView view)
        {
            base.OnViewCreated(view);
            StackedLineView = (StackedLineSeriesView)view;
        }
        protected internal override AxisRange GetRange(Axis axis)
        {
            if (this.ItemsSource == null)
            {
                return null;
            }

            if (axis == this.XAxis)
            {
                return new AxisRange(0, this.FastItemsSource.Count - 1);
            }
            else if (axis == this.YAxis)
            {
                this.PrepareData();

                return new AxisRange(this.Minimum, this.Maximum);
            }
            return null;            
        }

        internal override CategoryMode PreferredCategoryMode(CategoryAxisBase axis)
        {
            return CategoryMode.Mode0;
        }

        #region Category Data Source Hit Test Methods

        /// <summary>
        /// Calculates the items inside the given ractangle
        /// </summary>
        /// <param name="rect">The rectangle based on which the hit test is performed</param>
        /// <returns>The item that where found in the rectangle</returns>
        /// <remarks>
        /// <para>The hit test performed on the data is based on the category axis and the value axis for the series.</para>
        /// <para>If a point falls exactly onthe boundnary of two data items the first item is chosen. An item is considered found if it range overlaps the provided rect. 
        /// For Candlesticks overlapping the open or close range is not considered overlapping.</para>
        /// <para>If the range of the valueaxis does not intersect the range of the rectangle no value will be returned.</para>
        /// <para>If there is no category axis nothing will be returned.</para>
        /// </remarks>
        public override ChartSelection[] GetItemsForSelection(Rect rect, SeriesSelectionBehavior selectionBehavior)
        {
            List<ChartSelection> selections = new List<ChartSelection>();
            GetItemsForSelectionInternal(rect, selections, selectionBehavior);
            return selections.ToArray();
        }

        internal override void GetItemsForSelectionInternal(Rect rect, List<ChartSelection> selections, SeriesSelectionBehavior selectionBehavior)
        {
            GetItemsForSelection(rect, selections, selectionBehavior, this.CategoryCollisionMode, ValueCollisionMode.Value);
        }
        #endregion
    }



    #region HorizontalStackedSeriesBase

    /// <summary>
    /// Represents a data series with horizontal stacked renderings in the shape of ribbons. 
    /// It allows for stacking two or more data series in a horizontal fashion. 
    /// In addition it can come in percent , and stackable-fraction types.
    /// </summary>
    public abstract class HorizontalStackedSeriesBase : StackedSeriesBase
    {
        internal const string XAxisPropertyName = "XAxis";
        internal const string YAxisPropertyName = "YAxis";
        /// <summary>The backing for the XAxis property.
        /// </summary>
        public static readonly DependencyProperty XAxisProperty					= DependencyProperty.Register(nameof(XAxis), typeof(CategoryAxisBase), typeof(HorizontalStackedSeriesBase),
			new PropertyMetadata( default( CategoryAxisBase ), (sender, e) =>
			{
				( ( HorizontalStackedSeriesBase )sender ).RaisePropertyChanged(XAxisPropertyName, e.OldValue, e.NewValue );
			} ) );


        /// <summary>
        /// Gets or sets the category axis.
        /// </summary>
        /// <value>The category axis.</value>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[System.Runtime.CompilerServices.TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
        public CategoryAxisBase XAxis
        {
            get
            {
                return (CategoryAxisBase)this.GetValue(HorizontalStackedSeriesBase.XAxisProperty);
            }
            set
            {
                this.SetValue(HorizontalStackedSeriesBase.XAxisProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether series has actual value axis.
        /// </summary>
        public override bool HasValueAxis
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets whether value axis is inverted or not.
        /// </summary>
        public override bool IsValueAxisInverted
        {
            get
            {
                return this.GetValueAxis() != null && this.GetValueAxis().IsInverted;
            }
        }

        /// <summary>
        /// Clears any axes references this series holds.
        /// </summary>
        protected internal override void ClearAxes()
        {
            base.ClearAxes();

            this.XAxis = null;
            this.YAxis = null;
            this.StackedSeriesManager.ClearAxes();
        }

        /// <summary>
        /// Returns the plot area margin mode that should be used when the series is visible.
        /// </summary>
        /// <returns>The mode the view's <see cref="P:Synetors.Controls.Charts.StackedLineSeriesView.PlotAreaMarginMode"/> should be when this series is visible</returns>
        protected internal override SeriesPlotAreaMarginHorizontalMode GetDesiredPlotAreaMarginHorizontalMode()
        {
            return SeriesPlotAreaMarginHorizontalMode.LeftMarginRightMargin;
        }

        /// <summary>
        /// Returns the plot area margin mode that should be used when the series is visible.
        /// </summary>
        /// <returns>The mode the view's <see cref="P:Synetors.Controls.Charts.StackedLineSeriesView.PlotAreaMarginMode"/> should be when this series is visible</returns>
        protected internal override SeriesPlotAreaMarginVerticalMode GetDesiredPlotAreaMarginVerticalMode()
        {
			if ( this.YAxis != null && this.YAxis.IsInverted )
			{
				return SeriesPlotAreaMarginVerticalMode.BottomBufferTopMargin;
			}

			return SeriesPlotAreaMarginVerticalMode.BottomMarginTopBuffer;
        }

        #region YAxis

        /// <summary>
        /// Identifies the <see cref="YAxis"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YAxisProperty					= DependencyProperty.Register(nameof(YAxis), typeof(NumericYAxis), typeof(HorizontalStackedSeriesBase),
			new PropertyMetadata( default( NumericYAxis ), (sender, e) =>
			{
				( ( HorizontalStackedSeriesBase )sender ).RaisePropertyChanged( YAxisPropertyName, e.OldValue, e.NewValue );
			} ) );

        /// <summary>
        /// Gets or sets the y axis.
        /// </summary>
        /// <value>The y axis.</value>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[System.Runtime.CompilerServices.TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
        public NumericYAxis YAxis
        {
            get
            {
                return (NumericYAxis)this.GetValue(HorizontalStackedSeriesBase.YAxisProperty);
            }
            set
            {
                this.SetValue(HorizontalStackedSeriesBase.YAxisProperty, value);
            }
        }

        #endregion
		
        /// <summary>
        /// Gets the width of a single category unit on the category axis.
        /// </summary>
        /// <value>The offset value.</value>
        public override double GetOffsetValue()
        {
			return this.FramePreparer.GetOffset(XAxis, this.View.WindowRect, this.View.Viewport, this.GetEffectiveViewport(this.View));
        }
		/// <summary>
		/// Gets the logical width of a category item.
		/// </summary>
		/// <value>The category width.</value>
		public override double GetCategoryWidth()
		{
			return this.XAxis.GetCategorySize(this.View.WindowRect, this.View.Viewport, this.GetEffectiveViewport(this.View));
		}
		internal override Axis GetXAxis() { return XAxis; }
		internal override Axis GetYAxis() { return YAxis; }
		public override Axis[] GetAxes()
		{
			return new Axis[]{GetXAxis(), GetYAxis()};
		}


		internal override bool UpdateNumericAxisRange()
		{
			if (this.YAxis != null)
			{
				return this.YAxis.UpdateRange();
			}

			return false;
		}

		/// <summary>
		/// Ensures sub-series have up-to-date area fill opacity
		/// </summary>
		protected internal override void UpdateActualAreaFillOpacity()
		{
			var xdc = this.SeriesViewer as XamDataChart;
			if (xdc != null)
			{
				this.ActualAreaFillOpacity = double.IsNaN(this.AreaFillOpacity) ? xdc.ChartView.DefaultAreaFillOpacity : this.AreaFillOpacity;

				foreach (StackedFragmentSeries series in this.ActualSeries)
				{
					series.UpdateAreaFillOpacity();
				}
			}
		}

		/// <summary>
		/// Handles when an property is changed on the binding source that we are interested in.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			if (propertyName == Series.ResolutionPropertyName)
			{
				this.StackedSeriesManager.UpdateResolution();
			}
			else if (propertyName == HorizontalStackedSeriesBase.XAxisPropertyName)
			{
				if (oldValue != newValue)
				{
					this.DeregisterForAxis(oldValue as Axis);
					this.RegisterForAxis(newValue as Axis);
					this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);

					this.RenderSeries(false);

					this.NotifyThumbnailAppearanceChanged();
				}
			}
			else if (propertyName == HorizontalStackedSeriesBase.YAxisPropertyName)
			{
				if (oldValue != newValue)
				{
					this.DeregisterForAxis(oldValue as Axis);
					this.RegisterForAxis(newValue as Axis);
					this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);

					if (this.SeriesViewer != null)
					{
						this.SeriesViewer.InvalidateComputedPlotAreaMargin();
					}
					this.UpdateNumericAxisRange();

					this.RenderSeries(false);

					this.NotifyThumbnailAppearanceChanged();
				}
			}
		}
		[XamSuppressWidgetMemberAttribute]
        [UwpSuppressWidgetMemberAttribute]
        [WFSuppressWidgetMemberAttribute]
		public bool CanUseAsYAxis(object axis)
		{
			if (axis is NumericYAxis)
			{
				return true;
			}

			return false;
		}
		
		[XamSuppressWidgetMemberAttribute]
        [UwpSuppressWidgetMemberAttribute]
        [WFSuppressWidgetMemberAttribute]
		public bool CanUseAsXAxis(object axis)
		{
			if (axis is CategoryXAxis || ((Axis)axis).IsDateTime)
			{
				return true;
			}

			return false;
		}

        internal override string DefaultTooltipTemplateName
        {
            get { return this._defaultTooltipTemplateName; }
        }

        private string _defaultTooltipTemplateName = "HorizontalAnchoredCategorySeriesTooltipTemplate";
    }
    #endregion


    #region VerticalStackedSeriesBase

    /// <summary>
    /// Represents a data series with vertical stacked renderings in the shape of ribbons. 
    /// It allows for stacking two or more data series in a vertical fashion. 
    /// In addition it can come in percent , and stackable-fraction types.
    /// </summary>
    public abstract class VerticalStackedSeriesBase : StackedSeriesBase
    {
        internal const string XAxisPropertyName = "XAxis";
        internal const string YAxisPropertyName = "YAxis";
        /// <summary>The backing for the XAxis property.
        /// </summary>
        public static readonly DependencyProperty XAxisProperty					= DependencyProperty.Register(nameof(XAxis), typeof(NumericXAxis), typeof(VerticalStackedSeriesBase),
			new PropertyMetadata( default( NumericXAxis ), (sender, e) =>
			{
				( ( VerticalStackedSeriesBase )sender ).RaisePropertyChanged(XAxisPropertyName, e.OldValue, e.NewValue );
			} ) );


        /// <summary>
        /// Gets or sets the x axis.
        /// </summary>
        /// <value>The x axis.</value>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[System.Runtime.CompilerServices.TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
        public NumericXAxis XAxis
        {
            get
            {
                return (NumericXAxis)this.GetValue(VerticalStackedSeriesBase.XAxisProperty);
            }
            set
            {
                this.SetValue(VerticalStackedSeriesBase.XAxisProperty, value);
            }
        }

        #region YAxis

        /// <summary>
        /// Identifies the <see cref="YAxis"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty YAxisProperty					= DependencyProperty.Register(nameof(YAxis), typeof(CategoryYAxis), typeof(VerticalStackedSeriesBase),
			new PropertyMetadata( default( CategoryYAxis ), (sender, e) =>
			{
				( ( VerticalStackedSeriesBase )sender ).RaisePropertyChanged( YAxisPropertyName, e.OldValue, e.NewValue );
			} ) );

        /// <summary>
        /// Gets or sets the y axis.
        /// </summary>
        /// <value>The y axis.</value>
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
        [System.Runtime.CompilerServices.TSWidgetNameBinding("bindAxes:axes:Ig*AxisComponent")]
        public CategoryYAxis YAxis
        {
            get
            {
                return (CategoryYAxis)this.GetValue(VerticalStackedSeriesBase.YAxisProperty);
            }
            set
            {
                this.SetValue(VerticalStackedSeriesBase.YAxisProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Returns the internal axis object which is the CategoryAxisBase
        /// </summary>
        /// <returns>The category axis</returns>
        protected internal override CategoryAxisBase GetCategoryAxis()
        {
			return YAxis;
        }

        /// <summary>
        /// Returns the internal axis object which is the NumericAxisBase
        /// </summary>
        /// <returns>The value axis</returns>
        protected internal override NumericAxisBase GetValueAxis()
        {
			return XAxis;
        }

        /// <summary>
        /// Clears any axes references this series holds.
        /// </summary>
        protected internal override void ClearAxes()
        {
            base.ClearAxes();
            this.XAxis = null;
			this.YAxis = null;
			this.StackedSeriesManager.ClearAxes();
        }

        /// <summary>
        /// Returns the plot area margin mode that should be used when the series is visible.
        /// </summary>
        /// <returns>The mode the view's <see cref="P:Synetors.Controls.Charts.MountainSeriesView.PlotAreaMarginMode"/> should be when this series is visible</returns>
        protected internal override SeriesPlotAreaMarginHorizontalMode GetDesiredPlotAreaMarginHorizontalMode()
        {
			if ( this.XAxis != null && this.XAxis.IsInverted )
			{
				return SeriesPlotAreaMarginHorizontalMode.LeftBufferRightMargin;
			}
			else
			{
				return SeriesPlotAreaMarginHorizontalMode.LeftMarginRightBuffer;
			}
        }

        /// <summary>
        /// Returns the plot area margin mode that should be used when the series is visible.
        /// </summary>
        /// <returns>The mode the view's <see cref="P:Synetors.Controls.Charts.MountainSeriesView.PlotAreaMarginMode"/> should be when this series is visible</returns>
        protected internal override SeriesPlotAreaMarginVerticalMode GetDesiredPlotAreaMarginVerticalMode()
        {
            return SeriesPlotAreaMarginVerticalMode.BottomMarginTopMargin;
        }

        #region Range calculation

        /// <summary>
        /// Gets the queried range of the axis that is currently visible in the series.
        /// </summary>
        /// <param name="forWindow">The window rect.</param>
        /// <returns>An axis range instance.</returns>
		protected internal override AxisRange GetVisibleRange([MutableParameter] Rect forWindow)
		{
            if( forWindow.IsEmpty && this.SeriesViewer != null )
				forWindow = this.SeriesViewer.ActualWindowRect;
			
			CategoryAxisBase categoryAxis = this.GetCategoryAxis();

			if (this.Highs == null || this.Lows == null)
			{
				return null;
			}

				Rect viewport = GetContentViewport(this.View);
				ScalerParams scaler = new ScalerParams(forWindow, this.SeriesViewer.ViewportRect, categoryAxis.IsInverted, this.GetEffectiveViewport());
				double startIndex = categoryAxis.GetUnscaledValue(viewport.Top, scaler);
				double endIndex = categoryAxis.GetUnscaledValue(viewport.Bottom, scaler);

				if (!categoryAxis.IsInverted)
				{
					// Avoid accessing sorted indices out of bounds
					double temp = startIndex;
					startIndex = endIndex;
					endIndex = temp;
				}

				ISortingAxis sorter = null;
				if (categoryAxis.IsSorting)
				{
					sorter = (ISortingAxis)categoryAxis;
					startIndex = sorter.GetIndexClosestToUnscaledValue(startIndex);
					endIndex = sorter.GetIndexClosestToUnscaledValue(endIndex);
				}
				else
				{
					startIndex = Math.Floor(startIndex);
					endIndex = Math.Ceiling(endIndex);
				}

				startIndex = Math.Max(0, Math.Min(this.Lows.Length - 1, startIndex));
				endIndex = Math.Max(0, Math.Min(this.Lows.Length - 1, endIndex));

				double min = double.MaxValue;
				double max = double.MinValue;
				for (int i = (int)startIndex; i <= (int)endIndex; i++)
				{
					// Look up the sorted index of the visible index.
					int index = i;
					if (sorter != null)
					{
						index = sorter.SortedIndices[i];
					}

					double low = this.Lows[index];
					if (double.IsInfinity(low) || double.IsNaN(low))
					{
						continue;
					}

					double high = this.Highs[index];
					if (double.IsInfinity(high) || double.IsNaN(high))
					{
						continue;
					}

					min = Math.Min(min, low);
					max = Math.Max(max, high);
				}

                AxisRange range = new AxisRange(min, max);

                NumericAxisBase valueAxis = this.GetValueAxis();
                range = this.ExpandRangeForMargin(range, valueAxis, forWindow);

				return range;
		}

		/// <summary>
		/// Gets the width of a single category unit on the category axis.
		/// </summary>
		/// <value>The offset value.</value>
		public override double GetOffsetValue()
		{
			return this.FramePreparer.GetOffset(YAxis, this.View.WindowRect, this.View.Viewport, this.GetEffectiveViewport(this.View));
		}
		/// <summary>
		/// Gets the logical width of a category item.
		/// </summary>
		/// <value>The category width.</value>
		public override double GetCategoryWidth()
		{
			return this.YAxis.GetCategorySize(this.View.WindowRect, this.View.Viewport, this.GetEffectiveViewport(this.View));
		}
		#endregion
		/// <summary>
		/// Gets whether the series should render vertically (rotated 90 degrees).
		/// </summary>
		public override bool IsVertical
		{
			get { return true; }
		}

		internal override Axis GetXAxis() { return XAxis; }
		internal override Axis GetYAxis() { return YAxis; }

		internal override bool UpdateNumericAxisRange()
		{
			if (this.XAxis != null)
			{
				return this.XAxis.UpdateRange();
			}

			return false;
		}

		/// <summary>
		/// Handles when an property is changed on the binding source that we are interested in.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="oldValue">The old value.</param>
		/// <param name="newValue">The new value.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
            if (propertyName == VerticalStackedSeriesBase.XAxisPropertyName)
            {
                if (oldValue != newValue)
                {
                    this.DeregisterForAxis(oldValue as Axis);
                    this.RegisterForAxis(newValue as Axis);
                    this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);

                    if (this.SeriesViewer != null)
                    {
                        this.SeriesViewer.InvalidateComputedPlotAreaMargin();
                    }

                    this.RenderSeries(false);

                    this.NotifyThumbnailAppearanceChanged();
                }
            }
            else if (propertyName == VerticalStackedSeriesBase.YAxisPropertyName)
            {
                if (oldValue != newValue)
                {
                    this.DeregisterForAxis(oldValue as Axis);
                    this.RegisterForAxis(newValue as Axis);
                    this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                    
                    this.UpdateNumericAxisRange();

                    this.RenderSeries(false);

                    this.NotifyThumbnailAppearanceChanged();
                }
            }
		}

		[XamSuppressWidgetMemberAttribute]
        [UwpSuppressWidgetMemberAttribute]
        [WFSuppressWidgetMemberAttribute]
		public bool CanUseAsYAxis(object axis)
		{
			if (axis is CategoryYAxis)
			{
				return true;
			}

			return false;
		}

		[XamSuppressWidgetMemberAttribute]
        [UwpSuppressWidgetMemberAttribute]
        [WFSuppressWidgetMemberAttribute]
		public bool CanUseAsXAxis(object axis)
		{
			if (axis is NumericXAxis)
			{
				return true;
			}

			return false;
		}

        internal override string DefaultTooltipTemplateName
        {
            get { return this._defaultTooltipTemplateName; }
        }

        private string _defaultTooltipTemplateName = "VerticalAnchoredCategorySeriesTooltipTemplate";
    }
    #endregion
}
