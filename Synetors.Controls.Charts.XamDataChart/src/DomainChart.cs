/*
 * Holds the shared state of an abstract domain chart: a link to the external XamDomainChart
 * control, the XamDataChart it drives, lifecycle flags, and a long run of property-name constants
 * paired with backing fields. The settings cover data tooltips, sorting, grouping, filtering and
 * summaries, brushes and markers, trend lines, callouts, crosshairs, scrollbars, titles and
 * transitions. Concrete charts must supply the abstract members at the end: creating the external
 * object, listing supported series types and adapter rules, visiting axes, mapping a DataSeries to
 * a series type and building the series, repopulating series and axes, and resetting, creating and
 * marking them. The class is partial, so every declaration of DomainChart reads and writes these
 * same private fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows;
using System.Windows.Media;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.DataAdapters;
using Synetors.Controls.DataSource;
using Synetors.Controls.Toolbar;
using System.Windows.Media.Animation;

namespace Synetors.Controls.Charts
{
    [WpfWidget("XamDomainChart")]
    [WidgetElement]
    [XamWidget("DomainChartView")]
    [XamWrapperWidget("XamDomainChart")]
    [XamWrapper]
    [WidgetDependencyProperty]
    [WFWidget("UltraDomainChart", IsLicensed = true)]
    [Widget]
    [TSImportModule("igniteui-core/type", "TypeRegistrar")]
    [TSImportModule("igniteui-core/ObservableColorCollection", "ObservableColorCollection")]
    [JsonAPIMainWidget]
    [JAVAMainWidget]
    [KotlinMainWidget]
    [SwiftMainWidget]
    /// <summary>
    /// Provides a base implementation of the DomainChart Silverlight, WPF, Windows Forms and ASP.NET controls.
    /// </summary>
    internal abstract partial class DomainChart : IWidgetInternalObject, INotifyPropertyChanged, IDataLegendTarget, IToolbarTarget, IDomainChartLike
    {
#region Member Variables

        /// <summary>
        /// The underlying external object. Should never be null.
        /// </summary>
        /// <remarks>
        /// External object is the actual WPF (or web / flash) control human programmers use in the course of development using the tools.
        /// We must have a field of this type because the underlying type can't know how to construct an external object of the given type.
        /// </remarks>
        internal XamDomainChart ExternalObject;

        /// <summary>
        /// Protected, so derived chart classes can use the same text. A const string is copied into
        /// each compiled use site, so a changed value reaches only code compiled again against it.
        /// The value spells the property name exactly, case included, and must keep doing so.
        /// </summary>
        protected const string DataChartPropertyName = "DataChart";

        
        /// <summary>
        /// Holds the XamDataChart this object drives. It is a reference type with no initializer,
        /// so it is null on a new instance until something assigns it, and any member reading it
        /// earlier gets null.
        /// </summary>
        private XamDataChart _DataChart;

        
        /// <summary>
        /// Plain bool flag that starts false on every instance. It records only whether a capture
        /// is under way, not which one, so a second capture started while it is true cannot be told
        /// apart from the first by this field alone.
        /// </summary>
        private bool _duringCapture;

        
        /// <summary>
        /// Delegate taking two object arguments; null until assigned. Invoking it while null throws
        /// NullReferenceException, so any call through it must check for null first or use the ?.
        /// form.
        /// </summary>
        private System.Action<object, object> _pendingCaptureCallback;


        /// <summary>
        /// Used internally to refer to whether we are detached from the chart. We set this to true when detaching from the control and back to false when attaching.
        /// </summary>
        private bool _isDetached;

        /// <summary>
        /// Kept apart from _isDetached, so an instance can be detached without being destroyed;
        /// both flags start false on construction.
        /// </summary>
        private bool _isDestroyed;

        // variable that helps us to generate a unique ID
        private int _seriesID;

        // variable for series repopulation
        private bool IsRepopulatingSeries;
        /// <summary>
        /// Second repopulation flag, separate from IsRepopulatingSeries, so the highlighted series
        /// and the main series can be marked independently. Both start false.
        /// </summary>
        private bool IsRepopulatingHighlightedSeries;
        
        // Proxy object for the annotation layer.
        private IAnnotationLayerProxy _annotationLayerProxy;

        // variable to store a list of colors that represent the default conditin of palette colors
        protected List<Color> _defaultPaletteColors;

        /// <summary>
        /// Variable to hold reference to a attached legend and it is weak reference
        /// </summary>
        [Weak]
        private IDataLegend _attachedLegend;

        // boolean that denotes whether the legend is attached.
        private bool _isLegendAttached;

        #region Toolbar field storage

        // cached reference to the default toolbar provider
        private IDomainChartToolbarProvider _domainChartToolbarProvider;

        // collection of known context accessors
        private HashSet<IToolbarContextAccessor> _contextAccessors;

        #endregion // Toolbar field storage

        #region DataToolTipGroupingMode 
        /// <summary>
        /// The initial value is whatever Change&lt;T&gt;.CreateNewDefault returns for the Default
        /// constant and the property name. A field initializer cannot use instance members, so
        /// DefaultDataToolTipGroupingMode must be static or const. Initializers run in textual
        /// order before any constructor body.
        /// </summary>
        private DataToolTipLayerGroupingMode _dataToolTipGroupingMode = 
            Change<DataToolTipLayerGroupingMode>.CreateNewDefault(DefaultDataToolTipGroupingMode, DataToolTipGroupingModePropertyName);
        /// <summary>
        /// A const is fixed at compile time, so the field initializer above may use it even though
        /// it is declared one line later. Being private, it is visible in every partial declaration
        /// of DomainChart but not in derived classes, unlike the internal names that follow.
        /// </summary>
        private const string DataToolTipGroupingModePropertyName = "DataToolTipGroupingMode";
        #endregion // DataToolTipGroupingMode

        #region DataToolTipPositionOffsetX 
        /// <summary>
        /// Internal, so any code in the assembly can use this text, including derived charts. No
        /// backing field sits beside it in this list; only the name string is declared.
        /// </summary>
        internal const string DataToolTipPositionOffsetXPropertyName = "DataToolTipPositionOffsetX";
        #endregion // DataToolTipPositionOffsetX

        #region DataToolTipPositionOffsetY 
        /// <summary>
        /// Vertical twin of the X offset name above; the two strings differ only in the last
        /// letter, so a handler matching on one will not match the other.
        /// </summary>
        internal const string DataToolTipPositionOffsetYPropertyName = "DataToolTipPositionOffsetY";
        #endregion // DataToolTipPositionOffsetY

        #region DataToolTipDefaultPositionOffsetX 
        /// <summary>
        /// The default offset names are distinct strings from the plain offset names above, so code
        /// comparing against "DataToolTipPositionOffsetX" does not see
        /// "DataToolTipDefaultPositionOffsetX".
        /// </summary>
        internal const string DataToolTipDefaultPositionOffsetXPropertyName = "DataToolTipDefaultPositionOffsetX";
        #endregion // DataToolTipDefaultPositionOffsetX

        #region DataToolTipDefaultPositionOffsetY 
        /// <summary>
        /// Vertical counterpart of the default X offset name; same visibility and the same
        /// exact-spelling rule.
        /// </summary>
        internal const string DataToolTipDefaultPositionOffsetYPropertyName = "DataToolTipDefaultPositionOffsetY";
        #endregion // DataToolTipDefaultPositionOffsetY

        #region DataToolTipGroupedPositionModeX 
        /// <summary>
        /// Uses the enum type DataTooltipGroupedPositionX, distinct from the Y type below, so a
        /// horizontal value cannot be stored in the vertical field without an explicit cast. The
        /// start value comes from Change&lt;T&gt;.CreateNewDefault like the grouping mode above.
        /// </summary>
        private DataTooltipGroupedPositionX _dataToolTipGroupedPositionX =
            Change<DataTooltipGroupedPositionX>.CreateNewDefault(DefaultDataToolTipGroupedPositionX, DataToolTipGroupedPositionModeXPropertyName);
        /// <summary>
        /// The text ends in "ModeX" although the field is _dataToolTipGroupedPositionX; it is this
        /// string, not the field name, that name-based code compares.
        /// </summary>
        internal const string DataToolTipGroupedPositionModeXPropertyName = "DataToolTipGroupedPositionModeX";
        #endregion // DataToolTipGroupedPositionModeX

        #region DataToolTipGroupedPositionModeY 
        /// <summary>
        /// Vertical counterpart, typed DataTooltipGroupedPositionY and seeded the same way from its
        /// Default constant and property name.
        /// </summary>
        private DataTooltipGroupedPositionY _dataToolTipGroupedPositionY =
            Change<DataTooltipGroupedPositionY>.CreateNewDefault(DefaultDataToolTipGroupedPositionY, DataToolTipGroupedPositionModeYPropertyName);
        /// <summary>
        /// The text ends in "ModeY", matching the X name's pattern; keep the pair in step if either
        /// is renamed.
        /// </summary>
        internal const string DataToolTipGroupedPositionModeYPropertyName = "DataToolTipGroupedPositionModeY";
        #endregion // DataToolTipGroupedPositionModeY

        #region DataToolTipShouldUpdateWhenSeriesDataChanges 
        /// <summary>
        /// Internal name string only; the value it names has no field in this list.
        /// </summary>
        internal const string DataToolTipShouldUpdateWhenSeriesDataChangesPropertyName = "DataToolTipShouldUpdateWhenSeriesDataChanges";
        #endregion // DataToolTipShouldUpdateWhenSeriesDataChanges

        #region DataToolTipIncludedSeries 
        /// <summary>
        /// String arrays start null. Null and an empty array are different values, so code reading
        /// this field must handle both.
        /// </summary>
        private string[] _dataToolTipIncludedSeries;
        internal const string DataToolTipIncludedSeriesPropertyName = "DataToolTipIncludedSeries";
        #endregion // DataToolTipIncludedSeries

        #region DataToolTipExcludedSeries 
        /// <summary>
        /// Kept in its own field apart from the included list, so both can hold values at the same
        /// time; each starts null.
        /// </summary>
        private string[] _dataToolTipExcludedSeries;
        internal const string DataToolTipExcludedSeriesPropertyName = "DataToolTipExcludedSeries";
        #endregion // DataToolTipExcludedSeries

        #region DataToolTipIncludedColumns 
        /// <summary>
        /// Same shape as the series lists above, but for column names; starts null.
        /// </summary>
        private string[] _dataToolTipIncludedColumns;
        internal const string DataToolTipIncludedColumnsPropertyName = "DataToolTipIncludedColumns";
        #endregion // DataToolTipIncludedColumns

        #region DataToolTipExcludedColumns 
        /// <summary>
        /// Column exclusion list, stored separately from the inclusion list and null until
        /// assigned.
        /// </summary>
        private string[] _dataToolTipExcludedColumns;
        internal const string DataToolTipExcludedColumnsPropertyName = "DataToolTipExcludedColumns";
        #endregion // DataToolTipExcludedColumns

        #region DataToolTipValueFormatAbbreviation 
        /// <summary>
        /// Seeded through Change&lt;T&gt;.CreateNewDefault from
        /// DefaultDataToolTipValueFormatAbbreviation, so its first value is that constant rather
        /// than the zero member of DataAbbreviationMode.
        /// </summary>
        private DataAbbreviationMode _dataToolTipValueFormatAbbreviation =
            Change<DataAbbreviationMode>.CreateNewDefault(DefaultDataToolTipValueFormatAbbreviation, DataToolTipValueFormatAbbreviationPropertyName);
        internal const string DataToolTipValueFormatAbbreviationPropertyName = "DataToolTipValueFormatAbbreviation";
        #endregion // DataToolTipValueFormatAbbreviation

        #region DataToolTipValueFormatMaxFractions 
        /// <summary>
        /// Name only; no field here holds the maximum fraction digits.
        /// </summary>
        internal const string DataToolTipValueFormatMaxFractionsPropertyName = "DataToolTipValueFormatMaxFractions";
        #endregion // DataToolTipValueFormatMaxFractions

        #region DataToolTipValueFormatMinFractions 
        /// <summary>
        /// Minimum counterpart of the name above; the two strings differ in "Max"/"Min".
        /// </summary>
        internal const string DataToolTipValueFormatMinFractionsPropertyName = "DataToolTipValueFormatMinFractions";
        #endregion // DataToolTipValueFormatMinFractions

        #region DataToolTipValueFormatMode 
        /// <summary>
        /// Typed with the data legend enum DataLegendValueMode, so the tooltip takes the same set
        /// of value modes as the legend. Seeded from DefaultDataToolTipValueFormatMode.
        /// </summary>
        private DataLegendValueMode _dataToolTipValueFormatMode =
            Change<DataLegendValueMode>.CreateNewDefault(DefaultDataToolTipValueFormatMode, DataToolTipValueFormatModePropertyName);
        internal const string DataToolTipValueFormatModePropertyName = "DataToolTipValueFormatMode";
        #endregion // DataToolTipValueFormatMode

        #region DataToolTipValueFormatCulture 
        /// <summary>
        /// Name string only, internal to the assembly.
        /// </summary>
        internal const string DataToolTipValueFormatCulturePropertyName = "DataToolTipValueFormatCulture";
        #endregion // DataToolTipValueFormatCulture

        #region DataToolTipValueFormatUseGrouping 
        /// <summary>
        /// Name string only; the value it names is not stored in a field in this list.
        /// </summary>
        internal const string DataToolTipValueFormatUseGroupingPropertyName = "DataToolTipValueFormatUseGrouping";
        #endregion // DataToolTipValueFormatUseGrouping

        #region DataToolTipValueFormatString 
        /// <summary>
        /// Null until assigned. Null and an empty string are different values to any code that
        /// reads it.
        /// </summary>
        private string _dataToolTipValueFormatString;
        internal const string DataToolTipValueFormatStringPropertyName = "DataToolTipValueFormatString";
        #endregion // DataToolTipValueFormatString

        #region DataToolTipValueFormatSpecifiers 
        /// <summary>
        /// Object array, so its elements may be of any type; null until assigned.
        /// </summary>
        private object[] _dataToolTipValueFormatSpecifiers;
        internal const string DataToolTipValueFormatSpecifiersPropertyName = "DataToolTipValueFormatSpecifiers";
        #endregion // DataToolTipValueFormatSpecifiers

        #region DataToolTipValueRowMargin 
        /// <summary>
        /// Name string for the value row margin; internal.
        /// </summary>
        internal const string DataToolTipValueRowMarginPropertyName = "DataToolTipValueRowMargin";
        #endregion // DataToolTipValueRowMargin

        #region DataToolTipValueRowVisible 
        /// <summary>
        /// Name string for the value row visibility flag.
        /// </summary>
        internal const string DataToolTipValueRowVisiblePropertyName = "DataToolTipValueRowVisible";
        #endregion // DataToolTipValueRowVisible

        #region DataToolTipValueTextWhenMissingData 
        /// <summary>
        /// Name string for the text shown when data is missing.
        /// </summary>
        internal const string DataToolTipValueTextWhenMissingDataPropertyName = "DataToolTipValueTextWhenMissingData";
        #endregion // DataToolTipValueTextWhenMissingData

        #region DataToolTipValueTextUseSeriesColors 
        /// <summary>
        /// Even a bool goes through Change&lt;bool&gt;.CreateNewDefault, so the first value is
        /// DefaultDataToolTipValueTextUseSeriesColors and not simply false.
        /// </summary>
        private bool _dataToolTipValueTextUseSeriesColors = Change<bool>.CreateNewDefault(DefaultDataToolTipValueTextUseSeriesColors, DataToolTipValueTextUseSeriesColorsPropertyName);
        internal const string DataToolTipValueTextUseSeriesColorsPropertyName = "DataToolTipValueTextUseSeriesColors";
        #endregion // DataToolTipValueTextUseSeriesColors

        #region DataToolTipValueTextMargin 
        internal const string DataToolTipValueTextMarginPropertyName = "DataToolTipValueTextMargin";
        #endregion // DataToolTipValueTextMargin

        #region DataToolTipValueTextColor 
        /// <summary>
        /// Brush fields like this start null, meaning no brush has been assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipValueTextColor;
        internal const string DataToolTipValueTextColorPropertyName = "DataToolTipValueTextColor";
        #endregion // DataToolTipValueTextColor

        #region DataToolTipValueTextStyle 
        /// <summary>
        /// FontInfo reference, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipValueTextStyle;
        internal const string DataToolTipValueTextStylePropertyName = "DataToolTipValueTextStyle";
        #endregion // DataToolTipValueTextStyle

        #region DataToolTipHeaderFormatString 
        /// <summary>
        /// Header format text; null until assigned, kept apart from the value format string above.
        /// </summary>
        private string _dataToolTipHeaderFormatString;
        internal const string DataToolTipHeaderFormatStringPropertyName = "DataToolTipHeaderFormatString";
        #endregion // DataToolTipHeaderFormatString

        #region DataToolTipHeaderFormatSpecifiers 
        /// <summary>
        /// Header format specifiers; an object array that starts null, separate from the value
        /// specifiers.
        /// </summary>
        private object[] _dataToolTipHeaderFormatSpecifiers;
        internal const string DataToolTipHeaderFormatSpecifiersPropertyName = "DataToolTipHeaderFormatSpecifiers";
        #endregion // DataToolTipHeaderFormatSpecifiers

        #region DataToolTipHeaderFormatCulture 
        /// <summary>
        /// Name string only for the header format culture.
        /// </summary>
        internal const string DataToolTipHeaderFormatCulturePropertyName = "DataToolTipHeaderFormatCulture";
        #endregion // DataToolTipHeaderFormatCulture

        #region DataToolTipHeaderFormatDate 
        /// <summary>
        /// Reuses the legend enum DataLegendHeaderDateMode; seeded from
        /// DefaultDataToolTipHeaderFormatDate.
        /// </summary>
        private DataLegendHeaderDateMode _dataToolTipHeaderFormatDate =
            Change<DataLegendHeaderDateMode>.CreateNewDefault(DefaultDataToolTipHeaderFormatDate, DataToolTipHeaderFormatDatePropertyName);
        internal const string DataToolTipHeaderFormatDatePropertyName = "DataToolTipHeaderFormatDate";
        #endregion // DataToolTipHeaderFormatDate

        #region DataToolTipHeaderFormatTime 
        /// <summary>
        /// Time counterpart of the date mode above, typed DataLegendHeaderTimeMode and seeded the
        /// same way.
        /// </summary>
        private DataLegendHeaderTimeMode _dataToolTipHeaderFormatTime =
            Change<DataLegendHeaderTimeMode>.CreateNewDefault(DefaultDataToolTipHeaderFormatTime, DataToolTipHeaderFormatTimePropertyName);
        internal const string DataToolTipHeaderFormatTimePropertyName = "DataToolTipHeaderFormatTime";
        #endregion // DataToolTipHeaderFormatTime

        #region DataToolTipHeaderText 
        /// <summary>
        /// Header text, null until assigned.
        /// </summary>
        private string _dataToolTipHeaderText;
        internal const string DataToolTipHeaderTextPropertyName = "DataToolTipHeaderText";
        #endregion // DataToolTipHeaderText

        #region DataToolTipHeaderTextColor 
        /// <summary>
        /// Header text brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipHeaderTextColor;
        internal const string DataToolTipHeaderTextColorPropertyName = "DataToolTipHeaderTextColor";
        #endregion // DataToolTipHeaderTextColor

        #region DataToolTipHeaderTextMargin 
        /// <summary>
        /// Name string for the header text margin.
        /// </summary>
        internal const string DataToolTipHeaderTextMarginPropertyName = "DataToolTipHeaderTextMargin";
        #endregion // DataToolTipHeaderTextMargin

        #region DataToolTipHeaderRowMargin 
        /// <summary>
        /// Name string for the header row margin, separate from the header text margin.
        /// </summary>
        internal const string DataToolTipHeaderRowMarginPropertyName = "DataToolTipHeaderRowMargin";
        #endregion // DataToolTipHeaderRowMargin

        #region DataToolTipHeaderRowVisible 
        /// <summary>
        /// Name string for the header row visibility.
        /// </summary>
        internal const string DataToolTipHeaderRowVisiblePropertyName = "DataToolTipHeaderRowVisible";
        #endregion // DataToolTipHeaderRowVisible

        #region DataToolTipHeaderTextStyle 
        /// <summary>
        /// Header font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipHeaderTextStyle;
        internal const string DataToolTipHeaderTextStylePropertyName = "DataToolTipHeaderTextStyle";
        #endregion // DataToolTipHeaderTextStyle

        #region DataToolTipGroupTextColor 
        /// <summary>
        /// Group text brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipGroupTextColor;
        internal const string DataToolTipGroupTextColorPropertyName = "DataToolTipGroupTextColor";
        #endregion // DataToolTipGroupTextColor

        #region DataToolTipGroupTextMargin 
        /// <summary>
        /// Name string for the group text margin.
        /// </summary>
        internal const string DataToolTipGroupTextMarginPropertyName = "DataToolTipGroupTextMargin";
        #endregion // DataToolTipGroupTextMargin

        #region DataToolTipGroupRowMargin 
        /// <summary>
        /// Name string for the group row margin.
        /// </summary>
        internal const string DataToolTipGroupRowMarginPropertyName = "DataToolTipGroupRowMargin";
        #endregion // DataToolTipGroupRowMargin

        #region DataToolTipGroupRowVisible 
        /// <summary>
        /// Seeded from DefaultDataToolTipGroupRowVisible through Change&lt;bool&gt;, so its start
        /// value is that constant rather than false.
        /// </summary>
        private bool _dataToolTipGroupRowVisible = Change<bool>.CreateNewDefault(DefaultDataToolTipGroupRowVisible, DataToolTipGroupRowVisiblePropertyName);
        internal const string DataToolTipGroupRowVisiblePropertyName = "DataToolTipGroupRowVisible";
        #endregion // DataToolTipGroupRowVisible

        #region DataToolTipGroupTextStyle 
        /// <summary>
        /// Group text font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipGroupTextStyle;
        internal const string DataToolTipGroupTextStylePropertyName = "DataToolTipGroupTextStyle";
        #endregion // DataToolTipGroupTextStyle

        #region DataToolTipSummaryTitleTextColor 
        /// <summary>
        /// The summary section has separate brushes and fonts for its title, value, label and
        /// units; each starts null.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipSummaryTitleTextColor;
        internal const string DataToolTipSummaryTitleTextColorPropertyName = "DataToolTipSummaryTitleTextColor";
        #endregion // DataToolTipSummaryTitleTextColor

        #region DataToolTipSummaryTitleTextStyle 
        /// <summary>
        /// Summary title font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipSummaryTitleTextStyle;
        internal const string DataToolTipSummaryTitleTextStylePropertyName = "DataToolTipSummaryTitleTextStyle";
        #endregion // DataToolTipSummaryTitleTextStyle

        #region DataToolTipSummaryType 
        /// <summary>
        /// Typed with the legend enum DataLegendSummaryType and seeded from
        /// DefaultDataToolTipSummaryType.
        /// </summary>
        private DataLegendSummaryType _dataToolTipSummaryType =
            Change<DataLegendSummaryType>.CreateNewDefault(DefaultDataToolTipSummaryType, DataToolTipSummaryTypePropertyName);
        internal const string DataToolTipSummaryTypePropertyName = "DataToolTipSummaryType";
        #endregion // DataToolTipSummaryType

        #region DataToolTipSummaryTitleText 
        /// <summary>
        /// Summary title text, null until assigned.
        /// </summary>
        private string _dataToolTipSummaryTitleText;
        internal const string DataToolTipSummaryTitleTextPropertyName = "DataToolTipSummaryTitleText";
        #endregion // DataToolTipSummaryTitleText

        #region DataToolTipSummaryTitleTextMargin 
        /// <summary>
        /// Name string for the summary title margin.
        /// </summary>
        internal const string DataToolTipSummaryTitleTextMarginPropertyName = "DataToolTipSummaryTitleTextMargin";
        #endregion // DataToolTipSummaryTitleTextMargin

        #region DataToolTipSummaryRowMargin 
        /// <summary>
        /// Name string for the summary row margin.
        /// </summary>
        internal const string DataToolTipSummaryRowMarginPropertyName = "DataToolTipSummaryRowMargin";
        #endregion // DataToolTipSummaryRowMargin

        #region DataToolTipSummaryValueTextColor 
        /// <summary>
        /// Summary value brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipSummaryValueTextColor;
        internal const string DataToolTipSummaryValueTextColorPropertyName = "DataToolTipSummaryValueTextColor";
        #endregion // DataToolTipSummaryValueTextColor

        #region DataToolTipSummaryValueTextStyle 
        /// <summary>
        /// Summary value font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipSummaryValueTextStyle;
        internal const string DataToolTipSummaryValueTextStylePropertyName = "DataToolTipSummaryValueTextStyle";
        #endregion // DataToolTipSummaryValueTextStyle

        #region DataToolTipSummaryLabelText 
        /// <summary>
        /// Summary label text, null until assigned.
        /// </summary>
        private string _dataToolTipSummaryLabelText;
        internal const string DataToolTipSummaryLabelTextPropertyName = "DataToolTipSummaryLabelText";
        #endregion // DataToolTipSummaryLabelText

        #region DataToolTipSummaryLabelTextColor 
        /// <summary>
        /// Summary label brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipSummaryLabelTextColor;
        internal const string DataToolTipSummaryLabelTextColorPropertyName = "DataToolTipSummaryLabelTextColor";
        #endregion // DataToolTipSummaryLabelTextColor

        #region DataToolTipSummaryLabelTextStyle 
        /// <summary>
        /// Summary label font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipSummaryLabelTextStyle;
        internal const string DataToolTipSummaryLabelTextStylePropertyName = "DataToolTipSummaryLabelTextStyle";
        #endregion // DataToolTipSummaryLabelTextStyle

        #region DataToolTipSummaryUnitsText 
        /// <summary>
        /// Summary units text, kept apart from the general units text further down; null until
        /// assigned.
        /// </summary>
        private string _dataToolTipSummaryUnitsText;
        internal const string DataToolTipSummaryUnitsTextPropertyName = "DataToolTipSummaryUnitsText";
        #endregion // DataToolTipSummaryUnitsText

        #region DataToolTipSummaryUnitsTextColor 
        /// <summary>
        /// Summary units brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipSummaryUnitsTextColor;
        internal const string DataToolTipSummaryUnitsTextColorPropertyName = "DataToolTipSummaryUnitsTextColor";
        #endregion // DataToolTipSummaryUnitsTextColor

        #region DataToolTipSummaryUnitsTextStyle 
        /// <summary>
        /// Summary units font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipSummaryUnitsTextStyle;
        internal const string DataToolTipSummaryUnitsTextStylePropertyName = "DataToolTipSummaryUnitsTextStyle";
        #endregion // DataToolTipSummaryUnitsTextStyle

        #region DataToolTipBadgeMargin 
        /// <summary>
        /// Name string for the badge margin.
        /// </summary>
        internal const string DataToolTipBadgeMarginPropertyName = "DataToolTipBadgeMargin";
        #endregion // DataToolTipBadgeMargin

        #region DataToolTipBadgeShape 
        /// <summary>
        /// Same type as _LegendItemBadgeShape further down, but a separate field, so setting the
        /// tooltip badge shape leaves the legend badge shape as it was. Seeded from
        /// DefaultDataToolTipBadgeShape.
        /// </summary>
        private LegendItemBadgeShape _dataToolTipBadgeShape =
            Change<LegendItemBadgeShape>.CreateNewDefault(DefaultDataToolTipBadgeShape, DataToolTipBadgeShapePropertyName);
        internal const string DataToolTipBadgeShapePropertyName = "DataToolTipBadgeShape";
        #endregion // DataToolTipBadgeShape

        #region DataToolTipUnitsDisplayMode 
        /// <summary>
        /// Typed with DataLegendUnitsMode and seeded from DefaultDataToolTipUnitsDisplayMode.
        /// </summary>
        private DataLegendUnitsMode _dataToolTipUnitsDisplayMode =
            Change<DataLegendUnitsMode>.CreateNewDefault(DefaultDataToolTipUnitsDisplayMode, DataToolTipUnitsDisplayModePropertyName);
        internal const string DataToolTipUnitsDisplayModePropertyName = "DataToolTipUnitsDisplayMode";
        #endregion // DataToolTipUnitsDisplayMode

        #region DataToolTipUnitsText 
        /// <summary>
        /// General units text, distinct from the summary units text above; null until assigned.
        /// </summary>
        private string _dataToolTipUnitsText;
        internal const string DataToolTipUnitsTextPropertyName = "DataToolTipUnitsText";
        #endregion // DataToolTipUnitsText

        #region DataToolTipUnitsTextColor 
        /// <summary>
        /// Units brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipUnitsTextColor;
        internal const string DataToolTipUnitsTextColorPropertyName = "DataToolTipUnitsTextColor";
        #endregion // DataToolTipUnitsTextColor

        #region DataToolTipUnitsTextMargin 
        /// <summary>
        /// Name string for the units text margin.
        /// </summary>
        internal const string DataToolTipUnitsTextMarginPropertyName = "DataToolTipUnitsTextMargin";
        #endregion // DataToolTipUnitsTextMargin

        #region DataToolTipUnitsTextStyle 
        /// <summary>
        /// Units font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipUnitsTextStyle;
        internal const string DataToolTipUnitsTextStylePropertyName = "DataToolTipUnitsTextStyle";
        #endregion // DataToolTipUnitsTextStyle

        #region DataToolTipTitleTextMargin 
        /// <summary>
        /// Name string for the title text margin of the tooltip, unrelated to the chart TitleMargin
        /// further down.
        /// </summary>
        internal const string DataToolTipTitleTextMarginPropertyName = "DataToolTipTitleTextMargin";
        #endregion // DataToolTipTitleTextMargin

        #region DataToolTipTitleTextColor 
        /// <summary>
        /// Tooltip title brush, separate from the chart TitleForeground; null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipTitleTextColor;
        internal const string DataToolTipTitleTextColorPropertyName = "DataToolTipTitleTextColor";
        #endregion // DataToolTipTitleTextColor

        #region DataToolTipTitleTextStyle 
        /// <summary>
        /// Tooltip title font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipTitleTextStyle;
        internal const string DataToolTipTitleTextStylePropertyName = "DataToolTipTitleTextStyle";
        #endregion // DataToolTipTitleTextStyle

        #region DataToolTipLabelDisplayMode 
        /// <summary>
        /// Typed with DataLegendLabelMode and seeded from DefaultDataToolTipLabelDisplayMode.
        /// </summary>
        private DataLegendLabelMode _dataToolTipLabelDisplayMode =
            Change<DataLegendLabelMode>.CreateNewDefault(DefaultDataToolTipLabelDisplayMode, DataToolTipLabelDisplayModePropertyName);
        internal const string DataToolTipLabelDisplayModePropertyName = "DataToolTipLabelDisplayMode";
        #endregion // DataToolTipLabelDisplayMode

        #region DataToolTipLabelTextColor 
        /// <summary>
        /// Label brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _dataToolTipLabelTextColor;
        internal const string DataToolTipLabelTextColorPropertyName = "DataToolTipLabelTextColor";
        #endregion // DataToolTipLabelTextColor

        #region DataToolTipLabelTextMargin 
        /// <summary>
        /// Name string for the label text margin.
        /// </summary>
        internal const string DataToolTipLabelTextMarginPropertyName = "DataToolTipLabelTextMargin";
        #endregion // DataToolTipLabelTextMargin

        #region DataToolTipLabelTextStyle 
        /// <summary>
        /// Label font, null until assigned.
        /// </summary>
        private FontInfo _dataToolTipLabelTextStyle;
        internal const string DataToolTipLabelTextStylePropertyName = "DataToolTipLabelTextStyle";
        #endregion // DataToolTipLabelTextStyle

        /// <summary>
        /// Starts false on each new instance.
        /// </summary>
        private bool _areAxesInitialized;
        
        // Sorting and Filtering
        private ChartSortDescriptionCollection _sortDescriptions;
        /// <summary>
        /// The sort, group sort, group, filter, highlight filter and summary collections each have
        /// a matching _initial field below, so the live collection and the starting one are
        /// separate references.
        /// </summary>
        private ChartSortDescriptionCollection _groupSortDescriptions;
        private ChartSortDescriptionCollection _groupDescriptions;
        private FilterExpressionCollection _filterExpressions;
        private FilterExpressionCollection _highlightFilterExpressions;
        private ChartSummaryDescriptionCollection _summaryDescriptions;
        /// <summary>
        /// SortGroupParser and SummaryParser references, both null until assigned.
        /// </summary>
        private SortGroupParser _sortGroupParser;
        private SummaryParser _summaryParser;
        /// <summary>
        /// The six _initial collections mirror the six live ones above one for one; all start null.
        /// </summary>
        private ChartSortDescriptionCollection _initialSortDescriptions;
        private ChartSortDescriptionCollection _initialGroupSortDescriptions;
        private ChartSortDescriptionCollection _initialGroupDescriptions;
        private FilterExpressionCollection _initialHighlightFilterExpressions;
        private FilterExpressionCollection _initialFilterExpressions;
        private ChartSummaryDescriptionCollection _initialSummaryDescriptions;

        #region SelectionMode
        /// <summary>
        /// No initializer, so the field holds the zero member of SeriesSelectionMode until
        /// assigned, not a Default constant.
        /// </summary>
        private SeriesSelectionMode _selectionMode;
        private const string SelectionModePropertyName = "SelectionMode";
        #endregion // SelectionMode

        #region FocusMode
        /// <summary>
        /// Focus mode uses the same enum type as selection mode, so it accepts exactly the same
        /// values; it also starts at the enum's zero member.
        /// </summary>
        private SeriesSelectionMode _focusMode;
        private const string FocusModePropertyName = "FocusMode";
        #endregion // FocusMode


        #region SelectionBrush
        /// <summary>
        /// Selection brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _SelectionBrush;
        private const string SelectionBrushPropertyName = "SelectionBrush";
        #endregion // SelectionBrush


        #region FocusBrush
        /// <summary>
        /// Focus brush, kept apart from the selection brush; null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _FocusBrush;
        private const string FocusBrushPropertyName = "FocusBrush";
        #endregion // FocusBrush


        #region SelectionBehavior
        /// <summary>
        /// No initializer, so it holds the zero member of SeriesSelectionBehavior until assigned.
        /// </summary>
        private SeriesSelectionBehavior _selectionBehavior;
        private const string SelectionBehaviorPropertyName = "SelectionBehavior";
        #endregion // SelectionBehavior
        
        #region InitialSorts

        /// <summary>
        /// Sorts held as a string, apart from the ChartSortDescriptionCollection fields above; null
        /// until assigned.
        /// </summary>
        private string _initialSorts;
        internal const string InitialSortsPropertyName = "InitialSorts";

        #endregion //InitialSorts

        #region GroupSorts

        /// <summary>
        /// Unlike its neighbours this name carries no "Initial" prefix; the text is what matches,
        /// so keep it as it stands.
        /// </summary>
        private string _groupSorts;
        internal const string GroupSortsPropertyName = "GroupSorts";

        #endregion //GroupSorts

        #region InitialGroups

        /// <summary>
        /// Groups held as a string; null until assigned.
        /// </summary>
        private string _initialGroups;
        internal const string InitialGroupsPropertyName = "InitialGroups";

        #endregion //InitialGroups

        #region InitialFilter

        /// <summary>
        /// Filter held as a string; null until assigned.
        /// </summary>
        private string _initialFilter;
        internal const string InitialFilterPropertyName = "InitialFilter";

        #endregion //InitialFilter

        #region InitialHighlightFilter

        /// <summary>
        /// Highlight filter held as a string, separate from the plain filter; null until assigned.
        /// </summary>
        private string _initialHighlightFilter;
        internal const string InitialHighlightFilterPropertyName = "InitialHighlightFilter";

        #endregion //InitialHighlightFilter

        #region InitialSummaries

        /// <summary>
        /// Summaries held as a string; null until assigned.
        /// </summary>
        private string _initialSummaries;
        internal const string InitialSummariesPropertyName = "InitialSummaries";

        #endregion //InitialSummaries
        
        #region ItemsSource

        /// <summary>
        /// Protected, so derived charts can use the exact name text.
        /// </summary>
        protected const string ItemsSourcePropertyName = "ItemsSource";

        
        /// <summary>
        /// Typed object, so any value can be stored here, not only an IEnumerable; null until
        /// assigned.
        /// </summary>
        private object _ItemsSource;

        #endregion

        #region ActualItemsSource

        protected const string ActualItemsSourcePropertyName = "ActualItemsSource";

        
        /// <summary>
        /// Stored in its own field, so the actual source can differ from the assigned ItemsSource.
        /// </summary>
        private object _ActualItemsSource;

        #endregion

        #region HighlightedItemsSource - A.K.A. HighlightEntries
        protected const string HighlightedItemsSourcePropertyName = "HighlightedItemsSource";


        /// <summary>
        /// Typed object like ItemsSource; null until assigned.
        /// </summary>
        private object _HighlightedItemsSource;
        #endregion

        #region ActualHighlightedItemsSource
        protected const string ActualHighlightedItemsSourcePropertyName = "ActualHighlightedItemsSource";
        /// <summary>
        /// Separate from the assigned highlighted source, so the two can hold different objects.
        /// </summary>
        private object _ActualHighlightedItemsSource;
        #endregion

        #region IncludedProperties

        /// <summary>
        /// Property name list; null until assigned, and null differs from an empty array.
        /// </summary>
        private string[] _includedProperties;
        protected const string IncludedPropertiesPropertyName = "IncludedProperties";

        #endregion

        #region ExcludedProperties

        /// <summary>
        /// Exclusion counterpart of the list above, stored separately and null until assigned.
        /// </summary>
        private string[] _excludedProperties;
        protected const string ExcludedPropertiesPropertyName = "ExcludedProperties";

        #endregion // ExcludedProperties


        #region Brushes

        /// <summary>
        /// Name string for the assigned brush collection.
        /// </summary>
        protected const string BrushesPropertyName = "Brushes";

        
        /// <summary>
        /// BrushCollection reference, null until assigned.
        /// </summary>
        private BrushCollection _Brushes;
        #endregion // Brushes


        #region Outlines

        protected const string OutlinesPropertyName = "Outlines";

        
        /// <summary>
        /// Outline brush collection, separate from Brushes; null until assigned.
        /// </summary>
        private BrushCollection _Outlines;
        #endregion // Outlines

        #region ActualBrushes

        // NOTE: Not an "internal" property, but the consuming code wouldn't otherwise need to use this!
        protected const string ActualBrushesPropertyName = "ActualBrushes";

        
        /// <summary>
        /// Kept apart from _Brushes, so the assigned and actual collections can be different
        /// objects.
        /// </summary>
        private BrushCollection _ActualBrushes;
        #endregion // ActualBrushes

        #region ActualOutlines

        // NOTE: Not an "internal" property, but the consuming code wouldn't otherwise need to use this!
        protected const string ActualOutlinesPropertyName = "ActualOutlines";

        
        /// <summary>
        /// Actual outline collection, separate from _Outlines.
        /// </summary>
        private BrushCollection _ActualOutlines;
        #endregion // ActualOutlines

        #region Legend

        protected const string LegendPropertyName = "Legend";
        
        /// <summary>
        /// An ordinary strong reference typed LegendBase, unlike the weak IDataLegend in
        /// _attachedLegend above; the two legend fields are independent.
        /// </summary>
        private LegendBase _Legend;
        #endregion // Legend

        /// <summary>
        /// Horizontal and vertical zoom have separate names; only the strings are declared here.
        /// </summary>
        protected const string IsHorizontalZoomEnabledPropertyName = "IsHorizontalZoomEnabled";

        /// <summary>
        /// Vertical counterpart of the zoom name above.
        /// </summary>
        protected const string IsVerticalZoomEnabledPropertyName = "IsVerticalZoomEnabled";

        #region ShouldDisplayMockData

        protected const string ShouldDisplayMockDataPropertyName = "ShouldDisplayMockData";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _ShouldDisplayMockData;
        #endregion // ShouldDisplayMockData

        #region ShouldUseSkeletonStyleForMockData

        protected const string ShouldUseSkeletonStyleForMockDataPropertyName = "ShouldUseSkeletonStyleForMockData";

        
        /// <summary>
        /// Separate from ShouldDisplayMockData; starts false.
        /// </summary>
        private bool _ShouldUseSkeletonStyleForMockData;
        #endregion // ShouldUseSkeletonStyleForMockData


        #region ShouldSimulateHoverMoveCrosshairPoint

        protected const string ShouldSimulateHoverMoveCrosshairPointPropertyName = "ShouldSimulateHoverMoveCrosshairPoint";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _ShouldSimulateHoverMoveCrosshairPoint;
        #endregion // ShouldSimulateHoverMoveCrosshairPoint

        #region HighlightedValuesDisplayMode

        /// <summary>
        /// Name string only for the highlighted values display mode.
        /// </summary>
        protected const string HighlightedValuesDisplayModePropertyName = "HighlightedValuesDisplayMode";

        #endregion // HighlightedValuesDisplayMode

        #region IsSeriesHighlightingEnabled

        protected const string IsSeriesHighlightingEnabledPropertyName = "IsSeriesHighlightingEnabled";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _IsSeriesHighlightingEnabled;
        #endregion // IsSeriesHighlightingEnabled

        #region HighlightedLegendItemVisibility

        protected const string HighlightedLegendItemVisibilityPropertyName = "HighlightedLegendItemVisibility";

        
        /// <summary>
        /// No initializer, so it holds default(Visibility), which is Visibility.Visible, until
        /// assigned.
        /// </summary>
        private System.Windows.Visibility _HighlightedLegendItemVisibility;
        #endregion // HighlightedLegendItemVisibility

        #region LegendItemVisibility

        protected const string LegendItemVisibilityPropertyName = "LegendItemVisibility";

        
        /// <summary>
        /// Also starts at Visibility.Visible, independently of the highlighted legend item
        /// visibility above.
        /// </summary>
        private System.Windows.Visibility _LegendItemVisibility;
        #endregion // LegendItemVisibility

        /// <summary>
        /// Name string only for the window rectangle.
        /// </summary>
        protected const string WindowRectPropertyName = "WindowRect";

        #region Title

        protected const string TitlePropertyName = "Title";

        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string _Title;
        #endregion // Title

        #region Subtitle


        /// <summary>
        /// Null until assigned; here the field is declared before its name constant, unlike Title,
        /// which is harmless since declaration order does not matter for these.
        /// </summary>
        private string _Subtitle;

        protected const string SubtitlePropertyName = "Subtitle";
        #endregion // Subtitle
        
        /// <summary>
        /// Title and subtitle alignment have separate name strings.
        /// </summary>
        protected const string TitleAlignmentPropertyName = "TitleAlignment";

        /// <summary>
        /// Subtitle counterpart of the title alignment name.
        /// </summary>
        protected const string SubtitleAlignmentPropertyName = "SubtitleAlignment";
        
        #region UnknownValuePlotting

        protected const string UnknownValuePlottingPropertyName = "UnknownValuePlotting";

        
        /// <summary>
        /// No initializer, so it holds the zero member of UnknownValuePlotting until assigned.
        /// </summary>
        private UnknownValuePlotting _UnknownValuePlotting;
        #endregion // UnknownValuePlotting

        protected const string ResolutionPropertyName = "Resolution";

        protected const string ThicknessPropertyName = "Thickness";
        
        #region OutlineMode 

        protected const string OutlineModePropertyName = "OutlineMode";

        
        /// <summary>
        /// Seeded from DefaultOutlineMode through Change&lt;T&gt;.CreateNewDefault rather than the
        /// enum's zero member.
        /// </summary>
        private SeriesOutlineMode _OutlineMode = Change<SeriesOutlineMode>.CreateNewDefault(DefaultOutlineMode, OutlineModePropertyName);
        #endregion // OutlineMode

        #region MarkerOutlineMode 

        protected const string MarkerOutlineModePropertyName = "MarkerOutlineMode";

        
        /// <summary>
        /// Seeded from DefaultMarkerOutlineMode.
        /// </summary>
        private MarkerOutlineMode _MarkerOutlineMode = Change<MarkerOutlineMode>.CreateNewDefault(DefaultMarkerOutlineMode, MarkerOutlineModePropertyName);
        #endregion // MarkerOutlineMode

        #region MarkerFillMode 

        protected const string MarkerFillModePropertyName = "MarkerFillMode";

        
        /// <summary>
        /// Seeded from DefaultMarkerFillMode.
        /// </summary>
        private MarkerFillMode _MarkerFillMode = Change<MarkerFillMode>.CreateNewDefault(DefaultMarkerFillMode, MarkerFillModePropertyName);
        #endregion // MarkerFillMode

        #region MarkerFillOpacity

        /// <summary>
        /// Name string only for marker fill opacity.
        /// </summary>
        protected const string MarkerFillOpacityPropertyName = "MarkerFillOpacity";
        #endregion // MarkerFillOpacity


        #region MarkerThickness

        /// <summary>
        /// Name string only for marker thickness.
        /// </summary>
        protected const string MarkerThicknessPropertyName = "MarkerThickness";

        #endregion // MarkerThickness


        #region MarkerTypes

        protected const string MarkerTypesPropertyName = "MarkerTypes";

        
        /// <summary>
        /// MarkerTypeCollection reference, null until assigned.
        /// </summary>
        private MarkerTypeCollection _MarkerTypes;

        #endregion // MarkerTypes
        /// <summary>
        /// Name string only for the automatic marker behavior.
        /// </summary>
        protected const string MarkerAutomaticBehaviorPropertyName = "MarkerAutomaticBehavior";

        #region MarkerBrushes

        protected const string MarkerBrushesPropertyName = "MarkerBrushes";

        
        /// <summary>
        /// Marker fill brushes, separate from the series Brushes collection; null until assigned.
        /// </summary>
        private BrushCollection _MarkerBrushes;
        #endregion // MarkerBrushes

        #region MarkerOutlines

        protected const string MarkerOutlinesPropertyName = "MarkerOutlines";

        
        /// <summary>
        /// Marker outline brushes, separate from the series Outlines collection; null until
        /// assigned.
        /// </summary>
        private BrushCollection _MarkerOutlines;
        #endregion // MarkerOutlines

        #region MarkerMaxCount

        /// <summary>
        /// Name string only for the marker maximum count.
        /// </summary>
        protected const string MarkerMaxCountPropertyName = "MarkerMaxCount";

        #endregion // MarkerMaxCount

        #region AreaFillOpacity

        /// <summary>
        /// Name string only for area fill opacity.
        /// </summary>
        protected const string AreaFillOpacityPropertyName = "AreaFillOpacity";

       #endregion // AreaFillOpacity


        #region AnimateSeriesWhenAxisRangeChanges

        protected const string AnimateSeriesWhenAxisRangeChangesPropertyName = "AnimateSeriesWhenAxisRangeChanges";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _AnimateSeriesWhenAxisRangeChanges;
        #endregion // AnimateSeriesWhenAxisRangeChanges

        #region TrendLineBrushes

        protected const string TrendLineBrushesPropertyName = "TrendLineBrushes";

        
        /// <summary>
        /// Trend line brushes, a separate BrushCollection from the series brushes; null until
        /// assigned.
        /// </summary>
        private BrushCollection _TrendLineBrushes;
        #endregion // TrendLineBrushes

        #region TrendLineType

        protected const string TrendLineTypePropertyName = "TrendLineType";

        
        /// <summary>
        /// Seeded through the single-argument CreateNewDefault overload with DefaultTrendLineType
        /// only; no property name is passed here.
        /// </summary>
        private TrendLineType _TrendLineType =
            Change<TrendLineType>.CreateNewDefault(DefaultTrendLineType);
        #endregion // TrendLineType


        #region TrendLineThickness

        /// <summary>
        /// Name string only for trend line thickness.
        /// </summary>
        protected const string TrendLineThicknessPropertyName = "TrendLineThickness";

        #endregion // TrendLineThickness

        #region TrendLineTypes


        /// <summary>
        /// Internal, unlike the protected trend line names around it, so any code in the assembly
        /// can use this text.
        /// </summary>
        internal const string TrendLineTypesPropertyName = "TrendLineTypes";

        
        /// <summary>
        /// A collection of trend line types, held apart from the single _TrendLineType above; null
        /// until assigned.
        /// </summary>
        private TrendLineTypeCollection _TrendLineTypes;

        #endregion // TrendLineTypes
        #region TrendLineLayerUseLegend

        protected const string TrendLineLayerUseLegendPropertyName = "TrendLineLayerUseLegend";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _TrendLineLayerUseLegend;
        #endregion // TrendLineLayerUseLegend

        #region AlignsGridLinesToPixels

        protected const string AlignsGridLinesToPixelsPropertyName = "AlignsGridLinesToPixels";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _AlignsGridLinesToPixels;
        #endregion // AlignsGridLinesToPixels

        #region PlotAreaMargin


        /// <summary>
        /// Internal name string for the plot area margin.
        /// </summary>
        internal const string PlotAreaMarginPropertyName = "PlotAreaMargin";

        #endregion //PlotAreaMargin


        #region HighlightingDismissDelayMilliseconds

        /// <summary>
        /// The three dismiss delay names for highlighting, focus and selection are separate
        /// strings; only the names are declared.
        /// </summary>
        protected const string HighlightingDismissDelayMillisecondsPropertyName = "HighlightingDismissDelayMilliseconds";

        #endregion // HighlightingDismissDelayMilliseconds

        #region FocusDismissDelayMilliseconds

        /// <summary>
        /// Focus counterpart of the highlighting dismiss delay name.
        /// </summary>
        protected const string FocusDismissDelayMillisecondsPropertyName = "FocusDismissDelayMilliseconds";

        #endregion // FocusDismissDelayMilliseconds

        #region SelectionDismissDelayMilliseconds

        /// <summary>
        /// Selection counterpart of the dismiss delay names.
        /// </summary>
        protected const string SelectionDismissDelayMillisecondsPropertyName = "SelectionDismissDelayMilliseconds";

        #endregion // SelectionDismissDelayMilliseconds

        #region ComputedPlotAreaMarginMode

        protected const string ComputedPlotAreaMarginModePropertyName = "ComputedPlotAreaMarginMode";
        
        /// <summary>
        /// No initializer, so it holds the zero member of ComputedPlotAreaMarginMode until
        /// assigned.
        /// </summary>
        private ComputedPlotAreaMarginMode _ComputedPlotAreaMarginMode;
        #endregion // ComputedPlotAreaMarginMode

        #region SeriesPlotAreaMarginHorizontalMode

        protected const string SeriesPlotAreaMarginHorizontalModePropertyName = "SeriesPlotAreaMarginHorizontalMode";
        
        /// <summary>
        /// Horizontal and vertical series margin modes use different enum types, so values cannot
        /// cross between them without a cast; each starts at its enum's zero member.
        /// </summary>
        private SeriesPlotAreaMarginHorizontalMode _SeriesPlotAreaMarginHorizontalMode;
        #endregion // SeriesPlotAreaMarginHorizontalMode

        #region SeriesPlotAreaMarginVerticalMode

        protected const string SeriesPlotAreaMarginVerticalModePropertyName = "SeriesPlotAreaMarginVerticalMode";
        
        /// <summary>
        /// Vertical counterpart typed SeriesPlotAreaMarginVerticalMode.
        /// </summary>
        private SeriesPlotAreaMarginVerticalMode _SeriesPlotAreaMarginVerticalMode;
        #endregion // SeriesPlotAreaMarginVerticalMode

        #region HighlightingMode

        protected const string HighlightingModePropertyName = "HighlightingMode";
        
        /// <summary>
        /// Starts at the zero member of SeriesHighlightingMode.
        /// </summary>
        private SeriesHighlightingMode _HighlightingMode;
        #endregion // HighlightingMode

        #region HighlightingBehavior

        protected const string HighlightingBehaviorPropertyName = "HighlightingBehavior";
        
        /// <summary>
        /// Starts at the zero member of SeriesHighlightingBehavior.
        /// </summary>
        private SeriesHighlightingBehavior _HighlightingBehavior;
        #endregion // HighlightingBehavior

        #region HighlightingFadeOpacity

        /// <summary>
        /// Name string only for the fade opacity.
        /// </summary>
        protected const string HighlightingFadeOpacityPropertyName = "HighlightingFadeOpacity";

        #endregion // HighlightingFadeOpacity

        #region LegendHighlightingMode

        protected const string LegendHighlightingModePropertyName = "LegendHighlightingMode";
        
        /// <summary>
        /// Starts at the zero member of LegendHighlightingMode, independent of the series
        /// highlighting mode.
        /// </summary>
        private LegendHighlightingMode _LegendHighlightingMode;
        #endregion // LegendHighlightingMode

        #region LegendItemBadgeShape

        protected const string LegendItemBadgeShapePropertyName = "LegendItemBadgeShape";

        
        /// <summary>
        /// Same type as the tooltip badge shape but no initializer, so it starts at the enum's zero
        /// member rather than a Default constant.
        /// </summary>
        private LegendItemBadgeShape _LegendItemBadgeShape;
        #endregion // LegendItemBadgeShape

        #region LegendItemBadgeMode

        protected const string LegendItemBadgeModePropertyName = "LegendItemBadgeMode";

        
        /// <summary>
        /// Starts at the zero member of LegendItemBadgeMode.
        /// </summary>
        private LegendItemBadgeMode _LegendItemBadgeMode;
        #endregion // LegendItemBadgeMode

        #region TrendLinePeriod

        /// <summary>
        /// Private, unlike the protected trend line names, so derived chart classes cannot refer to
        /// this text.
        /// </summary>
        private const string TrendLinePeriodPropertyName = "TrendLinePeriod";

       #endregion // TrendLinePeriod


        #region ToolTipType

        /// <summary>
        /// Name string only for the tooltip type.
        /// </summary>
        protected const string ToolTipTypePropertyName = "ToolTipType";

        #endregion // ToolTipType

        #region CrosshairsDisplayMode

        /// <summary>
        /// Internal name string for the crosshairs display mode.
        /// </summary>
        internal const string CrosshairsDisplayModePropertyName = "CrosshairsDisplayMode";
        
        /// <summary>
        /// Starts at the zero member of CrosshairsDisplayMode.
        /// </summary>
        private CrosshairsDisplayMode _CrosshairsDisplayMode;
        #endregion // CrosshairsDisplayMode

        #region CrosshairsSnapToData

        /// <summary>
        /// Name string for crosshair snapping.
        /// </summary>
        protected const string CrosshairsSnapToDataPropertyName = "CrosshairsSnapToData";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _CrosshairsSnapToData;
        #endregion // CrosshairsSnapToData

        #region CrosshairsLineVerticalStroke

        /// <summary>
        /// Internal name for the vertical line stroke; its brush field below starts null.
        /// </summary>
        internal const string CrosshairsLineVerticalStrokePropertyName = "CrosshairsLineVerticalStroke";
        
        //// NOTE: The default styling of this bound to H/V lines is done in XamDataChart.CrosshairsLineSettings.cs.
        private System.Windows.Media.Brush _CrosshairsLineVerticalStroke;
        #endregion // CrosshairsLineVerticalStroke

        #region CrosshairsLineThickness

        /// <summary>
        /// Name string only; one thickness name covers both crosshair lines.
        /// </summary>
        internal const string CrosshairsLineThicknessPropertyName = "CrosshairsLineThickness";
        #endregion // CrosshairsLineThickness

        #region CrosshairsLineHorizontalStroke

        /// <summary>
        /// Horizontal counterpart of the vertical stroke name; its brush field starts null.
        /// </summary>
        internal const string CrosshairsLineHorizontalStrokePropertyName = "CrosshairsLineHorizontalStroke";
        
        //// NOTE: The default styling of this bound to H/V lines is done in XamDataChart.CrosshairsLineSettings.cs.
        private System.Windows.Media.Brush _CrosshairsLineHorizontalStroke;
        #endregion // CrosshairsLineHorizontalStroke

        #region CrosshairsAnnotationEnabled

        /// <summary>
        /// Name string only for crosshair annotations.
        /// </summary>
        protected const string CrosshairsAnnotationEnabledPropertyName = "CrosshairsAnnotationEnabled";

        #endregion // CrosshairsAnnotationEnabled


        #region CrosshairsSkipZeroValueFragments

        /// <summary>
        /// Name string for skipping zero-value fragments.
        /// </summary>
        protected const string CrosshairsSkipZeroValueFragmentsPropertyName = "CrosshairsSkipZeroValueFragments";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _CrosshairsSkipZeroValueFragments;
        #endregion // CrosshairsSkipZeroValueFragments

        #region CrosshairsSkipInvalidData

        protected const string CrosshairsSkipInvalidDataPropertyName = "CrosshairsSkipInvalidData";

        
        /// <summary>
        /// Starts false, separate from the zero-value flag above.
        /// </summary>
        private bool _CrosshairsSkipInvalidData;
        #endregion // CrosshairsSkipInvalidData

        #region CrosshairsAnnotationXAxisBackground

        /// <summary>
        /// X axis and Y axis annotation brushes are stored in separate fields; each starts null.
        /// </summary>
        internal const string CrosshairsAnnotationXAxisBackgroundPropertyName = "CrosshairsAnnotationXAxisBackground";
        
        //// NOTE: The default styling of this bound to H/V lines is done in XamDataChart.CrosshairsLineSettings.cs.
        private System.Windows.Media.Brush _CrosshairsAnnotationXAxisBackground;
        #endregion // CrosshairsAnnotationXAxisBackground

        #region CrosshairsAnnotationYAxisBackground

        /// <summary>
        /// Y axis counterpart of the background name above.
        /// </summary>
        internal const string CrosshairsAnnotationYAxisBackgroundPropertyName = "CrosshairsAnnotationYAxisBackground";
        
        //// NOTE: The default styling of this bound to H/V lines is done in XamDataChart.CrosshairsLineSettings.cs.
        private System.Windows.Media.Brush _CrosshairsAnnotationYAxisBackground;
        #endregion // CrosshairsAnnotationYAxisBackground

        #region CrosshairsAnnotationXAxisTextColor

        /// <summary>
        /// X axis annotation text brush name; its field starts null.
        /// </summary>
        internal const string CrosshairsAnnotationXAxisTextColorPropertyName = "CrosshairsAnnotationXAxisTextColor";
        
        //// NOTE: The default styling of this bound to H/V lines is done in XamDataChart.CrosshairsLineSettings.cs.
        private System.Windows.Media.Brush _CrosshairsAnnotationXAxisTextColor;
        #endregion // CrosshairsAnnotationXAxisTextColor

        #region CrosshairsAnnotationYAxisTextColor

        /// <summary>
        /// Y axis annotation text brush name; its field starts null.
        /// </summary>
        internal const string CrosshairsAnnotationYAxisTextColorPropertyName = "CrosshairsAnnotationYAxisTextColor";
        
        //// NOTE: The default styling of this bound to H/V lines is done in XamDataChart.CrosshairsLineSettings.cs.
        private System.Windows.Media.Brush _CrosshairsAnnotationYAxisTextColor;
        #endregion // CrosshairsAnnotationYAxisTextColor

        #region CrosshairsAnnotationXAxisPrecision

        /// <summary>
        /// Name string only for X axis annotation precision.
        /// </summary>
        internal const string CrosshairsAnnotationXAxisPrecisionPropertyName = "CrosshairsAnnotationXAxisPrecision";
        #endregion // CrosshairsAnnotationXAxisPrecision

        #region CrosshairsAnnotationYAxisPrecision

        /// <summary>
        /// Name string only for Y axis annotation precision.
        /// </summary>
        internal const string CrosshairsAnnotationYAxisPrecisionPropertyName = "CrosshairsAnnotationYAxisPrecision";
        #endregion // CrosshairsAnnotationYAxisPrecision

        #region ShouldAvoidAxisAnnotationCollisions

        protected const string ShouldAvoidAxisAnnotationCollisionsPropertyName = "ShouldAvoidAxisAnnotationCollisions";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _ShouldAvoidAxisAnnotationCollisions;
        #endregion // ShouldAvoidAxisAnnotationCollisions

        #region ShouldPanOnMaximumZoom

        /// <summary>
        /// Name string only for panning at maximum zoom.
        /// </summary>
        protected const string ShouldPanOnMaximumZoomPropertyName = "ShouldPanOnMaximumZoom";

       #endregion // ShouldPanOnMaximumZoom


        #region FinalValueAnnotationsVisible

        internal const string FinalValueAnnotationsVisiblePropertyName = "FinalValueAnnotationsVisible";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _FinalValueAnnotationsVisible;
        #endregion // FinalValueAnnotationsVisible
        #region FinalValueAnnotationsBackground

        internal const string FinalValueAnnotationsBackgroundPropertyName = "FinalValueAnnotationsBackground";
        
        /// <summary>
        /// Final value annotation background, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _FinalValueAnnotationsBackground;
        #endregion // FinalValueAnnotationsBackground

        #region FinalValueAnnotationsTextColor

        internal const string FinalValueAnnotationsTextColorPropertyName = "FinalValueAnnotationsTextColor";
        
        /// <summary>
        /// Final value annotation text brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _FinalValueAnnotationsTextColor;
        #endregion // FinalValueAnnotationsTextColor

        #region FinalValueAnnotationsPrecision

        /// <summary>
        /// Name string only for final value annotation precision.
        /// </summary>
        internal const string FinalValueAnnotationsPrecisionPropertyName = "FinalValueAnnotationsPrecision";

        #endregion // FinalValueAnnotationsPrecision


        #region AutoCalloutsVisible

        internal const string AutoCalloutsVisiblePropertyName = "AutoCalloutsVisible";

        
        /// <summary>
        /// Automatic callout visibility is a separate bool from _CalloutsVisible, so each can be on
        /// or off independently; both start false.
        /// </summary>
        private bool _autoCalloutsVisible;
        #endregion // AutoCalloutsVisible

        #region CalloutsVisible

        internal const string CalloutsVisiblePropertyName = "CalloutsVisible";

        
        /// <summary>
        /// Starts false, independent of _autoCalloutsVisible.
        /// </summary>
        private bool _CalloutsVisible;
        #endregion // CalloutsVisible
        protected const string CalloutStyleUpdatingEventEnabledPropertyName = "CalloutStyleUpdatingEventEnabled";
        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _CalloutStyleUpdatingEventEnabled;

        /// <summary>
        /// Name string only.
        /// </summary>
        protected const string UseValueForAutoCalloutLabelsPropertyName = "UseValueForAutoCalloutLabels";

        #region CalloutCollisionMode

        protected const string CalloutCollisionModePropertyName = "CalloutCollisionMode";

        
        /// <summary>
        /// Seeded from DefaultCalloutCollisionMode through Change&lt;T&gt;.CreateNewDefault.
        /// </summary>
        private CalloutCollisionMode _CalloutCollisionMode = Change<CalloutCollisionMode>.CreateNewDefault(DefaultCalloutCollisionMode, CalloutCollisionModePropertyName);
        #endregion // CalloutCollisionMode

        #region CalloutsUseItemColorForFill

        protected const string CalloutsUseItemColorForFillPropertyName = "CalloutsUseItemColorForFill";

        
        /// <summary>
        /// Seeded from DefaultCalloutsUseItemColorForFill, so the start value is that constant
        /// rather than false.
        /// </summary>
        private bool _CalloutsUseItemColorForFill =
            Change<bool>.CreateNewDefault(DefaultCalloutsUseItemColorForFill, CalloutsUseItemColorForFillPropertyName);
        #endregion // CalloutsUseItemColorForFill

        #region CalloutsUseItemColorForOutline

        protected const string CalloutsUseItemColorForOutlinePropertyName = "CalloutsUseItemColorForOutline";

        
        /// <summary>
        /// Seeded from DefaultCalloutsUseItemColorForOutline, independent of the fill flag above.
        /// </summary>
        private bool _CalloutsUseItemColorForOutline =
            Change<bool>.CreateNewDefault(DefaultCalloutsUseItemColorForOutline, CalloutsUseItemColorForOutlinePropertyName);
        #endregion // CalloutsUseItemColorForOutline

        #region CalloutsUseAutoContrastingLabelColors

        protected const string CalloutsUseAutoContrastingLabelColorsPropertyName = "CalloutsUseAutoContrastingLabelColors";

        
        /// <summary>
        /// Seeded from DefaultCalloutsUseAutoContrastingLabelColors.
        /// </summary>
        private bool _CalloutsUseAutoContrastingLabelColors =
            Change<bool>.CreateNewDefault(DefaultCalloutsUseAutoContrastingLabelColors, CalloutsUseAutoContrastingLabelColorsPropertyName);
        #endregion // CalloutsUseAutoContrastingLabelColors

        #region CalloutsStrokeThickness

        /// <summary>
        /// Name string only for callout stroke thickness.
        /// </summary>
        protected const string CalloutsStrokeThicknessPropertyName = "CalloutsStrokeThickness";


        #endregion // CalloutsStrokeThickness

        #region CalloutsBackground

        protected const string CalloutsBackgroundPropertyName = "CalloutsBackground";

        
        /// <summary>
        /// Callout brushes for background, outline, text, light text, dark text and leader each
        /// have their own field; all start null.
        /// </summary>
        private System.Windows.Media.Brush _CalloutsBackground;
        #endregion // CalloutsBackground

        #region CalloutsOutline

        protected const string CalloutsOutlinePropertyName = "CalloutsOutline";

        
        /// <summary>
        /// Outline brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _CalloutsOutline;
        #endregion // CalloutsOutline

        #region CalloutsTextColor

        protected const string CalloutsTextColorPropertyName = "CalloutsTextColor";

        
        /// <summary>
        /// Text brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _CalloutsTextColor;
        #endregion // CalloutsTextColor

        #region CalloutsLightTextColor

        protected const string CalloutsLightTextColorPropertyName = "CalloutsLightTextColor";

        
        /// <summary>
        /// Light text brush, separate from the dark one below; null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _CalloutsLightTextColor;
        #endregion // CalloutsLightTextColor

        #region CalloutsDarkTextColor

        protected const string CalloutsDarkTextColorPropertyName = "CalloutsDarkTextColor";

        
        /// <summary>
        /// Dark text brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _CalloutsDarkTextColor;
        #endregion // CalloutsDarkTextColor

        #region CalloutsLeaderBrush

        protected const string CalloutsLeaderBrushPropertyName = "CalloutsLeaderBrush";

        
        /// <summary>
        /// Leader brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _CalloutsLeaderBrush;
        #endregion // CalloutsLeaderBrush

        #region CalloutsAutoLabelPrecision

        /// <summary>
        /// Name string only for automatic label precision.
        /// </summary>
        protected const string CalloutsAutoLabelPrecisionPropertyName = "CalloutsAutoLabelPrecision";

       #endregion // CalloutsAutoLabelPrecision

        #region CalloutsItemsSource

        protected const string CalloutsItemsSourcePropertyName = "CalloutsItemsSource";

        
        /// <summary>
        /// Typed IEnumerable, unlike ItemsSource, which is object, so only enumerable values can be
        /// stored here; null until assigned.
        /// </summary>
        private System.Collections.IEnumerable _CalloutsItemsSource;
        #endregion // CalloutsItemsSource
        

        #region CalloutsAllowedPositions

        protected const string CalloutsAllowedPositionsPropertyName = "CalloutsAllowedPositions";

        
        /// <summary>
        /// CalloutPlacementPositionsCollection reference, null until assigned.
        /// </summary>
        private CalloutPlacementPositionsCollection _CalloutsAllowedPositions;
        #endregion // CalloutsAllowedPositions
        #region CalloutsXMemberPath

        protected const string CalloutsXMemberPathPropertyName = "CalloutsXMemberPath";

        
        /// <summary>
        /// Member path text, null until assigned.
        /// </summary>
        private string _CalloutsXMemberPath;
        #endregion // CalloutsXMemberPath

        #region CalloutsYMemberPath

        protected const string CalloutsYMemberPathPropertyName = "CalloutsYMemberPath";

        
        /// <summary>
        /// Y counterpart of the X member path; null until assigned.
        /// </summary>
        private string _CalloutsYMemberPath;
        #endregion // CalloutsYMemberPath

        #region CalloutsLabelMemberPath

        /// <summary>
        /// Name string only for the label member path.
        /// </summary>
        protected const string CalloutsLabelMemberPathPropertyName = "CalloutsLabelMemberPath";

        #endregion // CalloutsLabelMemberPath

        #region CalloutsContentMemberPath

        /// <summary>
        /// Name string only for the content member path.
        /// </summary>
        protected const string CalloutsContentMemberPathPropertyName = "CalloutsContentMemberPath";

        #endregion // CalloutsContentMemberPath

        
        #region CalloutsTextStyle 

        protected const string CalloutsTextStylePropertyName = "CalloutsTextStyle";
        
        /// <summary>
        /// Callout font, null until assigned.
        /// </summary>
        private FontInfo _CalloutsTextStyle;
        #endregion // CalloutsTextStyle

        #region ValueLines


        internal const string ValueLinesPropertyName = "ValueLines";

        
        /// <summary>
        /// ValueModeCollection reference, null until assigned.
        /// </summary>
        private ValueModeCollection _ValueLines;

        #endregion // ValueLines
        #region ValueLinesBrushes


        internal const string ValueLinesBrushesPropertyName = "ValueLinesBrushes";

        
        /// <summary>
        /// Value line brushes, separate from the series brushes; null until assigned.
        /// </summary>
        private BrushCollection _ValueLinesBrushes;
        #endregion // ValueLinesBrushes

        #region ValueLinesThickness


        /// <summary>
        /// Name string only for value line thickness.
        /// </summary>
        internal const string ValueLinesThicknessPropertyName = "ValueLinesThickness";

       #endregion // ValueLinesThickness


        #region SeriesValueLayerUseLegend
        
        protected const string SeriesValueLayerUseLegendPropertyName = "SeriesValueLayerUseLegend";

        
        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _SeriesValueLayerUseLegend;
        #endregion // SeriesValueLayerUseLegend

        #region HorizontalViewScrollbarMode

        
        /// <summary>
        /// Seeded from DefaultHorizontalViewScrollbarMode; the initializer uses the name constant
        /// on the next line, which is allowed because consts are fixed at compile time.
        /// </summary>
        private SeriesViewerScrollbarMode _HorizontalViewScrollbarMode = Change<SeriesViewerScrollbarMode>.CreateNewDefault(DefaultHorizontalViewScrollbarMode, HorizontalViewScrollbarModePropertyName);
        internal const string HorizontalViewScrollbarModePropertyName = "HorizontalViewScrollbarMode";
        #endregion // HorizontalViewScrollbarMode

#region VerticalViewScrollbarMode

        
        /// <summary>
        /// Vertical mode, seeded from its own Default constant and independent of the horizontal
        /// one.
        /// </summary>
        private SeriesViewerScrollbarMode _VerticalViewScrollbarMode = Change<SeriesViewerScrollbarMode>.CreateNewDefault(DefaultVerticalViewScrollbarMode, VerticalViewScrollbarModePropertyName);
        internal const string VerticalViewScrollbarModePropertyName = "VerticalViewScrollbarMode";
        #endregion // VerticalViewScrollbarMode


        #region HorizontalViewScrollbarPosition

        
        /// <summary>
        /// Seeded from DefaultHorizontalViewScrollbarPosition.
        /// </summary>
        private SeriesViewerHorizontalScrollbarPosition _HorizontalViewScrollbarPosition = Change<SeriesViewerHorizontalScrollbarPosition>.CreateNewDefault(DefaultHorizontalViewScrollbarPosition, HorizontalViewScrollbarPositionPropertyName);
        internal const string HorizontalViewScrollbarPositionPropertyName = "HorizontalViewScrollbarPosition";
        #endregion // HorizontalViewScrollbarPosition


        #region VerticalViewScrollbarPosition

        
        /// <summary>
        /// Seeded from DefaultVerticalViewScrollbarPosition; horizontal and vertical positions use
        /// different enum types.
        /// </summary>
        private SeriesViewerVerticalScrollbarPosition _VerticalViewScrollbarPosition = Change<SeriesViewerVerticalScrollbarPosition>.CreateNewDefault(DefaultVerticalViewScrollbarPosition, VerticalViewScrollbarPositionPropertyName);
        internal const string VerticalViewScrollbarPositionPropertyName = "VerticalViewScrollbarPosition";
        #endregion // VerticalViewScrollbarPosition
        

        #region HorizontalViewScrollbarFill

        
        /// <summary>
        /// Horizontal scrollbar fill, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _HorizontalViewScrollbarFill;
        internal const string HorizontalViewScrollbarFillPropertyName = "HorizontalViewScrollbarFill";
        #endregion // HorizontalViewScrollbarFill


        #region HorizontalViewScrollbarOutline

        
        /// <summary>
        /// Horizontal scrollbar outline, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _HorizontalViewScrollbarOutline;
        internal const string HorizontalViewScrollbarOutlinePropertyName = "HorizontalViewScrollbarOutline";
        #endregion // HorizontalViewScrollbarOutline

        #region HorizontalViewScrollbarStrokeThickness

        /// <summary>
        /// Name string only; the horizontal scrollbar names from here on have no fields in this
        /// list.
        /// </summary>
        internal const string HorizontalViewScrollbarStrokeThicknessPropertyName = "HorizontalViewScrollbarStrokeThickness";

        #endregion // HorizontalViewScrollbarStrokeThickness

        #region HorizontalViewScrollbarMaxOpacity

        /// <summary>
        /// Name string only for horizontal scrollbar maximum opacity.
        /// </summary>
        internal const string HorizontalViewScrollbarMaxOpacityPropertyName = "HorizontalViewScrollbarMaxOpacity";

        #endregion // HorizontalViewScrollbarMaxOpacity

        #region HorizontalViewScrollbarCornerRadius

        /// <summary>
        /// Name string only for horizontal scrollbar corner radius.
        /// </summary>
        internal const string HorizontalViewScrollbarCornerRadiusPropertyName = "HorizontalViewScrollbarCornerRadius";

        #endregion // HorizontalViewScrollbarCornerRadius

        #region HorizontalViewScrollbarHeight

        /// <summary>
        /// The horizontal bar has a height name, where the vertical bar has a width name.
        /// </summary>
        internal const string HorizontalViewScrollbarHeightPropertyName = "HorizontalViewScrollbarHeight";

        #endregion // HorizontalViewScrollbarHeight

        #region HorizontalViewScrollbarInset

        /// <summary>
        /// Name string only for horizontal scrollbar inset.
        /// </summary>
        internal const string HorizontalViewScrollbarInsetPropertyName = "HorizontalViewScrollbarInset";

        #endregion // HorizontalViewScrollbarInset

        #region HorizontalViewScrollbarTrackStartInset

        /// <summary>
        /// Track start inset name, separate from the end inset name below.
        /// </summary>
        internal const string HorizontalViewScrollbarTrackStartInsetPropertyName = "HorizontalViewScrollbarTrackStartInset";

        #endregion // HorizontalViewScrollbarTrackStartInset

        #region HorizontalViewScrollbarTrackEndInset

        /// <summary>
        /// Track end inset name.
        /// </summary>
        internal const string HorizontalViewScrollbarTrackEndInsetPropertyName = "HorizontalViewScrollbarTrackEndInset";

        #endregion // HorizontalViewScrollbarTrackEndInset

        #region HorizontalViewScrollbarShouldAddAutoTrackInsets

        /// <summary>
        /// Name string only for automatic track insets.
        /// </summary>
        internal const string HorizontalViewScrollbarShouldAddAutoTrackInsetsPropertyName = "HorizontalViewScrollbarShouldAddAutoTrackInsets";

        #endregion // HorizontalViewScrollbarShouldAddAutoTrackInsets
        #region VerticalViewScrollbarFill

        
        /// <summary>
        /// Vertical scrollbar fill, null until assigned, independent of the horizontal fill.
        /// </summary>
        private System.Windows.Media.Brush _VerticalViewScrollbarFill;
        internal const string VerticalViewScrollbarFillPropertyName = "VerticalViewScrollbarFill";
        #endregion // VerticalViewScrollbarFill


        #region VerticalViewScrollbarOutline

        
        /// <summary>
        /// Vertical scrollbar outline, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _VerticalViewScrollbarOutline;
        internal const string VerticalViewScrollbarOutlinePropertyName = "VerticalViewScrollbarOutline";
        #endregion // VerticalViewScrollbarOutline

        #region VerticalViewScrollbarStrokeThickness

        /// <summary>
        /// Name string only for vertical scrollbar stroke thickness.
        /// </summary>
        internal const string VerticalViewScrollbarStrokeThicknessPropertyName = "VerticalViewScrollbarStrokeThickness";

        #endregion // VerticalViewScrollbarStrokeThickness

        #region VerticalViewScrollbarMaxOpacity

        /// <summary>
        /// Name string only for vertical scrollbar maximum opacity.
        /// </summary>
        internal const string VerticalViewScrollbarMaxOpacityPropertyName = "VerticalViewScrollbarMaxOpacity";

        #endregion // VerticalViewScrollbarMaxOpacity

        #region VerticalViewScrollbarCornerRadius

        /// <summary>
        /// Name string only for vertical scrollbar corner radius.
        /// </summary>
        internal const string VerticalViewScrollbarCornerRadiusPropertyName = "VerticalViewScrollbarCornerRadius";

        #endregion // VerticalViewScrollbarCornerRadius

        #region VerticalViewScrollbarWidth

        /// <summary>
        /// Width name, the vertical counterpart of the horizontal height name.
        /// </summary>
        internal const string VerticalViewScrollbarWidthPropertyName = "VerticalViewScrollbarWidth";

        #endregion // VerticalViewScrollbarWidth

        #region VerticalViewScrollbarInset

        /// <summary>
        /// Name string only for vertical scrollbar inset.
        /// </summary>
        internal const string VerticalViewScrollbarInsetPropertyName = "VerticalViewScrollbarInset";

        #endregion // VerticalViewScrollbarInset

        #region VerticalViewScrollbarTrackStartInset

        /// <summary>
        /// Vertical track start inset name.
        /// </summary>
        internal const string VerticalViewScrollbarTrackStartInsetPropertyName = "VerticalViewScrollbarTrackStartInset";

        #endregion // VerticalViewScrollbarTrackStartInset

        #region VerticalViewScrollbarTrackEndInset

        /// <summary>
        /// Vertical track end inset name.
        /// </summary>
        internal const string VerticalViewScrollbarTrackEndInsetPropertyName = "VerticalViewScrollbarTrackEndInset";

        #endregion // VerticalViewScrollbarTrackEndInset

        #region VerticalViewScrollbarShouldAddAutoTrackInsets

        /// <summary>
        /// Name string only for vertical automatic track insets.
        /// </summary>
        internal const string VerticalViewScrollbarShouldAddAutoTrackInsetsPropertyName = "VerticalViewScrollbarShouldAddAutoTrackInsets";

        #endregion // VerticalViewScrollbarShouldAddAutoTrackInsets
        #region WindowRectMinWidth


        /// <summary>
        /// The WindowRect minimums and the WindowSize minimums below are four distinct name
        /// strings.
        /// </summary>
        internal const string WindowRectMinWidthPropertyName = "WindowRectMinWidth";

        #endregion // WindowRectMinWidth

        #region WindowRectMinHeight
        

        /// <summary>
        /// Height counterpart of the window rectangle minimum width name.
        /// </summary>
        internal const string WindowRectMinHeightPropertyName = "WindowRectMinHeight";

        
#endregion // WindowRectMinHeight


        #region WindowSizeMinWidth

        /// <summary>
        /// Window size minimum width name, distinct from the WindowRect minimum width.
        /// </summary>
        internal const string WindowSizeMinWidthPropertyName = "WindowSizeMinWidth";

        #endregion // WindowSizeMinWidth

        #region WindowSizeMinHeight


        /// <summary>
        /// Window size minimum height name.
        /// </summary>
        internal const string WindowSizeMinHeightPropertyName = "WindowSizeMinHeight";

        #endregion // WindowSizeMinHeight


        #region IsUserAnnotationsEnabled

        /// <summary>
        /// Starts false on each instance.
        /// </summary>
        private bool _IsUserAnnotationsEnabled;
        /// <summary>
        /// Internal name string for user annotations.
        /// </summary>
        internal const string IsUserAnnotationsEnabledPropertyName = "IsUserAnnotationsEnabled";
        #endregion // IsUserAnnotationsEnabled

        #region TitleForeground

        protected const string TitleForegroundPropertyName = "TitleForeground";

        
        /// <summary>
        /// Chart title brush, null until assigned.
        /// </summary>
        private System.Windows.Media.Brush _TitleForeground;
        #endregion // TitleForeground

        #region ToolTipStyle

        protected const string ToolTipStylePropertyName = "ToolTipStyle";

        
        /// <summary>
        /// WPF Style reference, null until assigned.
        /// </summary>
        private System.Windows.Style _ToolTipStyle;
        #endregion // ToolTipStyle


        #region TransitionInDuration

        /// <summary>
        /// Name string only for transition-in duration.
        /// </summary>
        protected const string TransitionInDurationPropertyName = "TransitionInDuration";

        #endregion // TransitionInDuration

        #region TransitionInEasingFunction

        protected const string TransitionInEasingFunctionPropertyName = "TransitionInEasingFunction";

        
        /// <summary>
        /// Easing function reference, null until assigned.
        /// </summary>
        private System.Windows.Media.Animation.EasingFunctionBase _TransitionInEasingFunction;
        #endregion // TransitionInEasingFunction

        #region TransitionOutDuration

        /// <summary>
        /// Name string only for transition-out duration.
        /// </summary>
        protected const string TransitionOutDurationPropertyName = "TransitionOutDuration";

        #endregion // TransitionOutDuration

        #region TransitionOutEasingFunction

        protected const string TransitionOutEasingFunctionPropertyName = "TransitionOutEasingFunction";

        
        /// <summary>
        /// Transition-out easing, separate from the transition-in easing; null until assigned.
        /// </summary>
        private System.Windows.Media.Animation.EasingFunctionBase _TransitionOutEasingFunction;
        #endregion // TransitionOutEasingFunction

        #region TransitionEasingFunction

        protected const string TransitionEasingFunctionPropertyName = "TransitionEasingFunction";

        
        /// <summary>
        /// General transition easing, a third field apart from the in and out ones; null until
        /// assigned.
        /// </summary>
        private System.Windows.Media.Animation.EasingFunctionBase _TransitionEasingFunction;
        #endregion //TransitionEasingFunction        

        #region TransitionDuration

        protected const string TransitionDurationPropertyName = "TransitionDuration";

        
        /// <summary>
        /// TimeSpan is a struct, so with no initializer it starts at TimeSpan.Zero.
        /// </summary>
        private System.TimeSpan _TransitionDuration;

        #endregion // TransitionDuration

        #region SelectionTransitionDuration

        /// <summary>
        /// Name string only for selection transition duration.
        /// </summary>
        protected const string SelectionTransitionDurationPropertyName = "SelectionTransitionDuration";

       #endregion // SelectionTransitionDuration

        #region FocusTransitionDuration

        /// <summary>
        /// Name string only for focus transition duration.
        /// </summary>
        protected const string FocusTransitionDurationPropertyName = "FocusTransitionDuration";

       #endregion // FocusTransitionDuration

        #region HighlightingTransitionDuration

        /// <summary>
        /// Name string only for highlighting transition duration.
        /// </summary>
        protected const string HighlightingTransitionDurationPropertyName = "HighlightingTransitionDuration";

       #endregion // HighlightingTransitionDuration

        #region TitleFontFamily

        protected const string TitleFontFamilyPropertyName = "TitleFontFamily";

        
        /// <summary>
        /// Title font family, null until assigned.
        /// </summary>
        private System.Windows.Media.FontFamily _TitleFontFamily;
        #endregion // TitleFontFamily

        #region TitleFontSize

        protected const string TitleFontSizePropertyName = "TitleFontSize";

        
        /// <summary>
        /// A double with no initializer, so it starts at 0.0 until assigned.
        /// </summary>
        private double _TitleFontSize;
        #endregion // TitleFontSize

        #region TitleFontStretch

        protected const string TitleFontStretchPropertyName = "TitleFontStretch";

        
        /// <summary>
        /// FontStretch is a struct and starts at its default value until assigned.
        /// </summary>
        private System.Windows.FontStretch _TitleFontStretch;
        #endregion // TitleFontStretch

        #region TitleFontStyle

        protected const string TitleFontStylePropertyName = "TitleFontStyle";

        
        /// <summary>
        /// FontStyle struct, default value until assigned.
        /// </summary>
        private System.Windows.FontStyle _TitleFontStyle;
        #endregion // TitleFontStyle

        #region TitleFontWeight

        protected const string TitleFontWeightPropertyName = "TitleFontWeight";

        
        /// <summary>
        /// FontWeight struct, default value until assigned.
        /// </summary>
        private System.Windows.FontWeight _TitleFontWeight;
        #endregion // TitleFontWeight

        #region TitleMargin

        protected const string TitleMarginPropertyName = "TitleMargin";

        
        /// <summary>
        /// Thickness struct, so it starts with all four sides at 0.
        /// </summary>
        private System.Windows.Thickness _TitleMargin;
        #endregion // TitleMargin

        #region SubtitleFontFamily

        protected const string SubtitleFontFamilyPropertyName = "SubtitleFontFamily";

        
        /// <summary>
        /// Subtitle font family, null until assigned, independent of the title font family.
        /// </summary>
        private System.Windows.Media.FontFamily _SubtitleFontFamily;
        #endregion // SubtitleFontFamily

        #region SubtitleFontSize

        protected const string SubtitleFontSizePropertyName = "SubtitleFontSize";

        
        /// <summary>
        /// Starts at 0.0 until assigned, separate from the title font size.
        /// </summary>
        private double _SubtitleFontSize;
        #endregion // SubtitleFontSize

        #region SubtitleFontStretch

        protected const string SubtitleFontStretchPropertyName = "SubtitleFontStretch";

        
        /// <summary>
        /// FontStretch struct, default value until assigned.
        /// </summary>
        private System.Windows.FontStretch _SubtitleFontStretch;
        #endregion // SubtitleFontStretch

        #region SubtitleFontStyle

        protected const string SubtitleFontStylePropertyName = "SubtitleFontStyle";

        
        /// <summary>
        /// FontStyle struct, default value until assigned.
        /// </summary>
        private System.Windows.FontStyle _SubtitleFontStyle;
        #endregion // SubtitleFontStyle

        #region SubtitleFontWeight

        protected const string SubtitleFontWeightPropertyName = "SubtitleFontWeight";

        
        /// <summary>
        /// FontWeight struct, default value until assigned.
        /// </summary>
        private System.Windows.FontWeight _SubtitleFontWeight;
        #endregion // SubtitleFontWeight

        #region SubtitleMargin

        protected const string SubtitleMarginPropertyName = "SubtitleMargin";

        
        /// <summary>
        /// Thickness struct starting at 0 on all four sides.
        /// </summary>
        private System.Windows.Thickness _SubtitleMargin;
        #endregion // SubtitleMargin

        #region SubtitleForeground

        protected const string SubtitleForegroundPropertyName = "SubtitleForeground";

        
        /// <summary>
        /// Subtitle brush, null until assigned, separate from TitleForeground.
        /// </summary>
        private System.Windows.Media.Brush _SubtitleForeground;
        #endregion // SubtitleForeground
        
        #region ToolTips


        /// <summary>
        /// Name string for the tooltip list.
        /// </summary>
        protected const string ToolTipsPropertyName = "ToolTips";

        
        /// <summary>
        /// Non-generic IList, so items of any type may be stored; null until assigned.
        /// </summary>
        private System.Collections.IList _ToolTips;
        #endregion // ToolTips

        #endregion

        #region Constructor



        /// <summary>
        /// Each concrete chart returns its own XamDomainChart, the same type as the ExternalObject
        /// field.
        /// </summary>
        internal abstract XamDomainChart CreateExternalObject();

        /// <summary>
        /// Each concrete chart lists the DataSeriesType values it supports.
        /// </summary>
        protected abstract List<DataSeriesType> SupportedDataSeries { get; }

        /// <summary>
        /// Each concrete chart supplies its list of IDataSeriesAdapterRule objects.
        /// </summary>
        protected abstract List<IDataSeriesAdapterRule> SupportedDataRules { get; }

        /// <summary>
        /// Runs the action on axes; the subCharts flag lets the caller say whether sub-chart axes
        /// are included.
        /// </summary>
        protected abstract void ForAllAxes(Action<Axis> action, bool subCharts);

        /// <summary>
        /// Maps a DataSeries to a DataSeriesType, a value of the kind CreateSeries below takes as
        /// resolvedSeries.
        /// </summary>
        protected abstract DataSeriesType GetSeriesType(DataSeries ds);

        /// <summary>
        /// Builds a Series from the data series and the type already resolved for it.
        /// </summary>
        protected abstract Series CreateSeries(DataSeries ds, DataSeriesType resolvedSeries);

        /// <summary>
        /// Abstract; each concrete chart defines how series are rebuilt from a DataSeries.
        /// </summary>
        protected abstract void RepopulateSeriesBasedOn(DataSeries ds);

        /// <summary>
        /// Axis counterpart of the series repopulation above, also taking a DataSeries.
        /// </summary>
        protected abstract void RepopulateAxisBasedOn(DataSeries ds);

        /// <summary>
        /// ResetAxes and CreateAxes are both abstract and take no arguments; concrete charts define
        /// each.
        /// </summary>
        protected abstract void ResetAxes();
        /// <summary>
        /// Abstract axis creation with no arguments.
        /// </summary>
        protected abstract void CreateAxes();

        #endregion // Constructor

        #region Methods

        /// <summary>
        /// The int index tells the implementation which position the series holds.
        /// </summary>
        protected abstract void ApplyMarkers(Series series, int index);

        #endregion // Methods

        #region Properties
        /// <summary>
        /// Public and abstract; each concrete chart reports its DomainType.
        /// </summary>
        public abstract DomainType DomainType { get; }
        #endregion // Properties
    }
}
