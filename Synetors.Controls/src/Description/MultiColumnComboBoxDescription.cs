/*
 * Describes a multi-column combo box as a flat bag of settable values. Each value has its own
 * private field and a property whose setter stores the value and then calls the inherited
 * MarkDirty with the property's own name. Many settings come in pairs, a plain one and one
 * prefixed Actual, held in separate fields with no link between them. Every settable property
 * carries a ClientName attribute holding the camelCase form of its name, and nine string
 * properties ending in Ref also carry NativeProperty. Properties share no state here, so any order
 * of sets works, and each set makes exactly one MarkDirty call.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Holds a serializable version of MultiColumnComboBox: one property for each entry
	/// MultiColumnComboBoxDescriptionMetadata lists, typed as the metadata types it.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class MultiColumnComboBoxDescription : Description
	{
		/// <summary>
		/// Read-only and virtual: it returns the constant "MultiColumnComboBox" with no backing
		/// field, no ClientName attribute and no MarkDirty call. A subclass can override it to
		/// report a different string, but nothing here can change it at run time.
		/// </summary>
		public virtual string Type
		{
			get { return "MultiColumnComboBox"; }
		}

		/// <summary>
		/// Like every double field below, this holds 0.0 until the setter first runs. A description
		/// that was never assigned therefore reads back 0, the same as one explicitly set to 0.
		/// </summary>
		private double _defaultColumnWidth;
		[ClientName("defaultColumnWidth")]
		public double DefaultColumnWidth
		{
			get { return _defaultColumnWidth; }
			set
			{
				// The field is written before MarkDirty is called, so anything MarkDirty reads
				// back through the getter already sees the new value. If MarkDirty throws, the
				// field still keeps the new value.
				_defaultColumnWidth = value;
				// The name passed here is a hand-written literal, not derived from the property.
				// Renaming DefaultColumnWidth to, say, DefaultColumnWidthPx would still report
				// "DefaultColumnWidth" until this string and the ClientName argument are edited to
				// match.
				MarkDirty("DefaultColumnWidth");
			}
		}

		/// <summary>
		/// A bool that defaults to false, with no nullable form. From the getter, a value that was
		/// never set and one explicitly set to false look the same.
		/// </summary>
		private bool _showClearButton;
		[ClientName("showClearButton")]
		public bool ShowClearButton
		{
			get { return _showClearButton; }
			set
			{
				_showClearButton = value;
				MarkDirty("ShowClearButton");
			}
		}

		/// <summary>
		/// The array is stored by reference, not copied. After Fields = new[] { "Name", "Price" },
		/// the statement Fields[0] = "Id" changes what this property returns without any MarkDirty
		/// call. Assign a new array to have the change reported.
		/// </summary>
		private string[] _fields;
		[ClientName("fields")]
		public string[] Fields
		{
			get { return _fields; }
			set
			{
				// There is no null check, so null is stored and still reported through
				// MarkDirty("Fields").
				_fields = value;
				MarkDirty("Fields");
			}
		}

		/// <summary>
		/// Colors are kept as plain strings with no parsing or format check. Whatever text the
		/// caller supplies, including null, is stored and reported unchanged.
		/// </summary>
		private string _backgroundColor;
		[ClientName("backgroundColor")]
		public string BackgroundColor
		{
			get { return _backgroundColor; }
			set
			{
				_backgroundColor = value;
				MarkDirty("BackgroundColor");
			}
		}

		/// <summary>
		/// Paired with BackgroundColor only by name. Setting one never updates the other, and each
		/// setter reports only its own name, so keeping the pair consistent is up to the callers.
		/// </summary>
		private string _actualBackgroundColor;
		[ClientName("actualBackgroundColor")]
		public string ActualBackgroundColor
		{
			get { return _actualBackgroundColor; }
			set
			{
				_actualBackgroundColor = value;
				MarkDirty("ActualBackgroundColor");
			}
		}

		/// <summary>
		/// Theme values are free-form strings here. Nothing in this class limits them to a fixed
		/// set.
		/// </summary>
		private string _baseTheme;
		[ClientName("baseTheme")]
		public string BaseTheme
		{
			get { return _baseTheme; }
			set
			{
				_baseTheme = value;
				MarkDirty("BaseTheme");
			}
		}

		/// <summary>
		/// The Actual counterpart of BaseTheme has its own field. Assigning BaseTheme leaves this
		/// value as it was.
		/// </summary>
		private string _actualBaseTheme;
		[ClientName("actualBaseTheme")]
		public string ActualBaseTheme
		{
			get { return _actualBaseTheme; }
			set
			{
				_actualBaseTheme = value;
				MarkDirty("ActualBaseTheme");
			}
		}

		private string _borderColor;
		[ClientName("borderColor")]
		public string BorderColor
		{
			get { return _borderColor; }
			set
			{
				_borderColor = value;
				MarkDirty("BorderColor");
			}
		}

		private string _actualBorderColor;
		[ClientName("actualBorderColor")]
		public string ActualBorderColor
		{
			get { return _actualBorderColor; }
			set
			{
				_actualBorderColor = value;
				MarkDirty("ActualBorderColor");
			}
		}

		/// <summary>
		/// There is no range check. Negative widths, NaN and infinity are all stored and reported
		/// as given. For example, BorderWidth = -1 keeps -1.
		/// </summary>
		private double _borderWidth;
		[ClientName("borderWidth")]
		public double BorderWidth
		{
			get { return _borderWidth; }
			set
			{
				// The setter does not compare against the current value. Setting BorderWidth to 2
				// and then to 2 again calls MarkDirty("BorderWidth") twice.
				_borderWidth = value;
				MarkDirty("BorderWidth");
			}
		}

		private double _actualBorderWidth;
		[ClientName("actualBorderWidth")]
		public double ActualBorderWidth
		{
			get { return _actualBorderWidth; }
			set
			{
				_actualBorderWidth = value;
				MarkDirty("ActualBorderWidth");
			}
		}

		/// <summary>
		/// A plain bool setting with no Actual counterpart in this class, unlike most color and
		/// size settings.
		/// </summary>
		private bool _columnHeadersVisible;
		[ClientName("columnHeadersVisible")]
		public bool ColumnHeadersVisible
		{
			get { return _columnHeadersVisible; }
			set
			{
				_columnHeadersVisible = value;
				MarkDirty("ColumnHeadersVisible");
			}
		}

		/// <summary>
		/// Each padding side is a separate property. Setting all four sides makes four MarkDirty
		/// calls, one per side name, and there is no combined padding value to set at once.
		/// </summary>
		private double _contentPaddingBottom;
		[ClientName("contentPaddingBottom")]
		public double ContentPaddingBottom
		{
			get { return _contentPaddingBottom; }
			set
			{
				_contentPaddingBottom = value;
				MarkDirty("ContentPaddingBottom");
			}
		}

		private double _contentPaddingLeft;
		[ClientName("contentPaddingLeft")]
		public double ContentPaddingLeft
		{
			get { return _contentPaddingLeft; }
			set
			{
				_contentPaddingLeft = value;
				MarkDirty("ContentPaddingLeft");
			}
		}

		private double _contentPaddingRight;
		[ClientName("contentPaddingRight")]
		public double ContentPaddingRight
		{
			get { return _contentPaddingRight; }
			set
			{
				_contentPaddingRight = value;
				MarkDirty("ContentPaddingRight");
			}
		}

		private double _contentPaddingTop;
		[ClientName("contentPaddingTop")]
		public double ContentPaddingTop
		{
			get { return _contentPaddingTop; }
			set
			{
				_contentPaddingTop = value;
				MarkDirty("ContentPaddingTop");
			}
		}

		/// <summary>
		/// The Actual padding values are separate from the four plain padding fields above.
		/// Assigning ContentPaddingBottom = 8 leaves ActualContentPaddingBottom at whatever it held
		/// before, 0.0 if it was never set.
		/// </summary>
		private double _actualContentPaddingBottom;
		[ClientName("actualContentPaddingBottom")]
		public double ActualContentPaddingBottom
		{
			get { return _actualContentPaddingBottom; }
			set
			{
				_actualContentPaddingBottom = value;
				MarkDirty("ActualContentPaddingBottom");
			}
		}

		private double _actualContentPaddingLeft;
		[ClientName("actualContentPaddingLeft")]
		public double ActualContentPaddingLeft
		{
			get { return _actualContentPaddingLeft; }
			set
			{
				_actualContentPaddingLeft = value;
				MarkDirty("ActualContentPaddingLeft");
			}
		}

		private double _actualContentPaddingRight;
		[ClientName("actualContentPaddingRight")]
		public double ActualContentPaddingRight
		{
			get { return _actualContentPaddingRight; }
			set
			{
				_actualContentPaddingRight = value;
				MarkDirty("ActualContentPaddingRight");
			}
		}

		private double _actualContentPaddingTop;
		[ClientName("actualContentPaddingTop")]
		public double ActualContentPaddingTop
		{
			get { return _actualContentPaddingTop; }
			set
			{
				_actualContentPaddingTop = value;
				MarkDirty("ActualContentPaddingTop");
			}
		}

		/// <summary>
		/// Each corner radius is its own double with no validation. Corners set to different values
		/// stay different, and only the corner that was assigned gets reported.
		/// </summary>
		private double _cornerRadiusBottomRight;
		[ClientName("cornerRadiusBottomRight")]
		public double CornerRadiusBottomRight
		{
			get { return _cornerRadiusBottomRight; }
			set
			{
				_cornerRadiusBottomRight = value;
				MarkDirty("CornerRadiusBottomRight");
			}
		}

		private double _cornerRadiusBottomLeft;
		[ClientName("cornerRadiusBottomLeft")]
		public double CornerRadiusBottomLeft
		{
			get { return _cornerRadiusBottomLeft; }
			set
			{
				_cornerRadiusBottomLeft = value;
				MarkDirty("CornerRadiusBottomLeft");
			}
		}

		private double _cornerRadiusTopLeft;
		[ClientName("cornerRadiusTopLeft")]
		public double CornerRadiusTopLeft
		{
			get { return _cornerRadiusTopLeft; }
			set
			{
				_cornerRadiusTopLeft = value;
				MarkDirty("CornerRadiusTopLeft");
			}
		}

		private double _cornerRadiusTopRight;
		[ClientName("cornerRadiusTopRight")]
		public double CornerRadiusTopRight
		{
			get { return _cornerRadiusTopRight; }
			set
			{
				_cornerRadiusTopRight = value;
				MarkDirty("CornerRadiusTopRight");
			}
		}

		/// <summary>
		/// The Actual corner radii mirror the four plain ones field for field, but no code here
		/// copies values between them.
		/// </summary>
		private double _actualCornerRadiusBottomRight;
		[ClientName("actualCornerRadiusBottomRight")]
		public double ActualCornerRadiusBottomRight
		{
			get { return _actualCornerRadiusBottomRight; }
			set
			{
				_actualCornerRadiusBottomRight = value;
				MarkDirty("ActualCornerRadiusBottomRight");
			}
		}

		private double _actualCornerRadiusBottomLeft;
		[ClientName("actualCornerRadiusBottomLeft")]
		public double ActualCornerRadiusBottomLeft
		{
			get { return _actualCornerRadiusBottomLeft; }
			set
			{
				_actualCornerRadiusBottomLeft = value;
				MarkDirty("ActualCornerRadiusBottomLeft");
			}
		}

		private double _actualCornerRadiusTopLeft;
		[ClientName("actualCornerRadiusTopLeft")]
		public double ActualCornerRadiusTopLeft
		{
			get { return _actualCornerRadiusTopLeft; }
			set
			{
				_actualCornerRadiusTopLeft = value;
				MarkDirty("ActualCornerRadiusTopLeft");
			}
		}

		private double _actualCornerRadiusTopRight;
		[ClientName("actualCornerRadiusTopRight")]
		public double ActualCornerRadiusTopRight
		{
			get { return _actualCornerRadiusTopRight; }
			set
			{
				_actualCornerRadiusTopRight = value;
				MarkDirty("ActualCornerRadiusTopRight");
			}
		}

		/// <summary>
		/// Stored by reference like Fields. Editing elements of the array after assignment is not
		/// reported; only assigning the property calls MarkDirty("DataSourceDesiredProperties").
		/// </summary>
		private string[] _dataSourceDesiredProperties;
		[ClientName("dataSourceDesiredProperties")]
		public string[] DataSourceDesiredProperties
		{
			get { return _dataSourceDesiredProperties; }
			set
			{
				_dataSourceDesiredProperties = value;
				MarkDirty("DataSourceDesiredProperties");
			}
		}

		/// <summary>
		/// Density is a string rather than an enum, so any text, including null, is accepted
		/// without checking.
		/// </summary>
		private string _density;
		[ClientName("density")]
		public string Density
		{
			get { return _density; }
			set
			{
				_density = value;
				MarkDirty("Density");
			}
		}

		private string _actualDensity;
		[ClientName("actualDensity")]
		public string ActualDensity
		{
			get { return _actualDensity; }
			set
			{
				_actualDensity = value;
				MarkDirty("ActualDensity");
			}
		}

		/// <summary>
		/// A plain bool. Reading it before any set returns false.
		/// </summary>
		private bool _dropDownButtonVisible;
		[ClientName("dropDownButtonVisible")]
		public bool DropDownButtonVisible
		{
			get { return _dropDownButtonVisible; }
			set
			{
				_dropDownButtonVisible = value;
				MarkDirty("DropDownButtonVisible");
			}
		}

		/// <summary>
		/// The focus border color and width each have an Actual twin, four independent fields in
		/// total.
		/// </summary>
		private string _focusBorderColor;
		[ClientName("focusBorderColor")]
		public string FocusBorderColor
		{
			get { return _focusBorderColor; }
			set
			{
				_focusBorderColor = value;
				MarkDirty("FocusBorderColor");
			}
		}

		private string _actualFocusBorderColor;
		[ClientName("actualFocusBorderColor")]
		public string ActualFocusBorderColor
		{
			get { return _actualFocusBorderColor; }
			set
			{
				_actualFocusBorderColor = value;
				MarkDirty("ActualFocusBorderColor");
			}
		}

		private double _focusBorderWidth;
		[ClientName("focusBorderWidth")]
		public double FocusBorderWidth
		{
			get { return _focusBorderWidth; }
			set
			{
				_focusBorderWidth = value;
				MarkDirty("FocusBorderWidth");
			}
		}

		private double _actualFocusBorderWidth;
		[ClientName("actualFocusBorderWidth")]
		public double ActualFocusBorderWidth
		{
			get { return _actualFocusBorderWidth; }
			set
			{
				_actualFocusBorderWidth = value;
				MarkDirty("ActualFocusBorderWidth");
			}
		}

		private string _focusUnderlineColor;
		[ClientName("focusUnderlineColor")]
		public string FocusUnderlineColor
		{
			get { return _focusUnderlineColor; }
			set
			{
				_focusUnderlineColor = value;
				MarkDirty("FocusUnderlineColor");
			}
		}

		private string _actualFocusUnderlineColor;
		[ClientName("actualFocusUnderlineColor")]
		public string ActualFocusUnderlineColor
		{
			get { return _actualFocusUnderlineColor; }
			set
			{
				_actualFocusUnderlineColor = value;
				MarkDirty("ActualFocusUnderlineColor");
			}
		}

		/// <summary>
		/// Opacity values are not clamped. FocusUnderlineOpacity = 1.5 stores and reads back 1.5,
		/// and -0.2 stays -0.2.
		/// </summary>
		private double _focusUnderlineOpacity;
		[ClientName("focusUnderlineOpacity")]
		public double FocusUnderlineOpacity
		{
			get { return _focusUnderlineOpacity; }
			set
			{
				_focusUnderlineOpacity = value;
				MarkDirty("FocusUnderlineOpacity");
			}
		}

		private double _actualFocusUnderlineOpacity;
		[ClientName("actualFocusUnderlineOpacity")]
		public double ActualFocusUnderlineOpacity
		{
			get { return _actualFocusUnderlineOpacity; }
			set
			{
				_actualFocusUnderlineOpacity = value;
				MarkDirty("ActualFocusUnderlineOpacity");
			}
		}

		/// <summary>
		/// The ripple opacity is separate from FocusUnderlineOpacity above. Setting one does not
		/// scale or change the other.
		/// </summary>
		private double _focusUnderlineRippleOpacity;
		[ClientName("focusUnderlineRippleOpacity")]
		public double FocusUnderlineRippleOpacity
		{
			get { return _focusUnderlineRippleOpacity; }
			set
			{
				_focusUnderlineRippleOpacity = value;
				MarkDirty("FocusUnderlineRippleOpacity");
			}
		}

		private double _actualFocusUnderlineRippleOpacity;
		[ClientName("actualFocusUnderlineRippleOpacity")]
		public double ActualFocusUnderlineRippleOpacity
		{
			get { return _actualFocusUnderlineRippleOpacity; }
			set
			{
				_actualFocusUnderlineRippleOpacity = value;
				MarkDirty("ActualFocusUnderlineRippleOpacity");
			}
		}

		/// <summary>
		/// The hover underline group has color, opacity and width, each with an Actual twin, making
		/// six independent fields that are each reported by their own name.
		/// </summary>
		private string _hoverUnderlineColor;
		[ClientName("hoverUnderlineColor")]
		public string HoverUnderlineColor
		{
			get { return _hoverUnderlineColor; }
			set
			{
				_hoverUnderlineColor = value;
				MarkDirty("HoverUnderlineColor");
			}
		}

		private string _actualHoverUnderlineColor;
		[ClientName("actualHoverUnderlineColor")]
		public string ActualHoverUnderlineColor
		{
			get { return _actualHoverUnderlineColor; }
			set
			{
				_actualHoverUnderlineColor = value;
				MarkDirty("ActualHoverUnderlineColor");
			}
		}

		private double _hoverUnderlineOpacity;
		[ClientName("hoverUnderlineOpacity")]
		public double HoverUnderlineOpacity
		{
			get { return _hoverUnderlineOpacity; }
			set
			{
				_hoverUnderlineOpacity = value;
				MarkDirty("HoverUnderlineOpacity");
			}
		}

		private double _actualHoverUnderlineOpacity;
		[ClientName("actualHoverUnderlineOpacity")]
		public double ActualHoverUnderlineOpacity
		{
			get { return _actualHoverUnderlineOpacity; }
			set
			{
				_actualHoverUnderlineOpacity = value;
				MarkDirty("ActualHoverUnderlineOpacity");
			}
		}

		private double _hoverUnderlineWidth;
		[ClientName("hoverUnderlineWidth")]
		public double HoverUnderlineWidth
		{
			get { return _hoverUnderlineWidth; }
			set
			{
				_hoverUnderlineWidth = value;
				MarkDirty("HoverUnderlineWidth");
			}
		}

		private double _actualHoverUnderlineWidth;
		[ClientName("actualHoverUnderlineWidth")]
		public double ActualHoverUnderlineWidth
		{
			get { return _actualHoverUnderlineWidth; }
			set
			{
				_actualHoverUnderlineWidth = value;
				MarkDirty("ActualHoverUnderlineWidth");
			}
		}

		/// <summary>
		/// A string ending in Ref that carries only ClientName. Unlike the nine Ref properties at
		/// the end of the class, it has no NativeProperty attribute.
		/// </summary>
		private string _dataSourceRef;
		[ClientName("dataSourceRef")]
		public string DataSourceRef
		{
			get { return _dataSourceRef; }
			set
			{
				_dataSourceRef = value;
				MarkDirty("DataSourceRef");
			}
		}

		/// <summary>
		/// Label has no Actual counterpart here, while its color has one at ActualLabelTextColor.
		/// </summary>
		private string _label;
		[ClientName("label")]
		public string Label
		{
			get { return _label; }
			set
			{
				_label = value;
				MarkDirty("Label");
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

		private string _actualLabelTextColor;
		[ClientName("actualLabelTextColor")]
		public string ActualLabelTextColor
		{
			get { return _actualLabelTextColor; }
			set
			{
				_actualLabelTextColor = value;
				MarkDirty("ActualLabelTextColor");
			}
		}

		private string _labelFontFamily;
		[ClientName("labelFontFamily")]
		public string LabelFontFamily
		{
			get { return _labelFontFamily; }
			set
			{
				_labelFontFamily = value;
				MarkDirty("LabelFontFamily");
			}
		}

		/// <summary>
		/// Font size is a double while font style and weight are strings, so values such as a style
		/// name or a weight are stored as text, not as numbers or enums.
		/// </summary>
		private double _labelFontSize;
		[ClientName("labelFontSize")]
		public double LabelFontSize
		{
			get { return _labelFontSize; }
			set
			{
				_labelFontSize = value;
				MarkDirty("LabelFontSize");
			}
		}

		private string _labelFontStyle;
		[ClientName("labelFontStyle")]
		public string LabelFontStyle
		{
			get { return _labelFontStyle; }
			set
			{
				_labelFontStyle = value;
				MarkDirty("LabelFontStyle");
			}
		}

		private string _labelFontWeight;
		[ClientName("labelFontWeight")]
		public string LabelFontWeight
		{
			get { return _labelFontWeight; }
			set
			{
				_labelFontWeight = value;
				MarkDirty("LabelFontWeight");
			}
		}

		/// <summary>
		/// Only the Actual form of label visibility exists in this class. There is no plain
		/// LabelVisible property to pair it with.
		/// </summary>
		private bool _actualLabelVisible;
		[ClientName("actualLabelVisible")]
		public bool ActualLabelVisible
		{
			get { return _actualLabelVisible; }
			set
			{
				_actualLabelVisible = value;
				MarkDirty("ActualLabelVisible");
			}
		}

		/// <summary>
		/// The no-matches label mirrors the Label group: text, colors with Actual twins, and font
		/// family, size, style and weight. Each field is set and reported on its own.
		/// </summary>
		private string _noMatchesFoundLabel;
		[ClientName("noMatchesFoundLabel")]
		public string NoMatchesFoundLabel
		{
			get { return _noMatchesFoundLabel; }
			set
			{
				_noMatchesFoundLabel = value;
				MarkDirty("NoMatchesFoundLabel");
			}
		}

		private string _actualNoMatchesFoundLabel;
		[ClientName("actualNoMatchesFoundLabel")]
		public string ActualNoMatchesFoundLabel
		{
			get { return _actualNoMatchesFoundLabel; }
			set
			{
				_actualNoMatchesFoundLabel = value;
				MarkDirty("ActualNoMatchesFoundLabel");
			}
		}

		private string _noMatchesFoundLabelBackgroundColor;
		[ClientName("noMatchesFoundLabelBackgroundColor")]
		public string NoMatchesFoundLabelBackgroundColor
		{
			get { return _noMatchesFoundLabelBackgroundColor; }
			set
			{
				_noMatchesFoundLabelBackgroundColor = value;
				MarkDirty("NoMatchesFoundLabelBackgroundColor");
			}
		}

		private string _actualNoMatchesFoundLabelBackgroundColor;
		[ClientName("actualNoMatchesFoundLabelBackgroundColor")]
		public string ActualNoMatchesFoundLabelBackgroundColor
		{
			get { return _actualNoMatchesFoundLabelBackgroundColor; }
			set
			{
				_actualNoMatchesFoundLabelBackgroundColor = value;
				MarkDirty("ActualNoMatchesFoundLabelBackgroundColor");
			}
		}

		private string _noMatchesFoundLabelTextColor;
		[ClientName("noMatchesFoundLabelTextColor")]
		public string NoMatchesFoundLabelTextColor
		{
			get { return _noMatchesFoundLabelTextColor; }
			set
			{
				_noMatchesFoundLabelTextColor = value;
				MarkDirty("NoMatchesFoundLabelTextColor");
			}
		}

		private string _actualNoMatchesFoundLabelTextColor;
		[ClientName("actualNoMatchesFoundLabelTextColor")]
		public string ActualNoMatchesFoundLabelTextColor
		{
			get { return _actualNoMatchesFoundLabelTextColor; }
			set
			{
				_actualNoMatchesFoundLabelTextColor = value;
				MarkDirty("ActualNoMatchesFoundLabelTextColor");
			}
		}

		private string _noMatchesFoundLabelFontFamily;
		[ClientName("noMatchesFoundLabelFontFamily")]
		public string NoMatchesFoundLabelFontFamily
		{
			get { return _noMatchesFoundLabelFontFamily; }
			set
			{
				_noMatchesFoundLabelFontFamily = value;
				MarkDirty("NoMatchesFoundLabelFontFamily");
			}
		}

		/// <summary>
		/// A double with no range check, defaulting to 0.0 like LabelFontSize and FontSize.
		/// </summary>
		private double _noMatchesFoundLabelFontSize;
		[ClientName("noMatchesFoundLabelFontSize")]
		public double NoMatchesFoundLabelFontSize
		{
			get { return _noMatchesFoundLabelFontSize; }
			set
			{
				_noMatchesFoundLabelFontSize = value;
				MarkDirty("NoMatchesFoundLabelFontSize");
			}
		}

		private string _noMatchesFoundLabelFontStyle;
		[ClientName("noMatchesFoundLabelFontStyle")]
		public string NoMatchesFoundLabelFontStyle
		{
			get { return _noMatchesFoundLabelFontStyle; }
			set
			{
				_noMatchesFoundLabelFontStyle = value;
				MarkDirty("NoMatchesFoundLabelFontStyle");
			}
		}

		private string _noMatchesFoundLabelFontWeight;
		[ClientName("noMatchesFoundLabelFontWeight")]
		public string NoMatchesFoundLabelFontWeight
		{
			get { return _noMatchesFoundLabelFontWeight; }
			set
			{
				_noMatchesFoundLabelFontWeight = value;
				MarkDirty("NoMatchesFoundLabelFontWeight");
			}
		}

		/// <summary>
		/// Placeholder has no Actual counterpart. Null is stored as given.
		/// </summary>
		private string _placeholder;
		[ClientName("placeholder")]
		public string Placeholder
		{
			get { return _placeholder; }
			set
			{
				_placeholder = value;
				MarkDirty("Placeholder");
			}
		}

		/// <summary>
		/// A plain bool, reported as "RowSeparatorsVisible" each time it is assigned, even when the
		/// value does not change.
		/// </summary>
		private bool _rowSeparatorsVisible;
		[ClientName("rowSeparatorsVisible")]
		public bool RowSeparatorsVisible
		{
			get { return _rowSeparatorsVisible; }
			set
			{
				_rowSeparatorsVisible = value;
				MarkDirty("RowSeparatorsVisible");
			}
		}

		private string _textColor;
		[ClientName("textColor")]
		public string TextColor
		{
			get { return _textColor; }
			set
			{
				_textColor = value;
				MarkDirty("TextColor");
			}
		}

		private string _actualTextColor;
		[ClientName("actualTextColor")]
		public string ActualTextColor
		{
			get { return _actualTextColor; }
			set
			{
				_actualTextColor = value;
				MarkDirty("ActualTextColor");
			}
		}

		/// <summary>
		/// The main text font settings have no Actual twins, unlike TextColor just above.
		/// </summary>
		private string _fontFamily;
		[ClientName("fontFamily")]
		public string FontFamily
		{
			get { return _fontFamily; }
			set
			{
				_fontFamily = value;
				MarkDirty("FontFamily");
			}
		}

		private double _fontSize;
		[ClientName("fontSize")]
		public double FontSize
		{
			get { return _fontSize; }
			set
			{
				_fontSize = value;
				MarkDirty("FontSize");
			}
		}

		private string _fontStyle;
		[ClientName("fontStyle")]
		public string FontStyle
		{
			get { return _fontStyle; }
			set
			{
				_fontStyle = value;
				MarkDirty("FontStyle");
			}
		}

		private string _fontWeight;
		[ClientName("fontWeight")]
		public string FontWeight
		{
			get { return _fontWeight; }
			set
			{
				_fontWeight = value;
				MarkDirty("FontWeight");
			}
		}

		/// <summary>
		/// The underline group has color, opacity, ripple color, ripple opacity, ripple width and
		/// width, each paired with an Actual field. That is twelve independent properties with no
		/// shared state.
		/// </summary>
		private string _underlineColor;
		[ClientName("underlineColor")]
		public string UnderlineColor
		{
			get { return _underlineColor; }
			set
			{
				_underlineColor = value;
				MarkDirty("UnderlineColor");
			}
		}

		private string _actualUnderlineColor;
		[ClientName("actualUnderlineColor")]
		public string ActualUnderlineColor
		{
			get { return _actualUnderlineColor; }
			set
			{
				_actualUnderlineColor = value;
				MarkDirty("ActualUnderlineColor");
			}
		}

		private double _underlineOpacity;
		[ClientName("underlineOpacity")]
		public double UnderlineOpacity
		{
			get { return _underlineOpacity; }
			set
			{
				_underlineOpacity = value;
				MarkDirty("UnderlineOpacity");
			}
		}

		private double _actualUnderlineOpacity;
		[ClientName("actualUnderlineOpacity")]
		public double ActualUnderlineOpacity
		{
			get { return _actualUnderlineOpacity; }
			set
			{
				_actualUnderlineOpacity = value;
				MarkDirty("ActualUnderlineOpacity");
			}
		}

		private string _underlineRippleColor;
		[ClientName("underlineRippleColor")]
		public string UnderlineRippleColor
		{
			get { return _underlineRippleColor; }
			set
			{
				_underlineRippleColor = value;
				MarkDirty("UnderlineRippleColor");
			}
		}

		private string _actualUnderlineRippleColor;
		[ClientName("actualUnderlineRippleColor")]
		public string ActualUnderlineRippleColor
		{
			get { return _actualUnderlineRippleColor; }
			set
			{
				_actualUnderlineRippleColor = value;
				MarkDirty("ActualUnderlineRippleColor");
			}
		}

		private double _underlineRippleOpacity;
		[ClientName("underlineRippleOpacity")]
		public double UnderlineRippleOpacity
		{
			get { return _underlineRippleOpacity; }
			set
			{
				_underlineRippleOpacity = value;
				MarkDirty("UnderlineRippleOpacity");
			}
		}

		private double _actualUnderlineRippleOpacity;
		[ClientName("actualUnderlineRippleOpacity")]
		public double ActualUnderlineRippleOpacity
		{
			get { return _actualUnderlineRippleOpacity; }
			set
			{
				_actualUnderlineRippleOpacity = value;
				MarkDirty("ActualUnderlineRippleOpacity");
			}
		}

		/// <summary>
		/// Widths here take any double, including 0, negatives and NaN, without clamping.
		/// </summary>
		private double _underlineRippleWidth;
		[ClientName("underlineRippleWidth")]
		public double UnderlineRippleWidth
		{
			get { return _underlineRippleWidth; }
			set
			{
				_underlineRippleWidth = value;
				MarkDirty("UnderlineRippleWidth");
			}
		}

		private double _actualUnderlineRippleWidth;
		[ClientName("actualUnderlineRippleWidth")]
		public double ActualUnderlineRippleWidth
		{
			get { return _actualUnderlineRippleWidth; }
			set
			{
				_actualUnderlineRippleWidth = value;
				MarkDirty("ActualUnderlineRippleWidth");
			}
		}

		private double _underlineWidth;
		[ClientName("underlineWidth")]
		public double UnderlineWidth
		{
			get { return _underlineWidth; }
			set
			{
				_underlineWidth = value;
				MarkDirty("UnderlineWidth");
			}
		}

		private double _actualUnderlineWidth;
		[ClientName("actualUnderlineWidth")]
		public double ActualUnderlineWidth
		{
			get { return _actualUnderlineWidth; }
			set
			{
				_actualUnderlineWidth = value;
				MarkDirty("ActualUnderlineWidth");
			}
		}

		/// <summary>
		/// A plain bool that defaults to false until assigned.
		/// </summary>
		private bool _allowFilter;
		[ClientName("allowFilter")]
		public bool AllowFilter
		{
			get { return _allowFilter; }
			set
			{
				_allowFilter = value;
				MarkDirty("AllowFilter");
			}
		}

		/// <summary>
		/// SortMode is free text. No list of allowed values is checked here.
		/// </summary>
		private string _sortMode;
		[ClientName("sortMode")]
		public string SortMode
		{
			get { return _sortMode; }
			set
			{
				_sortMode = value;
				MarkDirty("SortMode");
			}
		}

		/// <summary>
		/// TextField holds a single string, while ValueField below holds an array of strings. The
		/// two are not tied together in this class.
		/// </summary>
		private string _textField;
		[ClientName("textField")]
		public string TextField
		{
			get { return _textField; }
			set
			{
				_textField = value;
				MarkDirty("TextField");
			}
		}

		private string _text;
		[ClientName("text")]
		public string Text
		{
			get { return _text; }
			set
			{
				_text = value;
				MarkDirty("Text");
			}
		}

		/// <summary>
		/// Stored by reference. Changing an element of the array after assignment is not reported,
		/// and ActualValueField keeps its own separate array.
		/// </summary>
		private string[] _valueField;
		[ClientName("valueField")]
		public string[] ValueField
		{
			get { return _valueField; }
			set
			{
				_valueField = value;
				MarkDirty("ValueField");
			}
		}

		private string[] _actualValueField;
		[ClientName("actualValueField")]
		public string[] ActualValueField
		{
			get { return _actualValueField; }
			set
			{
				_actualValueField = value;
				MarkDirty("ActualValueField");
			}
		}

		/// <summary>
		/// Typed as object, so any value is accepted. A value type such as an int is boxed, and a
		/// reference type is held by reference. Changing a referenced object's contents afterwards
		/// does not call MarkDirty("Value").
		/// </summary>
		private object _value;
		[ClientName("value")]
		public object Value
		{
			get { return _value; }
			set
			{
				_value = value;
				MarkDirty("Value");
			}
		}

		/// <summary>
		/// These last three bools each default to false and are reported under their own names.
		/// </summary>
		private bool _isFixed;
		[ClientName("isFixed")]
		public bool IsFixed
		{
			get { return _isFixed; }
			set
			{
				_isFixed = value;
				MarkDirty("IsFixed");
			}
		}

		private bool _openAsChild;
		[ClientName("openAsChild")]
		public bool OpenAsChild
		{
			get { return _openAsChild; }
			set
			{
				_openAsChild = value;
				MarkDirty("OpenAsChild");
			}
		}

		private bool _useTopLayer;
		[ClientName("useTopLayer")]
		public bool UseTopLayer
		{
			get { return _useTopLayer; }
			set
			{
				_useTopLayer = value;
				MarkDirty("UseTopLayer");
			}
		}

		/// <summary>
		/// NativeProperty appears on this property and the eight Ref properties after it. These
		/// nine string properties are the only members of the class that carry it.
		/// </summary>
		private string _gotFocusRef;
		[NativeProperty]
		[ClientName("gotFocusRef")]
		public string GotFocusRef
		{
			get { return _gotFocusRef; }
			set
			{
				// Like the other Ref strings, the value is stored as given, with no format check,
				// and null is accepted.
				_gotFocusRef = value;
				MarkDirty("GotFocusRef");
			}
		}

		private string _lostFocusRef;
		[NativeProperty]
		[ClientName("lostFocusRef")]
		public string LostFocusRef
		{
			get { return _lostFocusRef; }
			set
			{
				_lostFocusRef = value;
				MarkDirty("LostFocusRef");
			}
		}

		private string _textValueChangedRef;
		[NativeProperty]
		[ClientName("textValueChangedRef")]
		public string TextValueChangedRef
		{
			get { return _textValueChangedRef; }
			set
			{
				_textValueChangedRef = value;
				MarkDirty("TextValueChangedRef");
			}
		}

		private string _selectedValueChangedRef;
		[NativeProperty]
		[ClientName("selectedValueChangedRef")]
		public string SelectedValueChangedRef
		{
			get { return _selectedValueChangedRef; }
			set
			{
				_selectedValueChangedRef = value;
				MarkDirty("SelectedValueChangedRef");
			}
		}

		private string _keyDownRef;
		[NativeProperty]
		[ClientName("keyDownRef")]
		public string KeyDownRef
		{
			get { return _keyDownRef; }
			set
			{
				_keyDownRef = value;
				MarkDirty("KeyDownRef");
			}
		}

		/// <summary>
		/// ChangeRef and ChangingRef are distinct fields reported under distinct names. Setting one
		/// leaves the other untouched.
		/// </summary>
		private string _changeRef;
		[NativeProperty]
		[ClientName("changeRef")]
		public string ChangeRef
		{
			get { return _changeRef; }
			set
			{
				_changeRef = value;
				MarkDirty("ChangeRef");
			}
		}

		private string _changingRef;
		[NativeProperty]
		[ClientName("changingRef")]
		public string ChangingRef
		{
			get { return _changingRef; }
			set
			{
				_changingRef = value;
				MarkDirty("ChangingRef");
			}
		}

		/// <summary>
		/// TextChangeRef is separate from TextValueChangedRef above. Both exist side by side with
		/// independent storage.
		/// </summary>
		private string _textChangeRef;
		[NativeProperty]
		[ClientName("textChangeRef")]
		public string TextChangeRef
		{
			get { return _textChangeRef; }
			set
			{
				_textChangeRef = value;
				MarkDirty("TextChangeRef");
			}
		}

		/// <summary>
		/// The last NativeProperty string. Like every setter here, it stores first and then calls
		/// MarkDirty with its own literal name.
		/// </summary>
		private string _valueChangeRef;
		[NativeProperty]
		[ClientName("valueChangeRef")]
		public string ValueChangeRef
		{
			get { return _valueChangeRef; }
			set
			{
				_valueChangeRef = value;
				MarkDirty("ValueChangeRef");
			}
		}
	}
}
