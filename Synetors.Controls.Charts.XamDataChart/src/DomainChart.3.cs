using Synetors;
using Synetors.Controls.Charts.DataAdapters;
using Synetors.Controls.Charts.VisualData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;


namespace Synetors.Controls.Charts
{    
    /// <summary>
    /// Represents a conglomeration of 1 or many domain-oriented series that may have or not have
    /// varying provenance such as the DataChart, TimeChart, FinancialChart, a previous incarnation
    /// of any of these objects, or some other derivative component.
    /// </summary>    
    internal abstract partial class DomainChart : INotifyPropertyChanged, IDataLegendTarget, Toolbar.IToolbarTarget, IDomainChartLike
    {

        /// <summary>
        /// True only when highlighted data can be applied: a highlighted source exists, both
        /// adapters have the same non-zero series count, and every highlighted series matches some
        /// data series, at the same index or elsewhere. Matching is not one-to-one, so two
        /// highlighted series may both match the same data series.
        /// </summary>
        private bool HighlightedDataMatches()
        {
            // we have to have something going in
            if (this.ActualHighlightedItemsSource == null)
                return false;

            // the # of series have to match
            if (this.HighlightedDataAdapter.DataSeries.Count != this.DataAdapter.DataSeries.Count)
                return false;

            // and there must be at least 1 series
            if (this.HighlightedDataAdapter.DataSeries.Count == 0)
                return false;

            // now, for all the highlighted data adapter series, 
            // we have to find matches, either parallel or shuffled
            for (int highIndex = 0; highIndex < this.HighlightedDataAdapter.DataSeries.Count; highIndex++)
            {
                // here, we will null if we haven't found a match
                // then we can check to see if there's a match elsewhere.

                // this one (parallel), testing for a complete match
                if (false == this.HighlightedDataAdapter.DataSeries[highIndex].IsMatch(this.DataAdapter.DataSeries[highIndex]))
                {
                    // Reached only when the parallel series at the same index does not match, so
                    // the search skips that index.
                    bool foundOtherMatch = false;

                    // look other places for a shuffled set
                    for (int index = 0; index < this.DataAdapter.DataSeries.Count; index++)
                    {

                        // dont test the series that itself already tested
                        if (index == highIndex)
                            continue;

                        // lookig for a match at another index, not sure if this should include item members,
                        // or if this is adequate on its own.
                        if (this.HighlightedDataAdapter.DataSeries[highIndex].IsMatch(this.DataAdapter.DataSeries[index]))
                        {
                            foundOtherMatch = true;
                            break;
                        }

                    }

                    // if we didn't find a match placewhere, the data fails and we cannot create the set
                    if (foundOtherMatch == false)
                        return false;
                }

            }

            // An empty highlighted adapter never gets here, because a zero series count returns
            // false above.
            return true;
        }


        #region Series and Axes

        /// <summary>
        /// Creates a bucket of series based on the information provided in the data source.
        /// </summary>
        protected virtual void RepopulateSeriesFromDataAdapter()
        {
            // make sure there is an actual data chart to shove the series to
            if (this.DataChart == null)
                return;

            // set this to false to stop blocking
            IsRepopulatingSeries = false;

            // if no data is suppled, reset the chart and bail out
            ResetChart();

            // empty charts should not have series
            if (this.ActualItemsSource == null)
                return;

            // map the suggested marker table into the actual marker table
            List<MarkerType> suggestedMarkers = new List<MarkerType>();
            // One entry per adapter series, including series that IsValid later rejects, so
            // SuggestedMarkerTypes keeps the adapter's positions rather than the positions of the
            // created series.
            foreach (Synetors.Controls.Charts.DataAdapters.DataSeries ds in DataAdapter.DataSeries)
            {
                // set the suggested marker in the map
                suggestedMarkers.Add(GetMarkerType(ds.SuggestedMarker));
            }

            // Published before any series is created, so series built in the loop below can look
            // up their marker by index.
            SuggestedMarkerTypes = suggestedMarkers;

            // Counts only valid series. For example, if the second of three series is invalid, the
            // third gets index 1 unless it already had a non-negative index.
            int index = 0;

            // for each data series
            foreach (Synetors.Controls.Charts.DataAdapters.DataSeries ds in DataAdapter.DataSeries)
            {
                // make sure it is valid
                if (IsValid(ds))
                {
                    // assign an index if it doesn't have one already
                    if (ds.Index < 0)
                    {
                        // A non-negative index that is already set is kept, so two series can end
                        // up with the same index.
                        ds.Index = index;
                    }

                    // create the axis and other dependancies like the crosshairs
                    // which use these axes to pull off clever tricks
                    RepopulateAxisBasedOn(ds);

                    // create the series only for valid datasets
                    RepopulateSeriesBasedOn(ds);

                    // move to next index
                    index++;
                }
            }

            // Annotation layers are added only after all data series exist, because callout, value
            // and trend layers enumerate DataChart.FullSeries to pick their targets.
            UpdateAnnotationLayers();
            // Runs last so the annotation layers added just above are initialized along with the
            // data series.
            ForAllSeries(InitializeSeries);
        }

        #region Fast Populate Bar Series

        /// <summary>
        /// Returns a series supplied by an external chart for the given series type, if any.
        /// </summary>
        /// <param name="seriesType_"></param>
        /// <returns></returns>
        protected Series GetSeriesFromExternalChart(DataSeriesType seriesType_)
        {
            // Always null in this class, so callers must handle a missing external series.
            return null;
        }

        #endregion

        #region Series Factory

        private Series CreateCalloutLayer()
        {
            return new CalloutLayer();
        }

