/*
 * Defines the WPF control side of a domain chart: an abstract, partial Control that holds a
 * DomainChart implementation object, gives that object a reference back to the control, and
 * listens to the object's property-change notifications. The settings shown here are dependency
 * properties. Each CLR wrapper reads and writes the control's own value store through GetValue and
 * SetValue, so bindings, styles and animations can target the setting. Properties that pair a
 * private DependencyPropertyKey with a public DependencyProperty can be written only by this
 * class, through a private setter. The class also declares delegate fields for handler lists and
 * names the template part it expects, a XamDataChart called DataChart.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Synetors.Controls.Toolbar;
using Synetors.Windows.Helpers;
using System.Linq;

namespace Synetors.Controls.Charts
{
    #region XamDomainChart
    /// <summary>
    /// Synetors XamDomainChart.
    /// </summary>
    [TemplatePart(Name = DataChartElementName, Type = typeof(XamDataChart))]
	public abstract partial class XamDomainChart : Control, INotifyPropertyChanged, IToolbarTarget, IWidgetExternalObject
	{
		#region Associated Implementation
		/// <summary>
		/// Implementation object handed in by the derived chart through the constructor. Because
		/// the field is readonly, it can be assigned only during construction of this class, so a
		/// chart keeps the same implementation instance for its whole lifetime.
		/// </summary>
		internal readonly DomainChart _implementation;
		#endregion // Associated Implementation
		
		#region Fields

		protected string _innerPropertyBeingSet;

		/// <summary>
		/// Key and public identifier form a pair. The private key is the only handle that can write
		/// the value, while the public field is what GetValue and bindings use. Keeping the key
		/// private is what stops code outside this class from assigning ActualBrushes.
		/// </summary>
		private static readonly DependencyPropertyKey ActualBrushesPropertyKey;
		public static readonly DependencyProperty ActualBrushesProperty;
		/// <summary>
		/// Same key-and-identifier pairing as above, so the highlighted-data result can be written
		/// only from inside this class.
		/// </summary>
		private static readonly DependencyPropertyKey ActualHighlightedItemsSourcePropertyKey;
		public static readonly DependencyProperty ActualHighlightedItemsSourceProperty;
		/// <summary>
		/// Another private key, which keeps ActualItemsSource writable only from inside this class.
		/// </summary>
		private static readonly DependencyPropertyKey ActualItemsSourcePropertyKey;
		public static readonly DependencyProperty ActualItemsSourceProperty;
		/// <summary>
		/// ActualOutlines has no key field, unlike the Actual properties above it, so its
		/// identifier is writable through the ordinary SetValue and the wrapper below has a public
		/// setter.
		/// </summary>
		public static readonly DependencyProperty ActualOutlinesProperty;
		/// <summary>
		/// The identifiers from here through WindowSizeMinWidthProperty are static readonly, so
		/// each can be assigned only once, in a static initializer or the static constructor, and
		/// is shared by every instance. Per-instance values live in each control's
		/// dependency-property store, not in these fields.
		/// </summary>
		public static readonly DependencyProperty AlignsGridLinesToPixelsProperty;
		public static readonly DependencyProperty AnimateSeriesWhenAxisRangeChangesProperty;
		public static readonly DependencyProperty AreaFillOpacityProperty;
		public static readonly DependencyProperty AutoCalloutsVisibleProperty;
		public static readonly DependencyProperty BrushesProperty;
		public static readonly DependencyProperty CalloutCollisionModeProperty;
		public static readonly DependencyProperty CalloutsAllowedPositionsProperty;
		public static readonly DependencyProperty CalloutsAutoLabelPrecisionProperty;
		public static readonly DependencyProperty CalloutsBackgroundProperty;
		public static readonly DependencyProperty CalloutsContentMemberPathProperty;
		public static readonly DependencyProperty CalloutsDarkTextColorProperty;
		public static readonly DependencyProperty CalloutsFontFamilyProperty;
		public static readonly DependencyProperty CalloutsFontSizeProperty;
		public static readonly DependencyProperty CalloutsFontStyleProperty;
		public static readonly DependencyProperty CalloutsFontWeightProperty;
		public static readonly DependencyProperty CalloutsItemsSourceProperty;
		public static readonly DependencyProperty CalloutsLabelMemberPathProperty;
		public static readonly DependencyProperty CalloutsLeaderBrushProperty;
		public static readonly DependencyProperty CalloutsLightTextColorProperty;
		public static readonly DependencyProperty CalloutsOutlineProperty;
		public static readonly DependencyProperty CalloutsStrokeThicknessProperty;
		public static readonly DependencyProperty CalloutsTextColorProperty;
		public static readonly DependencyProperty CalloutStyleUpdatingEventEnabledProperty;
		public static readonly DependencyProperty CalloutsUseAutoContrastingLabelColorsProperty;
		public static readonly DependencyProperty CalloutsUseItemColorForFillProperty;
		public static readonly DependencyProperty CalloutsUseItemColorForOutlineProperty;
		public static readonly DependencyProperty CalloutsVisibleProperty;
		public static readonly DependencyProperty CalloutsXMemberPathProperty;
		public static readonly DependencyProperty CalloutsYMemberPathProperty;
		public static readonly DependencyProperty CommandCompletedProperty;
		public static readonly DependencyProperty ComputedPlotAreaMarginModeProperty;
		public static readonly DependencyProperty CrosshairsAnnotationEnabledProperty;
		public static readonly DependencyProperty CrosshairsAnnotationXAxisBackgroundProperty;
		public static readonly DependencyProperty CrosshairsAnnotationXAxisPrecisionProperty;
		public static readonly DependencyProperty CrosshairsAnnotationXAxisTextColorProperty;
		public static readonly DependencyProperty CrosshairsAnnotationYAxisBackgroundProperty;
		public static readonly DependencyProperty CrosshairsAnnotationYAxisPrecisionProperty;
		public static readonly DependencyProperty CrosshairsAnnotationYAxisTextColorProperty;
		public static readonly DependencyProperty CrosshairsDisplayModeProperty;
		public static readonly DependencyProperty CrosshairsLineHorizontalStrokeProperty;
		public static readonly DependencyProperty CrosshairsLineThicknessProperty;
		public static readonly DependencyProperty CrosshairsLineVerticalStrokeProperty;
		public static readonly DependencyProperty CrosshairsSkipInvalidDataProperty;
		public static readonly DependencyProperty CrosshairsSkipZeroValueFragmentsProperty;
		public static readonly DependencyProperty CrosshairsSnapToDataProperty;
		public static readonly DependencyProperty DataToolTipBadgeMarginProperty;
		public static readonly DependencyProperty DataToolTipBadgeShapeProperty;
		public static readonly DependencyProperty DataToolTipDefaultPositionOffsetXProperty;
		public static readonly DependencyProperty DataToolTipDefaultPositionOffsetYProperty;
		public static readonly DependencyProperty DataToolTipExcludedColumnsProperty;
		public static readonly DependencyProperty DataToolTipExcludedSeriesProperty;
		public static readonly DependencyProperty DataToolTipGroupedPositionModeXProperty;
		public static readonly DependencyProperty DataToolTipGroupedPositionModeYProperty;
		public static readonly DependencyProperty DataToolTipGroupingModeProperty;
		public static readonly DependencyProperty DataToolTipGroupRowMarginProperty;
		public static readonly DependencyProperty DataToolTipGroupRowVisibleProperty;
		public static readonly DependencyProperty DataToolTipGroupTextColorProperty;
		public static readonly DependencyProperty DataToolTipGroupTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipGroupTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipGroupTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipGroupTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipGroupTextMarginProperty;
		public static readonly DependencyProperty DataToolTipHeaderFormatCultureProperty;
		public static readonly DependencyProperty DataToolTipHeaderFormatDateProperty;
		public static readonly DependencyProperty DataToolTipHeaderFormatSpecifiersProperty;
		public static readonly DependencyProperty DataToolTipHeaderFormatStringProperty;
		public static readonly DependencyProperty DataToolTipHeaderFormatTimeProperty;
		public static readonly DependencyProperty DataToolTipHeaderRowMarginProperty;
		public static readonly DependencyProperty DataToolTipHeaderRowVisibleProperty;
		public static readonly DependencyProperty DataToolTipHeaderTextProperty;
		public static readonly DependencyProperty DataToolTipHeaderTextColorProperty;
		public static readonly DependencyProperty DataToolTipHeaderTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipHeaderTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipHeaderTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipHeaderTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipHeaderTextMarginProperty;
		public static readonly DependencyProperty DataToolTipIncludedColumnsProperty;
		public static readonly DependencyProperty DataToolTipIncludedSeriesProperty;
		public static readonly DependencyProperty DataToolTipLabelDisplayModeProperty;
		public static readonly DependencyProperty DataToolTipLabelTextColorProperty;
		public static readonly DependencyProperty DataToolTipLabelTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipLabelTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipLabelTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipLabelTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipLabelTextMarginProperty;
		public static readonly DependencyProperty DataToolTipPositionOffsetXProperty;
		public static readonly DependencyProperty DataToolTipPositionOffsetYProperty;
		public static readonly DependencyProperty DataToolTipShouldUpdateWhenSeriesDataChangesProperty;
		public static readonly DependencyProperty DataToolTipSummaryLabelTextProperty;
		public static readonly DependencyProperty DataToolTipSummaryLabelTextColorProperty;
		public static readonly DependencyProperty DataToolTipSummaryLabelTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipSummaryLabelTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipSummaryLabelTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipSummaryLabelTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipSummaryRowMarginProperty;
		public static readonly DependencyProperty DataToolTipSummaryTitleTextProperty;
		public static readonly DependencyProperty DataToolTipSummaryTitleTextColorProperty;
		public static readonly DependencyProperty DataToolTipSummaryTitleTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipSummaryTitleTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipSummaryTitleTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipSummaryTitleTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipSummaryTitleTextMarginProperty;
		public static readonly DependencyProperty DataToolTipSummaryTypeProperty;
		public static readonly DependencyProperty DataToolTipSummaryUnitsTextProperty;
		public static readonly DependencyProperty DataToolTipSummaryUnitsTextColorProperty;
		public static readonly DependencyProperty DataToolTipSummaryUnitsTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipSummaryUnitsTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipSummaryUnitsTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipSummaryUnitsTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipSummaryValueTextColorProperty;
		public static readonly DependencyProperty DataToolTipSummaryValueTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipSummaryValueTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipSummaryValueTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipSummaryValueTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipTitleTextColorProperty;
		public static readonly DependencyProperty DataToolTipTitleTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipTitleTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipTitleTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipTitleTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipTitleTextMarginProperty;
		public static readonly DependencyProperty DataToolTipUnitsDisplayModeProperty;
		public static readonly DependencyProperty DataToolTipUnitsTextProperty;
		public static readonly DependencyProperty DataToolTipUnitsTextColorProperty;
		public static readonly DependencyProperty DataToolTipUnitsTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipUnitsTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipUnitsTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipUnitsTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipUnitsTextMarginProperty;
		public static readonly DependencyProperty DataToolTipValueFormatAbbreviationProperty;
		public static readonly DependencyProperty DataToolTipValueFormatCultureProperty;
		public static readonly DependencyProperty DataToolTipValueFormatMaxFractionsProperty;
		public static readonly DependencyProperty DataToolTipValueFormatMinFractionsProperty;
		public static readonly DependencyProperty DataToolTipValueFormatModeProperty;
		public static readonly DependencyProperty DataToolTipValueFormatSpecifiersProperty;
		public static readonly DependencyProperty DataToolTipValueFormatStringProperty;
		public static readonly DependencyProperty DataToolTipValueFormatUseGroupingProperty;
		public static readonly DependencyProperty DataToolTipValueRowMarginProperty;
		public static readonly DependencyProperty DataToolTipValueRowVisibleProperty;
		public static readonly DependencyProperty DataToolTipValueTextColorProperty;
		public static readonly DependencyProperty DataToolTipValueTextFontFamilyProperty;
		public static readonly DependencyProperty DataToolTipValueTextFontSizeProperty;
		public static readonly DependencyProperty DataToolTipValueTextFontStyleProperty;
		public static readonly DependencyProperty DataToolTipValueTextFontWeightProperty;
		public static readonly DependencyProperty DataToolTipValueTextMarginProperty;
		public static readonly DependencyProperty DataToolTipValueTextUseSeriesColorsProperty;
		public static readonly DependencyProperty DataToolTipValueTextWhenMissingDataProperty;
		/// <summary>
		/// DomainType also pairs a private key with its public identifier, so the domain type can
		/// change only from within this class.
		/// </summary>
		private static readonly DependencyPropertyKey DomainTypePropertyKey;
		public static readonly DependencyProperty DomainTypeProperty;
		public static readonly DependencyProperty ExcludedPropertiesProperty;
		public static readonly DependencyProperty FinalValueAnnotationsBackgroundProperty;
		public static readonly DependencyProperty FinalValueAnnotationsPrecisionProperty;
		public static readonly DependencyProperty FinalValueAnnotationsTextColorProperty;
		public static readonly DependencyProperty FinalValueAnnotationsVisibleProperty;
		public static readonly DependencyProperty FocusBrushProperty;
		public static readonly DependencyProperty FocusDismissDelayMillisecondsProperty;
		public static readonly DependencyProperty FocusModeProperty;
		public static readonly DependencyProperty FocusTransitionDurationProperty;
		public static readonly DependencyProperty GroupSortsProperty;
		public static readonly DependencyProperty HighlightedItemsSourceProperty;
		public static readonly DependencyProperty HighlightedLegendItemVisibilityProperty;
		public static readonly DependencyProperty HighlightedValuesDisplayModeProperty;
		public static readonly DependencyProperty HighlightingBehaviorProperty;
		public static readonly DependencyProperty HighlightingDismissDelayMillisecondsProperty;
		public static readonly DependencyProperty HighlightingFadeOpacityProperty;
		public static readonly DependencyProperty HighlightingModeProperty;
		public static readonly DependencyProperty HighlightingTransitionDurationProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarCornerRadiusProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarFillProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarHeightProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarInsetProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarMaxOpacityProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarModeProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarOutlineProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarPositionProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarShouldAddAutoTrackInsetsProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarStrokeThicknessProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarTrackEndInsetProperty;
		public static readonly DependencyProperty HorizontalViewScrollbarTrackStartInsetProperty;
		public static readonly DependencyProperty IncludedPropertiesProperty;
		public static readonly DependencyProperty InitialFilterProperty;
		public static readonly DependencyProperty InitialGroupsProperty;
		public static readonly DependencyProperty InitialHighlightFilterProperty;
		public static readonly DependencyProperty InitialSortsProperty;
		public static readonly DependencyProperty InitialSummariesProperty;
		public static readonly DependencyProperty InvalidateActionsProperty;
		/// <summary>
		/// IsDetached follows the same read-only pattern, with its private key as the only way to
		/// write the value.
		/// </summary>
		private static readonly DependencyPropertyKey IsDetachedPropertyKey;
		public static readonly DependencyProperty IsDetachedProperty;
		public static readonly DependencyProperty IsHorizontalZoomEnabledProperty;
		public static readonly DependencyProperty IsSeriesHighlightingEnabledProperty;
		public static readonly DependencyProperty IsUserAnnotationsEnabledProperty;
		public static readonly DependencyProperty IsVerticalZoomEnabledProperty;
		public static readonly DependencyProperty ItemsSourceProperty;
		public static readonly DependencyProperty LegendProperty;
		public static readonly DependencyProperty LegendHighlightingModeProperty;
		public static readonly DependencyProperty LegendItemBadgeModeProperty;
		public static readonly DependencyProperty LegendItemBadgeShapeProperty;
		public static readonly DependencyProperty LegendItemVisibilityProperty;
		public static readonly DependencyProperty MarkerAutomaticBehaviorProperty;
		public static readonly DependencyProperty MarkerBrushesProperty;
		public static readonly DependencyProperty MarkerFillModeProperty;
		public static readonly DependencyProperty MarkerFillOpacityProperty;
		public static readonly DependencyProperty MarkerMaxCountProperty;
		public static readonly DependencyProperty MarkerOutlineModeProperty;
		public static readonly DependencyProperty MarkerOutlinesProperty;
		public static readonly DependencyProperty MarkerThicknessProperty;
		public static readonly DependencyProperty MarkerTypesProperty;
		public static readonly DependencyProperty OutlineModeProperty;
		public static readonly DependencyProperty OutlinesProperty;
		public static readonly DependencyProperty PlotAreaMarginProperty;
		public static readonly DependencyProperty ResolutionProperty;
		public static readonly DependencyProperty SelectionBehaviorProperty;
		public static readonly DependencyProperty SelectionBrushProperty;
		public static readonly DependencyProperty SelectionDismissDelayMillisecondsProperty;
		public static readonly DependencyProperty SelectionModeProperty;
		public static readonly DependencyProperty SelectionTransitionDurationProperty;
		public static readonly DependencyProperty SeriesPlotAreaMarginHorizontalModeProperty;
		public static readonly DependencyProperty SeriesPlotAreaMarginVerticalModeProperty;
		public static readonly DependencyProperty SeriesValueLayerUseLegendProperty;
		public static readonly DependencyProperty ShouldAvoidAxisAnnotationCollisionsProperty;
		public static readonly DependencyProperty ShouldDisplayMockDataProperty;
		public static readonly DependencyProperty ShouldPanOnMaximumZoomProperty;
		public static readonly DependencyProperty ShouldSimulateHoverMoveCrosshairPointProperty;
		public static readonly DependencyProperty ShouldUseSkeletonStyleForMockDataProperty;
		public static readonly DependencyProperty SubtitleProperty;
		public static readonly DependencyProperty SubtitleAlignmentProperty;
		public static readonly DependencyProperty SubtitleFontFamilyProperty;
		public static readonly DependencyProperty SubtitleFontSizeProperty;
		public static readonly DependencyProperty SubtitleFontStretchProperty;
		public static readonly DependencyProperty SubtitleFontStyleProperty;
		public static readonly DependencyProperty SubtitleFontWeightProperty;
		public static readonly DependencyProperty SubtitleForegroundProperty;
		public static readonly DependencyProperty SubtitleMarginProperty;
		public static readonly DependencyProperty ThicknessProperty;
		public static readonly DependencyProperty TitleProperty;
		public static readonly DependencyProperty TitleAlignmentProperty;
		public static readonly DependencyProperty TitleFontFamilyProperty;
		public static readonly DependencyProperty TitleFontSizeProperty;
		public static readonly DependencyProperty TitleFontStretchProperty;
		public static readonly DependencyProperty TitleFontStyleProperty;
		public static readonly DependencyProperty TitleFontWeightProperty;
		public static readonly DependencyProperty TitleForegroundProperty;
		public static readonly DependencyProperty TitleMarginProperty;
		public static readonly DependencyProperty ToolTipsProperty;
		public static readonly DependencyProperty ToolTipStyleProperty;
		public static readonly DependencyProperty ToolTipTypeProperty;
		public static readonly DependencyProperty TransitionDurationProperty;
		public static readonly DependencyProperty TransitionEasingFunctionProperty;
		public static readonly DependencyProperty TransitionInDurationProperty;
		public static readonly DependencyProperty TransitionInEasingFunctionProperty;
		public static readonly DependencyProperty TransitionOutDurationProperty;
		public static readonly DependencyProperty TransitionOutEasingFunctionProperty;
		public static readonly DependencyProperty TrendLineBrushesProperty;
		public static readonly DependencyProperty TrendLineLayerUseLegendProperty;
		public static readonly DependencyProperty TrendLinePeriodProperty;
		public static readonly DependencyProperty TrendLineThicknessProperty;
		public static readonly DependencyProperty TrendLineTypeProperty;
		public static readonly DependencyProperty TrendLineTypesProperty;
		public static readonly DependencyProperty UnknownValuePlottingProperty;
		public static readonly DependencyProperty UseValueForAutoCalloutLabelsProperty;
		public static readonly DependencyProperty ValueLinesProperty;
		public static readonly DependencyProperty ValueLinesBrushesProperty;
		public static readonly DependencyProperty ValueLinesThicknessProperty;
		public static readonly DependencyProperty VerticalViewScrollbarCornerRadiusProperty;
		public static readonly DependencyProperty VerticalViewScrollbarFillProperty;
		public static readonly DependencyProperty VerticalViewScrollbarInsetProperty;
		public static readonly DependencyProperty VerticalViewScrollbarMaxOpacityProperty;
		public static readonly DependencyProperty VerticalViewScrollbarModeProperty;
		public static readonly DependencyProperty VerticalViewScrollbarOutlineProperty;
		public static readonly DependencyProperty VerticalViewScrollbarPositionProperty;
		public static readonly DependencyProperty VerticalViewScrollbarShouldAddAutoTrackInsetsProperty;
		public static readonly DependencyProperty VerticalViewScrollbarStrokeThicknessProperty;
		public static readonly DependencyProperty VerticalViewScrollbarTrackEndInsetProperty;
		public static readonly DependencyProperty VerticalViewScrollbarTrackStartInsetProperty;
		public static readonly DependencyProperty VerticalViewScrollbarWidthProperty;
		/// <summary>
		/// Viewport is the last read-only pair. Outside code can read it or bind to it one way, but
		/// only this class can write it, through the key.
		/// </summary>
		private static readonly DependencyPropertyKey ViewportPropertyKey;
		public static readonly DependencyProperty ViewportProperty;
		public static readonly DependencyProperty WindowRectProperty;
		public static readonly DependencyProperty WindowRectMinHeightProperty;
		public static readonly DependencyProperty WindowRectMinWidthProperty;
		public static readonly DependencyProperty WindowSizeMinHeightProperty;
		public static readonly DependencyProperty WindowSizeMinWidthProperty;

		/// <summary>
		/// Each delegate field holds the handlers attached for one kind of notification. A null
		/// field means no handler is attached. Combining with += or -= builds a new delegate
		/// instance rather than changing the old one, so a captured reference keeps a stable
		/// invocation list.
		/// </summary>
		private CalloutLabelUpdatingEventHandler _calloutLabelUpdating;
		private CalloutRenderStyleUpdatingEventHandler _calloutRenderStyleUpdating;
		private CalloutStyleUpdatingEventHandler _calloutStyleUpdating;
		private FilterStringErrorsParsingEventHandler _filterStringErrorsParsing;
		/// <summary>
		/// Focused and selected series items share the delegate type
		/// SeriesViewerSelectedSeriesItemsChangedEventHandler, so one handler method can be
		/// attached to both.
		/// </summary>
		private SeriesViewerSelectedSeriesItemsChangedEventHandler _focusedSeriesItemsChanged;
		/// <summary>
		/// The five plot-area pointer fields share DomainChartPlotAreaPointerEventHandler, so any
		/// handler with that signature fits down, enter, leave, move or up.
		/// </summary>
		private DomainChartPlotAreaPointerEventHandler _plotAreaPointerDown;
		private DomainChartPlotAreaPointerEventHandler _plotAreaPointerEnter;
		private DomainChartPlotAreaPointerEventHandler _plotAreaPointerLeave;
		private DomainChartPlotAreaPointerEventHandler _plotAreaPointerMove;
		private DomainChartPlotAreaPointerEventHandler _plotAreaPointerUp;
		/// <summary>
		/// Typed as PropertyChangedEventHandler, the delegate type of
		/// INotifyPropertyChanged.PropertyChanged, which this class declares it implements.
		/// </summary>
		private PropertyChangedEventHandler _propertyChanged;
		private SeriesViewerSelectedSeriesItemsChangedEventHandler _selectedSeriesItemsChanged;
		private ChartSeriesEventHandler _seriesAdded;
		/// <summary>
		/// Series click and the five series pointer fields below share
		/// DomainChartSeriesPointerEventHandler, separate from the plot-area pointer type above.
		/// </summary>
		private DomainChartSeriesPointerEventHandler _seriesClick;
		/// <summary>
		/// This field uses the same delegate type as the property-changed field, so its handlers
		/// receive a PropertyChangedEventArgs carrying a property name.
		/// </summary>
		private PropertyChangedEventHandler _seriesDataChanged;
		private DomainChartSeriesPointerEventHandler _seriesPointerDown;
		private DomainChartSeriesPointerEventHandler _seriesPointerEnter;
		private DomainChartSeriesPointerEventHandler _seriesPointerLeave;
		private DomainChartSeriesPointerEventHandler _seriesPointerMove;
		private DomainChartSeriesPointerEventHandler _seriesPointerUp;
		private ChartSeriesEventHandler _seriesRemoved;
		private UserAnnotationInformationRequestedEventHandler _userAnnotationInformationRequested;
		private UserAnnotationToolTipContentUpdatingEventHandler _userAnnotationToolTipContentUpdating;

		/// <summary>
		/// Must stay equal to the Name in the TemplatePart attribute on the class, which refers to
		/// this constant. A control template for this chart is expected to contain an element named
		/// DataChart of type XamDataChart. Because it is const, the value is compiled into every
		/// place that uses it.
		/// </summary>
		private const string DataChartElementName = "DataChart";
		
		#endregion Fields

		#region Constructor 

		/// <summary>
		/// Internal, and the class is abstract, so only derived types that can see internal members
		/// construct a chart, and each must pass its implementation. The base Control constructor
		/// has already run when this body starts. A null impl fails with a NullReferenceException
		/// at the ExternalObject assignment.
		/// </summary>
		internal XamDomainChart(DomainChart impl)
		{
			this._implementation = impl;
			// Gives the implementation a reference to this control. It is set before the
			// subscription below, so by the time any change notification is handled, the
			// implementation already points at its wrapper.
			this._implementation.ExternalObject = this;

			// The implementation is tested with an as-cast rather than being required to implement
			// INotifyPropertyChanged. When it does not implement the interface, the cast yields
			// null, no subscription is made, and the control receives no change notifications from
			// it.
			var inpc = this._implementation as System.ComponentModel.INotifyPropertyChanged;
			if (null != inpc)
			{
				// The handler delegate captures this control, so the implementation now holds a
				// reference back to the wrapper. Together with the field above, the two objects
				// reference each other.
				inpc.PropertyChanged += OnImplementation_PropertyChangedImpl;
			}
		}
		#endregion // Constructor

		#region Properties

		#region ActualBrushes

		/// <summary>
		/// Gets the <see cref="Synetors.BrushCollection"/> to use as alternatives to the Brushes collection.
		/// </summary>
		public Synetors.BrushCollection ActualBrushes
		{
			// Reads the effective value from the property system, which may come from a local
			// value, a style or the default, and casts it. Null passes through the cast, while a
			// stored object of another type throws InvalidCastException.
			get
			{
				return (Synetors.BrushCollection)this.GetValue(ActualBrushesProperty);
			}
			// The private setter writes through ActualBrushesPropertyKey. SetValue with the key is
			// the form WPF accepts for a read-only property, so callers outside the class can
			// observe the brushes in use but not change them.
			private set
			{
				this.SetValue(ActualBrushesPropertyKey, value);
			}
		}

		#endregion // ActualBrushes

		#region ActualHighlightedItemsSource

		/// <summary>
		/// Returns an object from the index of the selected item in this chart.
		/// </summary>
		[TSWidgetMemberNameAttribute("ActualHighlightedDataSource")]
		[KotlinWidgetMemberNameAttribute("actualHighlightedDataSource")]
        public object ActualHighlightedItemsSource
		{
			// The property type is object, so the cast changes nothing, and whatever is stored,
			// including null, comes back as is. Consumers must test the runtime type themselves.
			get
			{
				return (object)this.GetValue(ActualHighlightedItemsSourceProperty);
			}
			// Written only inside the class through its key. Bindings can only read this property,
			// because there is no public path that writes it.
			private set
			{
				this.SetValue(ActualHighlightedItemsSourcePropertyKey, value);
			}
		}

		#endregion // ActualHighlightedItemsSource

		#region ActualItemsSource

		/// <summary>
		/// Returns an object from the index of the selected item in this chart.
		/// </summary>
		[TSWidgetMemberNameAttribute("ActualDataSource")]
		[KotlinWidgetMemberNameAttribute("actualDataSource")]
        public object ActualItemsSource
		{
			// Like ActualHighlightedItemsSource, this returns an untyped object, so a caller that
			// wants to enumerate it must first check that it is a collection.
			get
			{
				return (object)this.GetValue(ActualItemsSourceProperty);
			}
			// Assigning through the private key still raises the normal dependency-property change
			// notification whenever the new value differs from the current one, so bindings on
			// ActualItemsSource refresh even though only this class writes it.
			private set
			{
				this.SetValue(ActualItemsSourcePropertyKey, value);
			}
		}

		#endregion // ActualItemsSource

		#region ActualOutlines

		/// <summary>
		/// Gets the <see cref="Synetors.BrushCollection"/> to use as alternatives to the Outlines collection.
		/// </summary>
		public Synetors.BrushCollection ActualOutlines
		{
			// Returns null when the effective value is null. Otherwise the stored object must be a
			// BrushCollection, or the cast throws.
			get
			{
				return (Synetors.BrushCollection)this.GetValue(ActualOutlinesProperty);
			}
			// A public setter on the ordinary identifier, so any caller can assign ActualOutlines.
			// A local value set here takes precedence over values supplied by a style.
			set
			{
				this.SetValue(ActualOutlinesProperty, value);
			}
		}

		#endregion // ActualOutlines

		#region AlignsGridLinesToPixels

		/// <summary>
		/// Gets or sets whether the gridlines should be aligned to pixels.
		/// </summary>
		/// <remarks>
		/// <para class="body">The AlignsGridLinesToPixels property sets whether the gridlines should be aligned to pixels.</para>
		/// </remarks>
		public bool AlignsGridLinesToPixels
		{
			// Unboxes the stored value to bool. A null effective value would throw
			// NullReferenceException on the unbox, and a non-bool value would throw
			// InvalidCastException.
			get
			{
				return (bool)this.GetValue(AlignsGridLinesToPixelsProperty);
			}
			// Each assignment boxes the bool before storing it. The value passes through any
			// coercion or validation the property's registration defines before it takes effect.
			set
			{
				this.SetValue(AlignsGridLinesToPixelsProperty, value);
			}
		}

		#endregion // AlignsGridLinesToPixels

		#region AnimateSeriesWhenAxisRangeChanges

		/// <summary>
		/// Gets or sets whether to animate the series when axis scales are changed.
		/// </summary>
		/// <remarks>
		/// <para class="body">The AnimateSeriesWhenAxisRangeChanges property enables animations to be used when changing axis ranges.</para>
		/// </remarks>
		public bool AnimateSeriesWhenAxisRangeChanges
		{
			// The value read may come from a style or from the property's default rather than from
			// an explicit assignment, so false does not by itself mean a caller turned animation
			// off.
			get
			{
				return (bool)this.GetValue(AnimateSeriesWhenAxisRangeChangesProperty);
			}
			// SetValue checks that it is called on the thread that owns the control and throws
			// InvalidOperationException otherwise. Code that toggles this from background work
			// must go through the dispatcher first.
			set
			{
				this.SetValue(AnimateSeriesWhenAxisRangeChangesProperty, value);
			}
		}

		#endregion // AnimateSeriesWhenAxisRangeChanges

		#region AreaFillOpacity

		/// <summary>
		/// Gets or sets the interior opacity of the series when rendering.
		/// </summary>
		public double AreaFillOpacity
		{
			// The cast unboxes to double. A boxed int stored in the property would not unbox to
			// double and would throw, so the stored value has to be an actual double.
			get
			{
				return (double)this.GetValue(AreaFillOpacityProperty);
			}
			// The wrapper itself does no range check. Values below 0, above 1, NaN or infinity
			// reach SetValue unchanged unless the registration rejects or coerces them. An int
			// argument such as 1 converts implicitly to 1.0 before boxing, so it is stored as a
			// double and reads back cleanly.
			set
			{
				this.SetValue(AreaFillOpacityProperty, value);
			}
		}

		#endregion // AreaFillOpacity

		#region AutoCalloutsVisible

		/// <summary>
		/// Gets or sets whether the default (auto-generated) callouts are visible.
		/// </summary>
		/// <remarks>
		/// <para class="body">The AutoCalloutsVisible property sets whether the default (auto-generated) callouts are visible.</para>
		/// </remarks>
		public bool AutoCalloutsVisible
		{
			// XAML loading and bindings resolve this property through AutoCalloutsVisibleProperty
			// directly, not through this getter. Any logic added here would therefore not run for
			// them.
			get
			{
				return (bool)this.GetValue(AutoCalloutsVisibleProperty);
			}
			// XAML and bindings also bypass this setter and call SetValue on the identifier
			// themselves. Keeping the setter to a single SetValue call makes both paths behave the
			// same way.
			set
			{
				this.SetValue(AutoCalloutsVisibleProperty, value);
			}
		}

		#endregion // AutoCalloutsVisible

		#region Brushes

		/// <summary>
		/// Gets or sets the <see cref="Synetors.BrushCollection"/> to use as alternatives to the colors provided by the palettes.
		/// </summary>
		public Synetors.BrushCollection Brushes
		{
			// The cast returns the same object that is stored in the property system. Adding or
			// removing brushes in that collection does not by itself reassign the property.
			get
			{
				return (Synetors.BrushCollection)this.GetValue(BrushesProperty);
			}
			// Only replacing the whole collection through this setter counts as a property change.
			// Assigning the instance that is already stored is treated by the property system as
			// no change, and no notification is raised.
			set
			{
				this.SetValue(BrushesProperty, value);
			}
		}

		#endregion // Brushes

		#region CalloutCollisionMode

		/// <summary>
		/// Gets or sets the collision mode to use for the auto-callouts in this chart.
		/// </summary>
		/// <remarks>
		/// <para class="body">The CalloutCollisionMode property sets the collision mode for the callouts in the chart.</para>
		/// </remarks>
		public CalloutCollisionMode CalloutCollisionMode
		{
			// Casts the stored value back to the CalloutCollisionMode enum. The unbox needs a
			// boxed value of a matching type and throws InvalidCastException otherwise.
			get
			{
				return (CalloutCollisionMode)this.GetValue(CalloutCollisionModeProperty);
			}
			// C# does not range-check enums, so a cast integer such as (CalloutCollisionMode)99 is
			// boxed and passed to SetValue as is. Only validation in the property's registration,
			// if it has any, could reject it.
			set
			{
				this.SetValue(CalloutCollisionModeProperty, value);
			}
		}

		#endregion // CalloutCollisionMode

		#region CalloutsAllowedPositions

		/// <summary>
		/// Gets or sets the allowed CalloutPlacementPositions to use for callouts in this chart.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The CalloutsAllowedPositions property sets the allowed CalloutPlacementPositions to use for callouts in this chart.
		/// </para>
		/// </remarks>
		[JsonAPITreatAsCollectionAttribute]
		public CalloutPlacementPositionsCollection CalloutsAllowedPositions
		{
			// Returns the stored collection object itself. It is null when the effective value is
			// null, so callers must check before enumerating.
			get
			{
				return (CalloutPlacementPositionsCollection)this.GetValue(CalloutsAllowedPositionsProperty);
			}
			// Assigns a new CalloutPlacementPositionsCollection. As with Brushes, only reassigning
			// the property goes through SetValue and its change notification; adding or removing
			// positions in the current collection does not.
			set
			{
				this.SetValue(CalloutsAllowedPositionsProperty, value);
			}
		}

		#endregion // CalloutsAllowedPositions

		#endregion // Properties
	}
    #endregion // XamDomainChart
}
