/*
 * Routes each property change on a domain chart to everything that must follow it: the hosted
 * XamDataChart, its series and axes, the two data adapters, the data tool tip settings and the
 * toolbar. One handler raises PropertyChanged first, then switches on the property name, then
 * passes the same name and values to two override hooks and finally to the toolbar provider. Most
 * cases copy one value onto the chart through OnDataChart, or onto series through ForAllSeries or
 * ForEachDataSeries. User-facing inputs such as ItemsSource or Brushes are turned into "Actual"
 * values in one case and those are pushed onward in another. Several cases queue a full series
 * rebuild instead of patching series one by one.
 */
namespace Synetors.Controls.Charts
{
    using Synetors.Collections;
    using Synetors.Controls.Charts.Util;
    using Synetors.Controls.Toolbar;
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Media;
using Synetors.Controls.DataSource;

    /// <summary>
    /// Base class for domain charts.
    /// </summary>
    internal abstract partial class DomainChart : IDataLegendTarget, IToolbarTarget, IDomainChartLike
    {
        /// <summary>
        /// Central dispatcher for property changes, called with the property's name and its old and
        /// new values. Work happens in a fixed order: PropertyChanged listeners, then the switch
        /// that propagates the change, then PropertyUpdatedOverride, then
        /// PropertyUpdatedOverridePlatform, then the toolbar. A name with no case in the switch
        /// still reaches the two hooks and the toolbar, so a derived chart can handle its own
        /// properties there without touching this switch. Cases that subscribe to collection or
        /// data source events rely on oldValue being the value that was previously passed as
        /// newValue, so that each unsubscribe matches an earlier subscribe.
        /// </summary>
        protected virtual void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            // Listeners run before any of the updates below, so a handler that reads the hosted
            // chart, its series or the data adapter during this event still sees their state from
            // before this change.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // Names are compared against the class's name constants; a name that matches no case
            // skips the switch entirely and only the code after it runs.
            switch (propertyName)
            {
                // The old chart is released before the new one is initialized. The "as" casts turn
                // null or any non-XamDataChart value into null, so setting a first chart calls
                // ReleaseChart(null) and clearing the chart calls InitializeChart(null). Swapping
                // chart A for chart B runs ReleaseChart(A) and then InitializeChart(B).
                case DomainChart.DataChartPropertyName:
                    this.ReleaseChart(oldValue as XamDataChart);
                    this.InitializeChart(newValue as XamDataChart);
                    break;

                case DomainChart.SelectionTransitionDurationPropertyName:
                    // Like most OnDataChart cases, the delegate reads the value from this object's
                    // property when it runs, not from newValue, so it applies whatever the
                    // property holds at that moment.
                    OnDataChart(delegate(XamDataChart d)
                    {
                        d.SelectionTransitionDuration = SelectionTransitionDuration;
                    });
                    break;

                case DomainChart.FocusTransitionDurationPropertyName:
                    OnDataChart(delegate(XamDataChart d)
                    {
                        d.FocusTransitionDuration = FocusTransitionDuration;
                    });
                    break;

                case DomainChart.HighlightingTransitionDurationPropertyName:
                    OnDataChart(delegate(XamDataChart d)
                    {
                        d.HighlightingTransitionDuration = HighlightingTransitionDuration;
                    });
                    break;

                case DomainChart.SelectionDismissDelayMillisecondsPropertyName:
                    OnDataChart(delegate(XamDataChart d)
                    {
                        d.SelectionDismissDelayMilliseconds = SelectionDismissDelayMilliseconds;
                    });
                    break;

                case DomainChart.FocusDismissDelayMillisecondsPropertyName:
                    OnDataChart(delegate(XamDataChart d)
                    {
                        d.FocusDismissDelayMilliseconds = FocusDismissDelayMilliseconds;
                    });
                    break;

                case DomainChart.HighlightingDismissDelayMillisecondsPropertyName:
                    OnDataChart(delegate(XamDataChart d)
                    {
                        d.HighlightingDismissDelayMilliseconds = HighlightingDismissDelayMilliseconds;
                    });
                    break;

                // Both mock data flags lead to the same work, because turning mock data on or off,
                // or switching its skeleton style, changes the resolved data and may change the
                // resolved brushes and outlines.
                case DomainChart.ShouldUseSkeletonStyleForMockDataPropertyName:
                case DomainChart.ShouldDisplayMockDataPropertyName:
                    // Items source is resolved before brushes and outlines. Each of the three
                    // assignments targets a property that has its own case further down this
                    // switch, which does the wiring to the adapter and the chart.
                    ActualItemsSource = ResolveItemsSource();
                    ActualBrushes = this.ResolveBrushCollection(this.Brushes);
                    ActualOutlines = this.ResolveBrushCollection(this.Outlines);
                    break;

                case DomainChart.ActualBrushesPropertyName:
                    // This case and the outlines case pass true and the property name to
                    // OnDataChart, where most other cases pass only the delegate; the two extra
                    // arguments are passed exactly as given.
                    OnDataChart(delegate(XamDataChart chart)
                        {
                            chart.Brushes = ActualBrushes;
                        }, true, propertyName);
                    break;

                case DomainChart.ActualOutlinesPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.Outlines = ActualOutlines;
                    }, true, propertyName);
                    break;

