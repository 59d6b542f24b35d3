namespace Synetors.Controls.Charts
{
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using Synetors.Controls.Toolbar;
	using System.Windows.Markup;
	using System;
	using Synetors.Controls.Charts.Util;
	using System.Windows.Automation.Peers;
	using System.ComponentModel.Design.Serialization;
	using Synetors.Controls.DataSource;
	using Synetors.AutomationPeers;
	using System.Runtime.CompilerServices;
		/// <summary>
	/// Enables common domain chart functionality. 
	/// </summary>
	/// <seealso cref="XamDataChart"/> 
	[TemplatePart(Name = "DataChart", Type = typeof(XamDataChart))]
	public abstract partial class XamDomainChart : Control, INotifyPropertyChanged, IToolbarTarget, IWidgetExternalObject
	{
		/// <summary>
		/// Gets or sets the size of the series tool tip title text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double DataToolTipTitleTextFontSize
		{
			get
			{
				// The getter and setter only call GetValue and SetValue because WPF bindings,
				// styles and XAML write the dependency property directly and skip this wrapper.
				// Any extra logic placed here would not run in those cases. Change handling
				// belongs in the property metadata instead. The same rule applies to every wrapper
				// in this class.
				return (double)this.GetValue(DataToolTipTitleTextFontSizeProperty);
			}
			set
			{
				this.SetValue(DataToolTipTitleTextFontSizeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the font style of the series tool tip title text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="FontStyles"/>
		public FontStyle DataToolTipTitleTextFontStyle
		{
			get
			{
				// The unboxing cast needs the stored value to be exactly a FontStyle. A value of
				// any other type set through SetValue fails here with an InvalidCastException.
				return (FontStyle)this.GetValue(DataToolTipTitleTextFontStyleProperty);
			}
			set
			{
				this.SetValue(DataToolTipTitleTextFontStyleProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the font weight of series tool tip title text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="FontWeights"/>
		public FontWeight DataToolTipTitleTextFontWeight
		{
			get
			{
				return (FontWeight)this.GetValue(DataToolTipTitleTextFontWeightProperty);
			}
			set
			{
				this.SetValue(DataToolTipTitleTextFontWeightProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series tool tip title text margin.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Thickness"/>
		public Thickness DataToolTipTitleTextMargin
		{
			get
			{
				return (Thickness)this.GetValue(DataToolTipTitleTextMarginProperty);
			}
			set
			{
				this.SetValue(DataToolTipTitleTextMarginProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series tool tip units display mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="DataLegendUnitsMode"/>
		public DataLegendUnitsMode DataToolTipUnitsDisplayMode
		{
			get
			{
				return (DataLegendUnitsMode)this.GetValue(DataToolTipUnitsDisplayModeProperty);
			}
			set
			{
				this.SetValue(DataToolTipUnitsDisplayModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series tool tip units text.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string DataToolTipUnitsText
		{
			get
			{
				return (string)this.GetValue(DataToolTipUnitsTextProperty);
			}
			set
			{
				this.SetValue(DataToolTipUnitsTextProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series tool tip units text color applied to the series. 
		/// </summary>
		/// <seealso cref="XamDataChart"/> 
		/// <seealso cref="Brush"/>
		public Brush DataToolTipUnitsTextColor
		{
			get
			{
				return (Brush)this.GetValue(DataToolTipUnitsTextColorProperty);
			}
			set
			{
				this.SetValue(DataToolTipUnitsTextColorProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the font of the series tool tip units text. 
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="FontFamily"/>
		public FontFamily DataToolTipUnitsTextFontFamily
		{
			get
			{
				return (FontFamily)this.GetValue(DataToolTipUnitsTextFontFamilyProperty);
			}
			set
			{
				this.SetValue(DataToolTipUnitsTextFontFamilyProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the size of the series tool tip units text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double DataToolTipUnitsTextFontSize
		{
			get
			{
				return (double)this.GetValue(DataToolTipUnitsTextFontSizeProperty);
			}
			set
			{
				this.SetValue(DataToolTipUnitsTextFontSizeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the font style of the series tool tip units text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="FontStyles"/>
		public FontStyle DataToolTipUnitsTextFontStyle
		{
			get
			{
				return (FontStyle)this.GetValue(DataToolTipUnitsTextFontStyleProperty);
			}
			set
			{
				this.SetValue(DataToolTipUnitsTextFontStyleProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the font weight of series tool tip units text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="FontWeights"/>
		public FontWeight DataToolTipUnitsTextFontWeight
		{
			get
			{
				return (FontWeight)this.GetValue(DataToolTipUnitsTextFontWeightProperty);
			}
			set
			{
				this.SetValue(DataToolTipUnitsTextFontWeightProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series tool tip units text margin.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Thickness"/>
		public Thickness DataToolTipUnitsTextMargin
		{
			get
			{
				return (Thickness)this.GetValue(DataToolTipUnitsTextMarginProperty);
			}
			set
			{
				this.SetValue(DataToolTipUnitsTextMarginProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value indicating the series tool tip value abbreviation formatting mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="DataAbbreviationMode"/>
		public DataAbbreviationMode DataToolTipValueFormatAbbreviation
		{
			get
			{
				return (DataAbbreviationMode)this.GetValue(DataToolTipValueFormatAbbreviationProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueFormatAbbreviationProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value indicating the series tool tip value culture formatting code.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string DataToolTipValueFormatCulture
		{
			get
			{
				return (string)this.GetValue(DataToolTipValueFormatCultureProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueFormatCultureProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value indicating the maximum number of fraction digits for series tool tip value formatting.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public int DataToolTipValueFormatMaxFractions
		{
			get
			{
				// Unboxing needs a boxed int. The property's registered type keeps SetValue from
				// storing a long or a double, so this cast holds.
				return (int)this.GetValue(DataToolTipValueFormatMaxFractionsProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueFormatMaxFractionsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value indicating the minimum number of fraction digits for series tool tip value formatting.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public int DataToolTipValueFormatMinFractions
		{
			get
			{
				return (int)this.GetValue(DataToolTipValueFormatMinFractionsProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueFormatMinFractionsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series tool tip value display mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="DataLegendValueMode"/>
		public DataLegendValueMode DataToolTipValueFormatMode
		{
			get
			{
				return (DataLegendValueMode)this.GetValue(DataToolTipValueFormatModeProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueFormatModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value indicating the format specifiers for series tool tip formatting.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		[JsonAPITreatAsCollection("FormatSpecifier")]
		public object [] DataToolTipValueFormatSpecifiers
		{
			get
			{
				// The stored array is returned itself, not a copy. Changing an element in place
				// raises no property change, because the property value is still the same
				// reference. Assign a new array to get the change picked up.
				return (object [])this.GetValue(DataToolTipValueFormatSpecifiersProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueFormatSpecifiersProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value indicating the value formatting string for series tool tips.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string DataToolTipValueFormatString
		{
			get
			{
				return (string)this.GetValue(DataToolTipValueFormatStringProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueFormatStringProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value indicating whether to use grouping for series tool tip value formatting.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool DataToolTipValueFormatUseGrouping
		{
			get
			{
				return (bool)this.GetValue(DataToolTipValueFormatUseGroupingProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueFormatUseGroupingProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the size of the margin around the series tool tip value row.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Thickness"/>
		public Thickness DataToolTipValueRowMargin
		{
			get
			{
				return (Thickness)this.GetValue(DataToolTipValueRowMarginProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueRowMarginProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value that indicates whether to display series tool tip value row.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool DataToolTipValueRowVisible
		{
			get
			{
				return (bool)this.GetValue(DataToolTipValueRowVisibleProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueRowVisibleProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series tool tip value text color applied to the series. 
		/// </summary>
		/// <seealso cref="XamDataChart"/> 
		/// <seealso cref="Brush"/>
		public Brush DataToolTipValueTextColor
		{
			get
			{
				return (Brush)this.GetValue(DataToolTipValueTextColorProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueTextColorProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the font of the series tool tip value text. 
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="FontFamily"/>
		public FontFamily DataToolTipValueTextFontFamily
		{
			get
			{
				return (FontFamily)this.GetValue(DataToolTipValueTextFontFamilyProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueTextFontFamilyProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the size of the series tool tip value text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double DataToolTipValueTextFontSize
		{
			get
			{
				return (double)this.GetValue(DataToolTipValueTextFontSizeProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueTextFontSizeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the font style of the series tool tip value text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="FontStyles"/>
		public FontStyle DataToolTipValueTextFontStyle
		{
			get
			{
				return (FontStyle)this.GetValue(DataToolTipValueTextFontStyleProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueTextFontStyleProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the font weight of series tool tip value text font.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="FontWeights"/>
		public FontWeight DataToolTipValueTextFontWeight
		{
			get
			{
				return (FontWeight)this.GetValue(DataToolTipValueTextFontWeightProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueTextFontWeightProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series tool tip value text margin.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Thickness"/>
		public Thickness DataToolTipValueTextMargin
		{
			get
			{
				return (Thickness)this.GetValue(DataToolTipValueTextMarginProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueTextMarginProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value that indicates whether to use the series colors in series tool tip value text.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool DataToolTipValueTextUseSeriesColors
		{
			get
			{
				return (bool)this.GetValue(DataToolTipValueTextUseSeriesColorsProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueTextUseSeriesColorsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value that indicates string to display when data is missing.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string DataToolTipValueTextWhenMissingData
		{
			get
			{
				return (string)this.GetValue(DataToolTipValueTextWhenMissingDataProperty);
			}
			set
			{
				this.SetValue(DataToolTipValueTextWhenMissingDataProperty, value);
			}
		}
		/// <summary>
		/// Gets the type of domain.
		/// </summary>
		/// <value>The type of the domain.</value>
		/// <seealso cref="DomainType"/>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="XamDomainChart"/>
		public DomainType DomainType
		{
			get
			{
				return (DomainType)this.GetValue(DomainTypeProperty);
			}
			// A read-only dependency property can only be written through its key. Calling
			// SetValue with DomainTypeProperty throws InvalidOperationException, so the private
			// setter has to use DomainTypePropertyKey.
			private set
			{
				this.SetValue(DomainTypePropertyKey, value);
			}
		}
		/// <summary>
		/// Gets or sets a string array containing a list of property names to exclude.
		/// </summary>
		[TypeConverter(typeof(StringArrayConverter))]
		public string [] ExcludedProperties
		{
			get
			{
				// The stored array comes back by reference, as with the other array properties.
				// Edits to its elements go unnoticed until a new array is assigned.
				return (string [])this.GetValue(ExcludedPropertiesProperty);
			}
			set
			{
				this.SetValue(ExcludedPropertiesProperty, value);
			}
		}
		/// <summary>
		/// Gets the filter expressions applied to the chart's data.
		/// </summary>
		/// <value>The filter expressions.</value>
		/// <seealso cref="FilterExpressionCollection"/>
		[JsonAPITreatAsCollection()]
		public FilterExpressionCollection FilterExpressions
		{
			// There is no setter. The collection is owned by Implementation and lives as long as
			// it does, so callers add and remove expressions in place rather than replacing it.
			get
			{
				// This dereferences Implementation without a check. It throws
				// NullReferenceException if _implementation has not been assigned yet, so call it
				// only after the implementation exists.
				return Implementation.FilterExpressions;
			}
		}
		/// <summary>
		/// Gets or sets the background color of final value annotations.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public Brush FinalValueAnnotationsBackground
		{
			get
			{
				return (Brush)this.GetValue(FinalValueAnnotationsBackgroundProperty);
			}
			set
			{
				this.SetValue(FinalValueAnnotationsBackgroundProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the number of fractional digits to display in final value annotations.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public int FinalValueAnnotationsPrecision
		{
			get
			{
				return (int)this.GetValue(FinalValueAnnotationsPrecisionProperty);
			}
			set
			{
				this.SetValue(FinalValueAnnotationsPrecisionProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the text color of final value annotations.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public Brush FinalValueAnnotationsTextColor
		{
			get
			{
				return (Brush)this.GetValue(FinalValueAnnotationsTextColorProperty);
			}
			set
			{
				this.SetValue(FinalValueAnnotationsTextColorProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the visibility of the final value annotations.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool FinalValueAnnotationsVisible
		{
			get
			{
				return (bool)this.GetValue(FinalValueAnnotationsVisibleProperty);
			}
			set
			{
				this.SetValue(FinalValueAnnotationsVisibleProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the brush to use as a focus color over the series element.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public Brush FocusBrush
		{
			get
			{
				return (Brush)this.GetValue(FocusBrushProperty);
			}
			set
			{
				this.SetValue(FocusBrushProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the amount of time in milliseconds before the focused series are allowed to dismiss after pointer exits them.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public int FocusDismissDelayMilliseconds
		{
			get
			{
				return (int)this.GetValue(FocusDismissDelayMillisecondsProperty);
			}
			set
			{
				this.SetValue(FocusDismissDelayMillisecondsProperty, value);
			}
		}
		/// <summary>
		/// Gets the current selection of data items focused in the chart. 
		/// </summary>
		/// <value>The focused series items.</value>
		/// <seealso cref="ChartSelectedItemCollection"/>
		/// <seealso cref="XamDataChart"/>
		[JsonAPITreatAsCollection()]
		public ChartSelectedItemCollection FocusedSeriesItems
		{
			get
			{
				// This is a live collection owned by Implementation, not a snapshot. Items added
				// or removed later show up through this same reference.
				return Implementation.FocusedSeriesItems;
			}
		}
		/// <summary>
		/// Gets or sets the focus mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public SeriesSelectionMode FocusMode
		{
			get
			{
				return (SeriesSelectionMode)this.GetValue(FocusModeProperty);
			}
			set
			{
				this.SetValue(FocusModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the duration of the focus transition.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public TimeSpan FocusTransitionDuration
		{
			get
			{
				return (TimeSpan)this.GetValue(FocusTransitionDurationProperty);
			}
			set
			{
				this.SetValue(FocusTransitionDurationProperty, value);
			}
		}
		/// <summary>
		/// Gets the group descriptions applied to the chart's data.
		/// </summary>
		/// <value>The group descriptions.</value>
		/// <seealso cref="ChartSortDescriptionCollection"/>
		[JsonAPITreatAsCollection()]
		public ChartSortDescriptionCollection GroupDescriptions
		{
			get
			{
				// Group descriptions use the same collection type as sort descriptions. Each entry
				// is read as a grouping key with a sort direction.
				return Implementation.GroupDescriptions;
			}
		}
		/// <summary>
		/// Gets the group sort descriptions applied to the chart's data.
		/// </summary>
		/// <value>The group sort descriptions.</value>
		/// <seealso cref="ChartSortDescriptionCollection"/>
		[JsonAPITreatAsCollection()]
		public ChartSortDescriptionCollection GroupSortDescriptions
		{
			get
			{
				// This is forwarded from Implementation like the other description collections. It
				// needs the implementation to exist before it is first read.
				return Implementation.GroupSortDescriptions;
			}
		}
		/// <summary>
		/// Gets or sets the text representation of the group sorts applied to the chart.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string GroupSorts
		{
			get
			{
				return (string)this.GetValue(GroupSortsProperty);
			}
			set
			{
				this.SetValue(GroupSortsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets an external object that provides highlighted item(s).
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		[KotlinWidgetMemberName("highlightedDataSource")]
		[JsonAPITreatAsRef]
		[JsonAPIRefAlternate("BaseDataSource")]
		[TSWidgetMemberName("highlightedDataSource")]
		public object HighlightedItemsSource
		{
			get
			{
				// The cast to object is a no-op, so any value stored in the property is returned
				// as is, null included.
				return (object)this.GetValue(HighlightedItemsSourceProperty);
			}
			set
			{
				this.SetValue(HighlightedItemsSourceProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the value that indicates whether highlighted legend item should be displayed in an independent place.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Visibility"/>
		public Visibility HighlightedLegendItemVisibility
		{
			get
			{
				return (Visibility)this.GetValue(HighlightedLegendItemVisibilityProperty);
			}
			set
			{
				this.SetValue(HighlightedLegendItemVisibilityProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a <see cref="SeriesHighlightedValuesDisplayMode"/> value that determines how highlighted values are displayed.
		/// </summary>
		/// <seealso cref="SeriesHighlightedValuesDisplayMode"/>
		public SeriesHighlightedValuesDisplayMode HighlightedValuesDisplayMode
		{
			get
			{
				return (SeriesHighlightedValuesDisplayMode)this.GetValue(HighlightedValuesDisplayModeProperty);
			}
			set
			{
				this.SetValue(HighlightedValuesDisplayModeProperty, value);
			}
		}
		/// <summary>
		/// Gets the filter expressions applied to the highlighted data.
		/// </summary>
		/// <value>The highlight filter expressions.</value>
		/// <seealso cref="FilterExpressionCollection"/>
		[JsonAPITreatAsCollection()]
		public FilterExpressionCollection HighlightFilterExpressions
		{
			get
			{
				return Implementation.HighlightFilterExpressions;
			}
		}
		/// <summary>
		/// Gets or sets the value indicating how series highlighting feature should work.   This property has effect only if IsSeriesHighlightingEnabled is set to true.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public SeriesHighlightingBehavior HighlightingBehavior
		{
			get
			{
				return (SeriesHighlightingBehavior)this.GetValue(HighlightingBehaviorProperty);
			}
			set
			{
				this.SetValue(HighlightingBehaviorProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the amount of time in milliseconds before the highlighted series are allowed to dismiss after pointer exits them.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public int HighlightingDismissDelayMilliseconds
		{
			get
			{
				return (int)this.GetValue(HighlightingDismissDelayMillisecondsProperty);
			}
			set
			{
				this.SetValue(HighlightingDismissDelayMillisecondsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the highlightingFadeOpacity property for the XamDataChart.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double HighlightingFadeOpacity
		{
			get
			{
				return (double)this.GetValue(HighlightingFadeOpacityProperty);
			}
			set
			{
				this.SetValue(HighlightingFadeOpacityProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the highlighting mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public SeriesHighlightingMode HighlightingMode
		{
			get
			{
				return (SeriesHighlightingMode)this.GetValue(HighlightingModeProperty);
			}
			set
			{
				this.SetValue(HighlightingModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the duration of the highlighting transition.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public TimeSpan HighlightingTransitionDuration
		{
			get
			{
				return (TimeSpan)this.GetValue(HighlightingTransitionDurationProperty);
			}
			set
			{
				this.SetValue(HighlightingTransitionDurationProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the radius applied to rounded corners of the horizontal viewer scrollbar.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double HorizontalViewScrollbarCornerRadius
		{
			get
			{
				return (double)this.GetValue(HorizontalViewScrollbarCornerRadiusProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarCornerRadiusProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the brush used to paint the fill for the bar in the horizontal scrollbar.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Brush"/>
		public Brush HorizontalViewScrollbarFill
		{
			get
			{
				return (Brush)this.GetValue(HorizontalViewScrollbarFillProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarFillProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the height of the horizontal scrollbar.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double HorizontalViewScrollbarHeight
		{
			get
			{
				return (double)this.GetValue(HorizontalViewScrollbarHeightProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarHeightProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the inset applied to the horizontal scrollbar which effectively sets the offset of the chart plot area margin.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double HorizontalViewScrollbarInset
		{
			get
			{
				return (double)this.GetValue(HorizontalViewScrollbarInsetProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarInsetProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the maximum opacity that should be applies to the horizontal view scrollbar.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double HorizontalViewScrollbarMaxOpacity
		{
			get
			{
				return (double)this.GetValue(HorizontalViewScrollbarMaxOpacityProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarMaxOpacityProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the horizontal scrollbar mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public SeriesViewerScrollbarMode HorizontalViewScrollbarMode
		{
			get
			{
				return (SeriesViewerScrollbarMode)this.GetValue(HorizontalViewScrollbarModeProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the brush used to paint the outline stroke for the bar in the horizontal scrollbar.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Brush"/>
		public Brush HorizontalViewScrollbarOutline
		{
			get
			{
				return (Brush)this.GetValue(HorizontalViewScrollbarOutlineProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarOutlineProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the horizontal scrollbar position.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public SeriesViewerHorizontalScrollbarPosition HorizontalViewScrollbarPosition
		{
			get
			{
				return (SeriesViewerHorizontalScrollbarPosition)this.GetValue(HorizontalViewScrollbarPositionProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarPositionProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets true to add initial track insets to be in sync with view window.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool HorizontalViewScrollbarShouldAddAutoTrackInsets
		{
			get
			{
				return (bool)this.GetValue(HorizontalViewScrollbarShouldAddAutoTrackInsetsProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarShouldAddAutoTrackInsetsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the thickness of paths produced by the horizontal scrollbar.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double HorizontalViewScrollbarStrokeThickness
		{
			get
			{
				return (double)this.GetValue(HorizontalViewScrollbarStrokeThicknessProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarStrokeThicknessProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the inset applied to the end of the scrollbar track.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double HorizontalViewScrollbarTrackEndInset
		{
			get
			{
				return (double)this.GetValue(HorizontalViewScrollbarTrackEndInsetProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarTrackEndInsetProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the inset applied to the start of the scrollbar track.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double HorizontalViewScrollbarTrackStartInset
		{
			get
			{
				return (double)this.GetValue(HorizontalViewScrollbarTrackStartInsetProperty);
			}
			set
			{
				this.SetValue(HorizontalViewScrollbarTrackStartInsetProperty, value);
			}
		}
		/// <summary>
		/// Every collection getter in this class forwards through this property. It returns the
		/// field as is, with no lazy creation or null check. Code that runs before the field is
		/// assigned must not touch those getters.
		/// </summary>
		internal DomainChart Implementation
		{
			get
			{
				return this._implementation;
			}
		}
		/// <summary>
		/// Gets or sets a string array containing a list of property names to include.
		/// </summary>
		[TypeConverter(typeof(StringArrayConverter))]
		public string [] IncludedProperties
		{
			get
			{
				return (string [])this.GetValue(IncludedPropertiesProperty);
			}
			set
			{
				this.SetValue(IncludedPropertiesProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the initial filter applied to an external data source.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string InitialFilter
		{
			get
			{
				return (string)this.GetValue(InitialFilterProperty);
			}
			set
			{
				this.SetValue(InitialFilterProperty, value);
			}
		}
		/// <summary>
		/// Gets the initial filter expressions applied to the chart's data.
		/// </summary>
		/// <value>The initial filter expressions.</value>
		/// <seealso cref="FilterExpressionCollection"/>
		[JsonAPITreatAsCollection()]
		public FilterExpressionCollection InitialFilterExpressions
		{
			get
			{
				// Initial filter expressions are held apart from FilterExpressions on
				// Implementation. These are separate collections, so editing one does not change
				// the other.
				return Implementation.InitialFilterExpressions;
			}
		}
		/// <summary>
		/// Gets the initial group descriptions applied to the chart's data.
		/// </summary>
		/// <value>The initial group descriptions.</value>
		/// <seealso cref="ChartSortDescriptionCollection"/>
		[JsonAPITreatAsCollection()]
		public ChartSortDescriptionCollection InitialGroupDescriptions
		{
			get
			{
				return Implementation.InitialGroupDescriptions;
			}
		}
		/// <summary>
		/// Gets or sets the groups to initially apply to to the chart.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string InitialGroups
		{
			get
			{
				return (string)this.GetValue(InitialGroupsProperty);
			}
			set
			{
				this.SetValue(InitialGroupsProperty, value);
			}
		}
		/// <summary>
		/// Gets the initial group sort descriptions applied to the chart's data.
		/// </summary>
		/// <value>The initial group sort descriptions.</value>
		/// <seealso cref="ChartSortDescriptionCollection"/>
		[JsonAPITreatAsCollection()]
		public ChartSortDescriptionCollection InitialGroupSortDescriptions
		{
			get
			{
				return Implementation.InitialGroupSortDescriptions;
			}
		}
		/// <summary>
		/// Gets or sets the initial filter applied to an external data source of highlighted items.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string InitialHighlightFilter
		{
			get
			{
				return (string)this.GetValue(InitialHighlightFilterProperty);
			}
			set
			{
				this.SetValue(InitialHighlightFilterProperty, value);
			}
		}
		/// <summary>
		/// Gets the initial filter expressions applied to the highlighted data.
		/// </summary>
		/// <value>The initial highlight filter expressions.</value>
		/// <seealso cref="FilterExpressionCollection"/>
		[JsonAPITreatAsCollection()]
		public FilterExpressionCollection InitialHighlightFilterExpressions
		{
			get
			{
				return Implementation.InitialHighlightFilterExpressions;
			}
		}
		/// <summary>
		/// Gets the initial sort descriptions applied to the chart's data.
		/// </summary>
		/// <value>The initial sort descriptions.</value>
		/// <seealso cref="ChartSortDescriptionCollection"/>
		[JsonAPITreatAsCollection()]
		public ChartSortDescriptionCollection InitialSortDescriptions
		{
			get
			{
				return Implementation.InitialSortDescriptions;
			}
		}
		/// <summary>
		/// Gets or sets the initial chart sort description to apply to the chart.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string InitialSorts
		{
			get
			{
				return (string)this.GetValue(InitialSortsProperty);
			}
			set
			{
				this.SetValue(InitialSortsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the summaries to initially apply to the chart.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string InitialSummaries
		{
			get
			{
				return (string)this.GetValue(InitialSummariesProperty);
			}
			set
			{
				this.SetValue(InitialSummariesProperty, value);
			}
		}
		/// <summary>
		/// Gets the initial summary descriptions applied to the chart's data.
		/// </summary>
		/// <value>The initial summary descriptions.</value>
		[JsonAPITreatAsCollection()]
		public ChartSummaryDescriptionCollection InitialSummaryDescriptions
		{
			get
			{
				// Summary descriptions have their own collection type, unlike groups and sorts,
				// which share the sort description collection type.
				return Implementation.InitialSummaryDescriptions;
			}
		}
		/// <summary>
		/// Gets or sets the invalidate actions.
		/// </summary>
		/// <value>The invalidate actions.</value>
		/// <seealso cref="XamDataChart"/>
		public Action InvalidateActions
		{
			get
			{
				// A delegate is stored as the property value. Assigning a new delegate replaces
				// the old one; it is not combined with it. Use += on a local copy and assign the
				// result if both should run.
				return (Action)this.GetValue(InvalidateActionsProperty);
			}
			set
			{
				this.SetValue(InvalidateActionsProperty, value);
			}
		}
		/// <summary>
		/// Gets a value indicating whether the chart is detached.
		/// </summary>
		/// <value><c>true</c> if this Control is detached; otherwise, <c>false</c>.</value>
		/// <seealso cref="XamDataChart"/>
		public bool IsDetached
		{
			get
			{
				return (bool)this.GetValue(IsDetachedProperty);
			}
			// Read-only dependency property: the write must go through IsDetachedPropertyKey, or
			// SetValue throws.
			private set
			{
				this.SetValue(IsDetachedPropertyKey, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether horizontal zooming is enabled.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool IsHorizontalZoomEnabled
		{
			get
			{
				return (bool)this.GetValue(IsHorizontalZoomEnabledProperty);
			}
			set
			{
				this.SetValue(IsHorizontalZoomEnabledProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether series highlighting is enabled.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool IsSeriesHighlightingEnabled
		{
			get
			{
				return (bool)this.GetValue(IsSeriesHighlightingEnabledProperty);
			}
			set
			{
				this.SetValue(IsSeriesHighlightingEnabledProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether user annotations are enabled.
		/// </summary>
		public bool IsUserAnnotationsEnabled
		{
			get
			{
				return (bool)this.GetValue(IsUserAnnotationsEnabledProperty);
			}
			set
			{
				this.SetValue(IsUserAnnotationsEnabledProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether vertical zooming is enabled.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool IsVerticalZoomEnabled
		{
			get
			{
				return (bool)this.GetValue(IsVerticalZoomEnabledProperty);
			}
			set
			{
				this.SetValue(IsVerticalZoomEnabledProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets an external object that provides the item(s) to display in the chart.
		/// </summary>
		/// <value>The items source.</value>
		/// <seealso cref="XamDataChart"/>
		[KotlinWidgetMemberName("dataSource")]
		[JsonAPITreatAsRef]
		[JsonAPIRefAlternate("BaseDataSource")]
		[TSWidgetMemberName("DataSource")]
		public object ItemsSource
		{
			get
			{
				// The value is typed as object so that lists, views and data source objects can
				// all be accepted. The cast does not check the value's shape.
				return (object)this.GetValue(ItemsSourceProperty);
			}
			set
			{
				this.SetValue(ItemsSourceProperty, value);
			}
		}
       /// <summary>
       /// This is an explicit interface implementation, so it is reachable only through an
       /// IWidgetExternalObject reference. It exposes the inner implementation, not this control.
       /// </summary>
       object IWidgetExternalObject.InternalObject
       {
           // This returns the same instance as Implementation, and is null under the same
           // conditions.
           get { return Implementation; }
       }
       /// <summary>
		/// Gets or sets a legend that handles content for main chart legend.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Legend"/>
		[JsonAPITreatAsRef]
		public LegendBase Legend
		{
			get
			{
				return (LegendBase)this.GetValue(LegendProperty);
			}
			set
			{
				this.SetValue(LegendProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a highlighting type of main chart legend.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="LegendHighlightingMode"/>
		public LegendHighlightingMode LegendHighlightingMode
		{
			get
			{
				return (LegendHighlightingMode)this.GetValue(LegendHighlightingModeProperty);
			}
			set
			{
				this.SetValue(LegendHighlightingModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the usage type of visual element for representing series in main chart legends.
		/// </summary>
		/// <seealso cref="LegendItemBadgeMode"/>
		public LegendItemBadgeMode LegendItemBadgeMode
		{
			get
			{
				return (LegendItemBadgeMode)this.GetValue(LegendItemBadgeModeProperty);
			}
			set
			{
				this.SetValue(LegendItemBadgeModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a shape of badges for main chart legend.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="LegendItemBadgeShape"/>
		public LegendItemBadgeShape LegendItemBadgeShape
		{
			get
			{
				return (LegendItemBadgeShape)this.GetValue(LegendItemBadgeShapeProperty);
			}
			set
			{
				this.SetValue(LegendItemBadgeShapeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value that indicates whether legend items are displayed in a chart.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Visibility"/>
		public Visibility LegendItemVisibility
		{
			get
			{
				return (Visibility)this.GetValue(LegendItemVisibilityProperty);
			}
			set
			{
				this.SetValue(LegendItemVisibilityProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the XamDataChart will automatically decide to show markers based on amount of data and layout size.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public MarkerAutomaticBehavior MarkerAutomaticBehavior
		{
			get
			{
				return (MarkerAutomaticBehavior)this.GetValue(MarkerAutomaticBehaviorProperty);
			}
			set
			{
				this.SetValue(MarkerAutomaticBehaviorProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a list of Brush objects used to fill the markers of each series.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Brush"/>
		public Synetors.BrushCollection MarkerBrushes
		{
			get
			{
				// BrushCollection is a reference value. Adding or removing brushes in place does
				// not count as a property change, because the property keeps the same reference.
				return (Synetors.BrushCollection)this.GetValue(MarkerBrushesProperty);
			}
			set
			{
				this.SetValue(MarkerBrushesProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating how the markers of the series should be filled with color.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public MarkerFillMode MarkerFillMode
		{
			get
			{
				return (MarkerFillMode)this.GetValue(MarkerFillModeProperty);
			}
			set
			{
				this.SetValue(MarkerFillModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the opacity value for markers fill.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double MarkerFillOpacity
		{
			get
			{
				return (double)this.GetValue(MarkerFillOpacityProperty);
			}
			set
			{
				this.SetValue(MarkerFillOpacityProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the maximum number of markers displayed.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public int MarkerMaxCount
		{
			get
			{
				return (int)this.GetValue(MarkerMaxCountProperty);
			}
			set
			{
				this.SetValue(MarkerMaxCountProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating how the markers of the series should be outlined with color.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public MarkerOutlineMode MarkerOutlineMode
		{
			get
			{
				return (MarkerOutlineMode)this.GetValue(MarkerOutlineModeProperty);
			}
			set
			{
				this.SetValue(MarkerOutlineModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a list of Brush objects used to outline the markers of each series.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Brush"/>
		public Synetors.BrushCollection MarkerOutlines
		{
			get
			{
				return (Synetors.BrushCollection)this.GetValue(MarkerOutlinesProperty);
			}
			set
			{
				this.SetValue(MarkerOutlinesProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the marker thickness.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double MarkerThickness
		{
			get
			{
				return (double)this.GetValue(MarkerThicknessProperty);
			}
			set
			{
				this.SetValue(MarkerThicknessProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a list of marker types for each series.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="MarkerTypes"/>
		/// <seealso cref="MarkerType"/>
		[JsonAPITreatAsCollection()]
		public MarkerTypeCollection MarkerTypes
		{
			get
			{
				// Same rule as the brush collections: edits made in place to the stored collection
				// do not go through SetValue.
				return (MarkerTypeCollection)this.GetValue(MarkerTypesProperty);
			}
			set
			{
				this.SetValue(MarkerTypesProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating how the series should be outlined with color.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="OutlineMode"/>
		public SeriesOutlineMode OutlineMode
		{
			get
			{
				return (SeriesOutlineMode)this.GetValue(OutlineModeProperty);
			}
			set
			{
				this.SetValue(OutlineModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a list of Brush objects for the outlines of the series.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Brush"/>
		public Synetors.BrushCollection Outlines
		{
			get
			{
				return (Synetors.BrushCollection)this.GetValue(OutlinesProperty);
			}
			set
			{
				this.SetValue(OutlinesProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the margin surrounding the plot area.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="Thickness"/>
		public Thickness PlotAreaMargin
		{
			get
			{
				return (Thickness)this.GetValue(PlotAreaMarginProperty);
			}
			set
			{
				this.SetValue(PlotAreaMarginProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the resolution.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public double Resolution
		{
			get
			{
				return (double)this.GetValue(ResolutionProperty);
			}
			set
			{
				this.SetValue(ResolutionProperty, value);
			}
		}
		/// <summary>
		/// Gets the current selection of data items selected in the chart.
		/// </summary>
		/// <value>The selected series items.</value>
		/// <seealso cref="ChartSelectedItemCollection"/>
		/// <seealso cref="XamDataChart"/>
		[JsonAPITreatAsCollection()]
		public ChartSelectedItemCollection SelectedSeriesItems
		{
			get
			{
				// This is a live collection owned by Implementation, separate from
				// FocusedSeriesItems. One item can appear in both.
				return Implementation.SelectedSeriesItems;
			}
		}
		/// <summary>
		/// Gets or sets the selectionBehavior property for the XamDataChart.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public SeriesSelectionBehavior SelectionBehavior
		{
			get
			{
				return (SeriesSelectionBehavior)this.GetValue(SelectionBehaviorProperty);
			}
			set
			{
				this.SetValue(SelectionBehaviorProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the brush to use as a selection color over the series element.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public Brush SelectionBrush
		{
			get
			{
				return (Brush)this.GetValue(SelectionBrushProperty);
			}
			set
			{
				this.SetValue(SelectionBrushProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the amount of time in milliseconds before the selected series are allowed to dismiss after pointer exits them.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public int SelectionDismissDelayMilliseconds
		{
			get
			{
				return (int)this.GetValue(SelectionDismissDelayMillisecondsProperty);
			}
			set
			{
				this.SetValue(SelectionDismissDelayMillisecondsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the selection mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public SeriesSelectionMode SelectionMode
		{
			get
			{
				return (SeriesSelectionMode)this.GetValue(SelectionModeProperty);
			}
			set
			{
				this.SetValue(SelectionModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the duration of the selection transition.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public TimeSpan SelectionTransitionDuration
		{
			get
			{
				return (TimeSpan)this.GetValue(SelectionTransitionDurationProperty);
			}
			set
			{
				this.SetValue(SelectionTransitionDurationProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series viewer's horizontal plot area margin mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="SeriesPlotAreaMarginHorizontalMode"/>
		public SeriesPlotAreaMarginHorizontalMode SeriesPlotAreaMarginHorizontalMode
		{
			get
			{
				return (SeriesPlotAreaMarginHorizontalMode)this.GetValue(SeriesPlotAreaMarginHorizontalModeProperty);
			}
			set
			{
				this.SetValue(SeriesPlotAreaMarginHorizontalModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets the series viewer's vertical plot area margin mode.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="SeriesPlotAreaMarginVerticalMode"/>
		public SeriesPlotAreaMarginVerticalMode SeriesPlotAreaMarginVerticalMode
		{
			get
			{
				return (SeriesPlotAreaMarginVerticalMode)this.GetValue(SeriesPlotAreaMarginVerticalModeProperty);
			}
			set
			{
				this.SetValue(SeriesPlotAreaMarginVerticalModeProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the series value layer uses the legend. 
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		/// <seealso cref="SeriesValueLayerUseLegend"/>
		public bool SeriesValueLayerUseLegend
		{
			get
			{
				return (bool)this.GetValue(SeriesValueLayerUseLegendProperty);
			}
			set
			{
				this.SetValue(SeriesValueLayerUseLegendProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether axis annotations should avoid colliding with each other.
		/// </summary>
		public bool ShouldAvoidAxisAnnotationCollisions
		{
			get
			{
				return (bool)this.GetValue(ShouldAvoidAxisAnnotationCollisionsProperty);
			}
			set
			{
				this.SetValue(ShouldAvoidAxisAnnotationCollisionsProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the mock data should be displayed.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool ShouldDisplayMockData
		{
			get
			{
				return (bool)this.GetValue(ShouldDisplayMockDataProperty);
			}
			set
			{
				this.SetValue(ShouldDisplayMockDataProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether to pan the chart after maximum zoom level has been reached.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool ShouldPanOnMaximumZoom
		{
			get
			{
				return (bool)this.GetValue(ShouldPanOnMaximumZoomProperty);
			}
			set
			{
				this.SetValue(ShouldPanOnMaximumZoomProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether to simulate hover move operation on crosshair annotation on crosshair position switch.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool ShouldSimulateHoverMoveCrosshairPoint
		{
			get
			{
				return (bool)this.GetValue(ShouldSimulateHoverMoveCrosshairPointProperty);
			}
			set
			{
				this.SetValue(ShouldSimulateHoverMoveCrosshairPointProperty, value);
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the mock data should use the skeleton style.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public bool ShouldUseSkeletonStyleForMockData
		{
			get
			{
				return (bool)this.GetValue(ShouldUseSkeletonStyleForMockDataProperty);
			}
			set
			{
				this.SetValue(ShouldUseSkeletonStyleForMockDataProperty, value);
			}
		}
		/// <summary>
		/// Gets the sort descriptions applied to the chart's data.
		/// </summary>
		/// <value>The sort descriptions.</value>
		/// <seealso cref="ChartSortDescriptionCollection"/>
		[JsonAPITreatAsCollection()]
		public ChartSortDescriptionCollection SortDescriptions
		{
			get
			{
				// This is forwarded without a setter. Sorting is changed by editing this
				// collection in place, and it needs Implementation to be assigned first.
				return Implementation.SortDescriptions;
			}
		}
		/// <summary>
		/// Gets or sets the subtitle for the XamDataChart.
		/// </summary>
		/// <seealso cref="XamDataChart"/>
		public string Subtitle
		{
			get
			{
				return (string)this.GetValue(SubtitleProperty);
			}
			set
			{
				this.SetValue(SubtitleProperty, value);
			}
		}
	}
}
