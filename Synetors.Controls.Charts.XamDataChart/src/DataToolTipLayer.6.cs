using System;
using System.Windows.Markup;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Synetors;
using Synetors.Shared;

namespace Synetors.Controls.Charts
{
	/// <summary>
	///  The DataToolTipLayer is an AnnotationLayer which should be placed together with chart instance it's monitoring. This layer will take care of generating new ToolTip.
	/// </summary>
	public partial class DataToolTipLayer : AnnotationLayer
	{
		#region Properties
		#region ValueRowVisible

		/// <summary>
		/// This property determines whether the row containing value and units text is visible or not.
		/// </summary>
		[WidgetDefaultBooleanAttribute(true)]
		public bool ValueRowVisible
		{
			// The unboxing cast requires ValueRowVisibleProperty to hold a bool. A value of any
			// other type makes it throw InvalidCastException rather than convert. Every getter
			// here keeps the same rule for its own type.
			get
			{
				return (bool)GetValue(ValueRowVisibleProperty);
			}
			// Bindings, styles, animations and XAML write through SetValue on
			// ValueRowVisibleProperty directly and never call this setter. Logic that must run on
			// every change therefore cannot live in any setter of this class, only in the
			// dependency property's change handling.
			set
			{
				SetValue(ValueRowVisibleProperty, value);
			}
		}
		#endregion ValueRowVisible

		#region ValueTextWhenMissingData

		/// <summary>
		/// This property determines what value text will be displayed when missing data is detected.
		/// </summary>
		[WidgetDefaultString("N/A")]
		public string ValueTextWhenMissingData
		{
			// No fallback is applied in this wrapper: a null or empty string set by the caller is
			// returned as it was stored.
			get
			{
				return (string)GetValue(ValueTextWhenMissingDataProperty);
			}
			set
			{
				SetValue(ValueTextWhenMissingDataProperty, value);
			}
		}
		#endregion ValueTextWhenMissingData

		#region ValueTextUseSeriesColors

		/// <summary>
		/// Determines whether or not to use series colors for the value text. If false, ValueTextColor will be used.
		/// </summary>
		[WidgetDefaultBoolean(false)]
		public bool ValueTextUseSeriesColors
		{
			get
			{
				return (bool)GetValue(ValueTextUseSeriesColorsProperty);
			}
			set
			{
				SetValue(ValueTextUseSeriesColorsProperty, value);
			}
		}
		#endregion ValueTextUseSeriesColors

		#region ValueTextMargin

		/// <summary>
		/// Thickness is a struct, so this getter returns a copy. ValueTextMargin.Left = 4 does not
		/// compile, and editing a local copy leaves the property untouched. Assign a whole value
		/// instead, e.g. new Thickness(4, 0, 4, 0) for 4 left, 0 top, 4 right, 0 bottom. The same
		/// holds for every Thickness property in this class.
		/// </summary>
		[WidgetPropertyToFlatten("ValueTextMargin")]
		[JSSuppressWidgetMember]
		public Thickness ValueTextMargin
		{
			get
			{
				return (Thickness)GetValue(ValueTextMarginProperty);
			}
			set
			{
				SetValue(ValueTextMarginProperty, value);
			}
		}
		#endregion ValueTextMargin

		#region ValueTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the value text.
		/// </summary>
		public System.Windows.Media.Brush ValueTextColor
		{
			// Null is a legal value for every Brush property in this class, so code reading them
			// has to cover the null case.
			get
			{
				return (System.Windows.Media.Brush)GetValue(ValueTextColorProperty);
			}
			// A frozen brush throws InvalidOperationException if modified. To change a colour,
			// assign a new brush rather than editing the one read back from any brush property
			// here.
			set
			{
				SetValue(ValueTextColorProperty, value);
			}
		}
		#endregion ValueTextColor

		#region ValueTextFontFamily