                case DomainChart.ActualItemsSourcePropertyName:
                    // The handler is detached from the previous data source so that it no longer
                    // reaches this chart once that source is replaced.
                    if (oldValue != null && oldValue is IDataSource)
                    {
                        (oldValue as IDataSource).PropertiesRequestedChanged -= OnDataSourcePropertiesRequestedChanged;
                    }
                    // The handler is attached only when the new source implements IDataSource; a
                    // plain collection or null gets no subscription. Because the old one was
                    // detached first, setting the same source twice does not leave two
                    // subscriptions.
                    if (newValue != null && newValue is IDataSource)
                    {
                        (newValue as IDataSource).PropertiesRequestedChanged += OnDataSourcePropertiesRequestedChanged;
                    }

                    // Included properties are recomputed before the adapter receives the new
                    // source, so the adapter gets the new items only after that update has run.
                    UpdateIncludedProperties();
                    // Brushes and outlines are re-resolved here only while mock data is displayed;
                    // otherwise a new items source leaves ActualBrushes and ActualOutlines as they
                    // were.
                    if (this.ShouldDisplayMockData)
                    {
                        ActualBrushes = this.ResolveBrushCollection(this.Brushes);
                        ActualOutlines = this.ResolveBrushCollection(this.Outlines);
                    }
                    // The adapter always receives the resolved ActualItemsSource, never the raw
                    // ItemsSource, so a resolution step such as mock data stays in effect.
                    this.DataAdapter.ItemsSource = this.ActualItemsSource;
                    // Toolbar actions are invalidated after the adapter has its new items, so
                    // whatever the toolbar recomputes is based on the new data.
                    this.InvalidateToolbarActions();
                    break;

                case DomainChart.ActualHighlightedItemsSourcePropertyName:
                    // The highlighted data goes to a separate adapter, so regular and highlighted
                    // items are processed independently.
                    this.HighlightedDataAdapter.ItemsSource = this.ActualHighlightedItemsSource;
                    break;

                case DomainChart.ItemsSourcePropertyName:
                    // ItemsSource is never handed to the adapter directly; the value goes through
                    // ResolveItemsSource into ActualItemsSource, whose case above does the
                    // subscription and adapter wiring.
                    ActualItemsSource = ResolveItemsSource();
                    break;

                case DomainChart.HighlightedItemsSourcePropertyName:
                    // The same two-step path as ItemsSource: resolve first, then let the
                    // ActualHighlightedItemsSource case pass the result to the highlighted
                    // adapter.
                    ActualHighlightedItemsSource = ResolveHighlightedItemsSource();
                    break;

                case DomainChart.IncludedPropertiesPropertyName:
                    // Included and excluded properties are copied straight to the data adapter
                    // with no resolving step.
                    this.DataAdapter.IncludedProperties = this.IncludedProperties;
                    break;

                case DomainChart.ExcludedPropertiesPropertyName:
                    this.DataAdapter.ExcludedProperties = this.ExcludedProperties;
                    break;

