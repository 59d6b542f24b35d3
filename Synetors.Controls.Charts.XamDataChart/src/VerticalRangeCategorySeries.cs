using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using Synetors.DataChannels;
using Synetors.Services;
using RenderGeometry = System.Windows.Rect;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Represents an abstract series that plots data onto a discretely scaled 
    /// vertical axis and a numerically scaled horizontal axis.
    /// </summary>
    #region attribution
	[System.Runtime.CompilerServices.TSEmitModuleDefinitionsAttribute(
        "IgxVerticalRangeCategorySeriesProxyModule:./igx-vertical-range-category-series-proxy-module")]
	[System.Runtime.CompilerServices.AutoModuleNameAttribute("DataChartVerticalRangeCategory")]

    #endregion attribution
    public abstract class VerticalRangeCategorySeries :
        RangeCategorySeries
    {

        #region Statics / Consts

        #region Dependency Properties
        internal const string XAxisPropertyName = "XAxis";
        /// <summary>
        /// Identifies the <see cref="Synetors.Controls.Charts.VerticalRangeCategorySeries.XAxis"/> dependency property.
        /// </summary>
        #region DependencyProperty
        public static readonly DependencyProperty XAxisProperty = DependencyProperty.Register("XAxis",
            typeof(NumericXAxis), typeof(VerticalRangeCategorySeries), new PropertyMetadata(null, (sender, e) =>
            {
                ((VerticalRangeCategorySeries)sender).RaisePropertyChanged(XAxisPropertyName, e.OldValue, e.NewValue);
            }));
        #endregion
        internal const string YAxisPropertyName = "YAxis";
        /// <summary>
        /// Identifies the <see cref="Synetors.Controls.Charts.VerticalRangeCategorySeries.YAxis"/> dependency property.
        /// </summary>
        #region DependencyProperty
        public static readonly DependencyProperty YAxisProperty = DependencyProperty.Register("YAxis",
            typeof(CategoryAxisBase), typeof(VerticalRangeCategorySeries), new PropertyMetadata(null, (sender, e) =>
            {
                ((VerticalRangeCategorySeries)sender).RaisePropertyChanged(YAxisPropertyName, e.OldValue, e.NewValue);
            }));
        #endregion

        internal const string LowMemberAsLegendLabelPropertyName = "LowMemberAsLegendLabel";
        /// <summary>
        /// Identifies the <see cref="Synetors.Controls.Charts.VerticalRangeCategorySeries.LowMemberAsLegendLabel"/> dependency property.
        /// </summary>
        #region DependencyProperty
        public static readonly DependencyProperty LowMemberAsLegendLabelProperty = DependencyProperty.Register("LowMemberAsLegendLabel",
            typeof(string), typeof(VerticalRangeCategorySeries), new PropertyMetadata(null, (o, e) =>
            {
                ((VerticalRangeCategorySeries)o).RaisePropertyChanged(LowMemberAsLegendLabelPropertyName, e.OldValue, e.NewValue);
            }));
        #endregion

        internal const string HighMemberAsLegendLabelPropertyName = "HighMemberAsLegendLabel";
        /// <summary>
        /// Identifies the <see cref="Synetors.Controls.Charts.VerticalRangeCategorySeries.HighMemberAsLegendLabel"/> dependency property.
        /// </summary>
        #region DependencyProperty
        public static readonly DependencyProperty HighMemberAsLegendLabelProperty = DependencyProperty.Register("HighMemberAsLegendLabel",
            typeof(string), typeof(VerticalRangeCategorySeries), new PropertyMetadata(null, (o, e) =>
            {
                ((VerticalRangeCategorySeries)o).RaisePropertyChanged(HighMemberAsLegendLabelPropertyName, e.OldValue, e.NewValue);
            }));
        #endregion

        internal const string LowMemberAsLegendUnitPropertyName = "LowMemberAsLegendUnit";
        /// <summary>
        /// Identifies the <see cref="Synetors.Controls.Charts.VerticalRangeCategorySeries.LowMemberAsLegendUnit"/> dependency property.
        /// </summary>
        #region DependencyProperty
        public static readonly DependencyProperty LowMemberAsLegendUnitProperty = DependencyProperty.Register("LowMemberAsLegendUnit",
            typeof(string), typeof(VerticalRangeCategorySeries), new PropertyMetadata(null, (o, e) =>
            {
                ((VerticalRangeCategorySeries)o).RaisePropertyChanged(LowMemberAsLegendUnitPropertyName, e.OldValue, e.NewValue);
            }));
        #endregion

        internal const string HighMemberAsLegendUnitPropertyName = "HighMemberAsLegendUnit";
        /// <summary>
        /// Identifies the <see cref="Synetors.Controls.Charts.VerticalRangeCategorySeries.HighMemberAsLegendUnit"/> dependency property.
        /// </summary>
        #region DependencyProperty
        public static readonly DependencyProperty HighMemberAsLegendUnitProperty = DependencyProperty.Register("HighMemberAsLegendUnit",
            typeof(string), typeof(VerticalRangeCategorySeries), new PropertyMetadata(null, (o, e) =>
            {
                ((VerticalRangeCategorySeries)o).RaisePropertyChanged(HighMemberAsLegendUnitPropertyName, e.OldValue, e.NewValue);
            }));
        #endregion

        #endregion
        #region Privates
        private IVerticalAnchoredCategorySeriesInteractionManager _verticalInteractionManager;
        #endregion

		private string _defaultTooltipTemplateName = "VerticalRangeCategorySeriesTooltipTemplate";

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiates a new instance of the <see cref="VerticalRangeCategorySeries"/> type.
        /// </summary>
        protected VerticalRangeCategorySeries()
        {
            
        }
        #endregion

        #region Properties

        internal IVerticalAnchoredCategorySeriesInteractionManager VerticalAnchoredCategorySeriesInteractionManager
        {
            get
            {
                // The interaction manager is created the first time it is needed. If the module is
                // not loaded, the container is given a message resource to report instead.
                if (_verticalInteractionManager == null)
                {
				    _verticalInteractionManager = (IVerticalAnchoredCategorySeriesInteractionManager)Synetors.Controls.DVContainer.Instance.CreateInstance(
                        typeof(IVerticalAnchoredCategorySeriesInteractionManager),
                        () => { return Res.DataChart_InteractivityNotLoaded; });
                }
                return _verticalInteractionManager;
            }
        }
        #region PreferredCategoryMode

        internal override CategoryMode PreferredCategoryMode(CategoryAxisBase axis)
        {
            // Always mode 2, whatever the axis. GetMode2Index counts this series among the series
            // that share its category axis.
            return CategoryMode.Mode2;
        }
        #endregion

        #region CreateFramePreparer
        internal override RangeCategoryFramePreparer CreateFramePreparer(
            ISupportsMarkers markersHost, IProvidesViewport viewportHost,
            ISupportsErrorBars errorBarsHost, IBucketizer bucketizingHost
            )
        {
            return new VerticalRangeCategoryFramePreparer(this, markersHost, viewportHost, errorBarsHost, bucketizingHost);
        }
        #endregion

        #region GetMode2Index

        /// <summary>
        /// For mode 2 (scaled really wide columns) the index of this category series within all series that use the same category axis
        /// </summary>
        protected internal override int GetMode2Index()
        {
            // A series inside a layer parent takes its parent's mode-2 index, so the layer lines
            // up with the parent.
            if (LayerParent != null)
            {
                return ((CategorySeries)LayerParent).GetMode2Index();
            }
            // The index counts the mode-2 category series that come before this one on the same
            // category axis. For example, two such series earlier in FullSeries give 2. The result
            // is -1 when this series is not in FullSeries.
            int mode2Index = 0;
            Axis cA = GetCategoryAxis();
            foreach (Series se in SeriesViewer.FullSeries)
            {
                if (se == this)
                {                    
                    return mode2Index;
                }

                
                if (se is CategorySeries &&
                    ((CategorySeries)se).GetCategoryAxis() == cA &&
                    ((CategorySeries)se).PreferredCategoryMode(cA as CategoryAxisBase) == CategoryMode.Mode2)
                {
                    mode2Index++;
                }
            }
            return -1;
        }
        #endregion
        #region XAxis
        /// <summary>
        ///  Gets or sets the <see cref="Axis"/> to use to chart values along the X-axis.
        /// </summary>
        /// <remarks>
        /// <img class="picture" src="../images/Charts/Axis_XAxis_1.png"/>
        /// 
        /// <p>
        /// The <b>XAxis</b> property gets or sets the numeric axis to use to chart
        /// values along the X-axis. This numeric axis would typically be placed
        /// on the bottom of a chart to indicate the horizontal values for the series. The numeric
        /// axis will also apply to the vertical values if the series is horizontal.
        /// </p>        
        /// </remarks>
        /// <seealso cref="VerticalSeries"/>
        [WFSuppressWidgetMember]
        #region attribution
        [JsonAPITreatAsRef]
		#region TypeScript Metadata
		[System.Runtime.CompilerServices.TSWidgetNameBindingAttribute("bindAxes:axes:Ig*AxisComponent")]
		#endregion
        #endregion attribution
        public NumericXAxis XAxis
        {
            get { return (NumericXAxis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }
        #endregion XAxis

        #region YAxis
        /// <summary>
        ///  Gets or sets the <see cref="CategoryAxisBase"/> to use to chart values along the Y-axis.
        /// </summary>
        /// <remarks>
        /// <img class="picture" src="../images/Charts/Axis_YAxis_1.png"/>
        /// 
        /// <p>
        /// The <b>YAxis</b> property gets or sets the category axis to use to chart
        /// values along the Y-axis. This category axis would typically be placed
        /// on the right or left of a chart to indicate the vertical values for the series. The category
        /// axis will also apply to the horizontal values if the series is horizontal.
        /// </p>        
        /// </remarks>
        /// <seealso cref="VerticalSeries"/>
        [WFSuppressWidgetMember]
        #region attribution
        [JsonAPITreatAsRef]
		#region TypeScript Metadata
		[System.Runtime.CompilerServices.TSWidgetNameBindingAttribute("bindAxes:axes:Ig*AxisComponent")]
		#endregion
        #endregion attribution
        public CategoryAxisBase YAxis
        {
            get { return (CategoryAxisBase)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }
        #endregion YAxis

        #region GetXAxis
        internal override Axis GetXAxis()
        {
            return XAxis;
        }
        #endregion

        #region GetYAxis
        internal override Axis GetYAxis()
        {
            return YAxis;
        }
        #endregion

        /// <summary>
        /// Gets whether or not this series is vertical in nature as opposed to horizontal which is a value of false.
        /// </summary>
        public override bool IsVertical
        {
            get { return true; }
        }
        #region GetCategoryAxis

        // this category axis helper method is being overridden in order to return
        // only the properly typed category axis.

        /// <summary>
        /// Returns the category axis that the series plot is using currently.
        /// </summary>
        /// <returns>The category axis to use when plotting the series.</returns>
        /// <seealso cref="CategorySeries.GetCategoryAxis"/>
        protected internal override CategoryAxisBase GetCategoryAxis()
        {
            // need to be strict for this series type
            return this.YAxis;
        }
#endregion
        #region GetValueAxis

        // we are overriding to simply return the properly typed category axis
        // in order to sove the base code requirement that we return this specific type

        /// <summary>
        /// Returns the value axis that the series plot is using currently.
        /// </summary>
        /// <returns>The value axis to use when plotting the series.</returns>
        /// <seealso cref="CategorySeries.GetCategoryAxis"/>
        protected internal override NumericAxisBase GetValueAxis()
        {
            // the base code expects us to return a specific type
            return this.XAxis;
        }
        #endregion
        #region ClearAxes

        /// <summary>
        /// Clears the current axis values being used.
        /// </summary>
        /// <seealso cref="Series.RegisterAxes"/>
        protected internal override void ClearAxes()
        {
            // always call the base code first before clearing here.
            base.ClearAxes();

            // The base cleanup runs first, while the axes are still set. Clearing the axes
            // afterwards raises the property changes that deregister this series from each axis.
            XAxis = null;
            YAxis = null;
        }
        #endregion
        #region GetDesiredPlotAreaMarginHorizontalMode
        /// <summary>
        /// Returns our choice of what orientation our axes have.
        /// </summary>
        protected internal override SeriesPlotAreaMarginHorizontalMode
            GetDesiredPlotAreaMarginHorizontalMode()
        {
            // An inverted X axis puts its margin on the right side instead of the left.
            if (XAxis != null && XAxis.IsInverted)
                return SeriesPlotAreaMarginHorizontalMode.LeftBufferRightMargin;
            else
                return SeriesPlotAreaMarginHorizontalMode.LeftMarginRightBuffer;
        }
        #endregion

        #region GetDesiredPlotAreaMarginVerticalMode
        /// <summary>
        /// Returns our choice of what orientation our axes have.
        /// </summary>
        protected internal override SeriesPlotAreaMarginVerticalMode
            GetDesiredPlotAreaMarginVerticalMode()
        {
            return SeriesPlotAreaMarginVerticalMode.BottomMarginTopMargin;
        }
        #endregion

        #region GetHighStrokeSegments
        internal protected override Point[][] GetHighStrokeSegments(Point position)
        {
            // Each matching bucket is read as [category position, low, high]. The points put the
            // value on X and the category on Y, because the series is vertical. A null result
            // means no bucket matched the position.
            var matching = GetMatchingBuckets(GetCategoryAxis(), CurrentFrame.Buckets, GetBucketSize(View), GetFirstBucket(View), ToWorldPosition(position), true);
            if (null == matching)
            {
                return null;
            }

            // GetMatchingBuckets is assumed to return at least two buckets when it does not return
            // null. The stroke segment runs between the first two.
            var first = matching[0];
            var second = matching[1];
            return
                new Point[][]
                {
                    new Point[]
                    {
                        new Point(first[2], first[0]),
                        new Point(second[2], second[0])
                    }
                };
        }
        #endregion

        #region GetLowStrokeSegments
        internal protected override Point[][] GetLowStrokeSegments(Point position)
        {
            var matching = GetMatchingBuckets(GetCategoryAxis(), CurrentFrame.Buckets, GetBucketSize(View), GetFirstBucket(View), ToWorldPosition(position), true);
            if (null == matching)
            {
                return null;
            }

            // Same layout as the high segments, but built from the low value in slot 1.
            var first = matching[0];
            var second = matching[1];
            return
                new Point[][]
                {
                    new Point[]
                    {
                        new Point(first[1], first[0]),
                        new Point(second[1], second[0])
                    }
                };
        }
        #endregion
        #region HANDLE PIVOTING
        /// <summary>
        ///Gets whether the series is a range series.
        /// </summary>
        public override bool IsRange
        {
            get { return true; }
        }

        #region GetOffsetValue
        /// <summary>
        ///Returns the offset of the category series.
        /// </summary>
        public override double GetOffsetValue()
        {
            // The offset and the category width both come from YAxis, the category axis. A null
            // YAxis makes either call throw.
            return FramePreparer.GetOffset(YAxis, View.WindowRect, View.Viewport, GetEffectiveViewport(View));
        }
        #endregion

        #region GetCategoryWidth
        /// <summary>
        ///Returns the width of each category.
        /// </summary>
        public override double GetCategoryWidth()
        {
            return YAxis.GetCategorySize(
                View.WindowRect, View.Viewport, GetEffectiveViewport(View));
        }
        #endregion
        #endregion


        #region GetExactUnsortedItemIndex
        [Strong]
        internal protected override double GetExactUnsortedItemIndex(Point world)
        {
            return GetExactUnsortedItemIndexHelper(world, GetCategoryAxis());
        }
        #endregion
        #region GetExactItemIndex
        public override double GetExactItemIndex(Point world)
        {
            return VerticalAnchoredCategorySeriesInteractionManager.GetExactItemIndex(this, world);
        }
        #endregion
        #region GetItemIndex
        /// <summary>
        /// Gets the index of the item for the given world point.
        /// </summary>
        /// <param name="world">A world coordinate.</param>
        /// <returns>An index for the item at the world coordinate.</returns>
        /// <seealso cref="CategorySeries.GetItem"/>
        public override int GetItemIndex(Point world)
        {
            // The fractional index is rounded to the nearest whole index, so a point past the
            // middle of two categories picks the next one.
            return (int)Math.Round(GetExactItemIndex(world));
        }
        #endregion

        #region GetItem
        /// <summary>
        /// Gets the data value associated with the item at the given index.
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area.</param>
        /// <returns>The data value at the indicated index.</returns>
        /// <seealso cref="Series.UnknownsStyle"/>
        /// <seealso cref="CategorySeries.GetItemIndex"/>
        public override object GetItem(Point world)
        {
            int index = GetItemIndex(world);
            // An out-of-range or negative index, or a missing items source, gives null instead of
            // throwing.
            if (index < 0 || FastItemsSource == null || index >= FastItemsSource.Count)
                return null;

            return FastItemsSource[index];
        }
        #endregion
        #region GetNextOrExactIndex
        /// <summary>
        /// Returns the index of the first known value that falls on, or after, the 
        /// indicated world position.
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area.</param>
        /// <param name="skipUnknowns">
        /// True, to only return known data and not stop at unknown/empty data; false,
        /// to possibly stop at unknown data. 
        /// </param>
        /// <returns>
        /// The index of the item that falls on or after the given position.
        /// </returns>
        /// <seealso cref="CategorySeries.GetPreviousOrExactIndex"/>		
        #region attribution
        [Strong]
        #endregion attribution
        public override int GetNextOrExactIndex(Point world, bool skipUnknowns)
        {
            // Searches known values over both columns together, through a high/low range list. The
            // single-column helpers are used only by the high and low position lookups.
            return GetNextOrExactIndexHelper(world,
                skipUnknowns,
                YAxis,
                GetExactUnsortedItemIndex,
                new RangeValueList(HighColumn, LowColumn));
        }
        #endregion		
        #region GetPreviousOrExactIndex
        /// <summary>
        /// Returns the index of the last known value that falls before, or on,  
        /// the indicated world position.
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area.</param>
        /// <param name="skipUnknowns">
        /// True, to only return known data and not stop at unknown/empty data; false,
        /// to possibly stop at unknown data. 
        /// </param>
        /// <returns>
        /// The index of the item that falls on or before the given position.
        /// </returns>
        /// <seealso cref="CategorySeries.GetNextOrExactIndex"/>
        #region attribution
        [Strong]
        #endregion attribution
        public override int GetPreviousOrExactIndex(Point world, bool skipUnknowns)
        {
            return GetPreviousOrExactIndexHelper(world,
                skipUnknowns,
                YAxis,
                GetExactUnsortedItemIndex,
                new RangeValueList(HighColumn, LowColumn));
        }
        #endregion    
        #region GetDistanceToIndex
        /// <summary>
        /// Returns the distance, in axis units, between a given value and the axis point
        /// associated with a point at a given index.
        /// </summary>		
        /// <param name="world">The x,y world coordinates to compare against.</param>
        /// <param name="index">The index of the plot item within the series.</param>
        /// <param name="axis">
        /// the axis that is mapping its points onto screen points (the index axis)
        /// </param>
        /// <param name="p">
        /// valid data that would have been passed in otherwise to the Scale method on the axis to map the given point onto the screen (otherwise time wasted creating it and extracting information/values from it inside this method).
        /// </param>
        /// <param name="offset">
        /// the amount of offset that was calculated from the category axis 
        /// for discrete scaled axes only. For all other cases, double.NaN otherwise.
        /// </param>
        /// <returns>
        /// The distance, in scaled axis units, between the indicated world coordinates 
        /// and the indicated axis point.
        /// </returns>
        /// <remarks>
        /// This method assumes that its caller will be responsible for doing a square root into
        /// pixel space, so as to avoid having to do this over for multiple axes
        /// .
        /// </remarks>
        /// <seealso cref="CategorySeries.GetExactItemIndex"/>
        #region attribution
        [Strong]
        #endregion attribution
        protected internal override double GetDistanceToIndex(
            Point world, int index, Axis axis, ScalerParams p, double offset)
        {
            // A null axis counts as infinitely far away, so that index never wins a nearest-point
            // search.
            if (null == axis)
            {
                return double.PositiveInfinity;
            }
            // The distance is always taken on YAxis, whichever non-null axis is passed in.
            int mode1ItemsCount = YAxis.CachedItemsCount;
            return GetDistanceToIndexHelper(world, index, YAxis, p, offset, mode1ItemsCount, GetExactUnsortedItemIndex);
        }
        #endregion

        #region GetSeriesValue
        /// <summary>
        /// Gets the series value at the given world x,y location. 
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area, 
        /// for which to determine the low series value.</param>
        /// <param name="useInterpolation">
        /// true if interpolation should be used (when it is available) to the
        /// actual change of value along an axis or false if just the value nearest to the point should
        /// be taken. Interpolation is useful for lower fidelity data, overlayed upon a higher fidelity one.
        /// In a small multiples context, the lower fidelity one can be unmatched, in which case no
        /// interpolation is in order. This is reflected for instance in how the appearance of mouse
        /// ruler in the XamDataChart is configured.
        /// </param>
        /// <param name="skipUnknowns">True, to only return known data and not stop at unknown/empty data; false,
        /// to possibly stop at unknown data. </param>
        /// <returns>The series value at the wworld coordinate.</returns>
        /// <seealso cref="VerticalCategorySeries.GetSeriesLowValue"/>
        /// <seealso cref="VerticalCategorySeries.GetSeriesHighValue"/>		
        #region attribution
        [Strong]
        #endregion attribution
        public override double GetSeriesValue(
            Point world, bool useInterpolation, bool skipUnknowns)
        {
            // No viewer means no window to scale against, so the value is NaN. The steps after
            // this also need YAxis to be set.
            if (SeriesViewer == null)
                return double.NaN;

            // viewport
            Rect viewportRect = GetEffectiveViewport(View);

            // scale params
            ScalerParams p = new ScalerParams(SeriesViewer.ActualWindowRect,
                                                View.Viewport,
                                                YAxis.IsInverted,
                                                viewportRect);
            double offset = FramePreparer.GetOffset(YAxis,
                                                    SeriesViewer.ActualWindowRect,
                                                    View.Viewport,
                                                    viewportRect);


            // Looks up the high and low columns together as a range. GetSeriesLowValue and
            // GetSeriesHighValue each read one column only.
            return GetSeriesValueHelper(new RangeValueList(HighColumn, LowColumn),
                                        world,
                                        YAxis,
                                        p,
                                        offset,
                                        GetExactUnsortedItemIndex,
                                        useInterpolation, skipUnknowns);
        }
        #endregion
        #region GetSeriesLowValue
        /// <summary>
        /// Gets the series value at the given world x,y location. 
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area, 
        /// for which to determine the low series value.</param>
        /// <param name="useInterpolation">
        /// true if interpolation should be used (when it is available) to the
        /// actual change of value along an axis or false if just the value nearest to the point should
        /// be taken. Interpolation is useful for lower fidelity data, overlayed upon a higher fidelity one.
        /// In a small multiples context, the lower fidelity one can be unmatched, in which case no
        /// interpolation is in order. This is reflected for instance in how the appearance of mouse
        /// ruler in the XamDataChart is configured.
        /// </param>
        /// <param name="skipUnknowns">True, to only return known data and not stop at unknown/empty data; false,
        /// to possibly stop at unknown data. </param>
        /// <returns>The series value at the wworld coordinate.</returns>
        /// <seealso cref="VerticalCategorySeries.GetSeriesValue"/>
        /// <seealso cref="VerticalCategorySeries.GetSeriesHighValue"/>
        #region attribution
        [Strong]
        #endregion attribution
        public override double GetSeriesLowValue(
            Point world, bool useInterpolation, bool skipUnknowns)
        {
            if (SeriesViewer == null)
                return double.NaN;

            // viewport
            Rect viewportRect = GetEffectiveViewport(View);

            // scale params
            ScalerParams p = new ScalerParams(SeriesViewer.ActualWindowRect,
                                                View.Viewport,
                                                YAxis.IsInverted,
                                                viewportRect);
            double offset = FramePreparer.GetOffset(YAxis,
                                                    SeriesViewer.ActualWindowRect,
                                                    View.Viewport,
                                                    viewportRect);
            return GetSeriesValueHelper(LowColumn,
                                        world,
                                        YAxis,
                                        p,
                                        offset,
                                        GetExactUnsortedItemIndex,
                                        useInterpolation, skipUnknowns);
        }
        #endregion
        #region GetSeriesHighValue
        /// <summary>
        /// Gets the series value at the given world x,y location. 
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area, 
        /// for which to determine the high series value.</param>
        /// <param name="useInterpolation">
        /// true if interpolation should be used (when it is available) to the
        /// actual change of value along an axis or false if just the value nearest to the point should
        /// be taken. Interpolation is useful for lower fidelity data, overlayed upon a higher fidelity one.
        /// In a small multiples context, the lower fidelity one can be unmatched, in which case no
        /// interpolation is in order. This is reflected for instance in how the appearance of mouse
        /// ruler in the XamDataChart is configured.
        /// </param>
        /// <param name="skipUnknowns">True, to only return known data and not stop at unknown/empty data; false,
        /// to possibly stop at unknown data.</param>
        /// <returns>The series value at the world coordinate.</returns>
        /// <seealso cref="VerticalCategorySeries.GetSeriesValue"/>
        /// <seealso cref="VerticalCategorySeries.GetSeriesLowValue"/>
        #region attribution
        [Strong]
        #endregion attribution
        public override double GetSeriesHighValue(Point world, bool useInterpolation, bool skipUnknowns)
        {
            if (SeriesViewer == null)
                return double.NaN;

            // viewport
            Rect viewportRect = GetEffectiveViewport(View);

            // scale params
            ScalerParams p = new ScalerParams(SeriesViewer.ActualWindowRect,
                                                View.Viewport,
                                                YAxis.IsInverted,
                                                viewportRect);
            double offset = FramePreparer.GetOffset(YAxis,
                                                    SeriesViewer.ActualWindowRect,
                                                    View.Viewport,
                                                    viewportRect);

            return GetSeriesValueHelper(HighColumn,
                                        world,
                                        YAxis,
                                        p,
                                        offset,
                                        GetExactUnsortedItemIndex,
                                        useInterpolation, skipUnknowns);
        }
        #endregion

        #region GetSeriesHighValuePosition
        /// <summary>
        /// Gets the series' high value position at the given world x,y location. 
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area, 
        /// for which to determine the high value series position.</param>
        /// <param name="useInterpolation">
        /// true if interpolation should be used (when it is available) to the
        /// actual change of value along an axis or false if just the position nearest to the point should
        /// be taken. Interpolation is useful for lower fidelity data, overlayed upon a higher fidelity one.
        /// In a small multiples context, the lower fidelity one can be unmatched, in which case no
        /// interpolation is in order. This is reflected for instance in how the appearance of mouse
        /// ruler in the XamDataChart is configured.
        /// </param>
        /// <param name="skipUnknowns">True, to only return known data and not stop at unknown/empty data; false,
        /// to possibly stop at unknown data.</param>
        /// <returns>The series position at the world coordinate.</returns>
        /// <seealso cref="VerticalCategorySeries.GetSeriesHighValue"/>
        #region attribution
        [Strong]
        #endregion attribution
        public override Point GetSeriesHighValuePosition(Point world, bool useInterpolation, bool skipUnknowns)
        {
            return GetSeriesValuePositionHelper(world,
                useInterpolation,
                skipUnknowns,
                FramePreparer.GetOffset(YAxis,
                                        View.WindowRect,
                                        View.Viewport,
                                        GetEffectiveViewport(View)),
                XAxis,
                YAxis,
                GetSeriesHighValue,
                (Point w, bool skip) => { return GetPreviousOrExactIndexHelper(w, skip, YAxis, GetExactUnsortedItemIndex, HighColumn); },
                (Point w, bool skip) => { return GetNextOrExactIndexHelper(w, skip, YAxis, GetExactUnsortedItemIndex, HighColumn); }
                );
        }
        #endregion
        #region GetSeriesLowValuePosition

        /// <summary>
        /// Gets the series' low value position at the given world x,y location. 
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area, 
        /// for which to determine the low value series position.</param>
        /// <param name="useInterpolation">
        /// true if interpolation should be used (when it is available) to the
        /// actual change of value along an axis or false if just the position nearest to the point should
        /// be taken. Interpolation is useful for lower fidelity data, overlayed upon a higher fidelity one.
        /// In a small multiples context, the lower fidelity one can be unmatched, in which case no
        /// interpolation is in order. This is reflected for instance in how the appearance of mouse
        /// ruler in the XamDataChart is configured.
        /// </param>
        /// <param name="skipUnknowns">True, to only return known data and not stop at unknown/empty data; false,
        /// to possibly stop at unknown data.</param>
        /// <returns>The series position at the world coordinate.</returns>
        /// <seealso cref="VerticalCategorySeries.GetSeriesLowValue"/>
        #region attribution
        [Strong]
        #endregion attribution
        public override Point GetSeriesLowValuePosition(Point world, bool useInterpolation, bool skipUnknowns)
        {
            return GetSeriesValuePositionHelper(world,
                useInterpolation,
                skipUnknowns,
                FramePreparer.GetOffset(YAxis,
                                        View.WindowRect,
                                        View.Viewport,
                                        GetEffectiveViewport(View)),
                XAxis,
                YAxis,
                GetSeriesLowValue,
                (Point w, bool skip) => { return GetPreviousOrExactIndexHelper(w, skip, YAxis, GetExactUnsortedItemIndex, LowColumn); },
                (Point w, bool skip) => { return GetNextOrExactIndexHelper(w, skip, YAxis, GetExactUnsortedItemIndex, LowColumn); }
                );
        }
        #endregion

        #region GetSeriesValuePosition
        /// <summary>
        /// Returns the world position of the point on the series closest to a given point.
        /// </summary>
        /// <param name="world">A world coordinate that lies within the plot area, 
        /// for which to determine the low value series position.</param>
        /// <param name="useInterpolation">
        /// true if interpolation should be used (when it is available) to the
        /// actual change of world position along an axis or false if just the world position nearest to the
        /// world point should be taken. Interpolation is useful for lower fidelity data,
        /// overlayed upon a higher fidelity one.
        /// In a small multiples context, the lower fidelity one can be unmatched, in which case no
        /// interpolation is in order. This is reflected for instance in how the appearance of mouse
        /// ruler in the XamDataChart is configured.
        /// </param>
        /// <param name="skipUnknowns">True, to only return known data and not stop at unknown/empty data; false,
        /// to possibly stop at unknown data.</param>
        /// <returns>The series position at the world coordinate.</returns>
        /// <seealso cref="VerticalCategorySeries.GetSeriesLowValuePosition"/>
        public override Point GetSeriesValuePosition(Point world, bool useInterpolation, bool skipUnknowns)
        {
            // Null delegates leave the value lookup and the index searches to the helper's own
            // defaults, not to the per-column lookups used for low and high.
            return GetSeriesValuePositionHelper(world,
                 useInterpolation,
                 skipUnknowns,
                 FramePreparer.GetOffset(YAxis,
                                         View.WindowRect,
                                         View.Viewport,
                                         GetEffectiveViewport(View)),
                 XAxis,
                 YAxis,
                 null, null, null
                 );
        }
        #endregion

        #endregion

        #region ISeries Members

        #region GetVisibleRange
        /// <summary>
        /// Returns the range of values currently known by the series plot for a given axis.
        /// </summary>
        /// <param name="forWindow">
        /// A rectangle that indicates the current actual window that represents the plot area of the XamDataChart.
        /// If empty, the Series will determine valid values for the rectangle before using it.
        /// </param>
        /// <returns>The minimum and maximum values for the axis.</returns>
        protected internal override AxisRange GetVisibleRange([MutableParameter] Rect forWindow)
        {
            // An empty window falls back to the viewer's current window. Later steps read
            // SeriesViewer.ViewportRect without a null check, so the series must be attached to a
            // viewer whenever both columns exist.
            if (forWindow.IsEmpty && SeriesViewer != null)
            {
                forWindow = SeriesViewer.ActualWindowRect;
            }
            CategoryAxisBase cA = GetCategoryAxis();
            // Returns null until both columns exist. The category axis is fetched before this
            // check but is used only after it.
            if (LowColumn == null || HighColumn == null)
            {
                return null;
            }

            Rect plotAreaRect = GetContentViewport(View);
            ScalerParams p = new ScalerParams(forWindow,
                                                SeriesViewer.ViewportRect,
                                                cA.IsInverted,
                                                GetEffectiveViewport());

            double lowerBound = cA.GetUnscaledValue(plotAreaRect.Top, p);
            double upperBound = cA.GetUnscaledValue(plotAreaRect.Bottom, p);

            // GetUnscaledValue on the plot area's top and bottom edges gives the bounds in screen
            // order. On a non-inverted vertical axis the top edge maps to the larger index, so the
            // two are swapped to keep lowerBound ≤ upperBound.
            if (!cA.IsInverted)
            {
                double tmp = lowerBound;
                lowerBound = upperBound;
                upperBound = tmp;
            }

            ISortingAxis sa = null;
            // A sorting axis gives bounds in sorted positions. Each position is mapped back to a
            // data index through SortedIndices inside the loop. Otherwise the bounds are widened
            // to whole category indices, so a partly visible category still counts.
            if (cA.IsSorting)
            {
                sa = (ISortingAxis)cA;
                lowerBound = sa.GetIndexClosestToUnscaledValue(lowerBound);
                upperBound = sa.GetIndexClosestToUnscaledValue(upperBound);
            }
            else
            {
                lowerBound = Math.Floor(lowerBound);
                upperBound = Math.Ceiling(upperBound);
            }


            // NaN bounds can come from a sorting axis or from an unusable scale. In that case no
            // visible range is reported.
            if (double.IsNaN(lowerBound) ||
                double.IsNaN(upperBound))
            {
                return null;
            }
            // clamp the bounds
            lowerBound = Math.Max(0, Math.Min(LowColumn.Count - 1, lowerBound));
            upperBound = Math.Max(0, Math.Min(LowColumn.Count - 1, upperBound));

            // If every visible item is unknown, or the bounds are reversed, the range stays
            // (double.MaxValue, double.MinValue). That inverted range is what goes to
            // ExpandRangeForMargin.
            double minimum = double.MaxValue;
            double maximum = double.MinValue;

            if ((int)lowerBound <= (int)upperBound)
            {
                for (int i = (int)lowerBound; i <= (int)upperBound; i++)
                {
                    int index = i;
                    if (null != sa)
                    {
                        index = sa.SortedIndices[i];
                    }

                    double low = LowColumn[index];
                    // An unknown low or high skips the whole item, so a half-known item adds
                    // nothing to the visible range. The checks run only when the column says it
                    // may contain unknowns.
                    if (LowColumn.MayContainUnknowns && (double.IsInfinity(low) || double.IsNaN(low)))
                    {
                        continue;
                    }

                    double high = HighColumn[index];
                    if (HighColumn.MayContainUnknowns && (double.IsInfinity(high) || double.IsNaN(high)))
                    {
                        continue;
                    }

                    // The minimum comes only from the low column and the maximum only from the
                    // high column. If some items have low greater than high, the range can miss
                    // part of the data. GetRange uses both columns for each bound.
                    minimum = Math.Min(minimum, low);
                    maximum = Math.Max(maximum, high);
                }
            }

            AxisRange axisRange = new AxisRange(minimum, maximum);

            NumericAxisBase axis = GetValueAxis();
            axisRange = ExpandRangeForMargin(axisRange, axis, forWindow);

            return axisRange;
        }
        #endregion

        #region GetReferenceValue
        /// <summary>
        /// Gets an actual reference value along the value axis (for use when the value axis may not take the zero value).
        /// </summary>
        /// <returns>A double indicating the reference value for use in a discretely scaled axis.</returns>
        protected internal override double GetReferenceValue()
        {
            // The reference value comes from the low column only, using the Y axis as a sorting
            // axis when it is one.
            return Series.GetReferenceValue(LowColumn, GetYAxis() as ISortingAxis);
        }
        #endregion
        #region GetRange

        /// <summary>
        /// Gets the range of series values for a given axis.
        /// </summary>
        /// <param name="axis">
        /// The axis for which to return the range.
        /// </param>
        /// <returns>
        /// The range of series values
        /// if the axis is a valid one, otherwise null if this series cannot paint itself on that axis.
        /// </returns>
        protected internal override AxisRange GetRange(Axis axis)
        {
            if (LowColumn == null ||
                LowColumn.Count == 0 ||
                HighColumn == null ||
                HighColumn.Count == 0)
            {
                return null;
            }
            if (axis == this.GetYAxis())
            {
                // The category range is 0 to one less than the shorter column's length. For
                // example, 10 lows and 8 highs give 0 to 7. Both counts are already known to be
                // nonzero.
                int newMaximum = Math.Min(LowColumn.Count, HighColumn.Count);
                return new AxisRange(0, newMaximum - 1);
            }
            else if (axis == this.GetXAxis())
            {
                // The value range covers both columns' extremes, so the range is right even when
                // low and high are swapped in the data. The outer Min and Max keep the result
                // ordered.
                double Values1 = Math.Min(LowColumn.Minimum, HighColumn.Minimum);
                double Values2 = Math.Max(LowColumn.Maximum, HighColumn.Maximum);
                return new AxisRange(Math.Min(Values1, Values2), Math.Max(Values1, Values2));

            }

            return null;
        }
        #endregion

        #endregion

        #region Series

        #region DataUpdatedOverride
        protected override void DataUpdatedOverride(
            FastItemsSourceEventAction action, int position, int count, string propertyName)
        {
            // A sorting category axis must first learn that the data changed. Range and index
            // lookups below depend on its sorted indices being current.
            if (GetYAxis() != null && GetYAxis() is ISortingAxis)
            {
                ((ISortingAxis)GetYAxis()).NotifyDataChanged();
            }

            Axis axis = GetYAxis();
            switch (action)
            {
                // A plain change needs work only when it touches the low or high member. Any other
                // property change falls through and does nothing.
                case FastItemsSourceEventAction.Change:
                    // If the property changed is the Low or High Property, we know
                    // that we need an update.
                    if (propertyName == this.LowMemberPath || 
                        propertyName == this.HighMemberPath)
                    {
                        if (axis != null)
                            axis.UpdateRange();

                        // UpdateNumericAxisRange returns true only when the value axis range
                        // actually changed. That axis update is expected to redraw the series, so
                        // RenderSeries runs only when the range did not change, which avoids a
                        // second render.
                        if (!this.UpdateNumericAxisRange())
                            this.RenderSeries(true);
                        return;
                    }
                    break;
                // Insert, Remove and Replace change the item count or positions, so the buckets
                // are recalculated before the value axis is updated and before rendering.
                case FastItemsSourceEventAction.Insert:
                    if (axis != null)
                        axis.UpdateRange();
                    this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                    if (!this.UpdateNumericAxisRange())
                        this.RenderSeries(true);
                    return;

                case FastItemsSourceEventAction.Remove:
                    if (axis != null)
                        axis.UpdateRange();
                    this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                    if (!this.UpdateNumericAxisRange())
                        this.RenderSeries(true);
                    return;

                case FastItemsSourceEventAction.Replace:
                    if (axis != null)
                        axis.UpdateRange();
                    this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                    if (!this.UpdateNumericAxisRange())
                        this.RenderSeries(true);
                    return;

                // Reset recalculates the buckets. It updates the value axis or renders only
                // when both member paths are set and the bucket size is positive.
                case FastItemsSourceEventAction.Reset:
                    if (axis != null)
                        axis.UpdateRange();
                    this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                    if (this.LowMemberPath != null && 
                        this.HighMemberPath != null && 
                        0 < this.CategoryView.BucketCalculator.BucketSize)
                    {
                        if (!this.UpdateNumericAxisRange())
                            this.RenderSeries(true);
                    }
                    return;
            }
        }
        #endregion

        #region UpdateAxisRange
        internal override bool UpdateNumericAxisRange()
        {
            // False when there is no XAxis, so callers then render the series directly.
            return (XAxis != null && XAxis.UpdateRange());
        }
        #endregion

        #endregion

        #region Series Overrides

        #region PropertyUpdatedOverride
        /// <summary>
        /// Called after a Series property has been changed. 
        /// Normally this could be used instead of attaching a property changed
        /// event handler to every DependencyProperty that is on the Series.
        /// </summary>
        /// <param name="sender">Typically this will be the Series.</param>
        /// <param name="propertyName">The name of the series property that was changed.</param>
        /// <param name="oldValue">The previous value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
        {
            base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

            // A legend label or unit change affects only the data legend's text, so only the
            // legend is told.
            if (propertyName == HighMemberAsLegendLabelPropertyName 
                || propertyName == HighMemberAsLegendUnitPropertyName 
                || propertyName == LowMemberAsLegendLabelPropertyName 
                || propertyName == LowMemberAsLegendUnitPropertyName)
            {
                NotifyDataLegendAboutSeriesChanges();
            }
            else if (propertyName == XAxisPropertyName)
            {
                // Deregistering from the old axis before registering with the new one keeps the
                // series registered with only one axis of each role. The buckets are then rebuilt
                // for the new axis before rendering.
                DeregisterForAxis(oldValue as Axis);
                RegisterForAxis(newValue as Axis);
                this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                UpdateNumericAxisRange();
                RenderSeries(false);
                NotifyThumbnailAppearanceChanged();
            }
            else if (propertyName == YAxisPropertyName)
            {
                DeregisterForAxis(oldValue as Axis);
                RegisterForAxis(newValue as Axis);
                this.CategoryView.BucketCalculator.CalculateBuckets(this.ActualResolution);
                RenderSeries(false);
                NotifyThumbnailAppearanceChanged();
            }
        }
		#endregion PropertyUpdatedOverride
		
        #endregion

        #region MethodTranslator

        #region CanUseAsYAxis
		/// <summary>
        /// Returns whether the series can use the given type as it's YAxis.
        /// </summary>
        [XamSuppressWidgetMember]
		[UwpSuppressWidgetMember]
        [WFSuppressWidgetMember]
		public bool CanUseAsYAxis(object axis)
		{
			// Any CategoryAxisBase is accepted, matching the YAxis property's type.
			if (axis is CategoryAxisBase)
			{
				return true;
			}
			else
				return false;
		}
        #endregion CanUseAsYAxis

        #region CanUseAsXAxis
		/// <summary>
        /// Returns whether the series can use the given type as it's XAxis.
        /// </summary>
        [XamSuppressWidgetMember]
		[UwpSuppressWidgetMember]
        [WFSuppressWidgetMember]
		public bool CanUseAsXAxis(object axis)
		{
			// Only NumericXAxis is accepted, matching the XAxis property's type.
			if (axis is NumericXAxis)
			{
				return true;
			}
			else
				return false;
		}
        #endregion
        #endregion

		#region DefaultTooltipTemplateName
		internal override string DefaultTooltipTemplateName
		{
			get
			{
				return _defaultTooltipTemplateName;
			}
		}
		#endregion

		#region LowMemberAsLegendLabel

		/// <summary>
		/// Gets or sets a label to use in legend of the DataLegend for the low member of VerticalRangeCategorySeries.
		/// </summary>
		#region attribution
		[WidgetDefaultString("null")]
		#endregion attribution
		public string LowMemberAsLegendLabel
		{
			get
			{
				return (string)GetValue(LowMemberAsLegendLabelProperty);
			}
			set
			{
				SetValue(LowMemberAsLegendLabelProperty, value);
			}
		}
		#endregion

		#region HighMemberAsLegendLabel

		/// <summary>
		/// Gets or sets a label to use in legend of the DataLegend for the high member of VerticalRangeCategorySeries.
		/// </summary>
		#region attribution
		[WidgetDefaultString("null")]
		#endregion attribution
		public string HighMemberAsLegendLabel
		{
			get
			{
				return (string)GetValue(HighMemberAsLegendLabelProperty);
			}
			set
			{
				SetValue(HighMemberAsLegendLabelProperty, value);
			}
		}
		#endregion

		#region LowMemberAsLegendUnit

		/// <summary>
		/// Gets or sets a unit to use in legend of the DataLegend for the low member of VerticalRangeCategorySeries.
		/// </summary>
		#region attribution
		[WidgetDefaultString("null")]
		#endregion attribution
		public string LowMemberAsLegendUnit
		{
			get
			{
				return (string)GetValue(LowMemberAsLegendUnitProperty);
			}
			set
			{
				SetValue(LowMemberAsLegendUnitProperty, value);
			}
		}
		#endregion

		#region HighMemberAsLegendUnit

		/// <summary>
		/// Gets or sets a unit to use in legend of the DataLegend for the high member of VerticalRangeCategorySeries.
		/// </summary>
		#region attribution
		[WidgetDefaultString("null")]
		#endregion attribution
		public string HighMemberAsLegendUnit
		{
			get
			{
				return (string)GetValue(HighMemberAsLegendUnitProperty);
			}
			set
			{
				SetValue(HighMemberAsLegendUnitProperty, value);
			}
		}
		#endregion

		#region GetDataLegendSeriesContextAt

		/// <summary>
		/// Gets a <see cref="DataLegendSeriesContext"/> for series for a specific position.
		/// </summary>
        #region attribution
        [SuppressWidgetMember]
        #endregion attribution
		public override object GetDataLegendSeriesContextAt(double worldPositionX, double worldPositionY)
		{
			Point worldPosition = new Point(worldPositionX, worldPositionY);
			// Unknowns are not skipped and there is no interpolation, so the legend shows the
			// nearest item's raw values even when they are unknown.
			var actualLow = GetSeriesLowValue(worldPosition, false, false);
			var actualHigh = GetSeriesHighValue(worldPosition, false, false);

			// The legend's low and high are the smaller and larger of the two looked-up values,
			// not the raw low and high members, so swapped data still shows low ≤ high. For
			// example, a looked-up low of 8 and high of 3 show as Low 3 and High 8. If either
			// value is NaN the comparison is false, so low takes the high value and high takes the
			// low value.
			var low = new DataLegendSeriesValueInfo
			{
				ValueType = DataLegendSeriesValueType.Low,
				Value = actualHigh > actualLow ? actualLow : actualHigh,
				MemberLabel = "Low",
				MemberPath = LowMemberPath ?? "Low",
				MemberSymbol = LowMemberAsLegendLabel ?? "L:",
				MemberUnit = LowMemberAsLegendUnit ?? ""
			};
			var high = new DataLegendSeriesValueInfo
			{
				ValueType = DataLegendSeriesValueType.High,
				Value = actualHigh > actualLow ? actualHigh : actualLow,
				MemberLabel = "High",
				MemberPath = HighMemberPath ?? "High",
				MemberSymbol = HighMemberAsLegendLabel ?? "H:",
				MemberUnit = HighMemberAsLegendUnit ?? ""
			};
			// Range is the absolute spread between the ordered values. With low 3 and high 8 it is
			// 5. It is hidden by default and has no unit.
			var range = new DataLegendSeriesValueInfo
			{
				ValueType = DataLegendSeriesValueType.Range,
				Value = Math.Abs(high.Value - low.Value),
				MemberLabel = "Range",
				MemberPath = "Range",
				MemberSymbol = "R:",
				IsExcludeByDefault = true
			};
			// Average is the midpoint, low plus half the range. With low 3 and range 5 it is 3 +
			// 2.5 = 5.5. A NaN low or high makes both range and average NaN.
			var average = new DataLegendSeriesValueInfo
			{
				ValueType = DataLegendSeriesValueType.Average,
				Value = low.Value + range.Value / 2,
				MemberLabel = "Average",
				MemberPath = "Average",
				MemberSymbol = "A:",
				IsExcludeByDefault = true
			};
			// The list puts high before low. That order is the order of the entries handed to the
			// data legend.
			return new DataLegendSeriesContext
			{
				InternalSeriesDetails = new List<DataLegendSeriesValueInfo>
				{
					high,
					low,
					range,
					average
				},
				SeriesFamily = GetDataLegendSeriesFamily()
			};
		}
		#endregion

	}
}
