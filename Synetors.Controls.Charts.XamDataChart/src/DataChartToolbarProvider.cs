/*
 * Builds the chart toolbar's menu tree, keeps each item's checked or disabled state in step with
 * the chart, and applies the commands the toolbar sends back. GetDesiredToolbarActions assembles
 * the zoom, analyze, optional annotation and copy menus, then ConfigureActionState walks the tree
 * and sets checkbox and radio state from the layers already in the chart. OnToolCommandExecuting
 * routes each command by the same name constants to a handler. Most handlers add or remove overlay
 * layers through the chart's AutomaticSeriesManager, using a purpose tag to find them again.
 * Gridline toggling keeps stroke settings per axis in _trackedAxis between calls, and
 * copy-as-image keeps the pending command in _pendingCaptureCommand until the capture event fires.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors.Controls.Toolbar;
using Synetors.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts
{
    [TSImportModule("igniteui-core/type", "TypeRegistrar")]
    internal class DataChartToolbarProvider : IDataChartToolbarProvider
    {
        /// <summary>
        /// Each constant is used twice: as the Name of a toolbar item and as the CommandId matched
        /// in OnToolCommandExecuting, and also as the case label in ConfigureActionState. Changing
        /// a value changes all three matches together, but the strings must stay distinct from each
        /// other because they share one switch in each method.
        /// </summary>
        private const string ZoomReset = "ZoomReset";
        private const string ZoomMenu = "ZoomMenu";
        private const string ZoomHeader = "ZoomHeader";
        private const string ZoomIn = "ZoomIn";
        private const string ZoomOut = "ZoomOut";
        private const string AnalyzeMenu = "AnalyzeMenu";
        private const string AnalyzeHeader = "AnalyzeHeader";
        private const string AnalyzeHeaderSeparator = "AnalyzeHeaderSeparator";
        private const string LinesMenu = "LinesMenu";
        private const string LinesHeader = "LinesHeader";
        private const string LinesMaxValue = "MaxValue";
        private const string LinesMinValue = "MinValue";
        private const string LinesAverage = "Average";
        private const string LinesMenuSeparator = "LinesMenuSeparator";
        private const string TrendsMenu = "TrendsMenu";
        private const string TrendsHeader = "TrendsHeader";
        private const string TrendsHeaderSeparator = "TrendsHeaderSeparator";
        private const string TrendsExponential = "Exponential";
        private const string TrendsLinear = "Linear";
        private const string TrendsLogarithmic = "Logarithmic";
        private const string TrendsNoTrends = "NoTrends";
        private const string HelpersHeader = "HelpersHeader";
        private const string HelpersHeaderSeparator = "HelpersHeaderSeparator";
        private const string SeriesAverage = "SeriesAvg";
        private const string SeriesAverageSeparator = "SeriesAvgSeparator";
        private const string ValueLabelsMenu = "ValueLabelsMenu";
        private const string ValueLabelsHeader = "ValueLabelsHeader";
        private const string ShowValueLabels = "ShowValueLabels";
        private const string ShowLastValueLabel = "ShowLastValueLabel";
        private const string HelpersSectionSeparator = "HelpersSectionSeparator";
        private const string ShowGridlines = "ShowGridlines";
        private const string GridSeparator = "GridSeparator";
        private const string ShowCrosshairs = "ShowCrosshairs";
        private const string CopyMenu = "CopyMenu";
        private const string CopyHeader = "CopyHeader";
        private const string CopyAsImage = "CopyAsImage";
        private const string CopyAsTable = "CopyAsTable";
        private const string AnnotationMenu = "AnnotationMenu";
        private const string AnnotationHeader = "AnnotationHeader";
        private const string AnnotationCreate = "CreateAnnotation";
        private const string AnnotationDelete = "DeleteAnnotation";
        private const string AnnotationReset = "ResetAnnotation";
        /// <summary>
        /// Remembers, per axis, the major stroke brush and thickness that OnGridCommand should
        /// restore when gridlines are turned back on. Entries are added or overwritten by
        /// TrackAxisSettings and read by OnGridCommand; the shown code does not remove them, so an
        /// axis keeps its entry for the provider's lifetime.
        /// </summary>
        private FastIterationDictionary<Axis, AxisStrokeSettings> _trackedAxis = new FastIterationDictionary<Axis, AxisStrokeSettings>();

        /// <summary>
        /// Backing fields for the lazily created proxies below; each stays null until its property
        /// is first read.
        /// </summary>
        private IHorizontalAnchoredCategorySeriesProxy _horizontalAnchoredCategorySeriesProxy;
        private IFinancialPriceSeriesProxy _financialPriceSeriesProxy;
        private IAnnotationLayerProxy _annotationLayerProxy;
        /// <summary>
        /// Holds the copy-as-image command between OnCopyAsImage and OnImageCaptured. Only one
        /// command is held, so a second copy request before the first capture event replaces it.
        /// </summary>
        private ToolCommand _pendingCaptureCommand;

        public object Container { get; set; }

        /// <summary>
        /// Creates the proxy on first read and returns the same instance afterwards, so every
        /// caller in this class works through one shared object.
        /// </summary>
        protected IHorizontalAnchoredCategorySeriesProxy HorizontalAnchoredCategorySeriesProxy
        {
            get
            {
                if (this._horizontalAnchoredCategorySeriesProxy == null)
                {
                    this._horizontalAnchoredCategorySeriesProxy = new HorizontalAnchoredCategorySeriesProxy();
                }
                return this._horizontalAnchoredCategorySeriesProxy;
            }
        }

        /// <summary>
        /// Returns true, as do HasFinancialPriceSeriesProxy and HasAnnotationLayerProxy, so the
        /// checks that read these properties in ToggleAutomaticSeries, OnSeriesAvgCommand and
        /// OnShowValueLabels never stop the work here.
        /// </summary>
        private bool HasHorizontalAnchoredCategorySeriesProxy
        {
            get { return true; }
        }

        protected IFinancialPriceSeriesProxy FinancialPriceSeriesProxy
        {
            get
            {
                if (this._financialPriceSeriesProxy == null)
                {
                    this._financialPriceSeriesProxy = new FinancialPriceSeriesProxy();
                }
                return this._financialPriceSeriesProxy;
            }
        }

        private bool HasFinancialPriceSeriesProxy
        {
            get { return true; }
        }

        protected IAnnotationLayerProxy AnnotationLayerProxy
        {
            get
            {
                if (this._annotationLayerProxy == null)
                {
                    this._annotationLayerProxy = new AnnotationLayerProxy();
                }
                return this._annotationLayerProxy;
            }
        }

        private bool HasAnnotationLayerProxy
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the top-level toolbar items for the target chart, each carrying its nested items
        /// in Actions. The result depends on the target in two ways: the annotation menu is
        /// included only when the annotation feature is loaded, and every item's checked or
        /// disabled state is read from the target's current layers, axes and window before the
        /// array is returned.
        /// </summary>
        public ToolActionInfo[] GetDesiredToolbarActions(SeriesViewer target)
		{
			// Icons are registered before any item refers to them by IconName and the
			// "ChartToolbarIcons" collection.
			DataChartToolbarIcons.Register();

            // The zoom menu's children come from GetZoomActions, which includes the Reset item
            // whose disabled state is bound to a context key.
            ToolActionIconMenuInfo zoomMenu = new ToolActionIconMenuInfo
            {
                Name = ZoomMenu,
                IconName = "zoomin",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Actions = GetZoomActions()
            };

            ToolActionGroupHeaderInfo analyzeHeader = new ToolActionGroupHeaderInfo
            {
                Name = AnalyzeHeader,
                Title = "Analyze"
            };

            // A separator flagged as a group header separator sits directly under the "Analyze"
            // header; other separators in this menu only divide items.
            ToolActionSeparatorInfo analyzeHeaderSeparator = new ToolActionSeparatorInfo
            {
                Name = AnalyzeHeaderSeparator,
                IsGroupHeaderSeparator = true
            };

            ToolActionLabelInfo linesMenu = new ToolActionLabelInfo
            {
                Name = LinesMenu,
                Title = "Lines",
                IconName = "analyze-lines",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Actions = GetLinesActions()
            };

            ToolActionSeparatorInfo linesMenuSeparator = new ToolActionSeparatorInfo
            {
                Name = LinesMenuSeparator
            };

            ToolActionLabelInfo trendsMenu = new ToolActionLabelInfo
            {
                Name = TrendsMenu,
                Title = "Trends",
                IconName = "analyze-trends",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Actions = GetTrendsActions()
            };

            ToolActionGroupHeaderInfo helpersHeader = new ToolActionGroupHeaderInfo
            {
                Name = HelpersHeader,
                Title = "Helpers"
            };

            ToolActionSeparatorInfo helpersHeaderSeparator = new ToolActionSeparatorInfo
            {
                Name = HelpersHeaderSeparator,
                IsGroupHeaderSeparator=true
            };

            ToolActionCheckboxInfo seriesAvg = new ToolActionCheckboxInfo
            {
                Name = SeriesAverage,
                Title = "Series Average",
                IconName = "analyze-seriesavg",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25
            };

            ToolActionSeparatorInfo seriesAvgSeparator = new ToolActionSeparatorInfo
            {
                Name = SeriesAverageSeparator,
            };

            // Value-label items are built by GetValueLabelsActions; their checked state is filled
            // in later by ConfigureActionState, not here.
            ToolActionLabelInfo valueLabelsMenu = new ToolActionLabelInfo
            {
                Name = ValueLabelsMenu,
                Title = "Value Labels",
                IconName = "analyze-valuelabels",
                IconCollectionName = "ChartToolbarIcons",
                Actions = GetValueLabelsActions(target),
                IconWidth = 24,
                IconHeight = 24

            };

            ToolActionSeparatorInfo helpersSectionSeparator = new ToolActionSeparatorInfo
            {
                Name = HelpersSectionSeparator,
                Size = DeviceUtils.ToPixelUnits(10)
            };

            ToolActionCheckboxInfo gridlines = new ToolActionCheckboxInfo
            {
                Name = ShowGridlines,
                Title = "Grid",
                IconName = "analyze-grid",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25
            };

            ToolActionSeparatorInfo gridSeparator = new ToolActionSeparatorInfo
            {
                Name = GridSeparator,
            };

            ToolActionCheckboxInfo crosshairs = new ToolActionCheckboxInfo
            {
                Name = ShowCrosshairs,
                Title = "Crosshairs",
                IconName = "analyze-crosshairs",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25
            };

            // The order of this array is the order the analyze menu shows: the Analyze group
            // (lines, trends), then the Helpers group (series average, value labels, grid,
            // crosshairs), with separators between them.
            ToolActionIconMenuInfo analyzeMenu = new ToolActionIconMenuInfo
            {
                Name = AnalyzeMenu,
                IconName = "analyze",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Actions = new ToolActionInfo[] {
                    analyzeHeader, analyzeHeaderSeparator, linesMenu, linesMenuSeparator, trendsMenu,
                    helpersHeader, helpersHeaderSeparator, seriesAvg, seriesAvgSeparator, valueLabelsMenu, helpersSectionSeparator,
                    gridlines, gridSeparator, crosshairs
                }
            };

            ToolActionGroupHeaderInfo copyHeader = new ToolActionGroupHeaderInfo
            {
                Name = CopyHeader,
                Title = "Copy..."
            };

            ToolActionLabelInfo copyAsImage = new ToolActionLabelInfo
            {
                Name = CopyAsImage,
                Title = "As Image",
                IconName = "copy-image",
                IconCollectionName = "ChartToolbarIcons",
                CloseOnExecute = true
            };

            ToolActionLabelInfo copyAsTable = new ToolActionLabelInfo
            {
                Name = CopyAsTable,
                Title = "Table Data",
                IconName = "copy-table",
                IconCollectionName = "ChartToolbarIcons"
            };

            ToolActionIconMenuInfo copyMenu = new ToolActionIconMenuInfo
            {
                Name = CopyMenu,
                IconName = "copy",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 24,
                Actions = new ToolActionInfo[] {
                    copyHeader, copyAsImage
                }
            };

            ToolActionGroupHeaderInfo annotationHeader = new ToolActionGroupHeaderInfo()
            {
                Name = AnnotationHeader,
                Title = "Annotations"
            };

            ToolActionLabelInfo chartAnnotationCreate = new ToolActionLabelInfo()
            {
                Name = AnnotationCreate,
                Title = "Annotate Chart",
                IconName = "create-annotation",
                IconCollectionName = "ChartToolbarIcons",
                CloseOnExecute = true
            };
            ToolActionLabelInfo chartAnnotationDelete = new ToolActionLabelInfo()
            {
                Name = AnnotationDelete,
                Title = "Delete Note",
                IconName = "delete-annotation",
                IconCollectionName = "ChartToolbarIcons",
                CloseOnExecute = true
            };
            ToolActionLabelInfo chartAnnotationReset = new ToolActionLabelInfo()
            {
                Name = AnnotationReset,
                Title = "Remove All Notes",
                IconName = "reset-annotation",
                IconCollectionName = "ChartToolbarIcons",
                CloseOnExecute = true,
                TextColor = "Red"
            };

            // The annotation menu lists its header, create and delete items; its visibility is not
            // fixed here but bound below to a context value set in ConfigureActionState and
            // OnTargetPropertyChanged.
            ToolActionIconMenuInfo chartAnnotationMenu = new ToolActionIconMenuInfo
            {
                Name = AnnotationMenu,
                IconName = "create-annotation",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 24,
                Actions = new ToolActionInfo[]
                {
                    annotationHeader, chartAnnotationCreate, chartAnnotationDelete
                }
            };

            // Binds the menu's Visibility property to the "UserAnnotationsEnabled" context value,
            // which this class sets to 0 when user annotations are enabled on the chart and 2 when
            // they are not.
            chartAnnotationMenu.ContextBindings = new ToolContextBindingInfo[]
            {
                new ToolContextBindingInfo()
                {
                    ContextKey = "UserAnnotationsEnabled",
                    PropertyName = "Visibility"
                },
            };

            // Top-level order is zoom, analyze, optional annotations, then copy.
            List<ToolActionInfo> actions = new List<ToolActionInfo>();
            actions.Add(zoomMenu);
            actions.Add(analyzeMenu);

            // When the feature is not loaded the annotation menu is built but left out, so
            // ConfigureActionState never sets its context value during this call.
            if (target.IsAnnotationFeatureLoaded)
                actions.Add(chartAnnotationMenu);

            actions.Add(copyMenu);

            ToolActionInfo[] results = actions.ToArray();

            // Only the top-level items are passed here; ConfigureActionState recurses into each
            // item's Actions, so every nested checkbox and radio is configured too.
            for (int i = 0; i < results.Length; i++)
            {
                ConfigureActionState(target, results[i]);
            }
            return results;
		}
        /// <summary>
        /// Sets one item's state from the target, after first doing the same for all of its
        /// children. Checkbox items are checked only when the matching layer exists and its
        /// Visibility is Visible, so a layer that is present but collapsed shows unchecked. Zoom
        /// Reset and the annotation menu are not changed directly; instead a context value is
        /// pushed to every toolbar context accessor of the target, and the items' bindings pick it
        /// up. Items whose Name matches no case, such as headers and separators, are left as built.
        /// </summary>
        private void ConfigureActionState(SeriesViewer target, ToolActionInfo info)
        {
            // Children are configured before the parent's own case runs; a null or empty Actions
            // array just skips the recursion.
            if (info.Actions != null && info.Actions.Length > 0)
            {
                for (int i = 0; i < info.Actions.Length; i++)
                {
                    ConfigureActionState(target, info.Actions[i]);
                }
            }
            switch (info.Name)
            {
                case ZoomReset:
                    {
                        // The value is written to every accessor the target exposes, so each
                        // toolbar attached to the chart sees the same disabled state.
                        foreach (IToolbarContextAccessor context in target.ContextAccessors)
                        {
                            // Reset is disabled when the window rectangle is missing, empty, or
                            // spans the full view. For example, a width of 0.5 enables it.
                            context.SetContextValue("ZoomResetIsDisabled", ToolContextValueType.Bool, target.WindowRect == null || target.WindowRect.IsEmpty || (target.WindowRect.Width >= 1 && target.WindowRect.Height >= 1));
                        }
                        break;
                    }
                // The Int32 written here feeds the annotation menu's Visibility binding: 0 when
                // IsUserAnnotationsEnabled is true, 2 otherwise.
                case AnnotationMenu:
                    {
                        foreach (IToolbarContextAccessor context in target.ContextAccessors)
                        {
                            context.SetContextValue("UserAnnotationsEnabled", ToolContextValueType.Int32, target.IsUserAnnotationsEnabled ? 0 : 2);
                        }
                        break;
                    }
                // Checked when a callout layer with automatic callout behavior enabled is found
                // and visible; the cast relies on this Name belonging only to a checkbox item.
                case ShowValueLabels:
                    {
                        ToolActionCheckboxInfo calloutsCheckbox = (ToolActionCheckboxInfo)info;
                        var calloutSeries = this.DoesChartHaveCalloutLayer(target);
                        calloutsCheckbox.IsChecked = (calloutSeries != null && calloutSeries.Visibility == Visibility.Visible) ? true : false;
                        break;
                    }
                case ShowLastValueLabel:
                    {
                        ToolActionCheckboxInfo calloutsCheckbox = (ToolActionCheckboxInfo)info;
                        var lastValueSeries = this.DoesChartHaveFinalValueLayer(target);
                        calloutsCheckbox.IsChecked = (lastValueSeries != null && lastValueSeries.Visibility == Visibility.Visible) ? true : false;
                        break;
                    }
                // Each trend radio is checked when the automatic series manager holds requests
                // with its trend purpose, which is how OnLinearCommand and its siblings record the
                // chosen fit.
                case TrendsLinear:
                    {
                        ToolActionRadioInfo linearRadio = (ToolActionRadioInfo)info;
                        AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
                        linearRadio.IsChecked = autoseriesManager.HasPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLinear);
                        break;
                    }
                case TrendsExponential:
                    {
                        ToolActionRadioInfo exponentialRadio = (ToolActionRadioInfo)info;
                        AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
                        exponentialRadio.IsChecked = autoseriesManager.HasPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerExponential);
                        break;
                    }
                case TrendsLogarithmic:
                    {
                        ToolActionRadioInfo logarithmicRadio = (ToolActionRadioInfo)info;
                        AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
                        logarithmicRadio.IsChecked = autoseriesManager.HasPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLogarithmic);
                        break;
                    }
                // "None" is checked only when none of the three trend purposes is present, so
                // exactly one trend radio ends up checked as long as at most one purpose exists at
                // a time.
                case TrendsNoTrends:
                    {
                        ToolActionRadioInfo noneRadio = (ToolActionRadioInfo)info;
                        AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
                        noneRadio.IsChecked = !(
                               autoseriesManager.HasPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLinear)
                            || autoseriesManager.HasPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerExponential)
                            || autoseriesManager.HasPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLogarithmic)
                            );
                        break;
                    }
                // The three Lines checkboxes each look for a value layer in a global mode
                // (minimum, maximum, average); a layer added by the user in that mode counts just
                // like one added from the toolbar.
                case LinesMinValue:
                    {
                        ToolActionCheckboxInfo minValueCheckbox = (ToolActionCheckboxInfo)info;
                        var minValueLayer = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalMinimum);
                        minValueCheckbox.IsChecked = (minValueLayer != null && minValueLayer.Visibility == Visibility.Visible) ? true : false;
                    }
                    break;
                case LinesMaxValue:
                    {
                        ToolActionCheckboxInfo maxValueCheckbox = (ToolActionCheckboxInfo)info;
                        var maxValueLayer = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalMaximum);
                        maxValueCheckbox.IsChecked = (maxValueLayer != null && maxValueLayer.Visibility == Visibility.Visible) ? true : false;
                    }
                    break;
                case LinesAverage:
                    {
                        ToolActionCheckboxInfo avgValueCheckbox = (ToolActionCheckboxInfo)info;
                        var avgValueLayer = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalAverage);
                        avgValueCheckbox.IsChecked = (avgValueLayer != null && avgValueLayer.Visibility == Visibility.Visible) ? true : false;
                    }
                    break;
                case ShowCrosshairs:
                    {
                        ToolActionCheckboxInfo crosshairsCheckbox = (ToolActionCheckboxInfo)info;
                        var crosshairLayer = this.DoesChartHaveCrosshairLayer(target);
                        crosshairsCheckbox.IsChecked = (crosshairLayer != null && crosshairLayer.Visibility == Visibility.Visible) ? true : false;
                    }
                    break;

                // Gridlines have no layer; the state is derived from the axes' actual major
                // strokes by AreGridlinesVisible.
                case ShowGridlines:
                    {
                        ((ToolActionCheckboxInfo)info).IsChecked = this.AreGridlinesVisible(target);
                    }
                    break;
                // Series Average looks for a value layer in the per-series Average mode, which is
                // distinct from the GlobalAverage mode used by the Lines "Average" item.
                case SeriesAverage:
                    {
                        ToolActionCheckboxInfo seriesAvgCheckbox = (ToolActionCheckboxInfo)info;
                        var hasSeriesAvgLayer = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.Average);
                        seriesAvgCheckbox.IsChecked = (hasSeriesAvgLayer != null && hasSeriesAvgLayer.Visibility == Visibility.Visible) ? true : false;
                    }
                    break;
            }
        }


        /// <summary>
        /// Builds the zoom menu children: a header, Zoom In, Zoom Out and Reset.
        /// </summary>
        private ToolActionInfo[] GetZoomActions()
        {
            ToolActionGroupHeaderInfo zoomHeader = new ToolActionGroupHeaderInfo
            {
                Name = ZoomHeader,
                Title = "Zoom"
            };

            ToolActionLabelInfo zoomIn = new ToolActionLabelInfo
            {
                Name = ZoomIn,
                IconName = "zoomin",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Title = "Zoom In"
            };

            ToolActionLabelInfo zoomOut = new ToolActionLabelInfo
            {
                Name = ZoomOut,
                IconName = "zoomout",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25,
                Title = "Zoom Out"
            };

            // Reset's IsDisabled property is bound to the "ZoomResetIsDisabled" context value, so
            // its enabled state follows the window rectangle rather than a value set on the item.
            ToolActionLabelInfo zoomReset = new ToolActionLabelInfo
            {
                Name = ZoomReset,
                IconName = "reset",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 24,
                Title = "Reset",
                ContextBindings = new ToolContextBindingInfo[] {
                    new ToolContextBindingInfo()
                    {
                        ContextKey = "ZoomResetIsDisabled",
                        PropertyName = "IsDisabled"
                    },
                }
            };

            return new ToolActionInfo[] {
                zoomHeader, zoomIn, zoomOut, zoomReset
            };
        }



        /// <summary>
        /// Builds the Lines submenu: a header, a header separator and three checkboxes for max, min
        /// and average lines.
        /// </summary>
        private ToolActionInfo[] GetLinesActions()
        {
            ToolActionGroupHeaderInfo linesHeader = new ToolActionGroupHeaderInfo
            {
                Name = LinesHeader,
                Title = "Lines"
            };

            ToolActionSeparatorInfo linesHeaderSeparator = new ToolActionSeparatorInfo 
            {
                IsGroupHeaderSeparator=true
            };

            ToolActionCheckboxInfo max = new ToolActionCheckboxInfo
            {
                Name = LinesMaxValue,
                Title = "Max value",
                IconName = "analyze-lines-maxvalue",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25
            };

            ToolActionCheckboxInfo min = new ToolActionCheckboxInfo
            {
                Name = LinesMinValue,
                Title = "Min value",
                IconName = "analyze-lines-minvalue",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25
            };

            // Name and Title share the constant, so the visible label is the constant's own text.
            ToolActionCheckboxInfo avg = new ToolActionCheckboxInfo
            {
                Name=LinesAverage,
                Title = LinesAverage,
                IconName = "analyze-seriesavg",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 25
            };
            return new ToolActionInfo[] {
                linesHeader,
                linesHeaderSeparator,
                max, min, avg
            };
        }

        /// <summary>
        /// Builds the Trends submenu. The four radios share the "trends" channel, so choosing one
        /// clears the others in the toolbar; the handlers mirror that by removing the other trend
        /// purposes before adding new layers.
        /// </summary>
        private ToolActionInfo[] GetTrendsActions()
        {
            ToolActionGroupHeaderInfo trendsHeader = new ToolActionGroupHeaderInfo
            {
                Name = TrendsHeader,
                Title = "Trends"
            };

            ToolActionSeparatorInfo trendsHeaderSeparator = new ToolActionSeparatorInfo { 
                Name=TrendsHeaderSeparator,
                IsGroupHeaderSeparator=true
            };

            ToolActionRadioInfo exponential = new ToolActionRadioInfo
            {
                Name=TrendsExponential,
                Title = TrendsExponential,
                IconName = "analyze-trends-exp",
                IconCollectionName = "ChartToolbarIcons",
                Channel = "trends",
                IconWidth = 24,
                IconHeight = 25
            };

            ToolActionRadioInfo linear = new ToolActionRadioInfo
            {
                Name=TrendsLinear,
                Title = TrendsLinear,
                IconName = "analyze-trends-trendline",
                IconCollectionName = "ChartToolbarIcons",
                Channel = "trends",
                IconWidth = 24,
                IconHeight = 25
            };

            ToolActionRadioInfo logarithmic = new ToolActionRadioInfo
            {
                Name=TrendsLogarithmic,
                Title = TrendsLogarithmic,
                IconName = "analyze-trends-log",
                IconCollectionName = "ChartToolbarIcons",
                Channel = "trends",
                IconWidth = 24,
                IconHeight = 25
            };

            // Unlike the other trend radios this one has no icon collection and no icon size, only
            // the "ig-NoIcon" icon name.
            ToolActionRadioInfo none = new ToolActionRadioInfo
            {
                Name = TrendsNoTrends,
                Title = "None",
                Channel = "trends",
                IconName ="ig-NoIcon"
            };

            return new ToolActionInfo[] {
                trendsHeader, trendsHeaderSeparator, exponential, linear, logarithmic, none
            };
        }

        /// <summary>
        /// Builds a time-highlight radio group whose four items share the "time" channel; none of
        /// these names has a case in ConfigureActionState or OnToolCommandExecuting.
        /// </summary>
        private ToolActionInfo[] GetTPHActions()
        {
            ToolActionGroupHeaderInfo tphHeader = new ToolActionGroupHeaderInfo
            {
                Name="TimePeriodHighlightHeader",
                Title="TIME HIGHLIGHT"
            };

            ToolActionSeparatorInfo tphHeaderSeparator = new ToolActionSeparatorInfo { 
                IsGroupHeaderSeparator = true
            };

            ToolActionRadioInfo quarters = new ToolActionRadioInfo
            {
                Name="Quarters",
                Title="Quarters",
                Channel="time"
            };

            ToolActionRadioInfo seasons = new ToolActionRadioInfo
            {
                Name="Seasons",
                Title="Seasons",
                Channel="time"
            };

            ToolActionRadioInfo weekends = new ToolActionRadioInfo
            {
                Name = "Weekends",
                Title = "Weekends",
                Channel="time"
            };

            ToolActionRadioInfo workDays = new ToolActionRadioInfo
            {
                Name = "WorkDays",
                Title = "Work days",
                Channel="time"
            };

            return new ToolActionInfo[] {
                tphHeader, tphHeaderSeparator, quarters, seasons, weekends, workDays
            };
        }

        /// <summary>
        /// Builds the Value Labels submenu: a header, a header separator and two checkboxes, for
        /// all value labels and for the last value label.
        /// </summary>
        private ToolActionInfo[] GetValueLabelsActions(SeriesViewer chart)
        {
            ToolActionGroupHeaderInfo valueLabelsHeader = new ToolActionGroupHeaderInfo
            {
                Name = ValueLabelsHeader,
                Title = "Value Labels"
            };

            ToolActionSeparatorInfo valueLabelsHeaderSeparator = new ToolActionSeparatorInfo
            {
                IsGroupHeaderSeparator=true
            };

            ToolActionCheckboxInfo showValueLabels = new ToolActionCheckboxInfo {
                Name = ShowValueLabels,
                Title = "Show Value Labels",
                IconName = "analyze-valuelabels",
                IconCollectionName = "ChartToolbarIcons",
                IconWidth = 24,
                IconHeight = 24
            };

            ToolActionCheckboxInfo showLastValueLabel = new ToolActionCheckboxInfo
            {
                Name = ShowLastValueLabel,
                Title = "Show Last Value Label",
                IconName = "analyze-valuelabels-showlast",
                IconCollectionName = "ChartToolbarIcons"
            };

            return new ToolActionInfo[]{ 
                valueLabelsHeader, valueLabelsHeaderSeparator, showValueLabels, showLastValueLabel
            };
        }

        /// <summary>
        /// Returns the first series in FullSeries that the annotation proxy reports as a callout
        /// layer with automatic callout behavior enabled, or null when there is none. Callout
        /// layers without that behavior are ignored.
        /// </summary>
        private Series DoesChartHaveCalloutLayer(SeriesViewer chart)
        {
            foreach (Series series in chart.FullSeries)
            {
                if (this.AnnotationLayerProxy.IsCalloutLayer(series) && this.AnnotationLayerProxy.GetIsAutoCalloutBehaviorEnabled(series))
                    return series;
            }

            return null;
        }

        /// <summary>
        /// Returns the first final-value layer in FullSeries, or null.
        /// </summary>
        private Series DoesChartHaveFinalValueLayer(SeriesViewer chart)
        {
            foreach (Series series in chart.FullSeries)
            {
                if (this.AnnotationLayerProxy.IsFinalValueLayer(series))
                    return series;
            }

            return null;
        }

        /// <summary>
        /// Returns the first value layer whose mode equals valueMode, or null. For example, with a
        /// GlobalMaximum layer and an Average layer present, asking for GlobalAverage returns null.
        /// </summary>
        private Series DoesChartHaveValueLayer(SeriesViewer chart, ValueLayerValueMode valueMode)
        {
            foreach (Series series in chart.FullSeries)
            {
                if (this.AnnotationLayerProxy.IsValueLayer(series) && this.AnnotationLayerProxy.GetValueMode(series) == valueMode)
                    return series;
            }

            return null;
        }

        /// <summary>
        /// Returns the first crosshair layer in FullSeries, or null.
        /// </summary>
        private Series DoesChartHaveCrosshairLayer(SeriesViewer chart)
        {
            foreach (Series series in chart.FullSeries)
            {
                if (this.AnnotationLayerProxy.IsCrosshairLayer(series))
                    return series;
            }

            return null;
        }

        /// <summary>
        /// Reports gridlines as visible when at least one axis of the chart draws a major stroke.
        /// Any SeriesViewer that is not an XamDataChart, or one with no axes, gives false.
        /// </summary>
        private bool AreGridlinesVisible(SeriesViewer target)
        {
            XamDataChart dataChart = target as XamDataChart;
            if (dataChart != null)
            {
                for (int i = 0; i < dataChart.FullAxes.Count; i++)
                {
                    Axis axis = dataChart.FullAxes[i];

                    // An axis counts only if its actual stroke exists, is not fully transparent
                    // and its thickness is not 0. A NaN thickness is not equal to 0, so it passes
                    // this test.
                    if (axis.ActualMajorStroke != null
                        &&
                        !axis.ActualMajorStroke.IsFullyTransparent()
                        &&
                        axis.MajorStrokeThickness != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Dispatches a command by CommandId to its handler and tells the caller whether the
        /// command finished synchronously. Unknown ids fall through the switch and are reported as
        /// Synchronous with no effect.
        /// </summary>
        public ToolCommandExecutionState OnToolCommandExecuting(SeriesViewer target, ToolCommand command)
        {
            switch (command.CommandId)
            {
                case ZoomReset: OnZoomResetCommand(target, command); break;
                case ZoomIn: OnZoomInCommand(target, command); break;
                case ZoomOut: OnZoomOutCommand(target, command); break;

                //Analyze Commands
                case ShowCrosshairs: OnCrosshairsCommand(target, command); break;
                case ShowGridlines: OnGridCommand(target, command); break;
                case LinesMaxValue: OnMaxValueCommand(target, command); break;
                case LinesMinValue: OnMinValueCommand(target, command); break;
                case LinesAverage: OnAvgValueCommand(target, command); break;
                case TrendsExponential: OnExponentialCommand(target, command); break;
                case TrendsLinear: OnLinearCommand(target, command); break;
                case TrendsLogarithmic: OnLogarithmicCommand(target, command); break;
                case TrendsNoTrends: OnNoTrendsCommand(target, command); break;
                case SeriesAverage: OnSeriesAvgCommand(target, command); break;

                case ShowValueLabels: OnShowValueLabels(target, command); break;
                case ShowLastValueLabel: OnShowLastValueLabel(target, command); break;

                // Copy as image returns Asynchronous because the result arrives later in
                // OnImageCaptured, which completes the command through the chart's
                // CommandCompleted.
                case CopyAsImage: OnCopyAsImage(target, command); return ToolCommandExecutionState.Asynchronous;

                //Annotate Chart
                case AnnotationCreate: OnCreateAnnotationCommand(target, command); break;
                case AnnotationDelete: OnDeleteAnnotationCommand(target, command); break;
                case AnnotationReset: OnResetAnnotationCommand(target, command); break;
            }
            // Every other command, including unmatched ones, has finished by the time this line
            // runs.
            return ToolCommandExecutionState.Synchronous;
        }

        /// <summary>
        /// The three annotation handlers only start the chart's own create, delete or reset flow
        /// and do nothing when target is null; the command's arguments are not read.
        /// </summary>
        private void OnCreateAnnotationCommand(SeriesViewer target, ToolCommand command)
        {
            if (target != null)
            {
                target.StartCreatingAnnotation();
            }
        }

        private void OnDeleteAnnotationCommand(SeriesViewer target, ToolCommand command)
        {
            if (target != null)
            {
                target.StartDeletingAnnotation();
            }
        }

        private void OnResetAnnotationCommand(SeriesViewer target, ToolCommand command)
        {
            if (target != null)
            {
                target.ResetAnnotations();
            }
        }

		/// <summary>
		/// Keeps toolbar context values current when chart properties change after the toolbar was
		/// built. Only WindowRect and IsUserAnnotationsEnabled are handled; other property names
		/// are ignored.
		/// </summary>
		public void OnTargetPropertyChanged(SeriesViewer target, string propertyName, object oldValue, object newValue)
		{
			switch (propertyName)
			{
				case "WindowRect":
					{
						// The outer guard skips the update when the rectangle is null or empty or
						// there are no context accessors, so in those cases the previous
						// ZoomResetIsDisabled value stays. For a rectangle of width 0.5 and height
						// 1 the value written is false, enabling Reset.
						if (target.WindowRect != null && !target.WindowRect.IsEmpty && target.ContextAccessors != null)
						{
							foreach (IToolbarContextAccessor context in target.ContextAccessors)
							{
								context.SetContextValue("ZoomResetIsDisabled", ToolContextValueType.Bool, target.WindowRect == null || target.WindowRect.IsEmpty || (target.WindowRect.Width >= 1 && target.WindowRect.Height >= 1));
							}
						}
					}
					break;
				// Writes the same 0-or-2 value as ConfigureActionState so the annotation menu's
				// visibility follows the chart setting.
				case "IsUserAnnotationsEnabled":
					{
                        foreach (var context in target.ContextAccessors)
                        {
                            context.SetContextValue("UserAnnotationsEnabled", ToolContextValueType.Int32, target.IsUserAnnotationsEnabled ? 0 : 2);
                        }
                    }
					break;
			}
		}

        /// <summary>
        /// Reads the new checked state carried by a checkbox or radio command. Returns false when
        /// the command id differs from desiredCommand or when no "IsChecked" argument is present;
        /// otherwise returns the first such argument's value.
        /// </summary>
        private bool IsCommandEnabled(ToolCommand command, string desiredCommand)
        {
            if (command.CommandId == desiredCommand)
            {
                foreach (ToolCommandArgument argument in command.ArgumentsList)
                {
                    if (argument.ArgumentName == "IsChecked")
                    {
                        // The argument value must be a bool; any other type makes this cast throw.
                        return (bool)argument.Value;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Toggles crosshairs. A crosshair layer already in the chart that the automatic series
        /// manager did not add is shown or hidden in place; otherwise the toolbar-owned layer is
        /// added or removed according to the command's checked state.
        /// </summary>
        private void OnCrosshairsCommand(SeriesViewer target, ToolCommand command)
        {
            var hasCrosshairLayer = this.DoesChartHaveCrosshairLayer(target);
            // A true result means a user-added layer had its visibility flipped, so no automatic
            // layer is created.
            if (this.ToggleSeriesIfNotAutomaticSeries(target, hasCrosshairLayer))
                return;

            // The factory runs only when the command is checked and no ToolbarCrosshairs request
            // exists; it makes a crosshair layer with crosshairs on axes enabled and requests it
            // as an overlay.
            ToggleAutomaticSeries(target, command, ShowCrosshairs, AutomaticSeriesPurpose.ToolbarCrosshairs, () =>
                {
                    Series crosshairSeries = (Series)this.AnnotationLayerProxy.CreateCrosshairLayer();
                    this.AnnotationLayerProxy.SetCrosshairOnAxesEnabled(crosshairSeries, true);
                    return new AutomaticSeriesRequest { Purpose = AutomaticSeriesPurpose.ToolbarCrosshairs, IsOverlay = true, Series = crosshairSeries };
                }
            );
        }

        /// <summary>
        /// Records the stroke to restore for this axis and returns it. The brush falls back to
        /// defaultStroke when the axis stroke is null or fully transparent, and the thickness falls
        /// back to one pixel unit when it is NaN or 0. For example, an axis with no MajorStroke and
        /// thickness NaN is recorded as the chart default brush and DeviceUtils.ToPixelUnits(1).
        /// </summary>
        private AxisStrokeSettings TrackAxisSettings(Axis axis, System.Windows.Media.Brush defaultStroke)
        {
            AxisStrokeSettings settings = new AxisStrokeSettings();

            settings.Color = (axis.MajorStroke == null || axis.MajorStroke.IsFullyTransparent()) ? defaultStroke : axis.MajorStroke;
            settings.Thickness = (!double.IsNaN(axis.MajorStrokeThickness) && axis.MajorStrokeThickness!=0d) ? axis.MajorStrokeThickness : DeviceUtils.ToPixelUnits(1);
            // Overwrites any earlier entry, so the stored values always reflect the axis state at
            // the most recent call.
            _trackedAxis[axis] = settings;
            return settings;
        }

        /// <summary>
        /// Turns gridlines on or off for every axis of an XamDataChart; other viewers are left
        /// unchanged. Turning off sets each axis thickness to 0 after saving its stroke. Turning on
        /// restores the saved stroke only when the axis still looks exactly as this method left it;
        /// otherwise it takes a fresh snapshot and applies that.
        /// </summary>
        private void OnGridCommand(SeriesViewer target, ToolCommand command)
        {
            // An unchecked command, or one without an IsChecked argument, takes the hide path.
            if (!this.IsCommandEnabled(command, ShowGridlines))
            {
                XamDataChart dataChart = target as XamDataChart;
                if (dataChart != null)
                {
                    for (int i = 0; i < dataChart.FullAxes.Count; i++)
                    {
                        Axis axis = dataChart.FullAxes[i];

                        // The settings are saved only for axes without an entry, so hiding twice
                        // does not replace the saved thickness with the 0 written below.
                        if (!_trackedAxis.ContainsKey(axis))
                        {
                            TrackAxisSettings(axis, dataChart.DefaultAxisMajorStroke);
                        }

                        // Only thickness is changed; the brush stays, which is what the restore
                        // check further down compares against.
                        axis.MajorStrokeThickness = 0;
                    }
                    return;
                }
            }
            else
            {
                XamDataChart dataChart = target as XamDataChart;
                if (dataChart != null)
                {
                    for (int i = 0; i < dataChart.FullAxes.Count; i++)
                    {
                        Axis axis = dataChart.FullAxes[i];

                        // Restoration uses the saved values only when the axis brush is still the
                        // saved brush and its thickness is still 0, that is, unchanged since
                        // hiding.
                        bool trackAxisSettings = true;
                        if (_trackedAxis.ContainsKey(axis))
                        {
                            // If the brush was replaced or the thickness became nonzero while
                            // hidden, the saved values are treated as stale and a new snapshot is
                            // taken instead.
                            if (_trackedAxis[axis].Color != axis.MajorStroke ||
                                axis.MajorStrokeThickness != 0)
                            {
                                trackAxisSettings = true;
                            }
                            else
                            {
                                // Restores both brush and thickness exactly as recorded, then
                                // skips the snapshot below.
                                axis.MajorStroke = _trackedAxis[axis].Color;
                                axis.MajorStrokeThickness = _trackedAxis[axis].Thickness;
                                trackAxisSettings = false;
                            }
                        }

                        // For axes never tracked or with stale entries, the current stroke (with
                        // its fallbacks) is recorded and written back, which gives a visible
                        // stroke even when the axis had none. For example, a thickness of 0
                        // becomes one pixel unit.
                        if (trackAxisSettings)
                        {
                            AxisStrokeSettings settings = TrackAxisSettings(axis, dataChart.DefaultAxisMajorStroke);
                            axis.MajorStroke = settings.Color;
                            axis.MajorStrokeThickness = settings.Thickness;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the trend layers for one purpose with a fresh set: one trend layer per eligible
        /// series, each placed before its source series. Eligible series are category, financial,
        /// radial, polar or scatter series; all others get no trend line.
        /// </summary>
        private void AddTrendLines(SeriesViewer target, TrendLineType trendLineType, AutomaticSeriesPurpose purpose, string title)
        {
            AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
            // Clearing this purpose first means choosing the same trend twice does not produce
            // duplicate layers.
            autoseriesManager.RemoveRequestsWithPurpose(purpose);

            List<Series> affectedSeries = new List<Series>();

            // Get the series in the chart that we will calculate the trend line for
            foreach (Series series in target.FullSeries)
            {
                // The matches are gathered into a separate list before any layer is created, so
                // the loop below does not add to the collection it is reading.
                if (series.IsCategory || series.IsFinancialSeries || series.IsRadial || series.IsPolar || series.IsScatter)
                    affectedSeries.Add(series);
            }

            // Trend line layers are created for each of these series
            foreach (Series series in affectedSeries)
            {
                Series trendLine = (Series)this.AnnotationLayerProxy.CreateTrendLineLayer();
                this.AnnotationLayerProxy.SetTrendLineTarget(trendLine, series);
                this.AnnotationLayerProxy.SetTrendLineType(trendLine, trendLineType);
                this.AnnotationLayerProxy.SetUseLegend(trendLine, true);
                this.AnnotationLayerProxy.SetLegendItemBadgeShape(trendLine, LegendItemBadgeShape.Marker);

                // The title is set only for string titles. For example, a series titled "Sales"
                // with the linear fit gets the layer title "Sales Linear Fit"; a non-string title
                // leaves the layer untitled.
                if (series.Title != null && series.Title is string)
                {
                    string str = (string)series.Title;
                    this.AnnotationLayerProxy.SetTitle(trendLine, str + " " + title);
                }

                AutomaticSeriesRequest seriesRequest = new AutomaticSeriesRequest();
                seriesRequest.Purpose = purpose;
                // BeforeSeries ties the trend request to its source series, and the purpose lets
                // the trend handlers and ConfigureActionState find and remove the layers later.
                seriesRequest.BeforeSeries = series;
                seriesRequest.Series = trendLine;
                autoseriesManager.AutomaticSeries.Add(seriesRequest);
            }
        }

        /// <summary>
        /// Acts only when the radio reports checked. The other two trend purposes are removed
        /// first, so only one kind of trend layer remains; an unchecked command does nothing here
        /// because choosing another radio on the same channel runs that radio's handler.
        /// </summary>
        private void OnExponentialCommand(SeriesViewer target, ToolCommand command)
        {
            if (this.IsCommandEnabled(command, TrendsExponential))
            {
                AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
                autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLogarithmic);
                autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLinear);

                this.AddTrendLines(target, TrendLineType.ExponentialFit, AutomaticSeriesPurpose.ToolbarTrendLineLayerExponential, "Exponential Fit");
            }
        }

        private void OnLinearCommand(SeriesViewer target, ToolCommand command)
        {
            if (this.IsCommandEnabled(command, TrendsLinear))
            {
                AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
                autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLogarithmic);
                autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerExponential);

                this.AddTrendLines(target, TrendLineType.LinearFit, AutomaticSeriesPurpose.ToolbarTrendLineLayerLinear, "Linear Fit");
            }
        }

        private void OnLogarithmicCommand(SeriesViewer target, ToolCommand command)
        {
            if (this.IsCommandEnabled(command, TrendsLogarithmic))
            {
                AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
                autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLinear);
                autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerExponential);

                this.AddTrendLines(target, TrendLineType.LogarithmicFit, AutomaticSeriesPurpose.ToolbarTrendLineLayerLogarithmic, "Logarithmic Fit");
            }
        }

        /// <summary>
        /// Removes all three trend purposes without reading the checked state, which leaves the
        /// None radio as the only checked trend in ConfigureActionState.
        /// </summary>
        private void OnNoTrendsCommand(SeriesViewer target, ToolCommand command)
        {
            AutomaticSeriesManager autoseriesManager = target.GetAutomaticSeriesManager(target);
            autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerExponential);
            autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLinear);
            autoseriesManager.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarTrendLineLayerLogarithmic);
        }

        /// <summary>
        /// Adds or removes the automatic series for one purpose to match the command's checked
        /// state. Enabling with a request already present does nothing, so repeated checks do not
        /// add duplicates; disabling when none is present also does nothing. createSeries is called
        /// at most once, and only when something must be added.
        /// </summary>
        private void ToggleAutomaticSeries(SeriesViewer target, ToolCommand command, string argumentName, AutomaticSeriesPurpose purpose, Func<AutomaticSeriesRequest> createSeries)
        {
            bool enable = this.IsCommandEnabled(command, argumentName);
            AutomaticSeriesManager merger = target.GetAutomaticSeriesManager(target);

            // argumentName is passed to IsCommandEnabled as the expected command id, so it must
            // equal the command's CommandId for enable to be true.
            if (enable && !merger.HasPurpose(purpose) && this.HasAnnotationLayerProxy)
            {
                // A null factory leaves the chart unchanged even when a layer is wanted.
                if (createSeries == null)
                    return;

                merger.AutomaticSeries.Add(createSeries());
            }

            // Removes every request with this purpose, including any added by other paths using
            // the same purpose.
            if (!enable && merger.HasPurpose(purpose))
            {
                merger.RemoveRequestsWithPurpose(purpose);
            }
        }

        /// <summary>
        /// Shows a global maximum line. A user-added maximum layer is toggled in place; otherwise a
        /// toolbar layer titled "Maximum" with a value-axis annotation and a legend marker is added
        /// or removed.
        /// </summary>
        private void OnMaxValueCommand(SeriesViewer target, ToolCommand command)
        {
            var valueLayer = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalMaximum);

            if (valueLayer != null && (this.AnnotationLayerProxy.GetValueMode(valueLayer) == ValueLayerValueMode.GlobalMaximum) &&
                this.ToggleSeriesIfNotAutomaticSeries(target, valueLayer))
                return;

            this.ToggleAutomaticSeries(target, command, LinesMaxValue, AutomaticSeriesPurpose.ToolbarMaxValueLayer, delegate
                {
                    Series valueSeries = (Series)this.AnnotationLayerProxy.CreateValueLayer();
                    this.AnnotationLayerProxy.SetValueMode(valueSeries, ValueLayerValueMode.GlobalMaximum);
                    this.AnnotationLayerProxy.SetValueAxisAnnotationEnabled(valueSeries, true);
                    this.AnnotationLayerProxy.SetUseLegend(valueSeries, true);
                    this.AnnotationLayerProxy.SetTitle(valueSeries, "Maximum");
                    this.AnnotationLayerProxy.SetLegendItemBadgeShape(valueSeries, LegendItemBadgeShape.Marker);
                    return new AutomaticSeriesRequest { Purpose = AutomaticSeriesPurpose.ToolbarMaxValueLayer, IsOverlay = true, Series = valueSeries };
                }
            );
        }

        private void OnMinValueCommand(SeriesViewer target, ToolCommand command)
        {
            var valueLayer = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalMinimum);
            // The min and average handlers follow the same pattern as the maximum one, differing
            // only in value mode, purpose and title.
            if (valueLayer != null && this.ToggleSeriesIfNotAutomaticSeries(target, valueLayer))
                return;

            this.ToggleAutomaticSeries(target, command, LinesMinValue, AutomaticSeriesPurpose.ToolbarMinValueLayer, delegate
            {
                Series valueSeries = (Series)this.AnnotationLayerProxy.CreateValueLayer();
                this.AnnotationLayerProxy.SetValueMode(valueSeries, ValueLayerValueMode.GlobalMinimum);
                this.AnnotationLayerProxy.SetValueAxisAnnotationEnabled(valueSeries, true);
                this.AnnotationLayerProxy.SetUseLegend(valueSeries, true);
                this.AnnotationLayerProxy.SetTitle(valueSeries, "Minimum");
                this.AnnotationLayerProxy.SetLegendItemBadgeShape(valueSeries, LegendItemBadgeShape.Marker);
                return new AutomaticSeriesRequest { Purpose = AutomaticSeriesPurpose.ToolbarMinValueLayer, IsOverlay = true, Series = valueSeries };
            });
        }

        /// <summary>
        /// The title is the LinesAverage constant, the same text the checkbox shows.
        /// </summary>
        private void OnAvgValueCommand(SeriesViewer target, ToolCommand command)
        {
            var valueLayer = this.DoesChartHaveValueLayer(target, ValueLayerValueMode.GlobalAverage);
            if (valueLayer != null && this.ToggleSeriesIfNotAutomaticSeries(target, valueLayer))
                return;

            this.ToggleAutomaticSeries(target, command, LinesAverage, AutomaticSeriesPurpose.ToolbarAvgValueLayer, delegate
            {
                Series valueSeries = (Series)this.AnnotationLayerProxy.CreateValueLayer();
                this.AnnotationLayerProxy.SetValueMode(valueSeries, ValueLayerValueMode.GlobalAverage);
                this.AnnotationLayerProxy.SetValueAxisAnnotationEnabled(valueSeries, true);
                this.AnnotationLayerProxy.SetUseLegend(valueSeries, true);
                this.AnnotationLayerProxy.SetTitle(valueSeries, LinesAverage);
                this.AnnotationLayerProxy.SetLegendItemBadgeShape(valueSeries, LegendItemBadgeShape.Marker);
                return new AutomaticSeriesRequest { Purpose = AutomaticSeriesPurpose.ToolbarAvgValueLayer, IsOverlay = true, Series = valueSeries };
            });
        }

        /// <summary>
        /// Toggles per-series average lines from presence alone, without reading the command's
        /// checked state: if any Average-mode value layer is found, the toolbar's series-average
        /// requests are removed; otherwise one layer is added for each non-annotation series.
        /// </summary>
        private void OnSeriesAvgCommand(SeriesViewer target, ToolCommand command)
        {
            AutomaticSeriesManager merger = target.GetAutomaticSeriesManager(target);

            // Removal matches only requests with the ToolbarSeriesAvgLayer purpose, so an
            // Average-mode layer that did not come from such a request stays in the chart.
            if (this.DoesChartHaveValueLayer(target, ValueLayerValueMode.Average) != null)
            {
                merger.RemoveRequestsWithPurpose(AutomaticSeriesPurpose.ToolbarSeriesAvgLayer);
                return;
            }

            // HasAnnotationLayerProxy is true, so this return is not taken in the shown code.
            if (!this.HasAnnotationLayerProxy)
                return;

            //Add series average layer to chart
            int count = target.FullSeries.Count;
            // The count is captured before the loop, so it covers exactly the series present at
            // the start.
            for (int i = 0; i < count; i++)
            {
                Series series = target.FullSeries[i];

                // Annotation layers, including value layers added earlier, are skipped so that
                // averages are computed only for data series.
                if (series.IsAnnotationLayer)
                    continue;

                Series valueSeries = (Series)this.AnnotationLayerProxy.CreateValueLayer();

                this.AnnotationLayerProxy.SetValueMode(valueSeries, ValueLayerValueMode.Average);
                this.AnnotationLayerProxy.SetValueAxisAnnotationEnabled(valueSeries, true);
                this.AnnotationLayerProxy.SetUseLegend(valueSeries, target.SeriesValueLayerUseLegend);

                if (series.Title != null && series.Title is string)
                {
                    string str = (string)series.Title;
                    this.AnnotationLayerProxy.SetTitle(valueSeries, str + " Avg");
                }
                this.AnnotationLayerProxy.SetLegendItemBadgeShape(valueSeries, LegendItemBadgeShape.Marker);

                // Each layer targets one series and copies that series' actual brush, so its line
                // is drawn in the series colour; for example a "Revenue" series gets a layer
                // titled "Revenue Avg".
                this.AnnotationLayerProxy.SetTargetSeries(valueSeries, series);
                this.AnnotationLayerProxy.SetBrush(valueSeries, series.ActualBrush);

                AutomaticSeriesRequest seriesRequest = new AutomaticSeriesRequest();
                seriesRequest.Purpose = AutomaticSeriesPurpose.ToolbarSeriesAvgLayer;
                seriesRequest.IsOverlay = true;
                seriesRequest.Series = valueSeries;
                merger.AutomaticSeries.Add(seriesRequest);
            }
        }

        /// <summary>
        /// Shows or hides a layer that was not added through the automatic series manager and
        /// returns true when it did so. Returns false for null, for a layer that belongs to an
        /// automatic request (the caller then uses ToggleAutomaticSeries), and for a layer whose
        /// Visibility is neither Visible nor Collapsed.
        /// </summary>
        private bool ToggleSeriesIfNotAutomaticSeries(SeriesViewer target, Series series)
        {
            if (series != null)
            {
                bool isAutoSeries = false;
                // Identity is compared by reference against every request's Series, so a layer
                // counts as automatic only if it is the exact object a request holds.
                foreach (AutomaticSeriesRequest autoRequest in target.GetAutomaticSeriesManager(target).AutomaticSeries)
                {
                    if ((object)autoRequest.Series == series)
                    {
                        isAutoSeries = true;
                        break;
                    }
                }

                if (!isAutoSeries)
                {
                    // Visible flips to Collapsed and Collapsed flips to Visible; the command's
                    // checked state is not consulted, so the result depends only on the layer's
                    // current visibility.
                    if (series.Visibility == Visibility.Visible)
                    {
                        series.Visibility = Visibility.Collapsed;
                        return true;
                    }
                    else if(series.Visibility == Visibility.Collapsed)
                    {
                        series.Visibility = Visibility.Visible;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Toggles automatic value labels. A user-added callout layer with automatic behavior is
        /// shown or hidden in place; otherwise a toolbar callout layer is added or removed
        /// according to the checked state.
        /// </summary>
        private void OnShowValueLabels(SeriesViewer target, ToolCommand command)
        {
            var hasCalloutsLayer = this.DoesChartHaveCalloutLayer(target);
            if (this.ToggleSeriesIfNotAutomaticSeries(target, hasCalloutsLayer))
                return;

            this.ToggleAutomaticSeries(target, command, ShowValueLabels, AutomaticSeriesPurpose.ToolbarCallouts, delegate
                {
                    // Runs only when a new callout layer is about to be added. Category series
                    // that the horizontal anchored proxy recognises and whose marker type is None
                    // are switched to Hidden; series with any other marker type keep it.
                    foreach (Series series in target.FullSeries)
                    {
                        if (series.IsCategory
                            &&
                            this.HasHorizontalAnchoredCategorySeriesProxy
                            &&
                            this.HorizontalAnchoredCategorySeriesProxy.MatchesType(series)
                            &&
                            this.HorizontalAnchoredCategorySeriesProxy.GetMarkerType(series) == MarkerType.None)
                        {
                            this.HorizontalAnchoredCategorySeriesProxy.SetMarkerType(series, MarkerType.Hidden);
                        }
                    }

                    // The callout layer is created with automatic callout behavior enabled, which
                    // is the same test DoesChartHaveCalloutLayer uses to find it again.
                    Series calloutSeries = (Series)this.AnnotationLayerProxy.CreateCalloutLayer();
                    this.AnnotationLayerProxy.SetIsAutoCalloutBehaviorEnabled(calloutSeries, true);

                    return new AutomaticSeriesRequest { Purpose = AutomaticSeriesPurpose.ToolbarCallouts, IsOverlay = true, Series = calloutSeries };
                }
            );
        }

        /// <summary>
        /// Toggles the last-value label layer, using the same in-place or automatic path as the
        /// other label and line toggles.
        /// </summary>
        private void OnShowLastValueLabel(SeriesViewer target, ToolCommand command)
        {
            var hasFinalValueLayer = this.DoesChartHaveFinalValueLayer(target);
            if (this.ToggleSeriesIfNotAutomaticSeries(target, hasFinalValueLayer))
                return;

            this.ToggleAutomaticSeries(target, command, ShowLastValueLabel, AutomaticSeriesPurpose.ToolbarFinalValue, () =>
                {
                    // Before the layer is added, every numeric axis used by any series is set to
                    // avoid annotation collisions. Series returning null from GetAxes are skipped;
                    // these axis changes are not undone when the layer is later removed.
                    foreach (Series series in target.FullSeries)
                    {
                        Axis[] axes = series.GetAxes();
                        if (axes != null)
                        {
                            foreach (Axis axis in axes)
                            {
                                if (axis.IsNumeric)
                                {
                                    axis.ShouldAvoidAnnotationCollisions = true;
                                }
                            }
                        }
                    }

                    // The final-value layer is requested as an overlay with its own purpose, so
                    // ConfigureActionState and later toggles can find it.
                    Series seriesFinal = (Series)this.AnnotationLayerProxy.CreateFinalValueLayer();
                    return new AutomaticSeriesRequest { Purpose = AutomaticSeriesPurpose.ToolbarFinalValue, IsOverlay = true, Series = seriesFinal };
                }
            );
        }

        /// <summary>
        /// Starts an asynchronous PNG capture that is also placed on the clipboard. The command is
        /// stored first and the handler attached before CaptureImage is called, so the capture
        /// event finds both even if it fires during this call.
        /// </summary>
        private void OnCopyAsImage(SeriesViewer target, ToolCommand command)
        {
            _pendingCaptureCommand = command;

            CaptureImageSettings settings = new CaptureImageSettings();
            settings.AddToClipboard = true;
            settings.Format = CaptureImageFormat.Png;
            target.ImageCaptured += new ImageCapturedEventHandler(OnImageCaptured);
            target.CaptureImage(settings);
        }

        /// <summary>
        /// Completes a copy-as-image command: replaces the pending command's arguments with a
        /// single "Image" argument holding the Base64 data, detaches itself from the chart, and
        /// reports the command through CommandCompleted.
        /// </summary>
        private void OnImageCaptured(object sender, ImageCapturedEventArgs args)
        {
            this._pendingCaptureCommand.ArgumentsList = new ToolCommandArgument[]
            {
                new ToolCommandArgument()
                { 
                    ArgumentName = "Image", 
                    Value = args.Base64Data
                }
            };

            // The sender is cast to SeriesViewer, so the event must be raised by the chart the
            // handler was attached to.
            SeriesViewer m = (SeriesViewer)sender;
            // A new delegate for the same instance method compares equal to the one added, so this
            // detaches the earlier subscription and later captures do not reach this handler.
            m.ImageCaptured -= new ImageCapturedEventHandler(OnImageCaptured);

            // When nothing listens on CommandCompleted, the image is stored on the command but not
            // reported.
            if (m.CommandCompleted != null)
            {
                m.CommandCompleted(this._pendingCaptureCommand);
            }
        }

        /// <summary>
        /// Zoom in and out both use a fixed 0.05 step passed straight to the chart.
        /// </summary>
        private void OnZoomInCommand(SeriesViewer target, ToolCommand command)
        {
            target.ZoomIn(0.05);
        }

        private void OnZoomOutCommand(SeriesViewer target, ToolCommand command)
        {
            target.ZoomOut(0.05);
        }

        /// <summary>
        /// Resets the chart's zoom; the Reset item's disabled state is refreshed separately when
        /// WindowRect changes.
        /// </summary>
        private void OnZoomResetCommand(SeriesViewer target, ToolCommand command)
        {
            target.ResetZoom();
        }
    }
}