                case DomainChart.BrushesPropertyName:
                    // User-set brushes become ActualBrushes through ResolveBrushCollection; the
                    // ActualBrushes case then hands the result to the chart.
                    this.ActualBrushes = this.ResolveBrushCollection(this.Brushes);
                    break;

                case DomainChart.OutlinesPropertyName:
                    this.ActualOutlines = this.ResolveBrushCollection(this.Outlines);
                    break;

                case DomainChart.LegendPropertyName:
                    // This delegate is passed with no extra arguments, like most single-value
                    // cases.
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.Legend = this.Legend;
                    } );
                    break;

                case DomainChart.ShouldSimulateHoverMoveCrosshairPointPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.ShouldSimulateHoverMoveCrosshairPoint = this.ShouldSimulateHoverMoveCrosshairPoint;
                    });
                    break;

                case DomainChart.HighlightingModePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HighlightingMode = this.HighlightingMode;
                    });
                    break;

                case DomainChart.HighlightingBehaviorPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HighlightingBehavior = this.HighlightingBehavior;
                    });
                    break;

                case DomainChart.HighlightingFadeOpacityPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HighlightingFadeOpacity = this.HighlightingFadeOpacity;
                    });
                    break;

                case DomainChart.LegendHighlightingModePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.LegendHighlightingMode = this.LegendHighlightingMode;
                    });
                    break;

                case DomainChart.LegendItemBadgeShapePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.LegendItemBadgeShape = this.LegendItemBadgeShape;
                    });
                    break;

                case DomainChart.LegendItemBadgeModePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.LegendItemBadgeMode = this.LegendItemBadgeMode;
                    });
                    break;

                case DomainChart.PlotAreaMarginPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.PlotAreaMargin = this.PlotAreaMargin;
                    });
                    break;

                case DomainChart.ComputedPlotAreaMarginModePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        // The chart gets the result of ResolveComputedPlotAreaMarginMode rather
                        // than the raw property value, so the mode that is applied may differ from
                        // the one that was set.
                        chart.ComputedPlotAreaMarginMode = this.ResolveComputedPlotAreaMarginMode();
                    });
                    break;

                case DomainChart.IsHorizontalZoomEnabledPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.IsHorizontalZoomEnabled = this.IsHorizontalZoomEnabled;
                    });
                    break;

                case DomainChart.IsVerticalZoomEnabledPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.IsVerticalZoomEnabled = this.IsVerticalZoomEnabled;
                    });
                    break;

                case DomainChart.WindowRectPropertyName:
                    // The window rect, its minimum sizes and the titles are applied with
                    // OnDataChart's flag set to false, unlike the single-argument cases around
                    // them.
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.WindowRect = this.WindowRect;
                    }, false);
                    break;

                case DomainChart.WindowRectMinWidthPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.WindowRectMinWidth = this.WindowRectMinWidth;
                    }, false);
                    break;

                case DomainChart.WindowRectMinHeightPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.WindowRectMinHeight = this.WindowRectMinHeight;
                    }, false);
                    break;

                case DomainChart.WindowSizeMinWidthPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.WindowSizeMinWidth = this.WindowSizeMinWidth;
                    }, false);
                    break;

                case DomainChart.WindowSizeMinHeightPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.WindowSizeMinHeight = this.WindowSizeMinHeight;
                    }, false);
                    break;

                case DomainChart.TitlePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.Title = this.Title;
                    }, false);
                    break;

                case DomainChart.SubtitlePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.Subtitle = this.Subtitle;
                    }, false);
                    break;

                case DomainChart.TitleAlignmentPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        // The domain chart's TitleAlignment maps onto the chart's
                        // TitleHorizontalAlignment; SubtitleAlignment maps the same way just
                        // below.
                        chart.TitleHorizontalAlignment = TitleAlignment;
                    });
                    break;
                case DomainChart.SubtitleAlignmentPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.SubtitleHorizontalAlignment = SubtitleAlignment;
                    });
                    break;

                case DomainChart.UnknownValuePlottingPropertyName:
                    // Only series that implement IUnknownValuePlotting receive the value; every
                    // other series is skipped and unchanged.
                    this.ForAllSeries(delegate(Series series)
                    {
                        if (series is IUnknownValuePlotting)
                            ((IUnknownValuePlotting)series).UnknownValuePlotting = this.UnknownValuePlotting;
                    });
                    break;

                case DomainChart.IsSeriesHighlightingEnabledPropertyName:
                    // Highlighting and the two legend visibility settings go to every series
                    // through ForAllSeries, while the values from HighlightedValuesDisplayMode
                    // down to MarkerFillMode go only through ForEachDataSeries.
                    ForAllSeries(delegate(Series series)
                    {
                        series.IsHighlightingEnabled = this.IsSeriesHighlightingEnabled;
                    });
                    break;

                case DomainChart.HighlightedLegendItemVisibilityPropertyName:
                    ForAllSeries(delegate(Series series)
                    {
                        series.HighlightedLegendItemVisibility = this.HighlightedLegendItemVisibility;
                    });
                    break;

                case DomainChart.LegendItemVisibilityPropertyName:
                    ForAllSeries(delegate(Series series)
                    {
                        series.LegendItemVisibility = this.LegendItemVisibility;
                    });
                    break;

                case DomainChart.HighlightedValuesDisplayModePropertyName:
                    // Uses ForEachDataSeries, so this value reaches only the series that helper
                    // visits, not every series ForAllSeries would cover.
                    ForEachDataSeries(delegate(Series series)
                    {
                        series.HighlightedValuesDisplayMode = this.HighlightedValuesDisplayMode;
                    });
                    break;

                case DomainChart.ThicknessPropertyName:
                    // NaN means "not set" here: with Thickness = NaN no series is touched and each
                    // keeps its own thickness, while Thickness = 2.0 gives every data series a
                    // thickness of 2.0.
                    if (!double.IsNaN(this.Thickness))
                        ForEachDataSeries(delegate(Series series)
                        {
                            series.Thickness = this.Thickness;
                        });
                    break;

                case DomainChart.OutlineModePropertyName:
                    ForEachDataSeries(delegate(Series series)
                        {
                            series.OutlineMode = this.OutlineMode;
                        });
                    break;

                case DomainChart.MarkerFillOpacityPropertyName:
                    ForEachDataSeries(delegate(Series series)
                        {
                            series.MarkerFillOpacity = this.MarkerFillOpacity;
                        });
                    break;

                case DomainChart.MarkerThicknessPropertyName:
                    // Same NaN rule as Thickness. Marker thickness, outline mode and fill mode are
                    // applied through Update methods on the series rather than through property
                    // setters.
                    if (!double.IsNaN(this.MarkerThickness))
                        ForEachDataSeries(delegate(Series series)
                        {
                            series.UpdateMarkerThickness(this.MarkerThickness);
                        });
                    break;

                case DomainChart.MarkerOutlineModePropertyName:
                    ForEachDataSeries(delegate(Series series)
                    {
                        series.UpdateMarkerOutlineMode(this.MarkerOutlineMode);
                    });
                    break;

                case DomainChart.MarkerFillModePropertyName:
                    ForEachDataSeries(delegate(Series series)
                    {
                        series.UpdateMarkerFillMode(this.MarkerFillMode);
                    });
                    break;

                case DomainChart.ResolutionPropertyName:
                    // Resolution and AreaFillOpacity use the same NaN rule but go to all series
                    // through ForAllSeries rather than only data series.
                    if (!double.IsNaN(this.Resolution))
                        ForAllSeries(delegate(Series series)
                        {
                            series.Resolution = this.Resolution;
                        });
                    break;

                case DomainChart.AreaFillOpacityPropertyName:
                    if (!double.IsNaN(this.AreaFillOpacity))
                        ForAllSeries(delegate(Series series)
                        {
                            series.AreaFillOpacity = this.AreaFillOpacity;
                        });
                    break;

                case DomainChart.ShouldAvoidAxisAnnotationCollisionsPropertyName:
                    // One setting drives two axis properties: avoiding annotation collisions and
                    // keeping annotations in view are always turned on or off together. ForAllAxes
                    // is called with true.
                    ForAllAxes(delegate(Axis axis)
                    {
                        axis.ShouldAvoidAnnotationCollisions = this.ShouldAvoidAxisAnnotationCollisions;
                        axis.ShouldKeepAnnotationsInView = this.ShouldAvoidAxisAnnotationCollisions;
                    }, true);
                    break;

                case DomainChart.ShouldPanOnMaximumZoomPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.ShouldPanOnMaximumZoom = ShouldPanOnMaximumZoom;
                    });
                    break;

                // All four trend-line settings reapply the trend lines to every data series through
                // its index, so per-index values in these settings line up with data series order.
                case DomainChart.TrendLineBrushesPropertyName:
                case DomainChart.TrendLineTypePropertyName:
                case DomainChart.TrendLineThicknessPropertyName:
                case DomainChart.TrendLinePeriodPropertyName:
                    ForEachDataSeries(new Action<Series, int>(delegate(Series series, int i)
                    {
                        ApplyTrendLines(series, i);
                    }));
                    break;

                case DomainChart.MarkerMaxCountPropertyName:
                    // Markers are reapplied with each data series' index, so per-index marker
                    // settings follow data series order.
                    ForEachDataSeries(new Action<Series, int>(delegate(Series series, int i)
                    {
                        ApplyMarkers(series, i);
                    }));
                    break;
                case DomainChart.MarkerTypesPropertyName:
                    // The handler is moved from the old collection to the new one, so later edits
                    // made inside the new collection keep reaching this chart and edits to the
                    // replaced one no longer do.
                    var oldMarkerTypes = oldValue as ObservableCollection<MarkerType>;
                    if (oldMarkerTypes != null)
                        oldMarkerTypes.CollectionChanged -= OnMarkerTypesCollectionChanged;
                    var newMarkerTypes = newValue as ObservableCollection<MarkerType>;
                    if (newMarkerTypes != null)
                        newMarkerTypes.CollectionChanged += OnMarkerTypesCollectionChanged;
                    // Replacing the collection itself also reapplies markers at once, since no
                    // CollectionChanged event is raised for the swap.
                    ForEachDataSeries(new Action<Series, int>(delegate(Series series, int i)
                    {
                        ApplyMarkers(series, i);
                    }));
                    break;

                case DomainChart.MarkerAutomaticBehaviorPropertyName:
                    // The chart gets the new behavior before markers are reapplied to each data
                    // series.
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.MarkerAutomaticBehavior = this.MarkerAutomaticBehavior;
                    });
                    ForEachDataSeries(new Action<Series, int>(delegate(Series series, int i)
                    {
                        ApplyMarkers(series, i);
                    }));
                    break;

                case DomainChart.MarkerBrushesPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.MarkerBrushes = this.MarkerBrushes;
                    });
                    break;

                case DomainChart.MarkerOutlinesPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.MarkerOutlines = this.MarkerOutlines;
                    });
                    break;

                case DomainChart.AlignsGridLinesToPixelsPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.AlignsGridLinesToPixels = this.AlignsGridLinesToPixels;
                    });
                    break;

                case DomainChart.AnimateSeriesWhenAxisRangeChangesPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.AnimateSeriesWhenAxisRangeChanges = this.AnimateSeriesWhenAxisRangeChanges;
                    });
                    break;

                // These tool tip, crosshair, final value annotation and callout settings are not
                // copied one by one; each of them queues a full repopulation of the series from
                // the data adapter, so the rebuilt series pick up all current values together.
                case DomainChart.ToolTipTypePropertyName:
                case DomainChart.CrosshairsDisplayModePropertyName:
                case DomainChart.CrosshairsSnapToDataPropertyName:
                case DomainChart.CrosshairsLineVerticalStrokePropertyName:
                case DomainChart.CrosshairsLineHorizontalStrokePropertyName:
                case DomainChart.CrosshairsLineThicknessPropertyName:
                case DomainChart.CrosshairsAnnotationXAxisBackgroundPropertyName:
                case DomainChart.CrosshairsAnnotationXAxisTextColorPropertyName:
                case DomainChart.CrosshairsAnnotationYAxisBackgroundPropertyName:
                case DomainChart.CrosshairsAnnotationYAxisTextColorPropertyName:
                case DomainChart.CrosshairsAnnotationEnabledPropertyName:
                case DomainChart.CrosshairsAnnotationXAxisPrecisionPropertyName:
                case DomainChart.CrosshairsAnnotationYAxisPrecisionPropertyName:
                case DomainChart.FinalValueAnnotationsVisiblePropertyName:
                case DomainChart.FinalValueAnnotationsPrecisionPropertyName:
                case DomainChart.FinalValueAnnotationsTextColorPropertyName:
                case DomainChart.FinalValueAnnotationsBackgroundPropertyName:
                case DomainChart.CalloutsVisiblePropertyName:
                case DomainChart.AutoCalloutsVisiblePropertyName:
                case DomainChart.CalloutsAllowedPositionsPropertyName:
                case DomainChart.CalloutsItemsSourcePropertyName:
                case DomainChart.CalloutsXMemberPathPropertyName:
                case DomainChart.CalloutsYMemberPathPropertyName:
                case DomainChart.CalloutsLabelMemberPathPropertyName:
                case DomainChart.CalloutsContentMemberPathPropertyName:
                case DomainChart.CalloutsUseItemColorForFillPropertyName:
                case DomainChart.CalloutsBackgroundPropertyName:
                case DomainChart.CalloutsTextStylePropertyName:
                case DomainChart.CalloutsDarkTextColorPropertyName:
                case DomainChart.CalloutsLightTextColorPropertyName:
                case DomainChart.CalloutsTextColorPropertyName:
                case DomainChart.CalloutsOutlinePropertyName:
                case DomainChart.CalloutsLeaderBrushPropertyName:
                case DomainChart.CalloutsStrokeThicknessPropertyName:
                case DomainChart.CalloutsUseItemColorForOutlinePropertyName:
                case DomainChart.CalloutsUseAutoContrastingLabelColorsPropertyName:
                case DomainChart.CalloutCollisionModePropertyName:
                    // The flag is passed by reference, which lets QueueWork read and change this
                    // object's IsRepopulatingSeries field directly.
                    QueueWork(DoRepopulateSeriesFromDataAdapter, ref this.IsRepopulatingSeries);
                    break;

                #region DataToolTips

                // Every data tool tip setting is forwarded unchanged, with its name and old and
                // new values, to one shared handler.
                case DataToolTipGroupingModePropertyName:
                case DataToolTipPositionOffsetXPropertyName:
                case DataToolTipPositionOffsetYPropertyName:
                case DataToolTipDefaultPositionOffsetXPropertyName:
                case DataToolTipDefaultPositionOffsetYPropertyName:
                case DataToolTipGroupedPositionModeXPropertyName:
                case DataToolTipGroupedPositionModeYPropertyName:
                case DataToolTipShouldUpdateWhenSeriesDataChangesPropertyName:
                case DataToolTipIncludedSeriesPropertyName:
                case DataToolTipExcludedSeriesPropertyName:
                case DataToolTipIncludedColumnsPropertyName:
                case DataToolTipExcludedColumnsPropertyName:
                case DataToolTipValueFormatAbbreviationPropertyName:
                case DataToolTipValueFormatMaxFractionsPropertyName:
                case DataToolTipValueFormatMinFractionsPropertyName:
                case DataToolTipValueFormatModePropertyName:
                case DataToolTipValueFormatCulturePropertyName:
                case DataToolTipValueFormatUseGroupingPropertyName:
                case DataToolTipValueFormatStringPropertyName:
                case DataToolTipValueFormatSpecifiersPropertyName:
                case DataToolTipValueRowMarginPropertyName:
                case DataToolTipValueRowVisiblePropertyName:
                case DataToolTipValueTextWhenMissingDataPropertyName:
                case DataToolTipValueTextUseSeriesColorsPropertyName:
                case DataToolTipValueTextMarginPropertyName:
                case DataToolTipValueTextColorPropertyName:
                case DataToolTipValueTextStylePropertyName:
                case DataToolTipHeaderFormatStringPropertyName:
                case DataToolTipHeaderFormatSpecifiersPropertyName:
                case DataToolTipHeaderFormatCulturePropertyName:
                case DataToolTipHeaderFormatDatePropertyName:
                case DataToolTipHeaderFormatTimePropertyName:
                case DataToolTipHeaderTextPropertyName:
                case DataToolTipHeaderTextColorPropertyName:
                case DataToolTipHeaderTextMarginPropertyName:
                case DataToolTipHeaderRowMarginPropertyName:
                case DataToolTipHeaderRowVisiblePropertyName:
                case DataToolTipHeaderTextStylePropertyName:
                case DataToolTipGroupTextColorPropertyName:
                case DataToolTipGroupTextMarginPropertyName:
                case DataToolTipGroupRowMarginPropertyName:
                case DataToolTipGroupRowVisiblePropertyName:
                case DataToolTipGroupTextStylePropertyName:
                case DataToolTipSummaryTitleTextColorPropertyName:
                case DataToolTipSummaryTitleTextStylePropertyName:
                case DataToolTipSummaryTypePropertyName:
                case DataToolTipSummaryTitleTextPropertyName:
                case DataToolTipSummaryTitleTextMarginPropertyName:
                case DataToolTipSummaryRowMarginPropertyName:
                case DataToolTipSummaryValueTextColorPropertyName:
                case DataToolTipSummaryValueTextStylePropertyName:
                case DataToolTipSummaryLabelTextPropertyName:
                case DataToolTipSummaryLabelTextColorPropertyName:
                case DataToolTipSummaryLabelTextStylePropertyName:
                case DataToolTipSummaryUnitsTextPropertyName:
                case DataToolTipSummaryUnitsTextColorPropertyName:
                case DataToolTipSummaryUnitsTextStylePropertyName:
                case DataToolTipBadgeMarginPropertyName:
                case DataToolTipBadgeShapePropertyName:
                case DataToolTipUnitsDisplayModePropertyName:
                case DataToolTipUnitsTextPropertyName:
                case DataToolTipUnitsTextColorPropertyName:
                case DataToolTipUnitsTextMarginPropertyName:
                case DataToolTipUnitsTextStylePropertyName:
                case DataToolTipTitleTextMarginPropertyName:
                case DataToolTipTitleTextColorPropertyName:
                case DataToolTipTitleTextStylePropertyName:
                case DataToolTipLabelDisplayModePropertyName:
                case DataToolTipLabelTextColorPropertyName:
                case DataToolTipLabelTextMarginPropertyName:
                case DataToolTipLabelTextStylePropertyName:
                    OnDataToolTipPropertyChanged(propertyName, oldValue, newValue);
                    break;

                #endregion DataToolTips

                #region Selection

                // Selection and focus modes, behavior and brushes are applied with OnDataChart's
                // flag set to false.
                case DomainChart.SelectionModePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.SelectionMode = SelectionMode;
                    }, false);
                    break;

                case DomainChart.FocusModePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.FocusMode = FocusMode;
                    }, false);
                    break;

                case DomainChart.SelectionBehaviorPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.SelectionBehavior = SelectionBehavior;
                    }, false);
                    break;

                case DomainChart.SelectionBrushPropertyName:
                    OnDataChart(delegate(XamDataChart chart) { chart.SelectionBrush = SelectionBrush; }, false);
                    break;

                case DomainChart.FocusBrushPropertyName:
                    OnDataChart(delegate(XamDataChart chart) { chart.FocusBrush = FocusBrush; }, false);
                    break;

                // Each scrollbar setting is copied to the chart property of the same name, read
                // from this object when the delegate runs.
                case DomainChart.HorizontalViewScrollbarModePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarMode = this.HorizontalViewScrollbarMode;
                    });
                    break;

                case DomainChart.VerticalViewScrollbarModePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.VerticalViewScrollbarMode = this.VerticalViewScrollbarMode;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarCornerRadiusPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarCornerRadius = this.HorizontalViewScrollbarCornerRadius;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarFillPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarFill = this.HorizontalViewScrollbarFill;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarMaxOpacityPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarMaxOpacity = this.HorizontalViewScrollbarMaxOpacity;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarOutlinePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarOutline = this.HorizontalViewScrollbarOutline;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarStrokeThicknessPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarStrokeThickness = this.HorizontalViewScrollbarStrokeThickness;
                    });
                    break;

                case DomainChart.VerticalViewScrollbarCornerRadiusPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.VerticalViewScrollbarCornerRadius = this.VerticalViewScrollbarCornerRadius;
                    });
                    break;

                case DomainChart.VerticalViewScrollbarFillPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.VerticalViewScrollbarFill = this.VerticalViewScrollbarFill;
                    });
                    break;

                case DomainChart.VerticalViewScrollbarMaxOpacityPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.VerticalViewScrollbarMaxOpacity = this.VerticalViewScrollbarMaxOpacity;
                    });
                    break;

                case DomainChart.VerticalViewScrollbarOutlinePropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.VerticalViewScrollbarOutline = this.VerticalViewScrollbarOutline;
                    });
                    break;

                case DomainChart.VerticalViewScrollbarStrokeThicknessPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.VerticalViewScrollbarStrokeThickness = this.VerticalViewScrollbarStrokeThickness;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarHeightPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarHeight = this.HorizontalViewScrollbarHeight;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarInsetPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarInset = this.HorizontalViewScrollbarInset;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarShouldAddAutoTrackInsetsPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarShouldAddAutoTrackInsets = this.HorizontalViewScrollbarShouldAddAutoTrackInsets;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarTrackStartInsetPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarTrackStartInset = this.HorizontalViewScrollbarTrackStartInset;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarTrackEndInsetPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarTrackEndInset = this.HorizontalViewScrollbarTrackEndInset;
                    });
                    break;

                case DomainChart.VerticalViewScrollbarPositionPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.VerticalViewScrollbarPosition = this.VerticalViewScrollbarPosition;
                    });
                    break;

                case DomainChart.HorizontalViewScrollbarPositionPropertyName:
                    OnDataChart(delegate(XamDataChart chart)
                    {
                        chart.HorizontalViewScrollbarPosition = this.HorizontalViewScrollbarPosition;
                    });
                    break;

                case DomainChart.ValueLinesPropertyName:
                    // The handler moves from the old value modes collection to the new one, so
                    // later edits inside the new collection keep reaching this chart.
                    var oldModes = oldValue as ObservableCollection<ValueLayerValueMode>;
                    if(oldModes != null)
                        oldModes.CollectionChanged -= OnValueModesCollectionChanged;

                    var newModes = newValue as ObservableCollection<ValueLayerValueMode>;
                    if(newModes != null)
                        newModes.CollectionChanged += OnValueModesCollectionChanged;

                    // Changing the value lines rebuilds the series through the same queued
                    // repopulation as the callout and crosshair settings.
                    QueueWork(DoRepopulateSeriesFromDataAdapter, ref this.IsRepopulatingSeries);
                    break;

                case DomainChart.TrendLineTypesPropertyName:
                    // Trend line types follow the same pattern: move the CollectionChanged handler
                    // from the old collection to the new one, then queue a series repopulation.
                    var oldTypes = oldValue as TrendLineTypeCollection;
                    if(oldTypes != null)
                        oldTypes.CollectionChanged -= OnTrendLineTypesCollectionChanged;

                    var newTypes = newValue as TrendLineTypeCollection;
                    if(newTypes != null)
                        newTypes.CollectionChanged += OnTrendLineTypesCollectionChanged;

                    QueueWork(DoRepopulateSeriesFromDataAdapter, ref this.IsRepopulatingSeries);
                    break;

                case IsUserAnnotationsEnabledPropertyName:
                    OnDataChart(delegate(XamDataChart d)
                    {
                        d.IsUserAnnotationsEnabled = IsUserAnnotationsEnabled;
                    });
                    break;

                    #endregion            
            }

            // The hooks run after the switch for every property name, including names that had no
            // case, so derived code can handle its own properties and can rely on the shared
            // updates above having run.
            PropertyUpdatedOverride(propertyName, oldValue, newValue);

            // The platform hook runs after the general override.
            PropertyUpdatedOverridePlatform(propertyName, oldValue, newValue);

            // Update the toolbar if this target is loaded.
            if (this.IsToolbarProviderLoaded)
            {
                // The toolbar provider is told last, so it sees the chart after all the updates
                // above, and only once the provider is loaded; changes made before that are not
                // replayed to it.
                this.DomainChartToolbarProvider.OnTargetPropertyChanged(this, propertyName, oldValue, newValue);
            }
        }
    }
}