		/// <summary>
		/// A FontFamily naming a font that is not installed is still accepted. WPF substitutes
		/// another font at render time instead of throwing.
		/// </summary>
		public FontFamily ValueTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(ValueTextFontFamilyProperty);
			}
			set
			{
				SetValue(ValueTextFontFamilyProperty, value);
			}
		}
		#endregion ValueTextFontFamily

		#region ValueTextFontSize

		/// <summary>
		/// Any double is passed through unchanged, including NaN, zero and negative values. The
		/// same holds for the other font size properties.
		/// </summary>
		public double ValueTextFontSize
		{
			get
			{
				return (double)GetValue(ValueTextFontSizeProperty);
			}
			set
			{
				SetValue(ValueTextFontSizeProperty, value);
			}
		}
		#endregion ValueTextFontSize

		#region ValueTextFontStretch

		/// <summary>
		/// FontStretch, FontStyle and FontWeight are structs compared by value. Setting a value
		/// equal to the current one is not treated as a change by the property system.
		/// </summary>
		public FontStretch ValueTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(ValueTextFontStretchProperty);
			}
			set
			{
				SetValue(ValueTextFontStretchProperty, value);
			}
		}
		#endregion ValueTextFontStretch

		#region ValueTextFontStyle

		public FontStyle ValueTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(ValueTextFontStyleProperty);
			}
			set
			{
				SetValue(ValueTextFontStyleProperty, value);
			}
		}
		#endregion ValueTextFontStyle

		#region ValueTextFontWeight

		public FontWeight ValueTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(ValueTextFontWeightProperty);
			}
			set
			{
				SetValue(ValueTextFontWeightProperty, value);
			}
		}
		#endregion ValueTextFontWeight

		#region HeaderFormatString

		/// <summary>
		/// This property sets format string which will be applied to all data displayed on currently hovered item from all attached series.
		/// </summary>
		[WidgetDefaultString("null")]
		public string HeaderFormatString
		{
			get
			{
				return (string)GetValue(HeaderFormatStringProperty);
			}
			set
			{
				SetValue(HeaderFormatStringProperty, value);
			}
		}
		#endregion HeaderFormatString

		#region HeaderFormatSpecifiers

		/// <summary>
		/// This property sets format specifiers which will be applied to respective data displayed in each header of the series from all attached series.
		/// </summary>
		[
		 JsonAPITreatAsCollection("FormatSpecifier"),
		 JsonAPIMustSetInCodePlatforms("WebComponents;Blazor;React;WPF;Angular"),
		]
		public object[] HeaderFormatSpecifiers
		{
			// Editing elements of an array read here bypasses SetValue, so no change notification
			// is raised. Reassigning the same array instance also counts as no change, because the
			// property system compares reference values by identity. Assign a new array for edits
			// to take effect.
			get
			{
				return (object[])GetValue(HeaderFormatSpecifiersProperty);
			}
			// Null is accepted here like any other array value.
			set
			{
				SetValue(HeaderFormatSpecifiersProperty, value);
			}
		}
		#endregion HeaderFormatSpecifiers

		#region HeaderFormatCulture

		/// <summary>
		/// This property sets culture string which will be applied to all data displayed on currently hovered item from all attached series.
		/// </summary>
		[WidgetDefaultString("null")]
		public string HeaderFormatCulture
		{
			get
			{
				return (string)GetValue(HeaderFormatCultureProperty);
			}
			set
			{
				SetValue(HeaderFormatCultureProperty, value);
			}
		}
		#endregion HeaderFormatCulture

		#region HeaderFormatDate

		/// <summary>
		/// This property sets DateTime format string which will be applied to this header, and all labels that represent dates.
		/// </summary>
		[WidgetDefaultString("auto")]
		public DataLegendHeaderDateMode HeaderFormatDate
		{
			// Any integer cast to DataLegendHeaderDateMode passes through here, including numbers
			// outside the enum's named members. The same applies to every enum-typed property in
			// this class.
			get
			{
				return (DataLegendHeaderDateMode)GetValue(HeaderFormatDateProperty);
			}
			set
			{
				SetValue(HeaderFormatDateProperty, value);
			}
		}
		#endregion HeaderFormatDate

		#region HeaderFormatTime

		/// <summary>
		/// Gets or sets the value indicating how the time should be displayed in the header.
		/// </summary>
		[WidgetDefaultString("auto")]
		public DataLegendHeaderTimeMode HeaderFormatTime
		{
			get
			{
				return (DataLegendHeaderTimeMode)GetValue(HeaderFormatTimeProperty);
			}
			set
			{
				SetValue(HeaderFormatTimeProperty, value);
			}
		}
		#endregion HeaderFormatTime

		#region HeaderText

		/// <summary>
		/// This property determines the text to be used for the header. If not provided header will default to using data for the header from all series.
		/// </summary>
		[WidgetDefaultString("null")]
		public string HeaderText
		{
			get
			{
				return (string)GetValue(HeaderTextProperty);
			}
			set
			{
				SetValue(HeaderTextProperty, value);
			}
		}
		#endregion HeaderText

		#region HeaderTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the header text.
		/// </summary>
		public System.Windows.Media.Brush HeaderTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(HeaderTextColorProperty);
			}
			set
			{
				SetValue(HeaderTextColorProperty, value);
			}
		}
		#endregion HeaderTextColor

		#region HeaderTextMargin

		[WidgetPropertyToFlatten("HeaderTextMargin")]
		[JSSuppressWidgetMember]
		public Thickness HeaderTextMargin
		{
			get
			{
				return (Thickness)GetValue(HeaderTextMarginProperty);
			}
			set
			{
				SetValue(HeaderTextMarginProperty, value);
			}
		}
		#endregion HeaderTextMargin

		#region HeaderRowMargin

		[WidgetPropertyToFlatten("HeaderRowMargin")]
		[JSSuppressWidgetMember]
		public Thickness HeaderRowMargin
		{
			get
			{
				return (Thickness)GetValue(HeaderRowMarginProperty);
			}
			set
			{
				SetValue(HeaderRowMarginProperty, value);
			}
		}
		#endregion HeaderRowMargin

		#region HeaderRowVisible

		/// <summary>
		/// This property determines whether the header row containing header text is visible or not.
		/// </summary>
		[WidgetDefaultBooleanAttribute(true)]
		public bool HeaderRowVisible
		{
			get
			{
				return (bool)GetValue(HeaderRowVisibleProperty);
			}
			set
			{
				SetValue(HeaderRowVisibleProperty, value);
			}
		}
		#endregion HeaderRowVisible

		#region HeaderTextFontFamily

		public FontFamily HeaderTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(HeaderTextFontFamilyProperty);
			}
			set
			{
				SetValue(HeaderTextFontFamilyProperty, value);
			}
		}
		#endregion HeaderTextFontFamily

		#region HeaderTextFontSize

		public double HeaderTextFontSize
		{
			get
			{
				return (double)GetValue(HeaderTextFontSizeProperty);
			}
			set
			{
				SetValue(HeaderTextFontSizeProperty, value);
			}
		}
		#endregion HeaderTextFontSize

		#region HeaderTextFontStretch

		public FontStretch HeaderTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(HeaderTextFontStretchProperty);
			}
			set
			{
				SetValue(HeaderTextFontStretchProperty, value);
			}
		}
		#endregion HeaderTextFontStretch

		#region HeaderTextFontStyle

		public FontStyle HeaderTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(HeaderTextFontStyleProperty);
			}
			set
			{
				SetValue(HeaderTextFontStyleProperty, value);
			}
		}
		#endregion HeaderTextFontStyle

		#region HeaderTextFontWeight

		public FontWeight HeaderTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(HeaderTextFontWeightProperty);
			}
			set
			{
				SetValue(HeaderTextFontWeightProperty, value);
			}
		}
		#endregion HeaderTextFontWeight

		#region GroupRowVisible

		/// <summary>
		/// This property determines whether the group row containing group text is visible or not.
		/// </summary>
		[WidgetDefaultBooleanAttribute(false)]
		public bool GroupRowVisible
		{
			get
			{
				return (bool)GetValue(GroupRowVisibleProperty);
			}
			set
			{
				SetValue(GroupRowVisibleProperty, value);
			}
		}
		#endregion GroupRowVisible

		#region GroupTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the group text.
		/// </summary>
		public System.Windows.Media.Brush GroupTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(GroupTextColorProperty);
			}
			set
			{
				SetValue(GroupTextColorProperty, value);
			}
		}
		#endregion GroupTextColor

		#region GroupTextMargin

		[WidgetPropertyToFlatten("GroupTextMargin")]
		[JSSuppressWidgetMember]
		public Thickness GroupTextMargin
		{
			get
			{
				return (Thickness)GetValue(GroupTextMarginProperty);
			}
			set
			{
				SetValue(GroupTextMarginProperty, value);
			}
		}
		#endregion GroupTextMargin

		#region GroupRowMargin

		[WidgetPropertyToFlatten("GroupRowMargin")]
		[JSSuppressWidgetMember]
		public Thickness GroupRowMargin
		{
			get
			{
				return (Thickness)GetValue(GroupRowMarginProperty);
			}
			set
			{
				SetValue(GroupRowMarginProperty, value);
			}
		}
		#endregion GroupRowMargin

		#region GroupTextFontFamily

		public FontFamily GroupTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(GroupTextFontFamilyProperty);
			}
			set
			{
				SetValue(GroupTextFontFamilyProperty, value);
			}
		}
		#endregion GroupTextFontFamily

		#region GroupTextFontSize

		public double GroupTextFontSize
		{
			get
			{
				return (double)GetValue(GroupTextFontSizeProperty);
			}
			set
			{
				SetValue(GroupTextFontSizeProperty, value);
			}
		}
		#endregion GroupTextFontSize

		#region GroupTextFontStretch

		public FontStretch GroupTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(GroupTextFontStretchProperty);
			}
			set
			{
				SetValue(GroupTextFontStretchProperty, value);
			}
		}
		#endregion GroupTextFontStretch

		#region GroupTextFontStyle

		public FontStyle GroupTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(GroupTextFontStyleProperty);
			}
			set
			{
				SetValue(GroupTextFontStyleProperty, value);
			}
		}
		#endregion GroupTextFontStyle

		#region GroupTextFontWeight

		public FontWeight GroupTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(GroupTextFontWeightProperty);
			}
			set
			{
				SetValue(GroupTextFontWeightProperty, value);
			}
		}
		#endregion GroupTextFontWeight

		#region SummaryTitleTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the summary title text.
		/// </summary>
		public System.Windows.Media.Brush SummaryTitleTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(SummaryTitleTextColorProperty);
			}
			set
			{
				SetValue(SummaryTitleTextColorProperty, value);
			}
		}
		#endregion SummaryTitleTextColor

		#region SummaryTitleTextFontFamily

		public FontFamily SummaryTitleTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(SummaryTitleTextFontFamilyProperty);
			}
			set
			{
				SetValue(SummaryTitleTextFontFamilyProperty, value);
			}
		}
		#endregion SummaryTitleTextFontFamily

		#region SummaryTitleTextFontSize

		public double SummaryTitleTextFontSize
		{
			get
			{
				return (double)GetValue(SummaryTitleTextFontSizeProperty);
			}
			set
			{
				SetValue(SummaryTitleTextFontSizeProperty, value);
			}
		}
		#endregion SummaryTitleTextFontSize

		#region SummaryTitleTextFontStretch

		public FontStretch SummaryTitleTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(SummaryTitleTextFontStretchProperty);
			}
			set
			{
				SetValue(SummaryTitleTextFontStretchProperty, value);
			}
		}
		#endregion SummaryTitleTextFontStretch

		#region SummaryTitleTextFontStyle

		public FontStyle SummaryTitleTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(SummaryTitleTextFontStyleProperty);
			}
			set
			{
				SetValue(SummaryTitleTextFontStyleProperty, value);
			}
		}
		#endregion SummaryTitleTextFontStyle

		#region SummaryTitleTextFontWeight

		public FontWeight SummaryTitleTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(SummaryTitleTextFontWeightProperty);
			}
			set
			{
				SetValue(SummaryTitleTextFontWeightProperty, value);
			}
		}
		#endregion SummaryTitleTextFontWeight

		#region SummaryType

		/// <summary>
		/// This property determines which summary mode to use.
		/// </summary>
		[WidgetDefaultString("auto")]
		public DataLegendSummaryType SummaryType
		{
			get
			{
				return (DataLegendSummaryType)GetValue(SummaryTypeProperty);
			}
			set
			{
				SetValue(SummaryTypeProperty, value);
			}
		}
		#endregion SummaryType

		#region SummaryTitleText

		/// <summary>
		/// This property determines the text to be used for the summary title title.
		/// </summary>
		[WidgetDefaultString("null")]
		public string SummaryTitleText
		{
			get
			{
				return (string)GetValue(SummaryTitleTextProperty);
			}
			set
			{
				SetValue(SummaryTitleTextProperty, value);
			}
		}
		#endregion SummaryTitleText

		#region SummaryTitleTextMargin

		[WidgetPropertyToFlatten("SummaryTitleTextMargin")]
		[JSSuppressWidgetMember]
		public Thickness SummaryTitleTextMargin
		{
			get
			{
				return (Thickness)GetValue(SummaryTitleTextMarginProperty);
			}
			set
			{
				SetValue(SummaryTitleTextMarginProperty, value);
			}
		}
		#endregion SummaryTitleTextMargin

		#region SummaryRowMargin

		[WidgetPropertyToFlatten("SummaryRowMargin")]
		[JSSuppressWidgetMember]
		public Thickness SummaryRowMargin
		{
			get
			{
				return (Thickness)GetValue(SummaryRowMarginProperty);
			}
			set
			{
				SetValue(SummaryRowMarginProperty, value);
			}
		}
		#endregion SummaryRowMargin

		#region SummaryValueTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the summary value text.
		/// </summary>
		public System.Windows.Media.Brush SummaryValueTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(SummaryValueTextColorProperty);
			}
			set
			{
				SetValue(SummaryValueTextColorProperty, value);
			}
		}
		#endregion SummaryValueTextColor

		#region SummaryValueTextFontFamily

		public FontFamily SummaryValueTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(SummaryValueTextFontFamilyProperty);
			}
			set
			{
				SetValue(SummaryValueTextFontFamilyProperty, value);
			}
		}
		#endregion SummaryValueTextFontFamily

		#region SummaryValueTextFontSize

		public double SummaryValueTextFontSize
		{
			get
			{
				return (double)GetValue(SummaryValueTextFontSizeProperty);
			}
			set
			{
				SetValue(SummaryValueTextFontSizeProperty, value);
			}
		}
		#endregion SummaryValueTextFontSize

		#region SummaryValueTextFontStretch

		public FontStretch SummaryValueTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(SummaryValueTextFontStretchProperty);
			}
			set
			{
				SetValue(SummaryValueTextFontStretchProperty, value);
			}
		}
		#endregion SummaryValueTextFontStretch

		#region SummaryValueTextFontStyle

		public FontStyle SummaryValueTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(SummaryValueTextFontStyleProperty);
			}
			set
			{
				SetValue(SummaryValueTextFontStyleProperty, value);
			}
		}
		#endregion SummaryValueTextFontStyle

		#region SummaryValueTextFontWeight

		public FontWeight SummaryValueTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(SummaryValueTextFontWeightProperty);
			}
			set
			{
				SetValue(SummaryValueTextFontWeightProperty, value);
			}
		}
		#endregion SummaryValueTextFontWeight

		#region SummaryLabelText

		/// <summary>
		/// This property determines the text to be used for the summary label value.
		/// </summary>
		[WidgetDefaultString("null")]
		public string SummaryLabelText
		{
			get
			{
				return (string)GetValue(SummaryLabelTextProperty);
			}
			set
			{
				SetValue(SummaryLabelTextProperty, value);
			}
		}
		#endregion SummaryLabelText

		#region SummaryLabelTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the summary label text.
		/// </summary>
		public System.Windows.Media.Brush SummaryLabelTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(SummaryLabelTextColorProperty);
			}
			set
			{
				SetValue(SummaryLabelTextColorProperty, value);
			}
		}
		#endregion SummaryLabelTextColor

		#region SummaryLabelTextFontFamily

		public FontFamily SummaryLabelTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(SummaryLabelTextFontFamilyProperty);
			}
			set
			{
				SetValue(SummaryLabelTextFontFamilyProperty, value);
			}
		}
		#endregion SummaryLabelTextFontFamily

		#region SummaryLabelTextFontSize

		public double SummaryLabelTextFontSize
		{
			get
			{
				return (double)GetValue(SummaryLabelTextFontSizeProperty);
			}
			set
			{
				SetValue(SummaryLabelTextFontSizeProperty, value);
			}
		}
		#endregion SummaryLabelTextFontSize

		#region SummaryLabelTextFontStretch

		public FontStretch SummaryLabelTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(SummaryLabelTextFontStretchProperty);
			}
			set
			{
				SetValue(SummaryLabelTextFontStretchProperty, value);
			}
		}
		#endregion SummaryLabelTextFontStretch

		#region SummaryLabelTextFontStyle

		public FontStyle SummaryLabelTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(SummaryLabelTextFontStyleProperty);
			}
			set
			{
				SetValue(SummaryLabelTextFontStyleProperty, value);
			}
		}
		#endregion SummaryLabelTextFontStyle

		#region SummaryLabelTextFontWeight

		public FontWeight SummaryLabelTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(SummaryLabelTextFontWeightProperty);
			}
			set
			{
				SetValue(SummaryLabelTextFontWeightProperty, value);
			}
		}
		#endregion SummaryLabelTextFontWeight

		#region SummaryUnitsText

		/// <summary>
		/// This property determines the text to be used for the summary units value.
		/// </summary>
		[WidgetDefaultString("null")]
		public string SummaryUnitsText
		{
			get
			{
				return (string)GetValue(SummaryUnitsTextProperty);
			}
			set
			{
				SetValue(SummaryUnitsTextProperty, value);
			}
		}
		#endregion SummaryUnitsText

		#region SummaryUnitsTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the summary units text.
		/// </summary>
		public System.Windows.Media.Brush SummaryUnitsTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(SummaryUnitsTextColorProperty);
			}
			set
			{
				SetValue(SummaryUnitsTextColorProperty, value);
			}
		}
		#endregion SummaryUnitsTextColor

		#region SummaryUnitsTextFontFamily

		public FontFamily SummaryUnitsTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(SummaryUnitsTextFontFamilyProperty);
			}
			set
			{
				SetValue(SummaryUnitsTextFontFamilyProperty, value);
			}
		}
		#endregion SummaryUnitsTextFontFamily

		#region SummaryUnitsTextFontSize

		public double SummaryUnitsTextFontSize
		{
			get
			{
				return (double)GetValue(SummaryUnitsTextFontSizeProperty);
			}
			set
			{
				SetValue(SummaryUnitsTextFontSizeProperty, value);
			}
		}
		#endregion SummaryUnitsTextFontSize

		#region SummaryUnitsTextFontStretch

		public FontStretch SummaryUnitsTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(SummaryUnitsTextFontStretchProperty);
			}
			set
			{
				SetValue(SummaryUnitsTextFontStretchProperty, value);
			}
		}
		#endregion SummaryUnitsTextFontStretch

		#region SummaryUnitsTextFontStyle

		public FontStyle SummaryUnitsTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(SummaryUnitsTextFontStyleProperty);
			}
			set
			{
				SetValue(SummaryUnitsTextFontStyleProperty, value);
			}
		}
		#endregion SummaryUnitsTextFontStyle

		#region SummaryUnitsTextFontWeight

		public FontWeight SummaryUnitsTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(SummaryUnitsTextFontWeightProperty);
			}
			set
			{
				SetValue(SummaryUnitsTextFontWeightProperty, value);
			}
		}
		#endregion SummaryUnitsTextFontWeight

		#region BadgeMargin

		[WidgetPropertyToFlatten("BadgeMargin")]
		[JSSuppressWidgetMember]
		public Thickness BadgeMargin
		{
			get
			{
				return (Thickness)GetValue(BadgeMarginProperty);
			}
			set
			{
				SetValue(BadgeMarginProperty, value);
			}
		}
		#endregion BadgeMargin

		#region BadgeShape

		/// <summary>
		/// This property determines the Shape to be used for the badge portion of the DataLegend. Default value is "Automatic", which will result in Circle being used, unless it's inside the DataLegendLayer, in which case the Shape of the series will be used.
		/// </summary>
		[WidgetDefaultString("automatic")]
		public LegendItemBadgeShape BadgeShape
		{
			get
			{
				return (LegendItemBadgeShape)GetValue(BadgeShapeProperty);
			}
			set
			{
				SetValue(BadgeShapeProperty, value);
			}
		}
		#endregion BadgeShape

		#region LayoutMode

		/// <summary>
		/// This property determines whether this dataLegend shows the data for the series using a simple text version, or using a table - where the series can align. 
		/// </summary>
		[WidgetDefaultString("table")]
		public DataLegendLayoutMode LayoutMode
		{
			get
			{
				return (DataLegendLayoutMode)GetValue(LayoutModeProperty);
			}
			set
			{
				SetValue(LayoutModeProperty, value);
			}
		}
		#endregion LayoutMode

		#region UnitsDisplayMode

		/// <summary>
		/// This property determines the mode for displaying the units text. If set to Hide, the units text itself will not be displayed (in the fixed version of the DataLegend). If set to auto omit, the units text will be displayed, unless it's empty - in that case it will be omitted. If always show for DataLegendLayer based DataLegend, the text will always be shown (even if empty).
		/// </summary>
		[WidgetDefaultString("auto")]
		public DataLegendUnitsMode UnitsDisplayMode
		{
			get
			{
				return (DataLegendUnitsMode)GetValue(UnitsDisplayModeProperty);
			}
			set
			{
				SetValue(UnitsDisplayModeProperty, value);
			}
		}
		#endregion UnitsDisplayMode

		#region UnitsText

		/// <summary>
		/// This property determines the text to be used for the units.
		/// </summary>
		[WidgetDefaultString("null")]
		public string UnitsText
		{
			get
			{
				return (string)GetValue(UnitsTextProperty);
			}
			set
			{
				SetValue(UnitsTextProperty, value);
			}
		}
		#endregion UnitsText

		#region UnitsTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the units text.
		/// </summary>
		public System.Windows.Media.Brush UnitsTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(UnitsTextColorProperty);
			}
			set
			{
				SetValue(UnitsTextColorProperty, value);
			}
		}
		#endregion UnitsTextColor

		#region UnitsTextMargin

		[WidgetPropertyToFlatten("UnitsTextMargin")]
		[JSSuppressWidgetMember]
		public Thickness UnitsTextMargin
		{
			get
			{
				return (Thickness)GetValue(UnitsTextMarginProperty);
			}
			set
			{
				SetValue(UnitsTextMarginProperty, value);
			}
		}
		#endregion UnitsTextMargin

		#region UnitsTextFontFamily

		public FontFamily UnitsTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(UnitsTextFontFamilyProperty);
			}
			set
			{
				SetValue(UnitsTextFontFamilyProperty, value);
			}
		}
		#endregion UnitsTextFontFamily

		#region UnitsTextFontSize

		public double UnitsTextFontSize
		{
			get
			{
				return (double)GetValue(UnitsTextFontSizeProperty);
			}
			set
			{
				SetValue(UnitsTextFontSizeProperty, value);
			}
		}
		#endregion UnitsTextFontSize

		#region UnitsTextFontStretch

		public FontStretch UnitsTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(UnitsTextFontStretchProperty);
			}
			set
			{
				SetValue(UnitsTextFontStretchProperty, value);
			}
		}
		#endregion UnitsTextFontStretch

		#region UnitsTextFontStyle

		public FontStyle UnitsTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(UnitsTextFontStyleProperty);
			}
			set
			{
				SetValue(UnitsTextFontStyleProperty, value);
			}
		}
		#endregion UnitsTextFontStyle

		#region UnitsTextFontWeight

		public FontWeight UnitsTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(UnitsTextFontWeightProperty);
			}
			set
			{
				SetValue(UnitsTextFontWeightProperty, value);
			}
		}
		#endregion UnitsTextFontWeight

		#region TitleTextMargin

		[WidgetPropertyToFlatten("TitleTextMargin")]
		[JSSuppressWidgetMember]
		public Thickness TitleTextMargin
		{
			get
			{
				return (Thickness)GetValue(TitleTextMarginProperty);
			}
			set
			{
				SetValue(TitleTextMarginProperty, value);
			}
		}
		#endregion TitleTextMargin

		#region TitleTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the title text.
		/// </summary>
		public System.Windows.Media.Brush TitleTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(TitleTextColorProperty);
			}
			set
			{
				SetValue(TitleTextColorProperty, value);
			}
		}
		#endregion TitleTextColor

		#region TitleTextFontFamily

		public FontFamily TitleTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(TitleTextFontFamilyProperty);
			}
			set
			{
				SetValue(TitleTextFontFamilyProperty, value);
			}
		}
		#endregion TitleTextFontFamily

		#region TitleTextFontSize

		public double TitleTextFontSize
		{
			get
			{
				return (double)GetValue(TitleTextFontSizeProperty);
			}
			set
			{
				SetValue(TitleTextFontSizeProperty, value);
			}
		}
		#endregion TitleTextFontSize

		#region TitleTextFontStretch

		public FontStretch TitleTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(TitleTextFontStretchProperty);
			}
			set
			{
				SetValue(TitleTextFontStretchProperty, value);
			}
		}
		#endregion TitleTextFontStretch

		#region TitleTextFontStyle

		public FontStyle TitleTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(TitleTextFontStyleProperty);
			}
			set
			{
				SetValue(TitleTextFontStyleProperty, value);
			}
		}
		#endregion TitleTextFontStyle

		#region TitleTextFontWeight

		public FontWeight TitleTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(TitleTextFontWeightProperty);
			}
			set
			{
				SetValue(TitleTextFontWeightProperty, value);
			}
		}
		#endregion TitleTextFontWeight

		#region LabelDisplayMode

		/// <summary>
		/// This property determines the mode the labels in the DataToolTip behave.
		/// </summary>
		[WidgetDefaultString("auto")]
		public DataLegendLabelMode LabelDisplayMode
		{
			get
			{
				return (DataLegendLabelMode)GetValue(LabelDisplayModeProperty);
			}
			set
			{
				SetValue(LabelDisplayModeProperty, value);
			}
		}
		#endregion LabelDisplayMode

		#region LabelTextColor
		/// <summary>
		/// Returns or sets a Brush used for rendering the label text.
		/// </summary>
		public System.Windows.Media.Brush LabelTextColor
		{
			get
			{
				return (System.Windows.Media.Brush)GetValue(LabelTextColorProperty);
			}
			set
			{
				SetValue(LabelTextColorProperty, value);
			}
		}
		#endregion LabelTextColor

		#region LabelTextMargin

		[WidgetPropertyToFlatten("LabelTextMargin")]
		[JSSuppressWidgetMember]
		public Thickness LabelTextMargin
		{
			get
			{
				return (Thickness)GetValue(LabelTextMarginProperty);
			}
			set
			{
				SetValue(LabelTextMarginProperty, value);
			}
		}
		#endregion LabelTextMargin

		#region LabelTextFontFamily

		public FontFamily LabelTextFontFamily
		{
			get
			{
				return (FontFamily)GetValue(LabelTextFontFamilyProperty);
			}
			set
			{
				SetValue(LabelTextFontFamilyProperty, value);
			}
		}
		#endregion LabelTextFontFamily

		#region LabelTextFontSize

		public double LabelTextFontSize
		{
			get
			{
				return (double)GetValue(LabelTextFontSizeProperty);
			}
			set
			{
				SetValue(LabelTextFontSizeProperty, value);
			}
		}
		#endregion LabelTextFontSize

		#region LabelTextFontStretch

		public FontStretch LabelTextFontStretch
		{
			get
			{
				return (FontStretch)GetValue(LabelTextFontStretchProperty);
			}
			set
			{
				SetValue(LabelTextFontStretchProperty, value);
			}
		}
		#endregion LabelTextFontStretch

		#region LabelTextFontStyle

		public FontStyle LabelTextFontStyle
		{
			get
			{
				return (FontStyle)GetValue(LabelTextFontStyleProperty);
			}
			set
			{
				SetValue(LabelTextFontStyleProperty, value);
			}
		}
		#endregion LabelTextFontStyle

		#region LabelTextFontWeight

		public FontWeight LabelTextFontWeight
		{
			get
			{
				return (FontWeight)GetValue(LabelTextFontWeightProperty);
			}
			set
			{
				SetValue(LabelTextFontWeightProperty, value);
			}
		}
		#endregion LabelTextFontWeight

		#region ToolTipBackground

		public Brush ToolTipBackground
		{
			get
			{
				return (Brush)GetValue(ToolTipBackgroundProperty);
			}
			set
			{
				SetValue(ToolTipBackgroundProperty, value);
			}
		}
		#endregion ToolTipBackground

		#region ToolTipBorderBrush

		/// <summary>
		/// A brush for setting border brush color
		/// </summary>
		public Brush ToolTipBorderBrush
		{
			get
			{
				return (Brush)GetValue(ToolTipBorderBrushProperty);
			}
			set
			{
				SetValue(ToolTipBorderBrushProperty, value);
			}
		}
		#endregion ToolTipBorderBrush

		#region ToolTipBorderThickness

		/// <summary>
		/// A property for setting border thickness
		/// </summary>
		[WidgetDefaultNumberAttribute(Double.NaN)]
		public double ToolTipBorderThickness
		{
			// NaN compares unequal to every value, itself included, so code that checks whether
			// this thickness was left unset must use double.IsNaN rather than == double.NaN.
			get
			{
				return (double)GetValue(ToolTipBorderThicknessProperty);
			}
			// Any double is stored as given, including NaN and negative values.
			set
			{
				SetValue(ToolTipBorderThicknessProperty, value);
			}
		}
		#endregion ToolTipBorderThickness
		#endregion

	}
}
