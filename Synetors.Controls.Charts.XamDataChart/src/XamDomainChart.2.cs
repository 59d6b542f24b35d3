/*
 * Exposes a large set of chart settings for callouts, crosshairs and the data tooltip as ordinary
 * CLR properties on the abstract partial XamDomainChart control. Each property is a thin wrapper:
 * the getter reads the value stored under its matching dependency-property key with GetValue and
 * casts it to the property type, and the setter writes the new value with SetValue. No wrapper
 * keeps a field of its own or raises PropertyChanged itself, so the dependency-property system
 * holds all of this state and supplies any change notification. Only a few members add attributes
 * for converters or external member names.
 */
namespace Synetors.Controls.Charts
{
public abstract partial class XamDomainChart :
    System.Windows.Controls.Control, 
    System.ComponentModel.INotifyPropertyChanged, 
    Synetors.Controls.Toolbar.IToolbarTarget, 
    System.Runtime.CompilerServices.IWidgetExternalObject 
{
    /// <summary>
    /// Reads with an unboxing cast to int, so the boxed value must be exactly an int: a boxed int 2
    /// comes back as 2, but a boxed long 2 or a boxed double 2.0 would throw InvalidCastException
    /// at this cast. The same exact-type unboxing rule holds for every int, double, bool, struct
    /// and enum wrapper in this class.
    /// </summary>
    public int CalloutsAutoLabelPrecision { get { return (int)GetValue(CalloutsAutoLabelPrecisionProperty); } set { SetValue(CalloutsAutoLabelPrecisionProperty, value); } }
    /// <summary>
    /// Reference-type wrappers such as this Brush cast a null stored value to null without
    /// throwing, unlike the value-type wrappers, where unboxing null throws NullReferenceException.
    /// </summary>
    public System.Windows.Media.Brush CalloutsBackground { get { return (System.Windows.Media.Brush)GetValue(CalloutsBackgroundProperty); } set { SetValue(CalloutsBackgroundProperty, value); } }
    /// <summary>
    /// The member path is held only as a string here; nothing in this wrapper checks that it names
    /// a real member of the callout items.
    /// </summary>
    public string CalloutsContentMemberPath { get { return (string)GetValue(CalloutsContentMemberPathProperty); } set { SetValue(CalloutsContentMemberPathProperty, value); } }
    public System.Windows.Media.Brush CalloutsDarkTextColor { get { return (System.Windows.Media.Brush)GetValue(CalloutsDarkTextColorProperty); } set { SetValue(CalloutsDarkTextColorProperty, value); } }
    public System.Windows.Media.FontFamily CalloutsFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(CalloutsFontFamilyProperty); } set { SetValue(CalloutsFontFamilyProperty, value); } }
    /// <summary>
    /// Unboxes to double, so a boxed int such as 12 would fail this cast while 12.0 succeeds; code
    /// that sets the value through SetValue directly must pass a double.
    /// </summary>
    public double CalloutsFontSize { get { return (double)GetValue(CalloutsFontSizeProperty); } set { SetValue(CalloutsFontSizeProperty, value); } }
    public System.Windows.FontStyle CalloutsFontStyle { get { return (System.Windows.FontStyle)GetValue(CalloutsFontStyleProperty); } set { SetValue(CalloutsFontStyleProperty, value); } }
    public System.Windows.FontWeight CalloutsFontWeight { get { return (System.Windows.FontWeight)GetValue(CalloutsFontWeightProperty); } set { SetValue(CalloutsFontWeightProperty, value); } }

    /// <summary>
    /// These attributes come from the widget serialization layer, and the TSWidgetMemberName
    /// attribute carries the name calloutsDataSource, which differs from the CLR name
    /// CalloutsItemsSource. Renaming this property leaves that string as it stands, so the two
    /// names must be kept in step by hand.
    /// </summary>
    [System.Runtime.CompilerServices.JsonAPIIncludeMember]
    [System.Runtime.CompilerServices.JsonAPITreatAsRef]
    [System.Runtime.CompilerServices.TSWidgetMemberName("calloutsDataSource")]
    public System.Collections.IEnumerable CalloutsItemsSource { get { return (System.Collections.IEnumerable)GetValue(CalloutsItemsSourceProperty); } set { SetValue(CalloutsItemsSourceProperty, value); } }
    /// <summary>
    /// Works like the content member path above: a plain string stored under its own key, with no
    /// link between the two paths in this code.
    /// </summary>
    public string CalloutsLabelMemberPath { get { return (string)GetValue(CalloutsLabelMemberPathProperty); } set { SetValue(CalloutsLabelMemberPathProperty, value); } }
    public System.Windows.Media.Brush CalloutsLeaderBrush { get { return (System.Windows.Media.Brush)GetValue(CalloutsLeaderBrushProperty); } set { SetValue(CalloutsLeaderBrushProperty, value); } }
    public System.Windows.Media.Brush CalloutsLightTextColor { get { return (System.Windows.Media.Brush)GetValue(CalloutsLightTextColorProperty); } set { SetValue(CalloutsLightTextColorProperty, value); } }
    /// <summary>
    /// Outline and leader brushes are held under separate keys, so setting one never changes the
    /// other here.
    /// </summary>
    public System.Windows.Media.Brush CalloutsOutline { get { return (System.Windows.Media.Brush)GetValue(CalloutsOutlineProperty); } set { SetValue(CalloutsOutlineProperty, value); } }
    public double CalloutsStrokeThickness { get { return (double)GetValue(CalloutsStrokeThicknessProperty); } set { SetValue(CalloutsStrokeThicknessProperty, value); } }
    public System.Windows.Media.Brush CalloutsTextColor { get { return (System.Windows.Media.Brush)GetValue(CalloutsTextColorProperty); } set { SetValue(CalloutsTextColorProperty, value); } }
    /// <summary>
    /// Like every setter in this class, this one only calls SetValue. XAML bindings, styles and
    /// animations write the dependency property without going through this CLR setter, so logic
    /// added here would be skipped on those paths; put such logic in a change callback on the
    /// property instead.
    /// </summary>
    public bool CalloutStyleUpdatingEventEnabled { get { return (bool)GetValue(CalloutStyleUpdatingEventEnabledProperty); } set { SetValue(CalloutStyleUpdatingEventEnabledProperty, value); } }
    /// <summary>
    /// The auto-contrast flag and the light and dark text colours are independent stored values;
    /// this class does nothing to choose between them.
    /// </summary>
    public bool CalloutsUseAutoContrastingLabelColors { get { return (bool)GetValue(CalloutsUseAutoContrastingLabelColorsProperty); } set { SetValue(CalloutsUseAutoContrastingLabelColorsProperty, value); } }
    public bool CalloutsUseItemColorForFill { get { return (bool)GetValue(CalloutsUseItemColorForFillProperty); } set { SetValue(CalloutsUseItemColorForFillProperty, value); } }
    public bool CalloutsUseItemColorForOutline { get { return (bool)GetValue(CalloutsUseItemColorForOutlineProperty); } set { SetValue(CalloutsUseItemColorForOutlineProperty, value); } }
    /// <summary>
    /// A bool wrapper unboxes with an exact type check, so the stored value must be a boxed bool
    /// and never null.
    /// </summary>
    public bool CalloutsVisible { get { return (bool)GetValue(CalloutsVisibleProperty); } set { SetValue(CalloutsVisibleProperty, value); } }
    /// <summary>
    /// The X and Y member paths are separate strings; leaving one null or empty while setting the
    /// other is not checked by these wrappers.
    /// </summary>
    public string CalloutsXMemberPath { get { return (string)GetValue(CalloutsXMemberPathProperty); } set { SetValue(CalloutsXMemberPathProperty, value); } }
    public string CalloutsYMemberPath { get { return (string)GetValue(CalloutsYMemberPathProperty); } set { SetValue(CalloutsYMemberPathProperty, value); } }
    /// <summary>
    /// Holds a delegate as a dependency-property value rather than as an event. Plain assignment
    /// replaces whatever delegate is stored. Writing CommandCompleted += handler reads the current
    /// value, combines the two delegates and writes the result back through SetValue, so both
    /// callbacks stay attached.
    /// </summary>
    public System.Action<Synetors.Controls.Toolbar.ToolCommand> CommandCompleted { get { return (System.Action<Synetors.Controls.Toolbar.ToolCommand>)GetValue(CommandCompletedProperty); } set { SetValue(CommandCompletedProperty, value); } }
    /// <summary>
    /// The enum is unboxed from the stored object, so the stored value has to be of this enum type.
    /// </summary>
    public ComputedPlotAreaMarginMode ComputedPlotAreaMarginMode { get { return (ComputedPlotAreaMarginMode)GetValue(ComputedPlotAreaMarginModeProperty); } set { SetValue(ComputedPlotAreaMarginModeProperty, value); } }
    /// <summary>
    /// Starts the crosshair annotation settings, one stored value per property. The X-axis and
    /// Y-axis members below are paired but use separate keys, so giving the X axis a background,
    /// text colour or precision never sets the Y axis too.
    /// </summary>
    public bool CrosshairsAnnotationEnabled { get { return (bool)GetValue(CrosshairsAnnotationEnabledProperty); } set { SetValue(CrosshairsAnnotationEnabledProperty, value); } }
    public System.Windows.Media.Brush CrosshairsAnnotationXAxisBackground { get { return (System.Windows.Media.Brush)GetValue(CrosshairsAnnotationXAxisBackgroundProperty); } set { SetValue(CrosshairsAnnotationXAxisBackgroundProperty, value); } }
    /// <summary>
    /// Precision is an int; a value such as 3 is stored and returned unchanged, because the wrapper
    /// itself neither clamps nor validates the range.
    /// </summary>
    public int CrosshairsAnnotationXAxisPrecision { get { return (int)GetValue(CrosshairsAnnotationXAxisPrecisionProperty); } set { SetValue(CrosshairsAnnotationXAxisPrecisionProperty, value); } }
    public System.Windows.Media.Brush CrosshairsAnnotationXAxisTextColor { get { return (System.Windows.Media.Brush)GetValue(CrosshairsAnnotationXAxisTextColorProperty); } set { SetValue(CrosshairsAnnotationXAxisTextColorProperty, value); } }
    public System.Windows.Media.Brush CrosshairsAnnotationYAxisBackground { get { return (System.Windows.Media.Brush)GetValue(CrosshairsAnnotationYAxisBackgroundProperty); } set { SetValue(CrosshairsAnnotationYAxisBackgroundProperty, value); } }
    public int CrosshairsAnnotationYAxisPrecision { get { return (int)GetValue(CrosshairsAnnotationYAxisPrecisionProperty); } set { SetValue(CrosshairsAnnotationYAxisPrecisionProperty, value); } }
    public System.Windows.Media.Brush CrosshairsAnnotationYAxisTextColor { get { return (System.Windows.Media.Brush)GetValue(CrosshairsAnnotationYAxisTextColorProperty); } set { SetValue(CrosshairsAnnotationYAxisTextColorProperty, value); } }
    /// <summary>
    /// The display mode is stored apart from the horizontal and vertical line brushes; nothing in
    /// these wrappers ties one to the others.
    /// </summary>
    public CrosshairsDisplayMode CrosshairsDisplayMode { get { return (CrosshairsDisplayMode)GetValue(CrosshairsDisplayModeProperty); } set { SetValue(CrosshairsDisplayModeProperty, value); } }
    public System.Windows.Media.Brush CrosshairsLineHorizontalStroke { get { return (System.Windows.Media.Brush)GetValue(CrosshairsLineHorizontalStrokeProperty); } set { SetValue(CrosshairsLineHorizontalStrokeProperty, value); } }
    /// <summary>
    /// Thickness of the crosshair lines as a double, so it has the same exact-type unboxing rule as
    /// the other double wrappers: 1.0 works and a boxed int 1 throws.
    /// </summary>
    public double CrosshairsLineThickness { get { return (double)GetValue(CrosshairsLineThicknessProperty); } set { SetValue(CrosshairsLineThicknessProperty, value); } }
    public System.Windows.Media.Brush CrosshairsLineVerticalStroke { get { return (System.Windows.Media.Brush)GetValue(CrosshairsLineVerticalStrokeProperty); } set { SetValue(CrosshairsLineVerticalStrokeProperty, value); } }
    /// <summary>
    /// The three crosshair flags that follow are independent bools, each read by an exact bool
    /// unboxing.
    /// </summary>
    public bool CrosshairsSkipInvalidData { get { return (bool)GetValue(CrosshairsSkipInvalidDataProperty); } set { SetValue(CrosshairsSkipInvalidDataProperty, value); } }
    public bool CrosshairsSkipZeroValueFragments { get { return (bool)GetValue(CrosshairsSkipZeroValueFragmentsProperty); } set { SetValue(CrosshairsSkipZeroValueFragmentsProperty, value); } }
    public bool CrosshairsSnapToData { get { return (bool)GetValue(CrosshairsSnapToDataProperty); } set { SetValue(CrosshairsSnapToDataProperty, value); } }

    /// <summary>
    /// System.Windows.Thickness is a struct, so the getter hands back an unboxed copy. After var m
    /// = chart.DataToolTipBadgeMargin; m.Left = 4; the chart still holds the old margin until
    /// chart.DataToolTipBadgeMargin = m is assigned, which calls SetValue. The same holds for every
    /// Thickness, FontStyle and FontWeight property in this class.
    /// </summary>
    public System.Windows.Thickness DataToolTipBadgeMargin { get { return (System.Windows.Thickness)GetValue(DataToolTipBadgeMarginProperty); } set { SetValue(DataToolTipBadgeMarginProperty, value); } }
    public LegendItemBadgeShape DataToolTipBadgeShape { get { return (LegendItemBadgeShape)GetValue(DataToolTipBadgeShapeProperty); } set { SetValue(DataToolTipBadgeShapeProperty, value); } }
    /// <summary>
    /// The default offsets here and DataToolTipPositionOffsetX and DataToolTipPositionOffsetY
    /// further down are four separate stored values; writing one pair leaves the other pair as it
    /// was.
    /// </summary>
    public double DataToolTipDefaultPositionOffsetX { get { return (double)GetValue(DataToolTipDefaultPositionOffsetXProperty); } set { SetValue(DataToolTipDefaultPositionOffsetXProperty, value); } }
    public double DataToolTipDefaultPositionOffsetY { get { return (double)GetValue(DataToolTipDefaultPositionOffsetYProperty); } set { SetValue(DataToolTipDefaultPositionOffsetYProperty, value); } }

    /// <summary>
    /// The TypeConverter attribute lets XAML and designers turn attribute text into the string[]
    /// this property holds. Replacing the array through the setter goes through SetValue, but
    /// changing elements of an array already assigned does not, so no property change is recorded
    /// for such an edit.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Synetors.Controls.StringArrayConverter))]
    public string[] DataToolTipExcludedColumns { get { return (string[])GetValue(DataToolTipExcludedColumnsProperty); } set { SetValue(DataToolTipExcludedColumnsProperty, value); } }

    /// <summary>
    /// Has the same converter and the same rule about editing elements in place as the excluded
    /// columns list.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Synetors.Controls.StringArrayConverter))]
    public string[] DataToolTipExcludedSeries { get { return (string[])GetValue(DataToolTipExcludedSeriesProperty); } set { SetValue(DataToolTipExcludedSeriesProperty, value); } }
    /// <summary>
    /// Grouped-position modes for X and Y are separate enum values, unboxed with the same
    /// exact-type cast as the other enum wrappers.
    /// </summary>
    public DataTooltipGroupedPositionX DataToolTipGroupedPositionModeX { get { return (DataTooltipGroupedPositionX)GetValue(DataToolTipGroupedPositionModeXProperty); } set { SetValue(DataToolTipGroupedPositionModeXProperty, value); } }
    public DataTooltipGroupedPositionY DataToolTipGroupedPositionModeY { get { return (DataTooltipGroupedPositionY)GetValue(DataToolTipGroupedPositionModeYProperty); } set { SetValue(DataToolTipGroupedPositionModeYProperty, value); } }
    /// <summary>
    /// The grouping mode is stored on its own key; the group-row settings that follow are plain
    /// values that these wrappers never check against it.
    /// </summary>
    public DataToolTipLayerGroupingMode DataToolTipGroupingMode { get { return (DataToolTipLayerGroupingMode)GetValue(DataToolTipGroupingModeProperty); } set { SetValue(DataToolTipGroupingModeProperty, value); } }
    public System.Windows.Thickness DataToolTipGroupRowMargin { get { return (System.Windows.Thickness)GetValue(DataToolTipGroupRowMarginProperty); } set { SetValue(DataToolTipGroupRowMarginProperty, value); } }
    /// <summary>
    /// The visibility flag for the group row is a bool stored apart from the row margin and text
    /// settings, which keep their values whether the row is visible or not.
    /// </summary>
    public bool DataToolTipGroupRowVisible { get { return (bool)GetValue(DataToolTipGroupRowVisibleProperty); } set { SetValue(DataToolTipGroupRowVisibleProperty, value); } }
    public System.Windows.Media.Brush DataToolTipGroupTextColor { get { return (System.Windows.Media.Brush)GetValue(DataToolTipGroupTextColorProperty); } set { SetValue(DataToolTipGroupTextColorProperty, value); } }
    /// <summary>
    /// The text font for each tooltip part, such as group, header, label, summary label, title,
    /// units and value, is split into family, size, style and weight, each under its own key, so
    /// changing the size of one part never changes another part.
    /// </summary>
    public System.Windows.Media.FontFamily DataToolTipGroupTextFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(DataToolTipGroupTextFontFamilyProperty); } set { SetValue(DataToolTipGroupTextFontFamilyProperty, value); } }
    public double DataToolTipGroupTextFontSize { get { return (double)GetValue(DataToolTipGroupTextFontSizeProperty); } set { SetValue(DataToolTipGroupTextFontSizeProperty, value); } }
    public System.Windows.FontStyle DataToolTipGroupTextFontStyle { get { return (System.Windows.FontStyle)GetValue(DataToolTipGroupTextFontStyleProperty); } set { SetValue(DataToolTipGroupTextFontStyleProperty, value); } }
    public System.Windows.FontWeight DataToolTipGroupTextFontWeight { get { return (System.Windows.FontWeight)GetValue(DataToolTipGroupTextFontWeightProperty); } set { SetValue(DataToolTipGroupTextFontWeightProperty, value); } }
    public System.Windows.Thickness DataToolTipGroupTextMargin { get { return (System.Windows.Thickness)GetValue(DataToolTipGroupTextMarginProperty); } set { SetValue(DataToolTipGroupTextMarginProperty, value); } }
    /// <summary>
    /// The format culture is kept as a string, not as a CultureInfo object; the wrapper neither
    /// parses nor validates it.
    /// </summary>
    public string DataToolTipHeaderFormatCulture { get { return (string)GetValue(DataToolTipHeaderFormatCultureProperty); } set { SetValue(DataToolTipHeaderFormatCultureProperty, value); } }
    public DataLegendHeaderDateMode DataToolTipHeaderFormatDate { get { return (DataLegendHeaderDateMode)GetValue(DataToolTipHeaderFormatDateProperty); } set { SetValue(DataToolTipHeaderFormatDateProperty, value); } }

    /// <summary>
    /// The JsonAPITreatAsCollection attribute names FormatSpecifier for this object[] property,
    /// whose elements are untyped objects. Elements changed in place do not pass through SetValue;
    /// assign a new array to record a change.
    /// </summary>
    [System.Runtime.CompilerServices.JsonAPITreatAsCollection("FormatSpecifier")]
    public object[] DataToolTipHeaderFormatSpecifiers { get { return (object[])GetValue(DataToolTipHeaderFormatSpecifiersProperty); } set { SetValue(DataToolTipHeaderFormatSpecifiersProperty, value); } }
    /// <summary>
    /// The format string, format specifiers, culture and the date and time modes are separate
    /// stored values; these wrappers combine none of them.
    /// </summary>
    public string DataToolTipHeaderFormatString { get { return (string)GetValue(DataToolTipHeaderFormatStringProperty); } set { SetValue(DataToolTipHeaderFormatStringProperty, value); } }
    public DataLegendHeaderTimeMode DataToolTipHeaderFormatTime { get { return (DataLegendHeaderTimeMode)GetValue(DataToolTipHeaderFormatTimeProperty); } set { SetValue(DataToolTipHeaderFormatTimeProperty, value); } }
    public System.Windows.Thickness DataToolTipHeaderRowMargin { get { return (System.Windows.Thickness)GetValue(DataToolTipHeaderRowMarginProperty); } set { SetValue(DataToolTipHeaderRowMarginProperty, value); } }
    /// <summary>
    /// Header-row visibility is a bool stored apart from the header text and styling below, which
    /// keep their values when the row is hidden.
    /// </summary>
    public bool DataToolTipHeaderRowVisible { get { return (bool)GetValue(DataToolTipHeaderRowVisibleProperty); } set { SetValue(DataToolTipHeaderRowVisibleProperty, value); } }
    /// <summary>
    /// A string cast lets null pass through, so the getter returns null when null is stored rather
    /// than throwing.
    /// </summary>
    public string DataToolTipHeaderText { get { return (string)GetValue(DataToolTipHeaderTextProperty); } set { SetValue(DataToolTipHeaderTextProperty, value); } }
    public System.Windows.Media.Brush DataToolTipHeaderTextColor { get { return (System.Windows.Media.Brush)GetValue(DataToolTipHeaderTextColorProperty); } set { SetValue(DataToolTipHeaderTextColorProperty, value); } }
    public System.Windows.Media.FontFamily DataToolTipHeaderTextFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(DataToolTipHeaderTextFontFamilyProperty); } set { SetValue(DataToolTipHeaderTextFontFamilyProperty, value); } }
    public double DataToolTipHeaderTextFontSize { get { return (double)GetValue(DataToolTipHeaderTextFontSizeProperty); } set { SetValue(DataToolTipHeaderTextFontSizeProperty, value); } }
    public System.Windows.FontStyle DataToolTipHeaderTextFontStyle { get { return (System.Windows.FontStyle)GetValue(DataToolTipHeaderTextFontStyleProperty); } set { SetValue(DataToolTipHeaderTextFontStyleProperty, value); } }
    public System.Windows.FontWeight DataToolTipHeaderTextFontWeight { get { return (System.Windows.FontWeight)GetValue(DataToolTipHeaderTextFontWeightProperty); } set { SetValue(DataToolTipHeaderTextFontWeightProperty, value); } }
    /// <summary>
    /// A Thickness, so the getter returns a copy; edit the copy and assign it back to change the
    /// margin.
    /// </summary>
    public System.Windows.Thickness DataToolTipHeaderTextMargin { get { return (System.Windows.Thickness)GetValue(DataToolTipHeaderTextMarginProperty); } set { SetValue(DataToolTipHeaderTextMarginProperty, value); } }

    /// <summary>
    /// The included columns are stored under their own key; nothing here reconciles a name that
    /// appears in both the included and the excluded column lists.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Synetors.Controls.StringArrayConverter))]
    public string[] DataToolTipIncludedColumns { get { return (string[])GetValue(DataToolTipIncludedColumnsProperty); } set { SetValue(DataToolTipIncludedColumnsProperty, value); } }

    /// <summary>
    /// Same as the included columns: nothing here resolves a series named in both the included and
    /// the excluded series lists.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Synetors.Controls.StringArrayConverter))]
    public string[] DataToolTipIncludedSeries { get { return (string[])GetValue(DataToolTipIncludedSeriesProperty); } set { SetValue(DataToolTipIncludedSeriesProperty, value); } }
    /// <summary>
    /// The label display mode is an enum stored separately from the label text styling that
    /// follows.
    /// </summary>
    public DataLegendLabelMode DataToolTipLabelDisplayMode { get { return (DataLegendLabelMode)GetValue(DataToolTipLabelDisplayModeProperty); } set { SetValue(DataToolTipLabelDisplayModeProperty, value); } }
    public System.Windows.Media.Brush DataToolTipLabelTextColor { get { return (System.Windows.Media.Brush)GetValue(DataToolTipLabelTextColorProperty); } set { SetValue(DataToolTipLabelTextColorProperty, value); } }
    public System.Windows.Media.FontFamily DataToolTipLabelTextFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(DataToolTipLabelTextFontFamilyProperty); } set { SetValue(DataToolTipLabelTextFontFamilyProperty, value); } }
    public double DataToolTipLabelTextFontSize { get { return (double)GetValue(DataToolTipLabelTextFontSizeProperty); } set { SetValue(DataToolTipLabelTextFontSizeProperty, value); } }
    public System.Windows.FontStyle DataToolTipLabelTextFontStyle { get { return (System.Windows.FontStyle)GetValue(DataToolTipLabelTextFontStyleProperty); } set { SetValue(DataToolTipLabelTextFontStyleProperty, value); } }
    public System.Windows.FontWeight DataToolTipLabelTextFontWeight { get { return (System.Windows.FontWeight)GetValue(DataToolTipLabelTextFontWeightProperty); } set { SetValue(DataToolTipLabelTextFontWeightProperty, value); } }
    public System.Windows.Thickness DataToolTipLabelTextMargin { get { return (System.Windows.Thickness)GetValue(DataToolTipLabelTextMarginProperty); } set { SetValue(DataToolTipLabelTextMarginProperty, value); } }
    /// <summary>
    /// These non-default offsets are doubles, and the wrapper passes any value through, including
    /// negative ones or NaN, without checking it.
    /// </summary>
    public double DataToolTipPositionOffsetX { get { return (double)GetValue(DataToolTipPositionOffsetXProperty); } set { SetValue(DataToolTipPositionOffsetXProperty, value); } }
    public double DataToolTipPositionOffsetY { get { return (double)GetValue(DataToolTipPositionOffsetYProperty); } set { SetValue(DataToolTipPositionOffsetYProperty, value); } }
    /// <summary>
    /// A plain bool stored by SetValue; this wrapper does not itself refresh the tooltip or react
    /// to series data.
    /// </summary>
    public bool DataToolTipShouldUpdateWhenSeriesDataChanges { get { return (bool)GetValue(DataToolTipShouldUpdateWhenSeriesDataChangesProperty); } set { SetValue(DataToolTipShouldUpdateWhenSeriesDataChangesProperty, value); } }
    /// <summary>
    /// Summary label, title and units text are three separate strings, each read with a reference
    /// cast that passes null through.
    /// </summary>
    public string DataToolTipSummaryLabelText { get { return (string)GetValue(DataToolTipSummaryLabelTextProperty); } set { SetValue(DataToolTipSummaryLabelTextProperty, value); } }
    public System.Windows.Media.Brush DataToolTipSummaryLabelTextColor { get { return (System.Windows.Media.Brush)GetValue(DataToolTipSummaryLabelTextColorProperty); } set { SetValue(DataToolTipSummaryLabelTextColorProperty, value); } }
    public System.Windows.Media.FontFamily DataToolTipSummaryLabelTextFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(DataToolTipSummaryLabelTextFontFamilyProperty); } set { SetValue(DataToolTipSummaryLabelTextFontFamilyProperty, value); } }
    public double DataToolTipSummaryLabelTextFontSize { get { return (double)GetValue(DataToolTipSummaryLabelTextFontSizeProperty); } set { SetValue(DataToolTipSummaryLabelTextFontSizeProperty, value); } }
    public System.Windows.FontStyle DataToolTipSummaryLabelTextFontStyle { get { return (System.Windows.FontStyle)GetValue(DataToolTipSummaryLabelTextFontStyleProperty); } set { SetValue(DataToolTipSummaryLabelTextFontStyleProperty, value); } }
    public System.Windows.FontWeight DataToolTipSummaryLabelTextFontWeight { get { return (System.Windows.FontWeight)GetValue(DataToolTipSummaryLabelTextFontWeightProperty); } set { SetValue(DataToolTipSummaryLabelTextFontWeightProperty, value); } }
    /// <summary>
    /// The summary row margin is a struct copy on read, like the other Thickness properties.
    /// </summary>
    public System.Windows.Thickness DataToolTipSummaryRowMargin { get { return (System.Windows.Thickness)GetValue(DataToolTipSummaryRowMarginProperty); } set { SetValue(DataToolTipSummaryRowMarginProperty, value); } }

    /// <summary>
    /// Summary title text and its styling use separate keys, so setting only the text leaves the
    /// colour, font and margin at whatever they already hold.
    /// </summary>
    public string DataToolTipSummaryTitleText { get { return (string)GetValue(DataToolTipSummaryTitleTextProperty); } set { SetValue(DataToolTipSummaryTitleTextProperty, value); } }
    public System.Windows.Media.Brush DataToolTipSummaryTitleTextColor { get { return (System.Windows.Media.Brush)GetValue(DataToolTipSummaryTitleTextColorProperty); } set { SetValue(DataToolTipSummaryTitleTextColorProperty, value); } }
    public System.Windows.Media.FontFamily DataToolTipSummaryTitleTextFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(DataToolTipSummaryTitleTextFontFamilyProperty); } set { SetValue(DataToolTipSummaryTitleTextFontFamilyProperty, value); } }
    public double DataToolTipSummaryTitleTextFontSize { get { return (double)GetValue(DataToolTipSummaryTitleTextFontSizeProperty); } set { SetValue(DataToolTipSummaryTitleTextFontSizeProperty, value); } }
    public System.Windows.FontStyle DataToolTipSummaryTitleTextFontStyle { get { return (System.Windows.FontStyle)GetValue(DataToolTipSummaryTitleTextFontStyleProperty); } set { SetValue(DataToolTipSummaryTitleTextFontStyleProperty, value); } }
    public System.Windows.FontWeight DataToolTipSummaryTitleTextFontWeight { get { return (System.Windows.FontWeight)GetValue(DataToolTipSummaryTitleTextFontWeightProperty); } set { SetValue(DataToolTipSummaryTitleTextFontWeightProperty, value); } }
    public System.Windows.Thickness DataToolTipSummaryTitleTextMargin { get { return (System.Windows.Thickness)GetValue(DataToolTipSummaryTitleTextMarginProperty); } set { SetValue(DataToolTipSummaryTitleTextMarginProperty, value); } }
    /// <summary>
    /// The summary type is an enum wrapper and must hold a boxed value of that enum type for the
    /// unboxing cast to succeed.
    /// </summary>
    public DataLegendSummaryType DataToolTipSummaryType { get { return (DataLegendSummaryType)GetValue(DataToolTipSummaryTypeProperty); } set { SetValue(DataToolTipSummaryTypeProperty, value); } }
    /// <summary>
    /// The units text is a string with its own colour and font settings, kept apart from the
    /// summary value settings that follow.
    /// </summary>
    public string DataToolTipSummaryUnitsText { get { return (string)GetValue(DataToolTipSummaryUnitsTextProperty); } set { SetValue(DataToolTipSummaryUnitsTextProperty, value); } }
    public System.Windows.Media.Brush DataToolTipSummaryUnitsTextColor { get { return (System.Windows.Media.Brush)GetValue(DataToolTipSummaryUnitsTextColorProperty); } set { SetValue(DataToolTipSummaryUnitsTextColorProperty, value); } }
    public System.Windows.Media.FontFamily DataToolTipSummaryUnitsTextFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(DataToolTipSummaryUnitsTextFontFamilyProperty); } set { SetValue(DataToolTipSummaryUnitsTextFontFamilyProperty, value); } }
    public double DataToolTipSummaryUnitsTextFontSize { get { return (double)GetValue(DataToolTipSummaryUnitsTextFontSizeProperty); } set { SetValue(DataToolTipSummaryUnitsTextFontSizeProperty, value); } }
    public System.Windows.FontStyle DataToolTipSummaryUnitsTextFontStyle { get { return (System.Windows.FontStyle)GetValue(DataToolTipSummaryUnitsTextFontStyleProperty); } set { SetValue(DataToolTipSummaryUnitsTextFontStyleProperty, value); } }
    public System.Windows.FontWeight DataToolTipSummaryUnitsTextFontWeight { get { return (System.Windows.FontWeight)GetValue(DataToolTipSummaryUnitsTextFontWeightProperty); } set { SetValue(DataToolTipSummaryUnitsTextFontWeightProperty, value); } }
    /// <summary>
    /// The summary value styling holds only colour and font; no text property for the value appears
    /// among these wrappers.
    /// </summary>
    public System.Windows.Media.Brush DataToolTipSummaryValueTextColor { get { return (System.Windows.Media.Brush)GetValue(DataToolTipSummaryValueTextColorProperty); } set { SetValue(DataToolTipSummaryValueTextColorProperty, value); } }
    public System.Windows.Media.FontFamily DataToolTipSummaryValueTextFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(DataToolTipSummaryValueTextFontFamilyProperty); } set { SetValue(DataToolTipSummaryValueTextFontFamilyProperty, value); } }
    public double DataToolTipSummaryValueTextFontSize { get { return (double)GetValue(DataToolTipSummaryValueTextFontSizeProperty); } set { SetValue(DataToolTipSummaryValueTextFontSizeProperty, value); } }
    public System.Windows.FontStyle DataToolTipSummaryValueTextFontStyle { get { return (System.Windows.FontStyle)GetValue(DataToolTipSummaryValueTextFontStyleProperty); } set { SetValue(DataToolTipSummaryValueTextFontStyleProperty, value); } }
    public System.Windows.FontWeight DataToolTipSummaryValueTextFontWeight { get { return (System.Windows.FontWeight)GetValue(DataToolTipSummaryValueTextFontWeightProperty); } set { SetValue(DataToolTipSummaryValueTextFontWeightProperty, value); } }
    /// <summary>
    /// The title colour and title font family are two more independent stored values, with the same
    /// reference-cast null rule as the other Brush and FontFamily wrappers.
    /// </summary>
    public System.Windows.Media.Brush DataToolTipTitleTextColor { get { return (System.Windows.Media.Brush)GetValue(DataToolTipTitleTextColorProperty); } set { SetValue(DataToolTipTitleTextColorProperty, value); } }
    /// <summary>
    /// FontFamily is a reference type, so a stored null comes back as null here rather than
    /// throwing.
    /// </summary>
    public System.Windows.Media.FontFamily DataToolTipTitleTextFontFamily { get { return (System.Windows.Media.FontFamily)GetValue(DataToolTipTitleTextFontFamilyProperty); } set { SetValue(DataToolTipTitleTextFontFamilyProperty, value); } }
}
}