        private Series CreateCrosshairLayer()
        {
            return new CrosshairLayer();
        }

        private Series CreateFinalValueLayer()
        {
            return new FinalValueLayer();
        }

        private Series CreateItemToolTipLayer()
        {
            return new ItemToolTipLayer();
        }

        private Series CreateCategoryToolTipLayer()
        {
            return new CategoryToolTipLayer();
        }

        private Series CreateDataToolTipLayer()
        {
            return new DataToolTipLayer();
        }

        private Series CreateValueLayer()
        {
            return new ValueLayer();
        }

        private Series CreateTrendLineLayer()
        {
            return new TrendLineLayer();
        }

        #endregion

        #endregion

        #region Annotation Layers

        #region AnnotationLayerProxy

        /// <summary>
        /// Provides access to a <see cref="IAnnotationLayerProxy"/> implementation for the current version of the chart.
        /// </summary>
        protected IAnnotationLayerProxy AnnotationLayerProxy
        {
            get
            {
                if (_annotationLayerProxy == null)
                {                    
                    // Created lazily on first use and then reused for every later call.
                    _annotationLayerProxy = new AnnotationLayerProxy();
                }
                return _annotationLayerProxy;
            }
        }

        private bool HasAnnotationLayerProxy
        {
            get
            {                
                // Always true here, so the null and false early returns that depend on it are
                // never taken.
                return true;
            }
        }

        #endregion

        #region IsAnnotationLayer

        /// <summary>
        /// Gets whether a <see cref="Series"/> is an annotation layer.
        /// </summary>
        /// <param name="series">
        /// The <see cref="Series"/> instance to be tested.
        /// </param>        
        /// <returns>
        /// <c>true</c> if the series is an annotation layer; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsAnnotationLayer(Series series)
        {
            if (!HasAnnotationLayerProxy)
            {
                return false;
            }

            return AnnotationLayerProxy.MatchesType(series);
        }

        #endregion

        #region UpdateAnnotationLayers

        private void UpdateAnnotationLayers()
        {
            // An empty prefix leaves generated names as the bare type name plus any counter, and
            // true adds callouts and tooltip layers as well.
            List<Series> annotationLayers = GetAnnotationLayers("", true);
            if (annotationLayers != null)
            {
                for (int i = 0; i < annotationLayers.Count; i++)
                {
                    // Appended after the data series, so each layer's index in DataChart.Series
                    // follows all the data series.
                    DataChart.Series.Add(annotationLayers[i]);
                }
            }
        }
        #endregion

        #region IsCrosshairHorizontalLineVisible

        /// <summary>
        /// Gets whether the horizontal line of the crosshairs should be visible.
        /// </summary>
        /// <returns><c>true</c> if the crosshair line should be visible; otherwise, <c>false</c>.</returns>        
        protected virtual bool IsCrosshairHorizontalLineVisible()
        {
            // Auto shows the horizontal line, the same as Both does.
            return CrosshairsDisplayMode == CrosshairsDisplayMode.Auto || CrosshairsDisplayMode == CrosshairsDisplayMode.Both || CrosshairsDisplayMode == CrosshairsDisplayMode.Horizontal;
        }

        #endregion

        #region IsCrosshairVerticalLineVisible

        /// <summary>
        /// Gets whether the vertical line of the crosshairs should be visible.
        /// </summary>
        /// <returns><c>true</c> if the crosshair line should be visible; otherwise, <c>false</c>.</returns>        
        protected virtual bool IsCrosshairVerticalLineVisible()
        {
            // Auto shows the vertical line, the same as Both does.
            return CrosshairsDisplayMode == CrosshairsDisplayMode.Auto || CrosshairsDisplayMode == CrosshairsDisplayMode.Both || CrosshairsDisplayMode == CrosshairsDisplayMode.Vertical;
        }

        #endregion

        #region IsAutoCalloutMode
        /// <summary>
        /// Gets whether the chart is in auto callout mode.
        /// </summary>
        protected virtual bool IsAutoCalloutMode
        {
            get { return AutoCalloutsVisible; }
        }
        #endregion

