/*
 * Defines a chart annotation layer that replaces the series' default tooltips with one multi-row
 * tooltip, and decides whether the rows are grouped by axis or listed per series. Constant flag
 * overrides mark the layer as a tooltip and hover annotation layer. The constructor builds its
 * previous, current and transition frames, and the layer caches the DataToolTipLayerView it
 * creates once that view is handed back. OnFlush runs the base flush and then the cached view's
 * flush, so the view must exist before any flush. ResolveGroupingMode turns the requested
 * GroupingMode into a concrete Grouped or Simple value by inspecting the series on the
 * automatically chosen target axis, and ActualGroupingMode publishes a resolved value with a
 * change notification.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Synetors.Controls.Interactions.Primitives;
using Synetors.Primitives;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Charts.Primitives;
using Synetors.Calculations.Primitives;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Creates a tooltip which displays multiple data lines and groups the data by the corresponding axis.
    /// </summary>
    [WidgetIgnoreDependsAttribute("CategorySeries")]
    [WidgetIgnoreDependsAttribute("CategoryAxisBase")]
    [TSEmitModuleDefinitionsAttribute("IgxDataLegendDynamicModule:igniteui-charts/igx-data-legend-dynamic-module")]
    public partial class DataToolTipLayer : AnnotationLayer
	{
		#region IsToolTipLayer
		/// <summary>
        /// Indicates whether this layer is a tooltip layer.
        /// </summary>
        public override bool IsToolTipLayer
        {
            // Constant true for every instance. No property or state of the layer can turn this
            // flag off.
            get
            {
                return true;
            }
        }
		#endregion
		#region CreateCloneInstance() Override

		/// <summary>
		/// Creates an instance of the associated series.
		/// </summary>
		/// <returns></returns>
		protected override Series CreateCloneInstance()
		{
			// Returns a fresh instance from the parameterless constructor, so the clone starts
			// with its own three new frames and its own default style key instead of sharing this
			// layer's frame objects.
			return new DataToolTipLayer();
		}
		#endregion

        #region IsAnnotationHoverLayer
        /// <summary>
        /// Indicates whether this series is an Annotation Hover layer.
        /// </summary>
        public override bool IsAnnotationHoverLayer
        {
            get 
            {
                // Also a fixed true, in the same way as IsToolTipLayer. Both flags hold for this
                // type regardless of how the layer is configured.
                return true;
            }
        }
		#endregion

        /// <summary>
        /// Each string constant below names one property of this layer. The names must match the
        /// property names exactly, because a mismatched string reports a change under a name no
        /// listener recognizes.
        /// </summary>
        internal const string TargetAxisPropertyName = "TargetAxis";

        internal const string UseInterpolationPropertyName = "UseInterpolation";

        internal const string ToolTipStylePropertyName = "ToolTipStyle";

        internal const string PointerToolTipStylePropertyName = "PointerToolTipStyle";

        /// <summary>
        /// Private because ActualGroupingMode only has a private setter. This is the name that
        /// setter passes to RaisePropertyChanged when the resolved grouping mode actually changes.
        /// </summary>
        private const string ActualGroupingModePropertyName = "ActualGroupingMode";

        internal const string GroupingModePropertyName = "GroupingMode";

        internal const string PositionOffsetXPropertyName = "PositionOffsetX";

        internal const string PositionOffsetYPropertyName = "PositionOffsetY";

        internal const string DefaultPositionOffsetXPropertyName = "DefaultPositionOffsetX";

        internal const string DefaultPositionOffsetYPropertyName = "DefaultPositionOffsetY";

        internal const string GroupedPositionModeXPropertyName = "GroupedPositionModeX";

        private const string ActualGroupedPositionModeXPropertyName = "ActualGroupedPositionModeX";

        internal const string GroupedPositionModeYPropertyName = "GroupedPositionModeY";

        private const string ActualGroupedPositionModeYPropertyName = "ActualGroupedPositionModeY";

        internal const string ShouldUpdateWhenSeriesDataChangesPropertyName = "ShouldUpdateWhenSeriesDataChanges";

        internal const string IncludedSeriesPropertyName = "IncludedSeries";

        internal const string ExcludedSeriesPropertyName = "ExcludedSeries";

        internal const string IncludedColumnsPropertyName = "IncludedColumns";

        internal const string ExcludedColumnsPropertyName = "ExcludedColumns";

        internal const string ValueFormatAbbreviationPropertyName = "ValueFormatAbbreviation";

        internal const string ValueFormatMaxFractionsPropertyName = "ValueFormatMaxFractions";

        internal const string ValueFormatMinFractionsPropertyName = "ValueFormatMinFractions";

        internal const string ValueFormatModePropertyName = "ValueFormatMode";

        internal const string ValueFormatCulturePropertyName = "ValueFormatCulture";

        internal const string ValueFormatUseGroupingPropertyName = "ValueFormatUseGrouping";

        internal const string ValueFormatStringPropertyName = "ValueFormatString";

        internal const string ValueFormatSpecifiersPropertyName = "ValueFormatSpecifiers";

        internal const string ValueRowMarginPropertyName = "ValueRowMargin";

        internal const string ValueRowVisiblePropertyName = "ValueRowVisible";

        internal const string ValueTextWhenMissingDataPropertyName = "ValueTextWhenMissingData";

        internal const string ValueTextUseSeriesColorsPropertyName = "ValueTextUseSeriesColors";

        internal const string ValueTextMarginPropertyName = "ValueTextMargin";

        internal const string ValueTextColorPropertyName = "ValueTextColor";

        internal const string ValueTextFontFamilyPropertyName = "ValueTextFontFamily";

        internal const string ValueTextFontSizePropertyName = "ValueTextFontSize";

        internal const string ValueTextFontStretchPropertyName = "ValueTextFontStretch";

        internal const string ValueTextFontStylePropertyName = "ValueTextFontStyle";

        internal const string ValueTextFontWeightPropertyName = "ValueTextFontWeight";

        internal const string HeaderFormatStringPropertyName = "HeaderFormatString";

        internal const string HeaderFormatSpecifiersPropertyName = "HeaderFormatSpecifiers";

        internal const string HeaderFormatCulturePropertyName = "HeaderFormatCulture";

        internal const string HeaderFormatDatePropertyName = "HeaderFormatDate";

        internal const string HeaderFormatTimePropertyName = "HeaderFormatTime";

        internal const string HeaderTextPropertyName = "HeaderText";

        internal const string HeaderTextColorPropertyName = "HeaderTextColor";

        internal const string HeaderTextMarginPropertyName = "HeaderTextMargin";

        internal const string HeaderRowMarginPropertyName = "HeaderRowMargin";

        internal const string HeaderRowVisiblePropertyName = "HeaderRowVisible";

        internal const string HeaderTextFontFamilyPropertyName = "HeaderTextFontFamily";

        internal const string HeaderTextFontSizePropertyName = "HeaderTextFontSize";

        internal const string HeaderTextFontStretchPropertyName = "HeaderTextFontStretch";

        internal const string HeaderTextFontStylePropertyName = "HeaderTextFontStyle";

        internal const string HeaderTextFontWeightPropertyName = "HeaderTextFontWeight";

        internal const string GroupRowVisiblePropertyName = "GroupRowVisible";

        internal const string GroupTextColorPropertyName = "GroupTextColor";

        internal const string GroupTextMarginPropertyName = "GroupTextMargin";

        internal const string GroupRowMarginPropertyName = "GroupRowMargin";

        internal const string GroupTextFontFamilyPropertyName = "GroupTextFontFamily";

        internal const string GroupTextFontSizePropertyName = "GroupTextFontSize";

        internal const string GroupTextFontStretchPropertyName = "GroupTextFontStretch";

        internal const string GroupTextFontStylePropertyName = "GroupTextFontStyle";

        internal const string GroupTextFontWeightPropertyName = "GroupTextFontWeight";

        internal const string SummaryTitleTextColorPropertyName = "SummaryTitleTextColor";

        internal const string SummaryTitleTextFontFamilyPropertyName = "SummaryTitleTextFontFamily";

        internal const string SummaryTitleTextFontSizePropertyName = "SummaryTitleTextFontSize";

        internal const string SummaryTitleTextFontStretchPropertyName = "SummaryTitleTextFontStretch";

        internal const string SummaryTitleTextFontStylePropertyName = "SummaryTitleTextFontStyle";

        internal const string SummaryTitleTextFontWeightPropertyName = "SummaryTitleTextFontWeight";

        internal const string SummaryTypePropertyName = "SummaryType";

        internal const string SummaryTitleTextPropertyName = "SummaryTitleText";

        internal const string SummaryTitleTextMarginPropertyName = "SummaryTitleTextMargin";

        internal const string SummaryRowMarginPropertyName = "SummaryRowMargin";

        internal const string SummaryValueTextColorPropertyName = "SummaryValueTextColor";

        internal const string SummaryValueTextFontFamilyPropertyName = "SummaryValueTextFontFamily";

        internal const string SummaryValueTextFontSizePropertyName = "SummaryValueTextFontSize";

        internal const string SummaryValueTextFontStretchPropertyName = "SummaryValueTextFontStretch";

        internal const string SummaryValueTextFontStylePropertyName = "SummaryValueTextFontStyle";

        internal const string SummaryValueTextFontWeightPropertyName = "SummaryValueTextFontWeight";

        internal const string SummaryLabelTextPropertyName = "SummaryLabelText";

        internal const string SummaryLabelTextColorPropertyName = "SummaryLabelTextColor";

        internal const string SummaryLabelTextFontFamilyPropertyName = "SummaryLabelTextFontFamily";

        internal const string SummaryLabelTextFontSizePropertyName = "SummaryLabelTextFontSize";

        internal const string SummaryLabelTextFontStretchPropertyName = "SummaryLabelTextFontStretch";

        internal const string SummaryLabelTextFontStylePropertyName = "SummaryLabelTextFontStyle";

        internal const string SummaryLabelTextFontWeightPropertyName = "SummaryLabelTextFontWeight";

        internal const string SummaryUnitsTextPropertyName = "SummaryUnitsText";

        internal const string SummaryUnitsTextColorPropertyName = "SummaryUnitsTextColor";

        internal const string SummaryUnitsTextFontFamilyPropertyName = "SummaryUnitsTextFontFamily";

        internal const string SummaryUnitsTextFontSizePropertyName = "SummaryUnitsTextFontSize";

        internal const string SummaryUnitsTextFontStretchPropertyName = "SummaryUnitsTextFontStretch";

        internal const string SummaryUnitsTextFontStylePropertyName = "SummaryUnitsTextFontStyle";

        internal const string SummaryUnitsTextFontWeightPropertyName = "SummaryUnitsTextFontWeight";

        internal const string BadgeMarginPropertyName = "BadgeMargin";

        internal const string BadgeShapePropertyName = "BadgeShape";

        internal const string LayoutModePropertyName = "LayoutMode";

        internal const string UnitsDisplayModePropertyName = "UnitsDisplayMode";

        internal const string UnitsTextPropertyName = "UnitsText";

        internal const string UnitsTextColorPropertyName = "UnitsTextColor";

        internal const string UnitsTextMarginPropertyName = "UnitsTextMargin";

        internal const string UnitsTextFontFamilyPropertyName = "UnitsTextFontFamily";

        internal const string UnitsTextFontSizePropertyName = "UnitsTextFontSize";

        internal const string UnitsTextFontStretchPropertyName = "UnitsTextFontStretch";

        internal const string UnitsTextFontStylePropertyName = "UnitsTextFontStyle";

        internal const string UnitsTextFontWeightPropertyName = "UnitsTextFontWeight";

        internal const string TitleTextMarginPropertyName = "TitleTextMargin";

        internal const string TitleTextColorPropertyName = "TitleTextColor";

        internal const string TitleTextFontFamilyPropertyName = "TitleTextFontFamily";

        internal const string TitleTextFontSizePropertyName = "TitleTextFontSize";

        internal const string TitleTextFontStretchPropertyName = "TitleTextFontStretch";

        internal const string TitleTextFontStylePropertyName = "TitleTextFontStyle";

        internal const string TitleTextFontWeightPropertyName = "TitleTextFontWeight";

        internal const string LabelDisplayModePropertyName = "LabelDisplayMode";

        internal const string LabelTextColorPropertyName = "LabelTextColor";

        internal const string LabelTextMarginPropertyName = "LabelTextMargin";

        internal const string LabelTextFontFamilyPropertyName = "LabelTextFontFamily";

        internal const string LabelTextFontSizePropertyName = "LabelTextFontSize";

        internal const string LabelTextFontStretchPropertyName = "LabelTextFontStretch";

        internal const string LabelTextFontStylePropertyName = "LabelTextFontStyle";

        internal const string LabelTextFontWeightPropertyName = "LabelTextFontWeight";

        internal const string ToolTipBackgroundPropertyName = "ToolTipBackground";

        internal const string ToolTipBorderBrushPropertyName = "ToolTipBorderBrush";

        internal const string ToolTipBorderThicknessPropertyName = "ToolTipBorderThickness";

		/// <summary>
		/// Creates a new instance of the <see cref="DataToolTipLayer"/> class.
		/// </summary>
		public DataToolTipLayer()
		{
            // Three distinct frame objects are built so the previous, current and transition slots
            // never refer to the same instance. Writing state into one frame therefore cannot
            // silently alter another.
            DataToolTipLayerFrame previousFrame = new DataToolTipLayerFrame();
            DataToolTipLayerFrame currentFrame = new DataToolTipLayerFrame();
            DataToolTipLayerFrame transitionFrame = new DataToolTipLayerFrame();
            this.PreviousFrame = previousFrame;
            this.CurrentFrame = currentFrame;
            this.TransitionFrame = transitionFrame;

            // Sets this type as the key for looking up the layer's default style, so a style
            // defined for DataToolTipLayer applies even when no explicit style is set.
            this.DefaultStyleKey = typeof(DataToolTipLayer);
		}
		#region Overrides
		#region CreateView
		/// <summary>
		/// Backing field for ActualGroupingMode, starting at Grouped. It changes only through that
		/// property's private setter, which raises a notification on a real change.
		/// </summary>
		private DataToolTipLayerGroupingMode _actualGroupingMode = DataToolTipLayerGroupingMode.Grouped;

		private System.Collections.Generic.Dictionary<string, object> _dataLegendOverlaysByDataTooltipLayer = new System.Collections.Generic.Dictionary<string, object>();

		private List<string> _dataLegendOverlaysListByDataTooltipLayer = new List<string>();

		private System.Collections.Generic.Dictionary<string, object> _dataLegendOverlays = new System.Collections.Generic.Dictionary<string, object>();

		private List<string> _dataLegendOverlaysList = new List<string>();

		/// <summary>
		/// Starting resolved horizontal position for grouped tooltips is Left. The vertical
		/// counterpart below starts at Top.
		/// </summary>
		private DataTooltipGroupedPositionX _actualGroupedPositionModeX = DataTooltipGroupedPositionX.Left;

		private DataTooltipGroupedPositionY _actualGroupedPositionModeY = DataTooltipGroupedPositionY.Top;

		/// <summary>
		/// Constructs a new <see cref="DataToolTipLayerView"/>.
		/// </summary>
		/// <returns></returns>
		protected override SeriesView CreateView()
		{
			// The view created here is passed to OnViewCreated, which casts it and stores it as
			// DataTooltipView for later flushes.
			return new DataToolTipLayerView(this);
		} 
		#endregion

		#region OnViewCreated
		/// <summary>
		/// Called when the view is created.
		/// </summary>
		/// <param name="view"></param>
		protected internal override void OnViewCreated(SeriesView view)
		{
			// The base handling runs first, then the view is cast and cached. The cast succeeds
			// for the DataToolTipLayerView that CreateView returns and would throw for a view of
			// any other type.
			base.OnViewCreated(view);
            this.DataTooltipView = (DataToolTipLayerView)view;
		} 
		#endregion

		#region OnFlush
		internal override void OnFlush()
		{
			// The base flush runs before the view's own flush. DataTooltipView is only assigned in
			// OnViewCreated, so calling this earlier would dereference a null view.
			base.OnFlush();
			this.DataTooltipView.OnFlush();
		} 
		#endregion

        #region DataToolLayerView
        /// <summary>
        /// Gets the <see cref="DataToolTipLayerView"/> associated with this <see cref="DataToolTipLayer">DataToolTipLayer</see>.
        /// </summary>
        [TSSuppressSynthesizedInitializerAttribute]
        protected DataToolTipLayerView DataTooltipView { get; set; } 
        #endregion

		#region IsDefaultTooltipBehaviorDisabled
		/// <summary>
        /// Indicates that no default tooltip is shown for points. Instead, the DataToolTipLayer will show a custom tool tip.
        /// </summary>
        public override bool IsDefaultTooltipBehaviorDisabled
        {
            get
            {
                // A fixed true, like the other flag overrides above, so the disabling of default
                // tooltips does not depend on any setting of this layer.
                return true;
            }
        }
		#endregion
		#endregion
	
    	#region Public properties
        #region TargetAxis

        /// <summary>
        /// Gets or sets the axis used to group the data lines into sections.
        /// </summary>
        /// <value>The target axis.</value>
        [JsonAPITreatAsRefAttribute]
        [WFSuppressWidgetMemberAttribute]
        [JSSuppressWidgetMemberAttribute]
        [TSWidgetNameBindingAttribute("bindAxes:axes:Ig*AxisComponent")]
        public Axis TargetAxis
        {
            get
            {
                // The value lives in the dependency-property store under TargetAxisProperty, so
                // styles, bindings and any callbacks registered on that property take effect. The
                // cast accepts an Axis or null.
                return (Axis)this.GetValue(TargetAxisProperty);
            }
            set
            {
                this.SetValue(TargetAxisProperty, value);
            }
        }
     
        #endregion
        #region UseInterpolation

        /// <summary>
        /// Gets or sets whether to use actual data points or extrapolate them.
        /// </summary>
        /// <value>Whether to use the actual data points.</value>
        [WidgetDefaultBooleanAttribute(false)]
        public bool UseInterpolation
        {
            get
            {
                // The unboxing cast requires the store to hold a non-null bool for this property.
                return (bool)this.GetValue(UseInterpolationProperty);
            }
            set
            {
                this.SetValue(UseInterpolationProperty, value);
            }
        }
     
        #endregion
        #region ToolTipStyle

        /// <summary>
        /// Gets or sets the style to use for the tooltip block.
        /// </summary>
        /// <value>Tooltip style.</value>
        [SuppressWidgetMemberAttribute]
        public Style ToolTipStyle
        {
            get
            {
                // Read from the property store. A null result means no tooltip style has been
                // assigned at this level.
                return (Style)this.GetValue(ToolTipStyleProperty);
            }
            set
            {
                this.SetValue(ToolTipStyleProperty, value);
            }
        }
     
        #endregion
        #region PointerToolTipStyle
        /// <summary>
        /// Gets or sets the style to use for the crosshair tooltip block.
        /// </summary>
        /// <value>Crosshair tooltip style.</value>
        [SuppressWidgetMemberAttribute]
        public Style PointerToolTipStyle
        {
            get
            {
                // Stored separately from ToolTipStyle, so the crosshair tooltip and the main
                // tooltip block can be styled independently.
                return (Style)this.GetValue(PointerToolTipStyleProperty);
            }
            set
            {
                this.SetValue(PointerToolTipStyleProperty, value);
            }
        }
        #endregion
        #region GroupingMode
        /// <summary>
        /// This property defines how the <see cref="DataToolTipLayer"/> collects and groups multiple <see cref="Series"/> together.
        /// </summary>
        [WidgetDefaultStringAttribute("auto")]
        public DataToolTipLayerGroupingMode GroupingMode
        {
            get
            {
                // This is the requested mode and may be Auto. ResolveGroupingMode maps it to a
                // concrete mode, and ActualGroupingMode holds the mode that was applied.
                return (DataToolTipLayerGroupingMode)this.GetValue(GroupingModeProperty);
            }
            set
            {
                this.SetValue(GroupingModeProperty, value);
            }
        }
        #endregion
        #region ActualGroupingMode
        /// <summary>
        /// Gets the actual <see cref="DataToolTipLayerGroupingMode"/>.
        /// </summary>
        public DataToolTipLayerGroupingMode ActualGroupingMode
        {
            get
            {
                return this._actualGroupingMode;
            }
            private set
            {
                // The old value is captured before the field is overwritten so the notification
                // can report both values. Assigning the same mode again raises no event.
                DataToolTipLayerGroupingMode oldValue = this._actualGroupingMode;
                this._actualGroupingMode = value;
                // This comparison is the only guard against redundant notifications. Listeners
                // hear about real changes only.
                if (oldValue != this._actualGroupingMode)
                {
                    this.RaisePropertyChanged(DataToolTipLayer.ActualGroupingModePropertyName, oldValue, this._actualGroupingMode);
                }
            }
        }
        #endregion
        #endregion

        #region Private methods
        #region ResolveGroupingMode
        private DataToolTipLayerGroupingMode ResolveGroupingMode()
        {
            // Each flag starts true and is cleared by the first non-annotation series that is not
            // of that kind. With no axis, or with an axis whose series are all annotation layers,
            // every flag stays true and the result is Simple.
            bool allScatter = true;
            bool allPolar = true;
            bool allRadial = true;
            bool allShape = true;

            // An explicit Grouped or Simple is returned unchanged without looking at any series.
            // Only Auto goes on to inspect the chart.
            if (this.GroupingMode != DataToolTipLayerGroupingMode.Auto)
            {
                return this.GroupingMode;
            }

            // Auto looks only at the series attached directly to the automatically chosen target
            // axis, not at every series in the chart.
            Axis axis = this.GetAutoTargetAxis();

            if (axis != null)
            {
                foreach (Series series in axis.DirectSeries())
                {
                    // Annotation layers, this one included, are excluded from all four checks. A
                    // tooltip or other annotation layer on the axis therefore never prevents a
                    // uniform result.
                    if (series.IsAnnotationLayer == false && series.IsScatter == false)
                    {
                        allScatter = false;
                    }

                    // Each of the four kind checks is independent of the others, so a single
                    // series can clear several flags at once if it is not polar, shape, radial or
                    // scatter.
                    if (series.IsAnnotationLayer == false && series.IsPolar == false)
                    {
                        allPolar = false;
                    }

                    if (series.IsAnnotationLayer == false && series.IsShape == false)
                    {
                        allShape = false;
                    }

                    if (series.IsAnnotationLayer == false && series.IsRadial == false)
                    {
                        allRadial = false;
                    }
                }
            }

            // Simple is chosen if any one kind covers every non-annotation series. For example,
            // two scatter series plus this layer leave allScatter true, so the result is Simple.
            // If a scatter series sits on the axis with a series that is none of the four kinds,
            // every flag is cleared and the result is Grouped.
            if (allScatter || allPolar || allShape || allRadial)
            {
                return DataToolTipLayerGroupingMode.Simple;
            }
            else
            {
                // This is reached only when series of mixed kinds share the axis, meaning at least
                // one non-annotation series failed each of the four checks.
                return DataToolTipLayerGroupingMode.Grouped;
            }
        }
        #endregion
        #endregion
	}

    /// <summary>Describes how the <see cref="DataToolTipLayer"/> collects and groups multiple series together.
    /// </summary>
    [TSEnumAsDynamicPropertyType("(((igc.DataToolTipLayerGroupingMode|string)|null)&string)")]
    [TSEnumDynamicValuesAttribute("igc.DataToolTipLayerGroupingMode.auto", "auto", "igc.DataToolTipLayerGroupingMode.grouped", "grouped", "igc.DataToolTipLayerGroupingMode.simple", "simple")]
    [WidgetEnumValuesAttribute("openValueList", "auto", "grouped", "simple")]
    public enum DataToolTipLayerGroupingMode
    {
        /// <summary>Automatically selects a mode based on the available data on the chart: Grouped when grouping is possible, otherwise Simple.
        /// </summary>
        [WidgetEnumValueAttribute("auto")]
        Auto,
        /// <summary>Forces a grouping of the data. The major gridlines of each axis are used to determine where the data groups end and begin.
        /// </summary>
        [WidgetEnumValueAttribute("grouped")]
        Grouped,
        /// <summary>Forces each series to be treated as its own group.
        /// </summary>
        [WidgetEnumValueAttribute("simple")]
        Simple
    }
}
