/*
 * Every legend setting is a private field behind a public property. Each getter returns the field
 * unchanged, and each setter stores the new value and then calls MarkDirty with the property's C#
 * name. The ClientName attribute on each property gives its camelCase name on the client side.
 * Colours, brushes, fonts and modes are kept as strings, margins as four separate doubles, and
 * callbacks as string references marked NativeProperty. No setter validates, converts or compares
 * its value, so assigning the value a property already holds still calls MarkDirty.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of DataLegend: one property for each entry
	/// DataLegendDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class DataLegendDescription : Description
	{
		/// <summary>
		/// Returns "DataLegend", the class name without its Description suffix. Because the
		/// property is virtual, a subclass can report a different key.
		/// </summary>
		public virtual string Type
		{
			get { return "DataLegend"; }
		}

		/// <summary>
		/// The field has two leading underscores because the property itself is named
		/// _qualifiedName. A rename must keep the two names distinct.
		/// </summary>
		private string __qualifiedName;
		[ClientName("_qualifiedName")]
		public string _qualifiedName
		{
			get { return __qualifiedName; }
			set
			{
				__qualifiedName = value;
				// Here the name passed to MarkDirty happens to equal the ClientName, because the
				// property already uses the client spelling.
				MarkDirty("_qualifiedName");
			}
		}

		/// <summary>
		/// Width and Height are kept as text exactly as assigned, unlike the numeric margins below.
		/// Nothing in this class parses them.
		/// </summary>
		private string _width;
		[ClientName("width")]
		public string Width
		{
			get { return _width; }
			set
			{
				// The field is assigned before MarkDirty is called, so anything MarkDirty reads
				// from this object already sees the new value.
				_width = value;
				MarkDirty("Width");
			}
		}

		private string _height;
		[ClientName("height")]
		public string Height
		{
			get { return _height; }
			set
			{
				_height = value;
				MarkDirty("Height");
			}
		}

		/// <summary>
		/// A bool property reads false until it is set, so a new description reports false here
		/// rather than an unset state.
		/// </summary>
		private bool _actualBadgesVisible;
		[ClientName("actualBadgesVisible")]
		public bool ActualBadgesVisible
		{
			get { return _actualBadgesVisible; }
			set
			{
				_actualBadgesVisible = value;
				MarkDirty("ActualBadgesVisible");
			}
		}

		/// <summary>
		/// This property reads 0.0 until it is assigned, not 1.0. A description that is created and
		/// never set reports a ratio of 0.
		/// </summary>
		private double _actualPixelScalingRatio;
		[ClientName("actualPixelScalingRatio")]
		public double ActualPixelScalingRatio
		{
			get { return _actualPixelScalingRatio; }
			set
			{
				_actualPixelScalingRatio = value;
				MarkDirty("ActualPixelScalingRatio");
			}
		}

		/// <summary>
		/// Background and border brush are plain strings and are stored without any parsing into a
		/// brush or colour.
		/// </summary>
		private string _actualBackground;
		[ClientName("actualBackground")]
		public string ActualBackground
		{
			get { return _actualBackground; }
			set
			{
				_actualBackground = value;
				MarkDirty("ActualBackground");
			}
		}

		private string _actualBorderBrush;
		[ClientName("actualBorderBrush")]
		public string ActualBorderBrush
		{
			get { return _actualBorderBrush; }
			set
			{
				_actualBorderBrush = value;
				MarkDirty("ActualBorderBrush");
			}
		}

		/// <summary>
		/// The border thickness is split into four doubles in bottom, left, right, top order. For
		/// example, a uniform 2-unit border needs all four set to 2, which makes four MarkDirty
		/// calls.
		/// </summary>
		private double _actualBorderThicknessBottom;
		[ClientName("actualBorderThicknessBottom")]
		public double ActualBorderThicknessBottom
		{
			get { return _actualBorderThicknessBottom; }
			set
			{
				_actualBorderThicknessBottom = value;
				MarkDirty("ActualBorderThicknessBottom");
			}
		}

		private double _actualBorderThicknessLeft;
		[ClientName("actualBorderThicknessLeft")]
		public double ActualBorderThicknessLeft
		{
			get { return _actualBorderThicknessLeft; }
			set
			{
				_actualBorderThicknessLeft = value;
				MarkDirty("ActualBorderThicknessLeft");
			}
		}

		private double _actualBorderThicknessRight;
		[ClientName("actualBorderThicknessRight")]
		public double ActualBorderThicknessRight
		{
			get { return _actualBorderThicknessRight; }
			set
			{
				_actualBorderThicknessRight = value;
				MarkDirty("ActualBorderThicknessRight");
			}
		}

		private double _actualBorderThicknessTop;
		[ClientName("actualBorderThicknessTop")]
		public double ActualBorderThicknessTop
		{
			get { return _actualBorderThicknessTop; }
			set
			{
				_actualBorderThicknessTop = value;
				MarkDirty("ActualBorderThicknessTop");
			}
		}

		/// <summary>
		/// This is a plain flag with a default of false. No other property in this class reads it.
		/// </summary>
		private bool _isEmbeddedInDataTooltip;
		[ClientName("isEmbeddedInDataTooltip")]
		public bool IsEmbeddedInDataTooltip
		{
			get { return _isEmbeddedInDataTooltip; }
			set
			{
				_isEmbeddedInDataTooltip = value;
				MarkDirty("IsEmbeddedInDataTooltip");
			}
		}

		/// <summary>
		/// The setter keeps the caller's array reference and does not copy it. Changing an element
		/// afterwards does not call MarkDirty, so to record a change, assign an array again.
		/// </summary>
		private string[] _includedSeries;
		[ClientName("includedSeries")]
		public string[] IncludedSeries
		{
			get { return _includedSeries; }
			set
			{
				_includedSeries = value;
				MarkDirty("IncludedSeries");
			}
		}

		/// <summary>
		/// IncludedSeries and ExcludedSeries are independent. Both may be non-null at once and may
		/// even name the same series, and nothing here reconciles them.
		/// </summary>
		private string[] _excludedSeries;
		[ClientName("excludedSeries")]
		public string[] ExcludedSeries
		{
			get { return _excludedSeries; }
			set
			{
				_excludedSeries = value;
				MarkDirty("ExcludedSeries");
			}
		}

		/// <summary>
		/// The column filters follow the same rules as the series filters above. They hold arrays
		/// by reference, null until set, and do not check against each other.
		/// </summary>
		private string[] _includedColumns;
		[ClientName("includedColumns")]
		public string[] IncludedColumns
		{
			get { return _includedColumns; }
			set
			{
				_includedColumns = value;
				MarkDirty("IncludedColumns");
			}
		}

		private string[] _excludedColumns;
		[ClientName("excludedColumns")]
		public string[] ExcludedColumns
		{
			get { return _excludedColumns; }
			set
			{
				_excludedColumns = value;
				MarkDirty("ExcludedColumns");
			}
		}

		/// <summary>
		/// The setting is false until it is assigned.
		/// </summary>
		private bool _shouldUpdateWhenSeriesDataChanges;
		[ClientName("shouldUpdateWhenSeriesDataChanges")]
		public bool ShouldUpdateWhenSeriesDataChanges
		{
			get { return _shouldUpdateWhenSeriesDataChanges; }
			set
			{
				_shouldUpdateWhenSeriesDataChanges = value;
				MarkDirty("ShouldUpdateWhenSeriesDataChanges");
			}
		}

		/// <summary>
		/// The value-format settings start here. They are all stored separately, with no
		/// cross-checks between abbreviation, mode, culture, currency code and format string.
		/// </summary>
		private string _valueFormatAbbreviation;
		[ClientName("valueFormatAbbreviation")]
		public string ValueFormatAbbreviation
		{
			get { return _valueFormatAbbreviation; }
			set
			{
				_valueFormatAbbreviation = value;
				MarkDirty("ValueFormatAbbreviation");
			}
		}

		/// <summary>
		/// The fraction limits are ints that are stored as given. For example, a max of 1 with a
		/// min of 3 is kept as is, and negative values are accepted too.
		/// </summary>
		private int _valueFormatMaxFractions;
		[ClientName("valueFormatMaxFractions")]
		public int ValueFormatMaxFractions
		{
			get { return _valueFormatMaxFractions; }
			set
			{
				_valueFormatMaxFractions = value;
				MarkDirty("ValueFormatMaxFractions");
			}
		}

		private int _valueFormatMinFractions;
		[ClientName("valueFormatMinFractions")]
		public int ValueFormatMinFractions
		{
			get { return _valueFormatMinFractions; }
			set
			{
				_valueFormatMinFractions = value;
				MarkDirty("ValueFormatMinFractions");
			}
		}

		/// <summary>
		/// Mode, culture and currency code are free strings with no list of allowed values checked
		/// in this class.
		/// </summary>
		private string _valueFormatMode;
		[ClientName("valueFormatMode")]
		public string ValueFormatMode
		{
			get { return _valueFormatMode; }
			set
			{
				_valueFormatMode = value;
				MarkDirty("ValueFormatMode");
			}
		}

		private string _valueFormatCulture;
		[ClientName("valueFormatCulture")]
		public string ValueFormatCulture
		{
			get { return _valueFormatCulture; }
			set
			{
				_valueFormatCulture = value;
				MarkDirty("ValueFormatCulture");
			}
		}

		private string _valueFormatCurrencyCode;
		[ClientName("valueFormatCurrencyCode")]
		public string ValueFormatCurrencyCode
		{
			get { return _valueFormatCurrencyCode; }
			set
			{
				_valueFormatCurrencyCode = value;
				MarkDirty("ValueFormatCurrencyCode");
			}
		}

		/// <summary>
		/// The grouping flag is false until it is set, so a new description reports grouping off.
		/// </summary>
		private bool _valueFormatUseGrouping;
		[ClientName("valueFormatUseGrouping")]
		public bool ValueFormatUseGrouping
		{
			get { return _valueFormatUseGrouping; }
			set
			{
				_valueFormatUseGrouping = value;
				MarkDirty("ValueFormatUseGrouping");
			}
		}

		/// <summary>
		/// The format string and the specifiers below are stored separately. Setting one does not
		/// clear or change the other.
		/// </summary>
		private string _valueFormatString;
		[ClientName("valueFormatString")]
		public string ValueFormatString
		{
			get { return _valueFormatString; }
			set
			{
				_valueFormatString = value;
				MarkDirty("ValueFormatString");
			}
		}

		/// <summary>
		/// The setter stores an array of FormatSpecifierDescription objects by reference. Changing
		/// an element, or a field of an element, does not pass through this setter and does not
		/// call MarkDirty here.
		/// </summary>
		private FormatSpecifierDescription[] _valueFormatSpecifiers;
		[ClientName("valueFormatSpecifiers")]
		public FormatSpecifierDescription[] ValueFormatSpecifiers
		{
			get { return _valueFormatSpecifiers; }
			set
			{
				_valueFormatSpecifiers = value;
				MarkDirty("ValueFormatSpecifiers");
			}
		}

		/// <summary>
		/// The value row margins are one of two independent margin sets for values. The text
		/// margins further down are separate, so a 4-unit row margin and a 2-unit text margin are
		/// both kept as given.
		/// </summary>
		private double _valueRowMarginBottom;
		[ClientName("valueRowMarginBottom")]
		public double ValueRowMarginBottom
		{
			get { return _valueRowMarginBottom; }
			set
			{
				_valueRowMarginBottom = value;
				MarkDirty("ValueRowMarginBottom");
			}
		}

		private double _valueRowMarginLeft;
		[ClientName("valueRowMarginLeft")]
		public double ValueRowMarginLeft
		{
			get { return _valueRowMarginLeft; }
			set
			{
				_valueRowMarginLeft = value;
				MarkDirty("ValueRowMarginLeft");
			}
		}

		private double _valueRowMarginRight;
		[ClientName("valueRowMarginRight")]
		public double ValueRowMarginRight
		{
			get { return _valueRowMarginRight; }
			set
			{
				_valueRowMarginRight = value;
				MarkDirty("ValueRowMarginRight");
			}
		}

		private double _valueRowMarginTop;
		[ClientName("valueRowMarginTop")]
		public double ValueRowMarginTop
		{
			get { return _valueRowMarginTop; }
			set
			{
				_valueRowMarginTop = value;
				MarkDirty("ValueRowMarginTop");
			}
		}

		/// <summary>
		/// The value row is reported as not visible until this is set to true, because a bool field
		/// starts as false.
		/// </summary>
		private bool _valueRowVisible;
		[ClientName("valueRowVisible")]
		public bool ValueRowVisible
		{
			get { return _valueRowVisible; }
			set
			{
				_valueRowVisible = value;
				MarkDirty("ValueRowVisible");
			}
		}

		/// <summary>
		/// The placeholder text is null until it is assigned. This class does not supply any
		/// default text.
		/// </summary>
		private string _valueTextWhenMissingData;
		[ClientName("valueTextWhenMissingData")]
		public string ValueTextWhenMissingData
		{
			get { return _valueTextWhenMissingData; }
			set
			{
				_valueTextWhenMissingData = value;
				MarkDirty("ValueTextWhenMissingData");
			}
		}

		/// <summary>
		/// The flag is stored without regard to ValueTextColor. Both can be set at the same time,
		/// and this class does not choose between them.
		/// </summary>
		private bool _valueTextUseSeriesColors;
		[ClientName("valueTextUseSeriesColors")]
		public bool ValueTextUseSeriesColors
		{
			get { return _valueTextUseSeriesColors; }
			set
			{
				_valueTextUseSeriesColors = value;
				MarkDirty("ValueTextUseSeriesColors");
			}
		}

		/// <summary>
		/// These margins apply to the value text, not the value row above. Each side is its own
		/// double and reads 0.0 until set.
		/// </summary>
		private double _valueTextMarginBottom;
		[ClientName("valueTextMarginBottom")]
		public double ValueTextMarginBottom
		{
			get { return _valueTextMarginBottom; }
			set
			{
				_valueTextMarginBottom = value;
				MarkDirty("ValueTextMarginBottom");
			}
		}

		private double _valueTextMarginLeft;
		[ClientName("valueTextMarginLeft")]
		public double ValueTextMarginLeft
		{
			get { return _valueTextMarginLeft; }
			set
			{
				_valueTextMarginLeft = value;
				MarkDirty("ValueTextMarginLeft");
			}
		}

		private double _valueTextMarginRight;
		[ClientName("valueTextMarginRight")]
		public double ValueTextMarginRight
		{
			get { return _valueTextMarginRight; }
			set
			{
				_valueTextMarginRight = value;
				MarkDirty("ValueTextMarginRight");
			}
		}

		private double _valueTextMarginTop;
		[ClientName("valueTextMarginTop")]
		public double ValueTextMarginTop
		{
			get { return _valueTextMarginTop; }
			set
			{
				_valueTextMarginTop = value;
				MarkDirty("ValueTextMarginTop");
			}
		}

		/// <summary>
		/// The value text colour is a string that is stored exactly as assigned.
		/// </summary>
		private string _valueTextColor;
		[ClientName("valueTextColor")]
		public string ValueTextColor
		{
			get { return _valueTextColor; }
			set
			{
				_valueTextColor = value;
				MarkDirty("ValueTextColor");
			}
		}

		/// <summary>
		/// The value text font settings follow. Family, style and weight are strings, and only the
		/// size is numeric.
		/// </summary>
		private string _valueTextFontFamily;
		[ClientName("valueTextFontFamily")]
		public string ValueTextFontFamily
		{
			get { return _valueTextFontFamily; }
			set
			{
				_valueTextFontFamily = value;
				MarkDirty("ValueTextFontFamily");
			}
		}

		/// <summary>
		/// The font size reads 0.0 until it is assigned. A description that sets only the family
		/// therefore reports size 0.
		/// </summary>
		private double _valueTextFontSize;
		[ClientName("valueTextFontSize")]
		public double ValueTextFontSize
		{
			get { return _valueTextFontSize; }
			set
			{
				_valueTextFontSize = value;
				MarkDirty("ValueTextFontSize");
			}
		}

		private string _valueTextFontStyle;
		[ClientName("valueTextFontStyle")]
		public string ValueTextFontStyle
		{
			get { return _valueTextFontStyle; }
			set
			{
				_valueTextFontStyle = value;
				MarkDirty("ValueTextFontStyle");
			}
		}

		private string _valueTextFontWeight;
		[ClientName("valueTextFontWeight")]
		public string ValueTextFontWeight
		{
			get { return _valueTextFontWeight; }
			set
			{
				_valueTextFontWeight = value;
				MarkDirty("ValueTextFontWeight");
			}
		}

		/// <summary>
		/// The header formatting is held in several separate fields: a format string, a specifier
		/// array, a culture, and date and time formats. Each is set and marked on its own.
		/// </summary>
		private string _headerFormatString;
		[ClientName("headerFormatString")]
		public string HeaderFormatString
		{
			get { return _headerFormatString; }
			set
			{
				_headerFormatString = value;
				MarkDirty("HeaderFormatString");
			}
		}

		/// <summary>
		/// Like ValueFormatSpecifiers, this array is held by reference, so changing its elements
		/// does not call MarkDirty.
		/// </summary>
		private FormatSpecifierDescription[] _headerFormatSpecifiers;
		[ClientName("headerFormatSpecifiers")]
		public FormatSpecifierDescription[] HeaderFormatSpecifiers
		{
			get { return _headerFormatSpecifiers; }
			set
			{
				_headerFormatSpecifiers = value;
				MarkDirty("HeaderFormatSpecifiers");
			}
		}

		/// <summary>
		/// Header culture, date format and time format are independent strings. Setting the date
		/// format does not affect the time format.
		/// </summary>
		private string _headerFormatCulture;
		[ClientName("headerFormatCulture")]
		public string HeaderFormatCulture
		{
			get { return _headerFormatCulture; }
			set
			{
				_headerFormatCulture = value;
				MarkDirty("HeaderFormatCulture");
			}
		}

		private string _headerFormatDate;
		[ClientName("headerFormatDate")]
		public string HeaderFormatDate
		{
			get { return _headerFormatDate; }
			set
			{
				_headerFormatDate = value;
				MarkDirty("HeaderFormatDate");
			}
		}

		private string _headerFormatTime;
		[ClientName("headerFormatTime")]
		public string HeaderFormatTime
		{
			get { return _headerFormatTime; }
			set
			{
				_headerFormatTime = value;
				MarkDirty("HeaderFormatTime");
			}
		}

		/// <summary>
		/// The literal header text is stored separately from HeaderFormatString. Both may hold
		/// values at once.
		/// </summary>
		private string _headerText;
		[ClientName("headerText")]
		public string HeaderText
		{
			get { return _headerText; }
			set
			{
				_headerText = value;
				MarkDirty("HeaderText");
			}
		}

		/// <summary>
		/// The header text colour is a string stored as assigned, with no link to the value text
		/// colour.
		/// </summary>
		private string _headerTextColor;
		[ClientName("headerTextColor")]
		public string HeaderTextColor
		{
			get { return _headerTextColor; }
			set
			{
				_headerTextColor = value;
				MarkDirty("HeaderTextColor");
			}
		}

		/// <summary>
		/// The header text margins are one of two header margin sets, separate from the header row
		/// margins below.
		/// </summary>
		private double _headerTextMarginBottom;
		[ClientName("headerTextMarginBottom")]
		public double HeaderTextMarginBottom
		{
			get { return _headerTextMarginBottom; }
			set
			{
				_headerTextMarginBottom = value;
				MarkDirty("HeaderTextMarginBottom");
			}
		}

		private double _headerTextMarginLeft;
		[ClientName("headerTextMarginLeft")]
		public double HeaderTextMarginLeft
		{
			get { return _headerTextMarginLeft; }
			set
			{
				_headerTextMarginLeft = value;
				MarkDirty("HeaderTextMarginLeft");
			}
		}

		private double _headerTextMarginRight;
		[ClientName("headerTextMarginRight")]
		public double HeaderTextMarginRight
		{
			get { return _headerTextMarginRight; }
			set
			{
				_headerTextMarginRight = value;
				MarkDirty("HeaderTextMarginRight");
			}
		}

		private double _headerTextMarginTop;
		[ClientName("headerTextMarginTop")]
		public double HeaderTextMarginTop
		{
			get { return _headerTextMarginTop; }
			set
			{
				_headerTextMarginTop = value;
				MarkDirty("HeaderTextMarginTop");
			}
		}

		/// <summary>
		/// These margins belong to the header row as a whole. They are four doubles that read 0.0
		/// until set.
		/// </summary>
		private double _headerRowMarginBottom;
		[ClientName("headerRowMarginBottom")]
		public double HeaderRowMarginBottom
		{
			get { return _headerRowMarginBottom; }
			set
			{
				_headerRowMarginBottom = value;
				MarkDirty("HeaderRowMarginBottom");
			}
		}

		private double _headerRowMarginLeft;
		[ClientName("headerRowMarginLeft")]
		public double HeaderRowMarginLeft
		{
			get { return _headerRowMarginLeft; }
			set
			{
				_headerRowMarginLeft = value;
				MarkDirty("HeaderRowMarginLeft");
			}
		}

		private double _headerRowMarginRight;
		[ClientName("headerRowMarginRight")]
		public double HeaderRowMarginRight
		{
			get { return _headerRowMarginRight; }
			set
			{
				_headerRowMarginRight = value;
				MarkDirty("HeaderRowMarginRight");
			}
		}

		private double _headerRowMarginTop;
		[ClientName("headerRowMarginTop")]
		public double HeaderRowMarginTop
		{
			get { return _headerRowMarginTop; }
			set
			{
				_headerRowMarginTop = value;
				MarkDirty("HeaderRowMarginTop");
			}
		}

		/// <summary>
		/// The header row is reported as not visible until this is set to true.
		/// </summary>
		private bool _headerRowVisible;
		[ClientName("headerRowVisible")]
		public bool HeaderRowVisible
		{
			get { return _headerRowVisible; }
			set
			{
				_headerRowVisible = value;
				MarkDirty("HeaderRowVisible");
			}
		}

		/// <summary>
		/// The header font settings use the same shape as the value font: string family, double
		/// size, and string style and weight.
		/// </summary>
		private string _headerTextFontFamily;
		[ClientName("headerTextFontFamily")]
		public string HeaderTextFontFamily
		{
			get { return _headerTextFontFamily; }
			set
			{
				_headerTextFontFamily = value;
				MarkDirty("HeaderTextFontFamily");
			}
		}

		private double _headerTextFontSize;
		[ClientName("headerTextFontSize")]
		public double HeaderTextFontSize
		{
			get { return _headerTextFontSize; }
			set
			{
				_headerTextFontSize = value;
				MarkDirty("HeaderTextFontSize");
			}
		}

		private string _headerTextFontStyle;
		[ClientName("headerTextFontStyle")]
		public string HeaderTextFontStyle
		{
			get { return _headerTextFontStyle; }
			set
			{
				_headerTextFontStyle = value;
				MarkDirty("HeaderTextFontStyle");
			}
		}

		private string _headerTextFontWeight;
		[ClientName("headerTextFontWeight")]
		public string HeaderTextFontWeight
		{
			get { return _headerTextFontWeight; }
			set
			{
				_headerTextFontWeight = value;
				MarkDirty("HeaderTextFontWeight");
			}
		}

		/// <summary>
		/// The group section repeats the header's layout: visibility, text colour, text margins,
		/// row margins and font. GroupRowVisible is false until set.
		/// </summary>
		private bool _groupRowVisible;
		[ClientName("groupRowVisible")]
		public bool GroupRowVisible
		{
			get { return _groupRowVisible; }
			set
			{
				_groupRowVisible = value;
				MarkDirty("GroupRowVisible");
			}
		}

		/// <summary>
		/// The group text colour is stored independently of the header and value colours.
		/// </summary>
		private string _groupTextColor;
		[ClientName("groupTextColor")]
		public string GroupTextColor
		{
			get { return _groupTextColor; }
			set
			{
				_groupTextColor = value;
				MarkDirty("GroupTextColor");
			}
		}

		/// <summary>
		/// These are the group text margins. Each side is set and marked on its own, so changing
		/// only the top margin makes exactly one MarkDirty call.
		/// </summary>
		private double _groupTextMarginBottom;
		[ClientName("groupTextMarginBottom")]
		public double GroupTextMarginBottom
		{
			get { return _groupTextMarginBottom; }
			set
			{
				_groupTextMarginBottom = value;
				MarkDirty("GroupTextMarginBottom");
			}
		}

		private double _groupTextMarginLeft;
		[ClientName("groupTextMarginLeft")]
		public double GroupTextMarginLeft
		{
			get { return _groupTextMarginLeft; }
			set
			{
				_groupTextMarginLeft = value;
				MarkDirty("GroupTextMarginLeft");
			}
		}

		private double _groupTextMarginRight;
		[ClientName("groupTextMarginRight")]
		public double GroupTextMarginRight
		{
			get { return _groupTextMarginRight; }
			set
			{
				_groupTextMarginRight = value;
				MarkDirty("GroupTextMarginRight");
			}
		}

		private double _groupTextMarginTop;
		[ClientName("groupTextMarginTop")]
		public double GroupTextMarginTop
		{
			get { return _groupTextMarginTop; }
			set
			{
				_groupTextMarginTop = value;
				MarkDirty("GroupTextMarginTop");
			}
		}

		/// <summary>
		/// The group row margins are separate from the group text margins above, which mirrors the
		/// header's split.
		/// </summary>
		private double _groupRowMarginBottom;
		[ClientName("groupRowMarginBottom")]
		public double GroupRowMarginBottom
		{
			get { return _groupRowMarginBottom; }
			set
			{
				_groupRowMarginBottom = value;
				MarkDirty("GroupRowMarginBottom");
			}
		}

		private double _groupRowMarginLeft;
		[ClientName("groupRowMarginLeft")]
		public double GroupRowMarginLeft
		{
			get { return _groupRowMarginLeft; }
			set
			{
				_groupRowMarginLeft = value;
				MarkDirty("GroupRowMarginLeft");
			}
		}

		private double _groupRowMarginRight;
		[ClientName("groupRowMarginRight")]
		public double GroupRowMarginRight
		{
			get { return _groupRowMarginRight; }
			set
			{
				_groupRowMarginRight = value;
				MarkDirty("GroupRowMarginRight");
			}
		}

		private double _groupRowMarginTop;
		[ClientName("groupRowMarginTop")]
		public double GroupRowMarginTop
		{
			get { return _groupRowMarginTop; }
			set
			{
				_groupRowMarginTop = value;
				MarkDirty("GroupRowMarginTop");
			}
		}

		/// <summary>
		/// The group font settings use string family, style and weight, and a double size that
		/// reads 0.0 until set.
		/// </summary>
		private string _groupTextFontFamily;
		[ClientName("groupTextFontFamily")]
		public string GroupTextFontFamily
		{
			get { return _groupTextFontFamily; }
			set
			{
				_groupTextFontFamily = value;
				MarkDirty("GroupTextFontFamily");
			}
		}

		private double _groupTextFontSize;
		[ClientName("groupTextFontSize")]
		public double GroupTextFontSize
		{
			get { return _groupTextFontSize; }
			set
			{
				_groupTextFontSize = value;
				MarkDirty("GroupTextFontSize");
			}
		}

		private string _groupTextFontStyle;
		[ClientName("groupTextFontStyle")]
		public string GroupTextFontStyle
		{
			get { return _groupTextFontStyle; }
			set
			{
				_groupTextFontStyle = value;
				MarkDirty("GroupTextFontStyle");
			}
		}

		private string _groupTextFontWeight;
		[ClientName("groupTextFontWeight")]
		public string GroupTextFontWeight
		{
			get { return _groupTextFontWeight; }
			set
			{
				_groupTextFontWeight = value;
				MarkDirty("GroupTextFontWeight");
			}
		}

		/// <summary>
		/// The summary settings begin with the title text's colour and font. Labels, values and
		/// units each get their own colour and font further down.
		/// </summary>
		private string _summaryTitleTextColor;
		[ClientName("summaryTitleTextColor")]
		public string SummaryTitleTextColor
		{
			get { return _summaryTitleTextColor; }
			set
			{
				_summaryTitleTextColor = value;
				MarkDirty("SummaryTitleTextColor");
			}
		}

		private string _summaryTitleTextFontFamily;
		[ClientName("summaryTitleTextFontFamily")]
		public string SummaryTitleTextFontFamily
		{
			get { return _summaryTitleTextFontFamily; }
			set
			{
				_summaryTitleTextFontFamily = value;
				MarkDirty("SummaryTitleTextFontFamily");
			}
		}

		/// <summary>
		/// The title font size is a double with no range check. Zero or a negative value is stored
		/// as given.
		/// </summary>
		private double _summaryTitleTextFontSize;
		[ClientName("summaryTitleTextFontSize")]
		public double SummaryTitleTextFontSize
		{
			get { return _summaryTitleTextFontSize; }
			set
			{
				_summaryTitleTextFontSize = value;
				MarkDirty("SummaryTitleTextFontSize");
			}
		}

		private string _summaryTitleTextFontStyle;
		[ClientName("summaryTitleTextFontStyle")]
		public string SummaryTitleTextFontStyle
		{
			get { return _summaryTitleTextFontStyle; }
			set
			{
				_summaryTitleTextFontStyle = value;
				MarkDirty("SummaryTitleTextFontStyle");
			}
		}

		private string _summaryTitleTextFontWeight;
		[ClientName("summaryTitleTextFontWeight")]
		public string SummaryTitleTextFontWeight
		{
			get { return _summaryTitleTextFontWeight; }
			set
			{
				_summaryTitleTextFontWeight = value;
				MarkDirty("SummaryTitleTextFontWeight");
			}
		}

		/// <summary>
		/// The summary type is a free string. This class does not list or check the allowed names.
		/// </summary>
		private string _summaryType;
		[ClientName("summaryType")]
		public string SummaryType
		{
			get { return _summaryType; }
			set
			{
				_summaryType = value;
				MarkDirty("SummaryType");
			}
		}

		/// <summary>
		/// The summary title text is stored separately from the title's colour and font settings,
		/// so setting the text leaves those unchanged.
		/// </summary>
		private string _summaryTitleText;
		[ClientName("summaryTitleText")]
		public string SummaryTitleText
		{
			get { return _summaryTitleText; }
			set
			{
				_summaryTitleText = value;
				MarkDirty("SummaryTitleText");
			}
		}

		/// <summary>
		/// These are the summary title text margins, one double per side, and each reads 0.0 until
		/// assigned.
		/// </summary>
		private double _summaryTitleTextMarginBottom;
		[ClientName("summaryTitleTextMarginBottom")]
		public double SummaryTitleTextMarginBottom
		{
			get { return _summaryTitleTextMarginBottom; }
			set
			{
				_summaryTitleTextMarginBottom = value;
				MarkDirty("SummaryTitleTextMarginBottom");
			}
		}

		private double _summaryTitleTextMarginLeft;
		[ClientName("summaryTitleTextMarginLeft")]
		public double SummaryTitleTextMarginLeft
		{
			get { return _summaryTitleTextMarginLeft; }
			set
			{
				_summaryTitleTextMarginLeft = value;
				MarkDirty("SummaryTitleTextMarginLeft");
			}
		}

		private double _summaryTitleTextMarginRight;
		[ClientName("summaryTitleTextMarginRight")]
		public double SummaryTitleTextMarginRight
		{
			get { return _summaryTitleTextMarginRight; }
			set
			{
				_summaryTitleTextMarginRight = value;
				MarkDirty("SummaryTitleTextMarginRight");
			}
		}

		private double _summaryTitleTextMarginTop;
		[ClientName("summaryTitleTextMarginTop")]
		public double SummaryTitleTextMarginTop
		{
			get { return _summaryTitleTextMarginTop; }
			set
			{
				_summaryTitleTextMarginTop = value;
				MarkDirty("SummaryTitleTextMarginTop");
			}
		}

		/// <summary>
		/// The summary row margins are separate from the title text margins above.
		/// </summary>
		private double _summaryRowMarginBottom;
		[ClientName("summaryRowMarginBottom")]
		public double SummaryRowMarginBottom
		{
			get { return _summaryRowMarginBottom; }
			set
			{
				_summaryRowMarginBottom = value;
				MarkDirty("SummaryRowMarginBottom");
			}
		}

		private double _summaryRowMarginLeft;
		[ClientName("summaryRowMarginLeft")]
		public double SummaryRowMarginLeft
		{
			get { return _summaryRowMarginLeft; }
			set
			{
				_summaryRowMarginLeft = value;
				MarkDirty("SummaryRowMarginLeft");
			}
		}

		private double _summaryRowMarginRight;
		[ClientName("summaryRowMarginRight")]
		public double SummaryRowMarginRight
		{
			get { return _summaryRowMarginRight; }
			set
			{
				_summaryRowMarginRight = value;
				MarkDirty("SummaryRowMarginRight");
			}
		}

		private double _summaryRowMarginTop;
		[ClientName("summaryRowMarginTop")]
		public double SummaryRowMarginTop
		{
			get { return _summaryRowMarginTop; }
			set
			{
				_summaryRowMarginTop = value;
				MarkDirty("SummaryRowMarginTop");
			}
		}

		/// <summary>
		/// The summary value text has its own colour and font fields, independent of the value text
		/// fields used outside the summary.
		/// </summary>
		private string _summaryValueTextColor;
		[ClientName("summaryValueTextColor")]
		public string SummaryValueTextColor
		{
			get { return _summaryValueTextColor; }
			set
			{
				_summaryValueTextColor = value;
				MarkDirty("SummaryValueTextColor");
			}
		}

		private string _summaryValueTextFontFamily;
		[ClientName("summaryValueTextFontFamily")]
		public string SummaryValueTextFontFamily
		{
			get { return _summaryValueTextFontFamily; }
			set
			{
				_summaryValueTextFontFamily = value;
				MarkDirty("SummaryValueTextFontFamily");
			}
		}

		/// <summary>
		/// This size is independent of ValueTextFontSize. Setting one leaves the other at its own
		/// value.
		/// </summary>
		private double _summaryValueTextFontSize;
		[ClientName("summaryValueTextFontSize")]
		public double SummaryValueTextFontSize
		{
			get { return _summaryValueTextFontSize; }
			set
			{
				_summaryValueTextFontSize = value;
				MarkDirty("SummaryValueTextFontSize");
			}
		}

		private string _summaryValueTextFontStyle;
		[ClientName("summaryValueTextFontStyle")]
		public string SummaryValueTextFontStyle
		{
			get { return _summaryValueTextFontStyle; }
			set
			{
				_summaryValueTextFontStyle = value;
				MarkDirty("SummaryValueTextFontStyle");
			}
		}

		private string _summaryValueTextFontWeight;
		[ClientName("summaryValueTextFontWeight")]
		public string SummaryValueTextFontWeight
		{
			get { return _summaryValueTextFontWeight; }
			set
			{
				_summaryValueTextFontWeight = value;
				MarkDirty("SummaryValueTextFontWeight");
			}
		}

		/// <summary>
		/// The summary label text, followed by its colour and font, forms one more independent set
		/// of text settings.
		/// </summary>
		private string _summaryLabelText;
		[ClientName("summaryLabelText")]
		public string SummaryLabelText
		{
			get { return _summaryLabelText; }
			set
			{
				_summaryLabelText = value;
				MarkDirty("SummaryLabelText");
			}
		}

		private string _summaryLabelTextColor;
		[ClientName("summaryLabelTextColor")]
		public string SummaryLabelTextColor
		{
			get { return _summaryLabelTextColor; }
			set
			{
				_summaryLabelTextColor = value;
				MarkDirty("SummaryLabelTextColor");
			}
		}

		private string _summaryLabelTextFontFamily;
		[ClientName("summaryLabelTextFontFamily")]
		public string SummaryLabelTextFontFamily
		{
			get { return _summaryLabelTextFontFamily; }
			set
			{
				_summaryLabelTextFontFamily = value;
				MarkDirty("SummaryLabelTextFontFamily");
			}
		}

		/// <summary>
		/// The label font size is a double stored without limits, so 0 is a valid stored value
		/// here.
		/// </summary>
		private double _summaryLabelTextFontSize;
		[ClientName("summaryLabelTextFontSize")]
		public double SummaryLabelTextFontSize
		{
			get { return _summaryLabelTextFontSize; }
			set
			{
				_summaryLabelTextFontSize = value;
				MarkDirty("SummaryLabelTextFontSize");
			}
		}

		private string _summaryLabelTextFontStyle;
		[ClientName("summaryLabelTextFontStyle")]
		public string SummaryLabelTextFontStyle
		{
			get { return _summaryLabelTextFontStyle; }
			set
			{
				_summaryLabelTextFontStyle = value;
				MarkDirty("SummaryLabelTextFontStyle");
			}
		}

		private string _summaryLabelTextFontWeight;
		[ClientName("summaryLabelTextFontWeight")]
		public string SummaryLabelTextFontWeight
		{
			get { return _summaryLabelTextFontWeight; }
			set
			{
				_summaryLabelTextFontWeight = value;
				MarkDirty("SummaryLabelTextFontWeight");
			}
		}

		/// <summary>
		/// SummaryUnitsText is separate from UnitsText further down. Setting either one does not
		/// touch the other.
		/// </summary>
		private string _summaryUnitsText;
		[ClientName("summaryUnitsText")]
		public string SummaryUnitsText
		{
			get { return _summaryUnitsText; }
			set
			{
				_summaryUnitsText = value;
				MarkDirty("SummaryUnitsText");
			}
		}

		private string _summaryUnitsTextColor;
		[ClientName("summaryUnitsTextColor")]
		public string SummaryUnitsTextColor
		{
			get { return _summaryUnitsTextColor; }
			set
			{
				_summaryUnitsTextColor = value;
				MarkDirty("SummaryUnitsTextColor");
			}
		}

		private string _summaryUnitsTextFontFamily;
		[ClientName("summaryUnitsTextFontFamily")]
		public string SummaryUnitsTextFontFamily
		{
			get { return _summaryUnitsTextFontFamily; }
			set
			{
				_summaryUnitsTextFontFamily = value;
				MarkDirty("SummaryUnitsTextFontFamily");
			}
		}

		/// <summary>
		/// The summary units font size reads 0.0 until set, like every other double in this class.
		/// </summary>
		private double _summaryUnitsTextFontSize;
		[ClientName("summaryUnitsTextFontSize")]
		public double SummaryUnitsTextFontSize
		{
			get { return _summaryUnitsTextFontSize; }
			set
			{
				_summaryUnitsTextFontSize = value;
				MarkDirty("SummaryUnitsTextFontSize");
			}
		}

		private string _summaryUnitsTextFontStyle;
		[ClientName("summaryUnitsTextFontStyle")]
		public string SummaryUnitsTextFontStyle
		{
			get { return _summaryUnitsTextFontStyle; }
			set
			{
				_summaryUnitsTextFontStyle = value;
				MarkDirty("SummaryUnitsTextFontStyle");
			}
		}

		private string _summaryUnitsTextFontWeight;
		[ClientName("summaryUnitsTextFontWeight")]
		public string SummaryUnitsTextFontWeight
		{
			get { return _summaryUnitsTextFontWeight; }
			set
			{
				_summaryUnitsTextFontWeight = value;
				MarkDirty("SummaryUnitsTextFontWeight");
			}
		}

		/// <summary>
		/// The badge margins are four doubles for one badge box, ordered bottom, left, right, top
		/// like the other margin groups.
		/// </summary>
		private double _badgeMarginBottom;
		[ClientName("badgeMarginBottom")]
		public double BadgeMarginBottom
		{
			get { return _badgeMarginBottom; }
			set
			{
				_badgeMarginBottom = value;
				MarkDirty("BadgeMarginBottom");
			}
		}

		private double _badgeMarginLeft;
		[ClientName("badgeMarginLeft")]
		public double BadgeMarginLeft
		{
			get { return _badgeMarginLeft; }
			set
			{
				_badgeMarginLeft = value;
				MarkDirty("BadgeMarginLeft");
			}
		}

		private double _badgeMarginRight;
		[ClientName("badgeMarginRight")]
		public double BadgeMarginRight
		{
			get { return _badgeMarginRight; }
			set
			{
				_badgeMarginRight = value;
				MarkDirty("BadgeMarginRight");
			}
		}

		private double _badgeMarginTop;
		[ClientName("badgeMarginTop")]
		public double BadgeMarginTop
		{
			get { return _badgeMarginTop; }
			set
			{
				_badgeMarginTop = value;
				MarkDirty("BadgeMarginTop");
			}
		}

		/// <summary>
		/// The badge shape is kept as a string, and this class does not check it against any set of
		/// shapes.
		/// </summary>
		private string _badgeShape;
		[ClientName("badgeShape")]
		public string BadgeShape
		{
			get { return _badgeShape; }
			set
			{
				_badgeShape = value;
				MarkDirty("BadgeShape");
			}
		}

		/// <summary>
		/// The cursor position is split into X and Y doubles that both read 0.0 until set. Setting
		/// only X to 120 leaves the position as (120, 0), with one MarkDirty call.
		/// </summary>
		private double _targetCursorPositionX;
		[ClientName("targetCursorPositionX")]
		public double TargetCursorPositionX
		{
			get { return _targetCursorPositionX; }
			set
			{
				_targetCursorPositionX = value;
				MarkDirty("TargetCursorPositionX");
			}
		}

		private double _targetCursorPositionY;
		[ClientName("targetCursorPositionY")]
		public double TargetCursorPositionY
		{
			get { return _targetCursorPositionY; }
			set
			{
				_targetCursorPositionY = value;
				MarkDirty("TargetCursorPositionY");
			}
		}

		/// <summary>
		/// TargetRef is a plain string reference. Unlike the callback references at the end of this
		/// class, it carries no NativeProperty attribute.
		/// </summary>
		private string _targetRef;
		[ClientName("targetRef")]
		public string TargetRef
		{
			get { return _targetRef; }
			set
			{
				_targetRef = value;
				MarkDirty("TargetRef");
			}
		}

		/// <summary>
		/// The units display mode is a free string that is stored without checking.
		/// </summary>
		private string _unitsDisplayMode;
		[ClientName("unitsDisplayMode")]
		public string UnitsDisplayMode
		{
			get { return _unitsDisplayMode; }
			set
			{
				_unitsDisplayMode = value;
				MarkDirty("UnitsDisplayMode");
			}
		}

		/// <summary>
		/// UnitsText is the legend-wide units text, separate from SummaryUnitsText above.
		/// </summary>
		private string _unitsText;
		[ClientName("unitsText")]
		public string UnitsText
		{
			get { return _unitsText; }
			set
			{
				_unitsText = value;
				MarkDirty("UnitsText");
			}
		}

		private string _unitsTextColor;
		[ClientName("unitsTextColor")]
		public string UnitsTextColor
		{
			get { return _unitsTextColor; }
			set
			{
				_unitsTextColor = value;
				MarkDirty("UnitsTextColor");
			}
		}

		/// <summary>
		/// These are the units text margins, with one double per side.
		/// </summary>
		private double _unitsTextMarginBottom;
		[ClientName("unitsTextMarginBottom")]
		public double UnitsTextMarginBottom
		{
			get { return _unitsTextMarginBottom; }
			set
			{
				_unitsTextMarginBottom = value;
				MarkDirty("UnitsTextMarginBottom");
			}
		}

		private double _unitsTextMarginLeft;
		[ClientName("unitsTextMarginLeft")]
		public double UnitsTextMarginLeft
		{
			get { return _unitsTextMarginLeft; }
			set
			{
				_unitsTextMarginLeft = value;
				MarkDirty("UnitsTextMarginLeft");
			}
		}

		private double _unitsTextMarginRight;
		[ClientName("unitsTextMarginRight")]
		public double UnitsTextMarginRight
		{
			get { return _unitsTextMarginRight; }
			set
			{
				_unitsTextMarginRight = value;
				MarkDirty("UnitsTextMarginRight");
			}
		}

		private double _unitsTextMarginTop;
		[ClientName("unitsTextMarginTop")]
		public double UnitsTextMarginTop
		{
			get { return _unitsTextMarginTop; }
			set
			{
				_unitsTextMarginTop = value;
				MarkDirty("UnitsTextMarginTop");
			}
		}

		/// <summary>
		/// The units text font uses the same split as the other fonts: string family, style and
		/// weight, plus a double size.
		/// </summary>
		private string _unitsTextFontFamily;
		[ClientName("unitsTextFontFamily")]
		public string UnitsTextFontFamily
		{
			get { return _unitsTextFontFamily; }
			set
			{
				_unitsTextFontFamily = value;
				MarkDirty("UnitsTextFontFamily");
			}
		}

		private double _unitsTextFontSize;
		[ClientName("unitsTextFontSize")]
		public double UnitsTextFontSize
		{
			get { return _unitsTextFontSize; }
			set
			{
				_unitsTextFontSize = value;
				MarkDirty("UnitsTextFontSize");
			}
		}

		private string _unitsTextFontStyle;
		[ClientName("unitsTextFontStyle")]
		public string UnitsTextFontStyle
		{
			get { return _unitsTextFontStyle; }
			set
			{
				_unitsTextFontStyle = value;
				MarkDirty("UnitsTextFontStyle");
			}
		}

		private string _unitsTextFontWeight;
		[ClientName("unitsTextFontWeight")]
		public string UnitsTextFontWeight
		{
			get { return _unitsTextFontWeight; }
			set
			{
				_unitsTextFontWeight = value;
				MarkDirty("UnitsTextFontWeight");
			}
		}

		/// <summary>
		/// The title text margins begin the title group, which has margins, colour and font but no
		/// title text property of its own in this class.
		/// </summary>
		private double _titleTextMarginBottom;
		[ClientName("titleTextMarginBottom")]
		public double TitleTextMarginBottom
		{
			get { return _titleTextMarginBottom; }
			set
			{
				_titleTextMarginBottom = value;
				MarkDirty("TitleTextMarginBottom");
			}
		}

		private double _titleTextMarginLeft;
		[ClientName("titleTextMarginLeft")]
		public double TitleTextMarginLeft
		{
			get { return _titleTextMarginLeft; }
			set
			{
				_titleTextMarginLeft = value;
				MarkDirty("TitleTextMarginLeft");
			}
		}

		private double _titleTextMarginRight;
		[ClientName("titleTextMarginRight")]
		public double TitleTextMarginRight
		{
			get { return _titleTextMarginRight; }
			set
			{
				_titleTextMarginRight = value;
				MarkDirty("TitleTextMarginRight");
			}
		}

		private double _titleTextMarginTop;
		[ClientName("titleTextMarginTop")]
		public double TitleTextMarginTop
		{
			get { return _titleTextMarginTop; }
			set
			{
				_titleTextMarginTop = value;
				MarkDirty("TitleTextMarginTop");
			}
		}

		/// <summary>
		/// The title text colour is a string stored exactly as assigned.
		/// </summary>
		private string _titleTextColor;
		[ClientName("titleTextColor")]
		public string TitleTextColor
		{
			get { return _titleTextColor; }
			set
			{
				_titleTextColor = value;
				MarkDirty("TitleTextColor");
			}
		}

		private string _titleTextFontFamily;
		[ClientName("titleTextFontFamily")]
		public string TitleTextFontFamily
		{
			get { return _titleTextFontFamily; }
			set
			{
				_titleTextFontFamily = value;
				MarkDirty("TitleTextFontFamily");
			}
		}

		/// <summary>
		/// The title font size is a double with no range check, and it reads 0.0 until assigned.
		/// </summary>
		private double _titleTextFontSize;
		[ClientName("titleTextFontSize")]
		public double TitleTextFontSize
		{
			get { return _titleTextFontSize; }
			set
			{
				_titleTextFontSize = value;
				MarkDirty("TitleTextFontSize");
			}
		}

		private string _titleTextFontStyle;
		[ClientName("titleTextFontStyle")]
		public string TitleTextFontStyle
		{
			get { return _titleTextFontStyle; }
			set
			{
				_titleTextFontStyle = value;
				MarkDirty("TitleTextFontStyle");
			}
		}

		private string _titleTextFontWeight;
		[ClientName("titleTextFontWeight")]
		public string TitleTextFontWeight
		{
			get { return _titleTextFontWeight; }
			set
			{
				_titleTextFontWeight = value;
				MarkDirty("TitleTextFontWeight");
			}
		}

		/// <summary>
		/// The label display mode is a free string, like the other mode properties. Nothing here
		/// checks it against a list.
		/// </summary>
		private string _labelDisplayMode;
		[ClientName("labelDisplayMode")]
		public string LabelDisplayMode
		{
			get { return _labelDisplayMode; }
			set
			{
				_labelDisplayMode = value;
				MarkDirty("LabelDisplayMode");
			}
		}

		private string _labelTextColor;
		[ClientName("labelTextColor")]
		public string LabelTextColor
		{
			get { return _labelTextColor; }
			set
			{
				_labelTextColor = value;
				MarkDirty("LabelTextColor");
			}
		}

		/// <summary>
		/// These are the label text margins. They are independent of the summary label settings
		/// above.
		/// </summary>
		private double _labelTextMarginBottom;
		[ClientName("labelTextMarginBottom")]
		public double LabelTextMarginBottom
		{
			get { return _labelTextMarginBottom; }
			set
			{
				_labelTextMarginBottom = value;
				MarkDirty("LabelTextMarginBottom");
			}
		}

		private double _labelTextMarginLeft;
		[ClientName("labelTextMarginLeft")]
		public double LabelTextMarginLeft
		{
			get { return _labelTextMarginLeft; }
			set
			{
				_labelTextMarginLeft = value;
				MarkDirty("LabelTextMarginLeft");
			}
		}

		private double _labelTextMarginRight;
		[ClientName("labelTextMarginRight")]
		public double LabelTextMarginRight
		{
			get { return _labelTextMarginRight; }
			set
			{
				_labelTextMarginRight = value;
				MarkDirty("LabelTextMarginRight");
			}
		}

		private double _labelTextMarginTop;
		[ClientName("labelTextMarginTop")]
		public double LabelTextMarginTop
		{
			get { return _labelTextMarginTop; }
			set
			{
				_labelTextMarginTop = value;
				MarkDirty("LabelTextMarginTop");
			}
		}

		/// <summary>
		/// The label font uses string family, style and weight and a double size.
		/// </summary>
		private string _labelTextFontFamily;
		[ClientName("labelTextFontFamily")]
		public string LabelTextFontFamily
		{
			get { return _labelTextFontFamily; }
			set
			{
				_labelTextFontFamily = value;
				MarkDirty("LabelTextFontFamily");
			}
		}

		private double _labelTextFontSize;
		[ClientName("labelTextFontSize")]
		public double LabelTextFontSize
		{
			get { return _labelTextFontSize; }
			set
			{
				_labelTextFontSize = value;
				MarkDirty("LabelTextFontSize");
			}
		}

		private string _labelTextFontStyle;
		[ClientName("labelTextFontStyle")]
		public string LabelTextFontStyle
		{
			get { return _labelTextFontStyle; }
			set
			{
				_labelTextFontStyle = value;
				MarkDirty("LabelTextFontStyle");
			}
		}

		private string _labelTextFontWeight;
		[ClientName("labelTextFontWeight")]
		public string LabelTextFontWeight
		{
			get { return _labelTextFontWeight; }
			set
			{
				_labelTextFontWeight = value;
				MarkDirty("LabelTextFontWeight");
			}
		}

		/// <summary>
		/// PixelScalingRatio and ActualPixelScalingRatio are two separate fields. Setting one
		/// leaves the other unchanged, so setting this to 2 still leaves the actual ratio at 0
		/// until it too is set.
		/// </summary>
		private double _pixelScalingRatio;
		[ClientName("pixelScalingRatio")]
		public double PixelScalingRatio
		{
			get { return _pixelScalingRatio; }
			set
			{
				_pixelScalingRatio = value;
				MarkDirty("PixelScalingRatio");
			}
		}

		/// <summary>
		/// The layout mode is stored as a string with no allowed-value check in this class.
		/// </summary>
		private string _layoutMode;
		[ClientName("layoutMode")]
		public string LayoutMode
		{
			get { return _layoutMode; }
			set
			{
				_layoutMode = value;
				MarkDirty("LayoutMode");
			}
		}

		/// <summary>
		/// ContentBackground and ContentBorderBrush are separate from ActualBackground and
		/// ActualBorderBrush. The two pairs are set and marked independently.
		/// </summary>
		private string _contentBackground;
		[ClientName("contentBackground")]
		public string ContentBackground
		{
			get { return _contentBackground; }
			set
			{
				_contentBackground = value;
				MarkDirty("ContentBackground");
			}
		}

		private string _contentBorderBrush;
		[ClientName("contentBorderBrush")]
		public string ContentBorderBrush
		{
			get { return _contentBorderBrush; }
			set
			{
				_contentBorderBrush = value;
				MarkDirty("ContentBorderBrush");
			}
		}

		/// <summary>
		/// The content border uses one double for every side, unlike the four per-side actual
		/// border values. A value of 1 is stored once, with one MarkDirty call.
		/// </summary>
		private double _contentBorderThickness;
		[ClientName("contentBorderThickness")]
		public double ContentBorderThickness
		{
			get { return _contentBorderThickness; }
			set
			{
				_contentBorderThickness = value;
				MarkDirty("ContentBorderThickness");
			}
		}

		/// <summary>
		/// The callback references start here. Each is a string marked NativeProperty, whose
		/// ClientName ends in Ref and which is stored and marked like any other property.
		/// </summary>
		private string _calculateColumnSummaryRef;
		[NativeProperty]
		[ClientName("calculateColumnSummaryRef")]
		public string CalculateColumnSummaryRef
		{
			get { return _calculateColumnSummaryRef; }
			set
			{
				_calculateColumnSummaryRef = value;
				MarkDirty("CalculateColumnSummaryRef");
			}
		}

		/// <summary>
		/// The style reference for the header row is independent of the group, series and summary
		/// row references that follow.
		/// </summary>
		private string _styleHeaderRowRef;
		[NativeProperty]
		[ClientName("styleHeaderRowRef")]
		public string StyleHeaderRowRef
		{
			get { return _styleHeaderRowRef; }
			set
			{
				_styleHeaderRowRef = value;
				MarkDirty("StyleHeaderRowRef");
			}
		}

		/// <summary>
		/// The group row style reference is set on its own, and clearing it to null still calls
		/// MarkDirty.
		/// </summary>
		private string _styleGroupRowRef;
		[NativeProperty]
		[ClientName("styleGroupRowRef")]
		public string StyleGroupRowRef
		{
			get { return _styleGroupRowRef; }
			set
			{
				_styleGroupRowRef = value;
				MarkDirty("StyleGroupRowRef");
			}
		}

		/// <summary>
		/// The series row style reference is stored as given, and this class does not resolve or
		/// check it.
		/// </summary>
		private string _styleSeriesRowRef;
		[NativeProperty]
		[ClientName("styleSeriesRowRef")]
		public string StyleSeriesRowRef
		{
			get { return _styleSeriesRowRef; }
			set
			{
				_styleSeriesRowRef = value;
				MarkDirty("StyleSeriesRowRef");
			}
		}

		/// <summary>
		/// The summary row style reference follows the same store-then-mark pattern as the other
		/// references.
		/// </summary>
		private string _styleSummaryRowRef;
		[NativeProperty]
		[ClientName("styleSummaryRowRef")]
		public string StyleSummaryRowRef
		{
			get { return _styleSummaryRowRef; }
			set
			{
				_styleSummaryRowRef = value;
				MarkDirty("StyleSummaryRowRef");
			}
		}

		/// <summary>
		/// The column references are separate from the row references above, so a series column and
		/// a series row can each hold their own reference.
		/// </summary>
		private string _styleSeriesColumnRef;
		[NativeProperty]
		[ClientName("styleSeriesColumnRef")]
		public string StyleSeriesColumnRef
		{
			get { return _styleSeriesColumnRef; }
			set
			{
				_styleSeriesColumnRef = value;
				MarkDirty("StyleSeriesColumnRef");
			}
		}

		/// <summary>
		/// This is the last reference, for the summary column. Like every property here, it is null
		/// until set and is stored without checks.
		/// </summary>
		private string _styleSummaryColumnRef;
		[NativeProperty]
		[ClientName("styleSummaryColumnRef")]
		public string StyleSummaryColumnRef
		{
			get { return _styleSummaryColumnRef; }
			set
			{
				_styleSummaryColumnRef = value;
				MarkDirty("StyleSummaryColumnRef");
			}
		}
	}
}