        #region GetAnnotationLayers
        /// <summary>
        /// Returns a list of series annotation series.
        /// </summary>
        /// <param name="namePrefix"></param>
        /// <param name="includeSecondaryLayers">Indicates whether annotation layers that do not contain primary information (such as value lines) should be included.</param>
        /// <returns></returns>
        protected virtual List<Series> GetAnnotationLayers(string namePrefix, bool includeSecondaryLayers)
        {
            if (!HasAnnotationLayerProxy)
            {
                return null;
            }

            List<Series> annotationLayersToAdd = new List<Series>();

            // CalloutLayer
            if (includeSecondaryLayers)
            {
                // Starts at 1 because it serves both as a one-based name suffix and, minus one, as
                // the DataAdapter series index.
                int calloutLayerCounter = 1;

                // there is no callout layer created if it is not visible.
                if (_CalloutsVisible)
                {
                    // user specified layers:
                    // for all series, create a CalloutLayer
                    if (_CalloutsItemsSource == null)
                    {
                        // Without any member path there is nothing to read, so no per-series
                        // callout layers are created at all.
                        if (_CalloutsXMemberPath != null ||
                            _CalloutsYMemberPath != null ||
                            _CalloutsLabelMemberPath != null ||
                            _CalloutsContentMemberPath != null)
                        {
                            // The system creates a indivitual callout layers for each series.
                            foreach (Series plotter in DataChart.FullSeries)
                            {
                                // One callout layer per plotted series, named with the counter,
                                // for example "CalloutLayer1" and "CalloutLayer2".
                                Series callout = CreateCalloutLayer();
                                // The target must be set before the member paths, because
                                // SetCalloutMemberPaths falls back to the target series'
                                // ItemsSource when no callout source is given.
                                AnnotationLayerProxy.SetTargetSeries(callout, plotter);

								// Every per-series callout shares one collision channel, so the
								// callouts of different series avoid overlapping each other.
								AnnotationLayerProxy.SetCollisionChannel(callout, "MainChartCollisionChannel");
								// Pairs the nth plotted series with the nth adapter series, which
								// assumes FullSeries follows the adapter order and has no more
								// entries than the adapter has series.
								SetCalloutMemberPaths(callout, plotter, DataAdapter.DataSeries[calloutLayerCounter - 1]);

								// A unique name per series, made of prefix, type name and a
								// one-based counter.
								callout.Name = namePrefix + callout.GetType().Name + calloutLayerCounter.ToString();

								annotationLayersToAdd.Add(callout);

								// Advanced after each layer, so a later auto callout layer takes
								// the next number and its name does not clash.
								calloutLayerCounter++;
                            }
                        }
                    }
                    else
                    {
                        // There is only one callout layer for the entire chart if a separate ItemsSource was supplied.
                        Series callout = CreateCalloutLayer();

                        // Only try to create callout layer if proper member paths are defined.                        
                        SetCalloutMemberPaths(callout, null, DataAdapter.DataSeries.Count > 0 ? DataAdapter.DataSeries[calloutLayerCounter - 1] : null);

                        // The counter is still 1 here, so this layer is named with the suffix "1".
                        callout.Name = namePrefix + callout.GetType().Name + calloutLayerCounter.ToString();

                        // The collision channel is set only when auto callouts are also on, so
                        // user callouts share space with the auto callouts.
                        if (_CalloutsVisible && _autoCalloutsVisible)
                        {
                            AnnotationLayerProxy.SetCollisionChannel(callout, "MainChartCollisionChannel");                                    
                        }

                        annotationLayersToAdd.Add(callout);
                    }
                }






                // add the auto callout layer if it is appropriate.
                if (_autoCalloutsVisible)
                {
                    // Built whether or not user callouts are visible. Its name uses the current
                    // counter value, so it does not clash with the per-series names.
                    Series autoCallout = CreateCalloutLayer();
                    // Dedicated lanes stay off unless a derived chart overrides
                    // ShouldUseDedicatedLanesForCallouts.
                    ConfigureAutoCalloutLayer(autoCallout, ShouldUseDedicatedLanesForCallouts);
                    autoCallout.Name = namePrefix + autoCallout.GetType().Name + calloutLayerCounter.ToString();

                    // The channel is shared only when user callouts are visible too. Otherwise the
                    // auto layer has no channel set here.
                    if (_CalloutsVisible && _autoCalloutsVisible)
                    {
						AnnotationLayerProxy.SetCollisionChannel(autoCallout, "MainChartCollisionChannel");						
					}

                    // Callouts are added before the crosshair and final-value layers, which fixes
                    // their position in the series order.
                    annotationLayersToAdd.Add(autoCallout);
                }

            }

            // Any mode outside these four, such as None, adds no crosshair layer.
            switch (_CrosshairsDisplayMode)
            {
                case CrosshairsDisplayMode.Auto:
                case CrosshairsDisplayMode.Horizontal:
                case CrosshairsDisplayMode.Vertical:
                case CrosshairsDisplayMode.Both:
                    {
                        Series crosshairLayer = CreateCrosshairLayer();
                        AnnotationLayerProxy.SetCrosshairThickness(crosshairLayer, _CrosshairsLineThickness);
                        // Snapping to data is the opposite of interpolating, so the flag is
                        // negated.
                        AnnotationLayerProxy.SetCrosshairUseInterpolation(crosshairLayer, !_CrosshairsSnapToData);
                        // Only the mode-driven line visibility is set here. Auto enables both
                        // lines, as the visibility helpers define.
                        AnnotationLayerProxy.SetCrosshairHorizontalLineVisibility(crosshairLayer, IsCrosshairHorizontalLineVisible() ? Visibility.Visible : Visibility.Collapsed);
                        AnnotationLayerProxy.SetCrosshairHorizontalLineStroke(crosshairLayer, _CrosshairsLineHorizontalStroke);
                        AnnotationLayerProxy.SetCrosshairVerticalLineVisibility(crosshairLayer, IsCrosshairVerticalLineVisible() ? Visibility.Visible : Visibility.Collapsed);
                        AnnotationLayerProxy.SetCrosshairVerticalLineStroke(crosshairLayer, _CrosshairsLineVerticalStroke);
                        AnnotationLayerProxy.SetCrosshairOnAxesEnabled(crosshairLayer, _CrosshairsAnnotationEnabled);
                        AnnotationLayerProxy.SetCrosshairXAxisBackground(crosshairLayer, _CrosshairsAnnotationXAxisBackground);
                        AnnotationLayerProxy.SetCrosshairXAxisForeground(crosshairLayer, _CrosshairsAnnotationXAxisTextColor);
                        AnnotationLayerProxy.SetCrosshairYAxisBackground(crosshairLayer, _CrosshairsAnnotationYAxisBackground);
                        AnnotationLayerProxy.SetCrosshairYAxisForeground(crosshairLayer, _CrosshairsAnnotationYAxisTextColor);
                        AnnotationLayerProxy.SetCrosshairXAxisPrecision(crosshairLayer, _CrosshairsAnnotationXAxisPrecision);
                        AnnotationLayerProxy.SetCrosshairYAxisPrecision(crosshairLayer, _CrosshairsAnnotationYAxisPrecision);
                        // The skip flags are passed through unchanged and interpreted by the layer
                        // itself.
                        AnnotationLayerProxy.SetCrosshairSkipZeroValueFragments(crosshairLayer, _CrosshairsSkipZeroValueFragments);
                        AnnotationLayerProxy.SetCrosshairSkipInvalidData(crosshairLayer, _CrosshairsSkipInvalidData);
                        annotationLayersToAdd.Add(crosshairLayer);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }




            // The final-value layer does not depend on includeSecondaryLayers, so it is added even
            // when secondary layers are excluded.
            if (_FinalValueAnnotationsVisible)
            {
                Series finalValueLayer = CreateFinalValueLayer();
                AnnotationLayerProxy.SetFinalValueBackground(finalValueLayer, _FinalValueAnnotationsBackground);
                AnnotationLayerProxy.SetFinalValueForeground(finalValueLayer, _FinalValueAnnotationsTextColor);
                AnnotationLayerProxy.SetFinalValuePrecision(finalValueLayer, _FinalValueAnnotationsPrecision);
                annotationLayersToAdd.Add(finalValueLayer);
            }

            if (includeSecondaryLayers)
            {
                // Tooltip layers count as secondary layers, so they are added only when
                // includeSecondaryLayers is true.
                switch (_ToolTipType)
                {
                    // Exactly one tooltip layer is added for Item, Category or Data.
                    case ToolTipType.Item:
                        {
                            Series itemToolTipLayer = CreateItemToolTipLayer();
                            annotationLayersToAdd.Add(itemToolTipLayer);
                            break;
                        }
                    case ToolTipType.Category:
                        {
                            Series categoryToolTipLayer = CreateCategoryToolTipLayer();
                            annotationLayersToAdd.Add(categoryToolTipLayer);
                            break;
                        }
                    case ToolTipType.Data:
                        {
                            Series dataToolTipLayer = CreateDataToolTipLayer();
                            annotationLayersToAdd.Add(dataToolTipLayer);
                            break;
                        }
                    // None and Default add no layer. They only switch the built-in tooltip on each
                    // existing series.
                    case ToolTipType.None:
                        {
                            ForAllSeries(delegate (Series series)
                            {
                                series.ShowDefaultTooltip = false;
                            });
                            break;
                        }
                    case ToolTipType.Default:
                        {
                            ForAllSeries(delegate (Series series)
                            {
                                series.ShowDefaultTooltip = true;
                            });
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }


            // Value lines do not depend on includeSecondaryLayers either.
            if (this.ValueLines != null && this.ValueLines.Count > 0)
            {
                for (int valueLineIndex = 0; valueLineIndex < this.ValueLines.Count; valueLineIndex++)
                {
                    // The position in ValueLines also selects the brush in ValueLinesBrushes, so
                    // the two lists are matched by index.
                    ValueLayerValueMode valueMode = this.ValueLines[valueLineIndex];

                    // Any mode other than per-series Minimum, Maximum or Average gives one
                    // untargeted layer for the whole chart. The three per-series modes give one
                    // layer per plotted series.
                    if (valueMode != ValueLayerValueMode.Minimum &&
                        valueMode != ValueLayerValueMode.Maximum &&
                        valueMode != ValueLayerValueMode.Average)
                    {
                        // add a global value layer for the given type
                        AddValueLayer(annotationLayersToAdd, valueLineIndex, valueMode, null);
                    }
                    else
                    {
                        // add a value layer for each series
                        foreach (Series plotter in this.DataChart.FullSeries)
                        {
                            // Each series layer takes its brush from the series it targets, not
                            // from ValueLinesBrushes.
                            AddValueLayer(annotationLayersToAdd, valueLineIndex, valueMode, plotter);
                        }
                    }
                }
            }


            // Produces one trend layer per plotted series for each trend type. For example, 2
            // types and 3 series give 6 layers.
            if (this.TrendLineTypes != null && this.TrendLineTypes.Count > 0)
            {
                for (int trendLineIndex = 0; trendLineIndex < this.TrendLineTypes.Count; ++trendLineIndex)
                {
                    TrendLineType trendType = TrendLineTypes[trendLineIndex];

                    // add a trend line layer for each series
                    foreach (Series targetSeries in this.DataChart.FullSeries)
                    {
                        // The trend-type index picks the brush, so every series gets the same
                        // brush for a given trend type.
                        AddTrendLineLayer(annotationLayersToAdd, trendLineIndex, trendType, targetSeries);
                    }
                }
            }


            // set a default name if none are set
            foreach (Series series in annotationLayersToAdd)
            {
                // Only unnamed layers get a name here. Because the name is just the prefix plus
                // the type name, several layers of one type share the same name.
                if (string.IsNullOrEmpty(series.Name))
                {
                    series.Name = namePrefix + series.GetType().Name;
                }
            }

            return annotationLayersToAdd;
        }
        #endregion

        #region AddValueLayer

        /// <summary>
        /// i indexes ValueLinesBrushes, and targetSeries is null for a chart-wide value line.
        /// </summary>
        private void AddValueLayer(List<Series> annotationLayersToAdd, int i, ValueLayerValueMode valueMode, Series targetSeries)
        {
            Series valueLayer = CreateValueLayer();
            AnnotationLayerProxy.SetValueMode(valueLayer, valueMode);
            AnnotationLayerProxy.SetValueAxisAnnotationEnabled(valueLayer, true);
            // Set even when null, which leaves a chart-wide line without a target.
            AnnotationLayerProxy.SetTargetSeries(valueLayer, targetSeries);

            if (targetSeries != null)
            {
                // A per-series line takes the colour of its series, so the two can be told apart
                // by colour.
                AnnotationLayerProxy.SetBrush(valueLayer, targetSeries.ActualBrush);
            }
            else if (this.ValueLinesBrushes != null && i < this.ValueLinesBrushes.Count && (valueMode != ValueLayerValueMode.Average && valueMode != ValueLayerValueMode.Minimum && valueMode != ValueLayerValueMode.Maximum))
            {
                AnnotationLayerProxy.SetBrush(valueLayer, this.ValueLinesBrushes[i]);
            }

            if (valueMode == ValueLayerValueMode.Minimum || valueMode == ValueLayerValueMode.Maximum || valueMode == ValueLayerValueMode.Average)
            {
                // Per-series lines follow SeriesValueLayerUseLegend, while global lines always
                // show in the legend.
                AnnotationLayerProxy.SetUseLegend(valueLayer, SeriesValueLayerUseLegend);
            }
            else
            {
                AnnotationLayerProxy.SetUseLegend(valueLayer, true);
            }

            // Only string titles get a suffix. A series with a non-string title falls through to
            // the global wording below.
            if (targetSeries != null && targetSeries.Title != null && targetSeries.Title is string)
            {
                string title = (string)targetSeries.Title;

                // Minimum is the default. Any mode other than Maximum or Average therefore gets "
                // Min", for example "Sales" becomes "Sales Min".
                string suffix = " Min";
                if (valueMode == ValueLayerValueMode.Maximum)
                {
                    suffix = " Max";
                }
                if (valueMode == ValueLayerValueMode.Average)
                {
                    suffix = " Avg";
                }

                AnnotationLayerProxy.SetTitle(valueLayer, title + suffix);
            }
            else
            {
                // Any mode other than GlobalMaximum or GlobalAverage gets "Minimum", including a
                // per-series line whose series has no string title.
                string titleDesuffix = "Minimum";
                if (valueMode == ValueLayerValueMode.GlobalMaximum)
                {
                    titleDesuffix = "Maximum";
                }
                if (valueMode == ValueLayerValueMode.GlobalAverage)
                {
                    titleDesuffix = "Average";
                }

                AnnotationLayerProxy.SetTitle(valueLayer, titleDesuffix);
            }

            // A line badge makes the legend entry look like the drawn value line.
            AnnotationLayerProxy.SetLegendItemBadgeShape(valueLayer, LegendItemBadgeShape.Line);

            annotationLayersToAdd.Add(valueLayer);
        }

        #endregion

        #region AddTrendLineLayer

        private void AddTrendLineLayer(List<Series> annotationLayersToAdd, int i, TrendLineType trendType, Series targetSeries)
        {
            Series trendLineLayer = CreateTrendLineLayer();
            AnnotationLayerProxy.SetTrendLineType(trendLineLayer, trendType);
            // targetSeries is set without a null check, so every trend layer is tied to a specific
            // series.
            AnnotationLayerProxy.SetTrendLineTarget(trendLineLayer, targetSeries);
            AnnotationLayerProxy.SetUseLegend(trendLineLayer, TrendLineLayerUseLegend);

            // When there is no brush at index i, the layer keeps its default brush.
            if (this.TrendLineBrushes != null && i < this.TrendLineBrushes.Count)
            {
                AnnotationLayerProxy.SetBrush(trendLineLayer, this.TrendLineBrushes[i]);
            }

            // Without a string series title the layer gets no title here and keeps whatever
            // default it has.
            if (targetSeries != null && targetSeries.Title != null && targetSeries.Title is string)
            {
                string title = (string)targetSeries.Title;

                // A trend type not listed below leaves the suffix empty, so the title is just the
                // series title.
                string suffix = "";
                switch (trendType)
                {
                    case TrendLineType.CubicFit:
                        suffix = " Cubic Fit";
                        break;
                    case TrendLineType.CumulativeAverage:
                        suffix = " Cumulative Average";
                        break;
                    case TrendLineType.ExponentialAverage:
                        suffix = " Exponential Average";
                        break;
                    case TrendLineType.ExponentialFit:
                        suffix = " Exponential Fit";
                        break;
                    case TrendLineType.LinearFit:
                        suffix = " Linear Fit";
                        break;
                    case TrendLineType.LogarithmicFit:
                        suffix = " Logarithmic Fit";
                        break;
                    case TrendLineType.ModifiedAverage:
                        suffix = " Modified Average";
                        break;
                    case TrendLineType.PowerLawFit:
                        suffix = " Power Law Fit";
                        break;
                    case TrendLineType.QuadraticFit:
                        suffix = " Quadratic Fit";
                        break;
                    case TrendLineType.QuarticFit:
                        suffix = " Quartic Fit";
                        break;
                    case TrendLineType.QuinticFit:
                        suffix = " Quintic Fit";
                        break;
                    case TrendLineType.SimpleAverage:
                        suffix = " Simple Average";
                        break;
                    case TrendLineType.WeightedAverage:
                        suffix = " Weighted Average";
                        break;
                }

                AnnotationLayerProxy.SetTitle(trendLineLayer, title + suffix);
            }

            annotationLayersToAdd.Add(trendLineLayer);
        }

        #endregion

        #region ConfigureAutoCalloutLayer

        /// <summary>
        /// Configures a callout layer for AutoCalloutVisibility mode.
        /// </summary>
        /// <param name="callout">A <see cref="Series"/> representing the callout layer.</param>        
        protected virtual void ConfigureAutoCalloutLayer(Series callout, bool useDedicatedLanes)
        {
            // This flag separates the auto callout layer from user-configured callout layers.
            AnnotationLayerProxy.SetIsAutoCalloutBehaviorEnabled(callout, true);
            if (CalloutCollisionMode == CalloutCollisionMode.Greedy)
            {
                // Greedy mode is only ever switched on here and never explicitly off, so other
                // modes rely on the layer's default.
                AnnotationLayerProxy.SetGreedyCollisionMode(callout, true);
            }
            AnnotationLayerProxy.SetUseDedicatedLanes(callout, useDedicatedLanes);            
            AnnotationLayerProxy.SetShouldTruncateOnBoundaryCollisions(callout, ResolveShouldTruncateOnBoundaryCollisions());            
        }

        /// <summary>
        /// Returns a value indicating whether the chart should truncate callouts on boundary collisions.
        /// </summary>
        /// <remarks>
        /// This logic was moved to a separate method to make it easier for shadow chart to override it.
        /// </remarks>
        protected virtual bool ResolveShouldTruncateOnBoundaryCollisions()
        {            
            // Always false in this class, so derived charts must override this method to enable
            // truncation.
            return false;
        }

        #endregion

        #region SetCalloutMemberPaths

        /// <summary>
        /// Sets the callout member paths.
        /// </summary>
        protected virtual void SetCalloutMemberPaths(Series callout, Series targetSeries, Synetors.Controls.Charts.DataAdapters.DataSeries dataSeries)
        {
            // When no callout source is given, targetSeries must not be null. The single-layer
            // path passes null only when _CalloutsItemsSource is set.
            callout.ItemsSource = _CalloutsItemsSource != null ? _CalloutsItemsSource : targetSeries.ItemsSource;            
            AnnotationLayerProxy.SetXMemberPath(callout, _CalloutsXMemberPath);
            AnnotationLayerProxy.SetYMemberPath(callout, _CalloutsYMemberPath);
            AnnotationLayerProxy.SetLabelMemberPath(callout, _CalloutsLabelMemberPath);
            AnnotationLayerProxy.SetContentMemberPath(callout, _CalloutsContentMemberPath);
            
            // A null value leaves the layer's default allowed positions in place.
            if (_CalloutsAllowedPositions != null)
            {
                AnnotationLayerProxy.SetCalloutsAllowedPositions(callout, _CalloutsAllowedPositions);
            }
        }
        #endregion
        #endregion

        #region Refresh

        /// <summary>
        /// Reset all the series and axes.
        /// </summary>
        protected virtual void ResetChart()
        {
            // Always resets the DataChart, which includes its axes.
            this.ResetChart(DataChart);
        }

        ///<summary>
        ///This method is called when the series is removed from its parent chart to allow it to clean its state.
        ///</summary>
        public void OnDetach()
        {

            // The tooltip is hidden before the series are cleared, so it does not refer to series
            // that have been removed.
            HideToolTip();

            this.ResetChart();
        }

        /// <summary>
        /// Reset all the series and axes.
        /// </summary>
        private void ResetChart( XamDataChart chart )
        {
            // only the data chart has Legend, YAxis, XAxis
            if ( chart != null && chart == DataChart)
            {
                // Axes are reset even when the chart has no series, because of the early return
                // just below.
                ResetAxes();
            }

            if ( chart == null || chart.Series.Count == 0 )
                return;

            // for all series, reset them
            ForAllSeries(delegate(Series series)
                {
                    // Detaches the handlers the proxy attached to callout layers, so the removed
                    // layers no longer hold references to this chart.
                    if ( IsAnnotationLayer( series ) && AnnotationLayerProxy.IsCalloutLayer(series) )
                    {
                        // prevent a memory leak the way it is hooked up in the cal layer proxy. 
                        AnnotationLayerProxy.RemoveCalloutStyleUpdating(series, RaiseCalloutStyleUpdating);
                        AnnotationLayerProxy.RemoveCalloutLabelUpdating(series, RaiseCalloutLabelUpdating);
                    }

                    // Same test as above, kept separate for the render-style handler.
                    if (IsAnnotationLayer(series) && AnnotationLayerProxy.IsCalloutLayer(series))
                    {
                        // prevent a memory leak the way it is hooked up in the cal layer proxy. 
                        AnnotationLayerProxy.RemoveCalloutRenderStyleUpdating(series, RaiseCalloutRenderStyleUpdating);
                    }

                    // Raised for every series before the series are cleared, so listeners can
                    // still reach their state.
                    RaiseSeriesRemoved(series);
                });

            // Clears ItemsSource, Legend and axes on each series before removal, so detached
            // series do not keep the data or the chart alive.
            foreach (Series series in chart.Series)
            {
                ResetSeries( series );
            }

            // clear all the series
            chart.Series.Clear();
        }

        /// <summary>
        /// Resets the properties of the specified series and releases references to other objects.
        /// </summary>
        /// <param name="series"></param>
        protected virtual void ResetSeries(Series series)
        {
            // Dropping the source first stops the series from reacting to later data changes.
            series.ItemsSource = null;

            series.Legend = null;
            series.ClearAxes();
        }
        #endregion

        #region OnDataSeriesChanged

        [Unowned]
        private void OnDataSeriesChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

            if (DataChart == null)
            {
                return;
            }

            // These Count reads have no effect. A null OldItems or NewItems just skips them.
            if (e.OldItems != null) { e.OldItems.Count.ToString(); }
            if (e.NewItems != null) { e.NewItems.Count.ToString(); }

            // this is to ignore events that are triggered from the OnMarkerUpdated method in the data adapter
            // this method will move the plotter, whichj will cause an update to the annotation layer, which will 
            // raise the datasource changed event for the marker type. If we are in the process of re-populating, 
            // this isn't needed, and would be a performance drag.
            if (IsRepopulatingSeries)
                return;

            //for cases when we were doing a series of updates to the data set and we had hundreds of calls
            QueueWork(DoRepopulateSeriesFromDataAdapter, ref this.IsRepopulatingSeries);
        }

        [Unowned]
        private void OnHighlightedDataSeriesChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {

            if (DataChart == null)
            {
                return;
            }

            if (e.OldItems != null) { e.OldItems.Count.ToString(); }
            if (e.NewItems != null) { e.NewItems.Count.ToString(); }

            // this is to ignore events that are triggered from the OnMarkerUpdated method in the data adapter
            // this method will move the plotter, whichj will cause an update to the annotation layer, which will 
            // raise the datasource changed event for the marker type. If we are in the process of re-populating, 
            // this isn't needed, and would be a performance drag.
            if (IsRepopulatingHighlightedSeries)
                return;


            // Merges repeated highlight changes into one queued check through the ref flag.
            QueueWork(DoCheckHighlightedData, ref this.IsRepopulatingHighlightedSeries);

        }

        /// <summary>
        /// Convenience method for queue work that checks highlighted data.
        /// </summary>
        [Weak]
        protected void DoCheckHighlightedData()
        {
            // A wrapper so the method has the signature QueueWork expects.
            CheckHighlightedData();
        }

        /// <summary>
        /// Gets or sets whether the chart should ignore refreshes when the data source is empty.
        /// </summary>
        protected bool SkipEmptyRefreshes
        {
            get;
            set;
        }

        /// <summary>
        /// Convenience method for queue work that repopulates the series.
        /// </summary>
        [Weak]
        protected void DoRepopulateSeriesFromDataAdapter()
        {
            // if we are not repopulating the series, we can skip this if the data has changed null != null
            // this is to stop the events from double firing. This will occur during a clear and add, because 
            // this will be called from both the OnDataSeriesChanged and the ItemsSourceChanged
            if (!IsRepopulatingSeries && SkipEmptyRefreshes)
                return;

            // Highlight caching is done only when the highlighted series line up with the data
            // series, so highlights survive the rebuild.
            Boolean highlightCache = false;
            if (HighlightedDataMatches())
            {
                // we set this flag indicating that we've set up highlights already.
                highlightCache = true;

                // build the cache
                BuildHighlightedDataCache();

                // repopulate from cache
                EnsureHighlightedData();
            }

            // Pick up all the data
            RepopulateSeriesFromDataAdapter();

            // drop the cache if we have one
            if (highlightCache)
                TeardownHighlightedDataCache();
        }
        #endregion

        #region Brushes

        /// <summary>
        /// Gets the brush matching the given index from the ActualBrushes.
        /// </summary>
        /// <param name="index">Index of the brush.</param>
        /// <returns><see cref="System.Windows.Media.Brush"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected Brush GetBrushByIndex(int index)
        {
            // Indexes wrap around the palette. For example, with 5 brushes index 7 gives brush 2.
            return Synetors.ArrayUtil.GetModulus<Brush>(this.ActualBrushes, index);
        }

        /// <summary>
        /// Gets the outline matching the given index from the ActualOutlines.
        /// </summary>
        /// <param name="index">Index of the outline.</param>
        /// <returns><see cref="System.Windows.Media.Brush"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected Brush GetOutlineByIndex(int index)
        {
            return Synetors.ArrayUtil.GetModulus<Brush>(this.ActualOutlines, index);
        }

        /// <summary>
        /// Gets the marker brush matching the given index from the MarkerBrushes.
        /// </summary>
        /// <param name="index">Index of the marker brush.</param>
        /// <returns><see cref="System.Windows.Media.Brush"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected Brush GetMarkerBrushByIndex(int index)
        {
            return Synetors.ArrayUtil.GetModulus<Brush>(this.MarkerBrushes, index);
        }

        /// <summary>
        /// Gets the marker outline matching the given index from the MarkerOutlines.
        /// </summary>
        /// <param name="index">Index of the marker outline.</param>
        /// <returns><see cref="System.Windows.Media.Brush"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected Brush GetMarkerOutlineByIndex(int index)
        {
            return Synetors.ArrayUtil.GetModulus<Brush>(this.MarkerOutlines, index);
        }

        /// <summary>
        /// Gets the palette color at a given index.
        /// </summary>
        /// <param name="index">Index of the palette color.</param>
        /// <returns><see cref="System.Windows.Media.Color"/></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected Color GetPaletteColor(int index)
        {
            // Falls back to the default palette when there are no brushes or the brush at that
            // slot is null. Both lookups wrap by modulus.
            Color c;
            if (this.ActualBrushes == null || this.ActualBrushes.Count == 0)
            {
                c = Synetors.ArrayUtil.GetModulus<Color>(this.DefaultPaletteColors, index);
            }
            else
            {
                Brush brush = Synetors.ArrayUtil.GetModulus<Brush>(this.ActualBrushes, index);
                if (brush == null)
                {
                    c = Synetors.ArrayUtil.GetModulus<Color>(this.DefaultPaletteColors, index);
                }
                else
                {
                    // Which colour is taken from a non-solid brush depends on ColorUtil.FromBrush.
                    c = Synetors.ColorUtil.FromBrush(brush);
                }
            }

            return c;
        }

        /// <summary>
        /// Gets the palette colors.
        /// </summary>
        /// <param name="lastColor">Last color in the created palette.</param>
        /// <returns><see cref="System.Collections.ObjectModel.ObservableCollection&lt;Color&gt;"/> object</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected System.Collections.ObjectModel.ObservableCollection<Color> GetPaletteColors(Color lastColor)
        {
            // A two-step palette, from a 50% lightened colour to the given colour.
            var brushes = new System.Collections.ObjectModel.ObservableCollection<Color> { lastColor.GetLightened(0.5), lastColor };

            return brushes;
        }        

        /// <summary>
        /// Gets the palette brushes.
        /// </summary>
        /// <param name="lastColor">Last brush color in the created palette.</param>
        /// <returns><see cref="Synetors.BrushCollection"/> object</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected BrushCollection GetPaletteBrushes(Color lastColor)
        {
            return BrushCollectionUtil.From(GetPaletteColors(lastColor));
        }

        /// <summary>
        /// Gets a list of palette brushes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected List<Color> DefaultPaletteColors
        {
            get
            {
                // The palette is built once and then shared. Callers that change the list change
                // it for every later lookup.
                if (_defaultPaletteColors != null)
                {
                    return _defaultPaletteColors;
                }

                _defaultPaletteColors = new List<Color>();

                _defaultPaletteColors.Add(ColorUtil.FromString("#8BDC5C"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#8961A9"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#6DB1FF"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#82E9D9"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#EA3C63"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#735656"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#F8CE4F"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#A8A8B7"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#E051A9"));
                _defaultPaletteColors.Add(ColorUtil.FromString("#FF903B"));

                return _defaultPaletteColors;

            }
        }
        #endregion

        #region ShouldUseDedicatedLanesForCallout
        /// <summary>
        /// Returns true if the mode in which the chart resides should enable
        /// the usage of dedicated lanes for the callouts, false otherwise.
        /// </summary>
        protected virtual bool ShouldUseDedicatedLanesForCallouts
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region ExportVisualData
        /// <summary>
        /// Serializes the content of the current chart and all of its related settings into an <see cref="ChartVisualData"/> instance and returns it.
        /// </summary>
        /// <returns>An instance of <see cref="ChartVisualData"/> containing the serialized content of the current chart, or null if there is no chart.</returns>
        [TSSuppressWidgetMember]
        [JAVASuppressWidgetMember]
        [SwiftSuppressWidgetMember]
        [KotlinSuppressWidgetMember]
        public virtual Synetors.Controls.Charts.VisualData.ChartVisualData ExportVisualData()
        {
            // Returns null when there is no chart, and ExportSerializedVisualData passes that null
            // on.
            if (this.DataChart == null) return null;
            return this.DataChart.ExportVisualData();
        }
        #endregion

        #region ExportSerializedVisualData
        /// <summary>
        /// Serializes the visual information of the chart.
        /// </summary>
        /// <returns>The string that contains the visual information.</returns>
        public string ExportSerializedVisualData()
        {
            ChartVisualData chartData = ExportVisualData();
            if (chartData == null) return null;
            // Scaled to the viewport before serializing, so the exported coordinates are relative
            // to the viewport.
            chartData.ScaleByViewport();
            return chartData.Serialize();
        }
        #endregion

        #region ExportDomainChartTestingInfo
        /// <summary>
        /// Exports chart testing info, which serves as useful debugging info.        
        /// </summary>
        /// <returns></returns>
        public DomainChartTestingInfo ExportDomainChartTestingInfo()
        {
            DomainChartTestingInfo rv = new DomainChartTestingInfo();
            rv.MainDataChart = this.DataChart;
            return rv;
        }
        #endregion

        #region Debugging Methods
        /// <summary>
        /// A convenience method for testing. This method should only get called
        /// when the build is in a debug mode.
        /// </summary>
        /// <param name="message">The message.</param>
        [Conditional("DEBUG")]
        internal virtual void Log(String source, String message)
        {

        }

        /// <summary>
        /// A convenience method for testing. This method should only get called
        /// when the build is in a debug mode.
        /// </summary>
        [Conditional("DEBUG")]
        internal virtual void Log(String source, String message, Series series)
        {
        }
        #endregion

        #region Helper Methods
        //get the MarkerType corresponding to the specified DataSeriesMarker value
        internal protected MarkerType GetMarkerType(DataSeriesMarker markerType)
        {
            // Any DataSeriesMarker not listed here maps to Automatic.
            if (markerType == DataSeriesMarker.DataMarkerTypeCircle)
                return MarkerType.Circle;
            if (markerType == DataSeriesMarker.DataMarkerTypeHidden)
                return MarkerType.Hidden;
            if (markerType == DataSeriesMarker.DataMarkerTypeDiamond)
                return MarkerType.Diamond;
            if (markerType == DataSeriesMarker.DataMarkerTypeHexagon)
                return MarkerType.Hexagon;
            if (markerType == DataSeriesMarker.DataMarkerTypeHexagram)
                return MarkerType.Hexagram;
            if (markerType == DataSeriesMarker.DataMarkerTypeCheckmark)
                return MarkerType.Checkmark;
            if (markerType == DataSeriesMarker.DataMarkerTypeNone)
                return MarkerType.None;
            if (markerType == DataSeriesMarker.DataMarkerTypePentagon)
                return MarkerType.Pentagon;
            if (markerType == DataSeriesMarker.DataMarkerTypePentagram)
                return MarkerType.Pentagram;
            if (markerType == DataSeriesMarker.DataMarkerTypePyramid)
                return MarkerType.Pyramid;
            if (markerType == DataSeriesMarker.DataMarkerTypeSquare)
                return MarkerType.Square;
            if (markerType == DataSeriesMarker.DataMarkerTypeTetragram)
                return MarkerType.Tetragram;
            if (markerType == DataSeriesMarker.DataMarkerTypeTriangle)
                return MarkerType.Triangle;
            if (markerType == DataSeriesMarker.DataMarkerTypeUnset)
                return MarkerType.Unset;
            return MarkerType.Automatic;
        }
        #endregion
    }
}
