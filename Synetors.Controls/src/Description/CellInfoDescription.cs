/*
 * Holds the state of one grid cell as a flat set of properties, for a subclass to extend. Every
 * property pairs a private field with a setter that stores the new value and then calls the
 * inherited MarkDirty with the property's PascalCase name. Each property also carries a ClientName
 * attribute with the camelCase form of that same name. Setters do no validation, clamping or
 * equality check, so assigning an unchanged value still reports a change. No property derives
 * another: each "Actual", "Snapped", "Status" or flag value changes only when it is assigned
 * itself.
 */
using System;

using System.Runtime;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description {
        /// <summary>
        /// The class is abstract and declares no abstract members, so it is only ever created
        /// through a subclass. That subclass inherits every field below and the dirty-reporting
        /// behaviour of each setter.
        /// </summary>
        [DontHideAttribute]
        [DontObfuscateAttribute]
        public abstract class CellInfoDescription : Description
        {
            /// <summary>
            /// This property has no setter and no ClientName, so it never calls MarkDirty. Being
            /// virtual, a subclass can override it to report a different type name than "CellInfo".
            /// </summary>
            public virtual string Type { get { return "CellInfo"; } }
            
            /// <summary>
            /// The constructor assigns nothing and never calls MarkDirty, so a new instance starts
            /// at the C# defaults. Strings and ActionManager are null, numbers are 0 and flags are
            /// false until a setter runs.
            /// </summary>
            public CellInfoDescription() { }
        
/// <summary>
/// Every property in this class repeats the pattern shown here. To rename one, change the field,
/// the property, the ClientName string and the MarkDirty literal together, because nothing ties the
/// literal to the property name at compile time.
/// </summary>
private 	string				_styleKey;
/// <summary>
/// Each ClientName string in this class is the property name with its first letter lowercased, for
/// example StyleKey becomes "styleKey" and EditID becomes "editID".
/// </summary>
[ClientName("styleKey")]
public 	string				StyleKey
{
	get
	{
		return _styleKey;
	}
	set
	{
		// The field is written before MarkDirty runs. If MarkDirty, or anything it triggers, reads
		// StyleKey back through the getter, it already sees the new value; swapping the two lines
		// would expose the old one.
		this._styleKey = value;
		MarkDirty("StyleKey");
	}
}
/// <summary>
/// No range check is made, so negative or out-of-range row numbers are stored and reported like any
/// other value.
/// </summary>
private 	int				_dataRow;
[ClientName("dataRow")]
public 	int				DataRow
{
	get
	{
		return _dataRow;
	}
	set
	{
		this._dataRow = value;
		MarkDirty("DataRow");
	}
}
/// <summary>
/// Like DataRow, this is stored as given, and the class keeps no link between the row and column
/// numbers and any other property.
/// </summary>
private 	int				_columnIdx;
[ClientName("columnIdx")]
public 	int				ColumnIdx
{
	get
	{
		return _columnIdx;
	}
	set
	{
		this._columnIdx = value;
		MarkDirty("ColumnIdx");
	}
}
/// <summary>
/// The section-summary, root-summary and first-separator flags are independent booleans. Setting
/// one does not clear or set the others, so a caller that needs them mutually exclusive must assign
/// each one.
/// </summary>
private 	bool				_isSectionSummary;
[ClientName("isSectionSummary")]
public 	bool				IsSectionSummary
{
	get
	{
		return _isSectionSummary;
	}
	set
	{
		this._isSectionSummary = value;
		MarkDirty("IsSectionSummary");
	}
}
private 	bool				_isRootSummary;
[ClientName("isRootSummary")]
public 	bool				IsRootSummary
{
	get
	{
		return _isRootSummary;
	}
	set
	{
		this._isRootSummary = value;
		MarkDirty("IsRootSummary");
	}
}
private 	bool				_isFirstRootSummarySeparator;
[ClientName("isFirstRootSummarySeparator")]
public 	bool				IsFirstRootSummarySeparator
{
	get
	{
		return _isFirstRootSummarySeparator;
	}
	set
	{
		this._isFirstRootSummarySeparator = value;
		MarkDirty("IsFirstRootSummarySeparator");
	}
}
/// <summary>
/// The dirty flags are ordinary properties, so their setters also call MarkDirty. Clearing a flag
/// to false is therefore itself reported as a change, under names such as "IsPositionDirty".
/// Writing X, Width or Background does not raise any of these flags; each must be assigned
/// explicitly.
/// </summary>
private 	bool				_isPositionDirty;
[ClientName("isPositionDirty")]
public 	bool				IsPositionDirty
{
	get
	{
		return _isPositionDirty;
	}
	set
	{
		this._isPositionDirty = value;
		MarkDirty("IsPositionDirty");
	}
}
private 	bool				_isSizeDirty;
[ClientName("isSizeDirty")]
public 	bool				IsSizeDirty
{
	get
	{
		return _isSizeDirty;
	}
	set
	{
		this._isSizeDirty = value;
		MarkDirty("IsSizeDirty");
	}
}
private 	bool				_isContentDirty;
[ClientName("isContentDirty")]
public 	bool				IsContentDirty
{
	get
	{
		return _isContentDirty;
	}
	set
	{
		this._isContentDirty = value;
		MarkDirty("IsContentDirty");
	}
}
private 	bool				_isBorderDirty;
[ClientName("isBorderDirty")]
public 	bool				IsBorderDirty
{
	get
	{
		return _isBorderDirty;
	}
	set
	{
		this._isBorderDirty = value;
		MarkDirty("IsBorderDirty");
	}
}
private 	bool				_isLayerDirty;
[ClientName("isLayerDirty")]
public 	bool				IsLayerDirty
{
	get
	{
		return _isLayerDirty;
	}
	set
	{
		this._isLayerDirty = value;
		MarkDirty("IsLayerDirty");
	}
}
private 	bool				_isStateDirty;
[ClientName("isStateDirty")]
public 	bool				IsStateDirty
{
	get
	{
		return _isStateDirty;
	}
	set
	{
		this._isStateDirty = value;
		MarkDirty("IsStateDirty");
	}
}
private 	bool				_isDataDirty;
[ClientName("isDataDirty")]
public 	bool				IsDataDirty
{
	get
	{
		return _isDataDirty;
	}
	set
	{
		this._isDataDirty = value;
		MarkDirty("IsDataDirty");
	}
}
/// <summary>
/// This is a plain stored flag, and no other property in the class reads or sets it.
/// </summary>
private 	bool				_isPlaceholdContentNeeded;
[ClientName("isPlaceholdContentNeeded")]
public 	bool				IsPlaceholdContentNeeded
{
	get
	{
		return _isPlaceholdContentNeeded;
	}
	set
	{
		this._isPlaceholdContentNeeded = value;
		MarkDirty("IsPlaceholdContentNeeded");
	}
}
/// <summary>
/// This holds a reference to a manager object. Only assigning the property calls MarkDirty here.
/// Changing members of the same manager object does not go through this setter and so causes no
/// MarkDirty call on the cell.
/// </summary>
private 	CellActionManagerDescription				_actionManager;
[ClientName("actionManager")]
public 	CellActionManagerDescription				ActionManager
{
	get
	{
		return _actionManager;
	}
	set
	{
		this._actionManager = value;
		MarkDirty("ActionManager");
	}
}
private 	bool				_isHitTestVisible;
[ClientName("isHitTestVisible")]
public 	bool				IsHitTestVisible
{
	get
	{
		return _isHitTestVisible;
	}
	set
	{
		this._isHitTestVisible = value;
		MarkDirty("IsHitTestVisible");
	}
}
/// <summary>
/// Pinned, sticky, last-sticky and filter-row flags are stored separately. IsLastStickyRow is not
/// derived from IsRowSticky, so the two can disagree if only one of them is assigned.
/// </summary>
private 	bool				_isRowPinned;
[ClientName("isRowPinned")]
public 	bool				IsRowPinned
{
	get
	{
		return _isRowPinned;
	}
	set
	{
		this._isRowPinned = value;
		MarkDirty("IsRowPinned");
	}
}
private 	bool				_isRowSticky;
[ClientName("isRowSticky")]
public 	bool				IsRowSticky
{
	get
	{
		return _isRowSticky;
	}
	set
	{
		this._isRowSticky = value;
		MarkDirty("IsRowSticky");
	}
}
private 	bool				_isLastStickyRow;
[ClientName("isLastStickyRow")]
public 	bool				IsLastStickyRow
{
	get
	{
		return _isLastStickyRow;
	}
	set
	{
		this._isLastStickyRow = value;
		MarkDirty("IsLastStickyRow");
	}
}
private 	bool				_isFilterRow;
[ClientName("isFilterRow")]
public 	bool				IsFilterRow
{
	get
	{
		return _isFilterRow;
	}
	set
	{
		this._isFilterRow = value;
		MarkDirty("IsFilterRow");
	}
}
/// <summary>
/// Indent is an int with no lower bound checked, so zero or negative values are kept as given.
/// </summary>
private 	int				_indent;
[ClientName("indent")]
public 	int				Indent
{
	get
	{
		return _indent;
	}
	set
	{
		this._indent = value;
		MarkDirty("Indent");
	}
}
/// <summary>
/// This reference is stored as an opaque string; the class never resolves or checks it.
/// </summary>
private 	string				_rowItemRef;
[ClientName("rowItemRef")]
public 	string				RowItemRef
{
	get
	{
		return _rowItemRef;
	}
	set
	{
		this._rowItemRef = value;
		MarkDirty("RowItemRef");
	}
}
/// <summary>
/// X and Y are doubles while SnappedX and SnappedY below are ints. Assigning X = 10.6 leaves
/// SnappedX at its last assigned value (0 on a new instance), because nothing here rounds one into
/// the other.
/// </summary>
private 	double				_x;
[ClientName("x")]
public 	double				X
{
	get
	{
		return _x;
	}
	set
	{
		this._x = value;
		MarkDirty("X");
	}
}
private 	double				_y;
[ClientName("y")]
public 	double				Y
{
	get
	{
		return _y;
	}
	set
	{
		this._y = value;
		MarkDirty("Y");
	}
}
/// <summary>
/// Snapped coordinates must be set alongside X and Y by whoever computes them, since each pair
/// produces its own MarkDirty calls.
/// </summary>
private 	int				_snappedX;
[ClientName("snappedX")]
public 	int				SnappedX
{
	get
	{
		return _snappedX;
	}
	set
	{
		this._snappedX = value;
		MarkDirty("SnappedX");
	}
}
private 	int				_snappedY;
[ClientName("snappedY")]
public 	int				SnappedY
{
	get
	{
		return _snappedY;
	}
	set
	{
		this._snappedY = value;
		MarkDirty("SnappedY");
	}
}
/// <summary>
/// Opacity values are doubles stored without clamping, so values outside 0 to 1 are kept as given.
/// </summary>
private 	double				_editOpacity;
[ClientName("editOpacity")]
public 	double				EditOpacity
{
	get
	{
		return _editOpacity;
	}
	set
	{
		this._editOpacity = value;
		MarkDirty("EditOpacity");
	}
}
private 	double				_contentOpacity;
[ClientName("contentOpacity")]
public 	double				ContentOpacity
{
	get
	{
		return _contentOpacity;
	}
	set
	{
		this._contentOpacity = value;
		MarkDirty("ContentOpacity");
	}
}
/// <summary>
/// ActualContentOpacity is not computed from ContentOpacity. Writing ContentOpacity = 0.5 leaves
/// ActualContentOpacity unchanged until it is assigned too. The same holds for Opacity and
/// ActualOpacity below.
/// </summary>
private 	double				_actualContentOpacity;
[ClientName("actualContentOpacity")]
public 	double				ActualContentOpacity
{
	get
	{
		return _actualContentOpacity;
	}
	set
	{
		this._actualContentOpacity = value;
		MarkDirty("ActualContentOpacity");
	}
}
private 	double				_opacity;
[ClientName("opacity")]
public 	double				Opacity
{
	get
	{
		return _opacity;
	}
	set
	{
		this._opacity = value;
		MarkDirty("Opacity");
	}
}
private 	double				_actualOpacity;
[ClientName("actualOpacity")]
public 	double				ActualOpacity
{
	get
	{
		return _actualOpacity;
	}
	set
	{
		this._actualOpacity = value;
		MarkDirty("ActualOpacity");
	}
}
/// <summary>
/// Height and Width are ints with no check against negatives or against padding and border widths,
/// so nothing prevents padding from exceeding the size.
/// </summary>
private 	int				_height;
[ClientName("height")]
public 	int				Height
{
	get
	{
		return _height;
	}
	set
	{
		this._height = value;
		MarkDirty("Height");
	}
}
private 	int				_width;
[ClientName("width")]
public 	int				Width
{
	get
	{
		return _width;
	}
	set
	{
		this._width = value;
		MarkDirty("Width");
	}
}
/// <summary>
/// IsSelected is a bool while SelectedStatus is a double. Neither setter updates the other, so
/// selecting a cell and setting its status value are separate assignments with separate MarkDirty
/// calls.
/// </summary>
private 	bool				_isSelected;
[ClientName("isSelected")]
public 	bool				IsSelected
{
	get
	{
		return _isSelected;
	}
	set
	{
		this._isSelected = value;
		MarkDirty("IsSelected");
	}
}
private 	double				_selectedStatus;
[ClientName("selectedStatus")]
public 	double				SelectedStatus
{
	get
	{
		return _selectedStatus;
	}
	set
	{
		this._selectedStatus = value;
		MarkDirty("SelectedStatus");
	}
}
private 	double				_activationStatus;
[ClientName("activationStatus")]
public 	double				ActivationStatus
{
	get
	{
		return _activationStatus;
	}
	set
	{
		this._activationStatus = value;
		MarkDirty("ActivationStatus");
	}
}
private 	double				_hoverStatus;
[ClientName("hoverStatus")]
public 	double				HoverStatus
{
	get
	{
		return _hoverStatus;
	}
	set
	{
		this._hoverStatus = value;
		MarkDirty("HoverStatus");
	}
}
private 	bool				_isHoverable;
[ClientName("isHoverable")]
public 	bool				IsHoverable
{
	get
	{
		return _isHoverable;
	}
	set
	{
		this._isHoverable = value;
		MarkDirty("IsHoverable");
	}
}
/// <summary>
/// Alignments are free-form strings; any text, including null, is stored and reported unchanged.
/// </summary>
private 	string				_horizontalAlignment;
[ClientName("horizontalAlignment")]
public 	string				HorizontalAlignment
{
	get
	{
		return _horizontalAlignment;
	}
	set
	{
		this._horizontalAlignment = value;
		MarkDirty("HorizontalAlignment");
	}
}
private 	string				_verticalAlignment;
[ClientName("verticalAlignment")]
public 	string				VerticalAlignment
{
	get
	{
		return _verticalAlignment;
	}
	set
	{
		this._verticalAlignment = value;
		MarkDirty("VerticalAlignment");
	}
}
/// <summary>
/// Background and ActualBackground, like Border and ActualBorder, are independent strings. Writing
/// Background does not touch ActualBackground, so the displayed value follows only what is written
/// into the Actual property.
/// </summary>
private 	string				_background;
[ClientName("background")]
public 	string				Background
{
	get
	{
		return _background;
	}
	set
	{
		this._background = value;
		MarkDirty("Background");
	}
}
private 	string				_border;
[ClientName("border")]
public 	string				Border
{
	get
	{
		return _border;
	}
	set
	{
		this._border = value;
		MarkDirty("Border");
	}
}
private 	string				_actualBackground;
[ClientName("actualBackground")]
public 	string				ActualBackground
{
	get
	{
		return _actualBackground;
	}
	set
	{
		this._actualBackground = value;
		MarkDirty("ActualBackground");
	}
}
private 	string				_actualBorder;
[ClientName("actualBorder")]
public 	string				ActualBorder
{
	get
	{
		return _actualBorder;
	}
	set
	{
		this._actualBorder = value;
		MarkDirty("ActualBorder");
	}
}
/// <summary>
/// Activation and error borders are stored next to the normal border. Their per-side widths are
/// kept in separate int properties further down.
/// </summary>
private 	string				_activationBorder;
[ClientName("activationBorder")]
public 	string				ActivationBorder
{
	get
	{
		return _activationBorder;
	}
	set
	{
		this._activationBorder = value;
		MarkDirty("ActivationBorder");
	}
}
private 	string				_errorBorder;
[ClientName("errorBorder")]
public 	string				ErrorBorder
{
	get
	{
		return _errorBorder;
	}
	set
	{
		this._errorBorder = value;
		MarkDirty("ErrorBorder");
	}
}
/// <summary>
/// Selected and hover colours are stored alongside the status doubles. No code here blends or picks
/// between them based on IsSelected or HoverStatus.
/// </summary>
private 	string				_selectedBackground;
[ClientName("selectedBackground")]
public 	string				SelectedBackground
{
	get
	{
		return _selectedBackground;
	}
	set
	{
		this._selectedBackground = value;
		MarkDirty("SelectedBackground");
	}
}
private 	string				_selectedTextColor;
[ClientName("selectedTextColor")]
public 	string				SelectedTextColor
{
	get
	{
		return _selectedTextColor;
	}
	set
	{
		this._selectedTextColor = value;
		MarkDirty("SelectedTextColor");
	}
}
private 	string				_hoverBackground;
[ClientName("hoverBackground")]
public 	string				HoverBackground
{
	get
	{
		return _hoverBackground;
	}
	set
	{
		this._hoverBackground = value;
		MarkDirty("HoverBackground");
	}
}
private 	string				_hoverTextColor;
[ClientName("hoverTextColor")]
public 	string				HoverTextColor
{
	get
	{
		return _hoverTextColor;
	}
	set
	{
		this._hoverTextColor = value;
		MarkDirty("HoverTextColor");
	}
}
private 	string				_sortIndicatorColor;
[ClientName("sortIndicatorColor")]
public 	string				SortIndicatorColor
{
	get
	{
		return _sortIndicatorColor;
	}
	set
	{
		this._sortIndicatorColor = value;
		MarkDirty("SortIndicatorColor");
	}
}
/// <summary>
/// One background is kept for each row kind: sticky, pinned, last-sticky and filter. The class does
/// not choose among them from the row flags above.
/// </summary>
private 	string				_stickyRowBackground;
[ClientName("stickyRowBackground")]
public 	string				StickyRowBackground
{
	get
	{
		return _stickyRowBackground;
	}
	set
	{
		this._stickyRowBackground = value;
		MarkDirty("StickyRowBackground");
	}
}
private 	string				_pinnedRowBackground;
[ClientName("pinnedRowBackground")]
public 	string				PinnedRowBackground
{
	get
	{
		return _pinnedRowBackground;
	}
	set
	{
		this._pinnedRowBackground = value;
		MarkDirty("PinnedRowBackground");
	}
}
private 	string				_lastStickyRowBackground;
[ClientName("lastStickyRowBackground")]
public 	string				LastStickyRowBackground
{
	get
	{
		return _lastStickyRowBackground;
	}
	set
	{
		this._lastStickyRowBackground = value;
		MarkDirty("LastStickyRowBackground");
	}
}
private 	string				_filterRowBackground;
[ClientName("filterRowBackground")]
public 	string				FilterRowBackground
{
	get
	{
		return _filterRowBackground;
	}
	set
	{
		this._filterRowBackground = value;
		MarkDirty("FilterRowBackground");
	}
}
/// <summary>
/// PinnedRowOpacity is a double, not clamped, and independent of Opacity and ActualOpacity.
/// </summary>
private 	double				_pinnedRowOpacity;
[ClientName("pinnedRowOpacity")]
public 	double				PinnedRowOpacity
{
	get
	{
		return _pinnedRowOpacity;
	}
	set
	{
		this._pinnedRowOpacity = value;
		MarkDirty("PinnedRowOpacity");
	}
}
/// <summary>
/// OriginalValueRef, RenderValue and UserFormattedValue are three separate strings. Setting one
/// does not format or copy into another, so a null RenderValue stays null even when
/// UserFormattedValue is set.
/// </summary>
private 	string				_originalValueRef;
[ClientName("originalValueRef")]
public 	string				OriginalValueRef
{
	get
	{
		return _originalValueRef;
	}
	set
	{
		this._originalValueRef = value;
		MarkDirty("OriginalValueRef");
	}
}
private 	string				_renderValue;
[ClientName("renderValue")]
public 	string				RenderValue
{
	get
	{
		return _renderValue;
	}
	set
	{
		this._renderValue = value;
		MarkDirty("RenderValue");
	}
}
private 	string				_userFormattedValue;
[ClientName("userFormattedValue")]
public 	string				UserFormattedValue
{
	get
	{
		return _userFormattedValue;
	}
	set
	{
		this._userFormattedValue = value;
		MarkDirty("UserFormattedValue");
	}
}
private 	string				_textColor;
[ClientName("textColor")]
public 	string				TextColor
{
	get
	{
		return _textColor;
	}
	set
	{
		this._textColor = value;
		MarkDirty("TextColor");
	}
}
/// <summary>
/// ActualTextColor is not derived from TextColor, SelectedTextColor or HoverTextColor; it changes
/// only when assigned directly.
/// </summary>
private 	string				_actualTextColor;
[ClientName("actualTextColor")]
public 	string				ActualTextColor
{
	get
	{
		return _actualTextColor;
	}
	set
	{
		this._actualTextColor = value;
		MarkDirty("ActualTextColor");
	}
}
private 	string				_deletedTextColor;
[ClientName("deletedTextColor")]
public 	string				DeletedTextColor
{
	get
	{
		return _deletedTextColor;
	}
	set
	{
		this._deletedTextColor = value;
		MarkDirty("DeletedTextColor");
	}
}
/// <summary>
/// The font properties, their Actual counterparts, the suffix font properties and the edit font
/// properties are the only members carrying NativeProperty. Together they make up sixteen
/// properties.
/// </summary>
private 	string				_fontFamily;

	/// <summary>
	/// The NativeProperty and ClientName attributes here sit together on the property itself, not
	/// on the backing field. Any new font-like property should follow the same layout to be treated
	/// the same way.
	/// </summary>
	[NativeProperty]
	[ClientName("fontFamily")]
public 	string				FontFamily
{
	get
	{
		return _fontFamily;
	}
	set
	{
		this._fontFamily = value;
		MarkDirty("FontFamily");
	}
}
private 	double				_fontSize;

	[NativeProperty]
	[ClientName("fontSize")]
public 	double				FontSize
{
	get
	{
		return _fontSize;
	}
	set
	{
		this._fontSize = value;
		MarkDirty("FontSize");
	}
}
private 	string				_fontStyle;

	[NativeProperty]
	[ClientName("fontStyle")]
public 	string				FontStyle
{
	get
	{
		return _fontStyle;
	}
	set
	{
		this._fontStyle = value;
		MarkDirty("FontStyle");
	}
}
private 	string				_fontWeight;

	[NativeProperty]
	[ClientName("fontWeight")]
public 	string				FontWeight
{
	get
	{
		return _fontWeight;
	}
	set
	{
		this._fontWeight = value;
		MarkDirty("FontWeight");
	}
}
/// <summary>
/// The Actual font properties are stored independently of FontFamily, FontSize, FontStyle and
/// FontWeight, in the same way as the other Actual pairs.
/// </summary>
private 	string				_actualFontFamily;

	[NativeProperty]
	[ClientName("actualFontFamily")]
public 	string				ActualFontFamily
{
	get
	{
		return _actualFontFamily;
	}
	set
	{
		this._actualFontFamily = value;
		MarkDirty("ActualFontFamily");
	}
}
private 	double				_actualFontSize;

	[NativeProperty]
	[ClientName("actualFontSize")]
public 	double				ActualFontSize
{
	get
	{
		return _actualFontSize;
	}
	set
	{
		this._actualFontSize = value;
		MarkDirty("ActualFontSize");
	}
}
private 	string				_actualFontStyle;

	[NativeProperty]
	[ClientName("actualFontStyle")]
public 	string				ActualFontStyle
{
	get
	{
		return _actualFontStyle;
	}
	set
	{
		this._actualFontStyle = value;
		MarkDirty("ActualFontStyle");
	}
}
private 	string				_actualFontWeight;

	[NativeProperty]
	[ClientName("actualFontWeight")]
public 	string				ActualFontWeight
{
	get
	{
		return _actualFontWeight;
	}
	set
	{
		this._actualFontWeight = value;
		MarkDirty("ActualFontWeight");
	}
}
/// <summary>
/// Suffix text and its colour are plain strings. A null or empty SuffixText is stored as is, with
/// no effect on the suffix font or icon properties.
/// </summary>
private 	string				_suffixText;
[ClientName("suffixText")]
public 	string				SuffixText
{
	get
	{
		return _suffixText;
	}
	set
	{
		this._suffixText = value;
		MarkDirty("SuffixText");
	}
}
private 	string				_suffixTextColor;
[ClientName("suffixTextColor")]
public 	string				SuffixTextColor
{
	get
	{
		return _suffixTextColor;
	}
	set
	{
		this._suffixTextColor = value;
		MarkDirty("SuffixTextColor");
	}
}
/// <summary>
/// Suffix fonts are kept apart from the cell's main and Actual fonts, so changing FontSize does not
/// change SuffixTextFontSize.
/// </summary>
private 	string				_suffixTextFontFamily;

	[NativeProperty]
	[ClientName("suffixTextFontFamily")]
public 	string				SuffixTextFontFamily
{
	get
	{
		return _suffixTextFontFamily;
	}
	set
	{
		this._suffixTextFontFamily = value;
		MarkDirty("SuffixTextFontFamily");
	}
}
private 	double				_suffixTextFontSize;

	[NativeProperty]
	[ClientName("suffixTextFontSize")]
public 	double				SuffixTextFontSize
{
	get
	{
		return _suffixTextFontSize;
	}
	set
	{
		this._suffixTextFontSize = value;
		MarkDirty("SuffixTextFontSize");
	}
}
private 	string				_suffixTextFontStyle;

	[NativeProperty]
	[ClientName("suffixTextFontStyle")]
public 	string				SuffixTextFontStyle
{
	get
	{
		return _suffixTextFontStyle;
	}
	set
	{
		this._suffixTextFontStyle = value;
		MarkDirty("SuffixTextFontStyle");
	}
}
private 	string				_suffixTextFontWeight;

	[NativeProperty]
	[ClientName("suffixTextFontWeight")]
public 	string				SuffixTextFontWeight
{
	get
	{
		return _suffixTextFontWeight;
	}
	set
	{
		this._suffixTextFontWeight = value;
		MarkDirty("SuffixTextFontWeight");
	}
}
/// <summary>
/// The icon name and collection name are stored as two strings. The class does not check that the
/// icon exists in the named collection.
/// </summary>
private 	string				_suffixIconName;
[ClientName("suffixIconName")]
public 	string				SuffixIconName
{
	get
	{
		return _suffixIconName;
	}
	set
	{
		this._suffixIconName = value;
		MarkDirty("SuffixIconName");
	}
}
private 	string				_suffixIconCollectionName;
[ClientName("suffixIconCollectionName")]
public 	string				SuffixIconCollectionName
{
	get
	{
		return _suffixIconCollectionName;
	}
	set
	{
		this._suffixIconCollectionName = value;
		MarkDirty("SuffixIconCollectionName");
	}
}
private 	string				_suffixIconStroke;
[ClientName("suffixIconStroke")]
public 	string				SuffixIconStroke
{
	get
	{
		return _suffixIconStroke;
	}
	set
	{
		this._suffixIconStroke = value;
		MarkDirty("SuffixIconStroke");
	}
}
private 	string				_suffixIconFill;
[ClientName("suffixIconFill")]
public 	string				SuffixIconFill
{
	get
	{
		return _suffixIconFill;
	}
	set
	{
		this._suffixIconFill = value;
		MarkDirty("SuffixIconFill");
	}
}
/// <summary>
/// The view box is split into four doubles. Updating the whole box means four assignments and four
/// MarkDirty calls, one each for left, top, width and height.
/// </summary>
private 	double				_suffixIconViewBoxLeft;
[ClientName("suffixIconViewBoxLeft")]
public 	double				SuffixIconViewBoxLeft
{
	get
	{
		return _suffixIconViewBoxLeft;
	}
	set
	{
		this._suffixIconViewBoxLeft = value;
		MarkDirty("SuffixIconViewBoxLeft");
	}
}
private 	double				_suffixIconViewBoxTop;
[ClientName("suffixIconViewBoxTop")]
public 	double				SuffixIconViewBoxTop
{
	get
	{
		return _suffixIconViewBoxTop;
	}
	set
	{
		this._suffixIconViewBoxTop = value;
		MarkDirty("SuffixIconViewBoxTop");
	}
}
private 	double				_suffixIconViewBoxWidth;
[ClientName("suffixIconViewBoxWidth")]
public 	double				SuffixIconViewBoxWidth
{
	get
	{
		return _suffixIconViewBoxWidth;
	}
	set
	{
		this._suffixIconViewBoxWidth = value;
		MarkDirty("SuffixIconViewBoxWidth");
	}
}
private 	double				_suffixIconViewBoxHeight;
[ClientName("suffixIconViewBoxHeight")]
public 	double				SuffixIconViewBoxHeight
{
	get
	{
		return _suffixIconViewBoxHeight;
	}
	set
	{
		this._suffixIconViewBoxHeight = value;
		MarkDirty("SuffixIconViewBoxHeight");
	}
}
/// <summary>
/// SuffixMargin is a double, unlike the int padding and border widths, so fractional margins are
/// kept without rounding.
/// </summary>
private 	double				_suffixMargin;
[ClientName("suffixMargin")]
public 	double				SuffixMargin
{
	get
	{
		return _suffixMargin;
	}
	set
	{
		this._suffixMargin = value;
		MarkDirty("SuffixMargin");
	}
}
private 	string				_textDecoration;
[ClientName("textDecoration")]
public 	string				TextDecoration
{
	get
	{
		return _textDecoration;
	}
	set
	{
		this._textDecoration = value;
		MarkDirty("TextDecoration");
	}
}
private 	string				_lineBreakMode;
[ClientName("lineBreakMode")]
public 	string				LineBreakMode
{
	get
	{
		return _lineBreakMode;
	}
	set
	{
		this._lineBreakMode = value;
		MarkDirty("LineBreakMode");
	}
}
/// <summary>
/// VirtualizationPercentage is stored without clamping, so values below 0 or above 100 (or above 1)
/// are kept as given.
/// </summary>
private 	double				_virtualizationPercentage;
[ClientName("virtualizationPercentage")]
public 	double				VirtualizationPercentage
{
	get
	{
		return _virtualizationPercentage;
	}
	set
	{
		this._virtualizationPercentage = value;
		MarkDirty("VirtualizationPercentage");
	}
}
/// <summary>
/// The four padding sides are separate ints, so setting all of them produces four MarkDirty calls.
/// </summary>
private 	int				_paddingLeft;
[ClientName("paddingLeft")]
public 	int				PaddingLeft
{
	get
	{
		return _paddingLeft;
	}
	set
	{
		this._paddingLeft = value;
		MarkDirty("PaddingLeft");
	}
}
private 	int				_paddingTop;
[ClientName("paddingTop")]
public 	int				PaddingTop
{
	get
	{
		return _paddingTop;
	}
	set
	{
		this._paddingTop = value;
		MarkDirty("PaddingTop");
	}
}
private 	int				_paddingRight;
[ClientName("paddingRight")]
public 	int				PaddingRight
{
	get
	{
		return _paddingRight;
	}
	set
	{
		this._paddingRight = value;
		MarkDirty("PaddingRight");
	}
}
private 	int				_paddingBottom;
[ClientName("paddingBottom")]
public 	int				PaddingBottom
{
	get
	{
		return _paddingBottom;
	}
	set
	{
		this._paddingBottom = value;
		MarkDirty("PaddingBottom");
	}
}
/// <summary>
/// Actual padding is not computed from the padding properties above or from Indent. Setting
/// PaddingLeft = 4 leaves ActualPaddingLeft at its previous value.
/// </summary>
private 	int				_actualPaddingLeft;
[ClientName("actualPaddingLeft")]
public 	int				ActualPaddingLeft
{
	get
	{
		return _actualPaddingLeft;
	}
	set
	{
		this._actualPaddingLeft = value;
		MarkDirty("ActualPaddingLeft");
	}
}
private 	int				_actualPaddingTop;
[ClientName("actualPaddingTop")]
public 	int				ActualPaddingTop
{
	get
	{
		return _actualPaddingTop;
	}
	set
	{
		this._actualPaddingTop = value;
		MarkDirty("ActualPaddingTop");
	}
}
private 	int				_actualPaddingRight;
[ClientName("actualPaddingRight")]
public 	int				ActualPaddingRight
{
	get
	{
		return _actualPaddingRight;
	}
	set
	{
		this._actualPaddingRight = value;
		MarkDirty("ActualPaddingRight");
	}
}
private 	int				_actualPaddingBottom;
[ClientName("actualPaddingBottom")]
public 	int				ActualPaddingBottom
{
	get
	{
		return _actualPaddingBottom;
	}
	set
	{
		this._actualPaddingBottom = value;
		MarkDirty("ActualPaddingBottom");
	}
}
/// <summary>
/// The normal, activation, error and Actual border widths each have four sides, making sixteen int
/// properties in all. None is derived from another.
/// </summary>
private 	int				_borderLeftWidth;
[ClientName("borderLeftWidth")]
public 	int				BorderLeftWidth
{
	get
	{
		return _borderLeftWidth;
	}
	set
	{
		this._borderLeftWidth = value;
		MarkDirty("BorderLeftWidth");
	}
}
private 	int				_borderTopWidth;
[ClientName("borderTopWidth")]
public 	int				BorderTopWidth
{
	get
	{
		return _borderTopWidth;
	}
	set
	{
		this._borderTopWidth = value;
		MarkDirty("BorderTopWidth");
	}
}
private 	int				_borderRightWidth;
[ClientName("borderRightWidth")]
public 	int				BorderRightWidth
{
	get
	{
		return _borderRightWidth;
	}
	set
	{
		this._borderRightWidth = value;
		MarkDirty("BorderRightWidth");
	}
}
private 	int				_borderBottomWidth;
[ClientName("borderBottomWidth")]
public 	int				BorderBottomWidth
{
	get
	{
		return _borderBottomWidth;
	}
	set
	{
		this._borderBottomWidth = value;
		MarkDirty("BorderBottomWidth");
	}
}
/// <summary>
/// Activation border widths are independent of ActivationBorder; setting the border string does not
/// set any width.
/// </summary>
private 	int				_activationBorderLeftWidth;
[ClientName("activationBorderLeftWidth")]
public 	int				ActivationBorderLeftWidth
{
	get
	{
		return _activationBorderLeftWidth;
	}
	set
	{
		this._activationBorderLeftWidth = value;
		MarkDirty("ActivationBorderLeftWidth");
	}
}
private 	int				_activationBorderTopWidth;
[ClientName("activationBorderTopWidth")]
public 	int				ActivationBorderTopWidth
{
	get
	{
		return _activationBorderTopWidth;
	}
	set
	{
		this._activationBorderTopWidth = value;
		MarkDirty("ActivationBorderTopWidth");
	}
}
private 	int				_activationBorderRightWidth;
[ClientName("activationBorderRightWidth")]
public 	int				ActivationBorderRightWidth
{
	get
	{
		return _activationBorderRightWidth;
	}
	set
	{
		this._activationBorderRightWidth = value;
		MarkDirty("ActivationBorderRightWidth");
	}
}
private 	int				_activationBorderBottomWidth;
[ClientName("activationBorderBottomWidth")]
public 	int				ActivationBorderBottomWidth
{
	get
	{
		return _activationBorderBottomWidth;
	}
	set
	{
		this._activationBorderBottomWidth = value;
		MarkDirty("ActivationBorderBottomWidth");
	}
}
/// <summary>
/// Error border widths are stored separately from EditError and ErrorBorder, so an error message
/// does not by itself change any width.
/// </summary>
private 	int				_errorBorderLeftWidth;
[ClientName("errorBorderLeftWidth")]
public 	int				ErrorBorderLeftWidth
{
	get
	{
		return _errorBorderLeftWidth;
	}
	set
	{
		this._errorBorderLeftWidth = value;
		MarkDirty("ErrorBorderLeftWidth");
	}
}
private 	int				_errorBorderTopWidth;
[ClientName("errorBorderTopWidth")]
public 	int				ErrorBorderTopWidth
{
	get
	{
		return _errorBorderTopWidth;
	}
	set
	{
		this._errorBorderTopWidth = value;
		MarkDirty("ErrorBorderTopWidth");
	}
}
private 	int				_errorBorderRightWidth;
[ClientName("errorBorderRightWidth")]
public 	int				ErrorBorderRightWidth
{
	get
	{
		return _errorBorderRightWidth;
	}
	set
	{
		this._errorBorderRightWidth = value;
		MarkDirty("ErrorBorderRightWidth");
	}
}
private 	int				_errorBorderBottomWidth;
[ClientName("errorBorderBottomWidth")]
public 	int				ErrorBorderBottomWidth
{
	get
	{
		return _errorBorderBottomWidth;
	}
	set
	{
		this._errorBorderBottomWidth = value;
		MarkDirty("ErrorBorderBottomWidth");
	}
}
/// <summary>
/// The Actual border widths are not picked from the normal, activation or error sets by any code
/// here. They change only when assigned.
/// </summary>
private 	int				_actualBorderLeftWidth;
[ClientName("actualBorderLeftWidth")]
public 	int				ActualBorderLeftWidth
{
	get
	{
		return _actualBorderLeftWidth;
	}
	set
	{
		this._actualBorderLeftWidth = value;
		MarkDirty("ActualBorderLeftWidth");
	}
}
private 	int				_actualBorderTopWidth;
[ClientName("actualBorderTopWidth")]
public 	int				ActualBorderTopWidth
{
	get
	{
		return _actualBorderTopWidth;
	}
	set
	{
		this._actualBorderTopWidth = value;
		MarkDirty("ActualBorderTopWidth");
	}
}
private 	int				_actualBorderRightWidth;
[ClientName("actualBorderRightWidth")]
public 	int				ActualBorderRightWidth
{
	get
	{
		return _actualBorderRightWidth;
	}
	set
	{
		this._actualBorderRightWidth = value;
		MarkDirty("ActualBorderRightWidth");
	}
}
private 	int				_actualBorderBottomWidth;
[ClientName("actualBorderBottomWidth")]
public 	int				ActualBorderBottomWidth
{
	get
	{
		return _actualBorderBottomWidth;
	}
	set
	{
		this._actualBorderBottomWidth = value;
		MarkDirty("ActualBorderBottomWidth");
	}
}
/// <summary>
/// SortDirection is a free-form string with no check of allowed values.
/// </summary>
private 	string				_sortDirection;
[ClientName("sortDirection")]
public 	string				SortDirection
{
	get
	{
		return _sortDirection;
	}
	set
	{
		this._sortDirection = value;
		MarkDirty("SortDirection");
	}
}
/// <summary>
/// IsExpanded and IsCollapsable are independent, so a cell can be marked expanded while not
/// collapsable if both are assigned that way.
/// </summary>
private 	bool				_isExpanded;
[ClientName("isExpanded")]
public 	bool				IsExpanded
{
	get
	{
		return _isExpanded;
	}
	set
	{
		this._isExpanded = value;
		MarkDirty("IsExpanded");
	}
}
private 	bool				_isCollapsable;
[ClientName("isCollapsable")]
public 	bool				IsCollapsable
{
	get
	{
		return _isCollapsable;
	}
	set
	{
		this._isCollapsable = value;
		MarkDirty("IsCollapsable");
	}
}
private 	string				_expansionIndicatorIconColor;
[ClientName("expansionIndicatorIconColor")]
public 	string				ExpansionIndicatorIconColor
{
	get
	{
		return _expansionIndicatorIconColor;
	}
	set
	{
		this._expansionIndicatorIconColor = value;
		MarkDirty("ExpansionIndicatorIconColor");
	}
}
/// <summary>
/// Pinned is a string and is separate from the IsRowPinned bool; neither setter updates the other.
/// </summary>
private 	string				_pinned;
[ClientName("pinned")]
public 	string				Pinned
{
	get
	{
		return _pinned;
	}
	set
	{
		this._pinned = value;
		MarkDirty("Pinned");
	}
}
/// <summary>
/// The edit font properties carry NativeProperty like the display fonts, but are stored separately
/// from FontFamily and the Actual fonts.
/// </summary>
private 	string				_editFontFamily;

	[NativeProperty]
	[ClientName("editFontFamily")]
public 	string				EditFontFamily
{
	get
	{
		return _editFontFamily;
	}
	set
	{
		this._editFontFamily = value;
		MarkDirty("EditFontFamily");
	}
}
private 	double				_editFontSize;

	[NativeProperty]
	[ClientName("editFontSize")]
public 	double				EditFontSize
{
	get
	{
		return _editFontSize;
	}
	set
	{
		this._editFontSize = value;
		MarkDirty("EditFontSize");
	}
}
private 	string				_editFontStyle;

	[NativeProperty]
	[ClientName("editFontStyle")]
public 	string				EditFontStyle
{
	get
	{
		return _editFontStyle;
	}
	set
	{
		this._editFontStyle = value;
		MarkDirty("EditFontStyle");
	}
}
private 	string				_editFontWeight;

	[NativeProperty]
	[ClientName("editFontWeight")]
public 	string				EditFontWeight
{
	get
	{
		return _editFontWeight;
	}
	set
	{
		this._editFontWeight = value;
		MarkDirty("EditFontWeight");
	}
}
/// <summary>
/// IsEdited and IsDeleted are independent flags. Setting IsDeleted does not apply DeletedTextColor
/// to ActualTextColor.
/// </summary>
private 	bool				_isEdited;
[ClientName("isEdited")]
public 	bool				IsEdited
{
	get
	{
		return _isEdited;
	}
	set
	{
		this._isEdited = value;
		MarkDirty("IsEdited");
	}
}
private 	bool				_isDeleted;
[ClientName("isDeleted")]
public 	bool				IsDeleted
{
	get
	{
		return _isDeleted;
	}
	set
	{
		this._isDeleted = value;
		MarkDirty("IsDeleted");
	}
}
/// <summary>
/// EditError is stored as given. A null or empty string is kept and reported like any other value,
/// and IsInEditMode is not changed by it.
/// </summary>
private 	string				_editError;
[ClientName("editError")]
public 	string				EditError
{
	get
	{
		return _editError;
	}
	set
	{
		this._editError = value;
		MarkDirty("EditError");
	}
}
private 	bool				_isInEditMode;
[ClientName("isInEditMode")]
public 	bool				IsInEditMode
{
	get
	{
		return _isInEditMode;
	}
	set
	{
		this._isInEditMode = value;
		MarkDirty("IsInEditMode");
	}
}
/// <summary>
/// EditID is an int with no uniqueness or range check, so repeated or negative ids are stored
/// unchanged.
/// </summary>
private 	int				_editID;
[ClientName("editID")]
public 	int				EditID
{
	get
	{
		return _editID;
	}
	set
	{
		this._editID = value;
		MarkDirty("EditID");
	}
}
            /// <summary>
            /// This is a static field, so one value is shared across every instance and subclass
            /// rather than stored per cell.
            /// </summary>
            [DontObfuscateAttribute]
            private static bool __marshalByValue = true;
            /// <summary>
            /// The alias "CellModel" differs from the "CellInfo" returned by Type. Code that
            /// matches on one of these names must use the matching string.
            /// </summary>
            [DontObfuscateAttribute]
            private static string __marshalByValueAlias = "CellModel";
        }
}
