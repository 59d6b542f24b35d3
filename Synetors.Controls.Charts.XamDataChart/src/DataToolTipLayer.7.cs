#pragma warning disable 108
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides datatooltip layer support for visualization data.
	/// </summary>
	public partial class DataToolTipLayer : AnnotationLayer
	{
		#region TargetAxis
		/// <summary>
		/// Identifies the  <see cref="TargetAxis"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TargetAxisProperty = DependencyProperty.Register(
			"TargetAxis",
			typeof(Axis),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null, (sender, e) =>
				{
					((DataToolTipLayer)sender).RaisePropertyChanged("TargetAxis", e.OldValue, e.NewValue);
				}));

		#endregion // TargetAxis

		#region UseInterpolation

		/// <summary>
		/// Identifies the <see cref="UseInterpolation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UseInterpolationProperty = DependencyProperty.Register(
			"UseInterpolation",
			typeof(bool),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				false, (sender, e) =>
				{
					((DataToolTipLayer)sender).RaisePropertyChanged("UseInterpolation", e.OldValue, e.NewValue);
				}));

		#endregion // UseInterpolation

		#region ToolTip

		/// <summary>
		/// Identifies the ToolTipStyle dependency property.
		/// </summary>
		public static readonly DependencyProperty ToolTipStyleProperty = DependencyProperty.Register(
			"ToolTipStyle",
			typeof(Style),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null, (sender, e) =>
				{
					(sender as DataToolTipLayer).RaisePropertyChanged("ToolTipStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the PointerToolTipStyle dependency property.
		/// </summary>
		public static readonly DependencyProperty PointerToolTipStyleProperty = DependencyProperty.Register(
			"PointerToolTipStyle",
			typeof(Style),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null, (sender, e) =>
				{
					(sender as DataToolTipLayer).RaisePropertyChanged("PointerToolTipStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the  <see cref="GroupingMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupingModeProperty = DependencyProperty.Register(
			"GroupingMode",
			typeof(DataToolTipLayerGroupingMode),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataToolTipLayerGroupingMode.Individual,
				(sender, e) =>
				{
					(sender as DataToolTipLayer).RaisePropertyChanged("GroupingMode", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="PositionOffsetX"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PositionOffsetXProperty = DependencyProperty.Register(
			"PositionOffsetX",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				double.NaN,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("PositionOffsetX", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="PositionOffsetY"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty PositionOffsetYProperty = DependencyProperty.Register(
			"PositionOffsetY",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				double.NaN,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("PositionOffsetY", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="DefaultPositionOffsetX"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DefaultPositionOffsetXProperty = DependencyProperty.Register(
			"DefaultPositionOffsetX",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DeviceUtils.ToPixelUnits(10),
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("DefaultPositionOffsetX", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="DefaultPositionOffsetY"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty DefaultPositionOffsetYProperty = DependencyProperty.Register(
			"DefaultPositionOffsetY",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DeviceUtils.ToPixelUnits(10),
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("DefaultPositionOffsetY", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupedPositionModeX"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupedPositionModeXProperty = DependencyProperty.Register(
			"GroupedPositionModeX",
			typeof(DataTooltipGroupedPositionX),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataTooltipGroupedPositionX.Nearest,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupedPositionModeX", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupedPositionModeY"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupedPositionModeYProperty = DependencyProperty.Register(
			"GroupedPositionModeY",
			typeof(DataTooltipGroupedPositionY),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataTooltipGroupedPositionY.Nearest,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupedPositionModeY", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ShouldUpdateWhenSeriesDataChanges"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ShouldUpdateWhenSeriesDataChangesProperty = DependencyProperty.Register(
			"ShouldUpdateWhenSeriesDataChanges",
			typeof(bool),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				true,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ShouldUpdateWhenSeriesDataChanges", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="IncludedSeries"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IncludedSeriesProperty = DependencyProperty.Register(
			"IncludedSeries",
			typeof(string[]),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("IncludedSeries", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ExcludedSeries"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludedSeriesProperty = DependencyProperty.Register(
			"ExcludedSeries",
			typeof(string[]),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ExcludedSeries", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="IncludedColumns"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty IncludedColumnsProperty = DependencyProperty.Register(
			"IncludedColumns",
			typeof(string[]),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("IncludedColumns", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ExcludedColumns"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ExcludedColumnsProperty = DependencyProperty.Register(
			"ExcludedColumns",
			typeof(string[]),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ExcludedColumns", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueFormatAbbreviation"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatAbbreviationProperty = DependencyProperty.Register(
			"ValueFormatAbbreviation",
			typeof(DataAbbreviationMode),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataAbbreviationMode.None,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueFormatAbbreviation", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueFormatMaxFractions"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatMaxFractionsProperty = DependencyProperty.Register(
			"ValueFormatMaxFractions",
			typeof(int),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				-1,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueFormatMaxFractions", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueFormatMinFractions"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatMinFractionsProperty = DependencyProperty.Register(
			"ValueFormatMinFractions",
			typeof(int),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				-1,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueFormatMinFractions", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueFormatMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatModeProperty = DependencyProperty.Register(
			"ValueFormatMode",
			typeof(DataLegendValueMode),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataLegendValueMode.DefaultNumeric,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("ValueFormatMode", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueFormatCulture"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatCultureProperty = DependencyProperty.Register(
			"ValueFormatCulture",
			typeof(string),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				string.Empty,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("ValueFormatCulture", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueFormatUseGrouping"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatUseGroupingProperty = DependencyProperty.Register(
			"ValueFormatUseGrouping",
			typeof(bool),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				true,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("ValueFormatUseGrouping", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueFormatString"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatStringProperty = DependencyProperty.Register("ValueFormatString", typeof(string), typeof(DataToolTipLayer), new PropertyMetadata(null, (o, e) =>
		{
			// The callback receives the DependencyObject whose effective value changed and casts
			// it to DataToolTipLayer. The direct cast throws InvalidCastException when the sender
			// is some other type. The inline callbacks on ToolTipStyle, PointerToolTipStyle,
			// GroupingMode and the three ToolTip brush and border properties use "as" instead, so
			// for those a wrong sender gives null and then a NullReferenceException. Copying the
			// sender into a local makes no difference to how the call behaves.
			DataToolTipLayer item = (DataToolTipLayer)o;
			// The first change from the null default arrives with e.OldValue null and e.NewValue
			// holding the assigned text. Both values come through as object, so whatever handles
			// them must cast them back to string. The name is a literal rather than nameof, so
			// renaming the property in Register without renaming it here goes unnoticed at compile
			// time. The two names would then silently disagree.
			item.RaisePropertyChanged("ValueFormatString", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="ValueFormatSpecifiers"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueFormatSpecifiersProperty = DependencyProperty.Register(
			"ValueFormatSpecifiers",
			typeof(object[]),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueFormatSpecifiers", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueRowMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueRowMarginProperty = DependencyProperty.Register(
			"ValueRowMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(5),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("ValueRowMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueRowVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueRowVisibleProperty = DependencyProperty.Register(
			"ValueRowVisible",
			typeof(bool),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				true,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueRowVisible", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextWhenMissingData"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextWhenMissingDataProperty = DependencyProperty.Register(
			"ValueTextWhenMissingData",
			typeof(string),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				"N/A",
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueTextWhenMissingData", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextUseSeriesColors"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextUseSeriesColorsProperty = DependencyProperty.Register(
			"ValueTextUseSeriesColors",
			typeof(bool),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				false,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueTextUseSeriesColors", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextMarginProperty = DependencyProperty.Register(
			"ValueTextMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(2, 0, 2, 0),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("ValueTextMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextColorProperty = DependencyProperty.Register(
			"ValueTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextFontFamilyProperty = DependencyProperty.Register(
			"ValueTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextFontSizeProperty = DependencyProperty.Register(
			"ValueTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextFontStretchProperty = DependencyProperty.Register(
			"ValueTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextFontStyleProperty = DependencyProperty.Register(
			"ValueTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ValueTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ValueTextFontWeightProperty = DependencyProperty.Register(
			"ValueTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("ValueTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderFormatString"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderFormatStringProperty = DependencyProperty.Register("HeaderFormatString", typeof(string), typeof(DataToolTipLayer), new PropertyMetadata(null, (o, e) =>
		{
			// Like ValueFormatString, this property defaults to null, and the cast here follows
			// the same pattern. Its companions differ in their defaults. HeaderFormatSpecifiers
			// defaults to null, while HeaderFormatCulture defaults to string.Empty rather than
			// null. Code reading the culture therefore has to treat an empty string as the unset
			// case and not test only for null.
			DataToolTipLayer item = (DataToolTipLayer)o;
			// The callback fires only when the effective value really changes. Assigning the same
			// string twice raises nothing the second time. Calling ClearValue after a value was
			// set returns the property to its null default and raises a change with e.NewValue
			// null, so consumers of this name must cope with a null new value.
			item.RaisePropertyChanged("HeaderFormatString", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="HeaderFormatSpecifiers"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderFormatSpecifiersProperty = DependencyProperty.Register(
			"HeaderFormatSpecifiers",
			typeof(object[]),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("HeaderFormatSpecifiers", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderFormatCulture"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderFormatCultureProperty = DependencyProperty.Register(
			"HeaderFormatCulture",
			typeof(string),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				string.Empty,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("HeaderFormatCulture", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderFormatDate"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderFormatDateProperty = DependencyProperty.Register(
			"HeaderFormatDate",
			typeof(DataLegendHeaderDateMode),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataLegendHeaderDateMode.ShortStandardPattern,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("HeaderFormatDate", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderFormatTime"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderFormatTimeProperty = DependencyProperty.Register(
			"HeaderFormatTime",
			typeof(DataLegendHeaderTimeMode),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataLegendHeaderTimeMode.ShortStandardPattern,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("HeaderFormatTime", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderText"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextProperty = DependencyProperty.Register("HeaderText", typeof(string), typeof(DataToolTipLayer), new PropertyMetadata(null, (o, e) =>
		{
			// HeaderText defaults to null, which is unlike ValueTextWhenMissingData, whose default
			// is the literal "N/A". Anything showing the header has to handle the null case on its
			// own, because no fallback text is supplied through this metadata.
			DataToolTipLayer item = (DataToolTipLayer)o;
			// This notification sits beside HeaderRowVisible, which defaults to true, and
			// HeaderTextMargin, which defaults to a left-only Thickness of 2. Changing the text
			// raises only this one name. None of those related settings change with it, so a
			// handler that needs them must read their current values itself.
			item.RaisePropertyChanged("HeaderText", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="HeaderTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextColorProperty = DependencyProperty.Register(
			"HeaderTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("HeaderTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextMarginProperty = DependencyProperty.Register(
			"HeaderTextMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(2, 0, 0, 0),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("HeaderTextMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderRowMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderRowMarginProperty = DependencyProperty.Register(
			"HeaderRowMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(5),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("HeaderRowMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderRowVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderRowVisibleProperty = DependencyProperty.Register(
			"HeaderRowVisible",
			typeof(bool),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				true,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("HeaderRowVisible", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextFontFamilyProperty = DependencyProperty.Register(
			"HeaderTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("HeaderTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextFontSizeProperty = DependencyProperty.Register(
			"HeaderTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("HeaderTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextFontStretchProperty = DependencyProperty.Register(
			"HeaderTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("HeaderTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextFontStyleProperty = DependencyProperty.Register(
			"HeaderTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("HeaderTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="HeaderTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty HeaderTextFontWeightProperty = DependencyProperty.Register(
			"HeaderTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendHeaderFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("HeaderTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupRowVisible"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupRowVisibleProperty = DependencyProperty.Register(
			"GroupRowVisible",
			typeof(bool),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				false,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupRowVisible", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupTextColorProperty = DependencyProperty.Register(
			"GroupTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupTextMarginProperty = DependencyProperty.Register(
			"GroupTextMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(2, 0, 0, 0),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("GroupTextMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupRowMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupRowMarginProperty = DependencyProperty.Register(
			"GroupRowMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(5),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("GroupRowMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupTextFontFamilyProperty = DependencyProperty.Register(
			"GroupTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupTextFontSizeProperty = DependencyProperty.Register(
			"GroupTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupTextFontStretchProperty = DependencyProperty.Register(
			"GroupTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupTextFontStyleProperty = DependencyProperty.Register(
			"GroupTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="GroupTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty GroupTextFontWeightProperty = DependencyProperty.Register(
			"GroupTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("GroupTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextColorProperty = DependencyProperty.Register(
			"SummaryTitleTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryTitleTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextFontFamilyProperty = DependencyProperty.Register(
			"SummaryTitleTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryTitleTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextFontSizeProperty = DependencyProperty.Register(
			"SummaryTitleTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryTitleTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextFontStretchProperty = DependencyProperty.Register(
			"SummaryTitleTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryTitleTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextFontStyleProperty = DependencyProperty.Register(
			"SummaryTitleTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryTitleTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextFontWeightProperty = DependencyProperty.Register(
			"SummaryTitleTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryTitleTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTypeProperty = DependencyProperty.Register(
			"SummaryType",
			typeof(DataLegendSummaryType),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataLegendSummaryType.None,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("SummaryType", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryTitleText"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextProperty = DependencyProperty.Register("SummaryTitleText", typeof(string), typeof(DataToolTipLayer), new PropertyMetadata(null, (o, e) =>
		{
			// SummaryTitleText has the same null default as the other free-text properties in this
			// file. Its companion SummaryType defaults to DataLegendSummaryType.None, so the
			// summary title and the summary type start out unset independently of each other.
			DataToolTipLayer item = (DataToolTipLayer)o;
			// Changing SummaryTitleText raises only its own name. SummaryTitleTextMargin defaults
			// to a Thickness of 2 on the left only, and SummaryRowMargin defaults to a uniform
			// Thickness of 5 on all four sides. Both keep those values unless they are set
			// separately.
			item.RaisePropertyChanged("SummaryTitleText", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="SummaryTitleTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryTitleTextMarginProperty = DependencyProperty.Register(
			"SummaryTitleTextMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(2, 0, 0, 0),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("SummaryTitleTextMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryRowMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryRowMarginProperty = DependencyProperty.Register(
			"SummaryRowMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(5),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("SummaryRowMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryValueTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryValueTextColorProperty = DependencyProperty.Register(
			"SummaryValueTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryValueTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryValueTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryValueTextFontFamilyProperty = DependencyProperty.Register(
			"SummaryValueTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryValueTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryValueTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryValueTextFontSizeProperty = DependencyProperty.Register(
			"SummaryValueTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryValueTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryValueTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryValueTextFontStretchProperty = DependencyProperty.Register(
			"SummaryValueTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryValueTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryValueTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryValueTextFontStyleProperty = DependencyProperty.Register(
			"SummaryValueTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryValueTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryValueTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryValueTextFontWeightProperty = DependencyProperty.Register(
			"SummaryValueTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryValueTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryLabelText"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryLabelTextProperty = DependencyProperty.Register("SummaryLabelText", typeof(string), typeof(DataToolTipLayer), new PropertyMetadata(null, (o, e) =>
		{
			// The sender cast works the same way as in the other string callbacks.
			// SummaryLabelText is one of four text parts of the summary row, alongside the title,
			// value and units texts. All four take their font defaults from the same
			// FontDefaults.DataLegend family, size, stretch, style and weight values.
			DataToolTipLayer item = (DataToolTipLayer)o;
			// Old and new values are forwarded unchanged, including null. A transition from null
			// to text, from text to text, or from text back to null reaches RaisePropertyChanged
			// in the same shape, tagged "SummaryLabelText".
			item.RaisePropertyChanged("SummaryLabelText", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="SummaryLabelTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryLabelTextColorProperty = DependencyProperty.Register(
			"SummaryLabelTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryLabelTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryLabelTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryLabelTextFontFamilyProperty = DependencyProperty.Register(
			"SummaryLabelTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryLabelTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryLabelTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryLabelTextFontSizeProperty = DependencyProperty.Register(
			"SummaryLabelTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryLabelTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryLabelTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryLabelTextFontStretchProperty = DependencyProperty.Register(
			"SummaryLabelTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryLabelTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryLabelTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryLabelTextFontStyleProperty = DependencyProperty.Register(
			"SummaryLabelTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryLabelTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryLabelTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryLabelTextFontWeightProperty = DependencyProperty.Register(
			"SummaryLabelTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryLabelTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryUnitsText"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextProperty = DependencyProperty.Register("SummaryUnitsText", typeof(string), typeof(DataToolTipLayer), new PropertyMetadata(null, (o, e) =>
		{
			// SummaryUnitsText defaults to null, and its colour brush SummaryUnitsTextColor also
			// defaults to null. A fresh layer therefore carries neither units text nor a units
			// colour for the summary until one is assigned.
			DataToolTipLayer item = (DataToolTipLayer)o;
			// The name passed here is "SummaryUnitsText", which is not the same as the plain
			// "UnitsText" raised further down. The two properties notify separately, so setting
			// one never reports a change to the other.
			item.RaisePropertyChanged("SummaryUnitsText", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="SummaryUnitsTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextColorProperty = DependencyProperty.Register(
			"SummaryUnitsTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryUnitsTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryUnitsTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextFontFamilyProperty = DependencyProperty.Register(
			"SummaryUnitsTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryUnitsTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryUnitsTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextFontSizeProperty = DependencyProperty.Register(
			"SummaryUnitsTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryUnitsTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryUnitsTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextFontStretchProperty = DependencyProperty.Register(
			"SummaryUnitsTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryUnitsTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryUnitsTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextFontStyleProperty = DependencyProperty.Register(
			"SummaryUnitsTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryUnitsTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="SummaryUnitsTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty SummaryUnitsTextFontWeightProperty = DependencyProperty.Register(
			"SummaryUnitsTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("SummaryUnitsTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="BadgeMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BadgeMarginProperty = DependencyProperty.Register(
			"BadgeMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(0, 0, 0, 0),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("BadgeMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="BadgeShape"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty BadgeShapeProperty = DependencyProperty.Register(
			"BadgeShape",
			typeof(LegendItemBadgeShape),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				LegendItemBadgeShape.Square,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("BadgeShape", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LayoutMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LayoutModeProperty = DependencyProperty.Register(
			"LayoutMode",
			typeof(DataLegendLayoutMode),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataLegendLayoutMode.SingleRow,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("LayoutMode", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="UnitsDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsDisplayModeProperty = DependencyProperty.Register(
			"UnitsDisplayMode",
			typeof(DataLegendUnitsMode),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataLegendUnitsMode.All,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("UnitsDisplayMode", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="UnitsText"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextProperty = DependencyProperty.Register("UnitsText", typeof(string), typeof(DataToolTipLayer), new PropertyMetadata(null, (o, e) =>
		{
			// UnitsText defaults to null while UnitsDisplayMode defaults to
			// DataLegendUnitsMode.All. The display mode and the text are independent properties,
			// and setting either one leaves the other as it was.
			DataToolTipLayer item = (DataToolTipLayer)o;
			// Like every callback in this file, this one only reports the change and stores
			// nothing on the layer. UnitsTextMargin defaults to a Thickness of 0 on every side,
			// unlike the 2-pixel left margins given to the header, group and summary title texts.
			item.RaisePropertyChanged("UnitsText", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="UnitsTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextColorProperty = DependencyProperty.Register(
			"UnitsTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("UnitsTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="UnitsTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextMarginProperty = DependencyProperty.Register(
			"UnitsTextMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(0, 0, 0, 0),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("UnitsTextMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="UnitsTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextFontFamilyProperty = DependencyProperty.Register(
			"UnitsTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("UnitsTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="UnitsTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextFontSizeProperty = DependencyProperty.Register(
			"UnitsTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("UnitsTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="UnitsTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextFontStretchProperty = DependencyProperty.Register(
			"UnitsTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("UnitsTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="UnitsTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextFontStyleProperty = DependencyProperty.Register(
			"UnitsTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("UnitsTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="UnitsTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UnitsTextFontWeightProperty = DependencyProperty.Register(
			"UnitsTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("UnitsTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="TitleTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextMarginProperty = DependencyProperty.Register(
			"TitleTextMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(0, 0, 0, 0),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("TitleTextMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="TitleTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextColorProperty = DependencyProperty.Register(
			"TitleTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("TitleTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="TitleTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextFontFamilyProperty = DependencyProperty.Register(
			"TitleTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("TitleTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="TitleTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextFontSizeProperty = DependencyProperty.Register(
			"TitleTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("TitleTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="TitleTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextFontStretchProperty = DependencyProperty.Register(
			"TitleTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("TitleTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="TitleTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextFontStyleProperty = DependencyProperty.Register(
			"TitleTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("TitleTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="TitleTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TitleTextFontWeightProperty = DependencyProperty.Register(
			"TitleTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("TitleTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LabelDisplayMode"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelDisplayModeProperty = DependencyProperty.Register(
			"LabelDisplayMode",
			typeof(DataLegendLabelMode),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				DataLegendLabelMode.None,
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("LabelDisplayMode", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LabelTextColor"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextColorProperty = DependencyProperty.Register(
			"LabelTextColor",
			typeof(Brush),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				null,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("LabelTextColor", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LabelTextMargin"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextMarginProperty = DependencyProperty.Register(
			"LabelTextMargin",
			typeof(Thickness),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				new Thickness(8, 0, 0, 0),
				(o, e) =>
				{
					((DataToolTipLayer)o).RaisePropertyChanged("LabelTextMargin", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LabelTextFontFamily"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextFontFamilyProperty = DependencyProperty.Register(
			"LabelTextFontFamily",
			typeof(FontFamily),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontFamily,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("LabelTextFontFamily", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LabelTextFontSize"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextFontSizeProperty = DependencyProperty.Register(
			"LabelTextFontSize",
			typeof(double),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontSize,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("LabelTextFontSize", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LabelTextFontStretch"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextFontStretchProperty = DependencyProperty.Register(
			"LabelTextFontStretch",
			typeof(FontStretch),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStretch,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("LabelTextFontStretch", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LabelTextFontStyle"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextFontStyleProperty = DependencyProperty.Register(
			"LabelTextFontStyle",
			typeof(FontStyle),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontStyle,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("LabelTextFontStyle", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="LabelTextFontWeight"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty LabelTextFontWeightProperty = DependencyProperty.Register(
			"LabelTextFontWeight",
			typeof(FontWeight),
			typeof(DataToolTipLayer),
			new PropertyMetadata(
				FontDefaults.DataLegendFontWeight,
				(s, e) =>
				{
					((DataToolTipLayer)s).RaisePropertyChanged("LabelTextFontWeight", e.OldValue, e.NewValue);
				}));

		/// <summary>
		/// Identifies the <see cref="ToolTipBackground"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ToolTipBackgroundProperty = DependencyProperty.Register("ToolTipBackground", typeof(Brush), typeof(DataToolTipLayer), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as DataToolTipLayer).RaisePropertyChanged("ToolTipBackground", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="ToolTipBorderBrush"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ToolTipBorderBrushProperty = DependencyProperty.Register("ToolTipBorderBrush", typeof(Brush), typeof(DataToolTipLayer), new PropertyMetadata(null, (sender, e) =>
		{
			(sender as DataToolTipLayer).RaisePropertyChanged("ToolTipBorderBrush", e.OldValue, e.NewValue);
		}));

		/// <summary>
		/// Identifies the <see cref="ToolTipBorderThickness"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ToolTipBorderThicknessProperty = DependencyProperty.Register("ToolTipBorderThickness", typeof(double), typeof(DataToolTipLayer), new PropertyMetadata(double.NaN, (sender, e) =>
		{
			(sender as DataToolTipLayer).RaisePropertyChanged("ToolTipBorderThickness", e.OldValue, e.NewValue);
		}));


		#endregion // ToolTip
	}
}
